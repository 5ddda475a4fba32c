namespace Espir_Properties.Objects
{
    /// <summary>
    /// The stock proposal form's input, unpacked from the argument array in the order the form
    /// fills it: originator, requisition number, SPIR id, date, approved, buyer, standardizer,
    /// reason and store number. Whether the report is a preview is passed to the report itself.
    /// </summary>
    public class StockProposalReportArguments
    {
        /// <summary>
        /// Unpacks the form's argument array.
        /// </summary>
        public StockProposalReportArguments(object[] values, bool isPreview)
        {
            Originator = values[0].ToString();
            RequisitionNo = values[1].ToString();
            SpirId = System.Convert.ToInt32(values[2]);
            Date = values[3].ToString();
            Approved = values[4].ToString();
            Buyer = values[5].ToString();
            Standardizer = values[6].ToString();
            Reason = values[7].ToString();
            StoreNo = values[8].ToString();
        }

        /// <summary>
        /// The user who requests the stock.
        /// </summary>
        public string Originator { get; private set; }

        /// <summary>
        /// The requisition number.
        /// </summary>
        public string RequisitionNo { get; private set; }

        /// <summary>
        /// The SPIR the proposal is for.
        /// </summary>
        public int SpirId { get; private set; }

        /// <summary>
        /// The date the stock is required.
        /// </summary>
        public string Date { get; private set; }

        /// <summary>
        /// Who approved the proposal.
        /// </summary>
        public string Approved { get; private set; }

        /// <summary>
        /// The buyer.
        /// </summary>
        public string Buyer { get; private set; }

        /// <summary>
        /// The standardizer.
        /// </summary>
        public string Standardizer { get; private set; }

        /// <summary>
        /// The reason for the proposal.
        /// </summary>
        public string Reason { get; private set; }

        /// <summary>
        /// The store number.
        /// </summary>
        public string StoreNo { get; private set; }
    }
}
