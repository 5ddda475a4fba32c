/*
 * Keeps a set of lookup tables in the database and in cached DataTable fields: materials,
 * equipment classifications, currencies, units of measure, supplier abbreviations, type indicators
 * and object types. Most getters fill their field, such as m_Currency, on the first call and
 * return the same table until a write sets the field back to null. Most writes then call the
 * getter again, so the cache is already reloaded when they return; some only clear the field, and
 * the next read reloads it. All SQL goes through the shared database object as parameterized
 * commands. The provider string in the settings chooses the column syntax for some inserts and the
 * kind of transaction used to rename a unit. Supplier-code renames walk the modified rows of a
 * DataSet and run one transaction per row.
 */
using System;
using System.Data;
using System.Data.Common;
using Espir_Properties;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Transactions;
using System.Windows.Forms;

namespace Espir_Data
{
	public partial class BaseTables
	{
		#region Material table part
		/// <summary>
		/// Reads the GroupCode and Description columns by name. The column lookups happen before
		/// the try block, so a missing column throws to the caller instead of returning false. A
		/// DBNull value becomes an empty string through ToString.
		/// </summary>
		public bool InsertMaterial(DataRow dr)
		{
			bool result = false;
			string strSQLInsert =
				"INSERT INTO Material " +
				"(GroupCode, Description) " +
				"VALUES " +
				"(@STRGROUPCODE,@STRDESCRIPTION)";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@STRGROUPCODE", dr["GroupCode"].ToString());
			parameters[1] = database.CreateParameter("@STRDESCRIPTION", dr["Description"].ToString());
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				// The cache is cleared and reloaded at once. If the reload throws, the method
				// returns false even though the insert has already run.
				m_Material = null;
				GetMaterial();
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Runs the same insert as the DataRow overload, but takes the two values directly.
		/// </summary>
		public bool InsertMaterial(string GroupCode, string Description)
		{
			bool result = false;
			string strSQLInsert =
				"INSERT INTO Material " +
				"(GroupCode, Description) " +
				"VALUES " +
				"(@STRGROUPCODE,@STRDESCRIPTION)";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@STRGROUPCODE", GroupCode);
			parameters[1] = database.CreateParameter("@STRDESCRIPTION", Description);
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				m_Material = null;
				GetMaterial();
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		
		/// <summary>
		/// Reads columns by position: dr[0] is the group code used as the key and dr[1] is the new
		/// description. The parameters are added in the order they appear in the statement, which
		/// matters where parameters bind by position.
		/// </summary>
		public bool UpdateMaterial(DataRow dr)
		{
			bool result = false;
			string strSQLUpdate =
				"UPDATE Material SET " +
				"DESCRIPTION = @DESCRIPTION " +
				"WHERE GROUPCODE = @GROUPCODE";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@DESCRIPTION", dr[1].ToString());
			parameters[1] = database.CreateParameter("@GROUPCODE", dr[0].ToString());
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLUpdate, parameters));
				m_Material = null;
				GetMaterial();
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}
		#endregion

		#region Equipment classification
		/// <summary>
		/// Runs the query only while m_Classif is null. After that it returns the cached table
		/// until a write clears the field.
		/// </summary>
		private DataTable GetClassif()
		{
			if (m_Classif == null)
			{
				string sql = "SELECT * FROM CLASSIF";
					m_Classif = database.ExecuteDataSet(database.CreateSqlCommand(sql)).Tables[0];
			}
			return m_Classif;
		}

