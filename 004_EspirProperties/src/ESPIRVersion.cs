/*
 * Represents a two-part major.minor version that can be built from integers or parsed from free
 * text, printed as "major.minor" and ordered through IComparable. Parsing takes the first two runs
 * of digits in the string, whatever characters surround them. Comparison orders by major first and
 * then by a scaled minor, so a one-digit minor ranks like ten times its value.
 */
using System;

namespace Espir_Properties
{
    [Serializable]
    public class ESPIRVersion : IComparable
    {
        #region Constructors
        public ESPIRVersion() : this(DefaultMajorVersionNumber, DefaultMinorVersionNumber)
        {
        }

        /// <summary>
        /// Skips leading non-digits, reads the first digit run as Major, skips the next non-digits
        /// and reads the following run as Minor; for example "v2.13 beta" gives 2 and 13, "7" gives
        /// 7 and 0, and a string with no digits gives 0 and 0.
        /// </summary>
        public ESPIRVersion(string str)
        {
            int i = 0;
            while (i < str.Length && (str[i] < '0' || str[i] > '9')) i++;
            this.Major = 0;
            while (i < str.Length && str[i] >= '0' && str[i] <= '9')
            {
                this.Major = (10 * this.Major) + str[i] - '0';
                i += 1;
            }
            while (i < str.Length && (str[i] < '0' || str[i] > '9')) i++;
            this.Minor = 0;
            while (i < str.Length && str[i] >= '0' && str[i] <= '9')
            {
                this.Minor = (10 * this.Minor) + str[i] - '0';
                i += 1;
            }
        }

        /// <summary>
        /// Zero is allowed for either part; only negative values throw.
        /// </summary>
        public ESPIRVersion(int major, int minor)
        {
            if (major < 0)
            {
                throw new ArgumentOutOfRangeException("major", string.Format("Major version must be a positive integer. Value provided: {0}", major));
            }
            if (minor < 0)
            {
                throw new ArgumentOutOfRangeException("minor", string.Format("Minor version must be a positive integer. Value provided: {0}", minor));
            }

            this.Major = major;
            this.Minor = minor;
        }
        #endregion

        #region Defaults

        public const int DefaultMajorVersionNumber = 0;
        public const int DefaultMinorVersionNumber = 0;

        #endregion Defaults

        public int Major { get; set; }
        public int Minor { get; set; }

        public override string ToString()
        {
            // Version 0.0, which the default constructor produces, prints as an empty string
            // rather than "0.0".
            if (this.Major == 0 && this.Minor == 0)
            {
                return string.Empty;
            }

            return string.Format("{0}.{1}", this.Major, this.Minor);
        }

        public int CompareTo(object obj)
        {
            // A null argument, or one that is not an ESPIRVersion, makes this instance compare as
            // greater.
            ESPIRVersion other = obj as ESPIRVersion;

            if (other == null)
            {
                return 1; // not possible to compare
            }

            if (this.Major != other.Major)
            {
                if (this.Major > other.Major)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                // Single-digit minor versions are compared as tens
                int myMinor = (this.Minor > 9) ? this.Minor : this.Minor * 10;
                // Example: comparing 2.5 with 2.10 compares 50 with 10, so 2.5 ranks higher, while
                // 2.1 and 2.10 both become 10 and compare as equal.
                int otherMinor = (other.Minor > 9) ? other.Minor : other.Minor * 10;

                if (myMinor > otherMinor)
                {
                    return 1;
                }

                if (myMinor < otherMinor)
                {
                    return -1;
                }

                return 0;
            }
        }
    }
}
