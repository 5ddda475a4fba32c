/*
 * Holds one article number with a list of plant codes and turns them into either an object list or
 * a single line of quoted, separator-delimited fields. ToSeparatedString pads the article number
 * to 18 digits and cuts each plant to 4 characters before writing. WriteItemsToBuilder and
 * WriteItemToBuilder then add each field, doubling any embedded quote characters.
 */
using System.Collections.Generic;

namespace Espir_Properties
{
    public class BulkExtension
    {
        public long ArtNo { get; set; }
        public List<string> Plants { get; set; }

        public BulkExtension()
        {
        }

        public BulkExtension(long artNo, string plant)
        {
            ArtNo = artNo;
            Plants = new List<string> { plant };
        }

        /// <summary>
        /// Puts the article number first, then each plant in order; ArtNo 42 with plants "A1" and
        /// "B2" gives [42L, "A1", "B2"].
        /// </summary>
        public List<object> ToObjectList()
        {
            var result = new List<object>();

            result.Add(this.ArtNo);
            foreach (var plant in this.Plants)
            {
                result.Add(plant);
            }

            return result;
        }

        /// <summary>
        /// Returns this instance as a one-line CSV string
        /// </summary>
        /// <param name="separator">The separator used in the returned CSV string.</param>
        /// <returns>A one-line CSV string</returns>
        public string ToSeparatedString(char separator)
        {
            var stringBuilder = new System.Text.StringBuilder();

            // 42 becomes "000000000000000042", while a 19-digit number keeps only its first 18
            // digits.
            this.WriteItemToBuilder(stringBuilder, this.Truncate(this.ArtNo.ToString().PadLeft(18, '0'), 18));
            if (this.Plants != null && this.Plants.Count > 0)
            {
                for (int counter = 0; counter < this.Plants.Count; counter++)
                {
                    // The shortened codes are written back into Plants, so the list stays
                    // truncated after this call returns.
                    this.Plants[counter] = this.Truncate(this.Plants[counter], 4);
                }
            }
            // Each plant is preceded by the separator, giving for example
            // "000000000000000042";"PL01" with ';' as separator.
            this.WriteItemsToBuilder(stringBuilder, this.Plants, separator);

            return stringBuilder.ToString();
        }

        private void WriteItemsToBuilder<T>(System.Text.StringBuilder stringBuilder, List<T> items, char separator)
        {
            // With no plants nothing is appended, so the line holds only the article number field.
            if (stringBuilder == null || items == null || items.Count == 0)
            {
                return;
            }

            foreach (T item in items)
            {
                stringBuilder.Append(separator);
                this.WriteItemToBuilder(stringBuilder, item);
            }
        }

        private void WriteItemToBuilder<T>(System.Text.StringBuilder stringBuilder, T item)
        {
            // A null item writes nothing, but the caller has already appended its separator,
            // leaving an empty field.
            if (stringBuilder == null || item == null)
            {
                return;
            }
            var itemString = item.ToString();
            stringBuilder.Append('"');
            // Doubles embedded quotes, so a"b is written as "a""b".
            stringBuilder.Append(itemString.Replace("\"", "\"\""));
            stringBuilder.Append('"');
        }

        /// <summary>
        /// Null, empty or already short strings come back unchanged; "ABCDEF" with length 4 gives
        /// "ABCD".
        /// </summary>
        public string Truncate(string source, int length)
        {
            if (!string.IsNullOrEmpty(source) && source.Length > length)
            {
                source = source.Substring(0, length);
            }

            return source;
        }
    }
}