		/// <summary>
		/// Returns false on any failure, including a duplicate code if the table rejects it. No
		/// error is logged or shown.
		/// </summary>
		public bool InsertClassifCode(string ClassifCode, string ClassifDescr)
		{
			bool result = false;
			string strSQLInsert =
				"INSERT INTO Classif " +
				"(CLASSIFCODE, CLASSIFDESCR) " +
				"VALUES " +
				"(@CLASSIFCODE,@CLASSIFDESCR)";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@CLASSIFCODE", ClassifCode);
			parameters[1] = database.CreateParameter("@CLASSIFDESCR", ClassifDescr);
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				m_Classif = null;
				GetClassif();
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Writes the pending row changes of ds.Tables[0] back through UpdateDataSet, using the
		/// SELECT command and that table's name. There is no try block, so a failure reaches the
		/// caller and the cache is not cleared.
		/// </summary>
		public void SaveEquimentClassififcation(DataSet ds) {
			string strSQLSelect = "SELECT * FROM Classif";
			DbCommand cmd = database.CreateSqlCommand(strSQLSelect);
			database.UpdateDataSet(ds, cmd, ds.Tables[0].TableName);
			m_Classif = null;
			GetClassif();
		}

		#endregion

		#region Currency
		/// <summary>
		/// Caches the whole currency table sorted by ISO code. It reloads only after a write sets
		/// m_Currency to null.
		/// </summary>
		private DataTable GetCurrency()
		{
			if (m_Currency == null)
			{
				string sql = "SELECT * FROM Currencie ORDER BY ISOCODE ASC";
				    m_Currency = database.ExecuteDataSet(database.CreateSqlCommand(sql)).Tables[0];
			}
			return m_Currency;
		}

		public double GetCurrency(string isocode) {
			string sql = "SELECT exchangerate FROM Currencie WHERE isocode = @ISOCODE";
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@ISOCODE", isocode);
			return Convert.ToDouble(database.ExecuteDataSet(database.CreateSqlCommand(sql, parameters)).Tables[0].Rows[0]["exchangerate"]);
			
		}

		/// <summary>
		/// Saves edits made in a grid-bound DataSet, for example changed exchange rates, and then
		/// reloads the currency cache. Any exception gives false without a message.
		/// </summary>
		public bool SaveCurrencyExchangeRate(DataSet ds)
		{
			bool result = false;
			string strSQLSelect = "SELECT * FROM Currencie";
			try
			{
				database.UpdateDataSet(ds, database.CreateSqlCommand(strSQLSelect), ds.Tables[0].TableName);
				m_Currency = null;
				GetCurrency();
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public bool InsertCurrency(string strISOCODE, string strDescription, double exchangerate, DateTime Currencydate)
		{
			bool result = false;

			//We have to use different quotemarks for Access and MSSQL
			string provstr = Properties.Settings.Default.provstr;
			String strSQLInsert = string.Empty;
			if (provstr == "System.Data.OleDb")
				// Strange Access uses other marks for the columns than MSSQL
				strSQLInsert =
					"INSERT INTO CURRENCIE " +
					"([ISOCODE], [DESCRIPTION], [EXCHANGERATE], [CURRENCYDATE]) "+
					"VALUES " +
					"(@ISOCODE, @DESCRIPTION, @EXCHANGERATE, @CURRENCYDATE)";
			else
				strSQLInsert =
					"INSERT INTO CURRENCIE " +
					"(CURRENCIE.ISOCODE, CURRENCIE.DESCRIPTION, CURRENCIE.EXCHANGERATE, CURRENCIE.CURRENCYDATE) "+
					"VALUES " +
					"(@ISOCODE, @DESCRIPTION, @EXCHANGERATE, @CURRENCYDATE)";

			// The rate and the date are passed as typed values rather than strings, so the
			// provider does the conversion.
			DbParameter[] parameters = new DbParameter[4];
			parameters[0] = database.CreateParameter("@ISOCODE", strISOCODE);
			parameters[1] = database.CreateParameter("@DESCRIPTION", strDescription);
			parameters[2] = database.CreateParameter("@EXCHANGERATE", exchangerate);
			parameters[3] = database.CreateParameter("@CURRENCYDATE", Currencydate);

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				m_Currency = null;
				GetCurrency();
				result = true;
			}
			catch(Exception ex)
			{
				// Unlike the silent inserts above, this one logs the exception and shows a dialog
				// before returning false.
				result = false;
				ExceptionLogger.LogException(ex);
				MessageBox.Show("Updating currency table failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() +") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

			return result;
		}

		/// <summary>
		/// Counts the SpareSuppl rows whose Currency equals the given ISO code. It returns 0 when
		/// nothing matches or when the reader yields no row. Convert.ToInt64 accepts whatever
		/// integer type the provider returns for count(*).
		/// </summary>
		public long CountCurrencyInSpareSuppl(string strISOCODE)
		{
			long result = 0;
			string strSQLSelect =
				"SELECT count(*) " +
				"FROM SpareSuppl where Currency = @ISOCODE";
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@ISOCODE",strISOCODE);
			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSQLSelect, parameters)))
			{
				if (dr.Read())
				{
					result = Convert.ToInt64(dr[0]);
				}
				database.CloseAndDispose(dr);
			}
			return result;
		}

