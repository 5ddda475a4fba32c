/*
 * Describes one import column by its position, CLR type, name, length limit and decimal limits,
 * together with the field validations run against it. Unless a custom list is passed, the
 * constructors build a default list from the column type. A custom list replaces the defaults
 * entirely rather than adding to them.
 */
using System;
using System.Collections.Generic;

namespace ObmeRex
{
    public class ColumnDefinition
    {
        public ColumnDefinition(int index, Type type, string name, int maxLength, List<ISapFieldValidation> customValidations = null)
        {
            NumberDecimalSeparator = string.Empty;
            ColumnIndex = index;
            ColumnDataType = type;
            ColumnName = name;
            ColumnMaxLength = maxLength;
            ColumnMaxDecimalPlaces = 0;
            // Called only after ColumnDataType is set, because the defaults are chosen from that
            // type.
            Validations = customValidations ?? GetDefaultValidations(this);
        }

        /// <summary>
        /// Chains with int.MaxValue as the length limit, so the length check never rejects a value.
        /// </summary>
        public ColumnDefinition(int index, Type type, string name, List<ISapFieldValidation> customValidations = null)
            : this(index, type, name, int.MaxValue, customValidations)
        {
        }

        /// <summary>
        /// For decimal columns: keeps the decimal separator and place count, and sets no length
        /// limit.
        /// </summary>
        public ColumnDefinition(int index, Type type, int maxDecimalPlaces, string numberDecimalSeparator, string name, List<ISapFieldValidation> customValidations = null)
        {
            NumberDecimalSeparator = numberDecimalSeparator;
            ColumnIndex = index;
            ColumnDataType = type;
            ColumnName = name;
            ColumnMaxLength = int.MaxValue;
            ColumnMaxDecimalPlaces = maxDecimalPlaces;
            Validations = customValidations ?? GetDefaultValidations(this);
        }

        public int ColumnIndex { get; private set; }

        public Type ColumnDataType { get; private set; }

        public string ColumnName { get; private set; }

        public int ColumnMaxLength { get; private set; }

        public int ColumnMaxDecimalPlaces { get; private set; }

        public string NumberDecimalSeparator { get; private set; }

        public List<ISapFieldValidation> Validations { get; private set; }

        /// <summary>
        /// Every default list starts with the length check. The type name is lowercased, so
        /// typeof(int) gives "int32" and adds the integer check, and typeof(double) adds the double
        /// check. Any other type, such as string, gets only the length check.
        /// </summary>
        private static List<ISapFieldValidation> GetDefaultValidations(ColumnDefinition columnDefinition)
        {
            if (columnDefinition == null)
            {
                return null;
            }

            List<ISapFieldValidation> validations = new List<ISapFieldValidation>
                {
                    new LengthSapFieldValidation()
                };

            switch (columnDefinition.ColumnDataType.Name.ToLower())
            {
                case "int32":
                    validations.Add(new IntegerSapFieldValidation());
                    break;
                case "double":
                    validations.Add(new DoubleSapFieldValidation());
                    break;
            }
            return validations;
        }
    }
}
