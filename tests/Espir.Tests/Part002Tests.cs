using System.Collections.Generic;
using Espir_Properties;
using ObmeRex;
using Xunit;

namespace Espir.Tests
{
    public class Part002Tests
    {
        /// <summary>
        /// A plant-location row of the SAP import is checked column by column with the separator the
        /// user chose: mandatory and length checks on MATNR/WERKS, whole numbers, and decimals with
        /// at most the column's number of places (the other separator groups thousands).
        /// </summary>
        [Theory]
        [InlineData(-1, null, null)]
        [InlineData(3, "1.234,56", null)]
        [InlineData(0, "", "MATNR")]
        [InlineData(1, "PLANT", "WERKS")]
        [InlineData(3, "12,345", "VERPR")]
        [InlineData(4, "1,5", "PEINH")]
        [InlineData(6, "abc", "MINBE")]
        public void SapLocationRowsAreValidatedPerColumn(int column, string value, string failingColumn)
        {
            var fields = new List<string> { "000000000000004711", "PL01", "EUR", "12,50", "1", "10", "3,000" };
            if (column >= 0)
            {
                fields[column] = value;
            }
            ISapFieldValidator validator = SapFieldValidatorFactory.CreateSapFieldValidator(SapImportType.Location, ",");

            validator.Validate(fields);

            Assert.Equal(failingColumn == null, validator.AreFieldsValid);
            if (failingColumn != null)
            {
                Assert.Equal(failingColumn, Assert.Single(validator.ValidationErrors).FieldName);
                Assert.Contains(failingColumn, validator.GetAllErrorMessagesAsText());
            }
        }

        /// <summary>
        /// A MainBulk row needs a material number and keeps each column within the MainBulk table's
        /// length; a short row lacks its later columns without failing.
        /// </summary>
        [Theory]
        [InlineData(new[] { "000000000000004711", "EA", "PUMP SEAL", "AB-12", "MFR1", "GRP1", "ERSA" }, 0)]
        [InlineData(new[] { "000000000000004711", "EACH", "PUMP SEAL" }, 1)]
        [InlineData(new[] { "", "EA" }, 1)]
        public void SapMainBulkRowsAreValidated(string[] fields, int errors)
        {
            ISapFieldValidator validator = SapFieldValidatorFactory.CreateSapFieldValidator(SapImportType.Mainbulk, ",");

            validator.Validate(new List<string>(fields));

            Assert.Equal(errors, validator.NumberOfErrors);
        }
    }
}
