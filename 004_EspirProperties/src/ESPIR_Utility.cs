/*
 * Builds timestamped file names, optionally marked as supplier files, and strips leading zeros
 * from SAP MM article numbers.
 */
using System;

namespace Espir_Properties
{
    public static class ESPIR_Utility
    {
        static public string GenerateUniqueFileName(string fileNamePrefix)
        {
            // The timestamp runs to the second with month and day unpadded, so two calls within
            // the same second give the same name.
            return String.Format("{0}_{1}", fileNamePrefix, DateTime.Now.ToString("yyyyMdHHmmss"));
        }
        
        static public string GenerateUniqueFileName(string fileNamePrefix, bool isSupplier)
        {
            if (isSupplier)
            {
                // Supplier names get "S" before the prefix, so prefix "Spir" becomes "SSpir_"
                // followed by the timestamp.
                return ESPIR_Utility.GenerateUniqueFileName(String.Format("{0}{1}", "S", fileNamePrefix));
            }
            return ESPIR_Utility.GenerateUniqueFileName(fileNamePrefix);
        }

        static public string TrimLeadingZerosFromSAPMMArticleNumber(string sapMMArticleNumber)
        {
            if (String.IsNullOrEmpty(sapMMArticleNumber))
            {
                return string.Empty;
            }
            // Every leading zero goes: "000450" gives "450", and "0000" gives an empty string.
            return sapMMArticleNumber.TrimStart(new char[] { '0' });
        }
    }
}
