/*
 * Acts as a thin business layer over SpareSupplierData, where most methods pass their arguments
 * unchanged to the matching data method and return its result. Both collaborators are static and
 * built once by the static constructor, so every instance shares them and holds no state of its
 * own. The save and supplier-info update paths first fill SupplOrderNumbClean from SupplOrderNumb.
 * The two Is... methods turn data-layer counts into booleans, and a zero spare part ID returns
 * early without any query.
 */
using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
    public class SpareSupplierBus
    {
        /// <summary>
        /// Static, so one data object serves every SpareSupplierBus; it is assigned only in the
        /// static constructor.
        /// </summary>
        private static SpareSupplierData spareSupplierData;
        /// <summary>
        /// Single UniqueID used by GetUniqueSupplierID for every instance.
        /// </summary>
        private static UniqueID uniqueID;

        static SpareSupplierBus()
        {
            spareSupplierData = new SpareSupplierData();
            uniqueID = new UniqueID();
        }

        //===================================================================
        #region Save

        public SpareSupplier SaveSpareSupplier(SpareSupplier mySpareSupplier, bool IsForAllSparePartIDs)
        {
            // Recomputes the cleaned order number from the raw one with BOFunctions.Clean before
            // saving, so the stored pair matches.
            mySpareSupplier.SupplOrderNumbClean = BOFunctions.Clean(mySpareSupplier.SupplOrderNumb, -1);

            return spareSupplierData.SaveSpareSupplier(mySpareSupplier, IsForAllSparePartIDs);
        }

        public void UpdateSupplierInfo(SpareSupplier mySpareSupplier)
        {
            // Same cleaning step as SaveSpareSupplier, so an info update also keeps
            // SupplOrderNumbClean in step with SupplOrderNumb.
            mySpareSupplier.SupplOrderNumbClean = BOFunctions.Clean(mySpareSupplier.SupplOrderNumb, -1);
 
            spareSupplierData.UpdateSupplierInfo(mySpareSupplier);
        }

        public void UpdateSupplierPriceInfo(SpareSupplier mySpareSupplier)
        {
            // Unlike the two methods above, this does not recompute SupplOrderNumbClean before
            // passing the object on.
            spareSupplierData.UpdateSupplierPriceInfo(mySpareSupplier);
        }

        #endregion

        //===================================================================
        #region Load

        public SpareSupplier GetFullSpareSuppl(double SpareSupplID)
        {
            return spareSupplierData.getFullSpareSuppl(SpareSupplID);
        }

        public SpareSupplier GetFullSpareSuppl(int SparePartID, int SpirID)
        {
            return spareSupplierData.GetFullSpareSuppl(SparePartID, SpirID);
        }

        /// <summary>
        /// A lone int argument binds here and returns a list, while GetFullSpareSuppl(5.0) or a
        /// double variable binds to the single-record overload.
        /// </summary>
        public SpareSupplierList GetFullSpareSuppl(int SparePartID)
        {
            return spareSupplierData.GetFullSpareSuppl(SparePartID);
        }

        public SpareSupplierList GetSpareSupplList(int SpirID)
        {
            return spareSupplierData.GetSpareSupplList(SpirID);
        }

        public SpareSupplierList GetSpareSupplList(int SpirID, int SparePartID)
        {
            return spareSupplierData.GetSpareSupplList(SpirID, SparePartID);
        }

        public int GetSpareSupplierSparePartID(int spirID, int CompanyID, string supplierOrderNumber, string orgManufact = null, string orgManufactPartNumber = null, int excludeSparePartID = 0)
        {
            // Omitted optional arguments arrive as null, null and 0 and are still forwarded, so
            // the data layer always receives all six parameters.
            return spareSupplierData.GetSpareSupplierSparePartID(spirID, CompanyID, supplierOrderNumber, orgManufact, orgManufactPartNumber, excludeSparePartID);
        }

        public bool UpdateSpareSupplierImport(SpareSupplier mySpareSupplier)
        {
            return spareSupplierData.UpdateSpareSupplierImport(mySpareSupplier);
        }

        public double GetUniqueSupplierID(SpareSupplier mySpareSupplier)
        {
            // The ID comes from the shared UniqueID object, not from SpareSupplierData.
            return uniqueID.GetSupplierID(mySpareSupplier);
        }

        #endregion

        //===================================================================
        #region CheckOrderNumberUniqueness

        public bool CheckOrderNumberUniqueness(string SupplierOrderNumber, int CompanyID, string advartno, int RegionCode)
        {
            return spareSupplierData.CheckOrderNumberUniqueness(SupplierOrderNumber, CompanyID, advartno, RegionCode);
        }

        public bool CheckOrderNumberUniqueness(string SupplierOrderNumber, int CompanyID, int SparePartID, int SpirID, string advartno, bool mergedOnly, long usercode, int RegionCode)
        {
            // All eight arguments, including mergedOnly, usercode and RegionCode, pass through in
            // the same order.
            return spareSupplierData.CheckOrderNumberUniqueness(SupplierOrderNumber, CompanyID, SparePartID, SpirID, advartno, mergedOnly,usercode,RegionCode);
        }

        public bool CheckSupplierOrderNumberUniquenessSupplier(string SupplierOrderNumber, int SparePartID, double SpirID)
        {
            return spareSupplierData.CheckSupplierOrderNumberUniquenessSupplier(SupplierOrderNumber, SparePartID, SpirID);

        }

        public bool CheckSupplierOrderNumberUniquenessSupplier(string SupplierOrderNumber)
        {
            return spareSupplierData.CheckSupplierOrderNumberUniquenessSupplier(SupplierOrderNumber);

        }

        #endregion

        //===================================================================
        #region UpdateComapnyID

        public void UpdateCompanyID(int NewCompanyID, int OldCompanyID)
        {
            // The new ID comes first and the old one second, and both are forwarded in that order.
            spareSupplierData.UpdateCompanyID(NewCompanyID, OldCompanyID);
        }

        public void UpdateCompanyIDforSparePartIDs(int CompanyID, int SparePartID)
        {
            spareSupplierData.UpdateCompanyIDforSparePartIDs(CompanyID, SparePartID);
        }

        #endregion

        //===================================================================
        #region IsConnectedToTargetSPIR

        public bool IsConnectedToTargetSPIR(int SparePartID, int SpirID)
        {
            // Stays false when SparePartID is zero, because the count query is then skipped.
            bool isConnected = false;
            if (SparePartID != 0)
            {
                int countOfSparesConnectedToTargetSpir = spareSupplierData.CountOfSparesConnectedToTargetSpir(SparePartID, SpirID);
                // Any count of at least one means connected: a count of 0 gives false, while 1 or
                // 3 both give true.
                if (countOfSparesConnectedToTargetSpir >= 1)
                {
                    isConnected = true;
                }
            }

            return isConnected;
        }
        #endregion

        //===================================================================
        #region IsInventoryItem

        public bool IsInventoryItem(int sparePartID)
        {
            // A zero ID skips the query and falls through to true.
            if (sparePartID != 0)
            {
                // Only a count above one rules out an inventory item: a count of 2 returns false,
                // while 0 or 1 reaches the final return true.
                if (spareSupplierData.CountOfSparesWithThisID(sparePartID) > 1)
                    return false;
            }

            return true;
        }
        #endregion
    }
}
