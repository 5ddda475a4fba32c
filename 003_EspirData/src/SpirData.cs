/*
 * Reads and writes SPIR records and their related rows through one static Database instance, which
 * the static constructor sets up once. Each method builds SQL text, binds DbParameters created by
 * that same instance, and runs the command as a reader, a scalar, a non-query or a DataSet. Reader
 * rows are turned into Spir objects in one of two ways: FillDataRecord maps the 19-column full
 * record, and FillDataRecordForTreeView maps a 10-column summary with per-SPIR counts.
 * CurrentBuild.IsSupplierBuild and IsAdvisorBuild choose filters, column sets and archive markers.
 * The provstr setting chooses between query texts and transaction kinds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Espir_Properties;

namespace Espir_Data
{
    /// <summary>
    /// Every instance shares the static connection and ID source. The only per-instance state is
    /// testDatabase, which is read only by MoveAllUnasignedSpirsInProjectToArchive.
    /// </summary>
    public class SpirData
    {
        /// <summary>
        /// Filled by Database.GetInstance in the static constructor. Most methods use it without a
        /// null check. MoveAllUnasignedSpirsInProjectToArchive, GetUserCode and GetRoleCode call
        /// GetInstance again when it is null.
        /// </summary>
        static Database database;
        /// <summary>
        /// Supplies new SPIR IDs for Save, which converts each ID with Convert.ToInt32 before
        /// assigning it to the Spir.
        /// </summary>
        static UniqueID uniqueID;

        #region Constructor
        /// <summary>
        /// A static constructor runs once, before the first instance is created or any static
        /// member is used. Every method that follows can therefore count on this shared connection
        /// object and ID source having been requested.
        /// </summary>
        static SpirData()
        {
            // one instance of the database data context;
            // there will remain in scope for the lifetime of the application
            Database.GetInstance(ref database);

            // used to return a unique IDs
            uniqueID =  new UniqueID();
        }
        #endregion Constructor

         #region GetSpirIdForOrder
        /// <summary>
        /// Returns the SpirId of the first row matching both purchase order and project, or -1 when
        /// none matches. The query has no ORDER BY, so if several rows match, the database decides
        /// which one is read first.
        /// </summary>
        public int GetSpirIdByPurchaseOrderNumber(string purchaseOrderNumber, string projectCode)
        {
            // The parameters are listed in the same order as their placeholders in the SQL. OleDb
            // binds command-text parameters by position rather than by name, so this order has to
            // stay aligned with the text.
            DbParameter[] dbParams =
                {
                    database.CreateParameter("@PurchaseOrder", purchaseOrderNumber),
                    database.CreateParameter("@ProjectCode", projectCode)
                };

            int retVal = -1;
            using (DbDataReader dr = database.ExecuteReader(
                                        database.CreateSqlCommand(
                                    "SELECT SpirId FROM Spir " +
                                    "WHERE PurchaseOrder = @PurchaseOrder " +
                                    "AND ProjectCode = @ProjectCode", dbParams)))
            {
                // HasRows guards the single Read, so GetInt32 is reached only when a row exists.
                // Without a row, retVal keeps its -1.
                if (dr.HasRows)
                {
                    dr.Read();
                    retVal = dr.GetInt32(dr.GetOrdinal("SpirId"));
                }
                // The reader is closed through the database helper while still inside the using
                // block, and the using block disposes it again on exit.
                database.CloseAndDispose(dr);
            }
            return retVal;

        }
        #endregion GetSpirIdForOrder


        #region PurchaseOrderUnique
        /// <summary>
        /// Returns true when no SPIR in the project, other than the one being edited, already uses
        /// this purchase order. Example: SPIR 5 has PO "A". Checking "A" with SpirID 5 and
        /// spirIsNew false gives a count of 0, so the result is true. Checking the same PO with
        /// spirIsNew true gives a count of 1, so the result is false.
        /// </summary>
        public bool PurchaseOrderUnique(string purchaseorder, string projectcode, int SpirID, bool spirIsNew)
        {
            bool retVal = false;
            int t = -1;

            string sql = "SELECT COUNT(*) FROM Spir WHERE PurchaseOrder = @PurchaseOrder AND ProjectCode = @ProjectCode ";
            // For an existing SPIR, its own row is excluded, so saving it with an unchanged
            // purchase order does not count as a clash with itself.
            if (!spirIsNew)
            {
                // The trailing space on each fragment keeps the appended clauses from running into
                // each other.
                sql += "AND not SpirID = @SpirID ";
            }

            // @SpirID is always added, even when the new-SPIR text does not reference it. Because
            // it comes last, the first two parameters still line up positionally with their
            // placeholders.
            DbParameter[] dbparams = 
            {
                database.CreateParameter("@PurchaseOrder", purchaseorder),
                database.CreateParameter("@ProjectCode", projectcode),
                database.CreateParameter("@SpirID", SpirID),
            };


            // The direct (int) cast unboxes the scalar, so it works only when the provider returns
            // COUNT(*) as an Int32. Any other boxed numeric type throws InvalidCastException.
            t = (int)database.ExecuteScalar(database.CreateSqlCommand(sql,dbparams));

            if (t < 1)
            {
                retVal = true;
            }
            return retVal;


        }
        #endregion NewPurchaseOrderUnique

        #region getSpirIdByPurchaseOrder
        /// <summary>
        /// Looks for a different SPIR in the same project that has this purchase order, excluding
        /// SpirID. A value is returned only when exactly one such row exists. Both zero rows and
        /// two or more rows give -1.
        /// </summary>
        public int getSpirIdByPurchaseOrder(string purchaseorder, string projectcode, int SpirID)
        {
            string sql = "SELECT * FROM Spir WHERE PurchaseOrder = @PurchaseOrder and ProjectCode=@ProjectCode and not SpirID=@SpirID";
            DbParameter[] dbparams = 
            {
                database.CreateParameter("@PurchaseOrder", purchaseorder),
                database.CreateParameter("@ProjectCode", projectcode),
                database.CreateParameter("@SpirID", SpirID),
            };

            // The whole row set is loaded into a DataSet so that Rows.Count can tell exactly one
            // match apart from several.
            DataSet spirds = database.ExecuteDataSet(database.CreateSqlCommand(sql, dbparams));
            DataTable spirExistsTable = spirds.Tables[0];
            
            if (spirExistsTable.Rows.Count == 1)
            {
                // SELECT * makes Rows[0][0] the first column of the Spir table as stored, so this
                // value depends on that table's column order. The (int) cast requires that column
                // to be an Int32.
                return (int)spirExistsTable.Rows[0][0];
            }
            else
            {
                return -1;
            }

        }
        #endregion getSpirIdByPurchaseOrder


        #region getSpirIcon
        /// <summary>
        /// Runs the tree-view summary query for a single SPIR. When the ID is not found, it returns
        /// a newly constructed Spir rather than null.
        /// </summary>
        public Spir getSpirIcon(int SpirID)
        {
            Spir spir = new Spir();

            StringBuilder sqlStatement = new StringBuilder();
            // The output column order must match the ordinals FillDataRecordForTreeView reads: 0
            // SpirID, 1 PurchaseOrder, 2 SpirDescrip, 3 UserCode, 4 LngTeller, 5 LngOrdered, 6
            // LngOrderQty, 7 LngReady, 8 EquipCount, 9 SupplRef.
            sqlStatement.Append("Select T1.SpirID, PurchaseOrder,SpirDescrip,UserCode, LngTeller, LngOrdered, ");
            sqlStatement.Append("LngOrderQty, LngReady, EquipCount, SupplRef from ");

            // T1 holds the one selected SPIR row. Each following LEFT JOIN attaches one grouped
            // count per spirid, and the nested parentheses pair the joins one at a time. A SPIR
            // with no matching child rows keeps its T1 row and gets NULL for that count.
            sqlStatement.Append("(((((SELECT PurchaseOrder,SpirDescrip,UserCode, spirid, SupplRef "); 
            sqlStatement.Append("FROM Spir Where SpirID=@SpirID) T1 Left Join ");

            // T2 counts spare lines whose three advisor fields and order quantity are all
            // non-empty, and which either have an Ordered value or have an order quantity of 0
            // with Ordered still NULL.
            sqlStatement.Append("(SELECT count(*) as LngOrdered, SpirID ");
            sqlStatement.Append("FROM spirspare ");
            sqlStatement.Append("WHERE len(AdvCom)>0 and len(AdvInit)>0 and len(advNorm)>0 ");
            sqlStatement.Append("and len(OrderQnty)>0 and (( NOT Ordered IS NULL) or ");
            sqlStatement.Append("(OrderQnty=0  and Ordered IS NULL)) group by spirid )T2 ON ");
            sqlStatement.Append("T1.spirid = t2.spirid)  Left Join "); 

            // T3 applies the same advisor and order-quantity tests as T2 but drops the Ordered
            // condition. For any SPIR, LngOrdered can therefore never exceed LngOrderQty.
            sqlStatement.Append("(SELECT count(*) as LngOrderQty, SpirID ");
            sqlStatement.Append("FROM spirspare "); 
            sqlStatement.Append("WHERE len(AdvCom)>0 and len(AdvInit)>0 and len(advNorm)>0 and "); 
            sqlStatement.Append("len(OrderQnty)>0 group by spirid) T3 ON T1.spirid = T3.spirid) "); 

            sqlStatement.Append("Left Join ");
            sqlStatement.Append("(SELECT count(*) as LngReady, SpirID ");
            sqlStatement.Append("FROM spirspare ");
            // LngReady tests the supplier fields in a supplier build and the advisor fields
            // otherwise. Example for an advisor build: 10 spare lines, 6 with all advisor fields
            // filled, 4 of those also with an order quantity, and 3 of those ordered. That gives
            // LngTeller 10, LngReady 6, LngOrderQty 4 and LngOrdered 3.
            if (CurrentBuild.IsSupplierBuild)
            {
                sqlStatement.Append("WHERE len(SupplCom)>0 and len(SupplInit)>0 and len(SupplNorm)>0 ");
            }
            else
            {
                sqlStatement.Append("WHERE len(AdvCom)>0 and len(AdvInit)>0 and len(advNorm)>0 ");
            }

            sqlStatement.Append("group by spirid) T4 ON T4.spirid = T1.spirid) Left Join ");

            // EquipCount counts SpirEquip rows per SPIR. It is the only count taken from a table
            // other than spirspare.
            sqlStatement.Append("(SELECT count(*) as EquipCount, spirid "); 
            sqlStatement.Append("FROM SpirEquip group by spirid) T5 ON T5.spirid=T1.spirid) ");
            sqlStatement.Append("Left Join ");
            // LngTeller counts every spirspare row of the SPIR with no field conditions. It is
            // therefore the upper bound for LngReady, LngOrderQty and LngOrdered.
            sqlStatement.Append("(SELECT count(*) as LngTeller, SpirID ");
            sqlStatement.Append("FROM spirspare group by spirid) T6 ON T6.spirid=T1.spirid");

            DbParameter dbParam =
                database.CreateParameter("@SpirID", SpirID);

            DbCommand cmd = database.CreateSqlCommand(sqlStatement.ToString(), dbParam);
            using (DbDataReader dr = database.ExecuteReader(cmd))
            {
                // Only the first returned row is mapped. With no row, the empty Spir created at
                // the start is returned.
                if (dr.Read())
                {
                    spir = FillDataRecordForTreeView(dr);
                }
                database.CloseAndDispose(dr);
            }
            return spir;
        }
        #endregion getSpirIcon


        #region getTreeviewSpirs
        /// <summary>
        /// Convenience overload that leaves archived SPIRs out of the result.
        /// </summary>
        public SpirList getTreeviewSpirs(string ProjectCode)
        {
            return getTreeviewSpirs(ProjectCode, false);
        }

        /// <summary>
        /// Returns null rather than an empty list when the project has no matching SPIRs, so
        /// callers must test for null before iterating.
        /// </summary>
        public SpirList getTreeviewSpirs(string ProjectCode, bool includeArchiveSPIRs)
        {
            SpirList retVal = null;

            // The UserCode value that marks an archived SPIR in this query: int.MaxValue in
            // advisor builds and 0 in supplier builds.
            int archiveUserNumber = int.MaxValue;

            if (CurrentBuild.IsSupplierBuild)
            {
                archiveUserNumber = 0;
            }

            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append("Select T1.SpirID, PurchaseOrder, SpirDescrip, UserCode, LngTeller, LngOrdered,");
            sqlStatement.Append("LngOrderQty, LngReady, EquipCount, SupplRef from ");

            sqlStatement.Append("(((((SELECT PurchaseOrder, SpirDescrip, UserCode, spirid, SupplRef ");
            sqlStatement.Append("FROM Spir Where Projectcode=@PROJECTCODE");
            
            if(!includeArchiveSPIRs)
            {
                // The number is formatted straight into the SQL text instead of being bound as a
                // parameter. In SQL, NULL <> value is not true, so SPIRs whose UserCode is NULL
                // are also left out whenever this filter is applied.
                sqlStatement.AppendFormat(" AND UserCode <> {0}", archiveUserNumber);
            }
           
            sqlStatement.Append(") T1 Left Join ");

            // The count subqueries T2 to T6 use the same criteria as in getSpirIcon. Only the T1
            // filter differs: here it selects by project instead of by SPIR ID.
            sqlStatement.Append("(SELECT count(*) as LngOrdered, SpirID ");
            sqlStatement.Append("FROM spirspare ");
            sqlStatement.Append("WHERE len(AdvCom)>0 and len(AdvInit)>0 and len(advNorm)>0 ");
            sqlStatement.Append("and len(OrderQnty)>0 and (( NOT Ordered IS NULL) or ");
            sqlStatement.Append("(OrderQnty=0  and Ordered IS NULL)) group by spirid )T2 ON ");
            sqlStatement.Append("T1.spirid = t2.spirid)  Left Join ");

            sqlStatement.Append("(SELECT count(*) as LngOrderQty, SpirID ");
            sqlStatement.Append("FROM spirspare ");
            sqlStatement.Append("WHERE len(AdvCom)>0 and len(AdvInit)>0 and len(advNorm)>0 and ");
            sqlStatement.Append("len(OrderQnty)>0 group by spirid) T3 ON T1.spirid = T3.spirid) ");

            sqlStatement.Append("Left Join ");
            sqlStatement.Append("(SELECT count(*) as LngReady, SpirID ");
            sqlStatement.Append("FROM spirspare ");
            if (CurrentBuild.IsSupplierBuild)
            {
                sqlStatement.Append("WHERE len(SupplCom)>0 and len(SupplInit)>0 and len(SupplNorm)>0 ");
            }
            else
            {
                sqlStatement.Append("WHERE len(AdvCom)>0 and len(AdvInit)>0 and len(advNorm)>0 ");
            }

            sqlStatement.Append("group by spirid) T4 ON T4.spirid = T1.spirid) Left Join ");

            sqlStatement.Append("(SELECT count(*) as EquipCount, spirid ");
            sqlStatement.Append("FROM SpirEquip group by spirid) T5 ON T5.spirid=T1.spirid) ");
            sqlStatement.Append("Left Join ");
            sqlStatement.Append("(SELECT count(*) as LngTeller, SpirID ");
            sqlStatement.Append("FROM spirspare group by spirid) T6 ON T6.spirid=T1.spirid");

            DbParameter dbParam =
                database.CreateParameter("@PROJECTCODE", ProjectCode);

            DbCommand cmd = database.CreateSqlCommand(sqlStatement.ToString(), dbParam);
            using (DbDataReader dr = database.ExecuteReader(cmd))
            {
                if (dr.HasRows)
                {
                    // The list is created only once the reader reports rows. This is what makes
                    // the no-result case return null.
                    retVal = new SpirList();
                    while (dr.Read())
                    {
                        // Each row becomes a partial Spir with IsFull false and the count
                        // properties filled.
                        retVal.Add(FillDataRecordForTreeView(dr));
                    }
                }
                database.CloseAndDispose(dr);
            }
            return retVal;
        }
        #endregion getTreeviewSpirs

        #region getTreeviewSpirs
        /// <summary>
        /// Overload that narrows the project's SPIRs to one user's in advisor builds. In other
        /// builds UserCode is ignored. Unlike the other overload, this one applies no archive
        /// filter.
        /// </summary>
        public SpirList getTreeviewSpirs(string ProjectCode, Int64 UserCode)
        {
            SpirList retVal = null;

            StringBuilder sqlStatement = new StringBuilder();

            sqlStatement.Append("SELECT T1.SpirID, PurchaseOrder, SpirDescrip, UserCode, LngTeller, LngOrdered, LngOrderQty, LngReady, EquipCount, SupplRef ");
            sqlStatement.Append(" FROM ");

            sqlStatement.Append("(((((SELECT PurchaseOrder,SpirDescrip,UserCode, spirid, SupplRef ");
            sqlStatement.Append("FROM Spir Where Projectcode=@PROJECTCODE ");
            // The USERCODE clause is added only for advisor builds. The parameter list built below
            // must follow the same condition, so that the placeholders and the bound parameters
            // agree.
            if(CurrentBuild.IsAdvisorBuild)
            {
                sqlStatement.Append("AND USERCODE = @USERCODE ");
            }
            sqlStatement.Append(") T1 Left Join ");

            sqlStatement.Append("(SELECT COUNT(*) as LngOrdered, SpirID ");
            sqlStatement.Append("FROM spirspare ");
            sqlStatement.Append("WHERE LEN(AdvCom) > 0 AND LEN(AdvInit) > 0 AND LEN(advNorm) > 0 ");
            sqlStatement.Append("AND LEN(OrderQnty) > 0 AND (( NOT Ordered IS NULL) OR ");
            sqlStatement.Append("(OrderQnty = 0 AND Ordered IS NULL)) GROUP BY spirid) T2 ON ");
            sqlStatement.Append("T1.spirid = t2.spirid) LEFT JOIN ");

            sqlStatement.Append("(SELECT COUNT(*) AS LngOrderQty, SpirID ");
            sqlStatement.Append("FROM spirspare ");
            sqlStatement.Append("WHERE LEN(AdvCom) > 0 AND LEN(AdvInit) > 0 AND LEN(advNorm) > 0 AND ");
            sqlStatement.Append("LEN(OrderQnty) > 0 GROUP BY spirid) T3 ON T1.spirid = T3.spirid) ");

            sqlStatement.Append("LEFT JOIN ");
            sqlStatement.Append("(SELECT COUNT(*) AS LngReady, SpirID ");
            sqlStatement.Append("FROM spirspare ");

            if(CurrentBuild.IsSupplierBuild)
            {
                sqlStatement.Append("WHERE LEN(SupplCom) > 0 AND LEN(SupplInit) > 0 AND LEN(SupplNorm) > 0 ");
            }
            else
            {
                sqlStatement.Append("WHERE LEN(AdvCom) > 0 AND LEN(AdvInit) > 0 AND LEN(advNorm) > 0 ");
            }

            sqlStatement.Append("group by spirid) T4 ON T4.spirid = T1.spirid) Left Join ");

            sqlStatement.Append("(SELECT COUNT(*) AS EquipCount, spirid ");
            sqlStatement.Append("FROM SpirEquip GROUP BY spirid) T5 ON T5.spirid = T1.spirid) ");
            sqlStatement.Append("LEFT JOIN ");
            sqlStatement.Append("(SELECT COUNT(*) AS LngTeller, SpirID ");
            sqlStatement.Append("FROM spirspare GROUP BY spirid) T6 ON T6.spirid = T1.spirid");

           

            DbCommand cmd;

            // The same build test that added @USERCODE to the text decides whether a second
            // parameter is bound. A supplier build therefore binds only @PROJECTCODE.
            if(CurrentBuild.IsAdvisorBuild)
            {
                DbParameter[] dbParam =
               {    
                   database.CreateParameter("@PROJECTCODE",ProjectCode),
                   database.CreateParameter("@USERCODE", UserCode),
               };

                cmd = database.CreateSqlCommand(sqlStatement.ToString(), dbParam);

            }
            else
            {
                DbParameter[] dbParam =
               {    
                   database.CreateParameter("@PROJECTCODE",ProjectCode),
               };

                cmd = database.CreateSqlCommand(sqlStatement.ToString(), dbParam);
            }

            using (DbDataReader dr = database.ExecuteReader(cmd))
            {
                if (dr.HasRows)
                {
                    retVal = new SpirList();
                    while (dr.Read())
                    {
                        retVal.Add(FillDataRecordForTreeView(dr));
                    }
                }

                database.CloseAndDispose(dr);
            }
            

            return retVal;
        }
        #endregion getTreeviewSpirs
        
        #region getFullSpir
        /// <summary>
        /// Loads every mapped field of one SPIR. When the ID is not found, it returns a new Spir
        /// with IsFull at its default.
        /// </summary>
        public Spir getFullSpir(int SpirID)
        {
            Spir spir = new Spir();

            // The trailing index comments are the ordinals FillDataRecord reads. Inserting,
            // removing or reordering a column here shifts those indexes and breaks the mapping.
            string sql = "SELECT SPIRID, EquipmSuppl, FocalPointSuppl, SupplRef, SPIRDescrip, Remarks, "; // 0-5
            sql += "SparePartAdvisor, SubmitDateSuppl, SPIRIDSuppl, AdvSPIRNo, LastRevision, Material1, "; // 6-11
            sql += "ProjectCode, PurchaseOrder, SpareItems, OrgCurrency, ExportProgressControl, "; // 12-16
            sql += "UserCode, SPIRReviewComments"; // 17-18

            sql += " FROM SPIR ";
            sql += "WHERE SPIRID=@SPIRID";

            DbParameter dbParam =
                database.CreateParameter("@SPIRID", SpirID);

            DbCommand cmd = database.CreateSqlCommand(sql, dbParam);
            using (DbDataReader dr = database.ExecuteReader(cmd))
            {
                if (dr.Read())
                {
                    spir = FillDataRecord(dr);
                }

                database.CloseAndDispose(dr);
            }

            return spir;
        }
        #endregion getFullSpir

        #region getdtSpir
        /// <summary>
        /// Returns the project's SPIRs as a raw DataTable, sorted by purchase order, using the same
        /// 19 columns as getFullSpir.
        /// </summary>
        public DataTable getdtSpir(string ProjectCode)
        {
            string sql = "SELECT SPIRID, EquipmSuppl, FocalPointSuppl, SupplRef, SPIRDescrip, Remarks, "; // 0-5
            sql += "SparePartAdvisor, SubmitDateSuppl, SPIRIDSuppl, AdvSPIRNo, LastRevision, Material1, "; // 6-11
            sql += "ProjectCode, PurchaseOrder, SpareItems, OrgCurrency, ExportProgressControl, "; // 12-16
            sql += "UserCode, SPIRReviewComments"; // 17-18
            
            sql += " FROM SPIR WHERE ProjectCode=@ProjectCode Order by PurchaseOrder";

            DbParameter dbParam =
                database.CreateParameter("@ProjectCode", ProjectCode);

            DataSet mySpir = database.ExecuteDataSet(database.CreateSqlCommand(sql,dbParam));

            // ExecuteDataSet returns a DataSet, and the single SELECT fills its first table, which
            // is what is returned.
            return mySpir.Tables[0];
        }
        #endregion getdtSpir


        #region Save
        /// <summary>
        /// Inserts the SPIR when IsNew is true and updates it otherwise. It returns the same
        /// object, now marked as not new.
        /// </summary>
        public Spir Save(Spir mySpir)
        {
            string sqlString;


            if (mySpir.IsNew)
            {
                // The ID is drawn and assigned before the INSERT runs. If the INSERT throws,
                // mySpir keeps this ID and IsNew stays true.
                mySpir.SpirID = Convert.ToInt32(uniqueID.GetSpirID());

                // SPIRID is placed last in the INSERT column list, matching @SPIRID's last place
                // in the parameter array. In the UPDATE, @SPIRID sits in the WHERE clause, which
                // is also last, so one array serves both statements.
                sqlString = "INSERT INTO SPIR (EQUIPMSUPPL,FOCALPOINTSUPPL,SUPPLREF,SPIRDESCRIP,REMARKS,SPAREPARTADVISOR,";
                sqlString += "SUBMITDATESUPPL,SPIRIDSUPPL,ADVSPIRNO,LASTREVISION,PROJECTCODE,PURCHASEORDER,";
                sqlString += "SPAREITEMS,ORGCURRENCY,EXPORTPROGRESSCONTROL,USERCODE,SPIRREVIEWCOMMENTS,SPIRID) ";
                sqlString += "VALUES(@EQUIPMSUPPL,@FOCALPOINTSUPPL,@SUPPLREF,@SPIRDESCRIP,@REMARKS,@SPAREPARTADVISOR,";
                sqlString += "@SUBMITDATESUPPL,@SPIRIDSUPPL,@ADVSPIRNO,@LASTREVISION,@PROJECTCODE,@PURCHASEORDER,";
                sqlString += "@SPAREITEMS,@ORGCURRENCY,@EXPORTPROGRESSCONTROL,@USERCODE,@SPIRREVIEWCOMMENTS,@SPIRID)";

            }
            else
            {
                sqlString = "UPDATE SPIR SET EQUIPMSUPPL=@EQUIPMSUPPL,FOCALPOINTSUPPL=@FOCALPOINTSUPPL,SUPPLREF=@SUPPLREF,";
                sqlString += "SPIRDESCRIP=@SPIRDESCRIP,REMARKS=@REMARKS,SPAREPARTADVISOR=@SPAREPARTADVISOR,";
                sqlString += "SUBMITDATESUPPL=@SUBMITDATESUPPL,SPIRIDSUPPL=@SPIRIDSUPPL,ADVSPIRNO=@ADVSPIRNO,";
                sqlString += "LASTREVISION=@LASTREVISION,PROJECTCODE=@PROJECTCODE,PURCHASEORDER=@PURCHASEORDER,";
                sqlString += "SPAREITEMS=@SPAREITEMS,ORGCURRENCY=@ORGCURRENCY,";
                sqlString += "EXPORTPROGRESSCONTROL=@EXPORTPROGRESSCONTROL,USERCODE=@USERCODE,";
                sqlString += "SPIRREVIEWCOMMENTS=@SPIRREVIEWCOMMENTS ";
                sqlString += " WHERE SPIRID=@SPIRID";

            }

            // A single parameter array serves both statements. Its order follows the placeholders'
            // order in each text, which positional OleDb binding needs.
            DbParameter[] dbparams = 
            {
                database.CreateParameter("@EQUIPMSUPPL", mySpir.EquipmSuppl),
                database.CreateParameter("@FOCALPOINTSUPPL", mySpir.FocalPointSuppl),
                database.CreateParameter("@SUPPLREF", mySpir.SupplRef),
                database.CreateParameter("@SPIRDESCRIP", mySpir.SpirDescrip),
                database.CreateParameter("@REMARKS", mySpir.Remarks),
                database.CreateParameter("@SPAREPARTADVISOR", mySpir.SparePartAdvisor),
                database.CreateParameter("@SUBMITDATESUPPL", mySpir.SubmitDateSuppl),
                database.CreateParameter("@SPIRIDSUPPL", mySpir.SpirIDSuppl),
                database.CreateParameter("@ADVSPIRNO", mySpir.AdvSpirNo),
                database.CreateParameter("@LASTREVISION", mySpir.LastRevision),
                database.CreateParameter("@PROJECTCODE", mySpir.ProjectCode),
                database.CreateParameter("@PURCHASEORDER",mySpir.PurchaseOrder),
                database.CreateParameter("@SPAREITEMS", mySpir.SpareItems),
                database.CreateParameter("@ORGCURRENCY", mySpir.OrgCurrency),
                database.CreateParameter("@EXPORTPROGRESSCONTROL", mySpir.ExportProgressControl),
                database.CreateParameter("@USERCODE", mySpir.UserCode),
                database.CreateParameter("@SPIRREVIEWCOMMENTS", mySpir.SPIRReviewComments),
                database.CreateParameter("@SPIRID", mySpir.SpirID)

            };
            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(sqlString,dbparams));
                // IsNew is cleared only after the statement succeeds, so the next Save on this
                // object issues an UPDATE.
                mySpir.IsNew = false;
            }
            catch
            {
                throw;
            }

            return mySpir;
        }
        #endregion Save

        #region GetSerialTagNumbers

        /// <summary>
        /// Returns one row per serial or tag record of the equipment in the given SPIRs. The column
        /// headings are labels meant for display.
        /// </summary>
        public DataTable GetSerialTagNumbers(int[] spirIds)
        {
            string spirIdString = String.Empty;
            // Joins the IDs with ", " for the IN list. Example: {3, 7, 12} becomes "3, 7, 12". The
            // first ID starts the string, and each later one is appended after a separator.
            foreach (int id in spirIds)
            {
                if (spirIdString == String.Empty)
                {
                    spirIdString = id.ToString();
                }
                else
                {
                    spirIdString = spirIdString + ", " + id;
                }
            }

            // Prepare a string with the SQL query containing the wanted property and value for the specified object
            StringBuilder Sql = new StringBuilder();

            // The first column combines purchase order and description in advisor builds, and
            // supplier reference and description otherwise. Its heading changes to match.
            if (CurrentBuild.IsAdvisorBuild)
            {
                Sql.Append("SELECT Spir.PURCHASEORDER + ' - '  + Spir.SPIRDescrip As [Advisor SPIR ref & SPIR description], ");
            }
            else
            {
                Sql.Append("SELECT SUPPLREF + ' - ' +  Spir.SPIRDescrip As [Supplier SPIR ref & SPIR description], ");
            }
            Sql.Append("SpirEquip.EquipModel As [Equipment description], ");
            Sql.Append("SpirEquip.EquipType As [Equipment Model/Type], ");
            Sql.Append("SerialSpirEquip.SerialID As [SerialID (DO NOT CHANGE)], ");
            
            if (CurrentBuild.IsAdvisorBuild)
            {
                Sql.Append("SerialSpirEquip.SerialNumber As [Manuf Serial No (max 30 char)], ");
            }
            else
            {
                Sql.Append("SerialSpirEquip.SerialNumber As [Supplier Serial No (max 30 char)], ");
            }
            Sql.Append("SerialSpirEquip.TAGNumber As [TAG No (max 30 char)], SerialSpirEquip.OperatorEquipNumber As [Functional Location (max 40 char)], ");
            // SerialSpirEquip_1 is a second copy of SerialSpirEquip joined on ParentID, so each
            // row can show its parent's TAG number. The LEFT JOIN keeps rows that have no parent
            // and leaves ParentTAG NULL for them.
            Sql.Append("SerialSpirEquip_1.TAGNumber AS ParentTAG, SpirEquip.BulkIndicator As [Eq Bulk Item], ");
            Sql.Append("HistSpir.Hist_Plant As [Plant Name], Company.Name As [Equipment Manufacturer]");

            // Advisor builds add three columns and a LEFT OUTER JOIN to Abbrevsuppl, which needs a
            // fourth opening parenthesis. Rows whose company has no abbreviation remain, with a
            // NULL abbreviation.
            if (CurrentBuild.IsAdvisorBuild)
            { 
                Sql.Append(", Abbrevsuppl.AbbrevSupplName As [Eq Mfc Abbrev Name], SpirEquip.ObjectType As [Object Type], SpirEquip.EquipBom As [BOM title]");
                Sql.Append(" FROM ((((Spir INNER JOIN (SpirEquip INNER JOIN SerialSpirEquip ON SpirEquip.SPIREQUIPID = SerialSpirEquip.SpirEquipID) ");
                Sql.Append("ON Spir.SPIRID = SpirEquip.SpirId) LEFT JOIN SerialSpirEquip AS SerialSpirEquip_1 ON SerialSpirEquip.ParentID = SerialSpirEquip_1.SerialID) ");
                // The INNER JOINs to Company and HistSpir drop any serial row whose equipment has
                // no matching manufacturer company or whose SPIR has no HistSpir row.
                Sql.Append("INNER JOIN Company ON SpirEquip.EquipManuf = Company.COMPANYID) ");
                Sql.Append("LEFT OUTER JOIN Abbrevsuppl ON Company.Suppliercode = Abbrevsuppl.SupplCode) ");
                Sql.Append("INNER JOIN HistSpir ON HistSpir.SPIRID = Spir.SPIRID ");
            }
            else
            {
                Sql.Append(" FROM (((Spir INNER JOIN (SpirEquip INNER JOIN SerialSpirEquip ON SpirEquip.SPIREQUIPID = SerialSpirEquip.SpirEquipID) ");
                Sql.Append("ON Spir.SPIRID = SpirEquip.SpirId) LEFT JOIN SerialSpirEquip AS SerialSpirEquip_1 ON SerialSpirEquip.ParentID = SerialSpirEquip_1.SerialID) ");
                Sql.Append("INNER JOIN Company ON SpirEquip.EquipManuf = Company.COMPANYID) ");
                Sql.Append("INNER JOIN HistSpir ON HistSpir.SPIRID = Spir.SPIRID ");
            }

            // The ID list is written into the SQL text itself, so this command is created without
            // parameters.
            Sql.AppendFormat(" WHERE Spir.SPIRID IN ({0})", spirIdString);
            // Rows are sorted by the purchase-order-and-description value, then equipment, serial
            // number, tag and parent tag. The same ordering expression is used in both builds.
            Sql.Append(" ORDER BY PURCHASEORDER + ' - ' + Spir.SPIRDescrip, SpirEquip.EquipModel, SpirEquip.EquipType, SerialSpirEquip.SerialNumber, SerialSpirEquip.TAGNumber, SerialSpirEquip_1.TAGNumber");

            DbCommand myCmd = database.CreateSqlCommand(Sql.ToString());
            return database.ExecuteDataSet(myCmd).Tables[0];
        }

        #endregion GetSerialTagNumbers

        #region GetSerialTagNumbersEquipment
        /// <summary>
        /// Same column set and joins as GetSerialTagNumbers, restricted to one SPIR and one
        /// equipment record and bound through parameters.
        /// </summary>
        public DataTable GetSerialTagNumbersEquipment(int SpirID, double SpirEquipID)
        { 
            // Prepare a string with the SQL query containing the wanted property and value for the specified object
            System.Text.StringBuilder Sql = new System.Text.StringBuilder();

            if (CurrentBuild.IsAdvisorBuild)
            {
                Sql.Append("SELECT Spir.PURCHASEORDER + ' - '  + Spir.SPIRDescrip As [Advisor SPIR ref & SPIR description], ");
            }
            else
            {
                Sql.Append("SELECT SUPPLREF + ' - ' +  Spir.SPIRDescrip As [Supplier SPIR ref & SPIR description], ");
            }
            Sql.Append("SpirEquip.EquipModel As [Equipment description], ");
            Sql.Append("SpirEquip.EquipType As [Equipment Model/Type], ");
            Sql.Append("SerialSpirEquip.SerialID As [SerialID (DO NOT CHANGE)], ");
            if (CurrentBuild.IsAdvisorBuild)
            {
                Sql.Append("SerialSpirEquip.SerialNumber As [Manuf Serial No (max 30 char)], ");
            }
            else
            {
                Sql.Append("SerialSpirEquip.SerialNumber As [Supplier Serial No (max 30 char)], ");
            }
            Sql.Append("SerialSpirEquip.TAGNumber As [TAG No (max 30 char)], SerialSpirEquip.OperatorEquipNumber As [Functional Location (max 40 char)], ");
            Sql.Append("SerialSpirEquip_1.TAGNumber AS ParentTAG, SpirEquip.BulkIndicator As [Eq Bulk Item], ");
            Sql.Append("HistSpir.Hist_Plant As [Plant Name], Company.Name As [Equipment Manufacturer]");
            if (CurrentBuild.IsAdvisorBuild)
            { 
                Sql.Append(", Abbrevsuppl.AbbrevSupplName As [Eq Mfc Abbrev Name], SpirEquip.ObjectType As [Object Type], SpirEquip.EquipBom As [BOM title]");
                Sql.Append(" FROM ((((Spir INNER JOIN (SpirEquip INNER JOIN SerialSpirEquip ON SpirEquip.SPIREQUIPID = SerialSpirEquip.SpirEquipID) ");
                Sql.Append("ON Spir.SPIRID = SpirEquip.SpirId) LEFT JOIN SerialSpirEquip AS SerialSpirEquip_1 ON SerialSpirEquip.ParentID = SerialSpirEquip_1.SerialID) ");
                Sql.Append("INNER JOIN Company ON SpirEquip.EquipManuf = Company.COMPANYID) ");
                Sql.Append("LEFT OUTER JOIN Abbrevsuppl ON Company.Suppliercode = Abbrevsuppl.SupplCode) ");
                Sql.Append("INNER JOIN HistSpir ON HistSpir.SPIRID = Spir.SPIRID ");
            }
            else
            {
                Sql.Append(" FROM (((Spir INNER JOIN (SpirEquip INNER JOIN SerialSpirEquip ON SpirEquip.SPIREQUIPID = SerialSpirEquip.SpirEquipID) ");
                Sql.Append("ON Spir.SPIRID = SpirEquip.SpirId) LEFT JOIN SerialSpirEquip AS SerialSpirEquip_1 ON SerialSpirEquip.ParentID = SerialSpirEquip_1.SerialID) ");
                Sql.Append("INNER JOIN Company ON SpirEquip.EquipManuf = Company.COMPANYID) ");
                Sql.Append("INNER JOIN HistSpir ON HistSpir.SPIRID = Spir.SPIRID ");
            }
            // This text has no leading space. It relies on the preceding FROM fragment ending with
            // one.
            Sql.Append("WHERE spir.spirid = @SPIRID AND SpirEquip.SPIREQUIPID = @SpirEquipID ");
            Sql.Append("ORDER BY PURCHASEORDER + ' - ' + Spir.SPIRDescrip, SpirEquip.EquipModel, SpirEquip.EquipType, SerialSpirEquip.SerialNumber, SerialSpirEquip.TAGNumber, SerialSpirEquip_1.TAGNumber");

            // SpirEquipID is passed as a double. The parameter order SPIRID then SpirEquipID
            // matches the order of the placeholders in the WHERE clause.
            DbParameter[] dbparams = 
            {
                database.CreateParameter("@SPIRID", SpirID),
                database.CreateParameter("@SpirEquipID", SpirEquipID)
            };

            DbCommand myCmd = database.CreateSqlCommand(Sql.ToString(), dbparams);
            return database.ExecuteDataSet(myCmd).Tables[0];

        }
        #endregion GetSerialTagNumbersEquipment

        #region GetSparePartInformationAdv
        /// <summary>
        /// Returns every spare line of one SPIR with part, supplier, manufacturer, stock, advisor,
        /// EPC and review columns. The bracketed headings serve as display labels.
        /// </summary>
        public DataTable GetSparePartInformationAdv(int SpirId)
        {
            System.Data.DataSet ds;

            string sqlString = string.Empty;

            // Apart from how the lines are split, the two texts differ in whether TypeIndicator's
            // Index column is written plainly or quoted in square brackets.
            if (Espir_Data.Properties.Settings.Default.provstr == "System.Data.OleDb")
            {
                // The outer RIGHT JOIN keeps spare lines whose part has no type indicator, and
                // Material RIGHT JOIN keeps parts without a material group. OrigSpareManuf is
                // matched on company name, and Company RIGHT JOIN keeps supplier records without a
                // company. SpirSpare joins on both SupplierID and SparePartID, tying each line to
                // the supplier record of its own part.
                sqlString = "SELECT Spir.SPIRID AS [SPIR ID (DO NOT CHANGE)], " +
                            "SpirSpare.SPIRItemNo AS [Item no], Spir.PurchaseOrder AS [Equip Purch Order], " +
                            "Spir.SPIRDescrip AS [SPIR description], SparePart.SparePartID AS [Spare Part ID (DO NOT CHANGE)], " +
                            "SparePart.SpareDescr AS [Spare Part Description], " +
                            "SpareSuppl.SupplOrderNumb AS [Equipment manufacturer part no], " +
                            "Company.Name AS [Equipment manufacturer name], Company.SupplierCode AS [Equipment manufacturer code], " +
                            "SparePart.ManufactOrderNo AS [Original manufacturer part no (max 40 char)], " +
                            "SparePart.Manufact AS [Original manufacturer name (max 30 char)], " +
                            "OrigSpareManuf.SupplierCode AS [Original manufacturer code], " +
                            "SparePart.dimension AS [Dimension (max 32 char)], " +
                            "SparePart.sparepartmaterial AS [Material (max 40 char)], " +
                            "SparePart.hazardous AS [Hazardous (max 40 char)], " +
                            "SparePart.ShelfLife AS [Shelf Life (max 18 char)], SparePart.userdef1 AS [Userdef1 (max 255 char)], " +
                            "SparePart.userdef2 AS [Userdef2 (max 255 char)], SparePart.AdvArtNo AS [Article Number], " +
                            "TypeIndicator.Index AS [Spare Part Indicator], Material.GROUPCODE AS [Material Group], " +
                            "SpareSuppl.SupplPrice AS [Unit price], SpareSuppl.Currency AS [Unit currency], " +
                            "SpareSuppl.SupplDelivTime AS [Delivery time], SpareSuppl.LeadTimeType AS [Delivery time type], " +
                            "SpirSpare.SupplCom AS [Supplier commission (max 8 char)], SpirSpare.SupplInit AS [Supplier initial (max 8 char)], " +
                            "SpirSpare.SupplNorm AS [Supplier normal operation (max 8 char)], " +
                            "SpirSpare.AdvCom AS [Advisor commission (max 8 char)], " +
                            "SpirSpare.AdvInit AS [Advisor initial (max 8 char)], " +
                            "SpirSpare.AdvNorm AS [Advisor normal operation (max 8 char)], " +
                            "SpirSpare.OrderQnty AS [Order quantity (number)], " +
                            "SparePart.MinimalStock AS [Minimum stock (number)], " +
                            "SparePart.EmergencyStock AS [Emergency stock (number)], 0 AS [Total no of parts in project], " +
                            "SparePart.Measure AS [Unit of Measure], " +
                            "SpirSpare.EPCCom AS [EPC commission (max 8 char)], " +
                            "SpirSpare.EPCInit As [EPC initial (max 8 char)], " +
                            "SpirSpare.EPCNorm As [EPC normal operation (max 8 char)], " +
                            "SpareSuppl.EPCArtNo As [EPC Article Number (max 20 char)], " +
                            "SparePart.SAPMMArtNo As [SAP MM Article Number (max 12 char)], " +
                            "SpirSpare.SpirSpareReviewComments AS [Review Comments (memo)] " +
                            "FROM TypeIndicator RIGHT JOIN " +
                            "(Spir INNER JOIN (((Material RIGHT JOIN (SparePart LEFT JOIN OrigSpareManuf ON SparePart.Manufact = OrigSpareManuf.CompanyName) " +
                            "ON Material.GROUPCODE = SparePart.Material) INNER JOIN (Company RIGHT JOIN SpareSuppl ON Company.COMPANYID = SpareSuppl.CompanyID) " +
                            "ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) " +
                            "ON Spir.SPIRID = SpirSpare.SpirID) ON TypeIndicator.TypeIndicatorID = SparePart.TypeIndicatorID " +
                            "WHERE spir.spirid = @SPIRID " +
                            "ORDER BY SpirSpare.SPIRItemNo, PURCHASEORDER, Spir.SPIRDescrip";
            }
            else
            {
                sqlString = "SELECT Spir.SPIRID AS [SPIR ID (DO NOT CHANGE)], " +
                            "SpirSpare.SPIRItemNo AS [Item no], Spir.PurchaseOrder AS [Equip Purch Order], " +
                            "Spir.SPIRDescrip AS [SPIR description], SparePart.SparePartID AS [Spare Part ID (DO NOT CHANGE)], " +
                            "SparePart.SpareDescr AS [Spare Part Description], " +
                            "SpareSuppl.SupplOrderNumb AS [Equipment manufacturer part no], " +
                            "Company.Name AS [Equipment manufacturer name], Company.SupplierCode AS [Equipment manufacturer code], " +
                            "SparePart.ManufactOrderNo AS [Original manufacturer part no (max 40 char)], " +
                            "SparePart.Manufact AS [Original manufacturer name (max 30 char)], " +
                            "OrigSpareManuf.SupplierCode AS [Original manufacturer code], " +
                            "SparePart.dimension AS [Dimension (max 32 char)], " +
                            "SparePart.sparepartmaterial AS [Material (max 40 char)], " +
                            "SparePart.hazardous AS [Hazardous (max 40 char)], " +
                            "SparePart.ShelfLife AS [Shelf Life (max 18 char)], " +
                            "SparePart.userdef1 AS [Userdef1 (max 255 char)], " +
                            "SparePart.userdef2 AS [Userdef2 (max 255 char)], SparePart.AdvArtNo AS [Article Number], " +
                            "TypeIndicator.[Index] AS [Spare Part Indicator], Material.GROUPCODE AS [Material Group], " +
                            "SpareSuppl.SupplPrice AS [Unit price], SpareSuppl.Currency AS [Unit currency], " +
                            "SpareSuppl.SupplDelivTime AS [Delivery time], SpareSuppl.LeadTimeType AS [Delivery time type], " +
                            "SpirSpare.SupplCom AS [Supplier commission (max 8 char)], SpirSpare.SupplInit AS [Supplier initial (max 8 char)], " +
                            "SpirSpare.SupplNorm AS [Supplier normal operation (max 8 char)], SpirSpare.AdvCom AS [Advisor commission (max 8 char)], " +
                            "SpirSpare.AdvInit AS [Advisor initial (max 8 char)], SpirSpare.AdvNorm AS [Advisor normal operation (max 8 char)], " +
                            "SpirSpare.OrderQnty AS [Order quantity (number)], " +
                            "SparePart.MinimalStock AS [Minimum stock (number)], " +
                            "SparePart.EmergencyStock AS [Emergency stock (number)], 0 AS [Total no of parts in project], " +
                            "SparePart.Measure AS [Unit of Measure], " +
                            "SpirSpare.EPCCom AS [EPC commission (max 8 char)], " +
                            "SpirSpare.EPCInit As [EPC initial (max 8 char)], " +
                            "SpirSpare.EPCNorm As [EPC normal operation (max 8 char)], " +
                            "SpareSuppl.EPCArtNo As [EPC Article Number (max 20 char)], " +
                            "SparePart.SAPMMArtNo As [SAP MM Article Number (max 12 char)], " +
                            "SpirSpare.SpirSpareReviewComments AS [Review Comments (memo)] " +
                            "FROM TypeIndicator RIGHT JOIN " +
                            "(Spir INNER JOIN (((Material RIGHT JOIN (SparePart LEFT JOIN OrigSpareManuf ON SparePart.Manufact = OrigSpareManuf.CompanyName) " +
                            "ON Material.GROUPCODE = SparePart.Material) INNER JOIN (Company RIGHT JOIN SpareSuppl ON Company.COMPANYID = SpareSuppl.CompanyID) " +
                            "ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) " +
                            "ON Spir.SPIRID = SpirSpare.SpirID) ON TypeIndicator.TypeIndicatorID = SparePart.TypeIndicatorID " +
                            "WHERE spir.spirid = @SPIRID " +
                            "ORDER BY SpirSpare.SPIRItemNo, PURCHASEORDER, Spir.SPIRDescrip";
            }
            DbParameter dbParam =
                database.CreateParameter("@SPIRID", SpirId);

            DbCommand cmd = database.CreateSqlCommand(sqlString, dbParam);
            // The single SELECT fills the first table of the returned DataSet. An unknown SPIR
            // yields an empty table, not null.
            ds = database.ExecuteDataSet(cmd);
            return ds.Tables[0];
        }
        #endregion GetSparePartInformationAdv

        #region GetSparePartInformationSuppl
        /// <summary>
        /// Supplier-side counterpart of GetSparePartInformationAdv.
        /// </summary>
        public DataTable GetSparePartInformationSuppl(int SpirId)
        {
            System.Data.DataSet ds;

            string sqlString = string.Empty;

            // Both branches carry the same column list, joins and ordering, so a change to this
            // query has to be made in both.
            if (Espir_Data.Properties.Settings.Default.provstr == "System.Data.OleDb")
            {
                // Compared with the advisor query, this one adds Supplier SPIR ref and shows
                // TypeIndicator and Material descriptions instead of Index and GROUPCODE. It
                // leaves out the EPC, SAP MM and review columns and sorts by SupplRef instead of
                // PurchaseOrder.
                sqlString = "SELECT Spir.SPIRID AS [SPIR ID (DO NOT CHANGE)], SpirSpare.SPIRItemNo AS [Item no], SPIR.SupplRef AS [Supplier SPIR ref], " +
                "Spir.PurchaseOrder AS [Equip Purch Order], Spir.SPIRDescrip AS [SPIR description], " +
                "SparePart.SparePartID AS [Spare Part ID (DO NOT CHANGE)], SparePart.SpareDescr AS [Spare Part Description], " +
                "SpareSuppl.SupplOrderNumb AS [Equipment manufacturer part no], Company.Name AS [Equipment manufacturer name], Company.SupplierCode AS [Equipment manufacturer code], " +
                "SparePart.ManufactOrderNo AS [Original manufacturer part no (max 40 char)], SparePart.Manufact AS [Original manufacturer name (max 30 char)], " +
                "OrigSpareManuf.SupplierCode AS [Original manufacturer code], SparePart.dimension AS [Dimension (max 32 char)], " +
                "SparePart.sparepartmaterial AS [Material (max 40 char)], SparePart.hazardous AS [Hazardous (max 40 char)], SparePart.ShelfLife AS [Shelf Life (max 18 char)], " +
                "SparePart.userdef1 AS [Userdef1 (max 255 char)], SparePart.userdef2 AS [Userdef2 (max 255 char)], SparePart.AdvArtNo AS [Article Number], TypeIndicator.Description AS [Spare Part Indicator], " +
                "Material.description AS [Material Group], SpareSuppl.SupplPrice AS [Unit price], SpareSuppl.Currency AS [Unit currency], SpareSuppl.SupplDelivTime AS [Delivery time], " +
                "SpareSuppl.LeadTimeType AS [Delivery time type], SpirSpare.SupplCom AS [Supplier commission (max 8 char)], SpirSpare.SupplInit AS [Supplier initial (max 8 char)], " +
                "SpirSpare.SupplNorm AS [Supplier normal operation (max 8 char)], SpirSpare.AdvCom AS [Advisor commission (max 8 char)], SpirSpare.AdvInit AS [Advisor initial (max 8 char)], " +
                "SpirSpare.AdvNorm AS [Advisor normal operation (max 8 char)], SpirSpare.OrderQnty AS [Order quantity (number)], " +
                "SparePart.MinimalStock AS [Minimum stock (number)], SparePart.EmergencyStock AS [Emergency stock (number)], 0 AS [Total no of parts in project], " +
                "SparePart.Measure AS [Unit of Measure] " +
                "FROM TypeIndicator RIGHT JOIN " +
                "(Spir INNER JOIN (((Material RIGHT JOIN (SparePart LEFT JOIN OrigSpareManuf ON SparePart.Manufact = OrigSpareManuf.CompanyName) " +
                "ON Material.GROUPCODE = SparePart.Material) INNER JOIN (Company RIGHT JOIN SpareSuppl ON Company.COMPANYID = SpareSuppl.CompanyID) " +
                "ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) " +
                "ON Spir.SPIRID = SpirSpare.SpirID) ON TypeIndicator.TypeIndicatorID = SparePart.TypeIndicatorID " +
                "WHERE spir.spirid =@SPIRID" + " ORDER BY SpirSpare.SPIRItemNo, SPIR.SupplRef, Spir.SPIRDescrip";
            }
            else
            {
                sqlString = "SELECT Spir.SPIRID AS [SPIR ID (DO NOT CHANGE)], SpirSpare.SPIRItemNo AS [Item no], SPIR.SupplRef AS [Supplier SPIR ref], " +
                "Spir.PurchaseOrder AS [Equip Purch Order], Spir.SPIRDescrip AS [SPIR description], " +
                "SparePart.SparePartID AS [Spare Part ID (DO NOT CHANGE)], SparePart.SpareDescr AS [Spare Part Description], " +
                "SpareSuppl.SupplOrderNumb AS [Equipment manufacturer part no], Company.Name AS [Equipment manufacturer name], Company.SupplierCode AS [Equipment manufacturer code], " +
                "SparePart.ManufactOrderNo AS [Original manufacturer part no (max 40 char)], SparePart.Manufact AS [Original manufacturer name (max 30 char)], " +
                "OrigSpareManuf.SupplierCode AS [Original manufacturer code], SparePart.dimension AS [Dimension (max 32 char)], " +
                "SparePart.sparepartmaterial AS [Material (max 40 char)], SparePart.hazardous AS [Hazardous (max 40 char)], SparePart.ShelfLife AS [Shelf Life (max 18 char)], " +
                "SparePart.userdef1 AS [Userdef1 (max 255 char)], SparePart.userdef2 AS [Userdef2 (max 255 char)], SparePart.AdvArtNo AS [Article Number], TypeIndicator.Description AS [Spare Part Indicator], " +
                "Material.description AS [Material Group], SpareSuppl.SupplPrice AS [Unit price], SpareSuppl.Currency AS [Unit currency], SpareSuppl.SupplDelivTime AS [Delivery time], " +
                "SpareSuppl.LeadTimeType AS [Delivery time type], SpirSpare.SupplCom AS [Supplier commission (max 8 char)], SpirSpare.SupplInit AS [Supplier initial (max 8 char)], " +
                "SpirSpare.SupplNorm AS [Supplier normal operation (max 8 char)], SpirSpare.AdvCom AS [Advisor commission (max 8 char)], SpirSpare.AdvInit AS [Advisor initial (max 8 char)], " +
                "SpirSpare.AdvNorm AS [Advisor normal operation (max 8 char)], SpirSpare.OrderQnty AS [Order quantity (number)], " +
                "SparePart.MinimalStock AS [Minimum stock (number)], SparePart.EmergencyStock AS [Emergency stock (number)], 0 AS [Total no of parts in project], " +
                "SparePart.Measure AS [Unit of Measure] " +
                "FROM TypeIndicator RIGHT JOIN " +
                "(Spir INNER JOIN (((Material RIGHT JOIN (SparePart LEFT JOIN OrigSpareManuf ON SparePart.Manufact = OrigSpareManuf.CompanyName) " +
                "ON Material.GROUPCODE = SparePart.Material) INNER JOIN (Company RIGHT JOIN SpareSuppl ON Company.COMPANYID = SpareSuppl.CompanyID) " +
                "ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) " +
                "ON Spir.SPIRID = SpirSpare.SpirID) ON TypeIndicator.TypeIndicatorID = SparePart.TypeIndicatorID " +
                "WHERE spir.spirid =@SPIRID" + " ORDER BY SpirSpare.SPIRItemNo, SPIR.SupplRef, Spir.SPIRDescrip";
            }
            DbParameter dbParam =
                database.CreateParameter("@SPIRID", SpirId);

            DbCommand cmd = database.CreateSqlCommand(sqlString, dbParam);
            ds = database.ExecuteDataSet(cmd);
            return ds.Tables[0];
        }
        #endregion GetSparePartInformationSuppl


        #region MoveAllUnasignedSpirsInProjectToArchive

        /// <summary>
        /// Replacement connection used only by MoveAllUnasignedSpirsInProjectToArchive. It stays
        /// null until SetDatabaseForTesting is called.
        /// </summary>
        private IDatabase testDatabase;

        /// <summary>
        /// Rejects null, so once this has been called, testDatabase always holds an object and
        /// takes precedence over the shared static database.
        /// </summary>
        public void SetDatabaseForTesting(IDatabase database)
        {
            if (database == null)
            {
                throw new InvalidOperationException("The database that was set for testing was null.");
            }

            testDatabase = database;
        }

        /// <summary>
        /// Gives every SPIR in the project whose UserCode is NULL a fixed user code: int.MaxValue
        /// in non-supplier builds and 1 in supplier builds.
        /// </summary>
        public void MoveAllUnasignedSpirsInProjectToArchive(string projectCode)
        {
            IDatabase db;
            // The static database is fetched again if it is still null, unless a testing database
            // has been set.
            if (testDatabase == null)
            {
                if (database == null)
                {
                    Database.GetInstance(ref database);
                }
                db = database;
            }
            else
            {
                db = testDatabase;
            }

            if (!CurrentBuild.IsSupplierBuild)
            {
                List<DbParameter> parameters = new List<DbParameter>()
                {
                    db.CreateParameter("@USERCODE", int.MaxValue),
                    db.CreateParameter("@PROJCODE", projectCode)
                };

                // The update runs before the count is checked, and no transaction is opened here.
                // When the exception below is raised, the rows are already updated.
                DbCommand setUserCodeCommand = db.CreateSqlCommand("UPDATE Spir SET USERCODE = @USERCODE WHERE ProjectCode = @PROJCODE AND USERCODE IS NULL", parameters);

                int spirsUpdated = db.ExecuteNonQuery(setUserCodeCommand);

                // In non-supplier builds, any updated row makes this throw
                // IllegalSpirMovementException carrying the project code and the number of rows
                // changed. Example: three NULL-coded SPIRs lead to an exception with a count of 3.
                if (spirsUpdated > 0)
                {
                    throw new IllegalSpirMovementException(projectCode, spirsUpdated);
                }
            }
            else
            {
                // Supplier builds use 1 as the code and ignore the number of rows changed, so no
                // exception is raised on this path.
                List<DbParameter> parameters = new List<DbParameter>()
                {
                    db.CreateParameter("@USERCODE", 1),
                    db.CreateParameter("@PROJCODE", projectCode)
                };

                DbCommand setUserCodeCommand = db.CreateSqlCommand("UPDATE Spir SET USERCODE = @USERCODE WHERE ProjectCode = @PROJCODE AND USERCODE IS NULL", parameters);

                db.ExecuteNonQuery(setUserCodeCommand);
            }
        }

        #endregion

        #region GetUserCode
        /// <summary>
        /// Returns the SPIR's UserCode widened to Int64, or 0 when the SPIR does not exist or its
        /// UserCode is NULL.
        /// </summary>
        public Int64 GetUserCode(Int32 spirid)
        {
            if (database == null)
            {
                Database.GetInstance(ref database);
            }
            // Prepare a string with the SQL query containing the wanted property and value for the specified object
            StringBuilder Sql = new StringBuilder();
            Sql.Append("SELECT UserCode ");
            Sql.Append("From spir ");
            Sql.Append("WHERE SPIRID = @SPIRID");

            DbParameter dbParam =
                database.CreateParameter("@SPIRID", spirid);

            using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(Sql.ToString(),dbParam)))
            {
                if (dr.Read())
                {
                    // The IsDBNull check keeps Convert.ToInt64 away from DBNull, which it cannot
                    // convert.
                    if (!dr.IsDBNull(0))
                    {
                        return Convert.ToInt64(dr[0]);
                    }
                }
                database.CloseAndDispose(dr);
            }
            return 0;
        }
        #endregion GetUserCode

        #region GetRoleCode

        /// <summary>
        /// Looks up the role code of the user who owns the SPIR by matching UserRoles.Role against
        /// Roles.RoleDescr. Returns Int32.MaxValue when no role matches.
        /// </summary>
        public Int32 GetRoleCode(Int32 spirid)
        {

            if (database == null)
            {
                Database.GetInstance(ref database);
            }
            // Int32.MaxValue is the result when the query returns no rows.
            Int32 tmpIndex = Int32.MaxValue;

            string sql = "SELECT Roles.RoleCode ";
            // Roles is joined through the WHERE condition on the description, while Spir and
            // UserRoles are joined on UserCode. A user with no role row, or a role whose text has
            // no match in Roles, produces no rows.
            sql += "FROM Roles, Spir INNER JOIN UserRoles ON Spir.UserCode = UserRoles.UserCode ";
            sql += "WHERE  Roles.RoleDescr = UserRoles.Role ";
            sql += "AND Spir.SPIRID = @SPIRID";

            DbParameter[] dbParam =
              {
                database.CreateParameter("@SPIRID", spirid)
              };

            using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql, dbParam)))
            {
                // Every row is read and each overwrites tmpIndex, so the last row wins. Example:
                // rows 2 then 5 give 5. With no ORDER BY, the database decides which row comes
                // last.
                while (dr.Read())
                {
                    tmpIndex = Convert.ToInt32(dr[0]);
                }
                database.CloseAndDispose(dr);
            }


            return tmpIndex;
        }
        #endregion GetRoleCode

        #region UpdateCompanyID
        /// <summary>
        /// Moves every SPIR from one equipment supplier company to another across all projects,
        /// since there is no project filter.
        /// </summary>
        public void UpdateCompanyID(int NewCompanyID, int OldCompanyID)
        {
            
            string sql = "UPDATE SPIR SET EquipmSuppl = @NEWCOMPANYID Where EquipmSuppl = @OLDCOMPANYID";
            DbParameter[] dbparams =   {
            database.CreateParameter("@NEWCOMPANYID",NewCompanyID),
            database.CreateParameter("@OLDCOMPANYID",OldCompanyID)
            };

            database.ExecuteNonQuery(database.CreateSqlCommand(sql,dbparams));

        }
        #endregion UpdateCompanyID

        #region UpdateFocalPointSupplCompanyID
        /// <summary>
        /// Sets the same focal point text on every SPIR of the given equipment supplier, in every
        /// project.
        /// </summary>
        public void UpdateFocalPointSuppl(int EquipmentSuppl,string FocalpointSuppl)
        {

            string sql = "UPDATE SPIR SET FocalPointSuppl = @FOCALPOINTSUPPL Where EquipmSuppl = @EQUIPMENTSUPPL";
            DbParameter[] dbparams =   {
            database.CreateParameter("@FOCALPOINTSUPPL",FocalpointSuppl),
            database.CreateParameter("@EQUIPMENTSUPPL",EquipmentSuppl)
            };

            database.ExecuteNonQuery(database.CreateSqlCommand(sql,dbparams));

        }
        #endregion
        
        #region IncrementSpareItems
        /// <summary>
        /// Returns one more than the highest SPIRItemNo of the SPIR's spare lines, and also stores
        /// that value in SPIR.SpareItems.
        /// </summary>
        public int IncrementSpareItems(int SpirID)
        {
            // Method to increment the amount of spareparts (an taggen) in the project
            // This is to ensure that the items added have the right ID

            int newID = 0;

            // The SPIR ID is an int concatenated into the text, so this command has no parameters.
            string sql = "SELECT Max(SPIRItemNo) AS aantal FROM SpirSpare WHERE spirid = " + SpirID;
            using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql)))
            {
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // MAX over no rows gives one row holding DBNull, whose ToString() is
                        // empty. That row leaves newID at 0, so a SPIR without spares gets 1.
                        if (dr[0].ToString() != String.Empty)
                        {
                            newID = Convert.ToInt32(dr[0]);
                        }
                    }
                }
                database.CloseAndDispose(dr);
            }
            // Example: highest item number 14 gives 15, which is both stored and returned.
            newID += 1;
            // The read and the update are separate commands with no transaction opened around them
            // here.
            sql = "UPDATE SPIR SET SPAREITEMS = " + newID + " WHERE spirid = " + SpirID;

            database.ExecuteNonQuery(database.CreateSqlCommand(sql));

            return newID;

        }
        #endregion IncrementSpareItems

        #region FillDataRecord

        /// <summary>
        /// Returns a Spir object filled with data from the current record.
        /// </summary>
        /// <param name="myDataRecord">The IDataRecord from which the object's data will be read</param>
        /// <returns></returns>
        private static Spir FillDataRecord(IDataRecord myDataRecord)
        {
            // Ordinals follow the getFullSpir and getdtSpir column list. SpirDescrip (4),
            // LastRevision (10) and ProjectCode (12) are read without an IsDBNull check, so a NULL
            // in any of those columns makes the typed getter throw before the optional fields are
            // read.
            Spir spir = new Spir();

            // Required values
            spir.SpirDescrip = myDataRecord.GetString(4);

            spir.LastRevision = myDataRecord.GetString(10);

            spir.ProjectCode = myDataRecord.GetString(12);

            // Optional values
            if (!myDataRecord.IsDBNull(0))
            {
                spir.SpirID = myDataRecord.GetInt32(0);
            }
            if (!myDataRecord.IsDBNull(1))
            {
                spir.EquipmSuppl = myDataRecord.GetInt32(1);
            }
            if (!myDataRecord.IsDBNull(2))
            {
                spir.FocalPointSuppl = myDataRecord.GetString(2);
            }
            if (!myDataRecord.IsDBNull(3))
            {
                spir.SupplRef = myDataRecord.GetString(3);
            }
         
            if (!myDataRecord.IsDBNull(5))
            {
                spir.Remarks = myDataRecord.GetString(5);
            }
            if (!myDataRecord.IsDBNull(6))
            {
                spir.SparePartAdvisor = myDataRecord.GetString(6);
            }
            if (!myDataRecord.IsDBNull(7))
            {
                spir.SubmitDateSuppl = myDataRecord.GetDateTime(7);
            }
            if (!myDataRecord.IsDBNull(8))
            {
                spir.SpirIDSuppl = myDataRecord.GetInt32(8);
            }
            if (!myDataRecord.IsDBNull(9))
            {
                spir.AdvSpirNo = myDataRecord.GetString(9);
            }
            if (!myDataRecord.IsDBNull(10))
            {
                spir.LastRevision = myDataRecord.GetString(10);
            }
         
            if (!myDataRecord.IsDBNull(12))
            {
                spir.ProjectCode = myDataRecord.GetString(12);
            }
            if (!myDataRecord.IsDBNull(13))
            {
                spir.PurchaseOrder = myDataRecord.GetString(13);
            }
            if (!myDataRecord.IsDBNull(14))
            {
                spir.SpareItems = myDataRecord.GetInt32(14);
            }
            if (!myDataRecord.IsDBNull(15))
            {
                spir.OrgCurrency = myDataRecord.GetString(15);
            }
            if (!myDataRecord.IsDBNull(16))
            {
                spir.ExportProgressControl = myDataRecord.GetBoolean(16);
            }
            if (!myDataRecord.IsDBNull(17))
            {
                spir.UserCode = myDataRecord.GetInt32(17);
            }
            if (!myDataRecord.IsDBNull(18))
            {
                spir.SPIRReviewComments = myDataRecord.GetString(18);
            }
            // IsFull true marks the object as carrying the full record. FillDataRecordForTreeView
            // sets it to false for summary rows.
            spir.IsFull = true;
            return spir;
        }

        /// <summary>
        /// Returns a Spir object filled with data from the current record.
        /// </summary>
        /// <param name="myDataRecord">The IDataRecord from which the object's data will be read</param>
        /// <returns></returns>
        private static Spir FillDataRecordForTreeView(IDataRecord myDataRecord)
        {
            // Ordinals follow the tree-view query: 0 SpirID, 1 PurchaseOrder, 2 SpirDescrip, 3
            // UserCode, 4 to 8 the counts, 9 SupplRef.
            Spir spir = new Spir();

            // SpirID and SpirDescrip are read without a null check, so both columns must be
            // non-NULL for every summary row.
            spir.SpirID = myDataRecord.GetInt32(0);

            // The text values are trimmed so that any padding stored with them does not reach the
            // Spir.
            spir.SpirDescrip = myDataRecord.GetString(2).Trim();

            if (!myDataRecord.IsDBNull(1))
            {
                spir.PurchaseOrder = myDataRecord.GetString(1).Trim();
            }
            if (!myDataRecord.IsDBNull(3))
            {
                spir.UserCode = myDataRecord.GetInt32(3);
            }

            if (!myDataRecord.IsDBNull(4))
            {
                // Count columns come from LEFT JOINs and are NULL when no child rows match.
                // Skipping them leaves those properties at their defaults.
                spir.LngTeller = myDataRecord.GetInt32(4);
            }
            if (!myDataRecord.IsDBNull(5))
            {
                spir.LngOrdered = myDataRecord.GetInt32(5);
            }
            if (!myDataRecord.IsDBNull(6))
            {
                spir.LngOrderQty = myDataRecord.GetInt32(6);
            }
            if (!myDataRecord.IsDBNull(7))
            {
                spir.LngReady = myDataRecord.GetInt32(7);
            }
            if (!myDataRecord.IsDBNull(8))
            {
                spir.EquipCount = myDataRecord.GetInt32(8);
            }
            if (!myDataRecord.IsDBNull(9))
            {
                spir.SupplRef = myDataRecord.GetString(9).Trim();
            }
            // Marks the object as a summary. It lacks the remarks, dates, currency and other
            // fields that only FillDataRecord sets.
            spir.IsFull = false;
            return spir;
        }
        #endregion FillDataRecord


        #region GetLastProgressOfSpir

        /// <summary>
        /// Gets the oldest progress record's date for the passed in spir and returns
        /// this as a date time.
        /// </summary>
        /// <param name="SpirID">The index of the spir.</param>
        /// <returns>DateTime.MaxValue, if none found, otherwise the date.</returns>
        public DateTime GetLastProgressOfSPIR(int SpirID)
        {
            // DateTime.MaxValue is the result when the SPIR has no progress rows.
            DateTime retVal=DateTime.MaxValue;
            // MIN picks the earliest Checkdate. An aggregate without GROUP BY returns one row even
            // when no progress rows match, holding NULL in that case.
            string sqlString = "SELECT MIN(Checkdate) FROM Progress WHERE (spirID = @spirID)";

            DbParameter[] dbparams =
            {
                database.CreateParameter("@spirID",SpirID)
            };

            using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sqlString,dbparams)))
            {
                // The IsDBNull test handles the NULL row that the aggregate returns when no
                // progress rows match.
                if (dr.Read() && !dr.IsDBNull(0))
                {
                    retVal = Convert.ToDateTime(dr[0]);
                }
                database.CloseAndDispose(dr);
            }
            return retVal ;
        }
        #endregion GetLastProgressOfSpir

        #region DeleteSpir

        /// <summary>
        /// Deletes the SPIR's Progress rows and then the SPIR row, as one transaction. Other tables
        /// keyed by SPIRID are not touched here.
        /// </summary>
        public void DeleteSpir(Spir spir)
        {
            string sqlString = string.Empty;
            // OleDb uses a DbTransaction from the database object. Other providers use a
            // System.Transactions CommittableTransaction that the database enlists.
            if (Espir_Data.Properties.Settings.Default.provstr == "System.Data.OleDb")
            {
                DbTransaction trAdvisor = database.BeginTransaction();
                try
                {

                    // Progress rows are removed before the SPIR row itself, so no progress row is
                    // left pointing to a SPIR that no longer exists.
                    sqlString = " DELETE FROM Progress WHERE SPIRID = " + spir.SpirID;
                    database.ExecuteNonQuery(trAdvisor, database.CreateSqlCommand(sqlString));

                    sqlString = " DELETE FROM SPIR WHERE SPIRID = " + spir.SpirID;
                    database.ExecuteNonQuery(trAdvisor, database.CreateSqlCommand(sqlString));

                    // Both deletes become permanent only here. Any failure before this point rolls
                    // both back.
                    trAdvisor.Commit();
                }
                catch
                {
                    // The exception is rethrown after the rollback, so callers still see the
                    // original failure.
                    trAdvisor.Rollback();
                    throw;
                }
                finally
                {
                    // The transaction is handed back to the database object before being disposed,
                    // whether the deletes succeeded or failed.
                    database.ReturnTransaction(trAdvisor);
                    trAdvisor.Dispose();
                }

            }
            else
            {
                System.Transactions.CommittableTransaction com = new System.Transactions.CommittableTransaction();
                try
                {

                    // The database's connection is enlisted in com before the deletes, so the two
                    // statements run inside it.
                    database.EnlistTransaction(com);

                    sqlString = " DELETE FROM Progress WHERE SPIRID = " + spir.SpirID;
                    database.ExecuteNonQuery(com, database.CreateSqlCommand(sqlString));

                    sqlString = " DELETE FROM SPIR WHERE SPIRID = " + spir.SpirID;
                    database.ExecuteNonQuery(com, database.CreateSqlCommand(sqlString));

                    com.Commit();
                }
                catch
                {
                    com.Rollback();
                    throw;
                }
                finally
                {
                    com.Dispose();
                }
            }

        }
        #endregion DeleteSpir

        #region getSpirID
        /// <summary>
        /// Returns the ID of a SPIR with this purchase order in any project, or 0 when none exists.
        /// </summary>
        public int getSpirID(string purchaseOrder)
        {
            int tmpResult = 0;
            string sqlStatement = "SELECT SpirID FROM SPIR WHERE PurchaseOrder = @PurchaseOrder";

            DbParameter dbParam =
                database.CreateParameter("@PurchaseOrder", purchaseOrder);

            // ExecuteScalar yields null when no row matches, and Convert.ToInt32(null) returns 0,
            // which gives the not-found result.
            tmpResult = Convert.ToInt32(database.ExecuteScalar(database.CreateSqlCommand(sqlStatement, dbParam)));

            return tmpResult;

        }
        #endregion getSpirID

        #region SPIRCount
        /// <summary>
        /// Returns true when a SPIR with this ID exists in the given project.
        /// </summary>
        public bool SPIRCount(int spirid, string projectcode)
        {
            bool retVal = false;
            int t = -1;

            string sql = "SELECT  count(*) FROM Spir WHERE ProjectCode=@ProjectCode and SpirID=@SpirID";
            
            DbParameter[] dbparams = 
            {
                database.CreateParameter("@ProjectCode", projectcode),
                database.CreateParameter("@SpirID", spirid),
            };

            // As in PurchaseOrderUnique, the direct cast requires the count to come back as a
            // boxed Int32.
            t = (int)database.ExecuteScalar(database.CreateSqlCommand(sql,dbparams));

            if (t > 0)
            {
                retVal = true;
            }
            return retVal;


        }
        #endregion SPIRCount
        
        #region FindSPIRID
        /// <summary>
        /// Returns the ID of the first SPIR matching project and purchase order, and also
        /// description when one is given. Returns 0 when nothing matches.
        /// </summary>
        public int FindSPIRID(String PurchaseOrder, String SpirDescription, String ProjectCode)
        {
            //Find SPIRID for the equipment defined
            int tempID=0;
            string sql=string.Empty;
            DbParameter[] dbparams;

            // Only an empty string skips the description test. A null description goes to the
            // second branch and is bound as the description value.
            if (SpirDescription == String.Empty)
            {
                sql = "Select SPIRID FROM Spir WHERE ProjectCode=@ProjectCode AND PurchaseOrder=@PurchaseOrder";
                dbparams = new DbParameter[] 
                {
                    database.CreateParameter("@ProjectCode",ProjectCode),
                    database.CreateParameter("@PurchaseOrder",PurchaseOrder)
                };
            }
            else
            {
                    sql = "Select SPIRID FROM Spir WHERE ProjectCode=@ProjectCode AND SPIRDescrip=@SPIRDescrip AND PurchaseOrder=@PurchaseOrder";
                    // The parameter order ProjectCode, SPIRDescrip, PurchaseOrder follows the
                    // placeholder order in the SQL, as positional binding requires.
                    dbparams = new DbParameter[] 
                {
                    database.CreateParameter("@ProjectCode",ProjectCode),
                    database.CreateParameter("@SPIRDescrip",SpirDescription),
                    database.CreateParameter("@PurchaseOrder",PurchaseOrder)
                };
            }
            
            using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql,dbparams)))
            {
                // Only the first row is read, so if several SPIRs match, the one the database
                // returns first is chosen.
                if(dr.Read())
                {
                    tempID = Convert.ToInt32(dr[0]);
                }
                database.CloseAndDispose(dr);
            }

            return tempID;
        }
        #endregion FindSPIRID
    }
}
