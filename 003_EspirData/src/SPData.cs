/*
 * Reads and writes spare-part data across the SparePart, SpareSuppl, SpareSpirEquip and SpirSpare
 * tables and their links to Spir, SpirEquip, Project and Company. It works through one static
 * database object, which the static constructor fetches together with helper objects that build
 * save commands and map type indicators. Most readers build a SQL string, bind values through
 * database.CreateParameter and return the first table of the executed data set. The list readers
 * instead stream rows into SP objects through FillDataRecord, FillDataRecordForTreeView or
 * FillDataRecordForCodeScreen, which read columns by position and so are tied to their callers'
 * exact SELECT lists. SaveSP and both DeleteSparepart overloads run their commands in one
 * transaction, and the provider setting chooses its kind. Only GetUniqueSparesPartIdsInSpir and
 * GetParentID use the instance-level test database; every other member uses the static one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Espir_Data.Properties;
using Espir_Properties;
using IDatabase=Espir_Properties.IDatabase;

namespace Espir_Data
{
    /// <summary>
    /// Data class for the SparePart table in database
    /// </summary>
    // BUGREV3 050526 
    public class SPData
    {
        /// <summary>
        /// SpareSpirEquip data class.
        /// </summary>
        private static SpareSpirEquipData spareSpirequipData;

        /// <summary>
        /// SpareSupplier data class.
        /// </summary>
        private static SpareSupplierData spareSupplierData;

        /// <summary>
        /// SpareAdvice data class.
        /// </summary>
        private static SpareAdviceData spareAdviceData;

        /// <summary>
        /// database object
        /// </summary>
        private static Database database; 
        //de database-objecten worden gecheckt op elke methode. Dit checken kan op het einde ook omdat database static is

        /// <summary>
        /// Object for usage of basetable class.
        /// </summary>
        private static BaseTables baseTables;

        /// <summary>
        /// Database used instead of the default database when set for testing.
        /// </summary>
        private IDatabase testDatabase;

        /// <summary>
        /// static constructor
        /// constructor gets called once when the assembly is loaded
        /// </summary>
        static SPData()
        {
            // The static constructor runs once per application domain, before the first SPData
            // instance is created or any static member is used. Every instance method and the
            // static EnrichSPListWithMergedStatus can therefore rely on these five static fields
            // being assigned. GetInstance fills database through the ref argument. Several readers
            // still check database for null and call GetInstance again before they use it.
            Database.GetInstance(ref database);
            // baseTables is used only by FillDataRecord and FillDataRecordForCodeScreen, to turn
            // the stored TypeIndicatorId number into a TypeIndicator value through
            // GetTypeIndicatorIndex.
            baseTables = new BaseTables();
            // These three builders produce the insert or update SQL that SaveSP runs. Each is
            // created once and shared by all SPData instances, because the fields are static.
            spareSpirequipData = new SpareSpirEquipData();
            spareSupplierData = new SpareSupplierData();
            spareAdviceData = new SpareAdviceData();
        }

        // BUGREV3 050526 
        /// <summary>
        /// Wordt gebruikt in propertyeditors voor nieuwe sparepart.
        /// Checkt de spareparts gekoppeld aan de supplierorder en zoekt naar de opgegeven operator artikelnummer.
        /// </summary>
        /// <param name="SupplOrderClean">De opgeschoonde order nummer om onderdelen bij af te halen.</param>
        /// <param name="ADVARTNO">De te checken operator artikelnummer voor duplicaten.</param>
        /// <param name="Companyid">De coördinator company id.</param>
        /// <returns>De Spareparts gevonden met de suppliers order nummer. Met de combinatie van het operator artikelnummer.</returns>
        // BUGREV3 050526 
        public DataTable SparePartNoCombiCheck(string SupplOrderClean, string ADVARTNO, int Companyid)
        {
            // The query text and its two parameters depend on the build. The advisor build joins
            // SparePart to SpareSuppl and requires both the cleaned supplier order number and the
            // operator article number to match. The other build reads SpareSuppl alone and filters
            // by cleaned order number and company. Both variants look only at supplier rows whose
            // SupplSpirID is 0. An empty result table means no existing combination was found.
            StringBuilder Query = new StringBuilder();

            DbParameter[] param;
            if (CurrentBuild.IsAdvisorBuild)
            {
                Query.Append("SELECT DISTINCT SpareSupplID, SparePart.SparePartID, SupplOrderNumb, AdvArtNo ");
                Query.Append("FROM SparePart INNER JOIN SpareSuppl ON SparePart.SparePartID=SpareSuppl.SparePartID ");
                Query.Append("WHERE SupplOrderNumbClean = @SUPPLCLEANORDERNUMB AND SupplSpirID = 0 AND ADVARTNO = @ADVARTNO");

                // Parameters are created in the order their placeholders appear in the SQL text.
                // The System.Data.OleDb provider binds parameters by position, not by name, so
                // this order must keep matching the text whenever a condition is added or moved.
                // The same rule holds for every other query here.
                param = new DbParameter[2];
                param[0] = database.CreateParameter("@SUPPLCLEANORDERNUMB", SupplOrderClean);
                param[1] = database.CreateParameter("@ADVARTNO", ADVARTNO);
            }
            else
            {
                // In this branch the result holds three columns, SpareSupplID, SparePartID and
                // SupplOrderNumb. The advisor branch adds AdvArtNo as a fourth column, so readers
                // of the table must not expect that column outside the advisor build.
                Query.Append("SELECT DISTINCT SpareSupplID, SparePartID, SupplOrderNumb FROM SPARESUPPL ");
                Query.Append("WHERE SupplOrderNumbClean = @SUPPLCLEANORDERNUMB AND CompanyID = @CompanyID AND SupplSpirID = 0");

                param = new DbParameter[2];
                param[0] = database.CreateParameter("@SUPPLCLEANORDERNUMB", SupplOrderClean);
                param[1] = database.CreateParameter("@CompanyID", Companyid);
            }

            // The first table of the returned data set is handed back directly. When nothing
            // matches, it still has the selected columns but zero rows.
            var dbCommand = database.CreateSqlCommand(Query.ToString(), param);
            var results = database.ExecuteDataSet(dbCommand);

            return results.Tables[0];
        }

        /// <summary>
        /// Finds supplier rows of one company that carry a given cleaned order number, belong to
        /// spir SpirID through SupplSpirID, and whose part is listed in SpirSpare under item number
        /// SpirItemNo. The two tables are joined by the final WHERE condition on SparePartID rather
        /// than by a JOIN clause. The four parameters are created in the order their placeholders
        /// appear.
        /// </summary>
        public DataTable SparePartSupplierCheck(string SupplOrderNumbClean, int CompanyID, int SpirID, int SpirItemNo)
        {
            string Query = "SELECT DISTINCT SpareSuppl.SpareSupplID, SpareSuppl.SparePartID, SpareSuppl.SupplOrderNumb, SpirSpare.SpirItemNo ";
            Query += "FROM SpareSuppl, SpirSpare ";
            Query += "WHERE SupplOrderNumbClean = @SUPPLCLEANORDERNUMB AND CompanyID = @CompanyID and SupplSpirID = @spirID AND SpirItemNo = @SpirItemNo ";
            Query += "AND SpirSpare.SparePartID = SpareSuppl.SparePartID";

            DbParameter[] param = new DbParameter[4];
            param[0] = database.CreateParameter("@SUPPLCLEANORDERNUMB", SupplOrderNumbClean);
            param[1] = database.CreateParameter("@CompanyID", CompanyID);
            param[2] = database.CreateParameter("@SpirID", SpirID);
            param[3] = database.CreateParameter("@SpirItemNo", SpirItemNo);

            var dbCommand = database.CreateSqlCommand(Query, param);
            var dataSet = database.ExecuteDataSet(dbCommand);

            return dataSet.Tables[0];
        }


        /// <summary>
        /// Checks if the SupplOrderNumber already exists in the database
        /// </summary>
        /// <param name="SupplOrderNumbClean">The SupplOrderNumber</param>
        /// <returns>Datatable containing the results</returns>
        public DataTable CheckSupplOrderNumb(string SupplOrderNumbClean)
        {
            // Matches the cleaned supplier order number across every company and every
            // SupplSpirID, unlike SparePartNoCombiCheck. DISTINCT only removes fully identical
            // rows, so a part with two supplier rows that share the cleaned number still appears
            // twice, once for each SpareSupplID.
            string Query = "SELECT DISTINCT SpareSupplID, SparePart.SparePartID, SupplOrderNumb, AdvArtNo FROM SPAREPART ";
            Query += "INNER JOIN SpareSuppl On SPAREPART.SPAREPARTID = SPARESUPPL.SParePartID WHERE SupplOrderNumbClean=@SUPPLCLEANORDERNUMB";


            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@SUPPLCLEANORDERNUMB", SupplOrderNumbClean);

            var dbCommand = database.CreateSqlCommand(Query, param);
            var dataSet = database.ExecuteDataSet(dbCommand);

            return dataSet.Tables[0];
        }

        /// <summary>
        /// checks for double articlenumbers
        /// </summary>
        /// <param name="AdvArtNo">the articlenumber</param>
        /// <returns>sparepart data for the given articlenumber</returns>
        public DataTable CheckArticleNumb(string AdvArtNo)
        {
            // Every supplier row of a part with this AdvArtNo gives its own result row. A single
            // part with two suppliers therefore appears twice with different SpareSupplID values,
            // so a row count above one does not by itself mean that two different parts share the
            // number.
            string Query = "SELECT DISTINCT SpareSupplID, SparePart.SparePartID, SupplOrderNumb, AdvArtNo FROM SPAREPART ";
            Query += "INNER JOIN SpareSuppl On SPAREPART.SPAREPARTID = SPARESUPPL.SParePartID WHERE AdvArtNo = @AdvArtNo";


            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@AdvArtNo", AdvArtNo);

            var dbCommand = database.CreateSqlCommand(Query, param);
            var dataSet = database.ExecuteDataSet(dbCommand);

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Gets project information about a spirspare record by sparepartid
        /// </summary>
        /// <param name="SpirID"></param>
        /// <param name="SpirEquipID"></param>
        /// <param name="SparePartID"></param>
        /// <returns></returns>
        public SP GetFullSP(int SpirID, double SpirEquipID, int SparePartID)
        {
            // Gets the shared database again if the static field is still null, before any
            // parameter is created from it.
            if (database == null)
            {
                Database.GetInstance(ref database);
            }

            // When no row matches, this unfilled instance is returned. Callers therefore always
            // receive an object, never null, and must inspect its contents to tell whether the
            // part was found.
            SP mySp = new SP();

            #region Query
            // The join links one spir, its equipment, the part's equipment link, the part's
            // supplier rows and the SpirSpare row. SpirSpare must match both the supplier row,
            // through SupplierID, and the part. The SELECT order fixes 72 columns, numbered 0 to
            // 71, that FillDataRecord reads by position. Both GetFullSpList overloads use the same
            // list, so any column added, removed or moved must change in all three queries and in
            // FillDataRecord together.
            var sqlQry = new StringBuilder("SELECT SpirSpare.SupplCom, SpirSpare.SupplInit, SpirSpare.SupplNorm, SpirSpare.AdvCom, SpirSpare.AdvInit, SpirSpare.AdvNorm, ");
            sqlQry.Append("SpirSpare.OrderQnty, SpirSpare.status, SpirSpare.SparePartID, SpirSpare.SpirID, SpirSpare.SupplierID, SpirSpare.TotalUnits, SpirSpare.CheckField, ");
            sqlQry.Append("SpirSpare.SPIRItemNo, SpirSpare.Ordered, SpirSpare.Dubbele, SpirSpare.IsSAPChecked, SpirSpare.SAPItems, SparePart.SparepartID, SparePart.SpareDescr, ");
            sqlQry.Append("SparePart.Manufact, SparePart.ManuFactOrderNo, SparePart.MinimalStock, SparePart.ActualStock, SparePart.AdvArtNo, SparePart.Dimension, SparePart.Hazardous, ");
            sqlQry.Append("SparePart.ShelfLife, SparePart.Userdef1, SparePart.Userdef2, SparePart.Measure, SparePart.ManufactOrderNoClean, SparePart.TypeIndicatorId, SparePart.SpareSource, ");
            sqlQry.Append("SparePart.Material, SparePart.ManufactClean, SparePart.SparepartMaterial, SparePart.EmergencyStock, SparePart.SAPLocationID, SpareSpirEquip.NoPartsEquip, ");
            sqlQry.Append("SpareSpirEquip.PartIndic, SpareSpirEquip.DrawNo, SpareSpirEquip.PosNo, SpareSpirEquip.ConsumsRate, SpareSpirEquip.SpirEquipID, SpareSpirEquip.SparePartID, ");
            sqlQry.Append("SpareSpirEquip.SpareSpirEquipID, SpareSpirEquip.CheckField, SpareSpirEquip.URLTechSpec, SpareSpirEquip.URLManufDraw, SpareSpirEquip.URLTechManual, SpareSuppl.SupplPrice, ");
            sqlQry.Append("SpareSuppl.SupplOrderNumb, SpareSuppl.SupplSpareID, SpareSuppl.SupplDelivTime, SpareSuppl.SparePartID, SpareSuppl.LeadTime, SpareSuppl.LeadTimeType, SpareSuppl.Currency, ");
            sqlQry.Append("SpareSuppl.SupplDate, SpareSuppl.CompanyID, SpareSuppl.SupplOrderNumbClean, SpareSuppl.SupplSPIRID, SpareSuppl.CheckField, SpirSpare.sparepartdescr, SpareSuppl.SpareSupplID, ");
            sqlQry.Append("SpirSpare.EPCCom, SpirSpare.EPCInit, SpirSpare.EPCNorm, SpareSuppl.EPCArtNo, SparePart.SAPMMArtNo, SpirSpare.SpirSpareReviewComments ");
            sqlQry.Append("FROM Spir INNER JOIN (SpirEquip INNER JOIN (((SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) INNER JOIN SpareSuppl ON ");
            sqlQry.Append("SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) ");
            sqlQry.Append("ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ON (Spir.SPIRID = SpirSpare.SpirID) AND (Spir.SPIRID = SpirEquip.SpirId) ");
            sqlQry.Append("WHERE (((SparePart.SparepartID)=@SPAREPARTID) AND ((SpirEquip.SpirEquipId)=@SPIREQUIPID) AND ((Spir.SpirID)=@SPIRID))");
            #endregion
            //Build parameterlist
            DbParameter[] param = new DbParameter[3];
            // The parameters are created in the order part, equipment, spir, which matches the
            // order of the placeholders in the WHERE clause.
            param[0] = database.CreateParameter("@SPAREPARTID", SparePartID);
            param[1] = database.CreateParameter("@SPIREQUIPID", SpirEquipID);
            param[2] = database.CreateParameter("@SPIRID", SpirID);

            //Execute query
            using (DbDataReader myReader = database.ExecuteReader(database.CreateSqlCommand(sqlQry.ToString(), param)))
            {
                //Fill data record
                if (myReader.Read())
                {
                    // Only the first row is read. If the joins yield more than one row for this
                    // part, equipment and spir, the remaining rows are ignored, and which one
                    // comes first depends on the database.
                    mySp = FillDataRecord(myReader);
                }
                // The reader is handed to CloseAndDispose while still inside the using block, and
                // the block disposes it again when it exits.
                database.CloseAndDispose(myReader);
            }
            return mySp;
        }

        /// <summary>
        /// Get full SP list for given Advisor article number
        /// </summary>
        /// <param name="advisorArticleNumber">Advisor article number</param>
        /// <returns>List of found sparepartsIf nothing found, returns empty list</returns>
        public List<SP> GetFullSpList(string advisorArticleNumber)
        {
            // Uses the same columns and joins as GetFullSP, filtered only by the advisor article
            // number. The result holds one SP per combination of spir, equipment and supplier
            // link, so a part used on three pieces of equipment yields three objects. When nothing
            // matches, an empty list is returned, not null.
            if (database == null)
            {
                Database.GetInstance(ref database);
            }

            var mySpList = new List<SP>();

            var sqlQry = new StringBuilder("SELECT SpirSpare.SupplCom, SpirSpare.SupplInit, SpirSpare.SupplNorm, SpirSpare.AdvCom, ");
            sqlQry.Append("SpirSpare.AdvInit, SpirSpare.AdvNorm, SpirSpare.OrderQnty, SpirSpare.status, SpirSpare.SparePartID, ");
            sqlQry.Append("SpirSpare.SpirID, SpirSpare.SupplierID, SpirSpare.TotalUnits, SpirSpare.CheckField, ");
            sqlQry.Append("SpirSpare.SPIRItemNo, SpirSpare.Ordered, SpirSpare.Dubbele, SpirSpare.IsSAPChecked, SpirSpare.SAPItems, SparePart.SparepartID, ");
            sqlQry.Append("SparePart.SpareDescr, SparePart.Manufact, SparePart.ManuFactOrderNo, SparePart.MinimalStock, ");
            sqlQry.Append("SparePart.ActualStock, SparePart.AdvArtNo, SparePart.Dimension, SparePart.Hazardous, SparePart.ShelfLife, ");
            sqlQry.Append("SparePart.Userdef1, SparePart.Userdef2, SparePart.Measure, SparePart.ManufactOrderNoClean, ");
            sqlQry.Append("SparePart.TypeIndicatorId, SparePart.SpareSource, SparePart.Material, SparePart.ManufactClean, ");
            sqlQry.Append("SparePart.SparepartMaterial, SparePart.EmergencyStock, SparePart.SAPLocationID, SpareSpirEquip.NoPartsEquip, ");
            sqlQry.Append("SpareSpirEquip.PartIndic, SpareSpirEquip.DrawNo, SpareSpirEquip.PosNo, SpareSpirEquip.ConsumsRate, ");
            sqlQry.Append("SpareSpirEquip.SpirEquipID, SpareSpirEquip.SparePartID, SpareSpirEquip.SpareSpirEquipID, ");
            sqlQry.Append("SpareSpirEquip.CheckField, SpareSpirEquip.URLTechSpec, SpareSpirEquip.URLManufDraw, SpareSpirEquip.URLTechManual, ");
            sqlQry.Append("SpareSuppl.SupplPrice, SpareSuppl.SupplOrderNumb, SpareSuppl.SupplSpareID, SpareSuppl.SupplDelivTime, ");
            sqlQry.Append("SpareSuppl.SparePartID, SpareSuppl.LeadTime, SpareSuppl.LeadTimeType, SpareSuppl.Currency, SpareSuppl.SupplDate, ");
            sqlQry.Append("SpareSuppl.CompanyID, SpareSuppl.SupplOrderNumbClean, SpareSuppl.SupplSPIRID, SpareSuppl.CheckField, SpirSpare.sparepartdescr, SpareSuppl.SpareSupplID, ");
            sqlQry.Append("SpirSpare.EPCCom, SpirSpare.EPCInit, SpirSpare.EPCNorm, SpareSuppl.EPCArtNo, SparePart.SAPMMArtNo, SpirSpare.SpirSpareReviewComments ");
            sqlQry.Append("FROM Spir INNER JOIN ");
            sqlQry.Append("(SpirEquip INNER JOIN (((SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) ");
            sqlQry.Append("INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) ");
            sqlQry.Append("AND (SparePart.SparePartID = SpirSpare.SparePartID)) ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ON (Spir.SPIRID = SpirSpare.SpirID) ");
            sqlQry.Append("AND (Spir.SPIRID = SpirEquip.SpirId) "); 
            sqlQry.Append("WHERE SparePart.AdvArtNo=@ADVARTNO");

            // One parameter is enough here, and it is wrapped in an array because CreateSqlCommand
            // takes a collection of parameters.
            var artNoParam = database.CreateParameter("@ADVARTNO", advisorArticleNumber);
            
            using (DbDataReader myReader = database.ExecuteReader(database.CreateSqlCommand(sqlQry.ToString(), new[] { artNoParam })))
            {
                // Every row becomes its own fully filled SP. No duplicates are merged, so the same
                // SparePartID can appear several times in the list.
                while (myReader.Read())
                {
                    SP mySp = FillDataRecord(myReader);
                    mySpList.Add(mySp);
                }
                database.CloseAndDispose(myReader);
            }
            return mySpList;
        }

        /// <summary>
        /// Get full list of all SPs part of provided SPIR
        /// </summary>
        /// <param name="spirId"></param>
        /// <returns></returns>
        public List<SP> GetFullSpList(int spirId)
        {
            // Shares the column list and joins of GetFullSP, filtered by Spir.SpirID only. It
            // returns every part of the spir once per equipment and supplier combination. When the
            // spir has no parts, the list is empty.
            if (database == null)
            {
                Database.GetInstance(ref database);
            }

            var mySpList = new List<SP>();

            var sqlQry = new StringBuilder("SELECT SpirSpare.SupplCom, SpirSpare.SupplInit, SpirSpare.SupplNorm, SpirSpare.AdvCom, ");
            sqlQry.Append("SpirSpare.AdvInit, SpirSpare.AdvNorm, SpirSpare.OrderQnty, SpirSpare.status, SpirSpare.SparePartID, ");
            sqlQry.Append("SpirSpare.SpirID, SpirSpare.SupplierID, SpirSpare.TotalUnits, SpirSpare.CheckField, ");
            sqlQry.Append("SpirSpare.SPIRItemNo, SpirSpare.Ordered, SpirSpare.Dubbele, SpirSpare.IsSAPChecked, SpirSpare.SAPItems, SparePart.SparepartID, ");
            sqlQry.Append("SparePart.SpareDescr, SparePart.Manufact, SparePart.ManuFactOrderNo, SparePart.MinimalStock, ");
            sqlQry.Append("SparePart.ActualStock, SparePart.AdvArtNo, SparePart.Dimension, SparePart.Hazardous, SparePart.ShelfLife, ");
            sqlQry.Append("SparePart.Userdef1, SparePart.Userdef2, SparePart.Measure, SparePart.ManufactOrderNoClean, ");
            sqlQry.Append("SparePart.TypeIndicatorId, SparePart.SpareSource, SparePart.Material, SparePart.ManufactClean, ");
            sqlQry.Append("SparePart.SparepartMaterial, SparePart.EmergencyStock, SparePart.SAPLocationID, SpareSpirEquip.NoPartsEquip, ");
            sqlQry.Append("SpareSpirEquip.PartIndic, SpareSpirEquip.DrawNo, SpareSpirEquip.PosNo, SpareSpirEquip.ConsumsRate, ");
            sqlQry.Append("SpareSpirEquip.SpirEquipID, SpareSpirEquip.SparePartID, SpareSpirEquip.SpareSpirEquipID, ");
            sqlQry.Append("SpareSpirEquip.CheckField, SpareSpirEquip.URLTechSpec, SpareSpirEquip.URLManufDraw, SpareSpirEquip.URLTechManual, ");
            sqlQry.Append("SpareSuppl.SupplPrice, SpareSuppl.SupplOrderNumb, SpareSuppl.SupplSpareID, SpareSuppl.SupplDelivTime, ");
            sqlQry.Append("SpareSuppl.SparePartID, SpareSuppl.LeadTime, SpareSuppl.LeadTimeType, SpareSuppl.Currency, SpareSuppl.SupplDate, ");
            sqlQry.Append("SpareSuppl.CompanyID, SpareSuppl.SupplOrderNumbClean, SpareSuppl.SupplSPIRID, SpareSuppl.CheckField, SpirSpare.sparepartdescr, SpareSuppl.SpareSupplID, ");
            sqlQry.Append("SpirSpare.EPCCom, SpirSpare.EPCInit, SpirSpare.EPCNorm, SpareSuppl.EPCArtNo, SparePart.SAPMMArtNo, SpirSpare.SpirSpareReviewComments ");
            sqlQry.Append("FROM Spir INNER JOIN (SpirEquip INNER JOIN (((SparePart INNER JOIN SpareSpirEquip ON ");
            sqlQry.Append("SparePart.SparePartID = SpareSpirEquip.SparePartID) INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) ");
            sqlQry.Append("INNER JOIN SpirSpare ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) ");
            sqlQry.Append("ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ON (Spir.SPIRID = SpirSpare.SpirID) AND (Spir.SPIRID = SpirEquip.SpirId) ");
            // The filter is on Spir.SpirID. Because Spir is inner-joined to both SpirSpare and
            // SpirEquip, only parts that are linked to equipment of this spir appear.
            sqlQry.Append("WHERE Spir.SpirID=@SPIRID");

            var paramSpirId = database.CreateParameter("@SPIRID", spirId);

            using (var dataReader = database.ExecuteReader(database.CreateSqlCommand(sqlQry.ToString(), new[] { paramSpirId })))
            {
                while (dataReader.Read())
                {
                    var partSp = FillDataRecord(dataReader);
                    mySpList.Add(partSp);
                }
                database.CloseAndDispose(dataReader);
            }
            return mySpList;
        }

        public DataTable GetUniqueSparesPartIdsInSpir(int spirId)
        {
            // A database set through SetDatabaseForTesting takes priority. Otherwise the shared
            // static database is used, and both the parameter and the command are created from
            // that same chosen object.
            IDatabase context = testDatabase ?? database;
            
            var sqlQry = new StringBuilder();
            // Selects the parts that have a supplier row bound to this spir through SupplSPIRID.
            // Each matching supplier row gives one result row, so a part with two supplier rows
            // for the spir appears twice.
            sqlQry.Append("SELECT SparePart.SparePartID");
            sqlQry.Append(" FROM SparePart");
            sqlQry.Append(" INNER JOIN SpareSuppl On SparePart.SparePartID = SpareSuppl.SparePartID ");
            sqlQry.Append(" WHERE SpareSuppl.SupplSPIRID =  @SPIRID "); 

            //Build parameterlist
            var param = new List<DbParameter>
                            {
                                context.CreateParameter("@SPIRID", spirId)
                            };

            //Execute query
            return context.ExecuteDataSet(context.CreateSqlCommand(sqlQry.ToString(), param)).Tables[0];
        }

        /// <summary>
        /// Gets De treeview data for the speciefic spir and spare equipment
        /// </summary>
        /// <param name="SpirID"></param>
        /// <param name="SpirEquipID"></param>
        /// <returns></returns>
        public SPList GetTreeviewSP(int SpirID, double SpirEquipID, string sortMode)
        {
            // Gets the shared database again if the static field is still null.
            if (database == null)
            {
                Database.GetInstance(ref database);
            }

            // The result stays null when the query returns no rows, unlike GetFullSpList, which
            // returns an empty list. Callers must check for null.
            SPList mySpList = null;

            #region Query
            var sqlQry = new StringBuilder("");
            // Columns 4 to 6 hold either the supplier or the advisor comment, init and norm,
            // depending on the build. FillDataRecordForTreeView checks the same IsSupplierBuild
            // flag to decide which properties to fill, so the two checks must stay in agreement.
            sqlQry.Append("SELECT Spir.SPIRID, SpareSpirEquip.SpirEquipId, SparePart.SparePartID, SparePart.SpareDescr,");
            if (CurrentBuild.IsSupplierBuild)
                sqlQry.Append(" SpirSpare.SupplCom, SpirSpare.SupplInit, SpirSpare.SupplNorm, ");
            else
                sqlQry.Append(" SpirSpare.AdvCom, SpirSpare.AdvInit, SpirSpare.AdvNorm, ");
            sqlQry.Append("spirspare.spiritemno, spirspare.OrderQnty, spirspare.Ordered, SpirSpare.Dubbele, ");
            sqlQry.Append("SpareSuppl.CompanyID, SpareSuppl.SupplOrderNumb, SparePart.Manufact, SparePart.ManufactOrderNo ");

            // SpirEquip is not part of this join. Equipment is filtered through
            // SpareSpirEquip.SpirEquipId, while the part is tied to the spir through its supplier
            // row and SpirSpare.
            sqlQry.Append("FROM (Spir INNER JOIN (SpirSpare INNER JOIN (SpareSuppl INNER JOIN (SparePart INNER JOIN SpareSpirEquip ");
            sqlQry.Append("ON SparePart.SparePartID = SpareSpirEquip.SparePartID) ");
            sqlQry.Append("ON SpareSuppl.SparePartID = SparePart.SparePartID) ");
            sqlQry.Append("ON SpirSpare.SupplierID = SpareSuppl.SpareSupplID) ");
            sqlQry.Append("ON Spir.SPIRID = SpirSpare.SpirID) ");
            sqlQry.Append("WHERE Spir.SPIRID=@SPIRID AND SpareSpirEquip.SpirEquipId=@SPIREQUIPID ORDER BY ");

            // ES111212 - To fix SB_ST40-119
            switch (sortMode.Trim().ToLower())
            {
                // sortMode is trimmed and lowercased, so for example " SpirItemNumber " sorts by
                // spir item number. Any other text, including an empty string, sorts by advisor
                // article number. A null sortMode throws a NullReferenceException at Trim before
                // the query runs.
                case "spiritemnumber":
                    sqlQry.Append("spirspare.spiritemno ASC");
                    break;
                default:
                    sqlQry.Append("SparePart.AdvArtNo ASC");
                    break;
            }
            #endregion

            //Build parameterlist
            DbParameter[] param = new DbParameter[2];
            // The spir parameter comes before the equipment parameter, which matches their order
            // in the WHERE clause.
            param[0] = database.CreateParameter("@SPIRID", SpirID);
            param[1] = database.CreateParameter("@SPIREQUIPID", SpirEquipID);

            // Uitvoeren query
            using (DbDataReader myReader = database.ExecuteReader(database.CreateSqlCommand(sqlQry.ToString(), param)))
            {
                //data rij vullen
                if (myReader.HasRows)
                {
                    // The list is created only when rows exist, which is why an empty result comes
                    // back as null.
                    mySpList = new SPList();

                    while (myReader.Read())
                    {
                        // Each row is mapped by FillDataRecordForTreeView into a partial SP whose
                        // IsFull is false.
                        mySpList.Add(FillDataRecordForTreeView(myReader));
                    }
                }
                database.CloseAndDispose(myReader);
            }
            return mySpList;
        }

        /// <summary>
        /// Method for use in statistical report. Returns information of all SPs used in a SPIR
        /// </summary>
        /// <param name="SpirID"></param>
        /// <returns></returns>
        public SPList GetSpirSP(int SpirID)
        {
            // Returns null when the spir has no parts, in the same way as GetTreeviewSP.
            SPList mySpList = null;

            #region Query
            // The 16 selected columns, numbered 0 to 15, are read by position in
            // FillDataRecordForCodeScreen, so the two must change together. SpirSpare is joined on
            // both the supplier row and the part, in the same way as in GetFullSP.
            var sqlQry =
                new StringBuilder(
                    "SELECT Spir.SPIRID, SpirEquip.SPIREQUIPID, SparePart.SparePartID, SparePart.SpareDescr, SparePart.AdvArtNo, SparePart.Material, SparePart.ManuFactOrderNo, ");
            sqlQry.Append(
                "SparePart.Manufact, SparePart.userdef2, SparePart.TypeIndicatorId, SpirSpare.spiritemno, SpareSuppl.SupplOrderNumb, SpareSuppl.companyid, SpareSuppl.SpareSupplID, ");
            sqlQry.Append(
                "SpareSuppl.EPCArtNo, SparePart.SAPMMArtNo FROM Spir INNER JOIN (SpirEquip INNER JOIN (((SparePart INNER JOIN SpareSpirEquip ON ");
            sqlQry.Append(
                "SparePart.SparePartID = SpareSpirEquip.SparePartID) INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON ");
            sqlQry.Append(
                "(SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ");
            sqlQry.Append(
                "ON (Spir.SPIRID = SpirSpare.SpirID) AND (Spir.SPIRID = SpirEquip.SpirId) WHERE (Spir.SPIRID=@SPIRID)");
            #endregion

            //Build parameterlist
            DbParameter[] param = new DbParameter[1];
            // A single parameter, bound to the one placeholder in the WHERE clause.
            param[0] = database.CreateParameter("@SPIRID", SpirID);

            // Uitvoeren query
            using (DbDataReader myReader = database.ExecuteReader(database.CreateSqlCommand(sqlQry.ToString(), param)))
            {
                //Data rij vullen
                if (myReader.HasRows)
                {
                    mySpList = new SPList();

                    while (myReader.Read())
                    {
                        // Each row is mapped by FillDataRecordForCodeScreen, which also converts
                        // the type indicator through baseTables.
                        mySpList.Add(FillDataRecordForCodeScreen(myReader));
                    }
                }
                database.CloseAndDispose(myReader);
            }

            return mySpList;
        }

        /// <summary>
        /// Lists every use of one SparePartID across spirs and equipment, with project name,
        /// purchase order, price, currency, unit counts, advice quantities and minimal stock. The
        /// sharing scope narrows the uses to one project or one region, or leaves them across the
        /// whole database. The method is virtual, so derived classes can replace it.
        /// </summary>
        public virtual DataTable GetAdviceInformationOldMergedPartsScopeSpecific(int sparepartId, MergedSharingScope sharingScope, string projectCode, long regionCode)
        {
            #region Query
            // This column list is identical, in names and order, to that of
            // GetAdviceInformationSupplier and GetAdviceInformationNewMergedPartsScopeSpecific.
            // Callers can therefore read the three tables the same way.
            var sqlQry = new StringBuilder("SELECT Project.PROJECTNAME, Spir.PurchaseOrder, Spir.SpirID, SpareSuppl.Currency, SpareSuppl.SupplPrice, SpirEquip.SPIREQUIPID, SpirEquip.EquipModel, SpirEquip.EquipType, SpirEquip.NumberUnits, SpareSpirEquip.NoPartsEquip, SpirSpare.AdvInit, SpirSpare.AdvNorm, SpirSpare.OrderQnty, SparePart.SparePartID, SparePart.AdvArtNo, Project.RegionCode, SparePart.MinimalStock ");//voor loot van nomerge
            sqlQry.Append("FROM SpirEquip INNER JOIN ((SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) INNER JOIN (SpareSuppl INNER JOIN ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID) ON (SparePart.SparePartID = SpirSpare.SparePartID) AND (SparePart.SparePartID = SpareSuppl.SparePartID)) ON (Spir.SPIRID = SpirEquip.SpirId) AND (SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId)");
            sqlQry.Append(" WHERE SparePart.SparePartID = @SPAREPARTID");
            var queryParameters = new List<DbParameter>();
            // In each case @SPAREPARTID is added first, because its placeholder comes before the
            // scope condition in the text. The Project case adds a project code filter, the Region
            // case adds a region code filter, and the Database case adds no filter beyond the
            // part.
            switch (sharingScope)
            {
                case MergedSharingScope.Project:
                    sqlQry.Append(" AND Project.ProjectCode = @ProjectCode");
                    queryParameters.Add(database.CreateParameter("@SPAREPARTID", sparepartId));
                    queryParameters.Add(database.CreateParameter("@ProjectCode", projectCode));
                    break;
                case MergedSharingScope.Region:
                    sqlQry.Append(" AND Project.RegionCode = @RegionCode");
                    queryParameters.Add(database.CreateParameter("@SPAREPARTID", sparepartId));
                    queryParameters.Add(database.CreateParameter("@RegionCode", regionCode));
                    break;
                case MergedSharingScope.Database:
                    queryParameters.Add(database.CreateParameter("@SPAREPARTID", sparepartId)); 
                    break;
            }
            #endregion
            // The list of parameters is passed as built, so its order is the binding order.
            return database.ExecuteDataSet(database.CreateSqlCommand(sqlQry.ToString(), queryParameters)).Tables[0];
        }
        /// <summary>
        /// Uses the same columns and joins as the scope-specific advice query, but keeps only
        /// supplier rows that are bound to the given spir through SupplSPIRID. The two parameters
        /// are added in placeholder order.
        /// </summary>
        public DataTable GetAdviceInformationSupplier(int SparepartID, int SpirID)
        {
            #region Query
            string Query = "SELECT Project.PROJECTNAME, Spir.PurchaseOrder, Spir.SpirID, SpareSuppl.Currency, SpareSuppl.SupplPrice, SpirEquip.SPIREQUIPID, SpirEquip.EquipModel, SpirEquip.EquipType, SpirEquip.NumberUnits, SpareSpirEquip.NoPartsEquip, ";
            Query += "SpirSpare.AdvInit, SpirSpare.AdvNorm, SpirSpare.OrderQnty, SparePart.SparePartID, SparePart.AdvArtNo, Project.RegionCode, SparePart.MinimalStock "; //voor loot van nomerge
            Query += "FROM SpirEquip INNER JOIN ((SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) ";
            Query += "INNER JOIN (SpareSuppl INNER JOIN ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ";
            Query += "ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID) ON (SparePart.SparePartID = SpirSpare.SparePartID) AND (SparePart.SparePartID = SpareSuppl.SparePartID)) ";
            Query += "ON (Spir.SPIRID = SpirEquip.SpirId) AND (SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) WHERE SparePart.SparePartID = @SPAREPARTID AND SpareSuppl.SupplSPIRID = @SPIRID";
            #endregion

            DbParameter[] param = new DbParameter[2];
            param[0] = database.CreateParameter("@SPAREPARTID", SparepartID);
            param[1] = database.CreateParameter("@SPIRID", SpirID);

            return database.ExecuteDataSet(database.CreateSqlCommand(Query, param)).Tables[0];
        }

        /// <summary>
        /// Works like the old-merged variant, but selects by advisor article number, so every part
        /// that shares the number contributes its uses. Because of the condition AdvArtNo &lt;&gt;
        /// '', an empty article number returns no rows instead of matching all parts without a
        /// number.
        /// </summary>
        public virtual DataTable GetAdviceInformationNewMergedPartsScopeSpecific(string advisorArticleNo, MergedSharingScope sharingScope, string projectCode, long regionCode)
        {
            #region Query
            var sqlQry = new StringBuilder("SELECT Project.PROJECTNAME, Spir.PurchaseOrder, Spir.SpirID, SpareSuppl.Currency, SpareSuppl.SupplPrice, SpirEquip.SPIREQUIPID, SpirEquip.EquipModel, SpirEquip.EquipType, SpirEquip.NumberUnits, SpareSpirEquip.NoPartsEquip, SpirSpare.AdvInit, SpirSpare.AdvNorm, SpirSpare.OrderQnty, SparePart.SparePartID, SparePart.AdvArtNo, Project.RegionCode, SparePart.MinimalStock ");
            // In this join SpareSpirEquip is reached from SpirEquip and tied to the part through
            // the extra condition on SparePartID. The result is the same set of column links as in
            // the old-merged query, joined in a different order.
            sqlQry.Append("FROM SparePart INNER JOIN (SpareSuppl INNER JOIN ((((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN SpirEquip ON Spir.SPIRID = SpirEquip.SpirId) INNER JOIN SpareSpirEquip ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID) ON (SparePart.SparePartID = SpirSpare.SparePartID) AND (SparePart.SparePartID = SpareSuppl.SparePartID) AND (SparePart.SparePartID = SpareSpirEquip.SparePartID)");
            sqlQry.Append(" WHERE (SparePart.AdvArtNo = @AdvArtNo) And SparePart.AdvArtNo <> ''");

            var queryParameters = new List<DbParameter>();
            // @AdvArtNo is added first in every case, matching its earlier position in the text.
            // After that, the project code or region code is added for the narrower scopes.
            switch (sharingScope)
            {
                case MergedSharingScope.Project:
                    sqlQry.Append(" AND Project.ProjectCode = @ProjectCode");
                    queryParameters.Add(database.CreateParameter("@AdvArtNo", advisorArticleNo));
                    queryParameters.Add(database.CreateParameter("@ProjectCode", projectCode));
                    break;
                case MergedSharingScope.Region:
                    sqlQry.Append(" AND Project.RegionCode = @RegionCode");
                    queryParameters.Add(database.CreateParameter("@AdvArtNo", advisorArticleNo));
                    queryParameters.Add(database.CreateParameter("@RegionCode", regionCode));
                    break;
                case MergedSharingScope.Database:
                    queryParameters.Add(database.CreateParameter("@AdvArtNo", advisorArticleNo));
                    break;
            }
            #endregion
            return database.ExecuteDataSet(database.CreateSqlCommand(sqlQry.ToString(),queryParameters)).Tables[0];
        }


        /// <summary>
        /// Returns the descriptions of other parts that carry the same non-empty advisor article
        /// number, leaving out the part itself. A non-empty table means the number is already used
        /// by a different part. An empty AdvArtNo always gives zero rows.
        /// </summary>
        public DataTable GetAdviceInformation_NewMergedPartsInInventory(string AdvArtNo, int sparepartid)
        {
            #region Query
            string Query = "SELECT SpareDescr from SparePart WHERE SparePart.AdvArtNo = @AdvArtNo ";
            Query += "And SparePart.SparePartID <> @SparePartID And SparePart.AdvArtNo <> ''"; //SparePart.AdvArtNo <> '' zodat we 1 leeg advice nummer niet als array verdister (eerste rule)
            #endregion

            // The order of the parameters follows the text, with the article number first and the
            // excluded part id second.
            DbParameter[] param = new DbParameter[2];
            param[0] = database.CreateParameter("@AdvArtNo", AdvArtNo);
            param[1] = database.CreateParameter("@SparePartID", sparepartid);

            return database.ExecuteDataSet(database.CreateSqlCommand(Query, param)).Tables[0];
        }


        /// <summary>
        /// Voert een query uit op de SCC database voor het ophalen van
        /// een aantal gegevens uit de we voortaan kunnen afleiden welke
        /// spareparts zijn gemerged
        /// </summary>
        /// <param name="SparepartID">De ID van een sparepart daarvoor wordt 
        /// gekeken in OLD_MERGED_PARTS</param>
        public DataTable GetAdviceInformation_OldMergedParts2(int SparepartID)
        {
            #region Query
            // Uses a narrower column set than the scope-specific variant: spir, equipment, parts
            // per equipment and part id for one SparePartID. It applies no project or region
            // restriction.
            string Query = "SELECT Spir.SpirID, SpirEquip.SPIREQUIPID, SpareSpirEquip.NoPartsEquip, SparePart.SparePartID ";
            Query += "FROM SpirEquip INNER JOIN ((SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) ";
            Query += "INNER JOIN (SpareSuppl INNER JOIN ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ";
            Query += "ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID) ON (SparePart.SparePartID = SpirSpare.SparePartID) AND (SparePart.SparePartID = SpareSuppl.SparePartID)) ";
            Query += "ON (Spir.SPIRID = SpirEquip.SpirId) AND (SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) WHERE SparePart.SparePartID = @SPAREPARTID";
            #endregion
            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@SPAREPARTID", SparepartID);

            return database.ExecuteDataSet(database.CreateSqlCommand(Query, param)).Tables[0];
        }

        /// <summary>
        /// Like the query above, but selects by advisor article number, keeps only parts whose
        /// Merged flag is set, and excludes empty article numbers.
        /// </summary>
        public DataTable GetAdviceInformation_NewMergedParts2(string AdvArtNo)
        {
            #region Query
            string Query = "SELECT Spir.SpirID, SpirEquip.SPIREQUIPID, SpareSpirEquip.NoPartsEquip, SparePart.SparePartID ";
            Query += "FROM SparePart INNER JOIN (SpareSuppl INNER JOIN ((((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN SpirEquip ON Spir.SPIRID = SpirEquip.SpirId) ";
            Query += "INNER JOIN SpareSpirEquip ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ";
            Query += "ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID) ON (SparePart.SparePartID = SpirSpare.SparePartID) AND (SparePart.SparePartID = SpareSuppl.SparePartID) ";
            Query += "AND (SparePart.SparePartID = SpareSpirEquip.SparePartID) WHERE (SparePart.AdvArtNo = @AdvArtNo) And SparePart.Merged = @Merged And SparePart.AdvArtNo <> ''";
            #endregion

            DbParameter[] param = new DbParameter[2];
            param[0] = database.CreateParameter("@AdvArtNo", AdvArtNo);
            // The Merged filter is passed as a boolean parameter rather than as a literal, so the
            // provider maps true to its own boolean representation.
            bool flag = true;
            param[1] = database.CreateParameter("@Merged", flag);

            return database.ExecuteDataSet(database.CreateSqlCommand(Query, param)).Tables[0];
        }

        /// <summary>
        /// Ophalen van Parent EquipID bij gegeven SpirEquip
        /// </summary>
        /// <param name="SPIREQUIPID"></param>
        public DataTable GetParentID(double SPIREQUIPID)
        {
            // Uses the test database when one was set; otherwise it uses the shared one. The
            // result holds the unit count and ParentEquip of the equipment row with this
            // SPIREQUIPID, which is compared as a double.
            IDatabase context = testDatabase ?? database;

            #region query
            string Query = "SELECT SpirEquip.SPIREQUIPID, SpirEquip.NumberUnits, SpirEquip.ParentEquip from SpirEquip ";
            Query += "Where SPIREQUIPID = @SPIREQUIPID";
            #endregion

            DbParameter[] param = new DbParameter[1];
            param[0] = context.CreateParameter("@SPIREQUIPID", SPIREQUIPID);

            return context.ExecuteDataSet(context.CreateSqlCommand(Query, param)).Tables[0];
        }

        /// <summary>
        /// returns a list where the newly made sparepart matches another sparepart in the database by
        /// general rule and by unique rule.
        /// general : name of part and spirID are the same, project code determines inclusion of this project
        /// unique : supplid and supllordernumclean are the same, does not exclude parts based on project
        /// </summary>
        /// <param name="sparepart">the sparepart matched against</param>
        /// <returns></returns>
        public DataTable GetMatchedSparePartsScopeSpecific(SP sparepart)
        {
            #region query
            // The outer query returns all supplier rows, together with the company name, of every
            // part that the inner query matches. A matched part therefore contributes one row per
            // supplier row, not only the row that matched. The result is ordered by SparePartID.
            StringBuilder Query = new StringBuilder();
            Query.Append("SELECT SparePart.SpareDescr, SparePart.AdvArtNo, SparePart.ManufactOrderNo, SpareSuppl.SupplOrderNumb, SparePart.Manufact,");
            Query.Append(" Company.Name, SparePart.SparePartID, SpareSuppl.EPCArtNo, SpareSuppl.SpareSupplID, SparePart.userdef2, SpareSuppl.SupplOrderNumbClean,");
            Query.Append(" SparePart.MinimalStock, SpareSuppl.SupplSpirID, SpareSuppl.EPCArtNo ");
            Query.Append("FROM Company INNER JOIN (SparePart INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) ON Company.COMPANYID = SpareSuppl.CompanyID ");
            Query.Append("WHERE SparePart.SparePartID IN ( ");
            Query.Append("SELECT Distinct(SparePart.SparePartID) ");
            // The inner query walks from Project through Spir and SpirSpare to the part and its
            // supplier rows, so only parts actually used in some spir can match.
            Query.Append("FROM Project INNER JOIN (Spir INNER JOIN ((SparePart INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON ");
            Query.Append("(SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) ON Spir.SPIRID = SpirSpare.SpirID) ON ");
            Query.Append("Project.PROJECTCODE = Spir.ProjectCode ");
            Query.Append("WHERE (");
            // Leaves out spirs whose UserCode belongs to a user holding the role with RoleCode 1.
            // The subqueries go from role code to role description, then to user codes and then to
            // spir ids. The role code is written into the text through AppendFormat, not bound as
            // a parameter.
            Query.AppendFormat("Spir.SPIRID not in (select spirid from spir where spir.UserCode in (select UserRoles.UserCode from UserRoles where Role = (select roles.RoleDescr from Roles where RoleCode = {0}))) ", 1);
            var queryParameters = new List<DbParameter>();
            // Unlike the advice methods, the scope comes from ESPIR_Environment and not from an
            // argument. Its parameter is added before the others, because its placeholder is the
            // first one in the text.
            switch (ESPIR_Environment.MergeScope)
            {
                case MergedSharingScope.Project:
                    Query.Append("AND Project.ProjectCode = @ProjectCode ");
                    queryParameters.Add(database.CreateParameter("@ProjectCode", ESPIR_Environment.ProjectCode));
                    break;
                case MergedSharingScope.Region:
                    Query.Append("AND Project.RegionCode = @RegionCode ");
                    queryParameters.Add(database.CreateParameter("@RegionCode", ESPIR_Environment.RegionCode));
                    break;
                case MergedSharingScope.Database:
                    break;
            }

            // Parts that already share the article number are left out, except the part itself.
            // For example, take a new part with id 10 and AdvArtNo X. Part 11, also with X, is
            // excluded; part 10 stays as a candidate; part 12, with Y, is checked against the
            // order-number conditions below.
            Query.Append("AND (SparePart.AdvArtNo <> @AdvArtNo OR SparePart.SparePartID = @SparePartID) ");
            // This opens the match group. The part's cleaned supplier order number is compared
            // both with candidates' cleaned supplier order numbers and with their cleaned
            // manufacturer order numbers. LIKE without wildcards in the value behaves as equality.
            // Characters % or _ inside the value would act as wildcards.
            Query.Append("AND (SpareSuppl.SupplOrderNumbClean Like @SUPPLCLEANORDERNUMB OR "); //Het @ @SUPPL ... isn in sommige gevallen dus leeg mag dit niet.
            Query.Append("     SparePart.ManufactOrderNoClean Like @SupplOrderNumbClean2 ");

            // The four parameters are added in placeholder order. The cleaned supplier order
            // number is passed twice, because under positional binding each placeholder occurrence
            // needs its own parameter.
            queryParameters.AddRange(new List<DbParameter>
                                          {
                                              database.CreateParameter("@AdvArtNo", sparepart.SpareParts.AdvArtNo),
                                              database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID),
                                              database.CreateParameter("@SUPPLCLEANORDERNUMB", sparepart.SpareSupplier.SupplOrderNumbClean),
                                              database.CreateParameter("@SupplOrderNumbClean2", sparepart.SpareSupplier.SupplOrderNumbClean) //en de clean supplordernumber2 moet dan ook bekeken worden, is niet nodig als sp.Spareparts.ManuFactOrderNoClean <> string.empty
                                          });

            // BUGREV3 050531 -> Condition added clean manuffactnumber also checked for a match
            if (sparepart.SpareParts.ManufactOrderNoClean != string.Empty)
            {
                // Only when the cleaned manufacturer order number is not empty, two more
                // alternatives are added to the open group: that number against both cleaned
                // columns of the candidates. Skipping the empty case keeps '' from matching every
                // candidate whose cleaned number is empty.
                Query.Append("OR SpareSuppl.SupplOrderNumbClean Like @CLEANMANUFACTORDERNO ");
                Query.Append("OR SparePart.ManufactOrderNoClean Like @ManufactOrderNoClean2 ");

                queryParameters.Add(database.CreateParameter("@CLEANMANUFACTORDERNO", sparepart.SpareParts.ManufactOrderNoClean));
                queryParameters.Add(database.CreateParameter("@ManufactOrderNoClean2", sparepart.SpareParts.ManufactOrderNoClean));
            }

            // EPCArtNo must not be null, since Trim would throw. The trimmed value is used both
            // for the test and for the parameter, so a value of only spaces adds no condition.
            if (sparepart.SpareSupplier.EPCArtNo.Trim() != string.Empty)
            {
                Query.Append("OR SpareSuppl.EPCArtNo = @EPCArtNo ");
                queryParameters.Add(database.CreateParameter("@EPCArtNo", sparepart.SpareSupplier.EPCArtNo.Trim()));
            }

            // The three closing parentheses close, in order, the OR group opened by the
            // order-number condition, the group opened after the inner WHERE, and the IN subquery.
            // Every alternative appended above must stay inside them.
            Query.Append("))) ORDER BY SparePart.SparePartID");

            #endregion
            return database.ExecuteDataSet(database.CreateSqlCommand(Query.ToString(), queryParameters)).Tables[0];
        }

        /// <summary>
        /// Ophalen van Matching SpareParts in alle projecten die dezelfde ArtNo hebben.
        /// Dit is nodig om 'verkeerd' ingevulde ManufactOrdernummers op te lossen. 
        /// (opgelost orders bij andere projecten worden nu gekoppeld) => SB_ST40-151
        /// </summary>
        /// <param name="sparepart">Het SP, er wordt gekeken naar dezelfde ArtNo om een lijst met 
        /// mogelijke SP's te genereren</param>
        public DataTable getAllSparePartsWithSameArticleNumber(SP sparepart)
        {
            #region query
            // The 14 selected columns have the same names and order as in
            // GetMatchedSparePartsScopeSpecific, so callers can handle both tables alike. Here
            // there is no scope, role or order-number filter, and the part itself is included. An
            // empty AdvArtNo matches every part whose AdvArtNo is empty.
            string Query = "SELECT SparePart.SpareDescr, SparePart.AdvArtNo, SparePart.ManufactOrderNo, SpareSuppl.SupplOrderNumb, SparePart.Manufact, ";
            Query += "Company.Name, SparePart.SparePartID, SpareSuppl.EPCArtNo, SpareSuppl.SpareSupplID, SparePart.userdef2, ";
            Query += "SpareSuppl.SupplOrderNumbClean, SparePart.MinimalStock, SpareSuppl.SupplSpirID, SpareSuppl.EPCArtNo ";
            Query += "FROM Company INNER JOIN (SparePart INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) ON Company.COMPANYID = SpareSuppl.CompanyID ";
            Query += "WHERE ((SparePart.AdvArtNo = @AdvArtNo) ) ORDER BY SparePart.SparePartID";
            #endregion

            DbParameter[] param = null;

            param = new DbParameter[1];

            // The part's AdvArtNo is the only input. Its other fields play no part in this query.
            param[0] = database.CreateParameter("@AdvArtNo", sparepart.SpareParts.AdvArtNo);

            return database.ExecuteDataSet(database.CreateSqlCommand(Query, param)).Tables[0];
        }
 
        /// <summary>
        /// Gets the information from spirspare and spirequipid for a given sparepartid
        /// </summary>
        /// <param name="SparePartID">sparepartid</param>
        /// <returns>the retrieved data</returns>
        public DataTable GetSpirSpareInfo(long SparePartID)
        {
            // Returns one row for each SpirSpare use of the part, across all spirs, with purchase
            // order, project name and code, region and the supplier submit date of the spir.
            string Query = "SELECT SpirSpare.OrderQnty, Spir.PurchaseOrder, Project.PROJECTNAME, SpirSpare.SparePartID, SpirSpare.SupplierID, Spir.SpirID, Spir.SubmitDateSuppl, Spir.ProjectCode, Project.RegionCode ";
            Query += "FROM Project INNER JOIN (Spir INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ON Project.PROJECTCODE = Spir.ProjectCode WHERE SpirSpare.SparePartID=@SparePartID";

            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@SparePartID", SparePartID);

            return database.ExecuteDataSet(database.CreateSqlCommand(Query, param)).Tables[0];
        }

        /// <summary>
        /// Gets the information from spirspare and spirequipid for a given sparepartid
        /// </summary>
        /// <param name="SparePartID">sparepartid</param>
        /// <returns>the retrieved data</returns>
        public DataTable GetFullInfo(long SparePartID)
        {
            // Keeps only supplier rows with SupplSpirID 0. These are the rows that DeleteSparepart
            // keeps when it removes a part from a single spir. A part that has only spir-bound
            // supplier rows gives an empty table. The column order differs from
            // GetMatchedSparePartsScopeSpecific: SupplSpirID comes before SupplOrderNumbClean, and
            // Merged is added at the end.
            string Query = "SELECT SparePart.SpareDescr, SparePart.AdvArtNo, SparePart.ManufactOrderNo, SpareSuppl.SupplOrderNumb, SparePart.Manufact, ";
            Query += "Company.Name, SparePart.SparePartID, SpareSuppl.EPCArtNo, SpareSuppl.SpareSupplID, SparePart.userdef2, ";
            Query += "SpareSuppl.SupplSpirID, SpareSuppl.SupplOrderNumbClean, SparePart.MinimalStock, SparePart.Merged ";
            Query += "FROM Company INNER JOIN (SparePart INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) ON Company.COMPANYID = SpareSuppl.CompanyID ";
            Query += "WHERE SparePart.SparePartID=@SparePartID AND SpareSuppl.SupplSpirID = 0";

            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@SparePartID", SparePartID);

            return database.ExecuteDataSet(database.CreateSqlCommand(Query, param)).Tables[0];
        }

        // ES101111 - Gets combined parts from one spir:

        /// <summary> 
        /// gets sparepart reqistration information for a given spir
        /// </summary>
        /// <param name="projectcode"></param>
        /// <returns></returns>
        public DataTable GetPartsRequisition(string projectcode)
        {
            #region query
            // Lists, for all spirs of a project, the parts whose order quantity is set and
            // non-zero and whose Ordered date is still empty, sorted by spir item number.
            // SAPMMArtNo is returned under the alias OperatorArtNo.
            var Query = "SELECT SpirSpare.SPIRItemNo, SparePart.AdvArtNo, SparePart.SAPMMArtNo As OperatorArtNo, SparePart.SpareDescr, OrigSpareManuf.SupplierCode, OrigSpareManuf.CompanyName, ";
            Query += "SparePart.ManufactOrderNo, SpirSpare.OrderQnty, SparePart.SparePartID, SparePart.Measure, SpirSpare.SpirID, SpareSuppl.SupplPrice ";
            Query += "From ((SparePart INNER JOIN";
            // SpareSuppl is joined through SupplSPIRID, so only supplier rows bound to the spir
            // contribute a price.
            Query += "(Spir INNER JOIN SpareSuppl ON Spir.SPIRID = SpareSuppl.SupplSPIRID) ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN ";
            Query += "SpirSpare ON (Spir.SPIRID = SpirSpare.SpirID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) ";
            // The LEFT JOIN matches manufacturers by company name text. A part without a matching
            // manufacturer still appears, with null SupplierCode and CompanyName. A name that
            // appears twice in OrigSpareManuf repeats the part row.
            Query += "LEFT JOIN OrigSpareManuf ON SparePart.Manufact = OrigSpareManuf.CompanyName ";
            Query += "WHERE Spir.ProjectCode = @projectcode AND SpirSpare.OrderQnty <> 0 AND SpirSpare.OrderQnty is not null and SpirSpare.Ordered is null ORDER BY SpirSpare.SPIRItemNo";
            #endregion

            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@projectcode", projectcode);
            return database.ExecuteDataSet(database.CreateSqlCommand(Query, param)).Tables[0];
        }
        
        /// <summary>
        /// Convert Datarecord into a SP Object
        /// </summary>
        /// <param name="myDataRecord">object containing datarecord</param>
        /// <returns></returns>
        private static SP FillDataRecordForTreeView(IDataRecord myDataRecord)
        {
            //  Data rij vertalen naar een SP object
            var mySp = new SP();

            // Reads the 15 columns produced by GetTreeviewSP by position, so the indices must
            // follow that SELECT. Each column is tested with IsDBNull first, because the typed
            // getters cannot read a database null.
            if (!myDataRecord.IsDBNull(0))
                mySp.SpareAdvices.SpirID = myDataRecord.GetInt32(0);
            if (!myDataRecord.IsDBNull(1))
                mySp.SpareSpirEquips.SpirEquipID = myDataRecord.GetDouble(1);
            if (!myDataRecord.IsDBNull(2))
                mySp.SpareParts.SparepartID = myDataRecord.GetInt32(2);
            if (!myDataRecord.IsDBNull(3))
                mySp.SpareParts.SpareDescr = myDataRecord.GetString(3);
            // This check must agree with the one in GetTreeviewSP. Otherwise advisor comment, init
            // and norm text would be stored in the supplier properties, or the reverse.
            if (CurrentBuild.IsSupplierBuild)
            {
                if (!myDataRecord.IsDBNull(4))
                {
                    // A null or DBNull value becomes an empty string, so these three comment
                    // fields are never null. Other string columns instead keep whatever the new SP
                    // holds by default.
                    if (myDataRecord.GetString(4) == null)
                        mySp.SpareAdvices.SupplCom = string.Empty;
                    else
                        mySp.SpareAdvices.SupplCom = myDataRecord.GetString(4);
                }
                else
                    mySp.SpareAdvices.SupplCom = string.Empty;
                
                if (!myDataRecord.IsDBNull(5))
                {
                    if (myDataRecord.GetString(5) == null)
                        mySp.SpareAdvices.SupplInit = string.Empty;
                    else
                        mySp.SpareAdvices.SupplInit = myDataRecord.GetString(5);
                }
                else
                    mySp.SpareAdvices.SupplInit = string.Empty;
                
                if (!myDataRecord.IsDBNull(6))
                {
                    if (myDataRecord.GetString(6) == null)
                        mySp.SpareAdvices.SupplNorm = string.Empty;
                    else
                        mySp.SpareAdvices.SupplNorm = myDataRecord.GetString(6);
                }
                else
                    mySp.SpareAdvices.SupplNorm = string.Empty;
            }
            else
            {
                if (!myDataRecord.IsDBNull(4))
                {
                    if (myDataRecord.GetString(4) == null)
                        mySp.SpareAdvices.AdvCom = string.Empty;
                    else
                        mySp.SpareAdvices.AdvCom = myDataRecord.GetString(4);
                }
                else
                    mySp.SpareAdvices.AdvCom = string.Empty;
                
                if (!myDataRecord.IsDBNull(5))
                {
                    if (myDataRecord.GetString(5) == null)
                        mySp.SpareAdvices.AdvInit = string.Empty;
                    else
                        mySp.SpareAdvices.AdvInit = myDataRecord.GetString(5);
                }
                else
                    mySp.SpareAdvices.AdvInit = string.Empty;
                
                if (!myDataRecord.IsDBNull(6))
                {
                    if (myDataRecord.GetString(6) == null)
                        mySp.SpareAdvices.AdvNorm = string.Empty;
                    else
                        mySp.SpareAdvices.AdvNorm = myDataRecord.GetString(6);
                }
                else
                    mySp.SpareAdvices.AdvNorm = string.Empty;
            }

            // The item number is padded to four digits: 7 becomes "0007" and 123 becomes "0123".
            // Values above 9999 keep all their digits, so 12345 stays "12345".
            if (!myDataRecord.IsDBNull(7))
                mySp.SpareAdvices.SPIRItemNo = myDataRecord.GetInt32(7).ToString("0000");
            if (!myDataRecord.IsDBNull(8))
                mySp.SpareAdvices.OrderQnty = myDataRecord.GetInt32(8);
            // Ordered is set to null and Dubbele to false explicitly on DBNull, so these two
            // values do not depend on the SP defaults.
            if (!myDataRecord.IsDBNull(9))
                mySp.SpareAdvices.Ordered = myDataRecord.GetDateTime(9);
            else
                mySp.SpareAdvices.Ordered = null;
            if (!myDataRecord.IsDBNull(10))
                mySp.SpareAdvices.Dubbele = myDataRecord.GetBoolean(10);
            else
                mySp.SpareAdvices.Dubbele = false;
            // CompanyID, SupplOrderNumb, Manufact and ManuFactOrderNo keep the SP defaults when
            // the column is null.
            if (!myDataRecord.IsDBNull(11))
                mySp.SpareSupplier.CompanyID = myDataRecord.GetInt32(11);
            if (!myDataRecord.IsDBNull(12))
                mySp.SpareSupplier.SupplOrderNumb = myDataRecord.GetString(12);
            if (!myDataRecord.IsDBNull(13))
                mySp.SpareParts.Manufact = myDataRecord.GetString(13);
            if (!myDataRecord.IsDBNull(14))
                mySp.SpareParts.ManuFactOrderNo = myDataRecord.GetString(14);

            // IsFull false records that only the tree-view subset was loaded. FillDataRecord is
            // the only reader here that marks an SP as full.
            mySp.IsFull = false;

            return mySp;
        }

        /// <summary>
        /// Convert Datarecord into a SP Object
        /// </summary>
        /// <param name="myDataRecord">object containing datarecord</param>
        /// <returns></returns>
        private static SP FillDataRecordForCodeScreen(IDataRecord myDataRecord)
        {
            //  Data rij vertalen naar een SP object
            var mySp = new SP();

            // Reads the 16 columns of GetSpirSP by position, and only when they are not null. Any
            // change to that SELECT must be mirrored in these indices.
            if (!myDataRecord.IsDBNull(0))
                mySp.SpareAdvices.SpirID = myDataRecord.GetInt32(0);
            if (!myDataRecord.IsDBNull(1))
                mySp.SpareSpirEquips.SpirEquipID = myDataRecord.GetDouble(1);
            if (!myDataRecord.IsDBNull(2))
                mySp.SpareParts.SparepartID = myDataRecord.GetInt32(2);
            if (!myDataRecord.IsDBNull(3))
                mySp.SpareParts.SpareDescr = myDataRecord.GetString(3);
            if (!myDataRecord.IsDBNull(4))
                mySp.SpareParts.AdvArtNo = myDataRecord.GetString(4);
            if (!myDataRecord.IsDBNull(5))
                mySp.SpareParts.Material = myDataRecord.GetString(5);
            if (!myDataRecord.IsDBNull(6))
                mySp.SpareParts.ManuFactOrderNo = myDataRecord.GetString(6);
            if (!myDataRecord.IsDBNull(7))
                mySp.SpareParts.Manufact = myDataRecord.GetString(7);
            if (!myDataRecord.IsDBNull(8))
                mySp.SpareParts.Userdef2 = myDataRecord.GetString(8);
            // The stored indicator id is turned into a TypeIndicator through the shared baseTables
            // object from the static constructor.
            if (!myDataRecord.IsDBNull(9))
                mySp.SpareParts.TypeIndicator = baseTables.GetTypeIndicatorIndex(myDataRecord.GetInt32(9));
            // The same four-digit padding is used here as in the other readers; 42 becomes "0042".
            if (!myDataRecord.IsDBNull(10))
                mySp.SpareAdvices.SPIRItemNo = myDataRecord.GetInt32(10).ToString("0000");
            if (!myDataRecord.IsDBNull(11))
                mySp.SpareSupplier.SupplOrderNumb = myDataRecord.GetString(11);
            if (!myDataRecord.IsDBNull(12))
                mySp.SpareSupplier.CompanyID = myDataRecord.GetInt32(12);
            // SpareSupplID is read as a double, in the same way as in FillDataRecord, so the SP
            // stores the id in the same type both ways.
            if (!myDataRecord.IsDBNull(13))
                mySp.SpareSupplier.SpareSupplID = myDataRecord.GetDouble(13);
            if (!myDataRecord.IsDBNull(14))
                mySp.SpareSupplier.EPCArtNo = myDataRecord.GetString(14);
            if (!myDataRecord.IsDBNull(15))
                mySp.SpareParts.SAPMMArtNo = myDataRecord.GetString(15);

            // Marked as partial, because only 16 of the fields that FillDataRecord fills were
            // read.
            mySp.IsFull = false;

            return mySp;
        }

        /// <summary>
        /// Generieke functie voor aanroep via de business class voor opslaan sparepart.
        /// Gaat uit van bestaande data en doet dus geen Merges e.d.
        /// Deze mm worden vooraf al opgelost 
        /// </summary>
        /// <param name="mySpareSupplier">SpareSupplieer object (dit wordt toegevoegt aan bestaande sparepart)</param>
        /// <param name="mySpareSpirEquip">SpareSpirEquip object (dit wordt toegevoegt aan bestaande sparepart en equipment)</param>
        /// <param name="mySpareAdvice">SpareAdvis object (dit wordt toegevoegt aan bestaande sparepart)</param>
        public void SaveSP(SpareSupplier mySpareSupplier, SpareSpirEquip mySpareSpirEquip, SpareAdvice mySpareAdvice, bool IsSpareSupplierForAllSparePartIDS)
        {
            // Collects up to three commands keyed by their SQL text. Two builders returning the
            // same text would make Add throw an ArgumentException before anything runs. Null
            // arguments are skipped. If all three are null, a transaction is still opened and
            // committed with no commands.
            Dictionary<string, DbParameter[]> listOfDataCommands = new Dictionary<string, DbParameter[]>();
            string SqlQry;
            DbParameter[] sqlParams;

            if (mySpareSpirEquip != null)
            {
                // BuildQuery returns the SQL text and its parameters through out arguments.
                // Whether the text is an insert or an update is decided inside the builder.
                spareSpirequipData.BuildQuery(mySpareSpirEquip, out SqlQry, out sqlParams);
                listOfDataCommands.Add(SqlQry, sqlParams);
            }

            if (mySpareSupplier != null)
            {
                // The extra flag is passed straight to the supplier builder, which uses it when it
                // builds its command.
                spareSupplierData.BuildQuery(mySpareSupplier, out SqlQry, out sqlParams, IsSpareSupplierForAllSparePartIDS);
                listOfDataCommands.Add(SqlQry, sqlParams);
            }

            if (mySpareAdvice != null)
            {
                // The advice takes the supplier's SpareSupplID before its own command is built, so
                // its command carries that value. This is why the advice is built after the
                // supplier. When no supplier is given, the advice keeps its own SupplierID.
                if (mySpareSupplier != null) mySpareAdvice.SupplierID = mySpareSupplier.SpareSupplID;
                spareAdviceData.BuildQuery(mySpareAdvice, out SqlQry, out sqlParams);
                listOfDataCommands.Add(SqlQry, sqlParams);
            }

            // The provider name in the settings selects the transaction kind. For
            // System.Data.OleDb it is a DbTransaction from the database object; for any other
            // value it is a System.Transactions.CommittableTransaction.
            if(Settings.Default.provstr == "System.Data.OleDb")
            {
                using (DbTransaction transaction = database.BeginTransaction())
                {
                    try
                    {
                        foreach(KeyValuePair<string,DbParameter[]> dataCommands in listOfDataCommands)
                        {
                            SqlQry = dataCommands.Key;
                            sqlParams = dataCommands.Value;
                            // Every command runs inside the same transaction. A failure in any one
                            // rolls back the earlier ones from this call, and the exception is
                            // then rethrown with throw, which keeps the original stack trace.
                            database.ExecuteNonQuery(transaction, database.CreateSqlCommand(SqlQry, sqlParams));
                        }
                        // Commit the transaction
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        // ReturnTransaction runs in finally, so it is reached after a commit,
                        // after a rollback, and when the rollback itself throws.
                        database.ReturnTransaction(transaction);
                    }
                }
            }
            else
            {
                // The database enlists in this transaction before any command runs, so all
                // commands share it. The using block disposes the transaction on every exit.
                using(System.Transactions.CommittableTransaction transaction = new System.Transactions.CommittableTransaction())
                {
                    try
                    {
                      database.EnlistTransaction(transaction);
                      foreach(KeyValuePair<string,DbParameter[]> dataCommands in listOfDataCommands)
                        {
                            SqlQry = dataCommands.Key;
                            sqlParams = dataCommands.Value;
                            database.ExecuteNonQuery(transaction, database.CreateSqlCommand(SqlQry, sqlParams));
                        }
                        // Commit the transaction
                        transaction.Commit();
                    }
                    catch
                    {
                        // Rolls back everything executed so far in this transaction and rethrows
                        // to the caller.
                        transaction.Rollback();
                        throw;
                    }
                  
                   
                }
            }
        }


        /// <summary>
        /// Convert Datarecord into a SP Object
        /// </summary>
        /// <param name="myDataRecord">object containing datarecord</param>
        /// <returns></returns>
        private static SP FillDataRecord(IDataRecord myDataRecord)
        {
            //  Data rij vertalen naar een SP object
            var mySp = new SP();

            // Reads the 72 columns, numbered 0 to 71, in the SELECT order shared by GetFullSP and
            // both GetFullSpList overloads. The supplier comment fields at 0 to 2 keep the SP
            // default on DBNull. The advisor fields at 3 to 5 and the EPC fields at 66 to 68
            // become empty strings.
            if (!myDataRecord.IsDBNull(0))
                mySp.SpareAdvices.SupplCom = myDataRecord.GetString(0);
            if (!myDataRecord.IsDBNull(1))
                mySp.SpareAdvices.SupplInit = myDataRecord.GetString(1);
            if (!myDataRecord.IsDBNull(2))
                mySp.SpareAdvices.SupplNorm = myDataRecord.GetString(2);
            if (!myDataRecord.IsDBNull(3))
            {
                if (myDataRecord.GetString(3) == null)
                    mySp.SpareAdvices.AdvCom = string.Empty;
                else
                    mySp.SpareAdvices.AdvCom = myDataRecord.GetString(3);
            }
            else
                mySp.SpareAdvices.AdvCom = string.Empty;
            
            if (!myDataRecord.IsDBNull(4))
            {
                if (myDataRecord.GetString(4) == null)
                    mySp.SpareAdvices.AdvInit = string.Empty;
                else
                    mySp.SpareAdvices.AdvInit = myDataRecord.GetString(4);
            }
            else
                mySp.SpareAdvices.AdvInit = string.Empty;
            
            if (!myDataRecord.IsDBNull(5))
            {
                if (myDataRecord.GetString(5) == null)
                    mySp.SpareAdvices.AdvNorm = string.Empty;
                else
                    mySp.SpareAdvices.AdvNorm = myDataRecord.GetString(5);
            }
            else
                mySp.SpareAdvices.AdvNorm = string.Empty;
            
            // Numeric, boolean and id columns are assigned only when they are present. Otherwise
            // the SP keeps its defaults.
            if (!myDataRecord.IsDBNull(6))
                mySp.SpareAdvices.OrderQnty = myDataRecord.GetInt32(6);
            if (!myDataRecord.IsDBNull(7))
                mySp.SpareAdvices.Status = myDataRecord.GetBoolean(7);
            if (!myDataRecord.IsDBNull(8))
                mySp.SpareAdvices.SparePartID = myDataRecord.GetInt32(8);
            if (!myDataRecord.IsDBNull(9))
                mySp.SpareAdvices.SpirID = myDataRecord.GetInt32(9);
            if (!myDataRecord.IsDBNull(10))
                mySp.SpareAdvices.SupplierID = myDataRecord.GetDouble(10);
            if (!myDataRecord.IsDBNull(11))
                mySp.SpareAdvices.TotalUnits = myDataRecord.GetInt32(11);
            if (!myDataRecord.IsDBNull(12))
                mySp.SpareAdvices.CheckField = myDataRecord.GetBoolean(12);
            // Padded to four digits in the same way as in the other readers: 5 becomes "0005".
            if (!myDataRecord.IsDBNull(13))
                mySp.SpareAdvices.SPIRItemNo = myDataRecord.GetInt32(13).ToString("0000");
            // Unlike the tree-view reader, Ordered is not reset on DBNull here; it keeps the SP
            // default.
            if (!myDataRecord.IsDBNull(14))
                mySp.SpareAdvices.Ordered = myDataRecord.GetDateTime(14);
            if (!myDataRecord.IsDBNull(15))
                mySp.SpareAdvices.Dubbele = myDataRecord.GetBoolean(15);
            else
                mySp.SpareAdvices.Dubbele = false;
            // IsSAPChecked falls back to false and SAPItems to 0, so both always hold a defined
            // value.
            if (!myDataRecord.IsDBNull(16))
                mySp.SpareAdvices.IsSAPChecked = myDataRecord.GetBoolean(16);
            else
                mySp.SpareAdvices.IsSAPChecked = false;
            if (!myDataRecord.IsDBNull(17))
                mySp.SpareAdvices.SAPItems = myDataRecord.GetInt32(17);
            else
                mySp.SpareAdvices.SAPItems = 0;
            // The query returns the part id four times, at positions 8, 18, 45 and 55, and each
            // copy is stored in a different sub-object: advices, parts, equipment link and
            // supplier.
            if (!myDataRecord.IsDBNull(18))
                mySp.SpareParts.SparepartID = myDataRecord.GetInt32(18);
            if (!myDataRecord.IsDBNull(19))
                mySp.SpareParts.SpareDescr = myDataRecord.GetString(19);
            if (!myDataRecord.IsDBNull(20))
                mySp.SpareParts.Manufact = myDataRecord.GetString(20);
            if (!myDataRecord.IsDBNull(21))
                mySp.SpareParts.ManuFactOrderNo = myDataRecord.GetString(21);
            if (!myDataRecord.IsDBNull(22))
                mySp.SpareParts.MinimalStock = myDataRecord.GetInt32(22); 
            if (!myDataRecord.IsDBNull(23))
                mySp.SpareParts.ActualStock = myDataRecord.GetInt32(23);
            if (!myDataRecord.IsDBNull(24))
                mySp.SpareParts.AdvArtNo = myDataRecord.GetString(24);
            if (!myDataRecord.IsDBNull(25))
                mySp.SpareParts.Dimension = myDataRecord.GetString(25);
            if (!myDataRecord.IsDBNull(26))
                mySp.SpareParts.Hazardous = myDataRecord.GetString(26);
            if (!myDataRecord.IsDBNull(27))
                mySp.SpareParts.ShelfLife = myDataRecord.GetString(27);
            if (!myDataRecord.IsDBNull(28))
                mySp.SpareParts.Userdef1 = myDataRecord.GetString(28);
            if (!myDataRecord.IsDBNull(29))
                mySp.SpareParts.Userdef2 = myDataRecord.GetString(29);
            if (!myDataRecord.IsDBNull(30))
                mySp.SpareParts.Measure = myDataRecord.GetString(30);
            if (!myDataRecord.IsDBNull(31))
                mySp.SpareParts.ManufactOrderNoClean = myDataRecord.GetString(31);
            // The type indicator id at position 32 is mapped through baseTables, in the same way
            // as in the code-screen reader.
            if (!myDataRecord.IsDBNull(32))
                mySp.SpareParts.TypeIndicator = baseTables.GetTypeIndicatorIndex(myDataRecord.GetInt32(32));
            if (!myDataRecord.IsDBNull(33))
                mySp.SpareParts.SpareSource = myDataRecord.GetString(33);
            if (!myDataRecord.IsDBNull(34))
                mySp.SpareParts.Material = myDataRecord.GetString(34);
            if (!myDataRecord.IsDBNull(35))
                mySp.SpareParts.ManufactClean = myDataRecord.GetString(35);
            if (!myDataRecord.IsDBNull(36))
                mySp.SpareParts.SparepartMaterial = myDataRecord.GetString(36);
            if (!myDataRecord.IsDBNull(37))
                mySp.SpareParts.EmergencyStock = myDataRecord.GetInt32(37); 
            if (!myDataRecord.IsDBNull(38))
                mySp.SpareParts.SAPLocationID = myDataRecord.GetString(38);
            if (!myDataRecord.IsDBNull(39))
                mySp.SpareSpirEquips.NoPartsEquip = myDataRecord.GetInt32(39);
            if (!myDataRecord.IsDBNull(40))
                mySp.SpareSpirEquips.PartIndic = myDataRecord.GetString(40);
            if (!myDataRecord.IsDBNull(41))
                mySp.SpareSpirEquips.DrawNo = myDataRecord.GetString(41);
            if (!myDataRecord.IsDBNull(42))
                mySp.SpareSpirEquips.PosNo = myDataRecord.GetString(42);
            if (!myDataRecord.IsDBNull(43))
                mySp.SpareSpirEquips.ConsumsRate = myDataRecord.GetString(43);
            // SpirEquipID, SupplierID, SupplSPIRID and SpareSupplID are read as doubles. These
            // reads expect the columns to come back as double values.
            if (!myDataRecord.IsDBNull(44))
                mySp.SpareSpirEquips.SpirEquipID = myDataRecord.GetDouble(44);
            if (!myDataRecord.IsDBNull(45))
                mySp.SpareSpirEquips.SparePartID = myDataRecord.GetInt32(45);
            if (!myDataRecord.IsDBNull(46))
                mySp.SpareSpirEquips.SpareSpirEquipID = myDataRecord.GetInt32(46);
            if (!myDataRecord.IsDBNull(47))
                mySp.SpareSpirEquips.CheckField = myDataRecord.GetBoolean(47);
            if (!myDataRecord.IsDBNull(48))
                mySp.SpareSpirEquips.URLTechSpec = myDataRecord.GetString(48);
            if (!myDataRecord.IsDBNull(49))
                mySp.SpareSpirEquips.URLManufDraw = myDataRecord.GetString(49);
            if (!myDataRecord.IsDBNull(50))
                mySp.SpareSpirEquips.URLTechManual = myDataRecord.GetString(50);
            if (!myDataRecord.IsDBNull(51))
                mySp.SpareSupplier.SupplPrice = myDataRecord.GetDouble(51);
            if (!myDataRecord.IsDBNull(52))
                mySp.SpareSupplier.SupplOrderNumb = myDataRecord.GetString(52);
            if (!myDataRecord.IsDBNull(53))
                mySp.SpareSupplier.SupplSpareID = myDataRecord.GetString(53);
            if (!myDataRecord.IsDBNull(54))
                mySp.SpareSupplier.SupplDelivTime = myDataRecord.GetString(54);
            if (!myDataRecord.IsDBNull(55))
                mySp.SpareSupplier.SparePartID = myDataRecord.GetInt32(55);
            if (!myDataRecord.IsDBNull(56))
                mySp.SpareSupplier.LeadTime = myDataRecord.GetInt32(56);
            if (!myDataRecord.IsDBNull(57))
                mySp.SpareSupplier.LeadTimeType = myDataRecord.GetString(57);
            if (!myDataRecord.IsDBNull(58))
                mySp.SpareSupplier.Currency = myDataRecord.GetString(58);
            // SupplDate is read with GetDateTime, so the column must hold a date value.
            if (!myDataRecord.IsDBNull(59))
                mySp.SpareSupplier.SupplDate = myDataRecord.GetDateTime(59);
            if (!myDataRecord.IsDBNull(60))
                mySp.SpareSupplier.CompanyID = myDataRecord.GetInt32(60);
            if (!myDataRecord.IsDBNull(61))
                mySp.SpareSupplier.SupplOrderNumbClean = myDataRecord.GetString(61);
            if (!myDataRecord.IsDBNull(62))
                mySp.SpareSupplier.SupplSPIRID = myDataRecord.GetDouble(62);
            if (!myDataRecord.IsDBNull(63))
                mySp.SpareSupplier.CheckField = myDataRecord.GetBoolean(63);
            if (!myDataRecord.IsDBNull(64))
                mySp.SpareAdvices.sparepartdescr = myDataRecord.GetString(64);
            if (!myDataRecord.IsDBNull(65))
                mySp.SpareSupplier.SpareSupplID = myDataRecord.GetDouble(65);

            // EPC comment, init and norm are normalized to empty strings, in the same way as the
            // advisor fields.
            if (!myDataRecord.IsDBNull(66))
            {
                if (myDataRecord.GetString(66) == null)
                    mySp.SpareAdvices.EPCCom = string.Empty;
                else
                    mySp.SpareAdvices.EPCCom = myDataRecord.GetString(66);
            }
            else
                mySp.SpareAdvices.EPCCom = string.Empty;
            
            if (!myDataRecord.IsDBNull(67))
            {
                if (myDataRecord.GetString(67) == null)
                    mySp.SpareAdvices.EPCInit = string.Empty;
                else
                    mySp.SpareAdvices.EPCInit = myDataRecord.GetString(67);
            }
            else
                mySp.SpareAdvices.EPCInit = string.Empty;
            
            if (!myDataRecord.IsDBNull(68))
            {
                if (myDataRecord.GetString(68) == null)
                    mySp.SpareAdvices.EPCNorm = string.Empty;
                else
                    mySp.SpareAdvices.EPCNorm = myDataRecord.GetString(68);
            }
            else
                mySp.SpareAdvices.EPCNorm = string.Empty;
            
            // The last three columns, at positions 69 to 71, fill the EPC article number, the
            // operator article number and the review comments.
            if (!myDataRecord.IsDBNull(69))
                mySp.SpareSupplier.EPCArtNo = myDataRecord.GetString(69);
            if (!myDataRecord.IsDBNull(70))
                mySp.SpareParts.SAPMMArtNo = myDataRecord.GetString(70);
            if (!myDataRecord.IsDBNull(71))
                mySp.SpareAdvices.SpirSpareReviewComments = myDataRecord.GetString(71);

            // Set all objects to "full"
            mySp.SpareAdvices.IsFull = true;
            // The IsFull flags set true here separate these records from the partial ones built by
            // the tree-view and code-screen readers.
            mySp.SpareSpirEquips.IsFull = true;
            mySp.SpareSupplier.IsFull = true;
            mySp.IsFull = true;

            return mySp;
        }

        #region "Virtual parts, preventing double parts"

        /// <summary>
        /// returns true if the part has at least one other combination with a spir or equipment
        /// </summary>
        /// <param name="SparepartID">sparepart</param>
        /// <returns>true/false</returns>
        public bool sparepartHasOtherSpirOrEquipmentCombinations(int SparepartID, int spirID, double equipmentID, bool ignoreDuplicateEquipmentInSpir)
        {
            string query;

            //check if the spirid has another spareparcombination
            query = "SELECT COUNT(*) " +
                    "FROM SPIREQUIP " +
                    "LEFT JOIN SPARESPIREQUIP ON SPIREQUIP.SPIREQUIPID = SPARESPIREQUIP.SPIREQUIPID " +
                    "WHERE SPIREQUIP.SpirID <> @SpirID " +
                    "AND SPARESPIREQUIP.SparePartID = @SparePartID";
            // First test: it counts the part's equipment links in any other spir, and a count of
            // one or more returns true at once, whatever the flag says. The WHERE condition on a
            // SPARESPIREQUIP column drops the rows the LEFT JOIN would add without a link, so only
            // real links are counted.
            int count = (int)database.ExecuteScalar(database.CreateSqlCommand(query, new[] { database.CreateParameter("@SpirID", spirID), database.CreateParameter("@SparePartID", SparepartID) }));
            if (count > 0) return true;

            //return false if there is only one (so the one just used), and true otherwise
            query = "SELECT EquipType, EquipModel FROM SPIREQUIP LEFT JOIN SPARESPIREQUIP ON SPIREQUIP.SPIREQUIPID = SPARESPIREQUIP.SPIREQUIPID  WHERE SPARESPIREQUIP.SparePartID = @SparePartID";
            // Second test: it reads every equipment row linked to the part. Since the first test
            // found no other spir, these rows belong to the current spir. Zero or one row means
            // that only the current combination exists.
            DataTable dataTable = database.ExecuteDataSet(database.CreateSqlCommand(query, new[] { database.CreateParameter("@SparePartID", SparepartID) })).Tables[0];
            if (dataTable.Rows.Count < 2) return false; //next to the current combination there aren't any others

            // With the flag set, links are compared by their EquipType and EquipModel pair. For
            // example, the rows (Pump, A) and (Pump, A) give the single key "Pump-A", so the
            // result is false. The rows (Pump, A) and (Valve, B) give two keys, so the result is
            // true.
            if (ignoreDuplicateEquipmentInSpir)
            {
                //if the combinations are the same EquipType-EquipModel pair, then...
                // there are not 2 combinations
                List<string> checkedList = new List<string>();
                string equipmentString;
                foreach (DataRow row in dataTable.Rows) //all the equipments for this part
                {
                    // Type and model are trimmed before they are joined. Values that differ only
                    // by surrounding spaces therefore count as the same equipment.
                    equipmentString = row[0].ToString().Trim() + "-" + row[1].ToString().Trim();
                    if (!checkedList.Contains(equipmentString))
                    {
                        checkedList.Add(equipmentString);
                    }
                }
                return (checkedList.Count >= 2);
            }
            else
            {
                // Without the flag, any two or more links count as separate combinations, even
                // when they refer to the same type and model.
                return true; //duplicate spirequip for a sprtpart in a spir are okee, there are 2 combinations
            }
        }

        /// <summary>
        /// returns a textual list of all the combinations where the sparepart has a 
        /// combination in other spir + spirequip
        /// </summary>
        /// <param name="sparepartID">ID of the sparepart</param>
        /// <param name="spirID">spir</param>
        /// <param name="equipmentID">equipment</param>
        /// <returns>list containing the spirs that contain the part</returns>
        public ArrayList SpirListOfSparePartThatHasOtherSpirCombinations(int sparepartID, int spirID, double equipmentID)
        {
            // Selects every link of the part whose spir or equipment differs from the given pair.
            // Other equipment inside the same spir is therefore included as well.
            string query = "SELECT spir.SPIRID, SPIR.SPIRDescrip, Spir.PurchaseOrder, SpirEquip.EquipType, SpirEquip.EquipModel ";
            query += "FROM (Spir INNER JOIN SpirEquip ON Spir.SPIRID = SpirEquip.SpirId) INNER JOIN SpareSpirEquip ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId ";
            query += "WHERE (SPIREQUIP.SpirID <> @SpirID OR SpirEquip.SPIREQUIPID <> @SpirEquipID) ";
            query += "AND SPARESPIREQUIP.SparePartID = @SparePartID";

            ArrayList AffectedSpirs = new ArrayList();
            Dictionary<string, string> differentLookingSpirIds = new Dictionary<string, string>(); //some spirs may have the same name, this helps detecting them

            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(query, new[] { database.CreateParameter("@SpirID", spirID), database.CreateParameter("@SpirEquipID", equipmentID), database.CreateParameter("@SparePartID", sparepartID) })))
            {
                while (reader.Read())
                {
                    // Each row becomes the text "SPIR: purchase order - description, Equipment:
                    // model - type". The positions 2, 1, 4 and 3 pick those columns from the
                    // SELECT list.
                    AffectedSpirs.Add("SPIR: " + reader[2] + " - " + reader[1] + ", Equipment: " + reader[4] + " - " + reader[3]); //unfortunetly we have to make up the string here, elsewhere it would'nt work
                    // The dictionary is used as a set of distinct spir ids, compared as strings,
                    // so each spir is counted once however many of its equipment links match.
                    if (!differentLookingSpirIds.ContainsKey(reader[0].ToString()))
                    {
                        differentLookingSpirIds.Add(reader[0].ToString(), reader[0].ToString()); //suddenly 2 spirs look different, and we won't know if they really are
                    }
                }
                database.CloseAndDispose(reader);
            }

            if (differentLookingSpirIds.Count > 0)
            {
                // When at least one row was found, the distinct spir count is appended as an int
                // after the strings. For example, three rows across two spirs give three strings
                // followed by 2. With no rows, the list is empty, so callers must check the type
                // of the last element.
                AffectedSpirs.Add(differentLookingSpirIds.Count); //add some artificial info to indicate a problem
            }

            return AffectedSpirs;
        }

        /// <summary>
        /// removes the sparepart. Sometimes the sparepart will not be removed totally because other spirs
        /// have the same sparepart
        /// </summary>
        /// <param name="sparepart">the sparepart to remove</param>
        /// <param name="spirID">spir the sparepart belongs to</param>
        /// <param name="equipmentID">equipment the sparepart belongs to</param>
        /// <param name="removeCompletely">when true the part is always removed, even if this removes it from a spir. Used for
        /// programatical removal</param>
        /// <returns>true when part is completely removed</returns>
        public bool DeleteSparepart(SP sparepart, int spirID, double equipmentID, bool removeCompletely)
        {
            // Either removes the part entirely, when it has no other spir or equipment link, or
            // only unlinks it from this equipment and possibly this spir. Every path that
            // completes returns true. A failure rolls back and rethrows.
            String Query = String.Empty;
            bool partWasCompletelyRemoved = false;
          
            //try and delete part completly
            if (!sparepartHasOtherSpirOrEquipmentCombinations(sparepart.SpareParts.SparepartID, spirID, equipmentID, false)) //duplicate spirequipment for a sparepart in a spir are not allowed, so set it to false
            {
                // The combination check passes false, so any second equipment link counts, even
                // one with the same type and model.
                if(Settings.Default.provstr == "System.Data.OleDb")
                {
                    using (DbTransaction transaction = database.BeginTransaction())
                    {
                        try
                        {
                            // Link rows are deleted before the supplier rows and the part itself,
                            // so no row is left that points to a part already removed. Because no
                            // other combination exists, the deletes use the part id alone.
                            Query = "DELETE FROM SpareSpirEquip WHERE SparePartID = @SparePartID";
                            database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));
                            Query = "DELETE FROM SpirSpare WHERE SparePartID = @SparePartID";
                            database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));

                            if (removeCompletely) //remove the suppliers as well. Is only true when programatorily handling the same part in multiple spirs 
                            {
                                Query = "DELETE FROM SpareSuppl WHERE SparePartID = @SparePartID";
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));
                                Query = "DELETE FROM SparePart WHERE SparePartID = @SparePartID";
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));
                            }
                            else //the other spares can stay, just remove the part from the spir
                            {
                                // Without removeCompletely, only spir-bound supplier rows go. The
                                // SparePart row and the rows with SupplSpirID 0 remain.
                                Query = "DELETE FROM SpareSuppl WHERE SparePartID = @SparePartID" +
                                        " AND SupplSpirID <> 0"; //OEM-spareparts are linked with SupplSpirID = 0, so don't remove those
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));
                            }
                            // Commit the transaction
                            transaction.Commit();
                            // The flag is set only after the commit succeeds. If any delete fails,
                            // the method throws before this point.
                            partWasCompletelyRemoved = true;
                        }
                        catch
                        {
                            transaction.Rollback();
                            throw;
                        }
                        finally
                        {
                           database.ReturnTransaction(transaction);
                        }
                    }
                }
                else
                {
                  using(System.Transactions.CommittableTransaction transaction = new System.Transactions.CommittableTransaction())
                  {
                      try
                      {
                            // The connection is enlisted before the first delete, so all deletes
                            // below commit or roll back together.
                            database.EnlistTransaction(transaction);
                            Query = "DELETE FROM SpareSpirEquip WHERE SparePartID = @SparePartID";
                            database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));
                            Query = "DELETE FROM SpirSpare WHERE SparePartID = @SparePartID";
                            database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));

                            if (removeCompletely) //remove the suppliers as well. Is only true when programatorily handling the same part in multiple spirs 
                            {
                                Query = "DELETE FROM SpareSuppl WHERE SparePartID = @SparePartID";
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));
                                Query = "DELETE FROM SparePart WHERE SparePartID = @SparePartID";
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));
                            }
                            else //the other spares can stay, just remove the part from the spir
                            {
                                Query = "DELETE FROM SpareSuppl WHERE SparePartID = @SparePartID" +
                                        " AND SupplSpirID <> 0"; //OEM-spareparts are linked with SupplSpirID = 0, so don't remove those
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));
                            }
                            // Commit the transaction
                            transaction.Commit();
                            partWasCompletelyRemoved = true;
                  }
                     catch
                      {
                        transaction.Rollback();
                        throw;
                      }
                 }
               }
            }
            else //spare is other spirIDs, or ... combinations
            {
                // The part has other combinations, so this counts its links to other equipment
                // within the same spir.
                Query = "SELECT COUNT(*) " +
                        "FROM SPIREQUIP INNER JOIN SPARESPIREQUIP " +
                        "ON SPIREQUIP.SPIREQUIPID = SPARESPIREQUIP.SPIREQUIPID " +
                        "WHERE SPIREQUIP.SPIRID = @SPIRID " +
                        "AND SPIREQUIP.SPIREQUIPID <> @SPIREQUIPID " + //another equipment, but the same spir
                        "AND SPARESPIREQUIP.SPAREPARTID = @SPAREPARTID";
                int NumberOfPartsInSpirEquipCombination = (int)database.ExecuteScalar(database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SPIRID", spirID), database.CreateParameter("@SPIREQUIPID", equipmentID), database.CreateParameter("@SPAREPARTID", sparepart.SpareParts.SparepartID) }));

                // A count of zero means this equipment holds the part's last link in this spir. In
                // that case the SpirSpare row and the supplier row are removed too, below.
                if (NumberOfPartsInSpirEquipCombination == 0)
                {
                    //when there is only one, detach the spirequip and spircombination with this part
                    //but when the spir is submitted there is nothing to detach, so remove the suppl. as well

                    if (sparepart.SpareSupplier == null || sparepart.SpareSupplier.SpareSupplID == 0) //get some more info about the SP. This info is required when programatically changing spir (i.e. TransferSparesInSpir is called )
                    {
                        // The delete below needs the supplier id. If it is missing, the full
                        // record is reloaded with GetFullSP, which runs its own reader before the
                        // transaction starts.
                        sparepart = GetFullSP(spirID, equipmentID, sparepart.SpareParts.SparepartID);
                    }
                }

                if(Settings.Default.provstr == "System.Data.OleDb")
                {
                    using (DbTransaction transaction = database.BeginTransaction())
                    {
                        try
                        {
                            if (NumberOfPartsInSpirEquipCombination == 0)
                            {
                                //when program is changing spirs in code screen, then delete the combination spircombination
                                Query = "DELETE FROM SpirSpare WHERE SpirID = @SpirID AND SparePartID = @SparePartID";
                                // Removes the part's SpirSpare row for this spir only, and then
                                // the single supplier row identified by SpareSupplID.
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SpirID", spirID), database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));

                                Query = "DELETE FROM SpareSuppl WHERE SpareSupplID = @SpareSupplID";
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SpareSupplID", sparepart.SpareSupplier.SpareSupplID) }));
                            }

                            //delete relation spiequip with spirequip
                            Query = "DELETE FROM SpareSpirEquip WHERE SpirEquipID = @SpirEquipID AND SparePartID = @SparePartID";
                            // In both cases the link between the part and this equipment is
                            // removed. The part and its other links stay.
                            database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SpirEquipID", equipmentID), database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));

                            // Commit the transaction
                            transaction.Commit();
                            // Set to true even though the part itself was not deleted in this
                            // branch.
                            partWasCompletelyRemoved = true;
                        }
                        catch
                        {
                          transaction.Rollback();
                          throw;
                        }
                        finally
                        {
                           database.ReturnTransaction(transaction);
                        }
                    }
                }
                else
                {
                     using(System.Transactions.CommittableTransaction transaction = new System.Transactions.CommittableTransaction())
                  {
                      try
                      {
                           // The same steps as the OleDb branch above, run inside an enlisted
                           // CommittableTransaction.
                           database.EnlistTransaction(transaction);
                           if (NumberOfPartsInSpirEquipCombination == 0)
                            {
                                //when program is changing spirs in code screen, then delete the combination spircombination
                                Query = "DELETE FROM SpirSpare WHERE SpirID = @SpirID AND SparePartID = @SparePartID";
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SpirID", spirID), database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));

                                Query = "DELETE FROM SpareSuppl WHERE SpareSupplID = @SpareSupplID";
                                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SpareSupplID", sparepart.SpareSupplier.SpareSupplID) }));
                            }
                            //delete relation spiequip with spirequip
                            Query = "DELETE FROM SpareSpirEquip WHERE SpirEquipID = @SpirEquipID AND SparePartID = @SparePartID";
                            database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SpirEquipID", equipmentID), database.CreateParameter("@SparePartID", sparepart.SpareParts.SparepartID) }));

                            // Commit the transaction
                            transaction.Commit();
                            partWasCompletelyRemoved = true;
                        }
                        catch
                        {
                          transaction.Rollback();
                          throw;
                        }
                    }
                }
            }

            // Returns false only if the whole method completes without reaching any of the commits
            // above.
            return partWasCompletelyRemoved;
        }

        /// <summary>
        /// deletes the sparepart and spareSupplier.
        /// </summary>
        /// <param name="sparepartID">ID of the spare to remove</param>
        /// <param name="spareSupplierID">ID of the supplier to remove</param>
        /// <returns>true when suppl and spare are removed</returns>
        public bool DeleteSparepart(int sparepartID, int spareSupplierID)
        {
            // Deletes the part and everything linked to it, but only when it has exactly one
            // supplier row.
            String Query = String.Empty;
            bool partWasCompletelyRemoved = false;

            Query = "SELECT COUNT (*) FROM SPARESUPPL WHERE SPAREPARTID = @SPAREPARTID";
            // Counts all supplier rows of the part, across every spir. A count of 1 leads to full
            // removal. A count of 0 or of two or more deletes nothing and returns false.
            int noOfSuppliers = (int)database.ExecuteScalar(database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SPAREPARTID", sparepartID) }));

            //always delete the sparepart when a sparesuppl is removed.
            if (noOfSuppliers == 1)
            {
                if(Settings.Default.provstr == "System.Data.OleDb")
                {
                    using (DbTransaction transaction = database.BeginTransaction())
                    {
                       try
                       {
                          // As in the other overload, equipment links and SpirSpare rows are
                          // deleted first, then the supplier row, then the part.
                          Query = "DELETE FROM SpareSpirEquip WHERE SparePartID = @SparePartID";
                           database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepartID) }));

                           Query = "DELETE FROM SpirSpare WHERE SparePartID = @SparePartID";
                           database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepartID) }));

                          Query = "DELETE FROM SpareSuppl WHERE SparePartID = @SparePartID";
                          database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepartID) }));

                          Query = "DELETE FROM SparePart WHERE SparePartID = @SparePartID";
                          database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepartID) }));

                          // Commit the transaction
                         transaction.Commit();
                         partWasCompletelyRemoved = true;
                        }
                          catch
                        {
                          transaction.Rollback();
                         throw;
                        }
                        finally
                        {
                           database.ReturnTransaction(transaction);
                        }
                    }
                }
                else
                {
                    // Here the transaction is disposed explicitly in finally rather than by a
                    // using block; the effect is the same.
                    var transaction = new System.Transactions.CommittableTransaction();
                   try
                  {
                      database.EnlistTransaction(transaction);

                      Query = "DELETE FROM SpareSpirEquip WHERE SparePartID = @SparePartID";
                       database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepartID) }));

                       Query = "DELETE FROM SpirSpare WHERE SparePartID = @SparePartID";
                       database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepartID) }));

                      Query = "DELETE FROM SpareSuppl WHERE SparePartID = @SparePartID";
                      database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepartID) }));

                      Query = "DELETE FROM SparePart WHERE SparePartID = @SparePartID";
                      database.ExecuteNonQuery(transaction, database.CreateSqlCommand(Query, new[] { database.CreateParameter("@SparePartID", sparepartID) }));

                      // Commit the transaction
                     transaction.Commit();
                    // The flag is set only after a successful commit.
                    partWasCompletelyRemoved = true;
                   
                  }
                  catch
                    {
                      transaction.Rollback();
                      throw;
                    }
                    finally
                    {
                      transaction.Dispose();
                    }
                }
            }

            // The result is true only if the single-supplier branch committed.
            return partWasCompletelyRemoved;
        }

        #endregion

        #region "Merged prop.....important for supplier/client"
        /// <summary>
        /// Determines if the given list of SP's contains SP's that are 'merged', this method
        /// then enriches the given SP-list with his information.
        /// </summary>
        /// <param name="list">The list of SP's that should be enriched with the so called 
        /// 'merge' information</param>
        public static void EnrichSPListWithMergedStatus(List<SP> list)
        {
            #region Check if the list exists. If Not, Exit procedure
            // A null list is ignored. The method is static and works on the shared database, so no
            // SPData instance is needed.
            if(list == null)
            {
                return;
            }
            #endregion

            // Collects the part ids of the list in order, keeping duplicates.
            long[] partIdsToSearchFor = BuildSparePartIDList(list);

            if(partIdsToSearchFor.Length == 0)
            {
                // An empty list returns before any query is built, so the IN clause below never
                // has an empty list of values.
                return; // nothing to do (the list is empty).
            }            

            // build a query to retrieve 'merged' status of the given parts
            List<string> idAsStrings = new List<string>();
            foreach(long idPart in partIdsToSearchFor)
            {
                idAsStrings.Add(Convert.ToString(idPart));
            }

            // The ids are joined into number literals. For example, ids 4 and 9 give "4, 9" and
            // the condition WHERE SparePartID IN (4, 9). No parameters are used for this query.
            string combinedIds = string.Join(", ",idAsStrings.ToArray());

            #region Build query to retrieve merged infomation
            StringBuilder query = new StringBuilder();
            query.Append("SELECT SparePartID, Merged");
            query.Append(" FROM SparePart");
            query.AppendFormat(" WHERE SparePartID IN ({0})",combinedIds);
            #endregion Query
            // GetInstance is called every time, because this static method cannot rely on an
            // instance having checked the field first.
            Database.GetInstance(ref database);

            var dbCommand = database.CreateSqlCommand(query.ToString());
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // If none of the ids exist in SparePart, an InvalidOperationException is thrown,
                // although the list itself was not empty.
                if(!reader.Read())
                {
                    throw new InvalidOperationException("No spare parts could be found with the ID's from the provided list.");
                }
                //Read sparepartoverview columns
                do
                {
                    // For each returned row, the first SP in the list with that id is updated.
                    // When the list holds the same id twice, only the first entry receives the
                    // Merged value, and parts missing from the table keep their current value.
                    SP foundInList = FindSPInList(list, reader.GetInt32(0));
                    // A null Merged column counts as false.
                    foundInList.SpareParts.Merged = reader.IsDBNull(1) ? false : reader.GetBoolean(1);
                    
                }
                while (reader.Read());
            }
        }
        /// <summary>
        /// Affects only this instance, and only GetUniqueSparesPartIdsInSpir and GetParentID read
        /// it. All other methods still use the static database.
        /// </summary>
        public void SetDatabaseForTesting(IDatabase testdatabase)
        {
            testDatabase = testdatabase;
        }

        /// <summary>
        /// Returns an empty array for a null or empty list. Otherwise it returns one id per SP, in
        /// list order, duplicates included.
        /// </summary>
        private static long[] BuildSparePartIDList(List<SP> list)
        {
            List<long> spareIds = new List<long>();
            if(list == null || list.Count == 0)
            {
                return spareIds.ToArray();
            }
            foreach(SP part in list)
            {
                // The part id of each SP is widened to long when added.
                spareIds.Add(part.SpareParts.SparepartID);
            }
            return spareIds.ToArray();
        }
        /// <summary>
        /// finds a sparepart in the list by sparepartid
        /// </summary>
        /// <param name="list">list of parts</param>
        /// <param name="idOfSPtoFind">id of the part to find</param>
        /// <returns>a sp if found in the list</returns>
        private static SP FindSPInList(List<SP> list, long idOfSPtoFind)
        {
            // A linear search that returns the first SP with the id, or null if there is none.
            // Enriching a list of n parts therefore makes up to n times n comparisons.
            if(list == null || list.Count == 0)
            {
                return null;
            }
            foreach (SP part in list)
            {
                if(part.SpareParts.SparepartID == idOfSPtoFind)
                {
                    return part;
                }
            }
            return null;
        }
        #endregion
    }
}
