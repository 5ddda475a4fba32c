using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
    /// <summary>
    /// Helper functions of the business layer: text cleaning and cutting, deep copies, file
    /// checks, DataTable and ASCII-file handling, and building equipment trees from import rows.
    /// </summary>
    public static class BOFunctions
    {
        /// <summary>
        /// Separator of the columns of an ASCII (.asc) SPIR file.
        /// </summary>
        private const char AsciSeparator = '\t';

        #region Text

        /// <summary>
        /// Keeps only the letters and digits of a value, in upper case, cut to maxLength
        /// characters (-1 means no limit). The stored Clean columns are made the same way.
        /// </summary>
        public static string Clean(string value, int maxLength)
        {
            return DOFunctions.Clean(value, maxLength);
        }

        /// <summary>
        /// The duplicate key of a name or number: its letters and digits only, in lower case.
        /// </summary>
        public static string CleanMask(string value)
        {
            return CleanMask(value, -1);
        }

        /// <summary>
        /// The duplicate key of a name or number, cut to maxLength characters (-1 means no limit).
        /// </summary>
        public static string CleanMask(string value, int maxLength)
        {
            return Clean(value, maxLength).ToLowerInvariant();
        }

        /// <summary>
        /// Cuts a text to at most maxLength characters.
        /// </summary>
        public static string Truncate(string value, int maxLength)
        {
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// The first length characters of a text, or the whole text when it is shorter.
        /// </summary>
        public static string Left(string value, int length)
        {
            return Truncate(value, length);
        }

        /// <summary>
        /// The last length characters of a text, or the whole text when it is shorter.
        /// </summary>
        public static string Right(string value, int length)
        {
            return value.Length > length ? value.Substring(value.Length - length) : value;
        }

        /// <summary>
        /// The text from the zero-based position start to its end.
        /// </summary>
        public static string Mid(string value, int start)
        {
            return value.Substring(start);
        }

        /// <summary>
        /// Returns the characters of a text that are not valid SAP characters (printable ASCII),
        /// each once, or an empty string when all are valid.
        /// </summary>
        public static string CheckAndReportInvalidChars(string value)
        {
            StringBuilder invalid = new StringBuilder();
            foreach (char c in value ?? string.Empty)
            {
                if ((c < ' ' || c > '~') && invalid.ToString().IndexOf(c) < 0)
                {
                    invalid.Append(c);
                }
            }
            return invalid.ToString();
        }

        /// <summary>
        /// True when a text holds only valid SAP characters.
        /// </summary>
        public static bool isValidString(string value)
        {
            return CheckAndReportInvalidChars(value) == string.Empty;
        }

        /// <summary>
        /// True when a text is a whole number, or, with allowDecimals, a decimal number.
        /// </summary>
        public static bool stringIsNumber(string value, bool allowDecimals)
        {
            long wholeNumber;
            double number;
            return allowDecimals
                ? double.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out number)
                : long.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out wholeNumber);
        }

        /// <summary>
        /// Replaces the accented letters of the extended ANSI set by their plain letters and the
        /// typographic quotes, dashes and spaces by their ASCII forms.
        /// </summary>
        public static string ReplaceExtendedAnsi(string value)
        {
            StringBuilder plain = new StringBuilder();
            foreach (char c in value.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark)
                {
                    continue;
                }
                switch (c)
                {
                    case '\u2018': case '\u2019': case '\u00B4': plain.Append('\''); break;
                    case '\u201C': case '\u201D': plain.Append('"'); break;
                    case '\u2013': case '\u2014': plain.Append('-'); break;
                    case '\u00A0': plain.Append(' '); break;
                    case '\u00DF': plain.Append("ss"); break;
                    case '\u00C6': plain.Append("AE"); break;
                    case '\u00E6': plain.Append("ae"); break;
                    case '\u00D8': plain.Append('O'); break;
                    case '\u00F8': plain.Append('o'); break;
                    default: plain.Append(c); break;
                }
            }
            return plain.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Shortens a text to maxLength characters while keeping it unique: the start of the text
        /// is followed by eight hexadecimal digits of a hash of the whole text.
        /// </summary>
        public static string UniqueStringSmurfer(string value, int maxLength)
        {
            if (value.Length <= maxLength)
            {
                return value;
            }
            string hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(value)), 0, 4).Replace("-", string.Empty);
            }
            return value.Substring(0, Math.Max(0, maxLength - hash.Length)) + Truncate(hash, maxLength);
        }

        /// <summary>
        /// Raises the revision suffix " (n)" of a text by one, or adds " (1)" when it has none.
        /// The text in front of the suffix is cut so that the result fits in maxLength characters.
        /// </summary>
        public static string IncreaseRevisionSuffix(string value, int maxLength)
        {
            string text = value;
            int revision = 1;
            int open = value.LastIndexOf(" (", StringComparison.Ordinal);
            int current;
            if (open >= 0 && value.EndsWith(")") && int.TryParse(value.Substring(open + 2, value.Length - open - 3), out current))
            {
                text = value.Substring(0, open);
                revision = current + 1;
            }
            string suffix = " (" + revision + ")";
            return Truncate(text, Math.Max(0, maxLength - suffix.Length)) + suffix;
        }

        /// <summary>
        /// The values of an array joined into one text; empty for a row without any value.
        /// </summary>
        public static string arrayToString(object[] values)
        {
            StringBuilder text = new StringBuilder();
            foreach (object value in values)
            {
                text.Append(Convert.ToString(value));
            }
            return text.ToString();
        }

        /// <summary>
        /// Sorts texts in ordinal (binary) order.
        /// </summary>
        public static void Sort(string[] values)
        {
            Array.Sort(values, StringComparer.Ordinal);
        }

        /// <summary>
        /// Cuts a value down to the given number of decimals.
        /// </summary>
        public static double Floor(double value, int decimals)
        {
            double factor = Math.Pow(10, decimals);
            return Math.Floor(value * factor) / factor;
        }

        /// <summary>
        /// The message of an exception followed by those of its inner exceptions, one a line.
        /// </summary>
        public static string CascadedExceptionMessage(Exception exception)
        {
            StringBuilder message = new StringBuilder(exception.Message);
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                message.Append(Environment.NewLine).Append(inner.Message);
            }
            return message.ToString();
        }

        /// <summary>
        /// Encrypts a text under a key; DOFunctions.DecryptString with the same key reverses it.
        /// </summary>
        public static string EncryptString(string plainText, string key)
        {
            return DOFunctions.EncryptString(plainText, key);
        }

        #endregion

        #region Objects and files

        /// <summary>
        /// Returns a deep copy of a serializable object.
        /// </summary>
        public static T Clone<T>(T source)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Checks that a file can be written and, with checkFolder, that its folder can be.
        /// </summary>
        public static bool CheckWriteAccess(string path, bool checkFolder)
        {
            return DOFunctions.CheckWriteAccess(path, checkFolder);
        }

        /// <summary>
        /// Returns the path when the file can be written there (an existing file itself, a new one
        /// in its folder); otherwise the same file name in the temp folder.
        /// </summary>
        public static string CheckWriteAccessIfNoChangeToTemp(string path)
        {
            return DOFunctions.CheckWriteAccessIfNoChangeToTemp(path);
        }

        #endregion

        #region DataTables and ASCII files

        /// <summary>
        /// True when a row of the table holds the value in the given column.
        /// </summary>
        public static bool CheckDuplicateRows(DataTable table, string columnName, string value)
        {
            return table.Select("[" + columnName + "] = '" + value.Replace("'", "''") + "'").Length > 0;
        }

        /// <summary>
        /// Returns a copy of the table in which each value of the column occurs once: the first
        /// row with a value is kept, the later ones are left out.
        /// </summary>
        public static DataTable RemoveDuplicateRows(DataTable table, string columnName)
        {
            DataTable unique = table.Clone();
            HashSet<string> seen = new HashSet<string>();
            foreach (DataRow row in table.Rows)
            {
                if (seen.Add(row[columnName].ToString()))
                {
                    unique.ImportRow(row);
                }
            }
            return unique;
        }

        /// <summary>
        /// Reads an ASCII SPIR file: one row a line, the values separated by tabs, in text columns
        /// named "Column 0", "Column 1", .... A blank line gives a row without values.
        /// </summary>
        public static DataTable ParseToDataTable(Stream stream)
        {
            DataTable table = new DataTable();
            StreamReader reader = new StreamReader(stream, Encoding.Default, true);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] values = line.Split(AsciSeparator);
                while (table.Columns.Count < values.Length)
                {
                    table.Columns.Add("Column " + table.Columns.Count, typeof(string));
                }
                DataRow row = table.NewRow();
                for (int i = 0; i < values.Length; i++)
                {
                    row[i] = values[i];
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Writes a table as an ASCII SPIR file (the form ParseToDataTable reads), replacing the
        /// file or, without overwrite, adding to it. With checkData each value holding characters
        /// that are not valid SAP characters gives a "Warning character(s)" message.
        /// </summary>
        public static List<string> ParseToAsciFile(DataTable table, string path, bool overwrite, bool checkData)
        {
            List<string> messages = new List<string>();
            using (StreamWriter writer = new StreamWriter(path, !overwrite, Encoding.Default))
            {
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    string[] values = new string[table.Columns.Count];
                    for (int c = 0; c < values.Length; c++)
                    {
                        values[c] = Convert.ToString(table.Rows[r][c]).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
                        string invalid = CheckAndReportInvalidChars(values[c]);
                        if (checkData && invalid != string.Empty)
                        {
                            messages.Add("Warning character(s) '" + invalid + "' in line " + (r + 1) + ", column " + c + ": '" + values[c] + "'.");
                        }
                    }
                    writer.WriteLine(string.Join(AsciSeparator.ToString(), values));
                }
            }
            return messages;
        }

        #endregion

        #region Equipment trees

        /// <summary>
        /// True when every unit of the list carries a tag number, so child units can be linked
        /// to their parent units by tag.
        /// </summary>
        public static bool CheckParentTags(EquipmentUnitsList units)
        {
            foreach (EquipUnit unit in units)
            {
                if (string.IsNullOrEmpty(unit.TAGNumber))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Links the units of a child equipment to the units of its parent when the parent's units
        /// carry no tags: the child's units are spread over the parent's units in order, each
        /// parent unit getting the same number of child units, and each child unit takes the ID
        /// and tag of its parent unit.
        /// </summary>
        public static EquipmentUnitsList CreateParentTags(Equipment parent, Equipment child)
        {
            int parentCount = parent.EquipmentUnits.Count;
            int perParent = parentCount == 0 ? 0 : Math.Max(1, child.EquipmentUnits.Count / parentCount);
            for (int i = 0; i < child.EquipmentUnits.Count; i++)
            {
                EquipUnit unit = (EquipUnit)child.EquipmentUnits[i];
                if (parentCount == 0)
                {
                    unit.ParentID = null;
                    continue;
                }
                EquipUnit parentUnit = (EquipUnit)parent.EquipmentUnits[Math.Min(i / perParent, parentCount - 1)];
                unit.ParentID = parentUnit.SerialID;
                unit.ParentTAGNumber = parentUnit.TAGNumber;
            }
            return child.EquipmentUnits;
        }

        /// <summary>
        /// Returns the saved ID of the parent unit of a unit. The unit's ParentID is the ID the
        /// parent unit had in the import file; oldUnits holds the units as read from the file by
        /// that ID, and the saved unit of the parent equipment with the same tag is the match.
        /// Null when no parent unit is found.
        /// </summary>
        public static int? GetParentEquipUnit(Equipment parent, EquipUnit unit, Hashtable oldUnits)
        {
            EquipUnit oldParentUnit = unit.ParentID.HasValue ? oldUnits[unit.ParentID.Value] as EquipUnit : null;
            if (oldParentUnit == null)
            {
                return null;
            }
            foreach (EquipUnit parentUnit in parent.EquipmentUnits)
            {
                if (parentUnit.TAGNumber == oldParentUnit.TAGNumber)
                {
                    return parentUnit.SerialID;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts the objects an import processes for a SPIR: the SPIR itself and every equipment,
        /// sub-equipment and spare part beneath it.
        /// </summary>
        public static void CountObjectSpir(Spir spir, ref int count)
        {
            count++;
            if (spir.Equipments != null)
            {
                foreach (Equipment equipment in spir.Equipments)
                {
                    CountObjectEquipment(equipment, ref count);
                }
            }
        }

        private static void CountObjectEquipment(Equipment equipment, ref int count)
        {
            count++;
            if (equipment.Spareparts != null)
            {
                count += equipment.Spareparts.Count;
            }
            if (equipment.SubEquipment != null)
            {
                foreach (Equipment subEquipment in equipment.SubEquipment)
                {
                    CountObjectEquipment(subEquipment, ref count);
                }
            }
        }

        /// <summary>
        /// Adds one row of an import file (an equipment with one of its units and optionally one
        /// spare part) to the tree of the SPIR. An equipment already in the tree (same
        /// SpirEquipID) is reused; a new one goes under its parent equipment, or at the top when
        /// it is its own parent or its parent is not in the tree. A unit or spare part the
        /// equipment already holds is not added twice. newObjects tells how many equipments and
        /// spare parts were added.
        /// </summary>
        public static Spir CreateTreeStructure(Spir spir, Equipment equipment, SP sparePart, EquipUnit unit, out int newObjects)
        {
            newObjects = 0;
            if (spir.Equipments == null)
            {
                spir.Equipments = new EquipmentList();
            }

            Equipment treeEquipment = FindEquipment(spir.Equipments, equipment.SpirEquipID);
            if (treeEquipment == null)
            {
                treeEquipment = equipment;
                Equipment parent = equipment.ParentEquip == equipment.SpirEquipID ? null : FindEquipment(spir.Equipments, equipment.ParentEquip);
                if (parent == null)
                {
                    spir.Equipments.Add(treeEquipment);
                }
                else
                {
                    parent.SubEquipment.Add(treeEquipment);
                }
                newObjects++;
            }

            if (unit != null && !ContainsUnit(treeEquipment.EquipmentUnits, unit))
            {
                treeEquipment.EquipmentUnits.Add(unit);
            }

            if (sparePart != null && !ContainsSparePart(treeEquipment.Spareparts, sparePart))
            {
                treeEquipment.Spareparts.Add(sparePart);
                newObjects++;
            }
            return spir;
        }

        private static Equipment FindEquipment(EquipmentList equipments, double spirEquipId)
        {
            if (equipments == null)
            {
                return null;
            }
            foreach (Equipment equipment in equipments)
            {
                Equipment found = equipment.SpirEquipID == spirEquipId ? equipment : FindEquipment(equipment.SubEquipment, spirEquipId);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static bool ContainsUnit(EquipmentUnitsList units, EquipUnit unit)
        {
            foreach (EquipUnit existing in units)
            {
                if (existing.SerialID == unit.SerialID && existing.SerialNumber == unit.SerialNumber && existing.TAGNumber == unit.TAGNumber)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool ContainsSparePart(SPList spareParts, SP sparePart)
        {
            foreach (SP existing in spareParts)
            {
                if (existing.SpareParts.SpareDescr == sparePart.SpareParts.SpareDescr
                    && existing.SpareParts.Manufact == sparePart.SpareParts.Manufact
                    && existing.SpareParts.ManuFactOrderNo == sparePart.SpareParts.ManuFactOrderNo
                    && existing.SpareParts.AdvArtNo == sparePart.SpareParts.AdvArtNo
                    && existing.SpareSupplier.SupplOrderNumb == sparePart.SpareSupplier.SupplOrderNumb
                    && existing.SpareSpirEquips.DrawNo == sparePart.SpareSpirEquips.DrawNo
                    && existing.SpareSpirEquips.PosNo == sparePart.SpareSpirEquips.PosNo)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
