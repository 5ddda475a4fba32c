using System.Linq;
using System.Windows.Forms;
using Espir_Data;
using Xunit;

namespace Espir.Tests
{
    /// <summary>
    /// The windows of the Tables menu, opened through its handlers in the started main window.
    /// </summary>
    [Collection("Database")]
    public class TablesTests : MainWindowTest
    {
        private static void Execute(string sql)
        {
            Database database = Database.GetInstance();
            database.ExecuteNonQuery(database.CreateSqlCommand(sql));
        }

        private static DataGridView Grid(Form dialog)
        {
            return Controls(dialog).OfType<DataGridView>().Single();
        }

        /// <summary>
        /// Rates changed in the table editor are written over their rows' original values.
        /// </summary>
        [Fact]
        public void ChangedExchangeRatesAreSaved()
        {
            Start();

            Run(() => Handler("mnuTablesCurrencies_Click"), dialog =>
            {
                foreach (DataGridViewRow row in Grid(dialog).Rows)
                {
                    if ("EUR".Equals(row.Cells["ISOCODE"].Value) || "KES".Equals(row.Cells["ISOCODE"].Value))
                    {
                        row.Cells["EXCHANGERATE"].Value = 1.5;
                    }
                }
                Click("&Save")(dialog);
                dialog.Close();
            });

            Assert.Equal(2, Number("SELECT COUNT(*) FROM Currencie WHERE EXCHANGERATE = 1.5"));
        }

        /// <summary>
        /// Spare parts point to an indicator by its number, which a new code leaves as it is.
        /// </summary>
        [Fact]
        public void RenamingAnIndicatorLeavesTheSparePartsIndicator()
        {
            Execute("INSERT INTO TypeIndicator ([Index], Description) VALUES ('1', 'Critical')");
            Execute("INSERT INTO SparePart (SparePartID, SpareDescr, TypeIndicatorID) VALUES (1, 'Seal', 1)");
            Start();

            Run(() => Handler("mnuTablesTypeInd_Click"), dialog =>
            {
                Grid(dialog).Rows.Cast<DataGridViewRow>().Single(r => "1".Equals(r.Cells["Index"].Value)).Cells["Index"].Value = "3";
                Click("&Save")(dialog);
                dialog.Close();
            });

            Assert.Equal(1, Number("SELECT COUNT(*) FROM TypeIndicator WHERE [Index] = '3'"));
            Assert.Equal(1, Number("SELECT TypeIndicatorID FROM SparePart"));
        }

        /// <summary>
        /// Add in Original Manufacturers offers an empty name for the new row.
        /// </summary>
        [Fact]
        public void AddingAnOriginalManufacturerOffersAnEmptyName()
        {
            Execute("INSERT INTO OrigSpareManuf (CompanyName) VALUES ('Acme')");
            Start();
            string shown = null;

            Run(() => Handler("mnuTablesOrigManuf_Click"), dialog =>
            {
                Click("btnAdd")(dialog);
                shown = Controls(dialog).Single(c => c.Name == "txtDescription").Text;
                dialog.Close();
            });

            Assert.Equal(string.Empty, shown);
        }
    }
}
