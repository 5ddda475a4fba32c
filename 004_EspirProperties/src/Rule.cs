namespace Espir_Properties {
    using System;

    /// <summary>
    /// Describes the default functionality of a Rule.  Extend from this Rule to provide
    /// the specifics around the functionality and purpose of new rules.
    /// </summary>
    /// <package>Espir_Properties</package>
    [Serializable]
    public abstract class Rule {
        private string _description;
        private string _propertyName;

        /// <summary>
        /// Creates a new Rule object.
        /// </summary>
        /// <param name="propertyName">The name of the property that will have this rule applied to it.</param>
        /// <param name="brokenDescription">The human-readable description of the rule, not inclding
        /// a violation (ex: 50 characters or less).</param>
        public Rule(string propertyName, string brokenDescription) {
            // Both values are set through the virtual properties, so a subclass override of either
            // setter path already runs while the base constructor executes.
            Description = brokenDescription;
            PropertyName = propertyName;
        }

        /// <summary>
        /// Tests the given domainObject for rule violations.
        /// </summary>
        /// <param name="domainObject">Object to be tested.</param>
        /// <returns>Whether or not the domainObject is valid, based on the bahavior of this rule.</returns>
        public abstract bool ValidateRule(GenBusProp domainObject);

        /// <summary>
        /// Attempts to correct the necessary data in the domainObject to meet the goals of this rule.
        /// </summary>
        /// <param name="domainObject">Object to be corrected.</param>
        public abstract void CorrectRule(GenBusProp domainObject);

        /// <summary>
        /// Human-readable description of the rule (ex: 50 characters or less).
        /// </summary>
        public virtual string Description {
            get { return _description; }
            protected set { _description = value; }
        }

        /// <summary>
        /// Name of the property that will have this rule applied to it.
        /// </summary>
        public virtual string PropertyName {
            // A null name reads as an empty string, and surrounding whitespace is always trimmed,
            // so lookups by property name never see padding.
            get { return (_propertyName ?? string.Empty).Trim(); }
            protected set { _propertyName = value; }
        }

        #region Data handling overrides (ToString and GetHashCode)

        /// <summary>
        /// Returns the Description for this Rule.
        /// </summary>
        /// <returns>Returns the Description for this Rule.</returns>
        public override string ToString() {
            // Returns null when no description was given; GetHashCode then throws on that null.
            return this.Description;
        }

        /// <summary>
        /// Uses the hash of the description property.
        /// </summary>
        /// <returns>Hash based on the description property.</returns>
        public override int GetHashCode() {
            // The hash follows Description, so two rules with the same description hash alike even
            // when they apply to different properties.
            return ToString().GetHashCode();
        }

        #endregion
    }
}
