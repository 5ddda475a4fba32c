/*
 * Supplies fixed lookup tables that map integer keys to field labels, one table per method.
 * GetDictionary0010 is the same in every build. GetDictionary0020 and GetDictionary0030 choose
 * their keys from CurrentBuild.IsAdvisorBuild, so the same label can sit under a different number
 * depending on the build. Each call builds a new dictionary, so a caller that changes the one it
 * gets does not affect later calls.
 */
using System;
using System.Collections.Generic;
using Espir_Properties;

namespace ObmeRex
{
    public static class BOData
    {
        /// <summary>
        /// Only three labels are defined, at keys 3, 4 and 8, and keys 5 to 7 have no entry.
        /// </summary>
        public static Dictionary<int, string> GetDictionary0010()
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string> {
                {3, "Project Name"},
                {4, "Operating Company"},
                {8, "Purchase Order"}
            };
            return dictionary;
        }

        public static Dictionary<int, string> GetDictionary0020()
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();

            // In the non-advisor build, the supplier reference, the description and the commercial
            // conditions take keys 2 to 4. The supplier contact fields take 9, 10 and 14 to 17,
            // leaving 11 to 13 empty.
            if (!CurrentBuild.IsAdvisorBuild) {

                dictionary.Add(2, "Supplier Reference");
                dictionary.Add(3, "SPIR Description");
                dictionary.Add(4, "Commercial Conditions");

                dictionary.Add(9, "Equipment Supplier Name");
                dictionary.Add(10, "Equipment Supplier Address");
                dictionary.Add(14, "Equipment Supplier Contact Person");
                dictionary.Add(15, "Equipment Supplier Country");
                dictionary.Add(16, "Equipment Supplier Phone");
                dictionary.Add(17, "Equipment Supplier Email");
            }
            else {
                dictionary.Add(3, "Supplier Reference");
                dictionary.Add(4, "SPIR Description");

                dictionary.Add(12, "Equipment Supplier Name");
                dictionary.Add(13, "Equipment Supplier Address");
                dictionary.Add(17, "Equipment Supplier Contact Person");
                dictionary.Add(18, "Equipment Supplier Country");
                dictionary.Add(19, "Equipment Supplier Phone");
                dictionary.Add(20, "Equipment Supplier Email");
            }

            return dictionary;
        }

        public static Dictionary<int, string> GetDictionary0030()
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();

            // This branch adds 32 labels. Dictionary.Add throws on a duplicate key, so every key
            // within a branch must be unique.
            if (!CurrentBuild.IsAdvisorBuild) {
                dictionary.Add(2, "Number of Units");
                dictionary.Add(4, "Equipment Description");
                // Key 4 is added before key 3, so the insertion order does not follow key order.
                dictionary.Add(3, "Equipment Manuf. Model/Type No.");
                // Only the non-advisor build has the plain "Equipment Manufacturer" label, at key
                // 6.
                dictionary.Add(6, "Equipment Manufacturer");
                dictionary.Add(9, "Spare Part Description");
                dictionary.Add(10, "Original Manufacturer Name");
                dictionary.Add(11, "Original Manufacturer Part Number");
                dictionary.Add(17, "Unit of Measure");
                dictionary.Add(18, "Spare Part Price");
                dictionary.Add(19, "Equipment Manufacturer Part Number");
                dictionary.Add(21, "Delivery Time");
                dictionary.Add(23, "Delivery Time Type");
                dictionary.Add(24, "Currency");
                dictionary.Add(26, "Parts per Unit");
                dictionary.Add(27, "Drawing Number");
                dictionary.Add(28, "Position Number");
                dictionary.Add(29, "Supplier Commission Advice");
                dictionary.Add(30, "Supplier Initial Advice");
                dictionary.Add(31, "Supplier Normal Advice");
                dictionary.Add(32, "Item Number");
                dictionary.Add(35, "Equipment Manufacturer Name");
                dictionary.Add(36, "Equipment Manufacturer Address");
                dictionary.Add(40, "Equipment Manufacturer Contact Person");
                dictionary.Add(41, "Equipment Manufacturer Country");
                dictionary.Add(42, "Equipment Manufacturer Phone");
                dictionary.Add(43, "Equipment Manufacturer Email");
                dictionary.Add(44, "Spare Part Equipment Manufacturer Name");
                dictionary.Add(45, "Spare Part Equipment Manufacturer Address");
                dictionary.Add(49, "Spare Part Equipment Manufacturer Contact Person");
                dictionary.Add(50, "Spare Part Equipment Manufacturer Country");
                dictionary.Add(51, "Spare Part Equipment Manufacturer Phone");
                dictionary.Add(52, "Spare Part Equipment Manufacturer Email");
            }
            else {
                dictionary.Add(3, "Number of Units");
                dictionary.Add(5, "Equipment Description");
                dictionary.Add(4, "Equipment Manuf. Model/Type No.");
                dictionary.Add(15, "Equipment Manufacturer Name");
                dictionary.Add(16, "Equipment Manufacturer Address");
                dictionary.Add(20, "Equipment Manufacturer Contact Person");
                dictionary.Add(21, "Equipment Manufacturer Country");
                dictionary.Add(22, "Equipment Manufacturer Phone");
                dictionary.Add(23, "Equipment Manufacturer Email");
                dictionary.Add(24, "Parts per Unit");
                dictionary.Add(25, "Drawing Number");
                dictionary.Add(26, "Position Number");
                dictionary.Add(28, "Spare Part Description");
                dictionary.Add(29, "Original Manufacturer Name");
                dictionary.Add(30, "Original Manufacturer Part Number");
                // Article Number, Spare Part Indicator, Material and the two description labels at
                // 71 and 72 exist only in the advisor build.
                dictionary.Add(33, "Article Number");
                dictionary.Add(39, "Spare Part Indicator");
                dictionary.Add(40, "Material");
                dictionary.Add(41, "Unit of Measure");
                dictionary.Add(42, "Spare Part Price");
                dictionary.Add(43, "Equipment Manufacturer Part Number");
                dictionary.Add(45, "Delivery Time");
                dictionary.Add(47, "Delivery Time Type");
                dictionary.Add(48, "Currency");
                dictionary.Add(50, "Spare Part Equipment Manufacturer Name");
                dictionary.Add(51, "Spare Part Equipment Manufacturer Address");
                dictionary.Add(55, "Spare Part Equipment Manufacturer Contact Person");
                dictionary.Add(56, "Spare Part Equipment Manufacturer Country");
                dictionary.Add(57, "Spare Part Equipment Manufacturer Phone");
                dictionary.Add(58, "Spare Part Equipment Manufacturer Email");
                dictionary.Add(59, "Supplier Commission Advice");
                dictionary.Add(60, "Supplier Initial Advice");
                dictionary.Add(61, "Supplier Normal Advice");
                dictionary.Add(68, "Item Number");
                dictionary.Add(71, "Spare Part Indicator Description");
                dictionary.Add(72, "Material Description");
            }

            return dictionary;
        }
    }
}
