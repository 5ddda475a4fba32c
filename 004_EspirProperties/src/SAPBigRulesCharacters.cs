using System;
using System.Collections.Generic;
using System.Text;

namespace Espir_Properties
{
    /// <summary>
    /// The characters the SAP big rules allow in descriptions: letters A-Z and a-z, digits, the
    /// space and a few punctuation marks. Every other character, including accented letters and
    /// symbols such as # or &amp;, is unsupported.
    /// </summary>
    [Serializable]
    public class SAPBigRulesCharacters : ICharacterChecker
    {
        private const string DefaultCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789 .,-/()+:;=%*'\"";

        private List<char> characters = new List<char>(DefaultCharacters);
        private List<char> foundUnsupportedChars = new List<char>();

        /// <summary>
        /// Gets the supported characters.
        /// </summary>
        public List<char> Characters
        {
            get { return characters; }
        }

        /// <summary>
        /// Replaces the supported characters by those in the text, which separates them by the separator.
        /// </summary>
        public void FromString(string seperator, string characters)
        {
            this.characters = new List<char>();
            foreach (string character in characters.Split(new[] { seperator }, StringSplitOptions.RemoveEmptyEntries))
            {
                this.characters.Add(character[0]);
            }
        }

        /// <summary>
        /// The supported characters, separated by the separator.
        /// </summary>
        public string ToHumanReadableString(string separator)
        {
            return Join(characters, separator);
        }

        /// <summary>
        /// Same as ContainsUnsupportedChars.
        /// </summary>
        public bool CheckFor(string text)
        {
            return ContainsUnsupportedChars(text);
        }

        /// <summary>
        /// True when the text holds an unsupported character; the characters found are kept for
        /// GetFoundUnsupportedCharsAsText.
        /// </summary>
        public bool ContainsUnsupportedChars(string text)
        {
            foundUnsupportedChars = GetUnsupportedChars(text);
            return foundUnsupportedChars.Count > 0;
        }

        /// <summary>
        /// Backspace counts as supported, so a key press filter still lets the user delete.
        /// </summary>
        public bool IsSupported(char c)
        {
            return c == '\b' || characters.Contains(c);
        }

        /// <summary>
        /// Each unsupported character of the text once, in order of first appearance.
        /// </summary>
        public List<char> GetUnsupportedChars(string text)
        {
            List<char> unsupported = new List<char>();
            foreach (char c in text)
            {
                if (!IsSupported(c) && !unsupported.Contains(c))
                {
                    unsupported.Add(c);
                }
            }
            return unsupported;
        }

        /// <summary>
        /// The unsupported characters found by the last check, separated by the separator.
        /// </summary>
        public string GetFoundUnsupportedCharsAsText(string separator)
        {
            return Join(foundUnsupportedChars, separator);
        }

        /// <summary>
        /// The text without its unsupported characters.
        /// </summary>
        public string RemoveUnsupportedCharactersFrom(string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in text)
            {
                if (IsSupported(c))
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        private static string Join(List<char> list, string separator)
        {
            return string.Join(separator, list.ConvertAll(c => c.ToString()).ToArray());
        }
    }
}
