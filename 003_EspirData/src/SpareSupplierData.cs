using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Espir_Properties;

namespace Espir_Data
{
    /// <summary>
    /// Data access layer for SpareSupplier objects (table SpareSuppl). A row with SupplSPIRID 0 is
    /// the general supplier row of a spare part; the other rows belong to one SPIR each.
    /// </summary>
    public class SpareSupplierData
    {
        private static Database database;
        private static UniqueID uniqueID;
        private static BaseTables baseTables;
        private static SpirData spirData;

        /// <summary>
        /// The columns FillDataRecord reads, by ordinal; adding or moving one means updating both.
        /// </summary>
        private const string SelectSql = "SELECT SpareSupplID, SparePartID, SupplSPIRID, CompanyID, SupplOrderNumb, SupplOrderNumbClean, SupplSpareID, SupplPrice, Currency, SupplDate, SupplDelivTime, LeadTime, LeadTimeType, CheckField, EPCArtNo FROM SpareSuppl";

        /// <summary>
        /// The supplier columns every save writes; the keys SparePartID, SupplSPIRID and
        /// SpareSupplID come after them.
        /// </summary>
        private static readonly string[] DetailColumns = { "SupplPrice", "SupplOrderNumb", "SupplOrderNumbClean", "SupplSpareID", "SupplDelivTime", "LeadTime", "LeadTimeType", "Currency", "SupplDate", "CompanyID", "CheckField", "EPCArtNo" };

        private static readonly string[] PriceColumns = { "SupplPrice", "Currency", "SupplDate", "SupplDelivTime", "LeadTime", "LeadTimeType" };

        private static readonly string[] SupplierColumns = { "SupplOrderNumb", "SupplOrderNumbClean", "SupplSpareID", "CompanyID", "EPCArtNo" };

        /// <summary>
        /// The joins from a spare part over its SPIR rows to the project, as SparePartData uses
        /// them for the uniqueness checks.
        /// </summary>
        private const string SpirSpareJoin = "FROM (SparePart INNER JOIN ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) " +
                                             "ON SparePart.SparePartID = SpirSpare.SparePartID) INNER JOIN SpareSuppl ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpareSuppl.SparePartID) ";

        static SpareSupplierData()
        {
            Database.GetInstance(ref database);
            uniqueID = new UniqueID();
            baseTables = new BaseTables();
            spirData = new SpirData();
        }

        #region Load

        /// <summary>
        /// Gets every supplier row of a spare part.
        /// </summary>
        public SpareSupplierList GetFullSpareSuppl(int SparePartID)
        {
            return GetList(SelectSql + " WHERE SparePartID = @SparePartID", database.CreateParameter("@SparePartID", SparePartID));
        }

        /// <summary>
        /// Gets the supplier row of a spare part in a SPIR (SpirID 0: the general row). When there
        /// is none, an empty SpareSupplier that is not full is returned.
        /// </summary>
        public SpareSupplier GetFullSpareSuppl(int SparePartID, int SpirID)
        {
            return GetOne(SelectSql + " WHERE SparePartID = @SparePartID AND SupplSPIRID = @SupplSPIRID",
                database.CreateParameter("@SparePartID", SparePartID), database.CreateParameter("@SupplSPIRID", SpirID));
        }

        /// <summary>
        /// Gets the supplier row with the given id. When there is none, an empty SpareSupplier
        /// that is not full is returned.
        /// </summary>
        public SpareSupplier getFullSpareSuppl(double SpareSupplID)
        {
            return GetOne(SelectSql + " WHERE SpareSupplID = @SpareSupplID", database.CreateParameter("@SpareSupplID", SpareSupplID));
        }

        /// <summary>
        /// Gets the supplier rows of a SPIR.
        /// </summary>
        public SpareSupplierList GetSpareSupplList(int SpirID)
        {
            return GetList(SelectSql + " WHERE SupplSPIRID = @SupplSPIRID", database.CreateParameter("@SupplSPIRID", SpirID));
        }

