/*
 * Checks, converts and rewrites currency codes across several tables, and provides cached export
 * settings, project lookups and part-number lookups in the bulk tables. Every statement goes
 * through the shared database helper. Several methods read the provider string from settings: the
 * "System.Data.OleDb" provider gets bracketed column names, and other providers get
 * table-qualified ones. The currency writers and the export-set writers clear a cached table field
 * (m_Currency or m_ExportSpSets) after a successful write and then call the matching getter.
 * OldCurrencyUpdate runs a fixed sequence of checks before any price is recalculated, and each
 * check can stop the sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Espir_Data.Properties;

namespace Espir_Data
{
	public partial class BaseTables
	{
		#region

		/// <summary>
		/// Returns true only if every stage passes. Defaults and spare-supplier rows that still use
		/// strOldISO block the update with a message and no offer to convert. Spir and HistSpir
		/// rows lead to a Yes/No prompt. Temp_Report_2 prices are then converted from OldRate to
		/// NewRate. A stage that returns false does not undo writes made by earlier stages.
		/// </summary>
		public bool OldCurrencyUpdate(string strOldISO, string strDescription, double OldRate, string strNewISO, double NewRate)
		{
			string strSQL;
			long lCounter = 0;

			// The provider string is needed only in the Temp_Report_2 stages, to choose between
			// bracketed and table-qualified SQL.
			string prov = Settings.Default.provstr;

			#region Defaults...
			// Any Defaults row still using the old code stops the whole update before anything is
			// written.
			strSQL = "SELECT count(*) FROM Defaults where Currency = @Currency";

			DbParameter[] paramscc1 = new DbParameter[1];
			paramscc1[0] = database.CreateParameter("@Currency", strOldISO);

			using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(strSQL, paramscc1)))
			{
				// count(*) returns one row; if the reader yields none, lCounter stays 0 and the
				// check passes.
				if (dbReader.Read())
					lCounter = Convert.ToInt64(dbReader[0]);

				database.CloseAndDispose(dbReader);
			}
			if (lCounter > 0)
			{
				MessageBox.Show("Your default values contains the currency " + strDescription + ". This currency does not exist anymore. The exchange rates of the currencies cannot be updated. Please convert this currency into " + strNewISO + ".");
				return false;
			}
			#endregion
			#region SpareSuppl  
			DialogResult dlgResult;
			// strRefs collects "PO - description, " entries for the message. strRef remembers the
			// last PurchaseOrder added, so a run of rows with the same order is listed once.
			string strRefs = string.Empty;
			bool bFound = false;
			string strRef = string.Empty;

			// Ordering by PurchaseOrder keeps equal orders next to each other, which the
			// comparison with strRef needs. For example, rows PO1, PO1, PO2 give "PO1 - A, PO2 -
			// B, ".
			strSQL = "SELECT Spir.PurchaseOrder, Spir.SPIRDescrip, SpareSuppl.Currency " +
					 "From Spir, SpareSuppl WHERE Spir.SPIRID = SpareSuppl.SupplSPIRID AND SpareSuppl.Currency = @Currency " +
					 "ORDER BY Spir.PurchaseOrder, Spir.SPIRDescrip"
			;
			DbParameter[] paramscc2 = new DbParameter[1];
			paramscc2[0] = database.CreateParameter("@Currency", strOldISO);



			using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(strSQL, paramscc2)))
			{
				while (dbReader.Read())
				{
					bFound = true;
					if (dbReader[0].ToString() != strRef)
					{
						strRef = dbReader[0].ToString();
						strRefs = strRefs + dbReader[0] + " - " + dbReader[1] + ", ";
					}
				}

				database.CloseAndDispose(dbReader);
			}
			if (bFound == true)
			{
				// Substring drops the trailing ", " left by the last appended entry.
				MessageBox.Show("The spare parts of the SPIR(s) " + strRefs.Substring(0, strRefs.Length - 2) + " contain the currency " + strDescription + ". This currency does not exist anymore. The exchange rates of the currencies cannot be updated untill these currencies have been converted into " + strNewISO + ".");
				return false;
			}
			#endregion
			#region Spare + SpareSuppl
			lCounter = 0;
			// The join above only finds supplier rows whose SupplSPIRID matches a Spir row. This
			// plain count also catches any remaining SpareSuppl rows that use the old code.
			strSQL = "SELECT count(*) From SpareSuppl WHERE Currency = @Currency";
			DbParameter[] paramscc4 = new DbParameter[1];
			paramscc4[0] = database.CreateParameter("@Currency", strOldISO);
			using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(strSQL, paramscc4)))
			{
				if (dbReader.Read())
					lCounter = Convert.ToInt64(dbReader[0]);

				database.CloseAndDispose(dbReader);
			}
			if (lCounter > 0)
			{
				MessageBox.Show("Spare parts in your database contain the currency " + strDescription + ". This currency does not exist anymore. The exchange rates of the currencies cannot be updated untill these currencies have been converted into " + strNewISO + ".");
				return false;
			}
			#endregion
			#region Spir
			// Unlike the earlier stages, a Spir original currency can be converted on the spot if
			// the user agrees.
			strRef = string.Empty;
			strRefs = string.Empty;
			bFound = false;
			strSQL = @"SELECT Spir.PurchaseOrder, Spir.SPIRDescrip 
					       From Spir 
                           WHERE OrgCurrency = @Currency 
                           ORDER BY PurchaseOrder";
			DbParameter[] paramscc5 = new DbParameter[1];
			paramscc5[0] = database.CreateParameter("@Currency", strOldISO);

			using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(strSQL, paramscc5)))
			{
				while (dbReader.Read())
				{
					bFound = true;

					if (dbReader[0].ToString() != strRef)
					{
						strRef = dbReader[0].ToString();
						strRefs = strRefs + dbReader[0] + " - " + dbReader[1] + ", ";
					}
				}
				database.CloseAndDispose(dbReader);
			}
			if (bFound == true)
			{
				dlgResult = MessageBox.Show("The SPIR(s) " + strRefs.Substring(0, strRefs.Length - 2) + " contain(s) the (original) currency " + strDescription + ". This currency does not exist anymore. Do you want to convert this currency into " + strNewISO + "?", "Question"
								   , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dlgResult == DialogResult.Yes)
				{
					// Rewrites every Spir row with the old OrgCurrency. A database error returns
					// false without showing a message.
					strSQL = "Update Spir Set OrgCurrency = @NewCurrency Where OrgCurrency = @OrgCurrency";
					DbParameter[] paramscc6 = new DbParameter[2];
					paramscc6[0] = database.CreateParameter("@NewCurrency", strNewISO);
					paramscc6[1] = database.CreateParameter("@OrgCurrency", strOldISO);
					try
					{
						database.ExecuteNonQuery(database.CreateSqlCommand(strSQL, paramscc6));
					}
					catch
					{
						return false;
					}
				}
				else
				{
					MessageBox.Show("The exchange rates of the currencies cannot be updated if the database still contains old currencies.");
					return false;
				}
			}
			#endregion

			#region HistSpir
			// This query has no ORDER BY and no duplicate suppression, so each matching history
			// row adds its own entry to the list.
			strRef = string.Empty;
			strRefs = string.Empty;
			bFound = false;

			strSQL = "SELECT Spir.PurchaseOrder, Spir.SPIRDescrip, HistSpir.Hist_Currency " +
					 "From Spir INNER JOIN HistSpir ON Spir.SPIRID = HistSpir.SPIRID WHERE HistSpir.Hist_Currency = @Currency";

			DbParameter[] paramscc = new DbParameter[1];
			paramscc[0] = database.CreateParameter("@Currency", strOldISO);


			using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(strSQL, paramscc)))
			{
				while (dbReader.Read())
				{
					bFound = true;
					strRefs = strRefs + dbReader[0] + " - " + dbReader[1] + ", ";
				}

				database.CloseAndDispose(dbReader);
			}
			if (bFound == true)
			{
				dlgResult = MessageBox.Show("The SPIR(s) " + strRefs.Substring(0, strRefs.Length - 2) + " contain(s) the (historical) currency " + strDescription + ". This currency does not exist anymore. Do you want to convert this currency into " + strNewISO + "?", "Question"
									, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dlgResult == DialogResult.Yes)
				{
					// Converting history rows also overwrites their stored exchange rate with
					// NewRate.
					strSQL = "Update HistSpir Set Hist_Currency = @NewHist_Currency, Hist_ExchangeRate = @Hist_ExchangeRate Where Hist_Currency = @Hist_Currency";
					DbParameter[] paramscc9 = new DbParameter[3];
					paramscc9[0] = database.CreateParameter("@NewHist_Currency", strNewISO);
					paramscc9[1] = database.CreateParameter("@Hist_ExchangeRate", NewRate);
					paramscc9[2] = database.CreateParameter("@Hist_Currency", strOldISO);
					try
					{
						database.ExecuteNonQuery(database.CreateSqlCommand(strSQL, paramscc9));
					}
					catch
					{
						return false;
					}
				}
				else
				{
					MessageBox.Show("The exchange rates of the currencies cannot be updated if the database still contains old currencies.");
					return false;
				}
			}
			else
			{
				// The join found nothing, but HistSpir rows may still hold the old code without a
				// matching Spir row. This count catches them and asks with a message that names no
				// SPIR.
				lCounter = 0;

				strSQL = "SELECT count(*) From HistSpir WHERE Hist_Currency = @Currency";
				DbParameter[] paramscc3 = new DbParameter[1];
				paramscc3[0] = database.CreateParameter("@Currency", strOldISO);
				using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(strSQL, paramscc3)))
				{
					if (dbReader.Read())
						lCounter = Convert.ToInt64(dbReader[0]);

					database.CloseAndDispose(dbReader);
				}
				if (lCounter > 0)
				{
					dlgResult = MessageBox.Show("SPIR(s) in the database contain the (historical) currency " + strDescription + ". This currency does not exist anymore. Do you want to convert this currency into " + strNewISO + "?", "Question"
									, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dlgResult == DialogResult.Yes)
					{
						strSQL = "Update HistSpir Set Hist_Currency = @NewHist_Currency, Hist_ExchangeRate = @Hist_ExchangeRate Where Hist_Currency = @Hist_Currency";
						DbParameter[] paramscc10 = new DbParameter[3];
						paramscc10[0] = database.CreateParameter("@NewHist_Currency", strNewISO);
						paramscc10[1] = database.CreateParameter("@Hist_ExchangeRate", NewRate);
						paramscc10[2] = database.CreateParameter("@Hist_Currency", strOldISO);
						try
						{
							database.ExecuteNonQuery(database.CreateSqlCommand(strSQL, paramscc10));
						}
						catch
						{
							return false;
						}
					}
					else
					{
						MessageBox.Show("The exchange rates of the currencies cannot be updated if the database still contains old currencies.");
						return false;
					}
				}
			}
			#endregion
			#region Temp_report_2
			strRef = string.Empty;
			strRefs = string.Empty;
			bFound = false;

			// OleDb gets the bracketed [Currency]; other providers get the table-qualified column.
			if (prov == "System.Data.OleDb")
				strSQL = "SELECT PrintID2, UnitPrice, TotalPrice, TotalSparePrice From Temp_Report_2 WHERE [Currency] = @Currency";
			else
				strSQL = "SELECT Temp_Report_2.PrintID2, Temp_Report_2.UnitPrice, Temp_Report_2.TotalPrice, Temp_Report_2.TotalSparePrice From Temp_Report_2 WHERE Temp_Report_2.Currency = @Currency";

			DbParameter[] paramscc7 = new DbParameter[1];
			paramscc7[0] = database.CreateParameter("@Currency", strOldISO);

			// Five parallel lists, filled at the same index for each row: new ISO code, unit
			// price, total price, total spare price and PrintID2. All rows are read and the reader
			// is closed before any update runs.
			ArrayList[] arrayvar = new ArrayList[5];
			arrayvar[0] = new ArrayList();
			arrayvar[1] = new ArrayList();
			arrayvar[2] = new ArrayList();
			arrayvar[3] = new ArrayList();
			arrayvar[4] = new ArrayList();

			using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(strSQL, paramscc7)))
			{

				while (dbReader.Read())
				{
					int lPrintID2 = Convert.ToInt32(dbReader[0]);

					double UnitPrice;
					try
					{
						UnitPrice = Convert.ToDouble(dbReader[1]);
					}
					catch
					{
						UnitPrice = 0;
					}

					double TotalPrice;
					try
					{
						TotalPrice = Convert.ToDouble(dbReader[2]);
					}
					catch
					{
						TotalPrice = 0;
					}

					double TotalSparePrice;
					try
					{
						TotalSparePrice = Convert.ToDouble(dbReader[3]);
					}
					catch
					{
						TotalSparePrice = 0;
					}

					// Each price is divided by OldRate and multiplied by NewRate, then rounded to
					// two decimals. For example, 100 with OldRate 2 and NewRate 0.5 gives 100/2 =
					// 50, then 25.00.
					double UnitPriceNew = Math.Round((UnitPrice / OldRate) * NewRate, 2);

					double TotalPriceNew = Math.Round((TotalPrice / OldRate) * NewRate, 2);

					double TotalSparePriceNew = Math.Round((TotalSparePrice / OldRate) * NewRate, 2);

					arrayvar[0].Add(strNewISO);
					arrayvar[1].Add(UnitPriceNew.ToString());
					arrayvar[2].Add(TotalPriceNew.ToString());
					arrayvar[3].Add(TotalSparePriceNew.ToString());
					arrayvar[4].Add(lPrintID2.ToString());
				}
				database.CloseAndDispose(dbReader);
			}

			#endregion

			#region Update Temp_report_2
			if (arrayvar[0] != null)
			{
				// When no Temp_Report_2 row used the old code, the lists are empty and no update
				// runs.
				for (int i = 0; i < arrayvar[0].Count; i++)
				{
					// Each row is updated by its PrintID2. The first failure returns false, and
					// rows already updated keep their new values.
					if (prov == "System.Data.OleDb")
						strSQL = "Update Temp_Report_2 Set [Currency] = @NewCurrency, [UnitPrice] = @UnitPrice, " +
								 "[TotalPrice] = @TotalPrice, [TotalSparePrice] = @TotalSparePrice " +
								 "Where PrintID2 = @PrintID2";
					else
						strSQL = "Update Temp_Report_2 Set Temp_Report_2.Currency = @NewCurrency, Temp_Report_2.UnitPrice = @UnitPrice, " +
								 "Temp_Report_2.TotalPrice = @TotalPrice, Temp_Report_2.TotalSparePrice = @TotalSparePrice " +
								 "Where Temp_Report_2.PrintID2 = @PrintID2";

					DbParameter[] paramscc8 = new DbParameter[5];
					paramscc8[0] = database.CreateParameter("@NewCurrency", arrayvar[0][i].ToString());
					paramscc8[1] = database.CreateParameter("@UnitPrice", Convert.ToDouble(arrayvar[1][i]));
					paramscc8[2] = database.CreateParameter("@TotalPrice", Convert.ToDouble(arrayvar[2][i]));
					paramscc8[3] = database.CreateParameter("@TotalSparePrice", Convert.ToDouble(arrayvar[3][i]));
					paramscc8[4] = database.CreateParameter("@PrintID2", Convert.ToInt32(arrayvar[4][i]));

					try
					{
						database.ExecuteNonQuery(database.CreateSqlCommand(strSQL, paramscc8));
					}
					catch
					{
						return false;
					}
				}
			}
			#endregion
			return true;
		}


		/// <summary>
		/// For any code other than "CDF", only the description of the existing Currencie row is
		/// changed. For "CDF", a new row is inserted with a fixed currency date and no exchange
		/// rate. Errors return false without a message.
		/// </summary>
		public bool UpdateCurrency(string strISO, string strDescription)
		{
			string prov = Settings.Default.provstr;
			string strSql = string.Empty;
			DbParameter[] paramsC4;

			if (strISO != "CDF")
			{
				strSql = "UPDATE Currencie SET DESCRIPTION = @DESCRIPTION WHERE ISOCODE = @ISOCODE";
				paramsC4 = new DbParameter[2];
				paramsC4[0] = database.CreateParameter("@DESCRIPTION", strDescription);
				paramsC4[1] = database.CreateParameter("@ISOCODE", strISO);
			}
			else
			{
				if (prov == "System.Data.OleDb")
					strSql = "INSERT INTO Currencie ([ISOCODE], [DESCRIPTION], [CURRENCYDATE]) VALUES (@ISOCODE, @DESCRIPTION, @CURRENCYDATE)";
				else
					strSql = "INSERT INTO Currencie (Currencie.ISOCODE, Currencie.DESCRIPTION, Currencie.CURRENCYDATE) VALUES (@ISOCODE, @DESCRIPTION, @CURRENCYDATE)";
				paramsC4 = new DbParameter[3];
				paramsC4[0] = database.CreateParameter("@ISOCODE", strISO);
				paramsC4[1] = database.CreateParameter("@DESCRIPTION", strDescription);
				// Convert.ToDateTime(string) parses with the current culture, so the order of day
				// and month follows the machine's settings.
				DateTime date = Convert.ToDateTime("01/01/1991");
				paramsC4[2] = database.CreateParameter("@CURRENCYDATE", date);
			}

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSql, paramsC4));

				// The cache field is cleared and GetCurrency is called only after the statement
				// succeeds, so a failed write leaves m_Currency as it was.
				m_Currency = null;
				GetCurrency();

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the exchangerate, date, swiftcode and currency columns of dr. The row is matched
		/// on both the ISO code and the description, so a description that differs updates nothing
		/// and still returns true. The conversions happen outside the try, so a bad value throws to
		/// the caller instead of returning false.
		/// </summary>
		public bool UpdateExchangrates(DataRow dr)
		{
			string prov = Settings.Default.provstr;
			string strSql = string.Empty;

			if (prov == "System.Data.OleDb")
				strSql = "UPDATE Currencie SET [Exchangerate] = @Exchangerate, [Currencydate] = @Currencydate WHERE [ISOCODE] = @ISOCODE and [DESCRIPTION] = @DESCRIPTION";
			else
				strSql = "UPDATE Currencie SET Currencie.Exchangerate = @Exchangerate, Currencie.Currencydate = @Currencydate WHERE Currencie.ISOCODE = @ISOCODE and Currencie.DESCRIPTION = @DESCRIPTION";
			DbParameter[] paramscurrency = new DbParameter[4];
			paramscurrency[0] = database.CreateParameter("@Exchangerate", Convert.ToDouble(dr["exchangerate"]));
			paramscurrency[1] = database.CreateParameter("@Currencydate", Convert.ToDateTime(dr["date"]));
			// Trimming removes padding around the code and the description, which would otherwise
			// stop the WHERE clause from matching.
			paramscurrency[2] = database.CreateParameter("@ISOCODE", dr["swiftcode"].ToString().Trim());
			paramscurrency[3] = database.CreateParameter("@DESCRIPTION", dr["currency"].ToString().Trim());


			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSql, paramscurrency));

				m_Currency = null;
				GetCurrency();

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Matches on the trimmed ISO code alone and replaces that row's description with the
		/// trimmed currency column of dr.
		/// </summary>
		public bool UpdateDescription(DataRow dr)
		{
			string prov = Settings.Default.provstr;
			string strSql = string.Empty;

			if (prov == "System.Data.OleDb")
			{
				strSql = "UPDATE Currencie SET [DESCRIPTION] = @DESCRIPTION WHERE ISOCODE = @ISOCODE";
			}
			else
			{
				strSql = "UPDATE Currencie SET Currencie.DESCRIPTION = @DESCRIPTION WHERE Currencie.ISOCODE = @ISOCODE";
			}
			DbParameter[] paramsC4 = new DbParameter[2];
			paramsC4[0] = database.CreateParameter("@DESCRIPTION", dr["currency"].ToString().Trim());
			paramsC4[1] = database.CreateParameter("@ISOCODE", dr["swiftcode"].ToString().Trim());
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSql, paramsC4));

				m_Currency = null;
				GetCurrency();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Inserts a Currencie row under the new code from dr["swiftcode"]. It then rewrites
		/// references from OldIso to the new code in Defaults, HistSPIR, SpareSuppl, Spir and
		/// Temp_Report_2, in that order. The Currencie row with OldIso is not removed.
		/// </summary>
		public bool UpdateISO(DataRow dr, string OldIso)
		{
			string prov = Settings.Default.provstr;
			string strSql = string.Empty;

			if (prov == "System.Data.OleDb")
			{
				strSql = "INSERT INTO Currencie ([ISOCODE], [DESCRIPTION], [EXCHANGERATE], [CURRENCYDATE]) VALUES (@ISOCODE, @DESCRIPTION, @EXCHANGERATE, @CURRENCYDATE)";
			}
			else
			{
				strSql = "INSERT INTO Currencie (Currencie.ISOCODE, Currencie.DESCRIPTION, Currencie.EXCHANGERATE, Currencie.CURRENCYDATE) VALUES (@ISOCODE, @DESCRIPTION, @EXCHANGERATE, @CURRENCYDATE)";
			}
			DbParameter[] paramscurrency = new DbParameter[4];
			paramscurrency[0] = database.CreateParameter("@ISOCODE", dr["swiftcode"].ToString().Trim());
			paramscurrency[1] = database.CreateParameter("@DESCRIPTION", dr["currency"].ToString().Trim());
			paramscurrency[2] = database.CreateParameter("@EXCHANGERATE", Convert.ToDouble(dr["exchangerate"]));
			paramscurrency[3] = database.CreateParameter("@CURRENCYDATE", Convert.ToDateTime(dr["date"]));

			try
			{
				// If this insert fails, for example because the code already exists, the catch
				// returns false before any referencing table is touched.
				database.ExecuteNonQuery(database.CreateSqlCommand(strSql, paramscurrency));

				if (prov == "System.Data.OleDb")
					strSql = "UPDATE DEFAULTS set [Currency] = @Currency WHERE [Currency] = @Currency_OLD";
				else
					strSql = "UPDATE DEFAULTS set DEFAULTS.Currency = @Currency WHERE DEFAULTS.Currency = @Currency_OLD";
				// UpdateISO2 catches its own errors and returns false. The outer catch therefore
				// sees only failures of the insert, and UpdateISO returns true whatever the
				// rewrites return.
				UpdateISO2(dr, OldIso, strSql);

				strSql = "UPDATE HistSPIR set Hist_Currency = @Currency WHERE Hist_Currency = @Currency_OLD";
				UpdateISO2(dr, OldIso, strSql);

				if (prov == "System.Data.OleDb")
					strSql = "UPDATE SpareSuppl set [Currency] = @Currency WHERE [Currency] = @Currency_OLD";
				else
					strSql = "UPDATE SpareSuppl set SpareSuppl.Currency = @Currency WHERE SpareSuppl.Currency = @Currency_OLD";
				UpdateISO2(dr, OldIso, strSql);

				strSql = "UPDATE Spir set OrgCurrency = @Currency WHERE OrgCurrency = @Currency_OLD";
				UpdateISO2(dr, OldIso, strSql);



				if (prov == "System.Data.OleDb")
					strSql = "UPDATE Temp_Report_2 set [Currency] = @Currency WHERE [Currency] = @Currency_OLD";
				else
					strSql = "UPDATE Temp_Report_2 set Temp_Report_2.Currency = @Currency WHERE Temp_Report_2.Currency = @Currency_OLD";
				UpdateISO2(dr, OldIso, strSql);

				return true;
			}
			catch
			{
				return false;
			}
		}
		public bool UpdateISO2(DataRow dr, string OldIso, string strSql)
		{
			DbParameter[] paramscurrency = new DbParameter[2];
			paramscurrency[0] = database.CreateParameter("@Currency", dr["swiftcode"].ToString().Trim());
			paramscurrency[1] = database.CreateParameter("@Currency_OLD", OldIso);
			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(strSql, paramscurrency));
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

		#region Export settings

		/// <summary>
		/// Loads the list of export sets (id and name, sorted by name) on the first call and
		/// returns the same table until m_ExportSpSets is set back to null.
		/// </summary>
		private DataTable GetExportSpSet()
		{
			if (m_ExportSpSets == null)
			{
				string sqlsp="SELECT SET_ID, NAME FROM ExportSpSets ORDER BY NAME";
				m_ExportSpSets = database.ExecuteDataSet(database.CreateSqlCommand(sqlsp)).Tables[0];
			}
			return m_ExportSpSets;

		}

		/// <summary>
		/// Not cached: each call queries all columns of the one set with the given SET_ID, and
		/// returns an empty table if none matches.
		/// </summary>
		public DataTable GetExportSpSet(int SET_ID)
		{
			string sql = "SELECT * FROM ExportSpSets WHERE SET_ID =@SET_ID";
			DbParameter[] param1 = new DbParameter[1];
			param1[0] = database.CreateParameter("@SET_ID", SET_ID);
			return database.ExecuteDataSet(database.CreateSqlCommand(sql, param1)).Tables[0];
		}

		/// <summary>
		/// After the delete, the cached list is cleared and reloaded, so it no longer contains the
		/// removed set.
		/// </summary>
		public void DeleteExportSpSet(int SET_ID)
		{
			DbParameter[] param1 = new DbParameter[1];
			param1[0] = database.CreateParameter("@SET_ID", SET_ID);

			string sql = "DELETE FROM ExportSpSets WHERE SET_ID =@SET_ID";
			database.ExecuteNonQuery(database.CreateSqlCommand(sql, param1));

			m_ExportSpSets = null;
			GetExportSpSet();

		}

		/// <summary>
		/// dt must belong to a DataSet, because UpdateDataSet takes dt.DataSet and the table name.
		/// The SELECT gives ExportSpSets as the target table. The cache is reloaded only when the
		/// save succeeds; any error returns false.
		/// </summary>
		public bool SaveExportSPSet(DataTable dt)
		{
			bool bSuccess = false;
			string sql = "SELECT * FROM ExportSpSets";
			try
			{
				database.UpdateDataSet(dt.DataSet, database.CreateSqlCommand(sql), dt.TableName);
				m_ExportSpSets = null;
				GetExportSpSet();

				bSuccess = true;
			}
			catch
			{
				bSuccess = false;
			}

			return bSuccess;
		}

		public DataTable GetProject(string ProjectCode)
		{
			// Returns all columns for one project code, as an empty table when the code does not
			// exist.
			string sql = "Select * FROM PROJECT WHERE PROJECTCODE=@PROJECTCODE";
			DbParameter[] params1 = new DbParameter[1];
			params1[0] = database.CreateParameter("@PROJECTCODE", ProjectCode);
			return database.ExecuteDataSet(database.CreateSqlCommand(sql, params1)).Tables[0];
		}

		public DataSet GetProjects()
		{
			// '@@@@' is a string literal inside quotes, not a parameter, so the command needs no
			// parameter list. That one project row is left out.
			string sql = "SELECT Projectcode, ProjectName, RegionCode FROM PROJECT WHERE NOT Projectcode = '@@@@'";
			DbCommand cmd = database.CreateSqlCommand(sql);
			DataSet ds = database.ExecuteDataSet(cmd);
			// The first table is renamed "Projects" so callers can find it by that name in the
			// returned DataSet.
			if (ds.Tables.Count > 0)
				ds.Tables[0].TableName = "Projects";

			return ds;
		}

		public DataTable GetProjectsInRegion(int RegionCode)
		{
			string sql = "Select * FROM PROJECT WHERE RegionCode=@RegionCode";
			DbParameter[] params1 = new DbParameter[1];
			params1[0] = database.CreateParameter("@RegionCode", RegionCode);
			return database.ExecuteDataSet(database.CreateSqlCommand(sql, params1)).Tables[0];
		}

		/// <summary>
		/// Both branches run the same statement. The only difference is that an empty Addition is
		/// passed as null rather than as an empty string. Errors are logged and shown to the user,
		/// not thrown, so callers cannot tell whether the update happened.
		/// </summary>
		public void UpdateProject(string Project, string SRange, string ERange, string Addition)
		{
			DbParameter[] params1 = new DbParameter[4];
			string sql;
			if (Addition == string.Empty)
			{
				sql = "UPDATE PROJECT SET Srange = @Srange, Erange = @Erange, Addition = @Addition WHERE PROJECTCODE = @PROJECTCODE";
				params1[0] = database.CreateParameter("@Srange", SRange);
				params1[1] = database.CreateParameter("@Erange", ERange);
				params1[2] = database.CreateParameter("@Addition", null);
				params1[3] = database.CreateParameter("@PROJECTCODE", Project);
			}
			else
			{
				sql = "UPDATE PROJECT SET Srange = @Srange, Erange = @Erange, Addition = @Addition WHERE PROJECTCODE = @PROJECTCODE";
				params1[0] = database.CreateParameter("@Srange", SRange);
				params1[1] = database.CreateParameter("@Erange", ERange);
				params1[2] = database.CreateParameter("@Addition", Addition);
				params1[3] = database.CreateParameter("@PROJECTCODE", Project);
			}

			try
			{
				database.ExecuteNonQuery(database.CreateSqlCommand(sql, params1));
			}
			catch (Exception ex)
			{
				ExceptionLogger.LogException(ex);
				MessageBox.Show("Updating article numbers failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ")  to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region MainBulk
		/// <summary>
		/// The leading % makes each LIKE a suffix match, so "123" also matches "AB123". Any % or _
		/// inside the part numbers also acts as a wildcard. An empty MFRPN_OrigManuf searches only
		/// by the supplier number.
		/// </summary>
		public DataTable GetSapParts(string MFRPN_Supp, string MFRPN_OrigManuf)
		{
			string sql = string.Empty;

			DbParameter[] params1;
			if (MFRPN_OrigManuf == string.Empty)
			{
				sql = "select * from MainBulk where CleanMFRPN like @MFRPN";
				params1 = new DbParameter[1];
				params1[0] = database.CreateParameter("@MFRPN", "%" + MFRPN_Supp);
			}
			else
			{
				sql = "select * from MainBulk where CleanMFRPN like @MFRPNS OR CleanMFRPN like @MFRPNO";
				params1 = new DbParameter[2];
				params1[0] = database.CreateParameter("@MFRPNS", "%" + MFRPN_Supp);
				params1[1] = database.CreateParameter("@MFRPNO", "%" + MFRPN_OrigManuf);
			}
			DataSet ds = database.ExecuteDataSet(database.CreateSqlCommand(sql, params1));
			// "Table" is the default name a data adapter gives the first filled table, so this
			// returns the same table as Tables[0] would.
			return ds.Tables["Table"];
		}
		/// <summary>
		/// A negative regionCode searches every region and returns distinct MATNR/WERKS pairs.
		/// Otherwise, all columns for the given region are returned. Both statements get both
		/// parameters.
		/// </summary>
		public DataTable GetSapLocations(string MATNR, long regionCode)
		{
			string sql;
			if (regionCode < 0)
				sql = "SELECT Distinct MATNR, WERKS FROM SAPLocations WHERE MATNR = @MATNR";
			else
				sql = "SELECT * FROM SAPLocations WHERE MATNR = @MATNR AND RegionCode = @RegionCode";
			DbParameter[] params1 = new DbParameter[2];
			params1[0] = database.CreateParameter("@MATNR", MATNR);
			params1[1] = database.CreateParameter("@RegionCode", regionCode);
			return database.ExecuteDataSet(database.CreateSqlCommand(sql, params1)).Tables[0];
		}

		/// <summary>
		/// The value is wrapped in % on both sides, so this counts MainBulk rows whose MATNR
		/// contains it anywhere.
		/// </summary>
		public int GetArticleNoFromMainBulk(string MATNR)
		{
			string sql = "select count(*) from MainBulk where MATNR LIKE @MATNR";
			DbParameter[] params1 = new DbParameter[1];
			params1[0] = database.CreateParameter("@MATNR", "%" + MATNR + "%");

			int result = 0;
			using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(sql, params1)))
			{
				if (dbReader.Read())
					result = Convert.ToInt32(dbReader[0]);

				database.CloseAndDispose(dbReader);
			}
			return result;
		}

		/// <summary>
		/// The exact-match counterpart of GetArticleNoFromMainBulk: it counts only rows whose MATNR
		/// equals the given value.
		/// </summary>
		public int GetSAPMMArticleNoFromMainBulk(string MATNR)
		{
			string sql = "select count(*) from MainBulk where MATNR = @MATNR";
			DbParameter[] params1 = new DbParameter[1];
			params1[0] = database.CreateParameter("@MATNR", MATNR);

			int result = 0;
			using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(sql, params1)))
			{
				if (dbReader.Read())
					result = Convert.ToInt32(dbReader[0]);

				database.CloseAndDispose(dbReader);
			}
			return result;
		}

		/// <summary>
		/// Counts cached clean part numbers in memory, not in the database, and uses the same
		/// suffix test as GetSapParts. If both arguments are null or empty, it returns 0. A null
		/// supplier number with a non-empty original number throws ArgumentNullException. An empty
		/// original number restricts the test to the supplier suffix.
		/// </summary>
		public int CountMainBulk(string manufaturerPartNumberSupplier, string orgManufacturerPartNumber)
		{
			List<string> found;
			if (String.IsNullOrEmpty(manufaturerPartNumberSupplier) && String.IsNullOrEmpty(orgManufacturerPartNumber))
				return 0;

			if (manufaturerPartNumberSupplier == null) throw new ArgumentNullException("manufaturerPartNumberSupplier");
			if (orgManufacturerPartNumber != String.Empty)
				found = (CachedCleanManufacturerPartNumbers as List<string>)
					.FindAll(item => item.EndsWith(manufaturerPartNumberSupplier) || item.EndsWith(orgManufacturerPartNumber));
			else
				found = (CachedCleanManufacturerPartNumbers as List<string>)
					.FindAll(item => item.EndsWith(manufaturerPartNumberSupplier));

			// FindAll returns every matching item, so a part number that appears twice in the
			// cache is counted twice.
			return found.Count;
		}
		#endregion
	}
}
