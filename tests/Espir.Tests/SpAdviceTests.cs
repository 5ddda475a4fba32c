using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Espir_Data;
using Espir_Properties;
using ObmeRex;
using Rentetix;
using Xunit;

namespace Espir.Tests
{
    /// <summary>
    /// The spare part advice window over a fresh supplier database holding one SPIR with two spare
    /// parts that share a manufacturer part number. The business classes keep their data objects for
    /// the whole process, so the file stays at one path and each test gets a fresh copy there.
    /// </summary>
    [Collection("Database")]
    public class SpAdviceTests : IDisposable
    {
        private readonly List<string> messages = new List<string>();
        private readonly Spir spir;
        private readonly int first;
        private readonly int second;
        private readonly mdiSpAdvice form;

        public SpAdviceTests()
        {
            TestDatabase.Open();

            spir = new SpirBus().SaveSpir(new Spir { IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-7", SpirDescrip = "Pump station", EquipmSuppl = 1, UserCode = 1 });
            EquipmentBus equipmentBus = new EquipmentBus();
            Equipment equipment = new Equipment { IsNew = true, SpirID = spir.SpirID, EquipModel = "P-101", EquipType = "Pump", NumberUnits = "2", EquipManuf = 1 };
            equipment.SpirEquipID = equipment.ParentEquip = equipmentBus.GetUniqueEquipmentID();
            equipmentBus.SaveEquipment(equipment);
            first = SavePart("Seal", equipment.SpirEquipID);
            second = SavePart("Seal kit", equipment.SpirEquipID);

            form = new mdiSpAdvice(spir.SpirID, first, decision => { messages.Add(decision.Text); decision.Answer = "Ok"; }, progress => { });
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            Database.CloseConnection();
        }

        private int SavePart(string description, double spirEquipID)
        {
            SPBus spBus = new SPBus();
            Sparepart part = spBus.SaveSparePart(new Sparepart { IsNew = true, SpareDescr = description, Manufact = "Acme", ManuFactOrderNo = "M-100", Measure = "EA" });
            SpareSupplier supplier = new SpareSupplier { IsNew = true, SparePartID = part.SparepartID, SupplSPIRID = spir.SpirID, CompanyID = 1, Currency = "USD", SupplOrderNumb = "M-100" };
            SpareSpirEquip link = new SpareSpirEquip { IsNew = true, SpirEquipID = spirEquipID, SparePartID = part.SparepartID, NoPartsEquip = 2 };
            spBus.SaveSP(supplier, link, new SpareAdvice { IsNew = true, SpirID = spir.SpirID, SparePartID = part.SparepartID, SPIRItemNo = description.Length.ToString() }, false);
            return part.SparepartID;
        }

        private T Field<T>(string name)
        {
            return (T)typeof(mdiSpAdvice).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private int SelectedPart
        {
            get { return ((SP)Field<TreeView>("SpTreeview").SelectedNode.Tag).SpareParts.SparepartID; }
        }

        /// <summary>
        /// The supplier types the advice of the opened part and saves it; the next part is then shown.
        /// </summary>
        [Fact]
        public void SupplierAdviceIsSavedAndTheNextPartShown()
        {
            TextBox initial = Field<TextBox>("txtSuppInit");
            Assert.Equal(2, Field<TreeView>("SpTreeview").Nodes.Count);
            Assert.Equal(first, SelectedPart);
            Assert.False(Field<TextBox>("txtAdvInit").Enabled);

            initial.Text = "4";
            Field<Button>("btnSaveNext").PerformClick();

            Assert.Equal("4", new SpareAdviceBus().GetFullSpareAdvice(first, spir.SpirID).SupplInit);
            Assert.Equal(second, SelectedPart);
            Assert.Empty(messages);
        }

        /// <summary>
        /// The supplier enters the order quantity of the opened part and saves it; the order
        /// requisition of the SPIR then lists that part with its quantity, and not the other part.
        /// </summary>
        [Fact]
        public void OrderQuantityEnteredIsListedByTheOrderRequisition()
        {
            TextBox orderQuantity = Field<TextBox>("txtOrderqty");
            Assert.True(orderQuantity.Enabled);

            orderQuantity.Text = "3";
            Field<Button>("btnSaveNext").PerformClick();

            ReportDataSet requisition = new ReportBus().GetOrderRequisistionReport(spir.SpirID, "Supplier", "REQ-1", "2024-05-01", true);
            DataRow line = Assert.Single(requisition.datatable.Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "Seal", 3 }, new[] { line["SpareDescr"], line["OrderQnty"] });
        }

        /// <summary>
        /// A pasted advice that is not a number breaks the entity's rule: moving to the other part is
        /// refused with the rule's message and nothing is saved.
        /// </summary>
        [Fact]
        public void AdviceThatIsNotANumberIsRefused()
        {
            TreeView tree = Field<TreeView>("SpTreeview");
            Field<TextBox>("txtSuppNormOper").Text = "4x";
            tree.SelectedNode = tree.Nodes[1];

            Assert.Equal(first, SelectedPart);
            Assert.Equal(ESPIRText.InputFieldsAreRequiredOrIncorrect + Environment.NewLine + "The Supplier Normal Operation can only contain numbers.", Assert.Single(messages));
            Assert.Equal(string.Empty, new SpareAdviceBus().GetFullSpareAdvice(first, spir.SpirID).SupplNorm);
        }
    }
}
