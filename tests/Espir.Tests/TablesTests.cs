using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Espir.Tests
{
    /// <summary>
    /// The windows of the Tables menu, opened through its handlers in the started main window.
    /// </summary>
    [Collection("Database")]
    public class TablesTests : MainWindowTest
    {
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
    }
}
