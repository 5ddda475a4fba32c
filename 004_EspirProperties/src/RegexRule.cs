using System;
using System.Text.RegularExpressions;

namespace Espir_Properties
{
    /// <summary>
    /// A rule that checks the text of a property against a regular expression; the correction
    /// delegate puts a valid value in place.
    /// </summary>
    [Serializable]
    public class RegexRule : Rule
    {
        private readonly string regexPattern;
        private readonly Correction correction;

        /// <summary>
        /// Creates a new RegexRule.
        /// </summary>
        /// <param name="propertyName">The name of the property that will have this rule applied to it.</param>
        /// <param name="brokenDescription">The human-readable description of the rule.</param>
        /// <param name="regexPattern">The pattern the text of the property must match.</param>
        /// <param name="correction">Sets a valid value when the rule is broken.</param>
        /// <summary>
        /// Creates a new RegexRule.
        /// </summary>
        public RegexRule(string propertyName, string brokenDescription, string regexPattern, Correction correction)
            : base(propertyName, brokenDescription)
        {
            this.regexPattern = regexPattern;
            this.correction = correction;
        }

        /// <summary>
        /// True when the property's value, as text (null as empty), matches the pattern.
        /// </summary>
        public override bool ValidateRule(GenBusProp domainObject)
        {
            object value = domainObject.GetType().GetProperty(PropertyName).GetValue(domainObject, null);
            return Regex.IsMatch(value == null ? string.Empty : value.ToString(), regexPattern);
        }

        /// <summary>
        /// Runs the correction when the rule is broken.
        /// </summary>
        public override void CorrectRule(GenBusProp domainObject)
        {
            if (!ValidateRule(domainObject))
            {
                correction();
            }
        }
    }
}
