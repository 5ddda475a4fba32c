/*
 * Reads and writes spare part rows through one static database helper. It loads single parts or
 * lists of parts by spir or article number, finds and merges duplicate article numbers, maintains
 * SAP fields, runs searches and checks uniqueness. Most methods build SQL text and a DbParameter
 * array, turn them into a command with database.CreateSqlCommand, and run it with ExecuteReader,
 * ExecuteDataSet, ExecuteScalar or ExecuteNonQuery; readers go to database.CloseAndDispose once
 * read. Several paths branch on the configured provider string. OleDb gets Access-style SQL and a
 * helper-supplied DbTransaction, while other providers get UPDATE…FROM syntax and a
 * System.Transactions CommittableTransaction. Saving a part runs BuildQuery, which normalises the
 * part and picks INSERT or UPDATE, and then SaveSparePart copies the new article number to the
 * part's merged siblings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text;
using System.Collections;
using System.Transactions;

using Espir_Properties;
using Espir_Data.Properties;

namespace Espir_Data
{
	/// <summary>
	/// Every instance shares the four static helpers below, so two instances use the same database
	/// helper, base tables and id generator.
	/// </summary>
	public class SparePartData
	{
		/// <summary>
		/// True when the configured provider name is the OleDb one. FillAdvArtNumbers uses it to
		/// choose between Access trim() and SQL Server LTRIM(RTRIM()); other methods compare
		/// Settings.Default.provstr directly.
		/// </summary>
		public bool IsAccess
		{
			get
			{
				return Settings.Default.provstr == "System.Data.OleDb";
			}
		}

		#region declarations
		/// <summary>
		/// Filled by Database.GetInstance through a ref argument; both
		/// CheckManufacturerOrderNumberUniqueness overloads fetch it again if it is null.
		/// </summary>
		static private Database database;
		/// <summary>
		/// Supplies type indicator id/index translation, the original-manufacturer and company
		/// tables, and user role lookups.
		/// </summary>
		static private BaseTables baseTables;
		/// <summary>
		/// Source of new SparePartID values in BuildQuery.
		/// </summary>
		static private UniqueID uniqueID;
		/// <summary>
		/// Gives role codes and progress values of spirs for the advisor uniqueness check.
		/// </summary>
		static private SpirData spirdata;
		#endregion

		//Constructor
		static SparePartData()
		{
			// Runs once before first use of the class; GetInstance writes the shared helper into
			// the static field through ref.
			Database.GetInstance(ref database);
			baseTables = new BaseTables();
			uniqueID = new UniqueID();
			spirdata = new SpirData();
		}

		#region -> Public Methods

		#region --> Getters

		/// <summary>
		/// Loads one part by primary key and maps every selected column through FillDataRecord;
		/// returns null when no row has that id. The column order of the SELECT must match the
		/// ordinals FillDataRecord reads, 0 for SparepartID up to 21 for SAPMMArtNo.
		/// </summary>
		public Sparepart GetFullSparePart(int SparePartID)
		{
			Sparepart mySparePart = null;
			string sql = "SELECT SparepartID, SpareDescr, Manufact, ManufactOrderNo, MinimalStock, ActualStock, AdvArtNo, dimension, hazardous, ShelfLife, Userdef1, userdef2, Measure, ManufactOrderNoClean, TypeIndicatorID, SpareSource, Material, ManufactClean, sparepartmaterial, EmergencyStock, SAPLocationID, SAPMMArtNo FROM SPAREPART WHERE SPAREPARTID=@SPAREPARTID";
			DbParameter parSPAREPARTID = database.CreateParameter("@SPAREPARTID", SparePartID);
			DbDataReader dr =
				database.ExecuteReader(
					database.CreateSqlCommand(sql,
						new DbParameter[] { parSPAREPARTID }
					)
				);
			// The using block also disposes the reader if FillDataRecord throws before
			// CloseAndDispose is reached.
			using (dr)
			{
				if (dr.Read())
				{
					mySparePart = FillDataRecord(dr);
				}
				database.CloseAndDispose(dr);
			}
			return mySparePart;
		}

		/// <summary>
		/// Returns rows for a cleaned manufacturer and cleaned manufacturer order number. The inner
		/// join replaces TypeIndicatorID with the TypeIndicator [Index] value, so parts whose
		/// TypeIndicatorID has no TypeIndicator row are left out. No match gives an empty table,
		/// not null.
		/// </summary>
		public DataTable GetFullSparePartDataTable(string ManufactClean, string ManufactOrderNoClean)
		{
			string sql = "SELECT DISTINCT SpareDescr, Manufact, ManufactOrderNo, MinimalStock, ActualStock, AdvArtNo, dimension, hazardous, ShelfLife, Userdef1, userdef2, Measure, ManufactOrderNoClean, TypeIndicator.[Index] as TypeIndicator, SpareSource, Material, ManufactClean, sparepartmaterial, EmergencyStock, SparePartID, SAPLocationID, SAPMMArtNo FROM SPAREPART INNER JOIN TypeIndicator ON SparePart.TypeIndicatorID = TypeIndicator.TypeIndicatorID WHERE ManufactClean=@ManufactClean AND ManufactOrderNoClean=@CLEANMANUFACTORDERNO";
			DbParameter parMANUFACTCLEAN = database.CreateParameter("@ManufactClean", ManufactClean);
			DbParameter parCLEANMANUFACTORDERNO = database.CreateParameter("@CLEANMANUFACTORDERNO", ManufactOrderNoClean);
			DataSet ds =
				database.ExecuteDataSet(
					database.CreateSqlCommand(sql,
						new DbParameter[] { parMANUFACTCLEAN, parCLEANMANUFACTORDERNO }
						)
				);
			return ds.Tables[0];
		}

		/// <summary>
		/// Same columns and join as the overload above, selected by SparePartID, so the table has
		/// at most one row.
		/// </summary>
		public DataTable GetFullSparePartDataTable(int SparePartID)
		{
			string sql = "SELECT DISTINCT SpareDescr, Manufact, ManufactOrderNo, MinimalStock, ActualStock, AdvArtNo, dimension, hazardous, ShelfLife, Userdef1, userdef2, Measure, ManufactOrderNoClean, TypeIndicator.[Index] as TypeIndicator, SpareSource, Material, ManufactClean, sparepartmaterial, EmergencyStock, SparePartID, SAPLocationID, SAPMMArtNo FROM SPAREPART INNER JOIN TypeIndicator ON SparePart.TypeIndicatorID = TypeIndicator.TypeIndicatorID  WHERE SPAREPARTID=@SPAREPARTID";
			DbParameter parSPAREPARTID = database.CreateParameter("@SPAREPARTID", SparePartID);
			DataSet ds =
				database.ExecuteDataSet(
					database.CreateSqlCommand(sql,
						new DbParameter[] { parSPAREPARTID }
						)
				);
			return ds.Tables[0];
		}

		/// <summary>
		/// Builds but does not run the command. The where text is placed verbatim inside IN (...),
		/// so the caller must pass a ready list such as 'A1','B2' with its own quoting.
		/// </summary>
		public DbCommand getSelectCommandSparePartLocation(string where)
		{
			string sql = "SELECT * FROM SPAREPART WHERE SAPLocationID IN (" + where + ")";
			try
			{
				return database.CreateSqlCommand(sql);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Selects parts that have no SAP location, either NULL or an empty string, and whose
		/// SAPMMArtNo is in the caller-built list. Parts cleared by ClearSparePartSAPInfo, which
		/// writes empty strings, qualify here.
		/// </summary>
		public DbCommand getSelectCommandSparePartMain(string where)
		{
			string sql = "SELECT * FROM SPAREPART WHERE (SAPLocationID IS NULL OR SAPLocationID = '') AND SAPMMArtNo IN (" + where + ")";
			try
			{
				return database.CreateSqlCommand(sql);
			}
			catch
			{
				throw;
			}

		}
		// The spareparts of the spir that have the given artnumber
		public SparePartList GetSparePartList(int SpirID, string AdvArtNo)
		{
			SparePartList mySparePartList = new SparePartList();
			// Joins Spir to SpirSpare to SparePart. Each SpirSpare link yields one row, so a part
			// linked twice to the same spir appears twice in the list.
			string sql = "SELECT SparePart.SparePartID, SparePart.AdvArtNo From Spir INNER JOIN (SparePart INNER JOIN SpirSpare ON SparePart.SparePartID = SpirSpare.SparePartID) ON Spir.SPIRID = SpirSpare.SpirID WHERE Spir.SPIRID=@SPIRID AND SparePart.AdvArtNo = @AdvArtNo";
			DbParameter parSPIRID = database.CreateParameter("@SPIRID", SpirID);
			DbParameter parADVARTNO = database.CreateParameter("@AdvArtNo", AdvArtNo);

			using (DbDataReader dr =
				database.ExecuteReader(
					database.CreateSqlCommand(sql,
						new DbParameter[] { parSPIRID, parADVARTNO }
					)
				)
			)
			{
				while (dr.Read())
				{
					// FillDataRecordList reads only ordinals 0 and 1, so the selected column order
					// SparePartID, AdvArtNo is required.
					mySparePartList.Add(FillDataRecordList(dr));
				}
				database.CloseAndDispose(dr);
			}

			return mySparePartList;
		}

		// Take the spareparts that are used in the spir
		public SparePartList GetSparePartList(int SpirID)
		{
			SparePartList mySparePartList = new SparePartList();
			// Same join as the overload above without the article number filter; the result may
			// hold the same part once per SpirSpare link.
			string sql = "SELECT SparePart.SparePartID, SparePart.AdvArtNo From Spir INNER JOIN (SparePart INNER JOIN SpirSpare ON SparePart.SparePartID = SpirSpare.SparePartID) ON Spir.SPIRID = SpirSpare.SpirID WHERE Spir.SPIRID=@SPIRID";
			DbParameter parSPIRID = database.CreateParameter("@SPIRID", SpirID);
			DbDataReader dr =
				database.ExecuteReader(
					database.CreateSqlCommand(sql,
						new DbParameter[] { parSPIRID }
					)
				);
			using (dr)
			{
				while (dr.Read())
				{
					mySparePartList.Add(FillDataRecordList(dr));
				}
				database.CloseAndDispose(dr);
			}

			return mySparePartList;
		}

		// Take the spareparts with this artnumber that are used in a spir and those that are not bound to a supplier spir
		public SparePartList GetSparePartList(string AdvArtNo)
		{
			// Keyed by SparePartID text, this dictionary removes duplicates within and across both
			// queries. For example, part 12 linked to two spirs and also owning a supplier row
			// with SupplSPIRID 0 is added once.
			Dictionary<string, string> ht = new Dictionary<string, string>();
			SparePartList myList = new SparePartList();

			string sql = "SELECT SparePart.SparePartID, SparePart.AdvArtNo From Spir INNER JOIN (SparePart INNER JOIN SpirSpare ON SparePart.SparePartID = SpirSpare.SparePartID) ON Spir.SPIRID = SpirSpare.SpirID WHERE SparePart.AdvArtNo = @AdvArtNo";
			DbParameter parADVARTNO = database.CreateParameter("@AdvArtNo", AdvArtNo);
			using (DbDataReader dr =
				database.ExecuteReader(
					database.CreateSqlCommand(sql,
						new DbParameter[] { parADVARTNO }
					)
				)
			)
			{
				while (dr.Read())
				{
					if (!ht.ContainsKey(dr[0].ToString()))
					{
						ht.Add(dr[0].ToString(), dr[0].ToString());
						myList.Add(FillDataRecordList(dr));
					}
				}
				database.CloseAndDispose(dr);

			}

			// Second pass: parts with this article number that own a SpareSuppl row whose
			// SupplSPIRID equals the fixed value 0 bound below.
			sql = "SELECT SparePart.SparePartID, SparePart.AdvArtNo FROM SparePart INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID WHERE SparePart.AdvArtNo = @AdvArtNo AND SpareSuppl.SupplSPIRID = @SPIRID";
			int SPIRID = 0;
			// The parameters follow placeholder order, which matters because OleDb binds
			// parameters by position.
			DbParameter[] del = { database.CreateParameter("@AdvArtNo", AdvArtNo), database.CreateParameter("@SPIRID", SPIRID) };

			using (DbDataReader dr =
				database.ExecuteReader(
					database.CreateSqlCommand(sql, del))
			)
			{
				while (dr.Read())
				{
					if (!ht.ContainsKey(dr[0].ToString()))
					{
						ht.Add(dr[0].ToString(), dr[0].ToString());
						myList.Add(FillDataRecordList(dr));
					}
				}
				database.CloseAndDispose(dr);

			}
			return myList;
		}

		/// <summary>
		/// Returns one entry per part row whose non-empty article number occurs on more than one
		/// part and is also carried by at least one part with Merged false. With a project code,
		/// that unmerged part must be linked to a spir of that project. Rows are ordered by article
		/// number, then Merged. Example: "100" on parts 5 (unmerged) and 9 (merged) gives two
		/// entries, one per part.
		/// </summary>
		public SparePartList GetDuplicateAdvArtNoList_Full(string projectCode)
		{
			SparePartList myList = new SparePartList();
            Sparepart mySparePart;
            string sql;

            //all artnos that are found more than once, which have an unmerged part, optionally from the specific project
            if (projectCode == null || projectCode == string.Empty)
            {
                sql = "SELECT SparePart.AdvArtNo, SparePart.SparePartId, SparePart.Merged FROM SparePart " +
                              "WHERE SparePart.AdvArtNo in (" +
                                  "SELECT SparePart.AdvArtNo FROM SparePart " +
                                  "GROUP BY SparePart.AdvArtNo HAVING Count(*)>1" +
                              ") AND SparePart.AdvArtNo in (" +
                                  "SELECT SparePart.AdvArtNo FROM SparePart " +
                                  "WHERE SparePart.Merged=@MergedF" +
                              ") " +
                              "AND NOT SparePart.AdvArtNo = '' " +
                              "ORDER BY SparePart.AdvArtNo, SparePart.Merged";
            }
            else
            {
                sql = "SELECT SparePart.AdvArtNo, SparePart.SparePartId, SparePart.Merged FROM SparePart " +
                        "WHERE SparePart.AdvArtNo in (" +
                            "SELECT SparePart.AdvArtNo FROM SparePart " +
                            "GROUP BY SparePart.AdvArtNo HAVING Count(*)>1" +
                        ") AND SparePart.AdvArtNo in (" +
                            "SELECT SparePart.AdvArtNo FROM Spir " +
                            "INNER JOIN (SparePart INNER JOIN SpirSpare ON SparePart.SparePartID = SpirSpare.SparePartID) " +
                            "ON Spir.SpirID = SpirSpare.SpirID WHERE SparePart.Merged=@MergedF AND Spir.ProjectCode=@ProjectCode" +
                        ") " +
                        "AND NOT SparePart.AdvArtNo = '' " +
                        "ORDER BY SparePart.AdvArtNo, SparePart.Merged";
            }

            // Both parameters are built in either branch; a null project code is passed as an
            // empty string.
            DbParameter[] parameters = new DbParameter[2];
            parameters[0] = database.CreateParameter("@MergedF", false);
            parameters[1] = database.CreateParameter("@ProjectCode", projectCode == null ? string.Empty : projectCode);

			DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql, parameters));

			try
			{
				while (dr.Read())
				{
					mySparePart = new Sparepart();
					// Rows with a NULL article number are skipped; entries carry only AdvArtNo and
					// SparepartID.
					if (!dr.IsDBNull(0))
					{
						mySparePart.AdvArtNo = dr.GetString(0);
						mySparePart.SparepartID = dr.GetInt32(1);
						myList.Add(mySparePart);
					}
				}
				database.CloseAndDispose(dr);
			}
			finally
			{
				// Disposes the reader when reading throws before CloseAndDispose runs.
				if (dr != null)
				{
					dr.Dispose();
				}
			}

			return myList;
		}

		#endregion

		#region --> Updaters
		/// <summary>
		/// Marks one part as merged and overwrites its article number and both SAP fields; the
		/// parameter order matches the placeholder order in the SET and WHERE clauses.
		/// </summary>
		public void MergeDuplicateAdvArtNo(string AdvArtNo, int SparePartID, string SAPMMArtNo, string SAPLocationID)
		{

			string sql = "UPDATE SPAREPART SET "
				+ "Merged = @Merged, "
				+ "SAPMMArtNo = @SAPMMArtNo, "
				+ "SAPLocationID = @SAPLocationID, "
				+ "AdvArtNo = @AdvArtNo "
				+ "WHERE SparePartID = @SparePartID";

			DbParameter[] del =
				{database.CreateParameter("@Merged", true),
				database.CreateParameter("@SAPMMArtNo", SAPMMArtNo),
				database.CreateParameter("@SAPLocationID", SAPLocationID),
				database.CreateParameter("@AdvArtNo", AdvArtNo),
				database.CreateParameter("@SparePartID", SparePartID)};

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(sql, del));
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Same as the overload above but leaves SAPMMArtNo and SAPLocationID untouched.
		/// </summary>
		public void MergeDuplicateAdvArtNo(string AdvArtNo, int SparePartID)
		{

			string sql = "UPDATE SPAREPART SET "
				+ "Merged = @Merged, "
				+ "AdvArtNo = @AdvArtNo "
				+ "WHERE SparePartID = @SparePartID";

			DbParameter[] del =
				{database.CreateParameter("@Merged", true),
				database.CreateParameter("@AdvArtNo", AdvArtNo),
				database.CreateParameter("@SparePartID", SparePartID)};

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(sql, del));
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Writes the trimmed article number, the given Merged flag and both SAP fields for one
		/// part. Returns true once the update ran; exceptions from the database propagate instead
		/// of returning false.
		/// </summary>
		public bool UnmergeSP(long sparepartid, string AdvArtNo, bool blnMerged, string SAPMMArtNo, string SAPLocationID)
		{

			string sql = "UPDATE SPAREPART SET AdvArtNo = @AdvArtNo, "
				+ "Merged = @Merged, "
				+ "SAPMMArtNo = @SAPMMArtNo, "
				+ "SAPLocationID = @SAPLocationID where SparePartID = @SparePartID";

			DbParameter[] del = { database.CreateParameter("@AdvArtNo", AdvArtNo.Trim()),
				database.CreateParameter("@Merged", blnMerged),
				database.CreateParameter("@SAPMMArtNo", SAPMMArtNo),
				database.CreateParameter("@SAPLocationID", SAPLocationID),
				database.CreateParameter("@SparePartID", sparepartid)
				};

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(sql, del));
				return true;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Sets only the article number, trimmed. SaveSparePart uses it to copy a new number onto
		/// each merged sibling.
		/// </summary>
		public void SaveAdvArtNo(string AdvArtNo, int SparePartID)
		{

			string sql = "UPDATE SPAREPART SET AdvArtNo = @AdvArtNo where SparePartID = @SparePartID";

			DbParameter[] del = { database.CreateParameter("@AdvArtNo", AdvArtNo.Trim()),
				database.CreateParameter("@SparePartID", SparePartID)
			};

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(sql, del));
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Allocates an article number optimistically. PROJECT.rangecounter moves from
		/// oldRangeCounter to newArticleNumber only if it still holds the old value; if it does
		/// not, the method rolls back and returns false so the caller can retry with a fresh
		/// counter. Otherwise the part gets newArticleNumber followed by addition, trimmed, in the
		/// same transaction. Example: old 1041, new 1042, addition "A" gives rangecounter 1042 and
		/// AdvArtNo "1042A"; if another user already moved the counter, the first update hits 0
		/// rows.
		/// </summary>
		public bool SaveArticleNoAndUpdateMaxArticleNo(
			long newArticleNumber, 
			string projectCode,
			string addition,
			int SparepartID,
			long oldRangeCounter)
		{

			// The OleDb branch takes its transaction from the helper and returns it through
			// ReturnTransaction; the other branch enlists the helper's connection in a
			// CommittableTransaction.
			if (Settings.Default.provstr == "System.Data.OleDb")
			{
				using (DbTransaction dbTrans = database.BeginTransaction())
				{
					try
					{
						//update Project.RangeCounter
						string sqlProj = "UPDATE PROJECT SET rangecounter = @rangecounter WHERE projectcode = @projectcode AND rangecounter = @oldRangeCounter";
						// Array order matches the placeholder order rangecounter, projectcode, old
						// value, as positional OleDb binding needs.
						DbParameter[] delProj =
								{	
									database.CreateParameter("@rangecounter", newArticleNumber),
									database.CreateParameter("@projectcode", projectCode),
									database.CreateParameter("@oldRangecounter", oldRangeCounter)
						};

						// The affected row count is the concurrency check: the WHERE on the old
						// counter value matches no row once the counter has changed.
						int intRowsUpdated = 
							database.ExecuteNonQuery(dbTrans, database.CreateSqlCommand(sqlProj, delProj));

						if (intRowsUpdated == 0)
						{
							//when the rangecounter is updated by another user return false
							dbTrans.Rollback();
							return false;
						}

						// update SparePart.AdvArtNo
						string sqlPart = "UPDATE SPAREPART SET AdvArtNo = @AdvArtNo where SparePartID = @SparePartID";

						DbParameter[] delPart = { database.CreateParameter("@AdvArtNo", (newArticleNumber.ToString() + addition).Trim()),
												database.CreateParameter("@SparePartID", SparepartID)
										};

						database.ExecuteNonQuery(dbTrans, database.CreateSqlCommand(sqlPart, delPart));

						// Commits only after both updates succeeded, so the counter and the part's
						// article number change together or not at all.
						dbTrans.Commit();
					}
					catch
					{
						// Rolls back and rethrows; the finally block still hands the transaction
						// back to the helper on this path and on the early false return.
						dbTrans.Rollback();
						throw;
					}
					finally
					{
						database.ReturnTransaction(dbTrans);
					}
				}
			}
			else
			{
				// Non-OleDb providers: the transaction is created here and the helper's connection
				// joins it through EnlistTransaction.
				using (CommittableTransaction dbTrans = new CommittableTransaction())
				{
					try
					{
						// Enlisting must happen before the first command so that both updates run
						// inside this transaction.
						database.EnlistTransaction(dbTrans);
						//update Project.RangeCounter
						string sqlProj = "UPDATE PROJECT SET rangecounter = @rangecounter WHERE projectcode = @projectcode AND rangecounter = @oldRangeCounter";
						DbParameter[] delProj =
								{	
									database.CreateParameter("@rangecounter", newArticleNumber),
									database.CreateParameter("@projectcode", projectCode),
									database.CreateParameter("@oldRangecounter", oldRangeCounter)
						};

						int intRowsUpdated =
							database.ExecuteNonQuery(dbTrans, database.CreateSqlCommand(sqlProj, delProj));

						if (intRowsUpdated == 0)
						{
							//when the rangecounter is updated by another user return false
							dbTrans.Rollback();
							return false;
						}

						// update SparePart.AdvArtNo
						string sqlPart = "UPDATE SPAREPART SET AdvArtNo = @AdvArtNo where SparePartID = @SparePartID";

						DbParameter[] delPart = { database.CreateParameter("@AdvArtNo", (newArticleNumber.ToString() + addition).Trim()),
												database.CreateParameter("@SparePartID", SparepartID)
										};

						database.ExecuteNonQuery(dbTrans, database.CreateSqlCommand(sqlPart, delPart));

						dbTrans.Commit();
					}
					catch
					{
						dbTrans.Rollback();
						throw;
					}
					finally
					{
						dbTrans.Dispose();
					}
				}
			}

			// Reached only after a successful commit in either branch.
			return true;
		}

		/// <summary>
		/// Works in two steps. It first reads the article number of the given part, only if that
		/// part is merged. It then returns every merged part with that number, including the given
		/// part itself. A part that is missing, unmerged or has an empty number yields an empty
		/// list. Items carry only SparepartID.
		/// </summary>
		public SparePartList GetAllMergedSpareParts(int SparePartID)
		{
			string sql = "Select AdvArtNo from SPAREPART where SparePartID =@SparePartID AND Merged = @Merged";

			DbParameter[] del = { 
				database.CreateParameter("@SparePartID", SparePartID), 
				database.CreateParameter("@Merged", true)				};

			string strAdvArtNo = string.Empty;

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql, del)))
			{
				while (dr.Read())
				{
					strAdvArtNo = dr.GetString(0);
				}
				database.CloseAndDispose(dr);
			}

			SparePartList myList = new SparePartList();

			// An empty article number means the part was not merged or not found, so the second
			// query is skipped.
			if (strAdvArtNo != string.Empty)
			{

				sql = "Select SparePartID from SPAREPART where AdvArtNo =@AdvArtNo AND Merged = @Merged";

				DbParameter[] _del = { 
					database.CreateParameter("@AdvArtNo",strAdvArtNo), 
					database.CreateParameter("@Merged",true)				};

				DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql, _del));

				try
				{
					while (dr.Read())
					{
						Sparepart mySparePart = new Sparepart();
						if (!dr.IsDBNull(0))
						{
							mySparePart.SparepartID = dr.GetInt32(0);
							myList.Add(mySparePart);
						}
					}
					database.CloseAndDispose(dr);
				}
				finally
				{
					if (dr != null)
					{
						dr.Dispose();
					}
				}
			}
			return myList;
		}

		/// <summary>
		/// Returns every merged part carrying this article number, each item holding only its id;
		/// an empty string returns an empty list without querying.
		/// </summary>
		public SparePartList GetAllMergedSpareParts(string AdvArtNo)
		{
			SparePartList myList = new SparePartList();

			if (AdvArtNo != string.Empty)
			{
				string sql = "Select SparePartID from SPAREPART where AdvArtNo =@AdvArtNo AND Merged = @Merged";

				DbParameter[] del =
				{ 
					database.CreateParameter("@AdvArtNo", AdvArtNo), 
					database.CreateParameter("@Merged",true)				};

				DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql, del));

				try
				{
					while (dr.Read())
					{
						Sparepart mySparePart = new Sparepart();
						if (!dr.IsDBNull(0))
						{
							mySparePart.SparepartID = dr.GetInt32(0);
							myList.Add(mySparePart);
						}
					}
					database.CloseAndDispose(dr);
				}
				finally
				{
					if (dr != null)
					{
						dr.Dispose();
					}
				}
			}
			return myList;
		}

		/// <summary>
		/// Returns all parts with this article number whatever their Merged flag. NULL SAP fields
		/// become empty strings, while SpareDescr and AdvArtNo are read with GetString and so must
		/// not be NULL.
		/// </summary>
		public virtual SparePartList GetAllSparePartsWithThisArtNo(string AdvArtNo)
		{
			SparePartList myList = new SparePartList();

			if (AdvArtNo != string.Empty)
			{
				string sql = "Select SparePartID, SpareDescr, SAPMMArtNo, SAPLocationID, AdvArtNo from SPAREPART where AdvArtNo =@AdvArtNo";

				DbParameter[] del =
				{ 
					database.CreateParameter("@AdvArtNo", AdvArtNo)				};

				DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql, del));

				try
				{
					while (dr.Read())
					{
						Sparepart mySparePart = new Sparepart();
						if (!dr.IsDBNull(0))
						{
							mySparePart.SparepartID = dr.GetInt32(0);
							mySparePart.SpareDescr = dr.GetString(1);
							if (dr.IsDBNull(2))
							{
								mySparePart.SAPMMArtNo = string.Empty;
							}
							else
							{
								mySparePart.SAPMMArtNo = dr.GetString(2);
							}
							if (dr.IsDBNull(3))
							{
								mySparePart.SAPLocationID = string.Empty;
							}
							else
							{
								mySparePart.SAPLocationID = dr.GetString(3);
							}
							mySparePart.AdvArtNo = dr.GetString(4);
							myList.Add(mySparePart);
						}
					}
					database.CloseAndDispose(dr);
				}
				finally
				{
					if (dr != null)
					{
						dr.Dispose();
					}
				}
			}
			return myList;
		}

		/// <summary>
		/// Saves one part and returns its id, which BuildQuery assigns for new parts. For a new
		/// part it also registers its manufacturer as an original manufacturer when that name is
		/// missing from both the cached table and the database. In advisor builds, an existing
		/// part's new article number is then copied to all parts merged with it.
		/// </summary>
		public int SaveSparePart(Sparepart mySparePart)
		{
			SparePartList mergedList = null;

			if (CurrentBuild.IsAdvisorBuild && !mySparePart.IsNew)
			{
				// Must run before the save: the merged siblings are found by the article number
				// still stored, which the update below overwrites. Example: parts 7, 8 and 9
				// merged under "500", with 7 saved as "600", makes all three "600".
				mergedList = GetAllMergedSpareParts(mySparePart.SparepartID);
			}

			string query;
			DbParameter[] prm;

			// BuildQuery also changes mySparePart: cleaned fields, placeholder "." values and, for
			// new parts, a fresh id.
			BuildQuery(mySparePart, out query, out prm);

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(query, prm));

				// Add new OriginalManufacturer if not yet existing
				if (mySparePart.IsNew)
				{
					// Works on a copy so the RowFilter does not alter the default view of the
					// shared base table.
					DataTable dt = baseTables.OrigSpareManuf.Copy();
					// Single quotes are doubled for the RowFilter literal, so O'Neil becomes
					// 'O''Neil'.
					dt.DefaultView.RowFilter = "CompanyName = '" + mySparePart.Manufact.Replace("'", "''") + "'";

					if (dt.DefaultView.Count == 0)
					{
						DataTable dtLb = baseTables.Company.Copy();
						dtLb.DefaultView.RowFilter = "Name = '" + mySparePart.Manufact.Replace("'", "''") + "'";

						string supplierCode = string.Empty;
						// The supplier code comes from the first Company row with exactly this
						// name and stays empty when there is none.
						if (dtLb.DefaultView.Count != 0)
						{
							supplierCode = dtLb.DefaultView[0]["SupplierCode"].ToString();
						}

						// SaveOriginalManufacturer runs only when CheckOriginalSpareManufacturer
						// returns false for this name.
						if (!baseTables.CheckOriginalSpareManufacturer(mySparePart.Manufact))
						{
							baseTables.SaveOriginalManufacturer(mySparePart.Manufact, supplierCode);
						}
					}
				}

			}
			catch
			{
				throw;
			}

			// mergedList is null for new parts and outside advisor builds, so nothing is
			// propagated then.
			if (mergedList != null)
			{
				foreach (Sparepart sparepart in mergedList)
				{
					SaveAdvArtNo(mySparePart.AdvArtNo, sparepart.SparepartID);
				}
			}

			return mySparePart.SparepartID;
		}

		/// <summary>
		/// Every part carrying either number receives the trimmed leading number, Merged true and
		/// the given SAP fields. Example: leading "100" and old "205" turns all rows with "100" or
		/// "205" into merged "100" rows. The WHERE compares against the untrimmed leading number.
		/// </summary>
		public void MergeSpareParts(string strLeadingArtNo, string strOldArtNo, string SAPMMArtNo, string SAPLocationID)
		{

			string sql = "UPDATE SPAREPART SET AdvArtNo = @AdvArtNo, Merged = @Merged, "
				+ "SAPMMArtNo = @SAPMMArtNo, SAPLocationID = @SAPLocationID "
				+ "Where AdvArtNo = @NewAdvArtNo OR AdvArtNo = @OldAdvArtNo";

			DbParameter[] del =
				{ database.CreateParameter("@AdvArtNo", strLeadingArtNo.Trim()),
				database.CreateParameter("@Merged", true),
				database.CreateParameter("@SAPMMArtNo", SAPMMArtNo),
				database.CreateParameter("@SAPLocationID", SAPLocationID),
				database.CreateParameter("@NewAdvArtNo", strLeadingArtNo),
				database.CreateParameter("@OldAdvArtNo", strOldArtNo)	};

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(sql, del));
			}
			catch
			{
				throw;
			}
		}

		// Returns all distinct, non-empty artnumbers of the spareparts
		public Dictionary<string, string> GetArtNumbers()
		{
			string sql = string.Empty;
			string strAdvArtNo = string.Empty;

			Dictionary<string, string> ht = new Dictionary<string, string>();

			sql = "Select AdvArtNo From SparePart";

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql)))
			{
				while (dr.Read())
				{
					if (!dr.IsDBNull(0))
					{
						// Values are trimmed before the duplicate check, so " 12" and "12"
						// collapse into one key; each value equals its key.
						strAdvArtNo = dr.GetString(0).Trim();

						if (strAdvArtNo != string.Empty && !ht.ContainsKey(strAdvArtNo))
						{
							ht.Add(strAdvArtNo, strAdvArtNo);
						}
					}

				}
				database.CloseAndDispose(dr);
			}


			return ht;
		}
	
		#endregion

		#region --> Searchers

		#region ---> Global Search
		public DataTable FindSpareParts(Dictionary<string, string> SearchCriteriaList, int FilterType)
		{
			string sql = string.Empty;
			string strWhere = string.Empty;
			int params_count = 0;
			DbParameter[] parameters;
			// The array is sized from the number of criteria; non-advisor builds reserve one more
			// slot for the SupplSPIRID filter. A ProjectName key counts toward the size but is
			// used only by FilterType 3.
			if (CurrentBuild.IsAdvisorBuild)
			{
				parameters = new DbParameter[SearchCriteriaList.Count];
			}
			else
			{
				parameters = new DbParameter[SearchCriteriaList.Count + 1];
			}

			sql =
				"SELECT DISTINCT TOP 2001 Company.Name, SparePart.SparePartID, SparePart.AdvArtNo, SpareSuppl.SpareSupplID, " +
				"SpareSuppl.SupplOrderNumb, SparePart.SpareDescr, SparePart.ManufactOrderNo, SparePart.Manufact, " +
				"SpareSuppl.SupplSPIRID, Spir.PurchaseOrder, Spir.UserCode, Project.Projectname, SparePart.MinimalStock, " +
				"SpirSpare.AdvCom, SpirSpare.AdvInit, SpirSpare.AdvNorm, SpirSpare.OrderQnty, " +
				"SpirSpare.Dubbele, SpirSpare.Ordered, SpirSpare.SupplCom, SpirSpare.SupplInit, " +
				"SpirSpare.SupplNorm, SpirSpare.Status " +
				"FROM Project RIGHT JOIN ((SparePart " +
				"INNER JOIN (Company " +
				"INNER JOIN SpareSuppl ON Company.CompanyID = SpareSuppl.CompanyID) " +
				"ON SparePart.SparePartID = SpareSuppl.SparePartID) " +
				"LEFT JOIN (Spir RIGHT JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) " +
				"ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID) " +
				"ON Project.Projectcode = Spir.ProjectCode " +
				"WHERE ";
			if (SearchCriteriaList.ContainsKey("Partnumber"))
			{
				params_count++;
				// Part numbers match either the cleaned supplier or the cleaned manufacturer order
				// number through one placeholder. The value goes through DOFunctions.Clean(...,
				// -1) and is wrapped in % so it matches anywhere in the column.
				strWhere += "(sparesuppl.SupplOrderNumbClean LIKE @" + params_count.ToString().Trim() + " ";
				strWhere += "OR sparepart.ManufactOrderNoClean LIKE @" + params_count.ToString().Trim() + ") ";
				parameters[params_count - 1] = database.CreateParameter("@" + params_count.ToString().Trim(), "%" + DOFunctions.Clean(SearchCriteriaList["Partnumber"], -1) + "%");
			}
			if (SearchCriteriaList.ContainsKey("Description"))
			{
				params_count++;
				if (strWhere != string.Empty)
					strWhere += "AND ";
				strWhere += "sparepart.SpareDescr LIKE @" + params_count.ToString().Trim() + " ";
				// Unlike Partnumber, this value and the ones below are passed as given, so any
				// LIKE wildcards must come from the caller.
				parameters[params_count - 1] = database.CreateParameter("@" + params_count.ToString().Trim(), SearchCriteriaList["Description"]);
			}
			if (SearchCriteriaList.ContainsKey("Originalpartnumber"))
			{
				params_count++;
				if (strWhere != string.Empty)
					strWhere += "AND ";
				strWhere += "sparepart.ManufactOrderNo LIKE @" + params_count.ToString().Trim() + " ";
				parameters[params_count - 1] = database.CreateParameter("@" + params_count.ToString().Trim(), SearchCriteriaList["Originalpartnumber"]);
			}
			if (SearchCriteriaList.ContainsKey("Manufacturer"))
			{
				params_count++;
				if (strWhere != string.Empty)
					strWhere += "AND ";
				strWhere += "sparepart.Manufact LIKE @" + params_count.ToString().Trim() + " ";
				parameters[params_count - 1] = database.CreateParameter("@" + params_count.ToString().Trim(), SearchCriteriaList["Manufacturer"]);
			}
			if (SearchCriteriaList.ContainsKey("Supplier"))
			{
				params_count++;
				if (strWhere != string.Empty)
					strWhere += "AND ";
				strWhere += "company.name LIKE @" + params_count.ToString().Trim() + " ";
				parameters[params_count - 1] = database.CreateParameter("@" + params_count.ToString().Trim(), SearchCriteriaList["Supplier"]);
			}

			if (CurrentBuild.IsAdvisorBuild)
			{
				if (SearchCriteriaList.ContainsKey("ArticleNumber"))
				{
					params_count++;
					if (strWhere != string.Empty)
						strWhere += "AND ";
					strWhere += "sparepart.advartno LIKE @" + params_count.ToString().Trim() + " ";
					parameters[params_count - 1] = database.CreateParameter("@" + params_count.ToString().Trim(), SearchCriteriaList["ArticleNumber"]);
				}

			}
			else
			{
				// Non-advisor builds always add SupplSPIRID = "0" as the last condition, so their
				// WHERE clause is never empty.
				if (strWhere != string.Empty)
					strWhere += "AND ";
				params_count++;
				string SpirName;
				SpirName = "0";
				strWhere += "SpareSuppl.SupplSPIRID = @" + params_count.ToString().Trim() + " ";
				parameters[params_count - 1] = database.CreateParameter("@" + params_count.ToString().Trim(), SpirName);
			}

			sql += strWhere;

			try
			{
				string sqlNoSort = string.Empty;

				switch (FilterType)
				{
					case 0:
						// Adds SupplSPIRID = 0 again and sorts by supplier order number.
						string filter = " AND SpareSuppl.SupplSPIRID = 0 ORDER BY SpareSuppl.SupplOrderNumb ASC";
						sqlNoSort = sql + filter;
						break;

					case 1:
						{
							// The sorted query is nested twice. C1 counts rows per SparePartID,
							// the left join brings back the full rows, and the outer WHERE keeps
							// rows with SupplSpirId above 0 or parts counted once. Example: part 4
							// with rows for SupplSPIRID 0 and 17 keeps only the 17 row, while part
							// 6 with a single row for 0 is kept.
							sql = sql + " ORDER BY SpareSuppl.SupplOrderNumb ASC";
							// Join with the spareparts that are entered as new but that cannot be found in other projects or spirs.
							sqlNoSort = 
								"SELECT * FROM " +
								   "(SELECT COUNT(*) as NumberOfSP_ID, SPAREPARTID " +
								   "FROM (" +
									  sql +
								   ") AS PART1 " +
								   "GROUP BY SparePartId) C1 " +
								"Left JOIN (" + 
									sql +
								") SS on SS.SparePartId = C1.SparePartId " +
								"WHERE SupplSpirId > 0 or NumberOfSP_ID = 1";
						}
						break;
					case 3:
						// The ProjectName value takes the next free slot and is named @ProjectName
						// rather than numbered.
						if (SearchCriteriaList.ContainsKey("ProjectName"))
						{
							params_count++;
							parameters[params_count - 1] = database.CreateParameter("@ProjectName", SearchCriteriaList["ProjectName"]);
						}
						// PART1 is the full result; PART2 finds the parts that have at least one
						// row with the given project name. The outer query keeps their rows with
						// SupplSpirid 0, sorted by supplier order number.
						sqlNoSort =
							"SELECT * FROM (" +
								sql +
							") " +
							"as PART1 WHERE SparePartID IN " +
							"(SELECT SparePartID " +
							"FROM (" +
								sql +
							") " +
							"AS PART2 WHERE Projectname = @ProjectName) " +
							"AND SupplSpirid = 0 ORDER BY PART1.SupplOrderNumb ASC";
						break;
					default:
						break;
				}

				// The same parameter array serves every statement form; the nested forms repeat
				// each placeholder once per copy of the inner query.
				DataSet dsSP = database.ExecuteDataSet(database.CreateSqlCommand(sqlNoSort, parameters));

				return dsSP.Tables[0];
			}
			catch
			{
				throw;
			}
		}


		#endregion

		#region ---> By Manufacturer order number

		/// <summary>
		/// Returns true when no conflicting part exists. In advisor builds a conflict is a part
		/// with the same manufacturer order number, manufacturer and supplier company, used in a
		/// spir of a project in the given region, with a different article number. Other builds
		/// count any part with the same three values, whatever its article number or region.
		/// </summary>
		public bool CheckManufacturerOrderNumberUniqueness(string ManufacturerOrderNumber, string Manufacturer, int CompanyID, string AdvArtNo, int RegionCode)
		{

			// Fetches the shared helper again if the static field is still null.
			if (database == null)
			{
				Database.GetInstance(ref database);
			}

			ArrayList myList = new ArrayList();

			string strSql = string.Empty;

			if (CurrentBuild.IsAdvisorBuild)
			{
				strSql =
						"SELECT SpareSuppl.SupplSPIRID " +
						"FROM SparePart " +
						"INNER JOIN (SpareSuppl " +
						"INNER JOIN ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID) " +
						"ON (SparePart.SparePartID = SpirSpare.SparePartID) AND (SparePart.SparePartID = SpareSuppl.SparePartID) " +
						"WHERE " +
							"SparePart.ManufactOrderNo = @ManufacturerOrderNumber AND SparePart.Manufact = @MANUFACTNAME AND SpareSuppl.CompanyID = @CompanyID " +
							"AND NOT (SparePart.AdvArtNo = @AdvArtNo) AND Project.RegionCode = @RegionCode ";

				DbParameter[] prm = new DbParameter[5];
				prm[0] = database.CreateParameter("@ManufacturerOrderNumber", ManufacturerOrderNumber);
				prm[1] = database.CreateParameter("@MANUFACTNAME", Manufacturer);
				prm[2] = database.CreateParameter("@CompanyID", CompanyID);
				prm[3] = database.CreateParameter("@AdvArtNo", AdvArtNo);
				prm[4] = database.CreateParameter("@RegionCode", RegionCode);

				using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSql, prm)))
				{
					while (dr.Read())
					{
						// Only the row count matters; the collected SupplSPIRID values are not
						// inspected.
						myList.Add(dr[0]);
					}
					database.CloseAndDispose(dr);
				}
				if (myList.Count > 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				int iCount = 0;

				strSql =
					"SELECT COUNT(*) "
					+ "FROM SPAREPART INNER JOIN SPARESUPPL ON "
					+ "SparePart.SparePartID = SpareSuppl.SparePartID "
					+ "WHERE SparePart.MANUFACTORDERNO=@ManufacturerOrderNumber "
					+ "AND SparePart.MANUFACT=@MANUFACTNAME "
					+ "AND SpareSuppl.CompanyID = @CompanyID";

				DbParameter[] prm = new DbParameter[3];
				prm[0] = database.CreateParameter("@ManufacturerOrderNumber", ManufacturerOrderNumber);
				prm[1] = database.CreateParameter("@MANUFACTNAME", Manufacturer);
				prm[2] = database.CreateParameter("@CompanyID", CompanyID);

				iCount = (int)database.ExecuteScalar(database.CreateSqlCommand(strSql, prm));

				if (iCount > 0)
				{
					// Any matching part, including the part being edited, makes the number
					// non-unique in this overload.
					return false;
				}
				else
				{
					return true;
				}
			}
		}


		/// <summary>
		/// The advisor path first works out the caller's role: from usercode when nonzero, else
		/// from SpirID, else 0. It then walks parts with the same order number, manufacturer and
		/// company in the region, excluding this part id and this article number, and returns false
		/// at the first row that outranks the caller. Non-advisor builds count matches other than
		/// SparePartID.
		/// </summary>
		public bool CheckManufacturerOrderNumberUniqueness(string ManufacturerOrderNumber, string Manufacturer, int CompanyID, int SparePartID, string advartno, bool mergedOnly, int SpirID, long usercode, int RegionCode)
		{
			if (database == null)
			{
				Database.GetInstance(ref database);
			}

			string strSql = string.Empty;

			if (CurrentBuild.IsAdvisorBuild)
			{
				int RoleID = 0;
				if (usercode != 0)
				{
					RoleID = baseTables.GetUserCodeRoleID(usercode);
				}
				else if (SpirID != 0)
				{
					RoleID = spirdata.GetRoleCode(SpirID);
				}

				bool blnResult = true;
				strSql =
						"SELECT SpareSuppl.SupplSPIRID, SparePart.Merged, Spir.UserCode " +
						"FROM (SparePart " +
						"INNER JOIN ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) " +
						"ON SparePart.SparePartID = SpirSpare.SparePartID) INNER JOIN SpareSuppl ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpareSuppl.SparePartID) " +
						"WHERE SparePart.ManufactOrderNo = @ManufacturerOrderNumber AND SparePart.Manufact = @MANUFACTNAME " +
						" AND SpareSuppl.CompanyID = @CompanyID AND NOT (SparePart.SparePartID = @SparePartID OR SparePart.AdvArtNo = @AdvArtNo) " +
						"AND Project.RegionCode = @RegionCode ";

				DbParameter[] prm = new DbParameter[6];
				prm[0] = database.CreateParameter("@ManufacturerOrderNumber", ManufacturerOrderNumber);
				prm[1] = database.CreateParameter("@MANUFACTNAME", Manufacturer);
				prm[2] = database.CreateParameter("@CompanyID", CompanyID);
				prm[3] = database.CreateParameter("@SparePartID", SparePartID);
				prm[4] = database.CreateParameter("@AdvArtNo", advartno);
				prm[5] = database.CreateParameter("@RegionCode", RegionCode);

				using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSql, prm)))
				{
					// The loop stops at the first conflict because blnResult is part of its
					// condition.
					while (blnResult && dr.Read())
					{
						// Without a spir, any matching row is a conflict.
						if (SpirID == 0)
						{
							blnResult = false;
						}
						else
						{
							int SupplSPIRID = Convert.ToInt32(dr[0]);
							bool Merged = Convert.ToBoolean(dr[1]);
							// Rows whose supplier entry has SupplSPIRID 0 never conflict.
							if (SupplSPIRID != 0)
							{

								// The role of the other spir's owner is compared numerically with
								// the caller's role. Example: caller role 3 against row role 4 is
								// a conflict; against row role 2 it never is.
								int iResult = baseTables.GetUserCodeRoleID(Convert.ToInt32(dr[2]));
								// every other role can be overruled by a lower role which is allowed to be changed
								if ( iResult > RoleID)
								{
									blnResult = false;
								}
								// a role of the same level will prevail over the current one when it is not merged or when creating a full upload.
								else if (iResult == RoleID && Merged != false && !mergedOnly)
								{
									blnResult = false;
								}
								else if (iResult == RoleID && Merged == mergedOnly)
								{
									// Equal roles with Merged equal to mergedOnly: the row
									// conflicts when the caller's spir has progressed at least as
									// far as the row's spir. Example: caller spir 40 at progress 5
									// against spir 22 at progress 3 gives false.
									if (spirdata.GetLastProgressOfSPIR(SpirID) >= spirdata.GetLastProgressOfSPIR(SupplSPIRID))
									{
										blnResult = false;
									}
								}
							}
						}
					}
					database.CloseAndDispose(dr);
				}

				return blnResult;
			}
			else
			{
				int iCount = 0;

				strSql =
					"SELECT COUNT(*) "
					+ "FROM SPAREPART INNER JOIN SPARESUPPL ON "
					+ "SparePart.SparePartID = SpareSuppl.SparePartID "
					+ "WHERE SparePart.MANUFACTORDERNO=@ManufacturerOrderNumber "
					+ "AND SparePart.MANUFACT=@MANUFACTNAME "
					+ "AND SpareSuppl.CompanyID = @CompanyID "
					+ "AND NOT SparePart.SparePartID = @SparePartID";

				DbParameter[] prm = new DbParameter[4];
				prm[0] = database.CreateParameter("@ManufacturerOrderNumber", ManufacturerOrderNumber);
				prm[1] = database.CreateParameter("@MANUFACTNAME", Manufacturer);
				prm[2] = database.CreateParameter("@CompanyID", CompanyID);
				prm[3] = database.CreateParameter("@SparePartID", SparePartID);

				iCount = (int)database.ExecuteScalar(database.CreateSqlCommand(strSql, prm));

				// True only when no other part shares the manufacturer order number, manufacturer
				// and company.
				return iCount <= 0;
			}
		}



		/// <summary>
		/// Finds stored supplier rows with SupplSPIRID 0 for parts that may duplicate an imported
		/// part. A candidate sits in a spir inside the configured merge scope whose owner does not
		/// hold the role selected by the formatted role code. Its cleaned supplier or manufacturer
		/// order number must match the import's cleaned supplier order number, or its cleaned
		/// manufacturer order number when present, or share its EPCArtNo. Results are ordered by
		/// SparePartID.
		/// </summary>
		public DataTable CheckDuplicateSparePartsImportScopeSpecific(Espir_Properties.SP importedSparePart)
		{


			//Query the db for the spareparts with the same cleaned order numbers within the merge scope
			StringBuilder searchSpareSql = new StringBuilder();
			searchSpareSql.Append("SELECT SparePart.SpareDescr, SparePart.AdvArtNo, SparePart.ManufactOrderNo, SpareSuppl.SupplOrderNumb, SparePart.Manufact, Company.Name, ");
			searchSpareSql.Append("SparePart.SparePartID,  SpareSuppl.SpareSupplID, SparePart.userdef2, SpareSuppl.SupplOrderNumbClean, SparePart.MinimalStock ");
			searchSpareSql.Append("FROM Company INNER JOIN (SparePart INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) ON Company.COMPANYID = SpareSuppl.CompanyID ");
			searchSpareSql.Append("WHERE SparePart.SparePartID IN ( ");
				searchSpareSql.Append("SELECT Distinct(SparePart.SparePartID) ");
				searchSpareSql.Append("FROM Project INNER JOIN (Spir INNER JOIN ((SparePart INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON ");
				searchSpareSql.Append("(SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) ON Spir.SPIRID = SpirSpare.SpirID) ON ");
				searchSpareSql.Append("Project.PROJECTCODE = Spir.ProjectCode ");
				searchSpareSql.Append("WHERE (Spir.SPIRID not in ");
				searchSpareSql.Append("(select spirid from spir where spir.UserCode in ");
				// The role code is formatted into the SQL as a literal. At this point two
				// parentheses remain open, the outer IN and the subquery WHERE; the final append
				// closes them.
				searchSpareSql.AppendFormat("(select UserRoles.UserCode from UserRoles where Role = (select roles.RoleDescr from Roles where RoleCode = {0}))) ",
					1);
			

				List<DbParameter> prm = new List<DbParameter>();

			// Project scope filters on the current project code, Region scope on the current
			// region, and Database scope adds no filter; any other value also adds none.
			switch (ESPIR_Environment.MergeScope)
			{
				case MergedSharingScope.Project:
					searchSpareSql.Append("AND Project.ProjectCode = @ProjectCode ");
					prm.Add(database.CreateParameter("@ProjectCode", ESPIR_Environment.ProjectCode));
					break;
				case MergedSharingScope.Region:
					searchSpareSql.Append("AND Project.RegionCode = @RegionCode ");
					prm.Add(database.CreateParameter("@RegionCode", ESPIR_Environment.RegionCode));
					break;
				case MergedSharingScope.Database:
					break;
			}

			// LIKE is used without added wildcards, so it matches exactly unless the stored value
			// itself contains % or _. The same cleaned number is bound twice, once per
			// placeholder.
			searchSpareSql.Append("AND (SpareSuppl.SupplOrderNumbClean Like @SUPPLCLEANORDERNUMB OR ");
			searchSpareSql.Append("     SparePart.ManufactOrderNoClean Like @SupplOrderNumbClean2 ");
			prm.AddRange(new List<DbParameter>()
					{
						database.CreateParameter("@SUPPLCLEANORDERNUMB", importedSparePart.SpareSupplier.SupplOrderNumbClean.Trim()),
						database.CreateParameter("@SupplOrderNumbClean2", importedSparePart.SpareSupplier.SupplOrderNumbClean.Trim())
					});
			

			// The manufacturer order number alternatives are added only when the import has a
			// cleaned one.
			if (importedSparePart.SpareParts.ManufactOrderNoClean != string.Empty)
			{
                searchSpareSql.Append("OR SpareSuppl.SupplOrderNumbClean Like @CLEANMANUFACTORDERNO ");
				searchSpareSql.Append("OR SparePart.ManufactOrderNoClean Like @ManufactOrderNoClean2 ");
				prm.Add(database.CreateParameter("@CLEANMANUFACTORDERNO", importedSparePart.SpareParts.ManufactOrderNoClean.Trim()));
				prm.Add(database.CreateParameter("@ManufactOrderNoClean2", importedSparePart.SpareParts.ManufactOrderNoClean.Trim()));
                
			}
			// EPCArtNo is compared exactly, after trimming, and only when non-empty.
			if (importedSparePart.SpareSupplier.EPCArtNo.Trim() != string.Empty)
			{
				searchSpareSql.Append("OR SpareSuppl.EPCArtNo = @EPCArtNo ");
				prm.Add(database.CreateParameter("@EPCArtNo", importedSparePart.SpareSupplier.EPCArtNo.Trim()));
			}
			// Closes the OR group, the subquery WHERE and the IN list, then limits the outer rows
			// to supplier entries with SupplSPIRID 0.
			searchSpareSql.Append("))) AND SpareSuppl.SupplSPIRID = @SupplSPIRID ORDER BY SparePart.SparePartID");
			prm.Add(database.CreateParameter("@SupplSPIRID", "0"));

			return database.ExecuteDataSet(database.CreateSqlCommand(searchSpareSql.ToString(), prm)).Tables[0];
		}

		#endregion

		#endregion

		#region --> Miscellaneous
		/// <summary>
		/// Fills the whole SPAREPART table for bulk editing; SaveFullSparePartTable writes it back
		/// with the same SELECT text.
		/// </summary>
		public DataSet GetFullSparePartTable()
		{
			string sql = "SELECT * FROM SPAREPART";
			return database.ExecuteDataSet(database.CreateSqlCommand(sql));
		}

		public void SaveFullSparePartTable(DataSet ds)
		{
			string sql = "SELECT * FROM SPAREPART";
			// The helper receives the same SELECT that filled the DataSet, together with the name
			// of its first table, so the written columns match the read ones.
			database.UpdateDataSet(ds, database.CreateSqlCommand(sql), ds.Tables[0].TableName);
		}
		#endregion

		/// <summary>
		/// Every article number, including duplicates, empty and NULL values.
		/// </summary>
		public DataTable GetSparePartArticleNumbers()
		{
			string sql = "SELECT advartno FROM SPAREPART";
			DataSet ds = database.ExecuteDataSet(database.CreateSqlCommand(sql));
			return ds.Tables[0];
		}

		/// <summary>
		/// True when no part has exactly this article number; the argument is not trimmed first.
		/// </summary>
		public bool CheckArticlenumberUniqueness(string articleNumber)
		{
			string sql = "SELECT COUNT(*) FROM SPAREPART WHERE advartno = @articleNumber";
			DbParameter parArticleNumber = database.CreateParameter("@articleNumber", articleNumber);
			int parCount = (int)database.ExecuteScalar(database.CreateSqlCommand(sql, new DbParameter[] { parArticleNumber }));
			if (parCount == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// True when SPAREPART holds at least one row. Any exception also returns true, so a
		/// failing count reports that parts exist.
		/// </summary>
		public bool sparecount()
		{
			long lngCount = 0;
			string sqlCount = "SELECT COUNT(*) FROM SPAREPART";
			try
			{
				using (DbDataReader drCount = database.ExecuteReader(database.CreateSqlCommand(sqlCount)))
				{
					while (drCount.Read())
					{
						if (!drCount.IsDBNull(0))
						{
							lngCount = Convert.ToInt64(drCount[0]);
						}
					}
					database.CloseAndDispose(drCount);
				}

				if (lngCount > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the SAPMMArtNo of the part. Convert.ToString turns DBNull into an empty string,
		/// and a missing part also gives an empty string.
		/// </summary>
		public string getSAPMMArtNo(int SparePartID)
		{
			string sql = "SELECT SAPMMArtNo FROM SparePart where SparePartID = @SparePartID";
			string result = string.Empty;

			DbParameter[] del = { 
				database.CreateParameter("@SparePartID", SparePartID)
			};

			using (DbDataReader drCount = database.ExecuteReader(database.CreateSqlCommand(sql, del)))
			{
				if (drCount.Read())
				{
					result = Convert.ToString(drCount[0]);
				}
				database.CloseAndDispose(drCount);
			}
			return result;
		}
		/// <summary>
		/// Same lookup as getSAPMMArtNo for SAPLocationID; NULL and a missing part both give an
		/// empty string.
		/// </summary>
		public string getSAPLocationID(int SparePartID)
		{
			string sql = "SELECT SAPLocationID FROM SparePart where SparePartID = @SparePartID";
			string result = string.Empty;

			DbParameter[] del = { 
				database.CreateParameter("@SparePartID", SparePartID)
			};

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql, del)))
			{
				if (dr.Read())
				{
					result = Convert.ToString(dr[0]);
				}
				database.CloseAndDispose(dr);
			}
			return result;
		}
		/// <summary>
		/// Writes empty strings, not NULL, into both SAP fields; BuildQuery instead stores an empty
		/// SAPLocationID as NULL.
		/// </summary>
		public void ClearSparePartSAPInfo(int SparePartID)
		{
			string sql = "UPDATE SPAREPART SET SAPMMArtNo = @SAPMMArtNo, SAPLocationID = @SAPLocationID Where SparePartID=@SparePartID";

			DbParameter[] del = { 
				database.CreateParameter("@SAPMMArtNo", string.Empty),
				database.CreateParameter("@SAPLocationID", string.Empty),
				database.CreateParameter("@SparePartID", SparePartID)
			};

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(sql, del));
			}
			catch
			{
				throw;
			}
		}

		// See if this part is used in this spirequipid.
		public bool sparecount(int sparepartid, double spirequipid)
		{
			bool returnvalue = false;
			int iCount = -1;

			string sql = "SELECT  count(*) " +
                        "FROM SPAREPART INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID " +
                        "WHERE SparePart.SparePartID=@SparePartID AND SpareSpirEquip.SpirEquipId=@SpirEquipId";

			DbParameter[] del = {
				database.CreateParameter("@SparePartID", sparepartid),
				database.CreateParameter("@SpirEquipID", spirequipid),
			};

			// True when at least one SpareSpirEquip row links this part to this equipment id.
			iCount = (int)database.ExecuteScalar(database.CreateSqlCommand(sql, del));
			if (iCount > 0)
			{
				returnvalue = true;
			}

			return returnvalue;
		}

		// Get the part with this supplier order number that is used in this spirequipid.
		public int sparecount(int spirid, double spirequipid, int Companyid, string SupplOrderNumb, string Manufact, string ManufactOrderNo)
		{
			// Returns the id of the first matching part, or 0 when none. Manufacturer and
			// manufacturer order number are added as filters only when both are non-empty;
			// otherwise only spir, equipment, company and supplier order number must match.
			int returnvalue = 0;

			string sql = "SELECT  SparePart.SparePartID " +
						"FROM Spir INNER JOIN (SpirEquip INNER JOIN ((SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ON Spir.SPIRID = SpirEquip.SpirId " +
						"WHERE Spir.SPIRID=@SPIRID AND SpirEquip.SPIREQUIPID=@SPIREQUIPID AND SpareSuppl.CompanyID=@CompanyID AND SpareSuppl.SupplOrderNumb=@SupplOrderNumb ";

			DbParameter[] del ;

			if (Manufact != string.Empty && ManufactOrderNo != string.Empty)
			{
				sql = sql + "AND SparePart.Manufact=@MANUFACTNAME AND SparePart.ManufactOrderNo=@ManufactOrderNo";
				del = new DbParameter[] {
					database.CreateParameter("@SPIRID", spirid),
					database.CreateParameter("@SPIREQUIPID",spirequipid),
					database.CreateParameter("@CompanyID", Companyid),
					database.CreateParameter("@SupplOrderNumb", SupplOrderNumb),
					database.CreateParameter("@MANUFACTNAME", Manufact),
					database.CreateParameter("@ManufactOrderNo", ManufactOrderNo),
				};
			}
			else
			{
				del = new DbParameter[] {
					database.CreateParameter("@SPIRID", spirid),
					database.CreateParameter("@SPIREQUIPID",spirequipid),
					database.CreateParameter("@CompanyID", Companyid),
					database.CreateParameter("@SupplOrderNumb", SupplOrderNumb),
				};
			}

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql, del)))
			{
				if (dr.Read())
				{
					returnvalue = Convert.ToInt32(dr[0]);
				}

				database.CloseAndDispose(dr);
			}

			return returnvalue;
		}

		# region --> merge process
		// Update SAPMM part in the project , only to be used when merged, not when it's created by advisor.
		public void UpdateSAPMMMergedPartsInProject(int sparepartid, string AdvArtNo, string SAPMMArtNO, string SpirProjectcode)
		{
			string strSql = string.Empty;

			// Access accepts joins directly in UPDATE, while the other branch uses the UPDATE…FROM
			// form; both apply the same filter.
			if (Settings.Default.provstr == "System.Data.OleDb")
			{
				// Updating both the spirequip and the currently uploaded SAPMM 
				strSql =
				"UPDATE Spir INNER JOIN (SpirEquip INNER JOIN (SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ON Spir.SPIRID = SpirEquip.SpirId "
				+ "SET SparePart.SAPMMArtNo = @SAPMMArtNo Where (SparePart.AdvArtNo = @AdvArtNo OR SparePart.SparePartID = @SparePartID) AND Spir.ProjectCode=@ProjectCode";
			}
			else
			{
				// Updating both the spirequip and the currently uploaded SAPMM 
				strSql =
				"UPDATE SparePart SET SparePart.SAPMMArtNo = @SAPMMArtNo "
				+ "FROM Spir INNER JOIN (SpirEquip INNER JOIN (SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ON Spir.SPIRID = SpirEquip.SpirId "
				+ "WHERE (SparePart.AdvArtNo = @AdvArtNo OR SparePart.SparePartID = @SparePartID) AND Spir.ProjectCode=@ProjectCode";
			}

			// The order SAPMMArtNo, AdvArtNo, SparePartID, ProjectCode matches the placeholder
			// order in both statements.
			DbParameter[] prm = {
				database.CreateParameter("@SAPMMArtNo", SAPMMArtNO),
				database.CreateParameter("@AdvArtNo", AdvArtNo),
				database.CreateParameter("@SparePartID", sparepartid),
				database.CreateParameter("@ProjectCode", SpirProjectcode)
			};

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSql, prm));
			}
			catch
			{
				throw;
			}
		}

		// Find the other parts in the project that already use this SAPMM number.
		public ArrayList FindSAPMMInDatabase(int sparepartid, string AdvArtNo, string SAPMMArtNO, string SpirProjectcode)
		{
			ArrayList foundartnos = new ArrayList();

			string strSql = "Select Spir.SPIRDescrip, Spir.PurchaseOrder, SpirEquip.EquipType, SpirEquip.EquipModel, SparePart.SpareDescr "
					+ "FROM Spir INNER JOIN (SpirEquip INNER JOIN (SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ON Spir.SPIRID = SpirEquip.SpirId "
					+ "Where SparePart.SAPMMArtNo = @SAPMMArtNo AND Spir.ProjectCode=@ProjectCode And Not (SparePart.AdvArtNo = @AdvArtNo OR SparePart.SparePartID = @SparePartID)";

			DbParameter[] prm = {
				database.CreateParameter("@SAPMMArtNo", SAPMMArtNO),
				database.CreateParameter("@ProjectCode", SpirProjectcode),
				database.CreateParameter("@AdvArtNo", AdvArtNo),
				database.CreateParameter("@SparePartID", sparepartid)
			};


			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSql, prm)))
			{
				// With no rows the list stays empty.
				if (dr.HasRows)
				{
					while (dr.Read())
					{
						foundartnos.Add("SPIR: " + dr[1].ToString() + " - " + dr[0].ToString() + ", Equipment: " + dr[2].ToString() + " - " + dr[3].ToString() + ", Spare Part: " + dr[4].ToString());
					}
				}
				database.CloseAndDispose(dr);
			}
			return foundartnos;
		}

		// Get sparepart.sparepartid for the currently uploaded spir and the advartno.
		public int GetSparePartID(int Spirid, string AdvArtNo)
		{
			int result = 0;

			string strSql = "SELECT SparePart.SparePartID "
					+ "FROM Spir INNER JOIN (SpirEquip INNER JOIN ((SparePart INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) INNER JOIN SpareSuppl ON SparePart.SparePartID = SpareSuppl.SparePartID) ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ON Spir.SPIRID = SpirEquip.SpirId "
					+ "WHERE Spir.SPIRID=@SPIRID AND SparePart.AdvArtNo=@AdvArtNo ";


			DbParameter[] prm = {
				database.CreateParameter("@SPIRID", Spirid),
				database.CreateParameter("@AdvArtNo", AdvArtNo),
			};

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSql, prm)))
			{
				if (dr.Read())
				{
					result = Convert.ToInt32(dr[0]);
				}

				database.CloseAndDispose(dr);
			}

			return result;
		}

		// Collects the distinct artnumbers, split into numeric and non-numeric ones
		public void FillAdvArtNumbers(List<KeyValuePair<string, long>> advArtNosInDB, List<string> nonNumericAdvArtNosInDB)
		{
			// Each SQL dialect gets its own trim function so that " 12" and "12" collapse under
			// DISTINCT.
			string sql = IsAccess ? "SELECT distinct trim(AdvArtNo) FROM SparePart" : "SELECT distinct LTRIM(RTRIM(AdvArtNo)) FROM SparePart";
			long numericAdvArtNo;

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql)))
			{
				while (dr.Read())
				{
					if (!dr.IsDBNull(0))
					{
						numericAdvArtNo = 0;
						string strArtNo = dr.GetValue(0).ToString();
						if (Int64.TryParse(strArtNo, out numericAdvArtNo))
						{
							if (advArtNosInDB == null)
							{
								advArtNosInDB = new List<KeyValuePair<string,long>>();
							}
							advArtNosInDB.Add(new KeyValuePair<string,long>(strArtNo, numericAdvArtNo));
						}
						else
						{
							if (nonNumericAdvArtNosInDB == null)
							{
								nonNumericAdvArtNosInDB = new List<string>();
							}
							nonNumericAdvArtNosInDB.Add(strArtNo);
						}
					}
				}
				database.CloseAndDispose(dr);
			}
		}

		/// <summary>
		/// Id and article number of every part; SaveSpareParts writes such a DataSet back with the
		/// same SELECT.
		/// </summary>
		public DataSet GetSparePartIdsAndAdvArtNos()
		{
			string sql = "SELECT SparePart.SparePartID, SparePart.AdvArtNo FROM SparePart ";
			return database.ExecuteDataSet(database.CreateSqlCommand(sql));
		}

		/// <summary>
		/// The DataSet shape depends on copyToField. SAPMMNr gives one row per part; EPCNr joins
		/// SpareSuppl, so a part appears once per supplier row.
		/// </summary>
		public DataSet GetSparePartAdvArtNosAndCopyToField(CopyToFields copyToField)
		{
			string sql = GetSelectSqlStatementSparePartAdvArtNosAndCopyToField(copyToField);
			return database.ExecuteDataSet(database.CreateSqlCommand(sql));
		}

		/// <summary>
		/// A null DataSet is ignored. SAPMMNr saves through the same SELECT used for loading, EPCNr
		/// through an explicit UPDATE command, and other values throw NotImplementedException.
		/// </summary>
		public void SaveSparePartAdvArtNosAndCopyToField(DataSet ds, CopyToFields copyToField)
		{
			if (ds == null)
			{
				return;
			}

			switch (copyToField)
			{
				case CopyToFields.SAPMMNr:
					SaveSparePartAdvArtNosAndSAPMMNr(ds);
					break;
				case CopyToFields.EPCNr:
					SaveSparePartAdvArtNosAndEPCNr(ds);
					break;
				default:
					throw new NotImplementedException("Value of copyToField is not supported");
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Reads only ordinals 0 and 1; NULL columns leave the part's defaults, and IsFull false
		/// marks the part as only partly loaded.
		/// </summary>
		private static Sparepart FillDataRecordList(IDataRecord myDataRecord)
		{
			Sparepart mySparePart = new Sparepart();
			if (!myDataRecord.IsDBNull(0))
			{
				mySparePart.SparepartID = myDataRecord.GetInt32(0);
			}
			if (!myDataRecord.IsDBNull(1))
			{
				mySparePart.AdvArtNo = myDataRecord.GetString(1);
			}

			mySparePart.IsFull = false;
			return mySparePart;
		}

		/// <summary>
		/// Maps the 22 columns of GetFullSparePart by ordinal, leaving a property at its default
		/// when its column is NULL, and marks the part as fully loaded.
		/// </summary>
		private static Sparepart FillDataRecord(IDataRecord myDataRecord)
		{
			Sparepart mySparePart = new Sparepart();
			if (!myDataRecord.IsDBNull(0))
			{
				mySparePart.SparepartID = myDataRecord.GetInt32(0);
			}
			if (!myDataRecord.IsDBNull(1))
			{
				mySparePart.SpareDescr	= myDataRecord.GetString(1);
			}
			if (!myDataRecord.IsDBNull(2))
			{
				mySparePart.Manufact = myDataRecord.GetString(2);
			}
			if (!myDataRecord.IsDBNull(3))
			{
				mySparePart.ManuFactOrderNo	= myDataRecord.GetString(3);
			}
			if (!myDataRecord.IsDBNull(4))
			{
				mySparePart.MinimalStock	= myDataRecord.GetInt32(4);
			}
			if (!myDataRecord.IsDBNull(5))
			{
				mySparePart.ActualStock = myDataRecord.GetInt32(5);
			}
			if (!myDataRecord.IsDBNull(6))
			{
				mySparePart.AdvArtNo = myDataRecord.GetString(6);
			}
			if (!myDataRecord.IsDBNull(7))
			{
				mySparePart.Dimension = myDataRecord.GetString(7);
			}
			if (!myDataRecord.IsDBNull(8))
			{
				mySparePart.Hazardous = myDataRecord.GetString(8);
			}
			if (!myDataRecord.IsDBNull(9))
			{
				mySparePart.ShelfLife = myDataRecord.GetString(9);
			}
			if (!myDataRecord.IsDBNull(10))
			{
				mySparePart.Userdef1 = myDataRecord.GetString(10);
			}
			if (!myDataRecord.IsDBNull(11))
			{
				mySparePart.Userdef2 = myDataRecord.GetString(11);
			}
			if (!myDataRecord.IsDBNull(12))
			{
				mySparePart.Measure = myDataRecord.GetString(12);
			}
			if (!myDataRecord.IsDBNull(13))
			{
				mySparePart.ManufactOrderNoClean = myDataRecord.GetString(13);
			}
			if (!myDataRecord.IsDBNull(14))
			{
				// The stored TypeIndicatorID becomes the index value through baseTables;
				// BuildQuery turns it back with GetTypeIndicatorID.
				mySparePart.TypeIndicator = baseTables.GetTypeIndicatorIndex(myDataRecord.GetInt32(14));
			}
			if (!myDataRecord.IsDBNull(15))
			{
				mySparePart.SpareSource = myDataRecord.GetString(15);
			}
			if (!myDataRecord.IsDBNull(16))
			{
				mySparePart.Material = myDataRecord.GetString(16);
			}
			if (!myDataRecord.IsDBNull(17))
			{
				mySparePart.ManufactClean = myDataRecord.GetString(17);
			}
			if (!myDataRecord.IsDBNull(18))
			{
				mySparePart.SparepartMaterial = myDataRecord.GetString(18);
			}
			if (!myDataRecord.IsDBNull(19))
			{
				mySparePart.EmergencyStock = myDataRecord.GetInt32(19);
			}
			if (!myDataRecord.IsDBNull(20))
			{
				mySparePart.SAPLocationID = myDataRecord.GetString(20);
			}
			if (!myDataRecord.IsDBNull(21))
			{
				mySparePart.SAPMMArtNo = myDataRecord.GetString(21);
			}

			mySparePart.IsFull = true;
			return mySparePart;

		}
		/// <summary>
		/// Normalises the part, then builds its SQL. It cleans the manufacturer order number and
		/// name, stores an empty location as NULL, fills Material and TypeIndicator with "." when
		/// empty, and cuts the cleaned name to 20 characters. New parts get a fresh id and an
		/// INSERT; others get an UPDATE keyed by id. Both forms use the same 22 parameters in
		/// column order, with SPAREPARTID last.
		/// </summary>
		private void BuildQuery(Sparepart mySparePart, out string sql, out DbParameter[] prm)
		{
			mySparePart.ManufactOrderNoClean = DOFunctions.Clean(mySparePart.ManuFactOrderNo, -1);
			// Replaces a null manufacturer with "" so Clean and the later quote doubling in
			// SaveSparePart get a string.
			if (mySparePart.Manufact == null) mySparePart.Manufact = "";
			mySparePart.ManufactClean = DOFunctions.Clean(mySparePart.Manufact, -1);
			// An empty location is saved as NULL; getSelectCommandSparePartMain treats both NULL
			// and '' as having no location.
			if (mySparePart.SAPLocationID == string.Empty)
			{
				mySparePart.SAPLocationID = null;
			}
			// The caluclated fields are not getting a value so they can be NULL, but with the loadall = false, this can cause NULL values during load when "." isn't entered in copy dll. Take care o fthis.
			if (string.IsNullOrEmpty(mySparePart.Material))
			{
				mySparePart.Material = ".";
			}
			if (string.IsNullOrEmpty(mySparePart.TypeIndicator))
			{
				mySparePart.TypeIndicator = ".";
			}

			// Example: a 25-character cleaned manufacturer keeps its first 20 characters.
			if (mySparePart.ManufactClean.Length > 20)
			{
				mySparePart.ManufactClean = mySparePart.ManufactClean.Substring(0, 20);
			}

			if (mySparePart.IsNew)
			{
				// The new id overwrites the part's own id, so SaveSparePart returns it and the
				// INSERT binds it as the last value.
				mySparePart.SparepartID = Convert.ToInt32(uniqueID.GetSparePartID());

				sql = "INSERT INTO SPAREPART (SPAREDESCR,"
					+ "MANUFACT,"
					+ "MANUFACTORDERNO,"
					+ "MINIMALSTOCK,"
					+ "ACTUALSTOCK,"
					+ "ADVARTNO,"
					+ "DIMENSION,"
					+ "HAZARDOUS,"
					+ "SHELFLIFE,"
					+ "USERDEF1,"
					+ "USERDEF2,"
					+ "MEASURE,"
					+ "MANUFACTORDERNOCLEAN,"
					+ "TYPEINDICATORID,"
					+ "SPARESOURCE,"
					+ "MATERIAL,"
					+ "MANUFACTCLEAN,"
					+ "SPAREPARTMATERIAL,"
					+ "EMERGENCYSTOCK,"
					+ "SAPLOCATIONID,"
					+ "SAPMMARTNO,"
					+ "SPAREPARTID"
					+ ") "
					+ "VALUES" +
					"(@SPAREDESCR,"
					+ "@MANUFACTNAME,"
					+ "@MANUFACTORDERNO,"
					+ "@MINIMALSTOCK,"
					+ "@ACTUALSTOCK,"
					+ "@ADVARTNO,"
					+ "@DIMENSION,"
					+ "@HAZARDOUS,"
					+ "@SHELFLIFE,"
					+ "@USERDEF1,"
					+ "@USERDEF2,"
					+ "@MEASURE,"
					+ "@CLEANMANUFACTORDERNO,"
					+ "@TYPEINDICATORID,"
					+ "@SPARESOURCE,"
					+ "@MATERIAL,"
					+ "@MANUFACTCLEAN,"
					+ "@SPAREPARTMATERIAL,"
					+ "@EMERGENCYSTOCK,"
					+ "@SAPLOCATIONID,"
					+ "@SAPMMARTNO,"
					+ "@SPAREPARTID)";
			}
			else
			{
				sql = "UPDATE SPAREPART SET SPAREDESCR=@SPAREDESCR,"
					+ "MANUFACT=@MANUFACTNAME,"
					+ "MANUFACTORDERNO=@MANUFACTORDERNO,"
					+ "MINIMALSTOCK=@MINIMALSTOCK,"
					+ "ACTUALSTOCK=@ACTUALSTOCK,"
					+ "ADVARTNO=@ADVARTNO,"
					+ "DIMENSION=@DIMENSION,"
					+ "HAZARDOUS=@HAZARDOUS,"
					+ "SHELFLIFE=@SHELFLIFE,"
					+ "USERDEF1=@USERDEF1,"
					+ "USERDEF2=@USERDEF2,"
					+ "MEASURE=@MEASURE,"
					+ "MANUFACTORDERNOCLEAN=@CLEANMANUFACTORDERNO,"
					+ "TYPEINDICATORID=@TYPEINDICATORID,"
					+ "SPARESOURCE=@SPARESOURCE,"
					+ "MATERIAL=@MATERIAL,"
					+ "MANUFACTCLEAN=@MANUFACTCLEAN,"
					+ "SPAREPARTMATERIAL=@SPAREPARTMATERIAL,"
					+ "EMERGENCYSTOCK=@EMERGENCYSTOCK,"
					+ "SAPLOCATIONID=@SAPLOCATIONID,"
					+ "SAPMMARTNO=@SAPMMARTNO "
					+ "  WHERE SPAREPARTID=@SPAREPARTID";
			}

			prm = new DbParameter[22];
			prm[0] = database.CreateParameter("@SPAREDESCR", mySparePart.SpareDescr);
			prm[1] = database.CreateParameter("@MANUFACTNAME", mySparePart.Manufact);
			prm[2] = database.CreateParameter("@MANUFACTORDERNO", mySparePart.ManuFactOrderNo);
			prm[3] = database.CreateParameter("@MINIMALSTOCK", mySparePart.MinimalStock);
			prm[4] = database.CreateParameter("@ACTUALSTOCK", mySparePart.ActualStock);
			// The article number is trimmed on every insert and update.
			prm[5] = database.CreateParameter("@ADVARTNO", mySparePart.AdvArtNo.Trim());
			prm[6] = database.CreateParameter("@DIMENSION", mySparePart.Dimension);
			prm[7] = database.CreateParameter("@HAZARDOUS", mySparePart.Hazardous);
			prm[8] = database.CreateParameter("@SHELFLIFE", mySparePart.ShelfLife);
			prm[9] = database.CreateParameter("@USERDEF1", mySparePart.Userdef1);
			prm[10] = database.CreateParameter("@USERDEF2", mySparePart.Userdef2);
			prm[11] = database.CreateParameter("@MEASURE", mySparePart.Measure);
			prm[12] = database.CreateParameter("@CLEANMANUFACTORDERNO", mySparePart.ManufactOrderNoClean);
			// The TypeIndicator text is translated back to its id for storage.
			prm[13] = database.CreateParameter("@TYPEINDICATORID", baseTables.GetTypeIndicatorID(mySparePart.TypeIndicator));
			prm[14] = database.CreateParameter("@SPARESOURCE", mySparePart.SpareSource);
			prm[15] = database.CreateParameter("@MATERIAL", mySparePart.Material);
			prm[16] = database.CreateParameter("@MANUFACTCLEAN", mySparePart.ManufactClean);
			prm[17] = database.CreateParameter("@SPAREPARTMATERIAL", mySparePart.SparepartMaterial);
			prm[18] = database.CreateParameter("@EMERGENCYSTOCK", mySparePart.EmergencyStock);
			prm[19] = database.CreateParameter("@SAPLOCATIONID", mySparePart.SAPLocationID);
			prm[20] = database.CreateParameter("@SAPMMARTNO", mySparePart.SAPMMArtNo);
			prm[21] = database.CreateParameter("@SPAREPARTID", mySparePart.SparepartID);
		}

		/// <summary>
		/// Doubles single quotes so the values can sit inside '...' literals in the IN lists built
		/// below; for example O'R becomes O''R. Nulls pass through, and string.Join writes them as
		/// empty text.
		/// </summary>
		private static string[] EscapeQuotes(List<string> values)
		{
			return values.ConvertAll<string>(delegate(string value) { return value == null ? null : value.Replace("'", "''"); }).ToArray();
		}
		#endregion

		#region SaveSparePartAdvArtNosAndSAPMMNr
		/// <summary>
		/// Uses the same SELECT as GetSparePartAdvArtNosAndCopyToField, so the saved columns match
		/// the loaded ones.
		/// </summary>
		private void SaveSparePartAdvArtNosAndSAPMMNr(DataSet ds)
		{
			string sql = GetSelectSqlStatementSparePartAdvArtNosAndCopyToField(CopyToFields.SAPMMNr);
			database.UpdateDataSet(ds, database.CreateSqlCommand(sql), ds.Tables[0].TableName);
		}

		/// <summary>
		/// Loading and SAPMM saving share this SELECT text so that both work on the same columns.
		/// </summary>
		private string GetSelectSqlStatementSparePartAdvArtNosAndCopyToField(CopyToFields copyToField)
		{
			switch (copyToField)
			{
				case CopyToFields.SAPMMNr:
					return "SELECT SparePart.SparePartID, SparePart.AdvArtNo, SparePart.SAPMMArtNo FROM SparePart";
				case CopyToFields.EPCNr:
					return "SELECT SparePart.SparePartID, SparePart.AdvArtNo, SpareSuppl.EPCArtNo FROM " +
						"SpareSuppl INNER JOIN SparePart ON SpareSuppl.SparePartID = SparePart.SparePartID";
				default:
					throw new NotImplementedException("Value of copyToField is not supported");
			}
		}
		#endregion

		#region SaveSparePartAdvArtNosAndEPCNr

		/// <summary>
		/// Only an update command is supplied, and the insert and delete slots are null. EPCArtNo
		/// is written to every SpareSuppl row of the SparePartID, so a part with several supplier
		/// rows gets the value of whichever edited row is applied last.
		/// </summary>
		private void SaveSparePartAdvArtNosAndEPCNr(DataSet ds)
		{
			getUpdateCommandSparePartAdvArtNosAndEPCnr();
			database.UpdateDataSet(ds, ds.Tables[0].TableName, null, getUpdateCommandSparePartAdvArtNosAndEPCnr(), null);
		}

		/// <summary>
		/// Each parameter gets a DbType, size 0 and a name matching the DataTable columns EPCArtNo
		/// and SparePartID, which carry each row's values into the UPDATE.
		/// </summary>
		public DbCommand getUpdateCommandSparePartAdvArtNosAndEPCnr()
		{
			string sql = "UPDATE SpareSuppl SET " +
				"EPCArtNo = @EPCArtNo where SparePartID = @SparePartID";

			DbParameter[] del = { 
				database.CreateParameter("@EPCArtNo", DbType.String, 0, "EPCArtNo"),
				database.CreateParameter("@SparePartID", DbType.Int32, 0, "SparePartID")
			};

			return database.CreateSqlCommand(sql, del);
		}

		#endregion

		#region SaveSpareParts

		/// <summary>
		/// A null DataSet is ignored; the SELECT matches GetSparePartIdsAndAdvArtNos, so only the
		/// id and article number columns are written back.
		/// </summary>
		public void SaveSpareParts(DataSet ds)
		{
			if (ds == null)
			{
				return;
			}

			string sql = "SELECT SparePart.SparePartID, SparePart.AdvArtNo FROM SparePart ";
			database.UpdateDataSet(ds, database.CreateSqlCommand(sql), ds.Tables[0].TableName);
		}

		/// <summary>
		/// Renumbers by position: element i of the first list becomes element i of the second, so
		/// both lists need the same length. Example: [100, 101] and [200, 201] give CASE AdvArtno
		/// WHEN 100 THEN 200 WHEN 101 THEN 201 END, limited to AdvArtno IN (100, 101).
		/// </summary>
		private void UpdateAdvArtNumbersSQL(List<long> advArtNumbersToBeRenumbered, List<long> newAdvArtNumbers)
		{
			StringBuilder sb = new StringBuilder();

			List<string> stringsOfAdvArtNostBeRenumbered = new List<string>();
			advArtNumbersToBeRenumbered.ForEach(delegate(long advArtNo)
			{
				stringsOfAdvArtNostBeRenumbered.Add(advArtNo.ToString());
			});

			sb.Append("UPDATE Sparepart SET AdvArtno = CASE AdvArtno ");
			for (int i = 0; i < advArtNumbersToBeRenumbered.Count; i++)
			{
				sb.Append("WHEN " + advArtNumbersToBeRenumbered[i] + " THEN " + newAdvArtNumbers[i] + " ");
			}
			sb.Append("END WHERE AdvArtno IN (" + string.Join(", ", stringsOfAdvArtNostBeRenumbered.ToArray()) + ")");

			database.ExecuteScalar(database.CreateSqlCommand(sb.ToString()));
		}
		#endregion

		// Region codes of the spir projects per artnumber
		public Dictionary<string, List<int?>> GetRegionCodesOfAdvArtNos(List<string> advArtNoList)
		{
			if (advArtNoList == null)
			{
				throw new ArgumentNullException("advArtNoList");
			}

			Dictionary<string, List<int?>> HashAdvArtNos = new Dictionary<string, List<int?>>();
			List<int?> lResult = new List<int?>();

			string sql = "SELECT SparePart.AdvArtNo, joined.RegionCode " +
				"FROM SparePart LEFT JOIN  " +
					"( " +
						"SELECT SpareSuppl.SparePartID, region.RegionCode " +
						"FROM (Project INNER JOIN Region ON Project.RegionCode = Region.RegionCode) INNER JOIN (SpareSuppl INNER JOIN Spir ON SpareSuppl.SupplSPIRID = Spir.SPIRID) ON Project.PROJECTCODE = Spir.ProjectCode" +
					") as joined ON SparePart.SparePartID = joined.SparePartID " +
				"WHERE SparePart.AdvArtNo in ('" + string.Join("','", EscapeQuotes(advArtNoList)) + "')";
			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sql)))
			{
				while (dr.Read())
				{
					if (!dr.IsDBNull(0))
					{
						string str = dr.GetString(0);
						// The boxed value is cast straight to int?, so the RegionCode column must
						// come back as Int32.
						int? i = (dr.IsDBNull(1)) ? null : (int?)dr.GetValue(1);

						if (HashAdvArtNos.TryGetValue(str, out lResult))
						{
							lResult.Add(i);
						}
						else
						{
							HashAdvArtNos.Add(str, new List<int?>() { i });
						}
					}
				}
				database.CloseAndDispose(dr);
			}
			return HashAdvArtNos;
		}

		/// <summary>
		/// Works like GetRegionCodesOfAdvArtNos but maps to project codes, needing no Region join;
		/// parts without a supplier spir add a null entry.
		/// </summary>
		public Dictionary<string, List<string>> GetProjectCodesOfAdvArtNos(List<string> advArtNoList)
		{
			if (advArtNoList == null)
			{
				throw new ArgumentNullException("advArtNoList");
			}

			Dictionary<string, List<string>> HashAdvArtNos = new Dictionary<string, List<string>>();
			List<string> lResult = new List<string>();

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT SparePart.AdvArtNo, joined.ProjectCode ");
			sb.Append("FROM SparePart LEFT JOIN  ( ");
			sb.Append("SELECT SpareSuppl.SparePartID, Project.ProjectCode ");
			sb.Append("FROM Project INNER JOIN (SpareSuppl INNER JOIN Spir ON SpareSuppl.SupplSPIRID = Spir.SPIRID) ");
			sb.Append("ON Project.PROJECTCODE = Spir.ProjectCode) as joined ");
			sb.Append("ON SparePart.SparePartID = joined.SparePartID ");
			sb.Append("WHERE SparePart.AdvArtNo in ('");
			sb.Append(string.Join("','", EscapeQuotes(advArtNoList)));
			sb.Append("')");

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sb.ToString())))
			{
				while (dr.Read())
				{
					if (!dr.IsDBNull(0))
					{
						string str = dr.GetString(0);
						string pc = dr.IsDBNull(1) ? null : dr.GetString(1);

						if (HashAdvArtNos.TryGetValue(str, out lResult))
						{
							lResult.Add(pc);
						}
						else
						{
							HashAdvArtNos.Add(str, new List<string>() { pc });
						}
					}
				}
				database.CloseAndDispose(dr);
			}
			return HashAdvArtNos;
		}

		// used for duplicate check.
		public List<string> GetDuplicateAdvArtNos(List<string> advArtNosToCheck)
		{
			if (advArtNosToCheck == null)
			{
				throw new ArgumentNullException("advArtNosToCheck");
			}

			List<string> list = new List<string>();

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT AdvArtNo FROM SparePart ");
			sb.Append("GROUP BY AdvArtNo ");
			sb.Append("HAVING COUNT(AdvArtNo) > 1 ");
			sb.Append("and advartno in ('");
			sb.Append(string.Join("','", EscapeQuotes(advArtNosToCheck)));
			sb.Append("')");

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sb.ToString())))
			{
				while (dr.Read())
				{
					if (!dr.IsDBNull(0))
					{
						list.Add(dr.GetString(0));
					}
				}
				database.CloseAndDispose(dr);
			}

			return list;
		}

		// Artnumbers from the list that are used by spareparts other than the excluded ones.
		public List<string> GetExistingAdvArtNos(List<string> advArtNosToCheck, List<int> sparePartIdsToExclude)
		{
			if (advArtNosToCheck == null)
			{
				throw new ArgumentNullException("advArtNosToCheck");
			}
			if (advArtNosToCheck.Count == 0)
			{
				return new List<string>();
			}
			if (sparePartIdsToExclude == null)
			{
				throw new ArgumentNullException("sparePartIdsToExclude");
			}

			List<string> list = new List<string>();

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT advartno from sparepart ");
			sb.Append("where ");
			// With no ids to exclude, the id filter and its "and" are left out entirely.
			if (sparePartIdsToExclude.Count != 0)
			{
				sb.Append("sparepartid not in (");
				sb.Append(string.Join(",", sparePartIdsToExclude.ConvertAll<string>(delegate(int sparePartId) { return sparePartId.ToString(); }).ToArray()));
				sb.Append(") ");

				sb.Append("and ");
			}
			sb.Append("advartno in ('");
			sb.Append(string.Join("','", EscapeQuotes(advArtNosToCheck)));
			sb.Append("') ");
			sb.Append("GROUP BY AdvArtNo ");
			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sb.ToString())))
			{
				while (dr.Read())
				{
					if (!dr.IsDBNull(0))
					{
						list.Add(dr.GetString(0));
					}
				}
				database.CloseAndDispose(dr);
			}

			return list;
		}

		/// <summary>
		/// getting a list of all advartnos that occur more than one time.
		/// </summary>
		public List<string> GetDuplicateAdvArtNos(List<int> sparePartIdsToCheck, List<string> advArtNosToExclude)
		{
			if (sparePartIdsToCheck == null)
			{
				throw new ArgumentNullException("sparePartIdsToCheck");
			}
			if (sparePartIdsToCheck.Count == 0)
			{
				return new List<string>();
			}
			if (advArtNosToExclude == null)
			{
				throw new ArgumentNullException("advArtNosToExclude");
			}

			List<string> list = new List<string>();

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT advartno from sparepart ");
			sb.Append("where sparepartid in (");
			sb.Append(string.Join(",", sparePartIdsToCheck.ConvertAll<string>(delegate(int sparePartId) { return sparePartId.ToString(); }).ToArray()));
			sb.Append(") ");
			if (advArtNosToExclude.Count != 0)
			{
				sb.Append("and advartno not in ('");
				sb.Append(string.Join("','", EscapeQuotes(advArtNosToExclude)));
				sb.Append("') ");
			}
			sb.Append("GROUP BY AdvArtNo ");
			sb.Append("HAVING COUNT(AdvArtNo) > 1 ");

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sb.ToString())))
			{
				while (dr.Read())
				{
					if (!dr.IsDBNull(0))
					{
						list.Add(dr.GetString(0));
					}
				}
				database.CloseAndDispose(dr);
			}

			return list;
		}

		/// <summary>
		/// Every article number used by more than one part; COUNT(AdvArtNo) skips NULLs, so NULL is
		/// never reported.
		/// </summary>
		public List<string> GetDuplicateAdvArtNos()
		{
			List<string> list = new List<string>();

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT AdvArtNo FROM SparePart ");
			sb.Append("GROUP BY AdvArtNo ");
			sb.Append("HAVING COUNT(AdvArtNo) > 1 ");

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sb.ToString())))
			{
				while (dr.Read())
				{
					if (!dr.IsDBNull(0))
					{
						list.Add(dr.GetString(0));
					}
				}
				database.CloseAndDispose(dr);
			}

			return list;
		}

		/// <summary>
		/// Article numbers that are duplicated overall and linked more than once within a single
		/// spir. A number is listed once per such spir, so "100" doubled in spirs 3 and 8 appears
		/// twice.
		/// </summary>
		public List<string> GetDuplicateAdvArtNosWithinSingleSpir()
		{
			List<string> list = new List<string>();

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT SparePart.AdvArtNo ");
			sb.Append("FROM SpirSpare ");
			sb.Append("INNER JOIN SparePart ");
			sb.Append("ON SparePart.SparePartID = SpirSpare.SparePartID ");
			sb.Append("WHERE SparePart.AdvArtNo in ");
			sb.Append("(SELECT AdvArtNo ");
			sb.Append("FROM SparePart ");
			sb.Append("GROUP BY AdvArtNo ");
			sb.Append("HAVING COUNT(AdvArtNo) > 1) ");
			sb.Append("GROUP BY spirSpare.spirid, SparePart.AdvArtNo ");
			sb.Append("HAVING COUNT(spirSpare.spirid) > 1 ");

			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(sb.ToString())))
			{
				while (dr.Read())
				{
					if (!dr.IsDBNull(0))
					{
						list.Add(dr.GetString(0));
					}
				}
				database.CloseAndDispose(dr);
			}

			return list;
		}

		/// <summary>
		/// Sets Merged to 1 on every part carrying one of the numbers; a null or empty list does
		/// nothing.
		/// </summary>
		public void MergeSparePartsWithAdvArtNo(List<string> advArtNosToMerge)
		{
			if (advArtNosToMerge == null || advArtNosToMerge.Count == 0)
			{
				return;
			}

			string sql = "UPDATE SparePart set Merged = 1 WHERE SparePart.AdvArtNo in ('"
				+ string.Join("','", EscapeQuotes(advArtNosToMerge)) + "')";

			database.ExecuteNonQuery(database.CreateSqlCommand(sql));
		}

		/// <summary>
		/// Single-number form of the method above, using a bound parameter instead of an embedded
		/// literal list.
		/// </summary>
		public void MergeSparePartsWithAdvArtNo(string advArtNoToMerge)
		{
			string sql = "UPDATE SparePart set Merged = 1 WHERE SparePart.AdvArtNo = @advArtNoToMerge";

			DbParameter parameter = database.CreateParameter("@advArtNoToMerge", advArtNoToMerge);

			database.ExecuteNonQuery(database.CreateSqlCommand(sql, new DbParameter[] { parameter }));
		}

		#endregion
	}
}