		/// <summary>
		/// Works like CountCurrencyInSpareSuppl, but checks the OrgCurrency column of Spir.
		/// </summary>
		public long CountCurrencyInSpir(string strISOCODE)
		{
			long result = 0;
			string strSQLSelect =
				"SELECT count(*) " +
				"FROM Spir where OrgCurrency = @ISOCODE";
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@ISOCODE", strISOCODE);
			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSQLSelect, parameters)))
			{
				if (dr.Read())
				{
					result = Convert.ToInt64(dr[0]);
				}
				database.CloseAndDispose(dr);
			}
			return result;
		}

		/// <summary>
		/// Works like the other currency counts, but checks Temp_Report_2.Currency.
		/// </summary>
		public long CurrencyInTempReport2(string strISOCODE)
		{
			long result = 0;
			string strSQLSelect =
				"SELECT count(*) "+
				"FROM Temp_Report_2 where Currency = @ISOCODE";
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@ISOCODE", strISOCODE); 
			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSQLSelect, parameters)))
			{
				if (dr.Read())
				{
					result = Convert.ToInt64(dr[0]);
				}
				database.CloseAndDispose(dr);
			}
			return result;
		}
		#endregion

		#region Unit of measure
		/// <summary>
		/// Caches the Measure table under m_Measure in the same lazy way as the other getters.
		/// </summary>
		private DataTable GetUnitsOfMeasures()
		{
			if (m_Measure == null)
			{
				string sql = "SELECT * FROM Measure";
				m_Measure = database.ExecuteDataSet(database.CreateSqlCommand(sql)).Tables[0];
			}
			return m_Measure;
		}

		/// <summary>
		/// Writes back the changes of ds.Tables[0]. On success the cache is reloaded; any failure
		/// returns false without a message.
		/// </summary>
		public bool SaveUnitsOfMeasure(DataSet ds) {
			bool result = false;
			string strSQLSelect = "SELECT * FROM Measure";
			try
			{
				database.UpdateDataSet(ds, database.CreateSqlCommand(strSQLSelect), ds.Tables[0].TableName);
				m_Measure = null;
				GetUnitsOfMeasures();
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Chooses the column syntax from the provider string, just as InsertCurrency does, and on
		/// failure logs the error and shows a dialog.
		/// </summary>
		public bool InsertMeasure(string strMeasureCode, string strDescription) {
			bool result = false;

			//We have to use different quotemarks for Access and MSSQL
			string provstr = Properties.Settings.Default.provstr;
			String strSQLInsert = string.Empty;
			if (provstr == "System.Data.OleDb")
				// Strange Access uses other marks for the columns than MSSQL
				strSQLInsert =
					"INSERT INTO MEASURE " +
					"([MEASURECODE], [DESCRIPTION]) " +
					"VALUES " +
					"(@MEASURECODE, @DESCRIPTION)";
			else
				strSQLInsert =
					"INSERT INTO MEASURE " +
					"(Measure.MEASURECODE, Measure.DESCRIPTION) " +
					"VALUES " +
					"(@MEASURECODE, @DESCRIPTION)";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@MEASURECODE", strMeasureCode);
			parameters[1] = database.CreateParameter("@DESCRIPTION", strDescription);

			try {
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				m_Measure = null;
				GetUnitsOfMeasures();
				result = true;
			}
			catch (Exception ex) {
				result = false;
				ExceptionLogger.LogException(ex);
				MessageBox.Show("Updating measure table failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return result;
		}

		/// <summary>
		/// Renames a unit code in Defaults, SparePart and Temp_Report_2 as one unit of work: all
		/// three updates commit, or none do. For example, old "PC" and new "EA" change every row
		/// holding "PC" in those three columns. The Measure table and m_Measure are not touched
		/// here.
		/// </summary>
		public bool UpdateUom(string strOldUom, string strNewUom) {
			bool bResult = false;
			string[] strSQL = new string[3];
			strSQL[0] = "UPDATE Defaults SET UnitOfMeasure = @strNewUom WHERE UnitOfMeasure = @strOldUom";
			strSQL[1] = "UPDATE SparePart SET Measure = @strNewUom WHERE Measure = @strOldUom";
			strSQL[2] = "UPDATE Temp_Report_2 SET UOM = @strNewUom WHERE UOM = @strOldUom";
			// OleDb gets a DbTransaction from the database object. Every other provider uses a
			// System.Transactions CommittableTransaction that the connection is enlisted in.
			if (Properties.Settings.Default.provstr == "System.Data.OleDb") {
				DbTransaction transaction = database.BeginTransaction();
				try {
					// The parameters are built fresh for every statement, because an ADO.NET
					// parameter object can belong to only one command's parameter collection at a
					// time. Jet binds them by position, so the new unit comes first, as in the statements.
					for (int i = 0; i < 3; i++) {
						DbParameter[] parameters = new DbParameter[2];
						parameters[0] = database.CreateParameter("@strNewUom", strNewUom);
						parameters[1] = database.CreateParameter("@strOldUom", strOldUom);
						database.ExecuteNonQuery(transaction, database.CreateSqlCommand(strSQL[i], parameters));
					}
					transaction.Commit();
					bResult = true;
				}
				catch (Exception ex) {
					transaction.Rollback();
					bResult = false;
					ExceptionLogger.LogException(ex);
					MessageBox.Show("Updating data failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.",
					                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				finally {
					// Runs on both the commit path and the rollback path, handing the transaction
					// back to the database object before disposing it.
					database.ReturnTransaction(transaction);
					transaction.Dispose();
				}
			} else {
				// The using block disposes the transaction. The enlistment must happen before the
				// statements run so that all three take part in it.
				using (CommittableTransaction transaction = new CommittableTransaction()) {
					try {
						database.EnlistTransaction(transaction);
						for (int i = 0; i < 3; i++) {
							// Here the old value is added first. Where parameters bind by name,
							// this order has no effect.
							DbParameter[] parameters = new DbParameter[2];
							parameters[0] = database.CreateParameter("@strOldUom", strOldUom);
							parameters[1] = database.CreateParameter("@strNewUom", strNewUom);
							database.ExecuteNonQuery(transaction, database.CreateSqlCommand(strSQL[i], parameters));
						}
						transaction.Commit();
						bResult = true;
					}
					catch (Exception ex) {
						// A failure in any of the three statements undoes the ones that already
						// ran, so the tables never hold a partial rename.
						transaction.Rollback();
						bResult = false;
						ExceptionLogger.LogException(ex);
						MessageBox.Show("Updating data failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.",
									Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			return bResult;
		}
		#endregion

		#region OrigSpareManuf part
		
		/// <summary>
		/// Static, so the three cache fields it clears are shared by every BaseTables instance. The
		/// next read through their getters reloads them.
		/// </summary>
		public static void ClearAbbreviatedSupplierAndCompanyCache() {
			m_Abbrevsuppl = null;
			m_Company = null;
			m_OrigSpareManuf = null;
		}

		/// <summary>
		/// On success it drops both the supplier-abbreviation cache and the company cache without
		/// reloading them. The next getter call queries again. A failure returns false and leaves
		/// both caches as they were.
		/// </summary>
		public bool SaveAbbrevSuppl(DataSet ds)
		{
			bool bResult = false;
			string strSQLSelect = "SELECT * FROM AbbrevSuppl";

			try
			{
				database.UpdateDataSet(ds, database.CreateSqlCommand(strSQLSelect), ds.Tables[0].TableName);
				m_Abbrevsuppl = null;
				m_Company = null;
				bResult = true;
			}
			catch
			{
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Needs rows that are still in the Modified state and still carry their Original version.
		/// After AcceptChanges has run on the DataSet, no row qualifies and nothing is updated. For
		/// example, a row whose supplCode changed from "ABC" to "ABD" rewrites every OrigSpareManuf
		/// row with SupplierCode "ABC".
		/// </summary>
		public void UpdateSupplierCodeOfOrigSpareManufTable(DataSet dataSet) {
			foreach (DataRow aRow in dataSet.Tables[0].Rows) {
				if (aRow.RowState == DataRowState.Modified) {
					string newSupplierCode = aRow["supplCode", DataRowVersion.Current].ToString();
					string oldSupplierCode = aRow["supplCode", DataRowVersion.Original].ToString();
					// When the original supplier code is null then this is a new supplier and that should not be changed in the origSpareManuf table
					// because that supplier (manufacturer) is not in there anyway.
					if (!string.IsNullOrWhiteSpace(oldSupplierCode)) {
						StringBuilder sql = new StringBuilder();
						sql.Append("UPDATE OrigSpareManuf SET");
						sql.Append(" SupplierCode = @newSupplierCode");
						sql.Append(" WHERE SupplierCode = @oldSupplierCode");
						List<DbParameter> arguments = new List<DbParameter>() {
							database.CreateParameter("@newSupplierCode", newSupplierCode),
							database.CreateParameter("@oldSupplierCode", oldSupplierCode)
						};

						// Each row gets its own transaction. If a later row fails, the earlier
						// rows stay committed and the wrapped exception stops the loop.
						ITransaction transaction = database.CreateTransaction();
						try {
							DbCommand command = database.CreateSqlCommand(sql.ToString(), arguments.ToArray());
							database.ExecuteNonQuery(transaction, command);
							transaction.Commit();
						}
						catch (Exception ex) {
							transaction.Rollback();
							throw new InvalidOperationException("Failed to update the SupplierCode in the OrigSpareManuf table.", ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Does the same per-row rename as the OrigSpareManuf method, but on the Company table,
		/// with the same Modified and Original-version requirement.
		/// </summary>
		public void UpdateSupplierCodeOfCompanyTable(DataSet dataSet) {
			foreach (DataRow aRow in dataSet.Tables[0].Rows) {
				if (aRow.RowState == DataRowState.Modified) {
					string newSupplierCode = aRow["supplCode", DataRowVersion.Current].ToString();
					string oldSupplierCode = aRow["supplCode", DataRowVersion.Original].ToString();
					// When the original supplier code is null then this is a new supplier and that should not be changed in the Company table
					// because that supplier (manufacturer) is not in there anyway.
					if (!string.IsNullOrWhiteSpace(oldSupplierCode)) {
						StringBuilder sql = new StringBuilder();
						sql.Append("UPDATE Company SET");
						sql.Append(" SupplierCode = @newSupplierCode");
						sql.Append(" WHERE SupplierCode = @oldSupplierCode");
						List<DbParameter> arguments = new List<DbParameter>() {
							database.CreateParameter("@newSupplierCode", newSupplierCode),
							database.CreateParameter("@oldSupplierCode", oldSupplierCode)
						};

						// As before, there is one transaction per changed row, and a failure
						// throws after rolling back only that row.
						ITransaction transaction = database.CreateTransaction();
						try {
							DbCommand command = database.CreateSqlCommand(sql.ToString(), arguments.ToArray());
							database.ExecuteNonQuery(transaction, command);
							transaction.Commit();
						}
						catch (Exception ex) {
							transaction.Rollback();
							throw new InvalidOperationException("Failed to update the SupplierCode in the Company table.", ex);
						}
					}
				}
			}
		}
		#endregion

		#region AbbrevSuppl part
		/// <summary>
		/// Loads the whole ABBREVSUPPL table once into the shared m_Abbrevsuppl field.
		/// </summary>
		private DataTable GetAbbrevsuppl()
		{
			if (m_Abbrevsuppl == null)
			{
				string sql = "SELECT * FROM ABBREVSUPPL";
					m_Abbrevsuppl = database.ExecuteDataSet(database.CreateSqlCommand(sql)).Tables[0];
			}
			return m_Abbrevsuppl;
		}

		/// <summary>
		/// Returns a flat list with three strings per matching row, in the order code, full name,
		/// abbreviation. Two matches give six entries, and no match gives an empty list.
		/// </summary>
		public ArrayList getAbbrev(int CompanyID)
		{
			ArrayList abbrev = new ArrayList();
			string strSQLSelect =
				"SELECT Abbrevsuppl.SupplCode, Abbrevsuppl.FullName, Abbrevsuppl.AbbrevSupplName " +
				"from Company, Abbrevsuppl " +
				"WHERE Abbrevsuppl.SupplCode = Company.SupplierCode AND Company.COMPANYID = @COMPANYID";
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@COMPANYID",CompanyID);
			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSQLSelect, parameters)))
			{
				while (dr.Read())
				{
					abbrev.Add(dr[0].ToString());
					abbrev.Add(dr[1].ToString());
					abbrev.Add(dr[2].ToString());
				}
				database.CloseAndDispose(dr);
			}
			return abbrev;
		}

		/// <summary>
		/// Builds the same flat triple list, but joins through OrigSpareManuf on the manufacturer's
		/// company name instead of a company id.
		/// </summary>
		public ArrayList getAbbrev(string Manufact)
		{
			ArrayList abbrev = new ArrayList();
			string strSQLSelect =
				"SELECT Abbrevsuppl.SupplCode, Abbrevsuppl.FullName, Abbrevsuppl.AbbrevSupplName " +
				"from OrigSpareManuf, Abbrevsuppl " +
				"WHERE Abbrevsuppl.SupplCode = OrigSpareManuf.SupplierCode AND OrigSpareManuf.CompanyName = @CompanyName";
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@CompanyName",Manufact);
			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSQLSelect, parameters)))
			{
				while (dr.Read())
				{
					abbrev.Add(dr[0].ToString());
					abbrev.Add(dr[1].ToString());
					abbrev.Add(dr[2].ToString());
				}
				database.CloseAndDispose(dr);
			}
			return abbrev;
		}

		/// <summary>
		/// Has no try block, so errors reach the caller. An id that matches no row deletes nothing
		/// and still clears the cache.
		/// </summary>
		public void DeleteAbbrevSupplier(int abbrevSupplierID) {
			const string strSQLSelect = "DELETE FROM Abbrevsuppl WHERE AbbrevSupplIndex = @AbbrevSupplIndex";
			database.ExecuteNonQuery(database.CreateSqlCommand(strSQLSelect, new DbParameter[] { database.CreateParameter("@AbbrevSupplIndex", abbrevSupplierID) }));
			m_Abbrevsuppl = null;
		}

		/// <summary>
		/// The parameter order matches the column list. On failure it logs and shows a dialog,
		/// unlike the DataRow overload.
		/// </summary>
		public bool InsertAbbrevSuppl(string SupplCode, string AbbrevSupplName, string FullName)
		{
			bool result = false;
			string strSQLInsert =
				"INSERT INTO Abbrevsuppl " +
				"(SupplCode,AbbrevSupplName,FullName) " +
				"VALUES " +
				"(@SupplCode, @AbbrevSupplName,@FullName)";

			DbParameter[] parameters = new DbParameter[3];
			parameters[0] = database.CreateParameter("@SupplCode",SupplCode);
			parameters[1] = database.CreateParameter("@AbbrevSupplName",AbbrevSupplName);
			parameters[2] = database.CreateParameter("@FullName",FullName);
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				m_Abbrevsuppl = null;
				result = true;
			}
			catch(Exception ex){
				result = false;
				ExceptionLogger.LogException(ex);
				MessageBox.Show("Updating Manufacturer data failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return result;
		}

		/// <summary>
		/// Maps the row's mfrcode, abbrmanufname and manufname columns to SupplCode,
		/// AbbrevSupplName and FullName. The column reads happen outside the try block.
		/// </summary>
		public bool InsertAbbrevSuppl(DataRow dr)
		{
			string strSQLInsert =
				"INSERT INTO Abbrevsuppl " +
				"(SupplCode, AbbrevSupplName,FullName " +
				") VALUES (@SupplCode,@AbbrevSupplName,@FullName)";

			DbParameter[] parameters = new DbParameter[3];
			parameters[0] = database.CreateParameter("@SupplCode", dr["mfrcode"].ToString());
			parameters[1] = database.CreateParameter("@AbbrevSupplName", dr["abbrmanufname"].ToString());
			parameters[2] = database.CreateParameter("@FullName", dr["manufname"].ToString());
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				m_Abbrevsuppl = null;	
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Keyed by SupplCode, which is added last to follow the statement. An update that matches
		/// no row still returns true.
		/// </summary>
		public bool UpdateAbbrevSuppl(string SupplCode, string AbbrevSupplName, string FullName)
		{
			string strSQLUpdate =
				"UPDATE Abbrevsuppl SET " +
				"AbbrevSupplName = @AbbrevSupplName, " +
				"FullName = @FullName " +
				"WHERE SupplCode = @SupplCode";

			DbParameter[] parameters = new DbParameter[3];
			parameters[0] = database.CreateParameter("@AbbrevSupplName", AbbrevSupplName);
			parameters[1] = database.CreateParameter("@FullName", FullName);
			parameters[2] = database.CreateParameter("@SupplCode", SupplCode);
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLUpdate, parameters));
				m_Abbrevsuppl = null;
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Uses the same column mapping as the DataRow insert, with mfrcode as the key.
		/// </summary>
		public bool UpdateAbbrevSuppl(DataRow dr)
		{
			string strSQLUpdate =
				"UPDATE Abbrevsuppl SET " +
				"AbbrevSupplName = @AbbrevSupplName, " +
				"FullName = @FullName " +
				"WHERE SupplCode = @SupplCode";

			DbParameter[] parameters = new DbParameter[3];
			parameters[0] = database.CreateParameter("@AbbrevSupplName", dr["abbrmanufname"].ToString());
			parameters[1] = database.CreateParameter("@FullName", dr["manufname"].ToString());
			parameters[2] = database.CreateParameter("@SupplCode", dr["mfrcode"].ToString());
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLUpdate, parameters));
				m_Abbrevsuppl = null;
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

		#region Consumption rate part
		/// <summary>
		/// Not cached: every call queries the table again.
		/// </summary>
		private DataTable GetConsumptionRate()
		{
			string sql = "SELECT * FROM CONSUMPTIONRATE";
			return database.ExecuteDataSet(database.CreateSqlCommand(sql)).Tables[0];
		}
		#endregion

		#region Type indicator

		/// <summary>
		/// The column names are bracketed no matter which provider is in use, and the region code
		/// comes from ESPIR_Environment rather than from the caller.
		/// </summary>
		public bool InsertTypeIndicator(string typeIndicatorID, string typeIndicatorDesc)
		{
			bool result = false; 
			string strSQLInsert =
				"INSERT INTO TypeIndicator " +
				"([Index], [Description], [RegionCode]) " +
				"VALUES (@Index, @Description, @regionCode)";

			DbParameter[] parameters = new DbParameter[3];
			parameters[0] = database.CreateParameter("@Index", typeIndicatorID);
			parameters[1] = database.CreateParameter("@Description", typeIndicatorDesc);
			parameters[2] = database.CreateParameter("@regionCode", ESPIR_Environment.RegionCode);
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				m_TypeIndicator = null;
				GetTypeIndicator(ESPIR_Environment.RegionCode);
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Has no try block, so a failed save throws before the cache is cleared. The reload uses
		/// the current region code.
		/// </summary>
		public void SaveTypeIndicator(DataSet ds)
		{
			string strSQLSelect = "SELECT * FROM TypeIndicator";
			DbCommand cmd = database.CreateSqlCommand(strSQLSelect);
			DataTable tb = ds.Tables[0];
			string strTableName = tb.TableName;
			database.UpdateDataSet(ds, cmd, strTableName);
			m_TypeIndicator = null;
			GetTypeIndicator(ESPIR_Environment.RegionCode);
		}

		/// <summary>
		/// Clear cached content. If you want to reload the data 
		/// then you will need to make another call to the property  {TypeIndicator}.
		/// </summary>
		public void ResetTypeIndicatorBuffer() {
			if (m_TypeIndicator == null)
				return;
			m_TypeIndicator.Dispose();
			m_TypeIndicator = null;
		}

		/// <summary>
		/// In Advisor builds only the given region's rows are selected, and the region parameter is
		/// added only in that case, so other builds send a command with no parameters. Once
		/// m_TypeIndicator is filled, the cached table is returned whatever regionCode is passed.
		/// Changing the region therefore needs ResetTypeIndicatorBuffer first.
		/// </summary>
		private DataTable GetTypeIndicator(int regionCode)
		{
			StringBuilder sqlSELECT = new StringBuilder();
			sqlSELECT.Append("SELECT [Index], [Description], RegionCode, TypeIndicatorID FROM TypeIndicator");
			if (CurrentBuild.IsAdvisorBuild) {
				sqlSELECT.Append(" WHERE RegionCode = @regionCode");
			}
			sqlSELECT.Append(" ORDER BY [Index] ASC");
			List<DbParameter> sqlParameters = new List<DbParameter>();
			if (CurrentBuild.IsAdvisorBuild) {
				sqlParameters.Add(database.CreateParameter("@regionCode", regionCode));
			}

			if (m_TypeIndicator == null) {
				DbCommand cmd = database.CreateSqlCommand(sqlSELECT.ToString(), sqlParameters.ToArray());
				m_TypeIndicator = database.ExecuteDataSet(cmd).Tables[0];
			}
			return m_TypeIndicator;
		}
		#endregion

		#region Object Type
		/// <summary>
		/// Caches the ObjectType table in m_ObjectType the same way as the other getters.
		/// </summary>
		private DataTable GetObjectType()
		{
			if (m_ObjectType == null)
			{
				string sql = "SELECT * FROM OBJECTTYPE";
					m_ObjectType = database.ExecuteDataSet(database.CreateSqlCommand(sql)).Tables[0];
			}
			return m_ObjectType;

		}

		/// <summary>
		/// Chooses the WHERE clause from which arguments are empty. ("", "Pump") deletes by text,
		/// ("P1", "") deletes by type, and any other pair, including both empty, must match both
		/// columns. On failure it logs, shows a dialog and returns false.
		/// </summary>
		public bool DeleteObjectType(string ObjType, string ObjText)
		{
			bool bResult = false;
			string strSQLSelect = string.Empty;
			DbParameter[] parameters;
			if (ObjType == string.Empty && ObjText != string.Empty)
			{
				strSQLSelect = "DELETE FROM ObjectType WHERE ObjText = @ObjText";
				parameters = new DbParameter[1];
				parameters[0] = database.CreateParameter("@ObjText", ObjText);
			}
			else if (ObjType != string.Empty && ObjText == string.Empty)
			{
				strSQLSelect = "DELETE FROM ObjectType WHERE ObjType = @ObjType";
				parameters = new DbParameter[1];
				parameters[0] = database.CreateParameter("@ObjType", ObjType);
			}
			else
			{
				strSQLSelect =
					"DELETE FROM ObjectType WHERE ObjType = @ObjType AND ObjText = @ObjText";
				parameters = new DbParameter[2];
				parameters[0] = database.CreateParameter("@ObjType", ObjType);
				parameters[1] = database.CreateParameter("@ObjText", ObjText);
			}

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLSelect, parameters));
				m_ObjectType = null;
				GetObjectType();
				bResult = true;
			}
			catch (Exception ex)
			{
				ExceptionLogger.LogException(ex);
				MessageBox.Show("Updating ObjectType data failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Counts the SpirEquip rows that use the object type, and returns 0 when none do.
		/// </summary>
		public long ObjectTypeInSpirEquipCount(string ObjType)
		{
			long result = 0;
			string strSQLSelect =
				"SELECT count(*) " +
				"FROM SpirEquip where ObjectType = @ObjType";
			
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@ObjType", ObjType); 
			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSQLSelect, parameters)))
			{
				if (dr.Read())
				{
					result = Convert.ToInt64(dr[0]);
				}
				database.CloseAndDispose(dr);
			}
			return result;
		}

		/// <summary>
		/// Reads the Objecttype and ObjectTypeDesc columns of the row by name, before the try
		/// block.
		/// </summary>
		public bool InsertObjectType(DataRow dr)
		{
			string strSQLInsert =
				"INSERT INTO ObjectType " +
				"(ObjType, ObjText) " +
				"VALUES (@ObjType,@ObjText)";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@ObjType", dr["Objecttype"].ToString());
			parameters[1] = database.CreateParameter("@ObjText", dr["ObjectTypeDesc"].ToString());
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				m_ObjectType = null;	
				GetObjectType();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the text of the first matching row only, or an empty string when no row has that
		/// type.
		/// </summary>
		public string GetObjectText(string ObjectType) {
			string strSQLSelect =
				"SELECT ObjText FROM ObjectType where ObjType = @ObjType";
			string strObjectText = string.Empty;
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@ObjType", ObjectType); 
			using (DbDataReader dr = database.ExecuteReader(database.CreateSqlCommand(strSQLSelect, parameters))) {
				if (dr.Read())
					strObjectText = dr[0].ToString();
				database.CloseAndDispose(dr);
			}
			return strObjectText;
		}

		/// <summary>
		/// Runs the same insert as the DataRow overload, with the values passed directly, and
		/// returns false on any error.
		/// </summary>
		public bool InsertObjectType(string ObjType, string ObjText)
		{
			string strSQLInsert =
				"INSERT INTO ObjectType " +
				"(ObjType, ObjText) " +
				"VALUES (@ObjType,@ObjText)";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@ObjType", ObjType);
			parameters[1] = database.CreateParameter("@ObjText", ObjText);
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLInsert, parameters));
				m_ObjectType = null;
				GetObjectType();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Keyed by the row's Objecttype column. ObjText is the only column changed.
		/// </summary>
		public bool UpdateObjectType(DataRow dr)
		{
			string strSQLUpdate =
				"UPDATE ObjectType SET " +
				"ObjText = @ObjText " +
				"WHERE ObjType = @ObjType";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@ObjText", dr["ObjectTypeDesc"].ToString());
			parameters[1] = database.CreateParameter("@ObjType", dr["Objecttype"].ToString());
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSQLUpdate, parameters));
				m_ObjectType = null;				
				GetObjectType();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Writes back the changes of ds.Tables[0] and reloads the object type cache. Any exception
		/// returns false with no message.
		/// </summary>
		public bool SaveObjectType(DataSet ds)
		{
			bool bResult = false;
			string strSQLSelect = "SELECT * FROM objecttype";
			try
			{
				database.UpdateDataSet(ds, database.CreateSqlCommand(strSQLSelect), ds.Tables[0].TableName);
				m_ObjectType = null;				
				GetObjectType();
				bResult = true;
			}
			catch
			{
				bResult = false;
			}
			return bResult;
		}

		#endregion 
	}
}
