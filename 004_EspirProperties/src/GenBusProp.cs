using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Espir_Properties
{
    /// <summary>
    /// Base of every entity: change notification, validation rules (reported through
    /// IDataErrorInfo, so a bound ErrorProvider shows them) and the new/dirty/full flags.
    /// </summary>
    [Serializable]
    public abstract class GenBusProp : INotifyPropertyChanged, IDataErrorInfo
    {
        [NonSerialized]
        private List<Rule> m_rules;
        private bool m_isNew;
        private bool m_isDirty;
        private bool m_isFull;

        /// <summary>
        /// Raised after a property has changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets and sets whether the entity has no database row yet.
        /// </summary>
        [XmlIgnore]
        public bool IsNew
        {
            get { return m_isNew; }
            set { m_isNew = value; }
        }

        /// <summary>
        /// Gets and sets whether the entity has unsaved changes; any change notification sets it.
        /// </summary>
        [XmlIgnore]
        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        /// <summary>
        /// Gets and sets whether the entity was loaded with all of its columns.
        /// </summary>
        [XmlIgnore]
        public bool IsFull
        {
            get { return m_isFull; }
            set { m_isFull = value; }
        }

        /// <summary>
        /// The rules of this entity, created once on first use.
        /// </summary>
        private List<Rule> Rules
        {
            get { return m_rules ?? (m_rules = CreateRules()); }
        }

        /// <summary>
        /// Marks the entity dirty and tells listeners that the property changed.
        /// </summary>
        protected void NotifyChanged(string propertyName)
        {
            IsDirty = true;
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Creates the validation rules; subclasses add theirs to the list of the base.
        /// </summary>
        protected virtual List<Rule> CreateRules()
        {
            return new List<Rule>();
        }

        /// <summary>
        /// Descriptions of the broken rules of one property, or of all properties when the name is empty,
        /// one per line.
        /// </summary>
        private string GetBrokenRules(string propertyName)
        {
            List<string> broken = new List<string>();
            foreach (Rule rule in Rules)
            {
                if ((propertyName.Length == 0 || rule.PropertyName == propertyName) && !rule.ValidateRule(this))
                {
                    broken.Add(rule.Description);
                }
            }
            return string.Join(Environment.NewLine, broken.ToArray());
        }

        string IDataErrorInfo.Error
        {
            get { return GetBrokenRules(string.Empty); }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return GetBrokenRules((columnName ?? string.Empty).Trim()); }
        }
    }
}
