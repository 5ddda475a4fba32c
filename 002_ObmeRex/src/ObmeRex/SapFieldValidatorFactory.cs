/*
 * Picks the field validator for a SAP import type: Location gets one built with the given decimal
 * separator, while Mainbulk gets one that takes no separator.
 */
using System;

using Espir_Properties;

namespace ObmeRex
{
    public static class SapFieldValidatorFactory
    {
        public static ISapFieldValidator CreateSapFieldValidator(SapImportType importType, string numberDecimalSeparator)
        {
            switch(importType)
            {
                case SapImportType.Location:
                    return new LocationSapFieldValidator(numberDecimalSeparator);

                case SapImportType.Mainbulk:
                    return new MainbulkSapFieldValidator();

                default:
                    // Any other import type fails, with the enum name as the exception message.
                    throw new NotSupportedException(importType.ToString());
            }
        }
    }
}