        /// <summary>
        /// Gets the supplier rows of a spare part in a SPIR.
        /// </summary>
        public SpareSupplierList GetSpareSupplList(int SpirID, int SparePartID)
        {
            return GetList(SelectSql + " WHERE SupplSPIRID = @SupplSPIRID AND SparePartID = @SparePartID",
                database.CreateParameter("@SupplSPIRID", SpirID), database.CreateParameter("@SparePartID", SparePartID));
        }

        /// <summary>
        /// Gets the supplier and manufacturer numbers of the spare parts in the given SPIRs (those
        /// an import replaces). With no SPIRs there is nothing to load and null is returned.
        /// </summary>
        public DataTable GetSpareSupplPartTable(List<int> spirIds)
        {
            if (spirIds.Count == 0)
            {
                return null;
            }

            List<DbParameter> prm = new List<DbParameter>();
            List<string> names = new List<string>();
            foreach (int spirId in spirIds)
            {
                names.Add("@SpirID" + names.Count);
                prm.Add(database.CreateParameter(names[names.Count - 1], spirId));
            }

            string sql = "SELECT SparePart.SparePartID, SpareSuppl.SupplOrderNumb, SpareSuppl.SupplOrderNumbClean, SpareSuppl.CompanyID, " +
                         "SparePart.Manufact, SparePart.ManufactOrderNo, SparePart.ManufactClean, SparePart.ManufactOrderNoClean " +
                         "FROM (SparePart INNER JOIN SpirSpare ON SparePart.SparePartID = SpirSpare.SparePartID) " +
                         "INNER JOIN SpareSuppl ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID " +
                         "WHERE SpirSpare.SpirID IN (" + string.Join(", ", names.ToArray()) + ")";
            return database.ExecuteDataSet(database.CreateSqlCommand(sql, prm)).Tables[0];
        }

        /// <summary>
        /// Finds a spare part of the SPIR with the same supplier order number and, when given, the
        /// same original manufacturer and part number. Returns its SparePartID, or -1.
        /// </summary>
        public int GetSpareSupplierSparePartID(int spirID, int CompanyID, string supplierOrderNumber, string orgManufact, string orgManufactPartNumber, int excludeSparePartID)
        {
            string sql = "SELECT SparePart.SparePartID FROM SparePart INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID " +
                         "WHERE SpareSuppl.SupplSPIRID = @SupplSPIRID AND SpareSuppl.CompanyID = @CompanyID AND SpareSuppl.SupplOrderNumb = @SupplOrderNumb " +
                         "AND SparePart.SparePartID <> @ExcludeSparePartID";
            List<DbParameter> prm = new List<DbParameter>
            {
                database.CreateParameter("@SupplSPIRID", spirID),
                database.CreateParameter("@CompanyID", CompanyID),
                database.CreateParameter("@SupplOrderNumb", supplierOrderNumber),
                database.CreateParameter("@ExcludeSparePartID", excludeSparePartID)
            };
            if (orgManufact != null)
            {
                sql += " AND SparePart.Manufact = @Manufact";
                prm.Add(database.CreateParameter("@Manufact", orgManufact));
            }
            if (orgManufactPartNumber != null)
            {
                sql += " AND SparePart.ManufactOrderNo = @ManufactOrderNo";
                prm.Add(database.CreateParameter("@ManufactOrderNo", orgManufactPartNumber));
            }
            return GetSparePartID(sql, prm.ToArray());
        }

        /// <summary>
        /// Finds a spare part by its cleaned supplier order number and company. Returns its
        /// SparePartID, or -1.
        /// </summary>
        public int GetSpareSupplierSparePartID(string supplOrderNumbClean, int CompanyID)
        {
            return GetSparePartID("SELECT SparePartID FROM SpareSuppl WHERE SupplOrderNumbClean = @SupplOrderNumbClean AND CompanyID = @CompanyID",
                database.CreateParameter("@SupplOrderNumbClean", supplOrderNumbClean), database.CreateParameter("@CompanyID", CompanyID));
        }

