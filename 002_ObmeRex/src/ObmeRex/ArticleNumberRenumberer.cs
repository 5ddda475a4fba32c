using System;
using System.Collections.Generic;
using System.Data;
using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
    /// <summary>
    /// Renumbers the numeric E-SPIR article numbers (AdvArtNo) of a source range into a target
    /// range, or copies them into the SAP MM or EPC number of their spare parts. An article number
    /// outside the source range is never overwritten: a target number already in use is skipped.
    /// Before the database is changed the user is asked to confirm (OK/Cancel).
    /// </summary>
    public class ArticleNumberRenumberer : BaseBus
    {
        private const string Title = "Renumber E-SPIR Article Numbers";

        private readonly SparePartData sparePartData = new SparePartData();

        /// <summary>
        /// Gives each distinct numeric article number of the source range, in ascending order, the
        /// next free number from the start of the target range. With AlignNumbers the new numbers
        /// follow each other (numbers missing from the source range leave no gap); without it the
        /// gaps between the source numbers are kept. With TestOnly nothing is changed.
        /// </summary>
        public RenumberAdvArtNumbersResult RenumberAdvArtNumbers(AdvArtNumbersArgs advArtNumbersArgs)
        {
            RenumberAdvArtNumbersResult result = new RenumberAdvArtNumbersResult(advArtNumbersArgs);
            List<KeyValuePair<string, long>> sourceNumbers = FindSourceNumbers(result);

            HashSet<long> numbersInUse = new HashSet<long>();
            foreach (KeyValuePair<string, long> number in result.AdvArtNosInDB)
            {
                if (!IsInSourceRange(number.Value, advArtNumbersArgs))
                {
                    numbersInUse.Add(number.Value);
                }
            }

            Dictionary<string, long> newNumbers = new Dictionary<string, long>();
            long next = advArtNumbersArgs.StartTargetRange;
            for (int i = 0; i < sourceNumbers.Count; i++)
            {
                if (!advArtNumbersArgs.AlignNumbers && i > 0)
                {
                    next += Math.Max(0, sourceNumbers[i].Value - sourceNumbers[i - 1].Value - 1);
                }
                while (numbersInUse.Contains(next))
                {
                    result.SkippedAdvArtNumbers.Add(next);
                    next++;
                }
                result.AdvArtNosToProcess.Add(new KeyValuePair<string, long>(sourceNumbers[i].Key, next));
                newNumbers[sourceNumbers[i].Key] = next;
                next++;
            }

            if (advArtNumbersArgs.TestOnly || sourceNumbers.Count == 0)
            {
                return result;
            }

            string question = string.Format("{0} distinct article numbers of the source range {1} - {2} will be renumbered into the target range {3} - {4}.{5}Do you want to continue?",
                sourceNumbers.Count, advArtNumbersArgs.StartSourceRange, advArtNumbersArgs.EndSourceRange,
                result.AdvArtNosToProcess[0].Value, result.AdvArtNosToProcess[result.AdvArtNosToProcess.Count - 1].Value, Environment.NewLine);
            if (!Confirm(question))
            {
                result.Cancelled = true;
                return result;
            }

            ReportProgress(Title, "Renumbering the spare parts", 2, 3);
            DataSet spareParts = sparePartData.GetSparePartIdsAndAdvArtNos();
            foreach (DataRow row in spareParts.Tables[0].Rows)
            {
                long newNumber;
                if (newNumbers.TryGetValue(row["AdvArtNo"].ToString().Trim(), out newNumber))
                {
                    row["AdvArtNo"] = newNumber.ToString();
                }
            }
            sparePartData.SaveSpareParts(spareParts);
            ReportProgress(Title, "Done", 3, 3);

            return result;
        }

        /// <summary>
        /// Copies each numeric article number of the source range into the CopyToField (SAP MM or
        /// EPC number) of its spare parts; ReplacedArtNumbers counts the different numbers that
        /// were there. With TestOnly nothing is changed.
        /// </summary>
        public CopyAdvArtNumbersResult CopyAdvArtNumbers(AdvArtNumbersArgs advArtNumbersArgs)
        {
            CopyAdvArtNumbersResult result = new CopyAdvArtNumbersResult(advArtNumbersArgs);
            result.AdvArtNosToProcess.AddRange(FindSourceNumbers(result));

            string column = advArtNumbersArgs.CopyToField == CopyToFields.SAPMMNr ? "SAPMMArtNo" : "EPCArtNo";
            DataSet spareParts = sparePartData.GetSparePartAdvArtNosAndCopyToField(advArtNumbersArgs.CopyToField);
            foreach (DataRow row in spareParts.Tables[0].Rows)
            {
                string advArtNo = row["AdvArtNo"].ToString().Trim();
                long number;
                if (!long.TryParse(advArtNo, out number) || !IsInSourceRange(number, advArtNumbersArgs))
                {
                    continue;
                }

                string current = row[column].ToString().Trim();
                if (current != advArtNo)
                {
                    if (current != string.Empty)
                    {
                        result.ReplacedArtNumbers++;
                    }
                    row[column] = advArtNo;
                }
            }

            if (advArtNumbersArgs.TestOnly || result.AdvArtNosToProcess.Count == 0)
            {
                return result;
            }

            string question = string.Format("{0} distinct article numbers of the source range {1} - {2} will be copied into the {3} nr of their spare parts, replacing {4} existing numbers.{5}Do you want to continue?",
                result.AdvArtNosToProcess.Count, advArtNumbersArgs.StartSourceRange, advArtNumbersArgs.EndSourceRange,
                advArtNumbersArgs.CopyToFieldDisplayName, result.ReplacedArtNumbers, Environment.NewLine);
            if (!Confirm(question))
            {
                result.Cancelled = true;
                return result;
            }

            ReportProgress(Title, "Copying the article numbers", 2, 3);
            sparePartData.SaveSparePartAdvArtNosAndCopyToField(spareParts, advArtNumbersArgs.CopyToField);
            ReportProgress(Title, "Done", 3, 3);

            return result;
        }

        /// <summary>
        /// Fills the result with the article numbers of the database and returns the distinct numeric
        /// ones of the source range, ascending, each with its number as Value.
        /// </summary>
        private List<KeyValuePair<string, long>> FindSourceNumbers(AdvArtNumbersResult result)
        {
            ReportProgress(Title, "Reading the article numbers", 1, 3);
            sparePartData.FillAdvArtNumbers(result.AdvArtNosInDB, result.NonNumericAdvArtNosInDB);

            List<KeyValuePair<string, long>> sourceNumbers = result.AdvArtNosInDB.FindAll(number => IsInSourceRange(number.Value, result.AdvArtNumbersArgs));
            sourceNumbers.Sort((first, second) => first.Value != second.Value ? first.Value.CompareTo(second.Value) : string.CompareOrdinal(first.Key, second.Key));
            if (sourceNumbers.Count > 0)
            {
                result.FirstAdvArtNumberFoundInSource = sourceNumbers[0].Value;
                result.LastAdvArtNumberFoundInSource = sourceNumbers[sourceNumbers.Count - 1].Value;
            }
            return sourceNumbers;
        }

        private static bool IsInSourceRange(long number, AdvArtNumbersArgs advArtNumbersArgs)
        {
            return number >= advArtNumbersArgs.StartSourceRange && number <= advArtNumbersArgs.EndSourceRange;
        }

        private bool Confirm(string question)
        {
            DecisionEventArgs decision = new DecisionEventArgs(Title, question, DecisionEventArgs.CYButtons.OKCancel, DecisionEventArgs.CYIcons.Question);
            RaiseDecisionEvent(decision);
            return !"Cancel".Equals(decision.Answer as string, StringComparison.OrdinalIgnoreCase);
        }
    }
}
