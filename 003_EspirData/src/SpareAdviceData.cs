/*
 * Reads and writes SPIRSPARE rows as SpareAdvice objects through one static Database shared by
 * every instance. The three readers run parameterized SELECTs of the same 23 columns in the same
 * order, and each row goes through FillDataRecord, which maps columns by position. Saving goes
 * through SaveSpareAdvice, which saves the SAP MM description segments first. It then lets
 * BuildQuery choose INSERT or UPDATE from IsNew and add the optional segment and bulk-description
 * columns. Two scalar helpers look up a row by SpirID and item number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Espir_Properties;
using Espir_Properties.SAPMMDescriptions;

namespace Espir_Data
{
    /// <summary>
    /// Data access layer voor SpareAdvice objecten.
    /// </summary>
    public class SpareAdviceData
    {
        /// <summary>
        /// Shared by every instance and method; filled by the static constructor, and
        /// GetFullSpareAdvice fills it again if it is still null.
        /// </summary>
        private static Database database;

        /// <summary>
        /// Runs once before the class is first used, so instance methods find the shared field
        /// already passed to Database.GetInstance.
        /// </summary>
        static SpareAdviceData()
        {
            // Neem de instantie van de database over!
            Database.GetInstance(ref database);
        }

        /// <summary>
        /// Haalt alle 'flat' gegevens voor adviesregels.
        /// </summary>
        /// <param name="SparePartID">Het te lezen SparePartID.</param>
        /// <returns>SpareAdviceList</returns>
        public virtual SpareAdviceList GetFullSpareAdviceList(int SparePartID)
        {
            // Every row for the part is added, across all SPIRs; an unmatched id gives an empty
            // list, not null.
            SpareAdviceList saList = new SpareAdviceList();
            // Column order here must match the positional indexes 0 to 22 in FillDataRecord;
            // inserting or moving a column shifts every later index.
            string sql = "SELECT SupplCom, SupplInit, SupplNorm, AdvCom, AdvInit, AdvNorm, OrderQnty, Status, SparePartID, SpirID, SupplierID, TotalUnits, CheckField, SPIRItemNo, Ordered, Dubbele, sparepartdescr, IsSAPChecked, SAPItems, EPCCom, EPCInit, EPCNorm, SpirSpareReviewComments FROM SPIRSPARE WHERE SPAREPARTID=@SPAREPARTID";
            DbParameter prm = database.CreateParameter("@SPAREPARTID", SparePartID);
            // The id travels as a parameter, so its value never becomes part of the SQL text.
            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, prm)))
            {
                while (reader.Read()) { saList.Add(FillDataRecord(reader)); }
                database.CloseAndDispose(reader);
            }
            return saList;
        }

        /// <summary>
        /// Haalt de complete SpareAdvice gegevens voor het record waarvan
        /// SparePartID == SparePartID en SpirID == SpirID
        /// </summary>
        /// <param name="SparePartID">Het te lezen SparePartID.</param>
        /// <returns>SpareAdvice</returns>
        public SpareAdvice GetFullSpareAdvice(int SparePartID, int SpirID)
        {
            // Fills the static field the same way the static constructor does if it is still null
            // when this method runs.
            if (database == null) { Database.GetInstance(ref database); }
            // Stays null when no row matches both ids, so callers must check for null.
            SpareAdvice spareAdvice = null;
            string sql = "SELECT SupplCom, SupplInit, SupplNorm, AdvCom, AdvInit, AdvNorm, OrderQnty, Status, SparePartID, SpirID, SupplierID, TotalUnits, CheckField, SPIRItemNo, Ordered, Dubbele, sparepartdescr, IsSAPChecked, SAPItems, EPCCOM, EPCInit, EPCNorm, SpirSpareReviewComments FROM SPIRSPARE WHERE SPAREPARTID = @SPAREPARTID AND SPIRID = @SPIRID";
            DbParameter[] prm ={database.CreateParameter("@SPAREPARTID", SparePartID), database.CreateParameter("@SPIRID", SpirID)};
            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, prm)))
            {
                // Only the first matching row is read and any further rows are ignored;
                // FillDataRecord builds its own object, which replaces the one created just before
                // it.
                if (reader.Read()) { spareAdvice = new SpareAdvice(); spareAdvice = FillDataRecord(reader); }
                database.CloseAndDispose(reader);
            }
            return spareAdvice;
        }

        /// <summary> Haalt SpareAdvice objecten op. </summary>
        /// <param name="SpirID"> Het te lezen Spir ID. </param>
        /// <param name="SparePartID"> Het te lezen Spare Part ID. </param>
        /// <returns> SpareAdvice </returns>
        public SpareAdviceList GetSpareAdviceList(int SpirID, int SparePartID)
        {
            // Although a list is returned, the if below adds at most the first matching row, so
            // the list holds zero or one item.
            SpareAdviceList spareAdviceList = new SpareAdviceList();
            string sql = "SELECT SupplCom, SupplInit, SupplNorm, AdvCom, AdvInit, AdvNorm, OrderQnty, Status, SparePartID, SpirID, SupplierID, TotalUnits, CheckField, SPIRItemNo, Ordered, Dubbele, sparepartdescr, IsSAPChecked, SAPItems, EPCCom, EPCInit, EPCNorm, SpirSpareReviewComments FROM SPIRSPARE WHERE SPAREPARTID = @SPAREPARTID AND SPIRID = @SPIRID";
            DbParameter[] prm ={database.CreateParameter("@SPAREPARTID", SparePartID), database.CreateParameter("@SPIRID", SpirID)};
            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, prm)))
            {
                if (reader.Read()) { spareAdviceList.Add(FillDataRecord(reader)); }
                database.CloseAndDispose(reader);
            }
            return spareAdviceList;
        }

        /// <summary> Gets the spare advice from a SQL reader </summary>
        private static SpareAdvice FillDataRecord(IDataRecord myDataRecord)
        {
            // Reads by column position, not by name, so it depends on the SELECT column order
            // shared by all three readers. A DBNull column leaves that property as the SpareAdvice
            // constructor set it.
            SpareAdvice spareAdvice = new SpareAdvice();
            if (!myDataRecord.IsDBNull(0)) { spareAdvice.SupplCom = myDataRecord.GetString(0); }
            if (!myDataRecord.IsDBNull(1)) { spareAdvice.SupplInit = myDataRecord.GetString(1); }
            if (!myDataRecord.IsDBNull(2)) { spareAdvice.SupplNorm = myDataRecord.GetString(2); }
            if (!myDataRecord.IsDBNull(3)) { if (myDataRecord.GetString(3) == null) { spareAdvice.AdvCom = string.Empty; } else { spareAdvice.AdvCom = myDataRecord.GetString(3); } }
            if (!myDataRecord.IsDBNull(4)) { if (myDataRecord.GetString(4) == null) { spareAdvice.AdvInit = string.Empty; } else { spareAdvice.AdvInit = myDataRecord.GetString(4); } }
            if (!myDataRecord.IsDBNull(5)) { if (myDataRecord.GetString(5) == null) { spareAdvice.AdvNorm = string.Empty; } else { spareAdvice.AdvNorm = myDataRecord.GetString(5); } }
            if (!myDataRecord.IsDBNull(6)) { spareAdvice.OrderQnty = myDataRecord.GetInt32(6); }
            if (!myDataRecord.IsDBNull(7)) { spareAdvice.Status = myDataRecord.GetBoolean(7); }
            if (!myDataRecord.IsDBNull(8)) { spareAdvice.SparePartID = myDataRecord.GetInt32(8); }
            if (!myDataRecord.IsDBNull(9)) { spareAdvice.SpirID = myDataRecord.GetInt32(9); }
            // SupplierID is read with GetDouble, while the other ids use GetInt32.
            if (!myDataRecord.IsDBNull(10)) { spareAdvice.SupplierID = myDataRecord.GetDouble(10); }
            if (!myDataRecord.IsDBNull(11)) { spareAdvice.TotalUnits = myDataRecord.GetInt32(11); }
            if (!myDataRecord.IsDBNull(12)) { spareAdvice.CheckField = myDataRecord.GetBoolean(12); }
            // The stored integer is padded to at least four digits: 7 becomes "0007" and 123
            // becomes "0123", while 12345 keeps all five digits.
            if (!myDataRecord.IsDBNull(13)) { spareAdvice.SPIRItemNo = myDataRecord.GetInt32(13).ToString("0000"); }
            if (!myDataRecord.IsDBNull(14)) { spareAdvice.Ordered = myDataRecord.GetDateTime(14); }
            if (!myDataRecord.IsDBNull(15)) { spareAdvice.Dubbele = myDataRecord.GetBoolean(15); }
            if (!myDataRecord.IsDBNull(16)) { spareAdvice.sparepartdescr = myDataRecord.GetString(16); }
            if (!myDataRecord.IsDBNull(17)) { spareAdvice.IsSAPChecked = myDataRecord.GetBoolean(17); }
            if (!myDataRecord.IsDBNull(18)) { spareAdvice.SAPItems = myDataRecord.GetInt32(18); }
            if (!myDataRecord.IsDBNull(19)) { if (myDataRecord.GetString(19) == null) { spareAdvice.EPCCom = string.Empty; } else { spareAdvice.EPCCom = myDataRecord.GetString(19); } }
            if (!myDataRecord.IsDBNull(20)) { if (myDataRecord.GetString(20) == null) { spareAdvice.EPCInit = string.Empty; } else { spareAdvice.EPCInit = myDataRecord.GetString(20); } }
            if (!myDataRecord.IsDBNull(21)) { if (myDataRecord.GetString(21) == null) { spareAdvice.EPCNorm = string.Empty; } else { spareAdvice.EPCNorm = myDataRecord.GetString(21); } }
            if (!myDataRecord.IsDBNull(22)) { spareAdvice.SpirSpareReviewComments = myDataRecord.GetString(22); }
            // Set on every object this method returns, whichever reader called it.
            spareAdvice.IsFull = true;
            return spareAdvice;
        }

        /// <summary>
        /// Tests whether a certain record exists in the database
        /// </summary>
        public Boolean CheckSparePartAdvice(Int32 SpirID, String SpirItemNumber)
        {
            string sql = "SELECT COUNT (*) FROM SpirSpare WHERE SpirID = @SpirID AND SpirItemNo = @SpirItemNumber";
            DbParameter[] prm ={
                                   database.CreateParameter("@SpirID", SpirID), 
                                   database.CreateParameter("@SpirItemNumber", SpirItemNumber)
                               };
            // COUNT(*) gives a number, and Convert.ToBoolean turns 0 into false and any other
            // count, duplicates included, into true.
            return Convert.ToBoolean(database.ExecuteScalar(database.CreateSqlCommand(sql, prm)));
        }

        /// <summary>
        /// Gets SparePartID of a line in the SpirSpareTable
        /// </summary>
        public  int GetSparePartID(Int32 SpirID, String SpirItemNumber)
        {
            string sql = "SELECT SparePartID FROM SpirSpare WHERE SpirID = @SpirID AND SpirItemNo = @SpirItemNumber";
            DbParameter[] prm ={
                database.CreateParameter("@SpirID", SpirID), 
                database.CreateParameter("@SpirItemNumber", SpirItemNumber)
            };
            // If the scalar comes back null, Convert.ToInt32 yields 0, so callers cannot tell that
            // case from a SparePartID of 0.
            return Convert.ToInt32(database.ExecuteScalar(database.CreateSqlCommand(sql, prm)));
        }

        /// <summary>
        /// Builds the database SpareAdvice Insert or Update query.
        /// </summary>
        public void BuildQuery(SpareAdvice advice, out string sql, out DbParameter[] prm)
        {
            // The SQL text and the parameter list are built from the same conditions, so each
            // placeholder in the text gets exactly one parameter.
            StringBuilder query = new StringBuilder();
            
            // Insert new record or update?
            if (advice.IsNew)
            {
                // IsNew selects INSERT; SPAREPARTID and SPIRID are listed as columns, so the new
                // row's keys are the values already on the advice.
                query.Append("INSERT INTO SPIRSPARE (");
                query.Append(" SUPPLCOM, SUPPLINIT, SUPPLNORM, ADVCOM");
                query.Append(", ADVINIT, ADVNORM, ORDERQNTY, STATUS");
                query.Append(", SUPPLIERID, TOTALUNITS, CHECKFIELD, SPIRITEMNO");
                query.Append(", ORDERED, DUBBELE, SPAREPARTDESCR, ISSAPCHECKED");
                query.Append(", SAPITEMS, EPCCOM, EPCINIT, EPCNORM");
                query.Append(", SPIRSPAREREVIEWCOMMENTS");

                // An optional column is added only when its segment is set. For example, with
                // Segment1 and Segment3 set, the list ends with SPIRSPAREREVIEWCOMMENTS,
                // Segment1Id, Segment3Id, SPAREPARTID, SPIRID.
                if (advice.SAPMMDescription.Segment1 != null)
                {
                    query.Append(", Segment1Id");
                }

                if (advice.SAPMMDescription.Segment2 != null)
                {
                    query.Append(", Segment2Id");
                }

                if (advice.SAPMMDescription.Segment3 != null)
                {
                    query.Append(", Segment3Id");
                }

                if (advice.SAPMMDescription.Segment4 != null)
                {
                    query.Append(", Segment4Id");
                }

                if (advice.SAPMMDescription.HasMainBulkDescription)
                {
                    query.Append(", MainBulkDescription");
                }

                query.Append(",SPAREPARTID,SPIRID");
                query.Append(") VALUES (");
                query.Append(" @SUPPLCOM, @SUPPLINIT, @SUPPLNORM, @ADVCOM");
                query.Append(", @ADVINIT, @ADVNORM, @ORDERQNTY, @STATUS");
                query.Append(", @SUPPLIERID, @TOTALUNITS, @CHECKFIELD, @SPIRITEMNO");
                query.Append(", @ORDERED, @DUBBELE, @SPAREPARTDESCR, @ISSAPCHECKED");
                query.Append(", @SAPITEMS, @EPCCOM, @EPCINIT, @EPCNORM");
                query.Append(", @SPIRSPAREREVIEWCOMMENTS");

                // These checks mirror the column checks above one for one and in the same order;
                // otherwise the VALUES list would not line up with the column list.
                if (advice.SAPMMDescription.Segment1 != null)
                {
                    query.Append(", @Segment1Id");
                }

                if (advice.SAPMMDescription.Segment2 != null)
                {
                    query.Append(", @Segment2Id");
                }

                if (advice.SAPMMDescription.Segment3 != null)
                {
                    query.Append(", @Segment3Id");
                }

                if (advice.SAPMMDescription.Segment4 != null)
                {
                    query.Append(", @Segment4Id");
                }

                if (advice.SAPMMDescription.HasMainBulkDescription)
                {
                    query.Append(", @MainBulkDescription");
                }

                query.Append(", @SPAREPARTID, @SPIRID");
                query.Append(")");
            }
            else
            {
                // Every fixed column is rewritten on each save, so a property left unset on advice
                // overwrites the stored value.
                query.Append("UPDATE SPIRSPARE SET");
                query.Append(" SUPPLCOM = @SUPPLCOM");
                query.Append(", SUPPLINIT = @SUPPLINIT");
                query.Append(", SUPPLNORM = @SUPPLNORM");
                query.Append(", ADVCOM = @ADVCOM");
                query.Append(", ADVINIT = @ADVINIT");
                query.Append(", ADVNORM = @ADVNORM");
                query.Append(", ORDERQNTY = @ORDERQNTY");
                query.Append(", STATUS = @STATUS");
                query.Append(", SUPPLIERID = @SUPPLIERID");
                query.Append(", TOTALUNITS = @TOTALUNITS");
                query.Append(", CHECKFIELD = @CHECKFIELD");
                query.Append(", SPIRITEMNO = @SPIRITEMNO");
                query.Append(", ORDERED = @ORDERED");
                query.Append(", DUBBELE = @DUBBELE");
                query.Append(", SPAREPARTDESCR = @SPAREPARTDESCR");
                query.Append(", ISSAPCHECKED = @ISSAPCHECKED");
                query.Append(", SAPITEMS = @SAPITEMS");
                query.Append(", EPCCOM = @EPCCOM");
                query.Append(", EPCINIT = @EPCINIT");
                query.Append(", EPCNORM = @EPCNORM");
                query.Append(", SPIRSPAREREVIEWCOMMENTS = @SPIRSPAREREVIEWCOMMENTS");

                // A null segment is left out of SET, so saving without it leaves the stored
                // segment id as it was.
                if (advice.SAPMMDescription.Segment1 != null)
                {
                    query.Append(", Segment1Id = @Segment1Id");
                }

                if (advice.SAPMMDescription.Segment2 != null)
                {
                    query.Append(", Segment2Id = @Segment2Id");
                }

                if (advice.SAPMMDescription.Segment3 != null)
                {
                    query.Append(", Segment3Id = @Segment3Id");
                }

                if (advice.SAPMMDescription.Segment4 != null)
                {
                    query.Append(", Segment4Id = @Segment4Id");
                }

                if (advice.SAPMMDescription.HasMainBulkDescription)
                {
                    query.Append(", MainBulkDescription = @MainBulkDescription");
                }

                // The id pair selects the row to change; if no row matches, the statement changes
                // nothing.
                query.Append(" WHERE SPAREPARTID = @SPAREPARTID AND SPIRID = @SPIRID");
            }

            // The text holds only placeholders, so it is complete before the values below are
            // adjusted.
            sql = query.ToString();

            // Potential workaround to avoid saving NULL to numeric fields
            // in the SPIRSPARE table.
            if (CurrentBuild.IsAdvisorBuild)
            {
                // This changes the caller's SpareAdvice, so after an advisor-build save its empty
                // supplier fields read "0". A null value is not equal to string.Empty and passes
                // through unchanged.
                if (advice.SupplCom == string.Empty) { advice.SupplCom = "0"; }
                if (advice.SupplInit == string.Empty) { advice.SupplInit = "0"; }
                if (advice.SupplNorm == string.Empty) { advice.SupplNorm = "0"; }
            }

            // Create parameter list
            List<DbParameter> prms = new List<DbParameter>();
            prms.Add(database.CreateParameter("@SUPPLCOM", advice.SupplCom));
            prms.Add(database.CreateParameter("@SUPPLINIT", advice.SupplInit));
            prms.Add(database.CreateParameter("@SUPPLNORM", advice.SupplNorm));
            prms.Add(database.CreateParameter("@ADVCOM", advice.AdvCom));
            prms.Add(database.CreateParameter("@ADVINIT", advice.AdvInit));
            prms.Add(database.CreateParameter("@ADVNORM", advice.AdvNorm));
            prms.Add(database.CreateParameter("@ORDERQNTY", advice.OrderQnty));
            // Status, CheckField and Dubbele are sent as 1 or 0 through Convert.ToInt32, while
            // IsSAPChecked is passed as the bool itself.
            prms.Add(database.CreateParameter("@STATUS", Convert.ToInt32(advice.Status)));
            prms.Add(database.CreateParameter("@SUPPLIERID", advice.SupplierID));
            prms.Add(database.CreateParameter("@TOTALUNITS", advice.TotalUnits));
            prms.Add(database.CreateParameter("@CHECKFIELD", Convert.ToInt32(advice.CheckField)));
            prms.Add(database.CreateParameter("@SPIRITEMNO", advice.SPIRItemNo));
            prms.Add(database.CreateParameter("@ORDERED", advice.Ordered));
            prms.Add(database.CreateParameter("@DUBBELE", Convert.ToInt32(advice.Dubbele)));
            prms.Add(database.CreateParameter("@SPAREPARTDESCR", advice.sparepartdescr));
            prms.Add(database.CreateParameter("@ISSAPCHECKED", advice.IsSAPChecked));
            prms.Add(database.CreateParameter("@SAPITEMS", advice.SAPItems));
            prms.Add(database.CreateParameter("@EPCCOM", advice.EPCCom));
            prms.Add(database.CreateParameter("@EPCINIT", advice.EPCInit));
            prms.Add(database.CreateParameter("@EPCNORM", advice.EPCNorm));
            prms.Add(database.CreateParameter("@SPIRSPAREREVIEWCOMMENTS", advice.SpirSpareReviewComments));

            // Each Id is read from the segment object at this point, after SaveSpareAdvice has run
            // SaveSegments.
            if (advice.SAPMMDescription.Segment1 != null)
            {
                prms.Add(database.CreateParameter("@Segment1Id", advice.SAPMMDescription.Segment1.Id));
            }

            if (advice.SAPMMDescription.Segment2 != null)
            {
                prms.Add(database.CreateParameter("@Segment2Id", advice.SAPMMDescription.Segment2.Id));
            }

            if (advice.SAPMMDescription.Segment3 != null)
            {
                prms.Add(database.CreateParameter("@Segment3Id", advice.SAPMMDescription.Segment3.Id));
            }

            if (advice.SAPMMDescription.Segment4 != null)
            {
                prms.Add(database.CreateParameter("@Segment4Id", advice.SAPMMDescription.Segment4.Id));
            }

            if (advice.SAPMMDescription.HasMainBulkDescription)
            {
                prms.Add(database.CreateParameter("@MainBulkDescription", advice.SAPMMDescription.MainBulkDescription));
            }

            // Added last for both statements: in INSERT they fill the key columns, in UPDATE they
            // feed the WHERE clause.
            prms.Add(database.CreateParameter("@SPAREPARTID", advice.SparePartID));
            prms.Add(database.CreateParameter("@SPIRID", advice.SpirID));
            prm = prms.ToArray();
        }

        ///<summary>
        /// Creates/saves SpareAdvice by its SparePartID and SpirID.
        /// </summary>
        public SpareAdvice SaveSpareAdvice(SpareAdvice advice)
        {
            // The configuration is set on the description before its segments are saved through
            // the same shared database.
            advice.SAPMMDescription.Configuration = SAPMMDescriptionConfiguration.GetInstance();
            advice.SAPMMDescription.SaveSegments(database);

            string sql;
            DbParameter[] prm;
            // Runs only after SaveSegments, so the segment Id values it reads come from objects
            // that have already been saved.
            this.BuildQuery(advice, out sql, out prm);
            // Any result of ExecuteNonQuery is discarded, so this method does not report an update
            // that matched no row.
            database.ExecuteNonQuery(database.CreateSqlCommand(sql, prm));

            // Returns the same instance it received, including the configuration set above and any
            // "0" substitutions made in BuildQuery.
            return advice;
        }
    }
}