        private static int GetSparePartID(string sql, params DbParameter[] prm)
        {
            object sparePartID = database.ExecuteScalar(database.CreateSqlCommand(sql, prm));
            return (sparePartID == null || sparePartID == DBNull.Value) ? -1 : Convert.ToInt32(sparePartID);
        }

        private static SpareSupplierList GetList(string sql, params DbParameter[] prm)
        {
            SpareSupplierList list = new SpareSupplierList();
            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, prm)))
            {
                while (reader.Read()) { list.Add(FillDataRecord(reader)); }
                database.CloseAndDispose(reader);
            }
            return list;
        }

        private static SpareSupplier GetOne(string sql, params DbParameter[] prm)
        {
            SpareSupplier spareSupplier = new SpareSupplier();
            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, prm)))
            {
                if (reader.Read()) { spareSupplier = FillDataRecord(reader); }
                database.CloseAndDispose(reader);
            }
            return spareSupplier;
        }

        private static SpareSupplier FillDataRecord(IDataRecord myDataRecord)
        {
            SpareSupplier spareSupplier = new SpareSupplier();
            if (!myDataRecord.IsDBNull(0)) { spareSupplier.SpareSupplID = myDataRecord.GetDouble(0); }
            if (!myDataRecord.IsDBNull(1)) { spareSupplier.SparePartID = myDataRecord.GetInt32(1); }
            if (!myDataRecord.IsDBNull(2)) { spareSupplier.SupplSPIRID = myDataRecord.GetDouble(2); }
            if (!myDataRecord.IsDBNull(3)) { spareSupplier.CompanyID = myDataRecord.GetInt32(3); }
            if (!myDataRecord.IsDBNull(4)) { spareSupplier.SupplOrderNumb = myDataRecord.GetString(4); }
            if (!myDataRecord.IsDBNull(5)) { spareSupplier.SupplOrderNumbClean = myDataRecord.GetString(5); }
            if (!myDataRecord.IsDBNull(6)) { spareSupplier.SupplSpareID = myDataRecord.GetString(6); }
            if (!myDataRecord.IsDBNull(7)) { spareSupplier.SupplPrice = myDataRecord.GetDouble(7); }
            if (!myDataRecord.IsDBNull(8)) { spareSupplier.Currency = myDataRecord.GetString(8); }
            if (!myDataRecord.IsDBNull(9)) { spareSupplier.SupplDate = myDataRecord.GetDateTime(9); }
            if (!myDataRecord.IsDBNull(10)) { spareSupplier.SupplDelivTime = myDataRecord.GetString(10); }
            if (!myDataRecord.IsDBNull(11)) { spareSupplier.LeadTime = myDataRecord.GetInt32(11); }
            if (!myDataRecord.IsDBNull(12)) { spareSupplier.LeadTimeType = myDataRecord.GetString(12); }
            if (!myDataRecord.IsDBNull(13)) { spareSupplier.CheckField = myDataRecord.GetBoolean(13); }
            if (!myDataRecord.IsDBNull(14)) { spareSupplier.EPCArtNo = myDataRecord.GetString(14); }
            spareSupplier.IsFull = true;
            return spareSupplier;
        }

        #endregion

        #region Save

        /// <summary>
        /// Builds the SpareSuppl INSERT or UPDATE. A new supplier row always gets a new id from
        /// Rec_Config_ID, which is set on the object. An existing row is updated by its id, or,
        /// with isSpareSupplierForAllSparePartIDs, the supplier columns of every row of the spare
        /// part are updated (the keys are then left alone).
        /// </summary>
        public void BuildQuery(SpareSupplier supplier, out string sql, out DbParameter[] prm, bool isSpareSupplierForAllSparePartIDs)
        {
            List<string> columns = new List<string>(DetailColumns);
            if (supplier.IsNew)
            {
                supplier.SpareSupplID = uniqueID.GetSupplierID(supplier);
                columns.AddRange(new[] { "SparePartID", "SupplSPIRID", "SpareSupplID" });
                sql = "INSERT INTO SpareSuppl (" + string.Join(", ", columns.ToArray()) + ") VALUES (@" + string.Join(", @", columns.ToArray()) + ")";
            }
            else if (isSpareSupplierForAllSparePartIDs)
            {
                sql = BuildUpdate(columns, "SparePartID");
                columns.Add("SparePartID");
            }
            else
            {
                columns.AddRange(new[] { "SparePartID", "SupplSPIRID" });
                sql = BuildUpdate(columns, "SpareSupplID");
                columns.Add("SpareSupplID");
            }
            prm = CreateParameters(supplier, columns);
        }

        /// <summary>
        /// Saves the supplier row (see BuildQuery) and returns the supplier with its id.
        /// </summary>
        public SpareSupplier SaveSpareSupplier(SpareSupplier mySpareSupplier, bool IsForAllSparePartIDs)
        {
            string sql;
            DbParameter[] prm;
            BuildQuery(mySpareSupplier, out sql, out prm, IsForAllSparePartIDs);
            database.ExecuteNonQuery(database.CreateSqlCommand(sql, prm));
            return mySpareSupplier;
        }

        /// <summary>
        /// Writes the imported supplier columns onto the existing row with the supplier's id.
        /// Returns whether a row was updated.
        /// </summary>
        public bool UpdateSpareSupplierImport(SpareSupplier mySpareSupplier)
        {
            return Update(mySpareSupplier, DetailColumns) > 0;
        }

        /// <summary>
        /// Updates the order number, company and article numbers of the supplier row.
        /// </summary>
        public void UpdateSupplierInfo(SpareSupplier mySpareSupplier)
        {
            Update(mySpareSupplier, SupplierColumns);
        }

        /// <summary>
        /// Updates the price, currency, date and delivery terms of the supplier row.
        /// </summary>
        public void UpdateSupplierPriceInfo(SpareSupplier mySpareSupplier)
        {
            Update(mySpareSupplier, PriceColumns);
        }

        private static int Update(SpareSupplier supplier, string[] setColumns)
        {
            List<string> columns = new List<string>(setColumns);
            string sql = BuildUpdate(columns, "SpareSupplID");
            columns.Add("SpareSupplID");
            return database.ExecuteNonQuery(database.CreateSqlCommand(sql, CreateParameters(supplier, columns)));
        }

        private static string BuildUpdate(List<string> setColumns, string keyColumn)
        {
            return "UPDATE SpareSuppl SET " + string.Join(", ", setColumns.ConvertAll(c => c + " = @" + c).ToArray()) + " WHERE " + keyColumn + " = @" + keyColumn;
        }

        /// <summary>
        /// The parameters in the order of the columns, which is their order in the SQL.
        /// </summary>
        private static DbParameter[] CreateParameters(SpareSupplier supplier, List<string> columns)
        {
            return columns.ConvertAll(column => column == "SupplDate"
                ? database.GetSafeDateTimeNowParameter("@SupplDate", supplier.SupplDate)
                : database.CreateParameter("@" + column, GetValue(supplier, column))).ToArray();
        }

        private static object GetValue(SpareSupplier supplier, string column)
        {
            switch (column)
            {
                case "SupplPrice": return supplier.SupplPrice;
                case "SupplOrderNumb": return supplier.SupplOrderNumb;
                case "SupplOrderNumbClean": return supplier.SupplOrderNumbClean;
                case "SupplSpareID": return supplier.SupplSpareID;
                case "SupplDelivTime": return supplier.SupplDelivTime;
                case "LeadTime": return supplier.LeadTime;
                case "LeadTimeType": return supplier.LeadTimeType;
                case "Currency": return supplier.Currency;
                case "CompanyID": return supplier.CompanyID;
                case "CheckField": return supplier.CheckField;
                case "EPCArtNo": return supplier.EPCArtNo;
                case "SparePartID": return supplier.SparePartID;
                case "SupplSPIRID": return supplier.SupplSPIRID;
                default: return supplier.SpareSupplID;
            }
        }

        #endregion

        #region Company

        /// <summary>
        /// Moves every supplier row from one company to another.
        /// </summary>
        public void UpdateCompanyID(int NewCompanyID, int OldCompanyID)
        {
            string sql = "UPDATE SpareSuppl SET CompanyID = @NEWCOMPANYID WHERE CompanyID = @OLDCOMPANYID";
            database.ExecuteNonQuery(database.CreateSqlCommand(sql, database.CreateParameter("@NEWCOMPANYID", NewCompanyID), database.CreateParameter("@OLDCOMPANYID", OldCompanyID)));
        }

        /// <summary>
        /// Sets the company of every supplier row of a spare part.
        /// </summary>
        public void UpdateCompanyIDforSparePartIDs(int CompanyID, int SparePartID)
        {
            string sql = "UPDATE SpareSuppl SET CompanyID = @CompanyID WHERE SparePartID = @SparePartID";
            database.ExecuteNonQuery(database.CreateSqlCommand(sql, database.CreateParameter("@CompanyID", CompanyID), database.CreateParameter("@SparePartID", SparePartID)));
        }

        #endregion

        #region Counts and uniqueness

        /// <summary>
        /// Counts the supplier rows of the spare part that belong to the SPIR.
        /// </summary>
        public int CountOfSparesConnectedToTargetSpir(int SparePartID, int SpirID)
        {
            return Count("SELECT COUNT(*) FROM SpareSuppl WHERE SparePartID = @SparePartID AND SupplSPIRID = @SupplSPIRID",
                database.CreateParameter("@SparePartID", SparePartID), database.CreateParameter("@SupplSPIRID", SpirID));
        }

        /// <summary>
        /// Counts all supplier rows of the spare part: its general row plus one per SPIR.
        /// </summary>
        public int CountOfSparesWithThisID(int SparePartID)
        {
            return Count("SELECT COUNT(*) FROM SpareSuppl WHERE SparePartID = @SparePartID", database.CreateParameter("@SparePartID", SparePartID));
        }

        /// <summary>
        /// True when no other spare part uses the supplier order number of the company: in the
        /// Advisor build within the region and for other article numbers, otherwise anywhere.
        /// </summary>
        public bool CheckOrderNumberUniqueness(string SupplierOrderNumber, int CompanyID, string advartno, int RegionCode)
        {
            if (CurrentBuild.IsAdvisorBuild)
            {
                return Count("SELECT COUNT(*) " + SpirSpareJoin +
                             "WHERE SpareSuppl.SupplOrderNumb = @SupplOrderNumb AND SpareSuppl.CompanyID = @CompanyID AND NOT (SparePart.AdvArtNo = @AdvArtNo) AND Project.RegionCode = @RegionCode",
                    database.CreateParameter("@SupplOrderNumb", SupplierOrderNumber), database.CreateParameter("@CompanyID", CompanyID),
                    database.CreateParameter("@AdvArtNo", advartno), database.CreateParameter("@RegionCode", RegionCode)) == 0;
            }
            return Count("SELECT COUNT(*) FROM SpareSuppl WHERE SupplOrderNumb = @SupplOrderNumb AND CompanyID = @CompanyID",
                database.CreateParameter("@SupplOrderNumb", SupplierOrderNumber), database.CreateParameter("@CompanyID", CompanyID)) == 0;
        }

        /// <summary>
        /// True when the supplier order number of the company may be used for this spare part. In
        /// the Advisor build a SPIR-bound use in the region counts against it only when its owner's
        /// role ranks above the current one, or equal and it prevails by merge state or progress
        /// (the rules of SparePartData.CheckManufacturerOrderNumberUniqueness).
        /// </summary>
        public bool CheckOrderNumberUniqueness(string SupplierOrderNumber, int CompanyID, int SparePartID, int SpirID, string advartno, bool mergedOnly, long usercode, int RegionCode)
        {
            if (!CurrentBuild.IsAdvisorBuild)
            {
                return Count("SELECT COUNT(*) FROM SpareSuppl WHERE SupplOrderNumb = @SupplOrderNumb AND CompanyID = @CompanyID AND NOT SparePartID = @SparePartID",
                    database.CreateParameter("@SupplOrderNumb", SupplierOrderNumber), database.CreateParameter("@CompanyID", CompanyID),
                    database.CreateParameter("@SparePartID", SparePartID)) == 0;
            }

            int RoleID = 0;
            if (usercode != 0)
            {
                RoleID = baseTables.GetUserCodeRoleID(usercode);
            }
            else if (SpirID != 0)
            {
                RoleID = spirData.GetRoleCode(SpirID);
            }

            string sql = "SELECT SpareSuppl.SupplSPIRID, SparePart.Merged, Spir.UserCode " + SpirSpareJoin +
                         "WHERE SpareSuppl.SupplOrderNumb = @SupplOrderNumb AND SpareSuppl.CompanyID = @CompanyID " +
                         "AND NOT (SparePart.SparePartID = @SparePartID OR SparePart.AdvArtNo = @AdvArtNo) AND Project.RegionCode = @RegionCode";
            DbParameter[] prm =
            {
                database.CreateParameter("@SupplOrderNumb", SupplierOrderNumber),
                database.CreateParameter("@CompanyID", CompanyID),
                database.CreateParameter("@SparePartID", SparePartID),
                database.CreateParameter("@AdvArtNo", advartno),
                database.CreateParameter("@RegionCode", RegionCode)
            };

            bool blnResult = true;
            using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql, prm)))
            {
                while (blnResult && dr.Read())
                {
                    int SupplSPIRID = Convert.ToInt32(dr[0]);
                    bool Merged = Convert.ToBoolean(dr[1]);
                    if (SpirID == 0)
                    {
                        blnResult = false;
                    }
                    else if (SupplSPIRID != 0)
                    {
                        int iResult = baseTables.GetUserCodeRoleID(Convert.ToInt32(dr[2]));
                        if (iResult > RoleID || (iResult == RoleID && Merged && !mergedOnly))
                        {
                            blnResult = false;
                        }
                        else if (iResult == RoleID && Merged == mergedOnly && spirData.GetLastProgressOfSPIR(SpirID) >= spirData.GetLastProgressOfSPIR(SupplSPIRID))
                        {
                            blnResult = false;
                        }
                    }
                }
                database.CloseAndDispose(dr);
            }
            return blnResult;
        }

        /// <summary>
        /// True when no supplier row uses the order number (supplier build: the supplier is the
        /// only company).
        /// </summary>
        public bool CheckSupplierOrderNumberUniquenessSupplier(string SupplierOrderNumber)
        {
            return Count("SELECT COUNT(*) FROM SpareSuppl WHERE SupplOrderNumb = @SupplOrderNumb", database.CreateParameter("@SupplOrderNumb", SupplierOrderNumber)) == 0;
        }

        /// <summary>
        /// True when no other spare part of the SPIR uses the order number.
        /// </summary>
        public bool CheckSupplierOrderNumberUniquenessSupplier(string SupplierOrderNumber, int SparePartID, double SpirID)
        {
            return Count("SELECT COUNT(*) FROM SpareSuppl WHERE SupplOrderNumb = @SupplOrderNumb AND SupplSPIRID = @SupplSPIRID AND NOT SparePartID = @SparePartID",
                database.CreateParameter("@SupplOrderNumb", SupplierOrderNumber), database.CreateParameter("@SupplSPIRID", SpirID),
                database.CreateParameter("@SparePartID", SparePartID)) == 0;
        }

        private static int Count(string sql, params DbParameter[] prm)
        {
            return Convert.ToInt32(database.ExecuteScalar(database.CreateSqlCommand(sql, prm)));
        }

        #endregion
    }
}
