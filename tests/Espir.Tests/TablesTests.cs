using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Espir_Data;
using Espir_Properties;
using Rentetix;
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
        /// Types each value into its cell of the row, as a user does.
        /// </summary>
        private static void Type(DataGridView grid, int row, params string[] columnValues)
        {
            for (int i = 0; i < columnValues.Length; i += 2)
            {
                grid.CurrentCell = grid[columnValues[i], row];
                grid.BeginEdit(true);
                grid.EditingControl.Text = columnValues[i + 1];
            }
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
        /// Add in Original Manufacturers offers an empty name for the new row, and OK saves the name
        /// typed there.
        /// </summary>
        [Fact]
        public void AddingAnOriginalManufacturerOffersAnEmptyNameAndSavesIt()
        {
            Execute("INSERT INTO OrigSpareManuf (CompanyName) VALUES ('Acme')");
            Start();
            string shown = null;

            Run(() => Handler("mnuTablesOrigManuf_Click"), dialog =>
            {
                Click("btnAdd")(dialog);
                Control name = Controls(dialog).Single(c => c.Name == "txtDescription");
                shown = name.Text;
                name.Text = "Flowserve";
                Click("CmdOk")(dialog);
                dialog.Close();
            });

            Assert.Equal(string.Empty, shown);
            Assert.Equal(1, Number("SELECT COUNT(*) FROM OrigSpareManuf WHERE CompanyName = 'Flowserve'"));
        }

        /// <summary>
        /// In the Object Type List an added type is saved when Save is pressed straight after
        /// typing, a cancelled add leaves nothing to save, and Delete removes the clicked row's type.
        /// </summary>
        [Fact]
        public void ObjectTypeListSavesAnAddedTypeAndDeletesTheClickedOne()
        {
            Execute("INSERT INTO ObjectType (ObjType, ObjText) VALUES ('FAN', 'Axial fan')");
            Execute("INSERT INTO ObjectType (ObjType, ObjText) VALUES ('VALVE', 'Gate valve')");
            Start();

            Run(() => Handler("mnuTablesObjTypeList_Click"), dialog =>
            {
                ObjectTypeForm form = (ObjectTypeForm)dialog;
                DataGridView grid = Grid(dialog);
                Button save = Controls(dialog).OfType<Button>().Single(b => b.Name == "SaveButton");
                form.AddButton.PerformClick();
                Type(grid, 2, "ObjType", "PUMP");
                grid.EndEdit();
                save.PerformClick();
                form.AddButton.PerformClick();
                Type(grid, 3, "ObjType", "TMP");
                grid.EndEdit();
                form.DoCancelButton.PerformClick();
                save.PerformClick();
                // The list is sorted by type: FAN, PUMP, VALVE.
                grid.CurrentCell = grid["ObjType", 2];
                form.DeleteButton.PerformClick();
                dialog.Close();
            });

            Assert.Equal(2, Number("SELECT COUNT(*) FROM ObjectType WHERE ObjType IN ('FAN', 'PUMP')"));
            Assert.Equal(2, Number("SELECT COUNT(*) FROM ObjectType"));
        }

        /// <summary>
        /// Where a type is picked from the list, a click on a row's text leaves the list open and a
        /// double click picks the row's type.
        /// </summary>
        [Fact]
        public void ObjectTypeIsPickedByADoubleClickNotByAClick()
        {
            Execute("INSERT INTO ObjectType (ObjType, ObjText) VALUES ('FAN', 'Axial fan')");
            Start();
            DialogResult afterClick = DialogResult.OK;

            using (var picker = new ObjectTypeForm(false, true))
            {
                Run(() => picker.ShowDialog(), dialog =>
                {
                    Action<string> raise = name => typeof(DataGridView).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(Grid(dialog), new object[] { new DataGridViewCellEventArgs(1, 0) });
                    raise("OnCellContentClick");
                    afterClick = dialog.DialogResult;
                    raise("OnCellDoubleClick");
                });

                Assert.Equal(new[] { DialogResult.None, DialogResult.OK }, new[] { afterClick, picker.DialogResult });
                Assert.Equal("FAN", picker.SelectedObjectType.Type);
            }
        }

        /// <summary>
        /// An object type code longer than ten characters is refused with the rule's message and
        /// not saved.
        /// </summary>
        [Fact]
        public void ObjectTypeCodeLongerThanTenCharactersIsRefused()
        {
            Start();
            string shown = null;

            Run(() => Handler("mnuTablesObjTypeList_Click"), dialog =>
            {
                DataGridView grid = Grid(dialog);
                ((ObjectTypeForm)dialog).AddButton.PerformClick();
                Type(grid, 0, "ObjType", "CENTRIFUGAL");
                grid.EndEdit();
                Controls(dialog).OfType<Button>().Single(b => b.Name == "SaveButton").PerformClick();
                dialog.Close();
            }, message =>
            {
                shown = Controls(message).OfType<Label>().First(l => l.Text.Length > 0).Text;
                message.Close();
            }, Click("Yes"));

            Assert.Equal(string.Format(ESPIRText.ObjectTypeTooLong, "CENTRIFUGAL", Environment.NewLine), shown);
            Assert.Equal(0, Number("SELECT COUNT(*) FROM ObjectType"));
        }

        /// <summary>
        /// A unit of measure added with Add in the table editor is saved.
        /// </summary>
        [Fact]
        public void TableEditorSavesAnAddedUnitOfMeasure()
        {
            Start();

            Run(() => Handler("mnuTablesUoM_Click"), dialog =>
            {
                DataGridView grid = Grid(dialog);
                Click("&Add")(dialog);
                Type(grid, grid.Rows.Count - 1, "MEASURECODE", "BOX", "DESCRIPTION", "Box");
                Click("&Save")(dialog);
                dialog.Close();
            });

            Assert.Equal(1, Number("SELECT COUNT(*) FROM Measure WHERE MEASURECODE = 'BOX' AND DESCRIPTION = 'Box'"));
        }

        /// <summary>
        /// Default Values shows the supplier company by name, takes the company picked by name and
        /// offers no second row.
        /// </summary>
        [Fact]
        public void DefaultValuesTakeTheCompanyPickedByName()
        {
            Execute("INSERT INTO Company (Name) VALUES ('Acme Pumps')");
            Start();
            string shown = null;

            Run(() => Handler("mnuTablesDefault_Click"), dialog =>
            {
                DataGridView grid = Grid(dialog);
                DataGridViewCell company = grid.Rows[0].Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "SupplierCompany");
                shown = (string)company.FormattedValue;
                Assert.False(Controls(dialog).Single(c => c.Text == "&Add").Visible);
                grid.CurrentCell = company;
                grid.BeginEdit(true);
                ComboBox box = (ComboBox)grid.EditingControl;
                box.SelectedIndex = box.FindStringExact("Acme Pumps");
                Click("&Save")(dialog);
                dialog.Close();
            });

            Assert.Equal("ProjectCompanyName", shown);
            Assert.Equal(2, Number("SELECT SupplierCompany FROM Defaults"));
        }

        /// <summary>
        /// Suppliers & Manufacturers keeps a company in use and says so; the table read again after
        /// the save holds no changes, so closing asks nothing.
        /// </summary>
        [Fact]
        public void SuppliersAndManufacturersKeepACompanyInUseAndSaySo()
        {
            Execute("INSERT INTO Spir (SPIRID, PROJECTCODE, EquipmSuppl) VALUES (1, '###S', 1)");
            Start();
            string title = null;
            string shown = null;

            Run(() => Handler("mnuTablesSuppManuf_Click"), dialog =>
            {
                title = dialog.Text;
                // The Delete key on the selected row.
                DataGridView grid = Grid(dialog);
                grid.Rows[0].Selected = true;
                typeof(DataGridView).GetMethod("ProcessDeleteKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Keys.Delete });
                Click("&Save")(dialog);
                Assert.Null(((frmTableEdit)dialog).Table.GetChanges());
                dialog.Close();
            }, message =>
            {
                shown = Controls(message).OfType<Label>().First(l => l.Text.Length > 0).Text;
                message.Close();
            });

            Assert.Equal("Suppliers & Manufacturers", title);
            Assert.Equal("The company 'ProjectCompanyName' is in use and has not been deleted.", shown);
            Assert.Equal(1, Number("SELECT COUNT(*) FROM Company WHERE COMPANYID = 1"));
        }
    }
}
