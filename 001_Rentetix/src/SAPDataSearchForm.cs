/*
 * Searches SAP material data with the criteria typed into the form and shows the merged matches in
 * the grid. Clicking Find builds a list of finders from the ten text box values, runs each one,
 * merges their results and binds the merged list to the grid. The status strip's first item
 * carries progress and result-count messages. As the grid adds columns, their headers are made
 * readable and the HasBeenMerged column is hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Rentetix;
using Rentetix.Components;
using ObmeRex;
using ObmeRex.Searching;

namespace Rentetix
{
    public partial class SAPDataSearchForm : Form
    {
        public SAPDataSearchForm()
        {
            InitializeComponent();

            // Gives the status strip the item whose text SetStatusMessage overwrites.
            this.FindingStatusStrip.Items.Add(String.Empty);

            // Subscribed after InitializeComponent, so it applies to columns the grid adds once
            // results are bound, not during designer setup.
            this.FoundResultsDataGridView.ColumnAdded += new DataGridViewColumnEventHandler(FoundResultsDataGridView_ColumnAdded);
        }

        /// <summary>
        /// Fixed to DropEmpty, so every search uses the same merge strategy.
        /// </summary>
        private SAPDataResultMergerFactory.SAPDataResultMergerTypes MergeType
        {
            get
            {
                return SAPDataResultMergerFactory.SAPDataResultMergerTypes.DropEmpty;
            }
        }

        private void FoundResultsDataGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            TranlateColumnHeader(e.Column);

            // HasBeenMerged has no entry in the header switch, so its name is still intact for
            // this check.
            if (e.Column.Name.Equals("HasBeenMerged"))
            {
                e.Column.Visible = false;
            }
        }

        private void FindButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            SetStatusMessage("Please wait while matching records are being found.");

            // The text values are passed unchanged, empty boxes included, in the factory's
            // parameter order; swapping two arguments would search the wrong fields.
            List<ISAPDataFinder> searchers = SAPDataFinderFactory.Create
                                                            (MaterialNrTextBox.Text,
                                                            PlantCodeTextBox.Text,
                                                            BaseUnitOfMeasureTextBox.Text,
                                                            ManufacturerPartNumberTextBox.Text,
                                                            ManufacturerNumberTextBox.Text,
                                                            MaterialDescriptionTextBox.Text,
                                                            MaterialGroupTextBox.Text,
                                                            MaterialTypeTextBox.Text,
                                                            ManufacturerFullNameTextBox.Text,
                                                            ManufacturerAbbrevNameTextBox.Text);

            // Each finder runs synchronously on the UI thread, and all of them finish before the
            // merge starts.
            foreach (ISAPDataFinder searcher in searchers)
                searcher.Find();

            ISAPDataResultMerger merger;
            merger = SAPDataResultMergerFactory.Create(MergeType, searchers.ToArray());

            List<FoundSAPDataRecord> mergedResultsList;
            mergedResultsList = merger.Merge();

            FoundResultsDataGridView.DataSource = mergedResultsList;

            string messageFormat;

            // Zero gets its own message because the "#" custom format renders 0 as empty text.
            if (mergedResultsList.Count == 0)
                SetStatusMessage("Found no records.");
            else
            {
                // With a "," group separator the format becomes "{0:#,#}", so a count of 1234 is
                // shown as "1,234".
                messageFormat = "{0:#"
                    + CultureInfo.CurrentUICulture.NumberFormat.NumberGroupSeparator
                    + "#}";

                SetStatusMessage("Found " + messageFormat + " records."
                                    , mergedResultsList.Count);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Turns bound property names into spaced header text; any header not listed keeps its
        /// text.
        /// </summary>
        private void TranlateColumnHeader(DataGridViewColumn column)
        {
            switch (column.HeaderText)
            {
                case "MaterialNumber": column.HeaderText = "Material Number"; break;
                case "PlantCode": column.HeaderText = "Plant Code"; break;
                case "MovingAveragePrice": column.HeaderText = "Moving Average Price"; break;
                case "PriceUnit": column.HeaderText = "Price Unit"; break;
                case "PlannedDeliveryTime": column.HeaderText = "Planned Delivery Time"; break;
                case "ReorderPoint": column.HeaderText = "Reorder Point"; break;
                case "BaseUnitOfMeasure": column.HeaderText = "Base Unit of Measure"; break;
                case "ManufacturerPartNumber": column.HeaderText = "Manufacturer Part Number"; break;
                case "ManufacturerNumber": column.HeaderText = "Manufacturer Number"; break;
                case "ManufacturerName": column.HeaderText = "Manufacturer Name"; break;

                case "ManufacturerAbbreviatedName": column.HeaderText = "Manufacturer Abbreviated Name"; break;
                case "MaterialDescription": column.HeaderText = "Material Description"; break;
                case "MaterialGroup": column.HeaderText = "Material Group"; break;
                case "MaterialType": column.HeaderText = "Material Type"; break;
            }
        }

        private void SetStatusMessage(string message, params object[] args)
        {
            // The message is used as a composite format string, so literal braces in it would need
            // escaping.
            string formattedMessage = String.Format(message, args);

            if (FindingStatusStrip.Items.Count == 0)
                FindingStatusStrip.Items.Add(formattedMessage);
            else
                FindingStatusStrip.Items[0].Text = formattedMessage;

            // Processes pending window messages so the new text is painted before the long search
            // that follows blocks the UI thread.
            Application.DoEvents();
        }
    }
}
