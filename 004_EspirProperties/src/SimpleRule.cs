using System;

namespace Espir_Properties
{
    /// <summary>
    /// A rule built from a delegate that tells whether the rule is met and a delegate that
    /// corrects the data when it is not.
    /// </summary>
    [Serializable]
    public class SimpleRule : Rule
    {
        private readonly SimpleRuleDelegate rule;
        private readonly Correction correction;

        /// <summary>
        /// Creates a new SimpleRule.
        /// </summary>
        /// <param name="propertyName">The name of the property that will have this rule applied to it.</param>
        /// <param name="brokenDescription">The human-readable description of the rule.</param>
        /// <param name="rule">Returns true when the rule is met.</param>
        /// <param name="correction">Sets a valid value when the rule is broken.</param>
        /// <summary>
        /// Creates a new SimpleRule.
        /// </summary>
        public SimpleRule(string propertyName, string brokenDescription, SimpleRuleDelegate rule, Correction correction)
            : base(propertyName, brokenDescription)
        {
            this.rule = rule;
            this.correction = correction;
        }

        /// <summary>
        /// The result of the rule delegate; the delegate reads the entity it was created by.
        /// </summary>
        public override bool ValidateRule(GenBusProp domainObject)
        {
            return rule();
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
