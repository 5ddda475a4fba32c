using System.Collections.Generic;

namespace Espir_Properties
{
    /// <summary>
    /// Checks characters on unsupported chars
    /// </summary>
    public interface ICharacterChecker
    {
        /// <summary>
        /// Gets the characters
        /// </summary>
        List<char> Characters { get; }

        /// <summary>
        /// Sets the unsupported characters based on seperator and string
        /// </summary>
        /// <param name="seperator">The seperator</param>
        /// <param name="characters">String containing unsupported characters</param>
        void FromString(string seperator, string characters);

        /// <summary>
        /// Makes a string of unsupported characters by seperator
        /// </summary>
        /// <param name="separator">The seperator</param>
        /// <returns>Readable string of characters</returns>
        string ToHumanReadableString(string separator);

        /// <summary>
        /// Checks for unsupported characters in string
        /// </summary>
        /// <param name="text">The string to check</param>
        /// <returns>If text contains unsupported chars</returns>
        bool CheckFor(string text);

        /// <summary>
        /// Determines wether text contains unsupported characters
        /// </summary>
        /// <param name="text">The text to check</param>
        /// <returns>True if text contains one or more unsupported characters; otherwise false</returns>
        bool ContainsUnsupportedChars(string text);

        /// <summary>
        /// Determines wether character is supported
        /// </summary>
        /// <param name="c">The charactor</param>
        /// <returns>True if char is supported, otherwise false</returns>
        bool IsSupported(char c);

        /// <summary>
        /// Gets unsupported chars in string
        /// </summary>
        /// <param name="text">The text the search in</param>
        /// <returns>List of chars that are unsupported</returns>
        List<char> GetUnsupportedChars(string text);

        /// <summary>
        /// Gets list of found unsupported chars 
        /// </summary>
        /// <param name="separator">The separator</param>
        /// <returns>Readable string</returns>
        string GetFoundUnsupportedCharsAsText(string separator);
    }
}
