/*
 * Builds and runs parameterised search queries over SPIR, equipment and spare-part records, chosen
 * by the Level of a Search object. ExecuteSearch sends the Search to one of three private
 * builders. Each builder picks a SELECT/FROM header based on CurrentBuild.IsAdvisorBuild, appends
 * one LIKE condition per filled search field, and stores each value in a name-to-value dictionary.
 * The SQL text and the parameters converted from that dictionary go to the shared database
 * instance, and the first result table is written into FindResults. The database field is set once
 * in the static constructor and used by every query and by ConvertHashToDbParameters.
 */
using System.Collections.Generic;
using Espir_Properties;
using System.Text;

namespace Espir_Data
{
	public static class SearchData
	{

		/// <summary>
		/// Filled through Database.GetInstance in the static constructor before any member of the
		/// class runs; every search and every parameter creation goes through it.
		/// </summary>
		static Database database;

		#region " Constructor "
		/// <summary>
		/// Call for singleton instance of the database.
		/// </summary>
		static SearchData()
		{
			// Get the database
			Database.GetInstance(ref database);
		}
		#endregion

		/// <summary>
		/// Calls the propper functions in this class to manage a search.
		/// </summary>
		/// <param name="Input">Search instance containing the parameters with which to execute the search.</param>
		/// <returns>Returns the search instance with the results.</returns>
		public static Search ExecuteSearch(Search Input, long RoleCode, string RegionCode)
		{
			// Level is matched against exact strings with a case-sensitive switch, so "spir" or
			// "Spir" falls to the default branch.
			switch (Input.Level)
			{
				case "SPIR":
					{
						// The region code is not passed here; only the spare-part search uses it,
						// to mask values in advisor builds.
						Input = SpirSearch(Input, RoleCode);
					}
					break;

				case "EQUIPMENT":
					{
						Input = EquipmentSearch(Input, RoleCode);
					}
					break;

				case "SPAREPART":
					{
						Input = SparePartSearch(Input, RoleCode, RegionCode);
					}
					break;

				default:
					{
						// On an unknown level no query runs and FindResults is left as the caller
						// set it; only Message changes.
						Input.Message = "Undefined Search level";
					}
					break;

			}

			// Each helper returns the Search it received, with FindResults set.
			return Input;

		}

		/// <summary>
		/// Search for spir based only on criteria supplied by the constraints
		/// specified in the Input instance. 
		/// </summary>
		/// <returns>It returns a search instance with the results.</returns>
		private static Search SpirSearch(Search input, long roleCode)
		{

			// Generate the sql
			StringBuilder sqlMainCondition = new StringBuilder();
			// Holds only the optional filters. Whether it is empty later decides if any query runs
			// at all.
			StringBuilder sqlSubCondition = new StringBuilder();
			// Empty until the first filter is added, then "AND", so the first condition gets no
			// leading conjunction. With only Supplref set, the text is "WHERE ( SupplRef Like
			// @Supplref )".
			string strAND = string.Empty;

			// The dictionary with values for the sql parameters
			Dictionary<string, string> paramDic = new Dictionary<string, string>();

			// Preset to an empty table so that a search with no filters still returns an empty
			// table rather than an earlier result.
			input.FindResults = new System.Data.DataTable();


			// Show the header for the sql statement. / Hide header for advisor build.
			if (!CurrentBuild.IsAdvisorBuild)
			{
				// Project code is there to detect project of the user.
				sqlMainCondition.Append("SELECT Spir.SPIRID, Spir.SPIRDESCRIP, Spir.SupplRef, Spir.SubmitDateSuppl, Spir.LastRevision, Spir.PurchaseOrder, Company.Name, HistSpir.Hist_Project as PROJECTNAME ");
				// The inner join to HistSpir means non-advisor builds return only SPIRs that have
				// a HistSpir row, and PROJECTNAME comes from HistSpir.Hist_Project.
				sqlMainCondition.Append("FROM (Project INNER JOIN (Company INNER JOIN Spir ON Company.COMPANYID = Spir.EquipmSuppl) ");
				sqlMainCondition.Append(" ON Project.PROJECTCODE = Spir.ProjectCode) ");
				sqlMainCondition.Append("INNER JOIN HistSpir ON Spir.SPIRID = HistSpir.SPIRID ");
			}
			else
			{
				// Advisor builds also select usercode and read the project name directly from the
				// Project table, with no HistSpir join.
				sqlMainCondition.Append("SELECT SPIRID, SPIRDESCRIP,SupplRef,SubmitDateSuppl,LastRevision,PurchaseOrder,usercode, Company.Name, Project.PROJECTNAME ");
				sqlMainCondition.Append("FROM Project ");
				sqlMainCondition.Append("INNER JOIN (Company INNER JOIN Spir ON Company.COMPANYID = Spir.EquipmSuppl) ");
				sqlMainCondition.Append("ON Project.PROJECTCODE = Spir.ProjectCode ");
			}



			// This parenthesis is closed only if at least one condition follows; otherwise the
			// statement is never executed.
			sqlMainCondition.Append("WHERE (");

			// Generate the sql template sub part and fill the dictionary as well.
			if (!string.IsNullOrEmpty(input.Equipsuppl))
			{
				sqlSubCondition.Append(" Name Like @Name ");
				// Each value is wrapped in % after DOFunctions.FilterOutStarOrPercentage, giving a
				// contains-match: the text ABC becomes %ABC% under @Name. Dictionary.Add throws if
				// a key is added twice, so each parameter name is used once per search.
				paramDic.Add("@Name", "%" + DOFunctions.FilterOutStarOrPercentage(input.Equipsuppl) + "%");
				strAND = "AND";
			}

			if (!string.IsNullOrEmpty(input.Supplref))
			{
				sqlSubCondition.AppendFormat("{0} SupplRef Like @Supplref ", strAND);
				paramDic.Add("@Supplref", "%" + DOFunctions.FilterOutStarOrPercentage(input.Supplref) + "%");
				strAND = "AND";
			}

			if (!string.IsNullOrEmpty(input.Spirdescrip))
			{
				sqlSubCondition.AppendFormat("{0} SpirDescrip like @SpirDescrip ", strAND);
				paramDic.Add("@SpirDescrip", "%" + DOFunctions.FilterOutStarOrPercentage(input.Spirdescrip) + "%");
				strAND = "AND";
			}

			if (!string.IsNullOrEmpty(input.Reqnr))
			{
				sqlSubCondition.AppendFormat("{0} AdvSpirNo like @AdvSpirNo ", strAND);
				paramDic.Add("@AdvSpirNo", "%" + DOFunctions.FilterOutStarOrPercentage(input.Reqnr) + "%");
				strAND = "AND";
			}

			if (!string.IsNullOrEmpty(input.Ponumber))
			{
				sqlSubCondition.AppendFormat("{0} PurchaseOrder like @PurchaseOrder ", strAND);
				paramDic.Add("@PurchaseOrder", "%" + DOFunctions.FilterOutStarOrPercentage(input.Ponumber) + "%");
			}

			/// Add userCode clauses  ///////////////////////////////////////////////
			if (input.UserCodes.Count > 0)
			{
				// Whether the builder already has text, rather than strAND, decides if AND is
				// placed before the user-code group.
				if (!string.IsNullOrEmpty(sqlSubCondition.ToString()))
				{
					sqlSubCondition.Append(" AND ");
				}
				sqlSubCondition.Append("(");
			}

			// Codes are joined with OR inside one parenthesised group. Codes 3 and 7 give "(
			// usercode = 3 OR usercode = 7)". The values are formatted into the SQL text, not
			// passed as parameters.
			for (int i = 0; i < input.UserCodes.Count; i++)
			{
				sqlSubCondition.AppendFormat(" usercode = {0}", input.UserCodes[i]);
				// OR follows every code except the last, so a single code produces no OR.
				if ((input.UserCodes.Count > 1) && (i < input.UserCodes.Count - 1))
				{
					sqlSubCondition.Append(" OR ");
				}
			}

			if (input.UserCodes.Count > 0)
			{
				sqlSubCondition.Append(")");
			}
			///////////////////////////////////////////////////////////////////////////


			if (roleCode == 1 || roleCode == 8)
			{
				// Roles 1 and 8 are limited to Input.ProjectName, but only when another condition
				// already exists. The clause sits inside the WHERE parenthesis, and a project
				// restriction alone never starts a query.
				if (!string.IsNullOrEmpty(sqlSubCondition.ToString()))
				{
					sqlSubCondition.Append(" AND ProjectName = @ProjectName");
					paramDic.Add("@ProjectName", input.ProjectName);
				}
			}

			if (!string.IsNullOrEmpty(sqlSubCondition.ToString()))
			{
				sqlMainCondition.Append(sqlSubCondition);
				sqlMainCondition.Append(")");
				// Runs only when at least one condition was built; the first table of the returned
				// DataSet becomes FindResults.
				input.FindResults = database.ExecuteDataSet(database.CreateSqlCommand(sqlMainCondition.ToString(), ConvertHashToDbParameters(paramDic))).Tables[0];
			}

			// Get the results.
			return input;

		}


		/// <summary>
		///	Search for equipment based only on criteria supplied by the constraints
		/// specified in the Input instance. 
		/// </summary>
		private static Search EquipmentSearch(Search Input, long RoleCode)
		{
			// Generate the sql
			string strSQL;
			// Holds " AND" with a leading space because conditions are concatenated directly onto
			// strSQL. It also serves as the flag, checked before running the query, that any
			// filter was given.
			string strAND = string.Empty;

			// The dictionary with values for the sql parameters
			Dictionary<string, string> paramDic = new Dictionary<string, string>();


			// Show the header for the sql statement. / Hide header for advisor build.
			if (!CurrentBuild.IsAdvisorBuild)
			{

				// Equipment is inner-joined to SerialSpirEquip, so an equipment item appears once
				// for each of its serial/tag rows. Items with no serial row do not appear.
				strSQL = "SELECT Company.Name, Spir.SpirId, Spir.PurchaseOrder, HistSpir.Hist_Project as PROJECTNAME, " +
						 "SpirEquip.SpirEquipId, SpirEquip.EquipOrderRef, SpirEquip.EquipModel, SpirEquip.EquipType, " +
						 "SpirEquip.NumberUnits, SerialSpirEquip.SerialNumber, SerialSpirEquip.TAGNumber" +
						 " FROM ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN ((Company " +
						 "INNER JOIN SpirEquip ON Company.COMPANYID = SpirEquip.EquipManuf) INNER JOIN SerialSpirEquip ON " +
						 "SpirEquip.SPIREQUIPID = SerialSpirEquip.SpirEquipID) ON Spir.SPIRID = SpirEquip.SpirId) INNER JOIN HistSpir " +
						 "ON Spir.SPIRID = HistSpir.SPIRID WHERE (";


			}
			else
			{

				// The advisor header also selects BulkIndicator, ObjectType and
				// OperatorEquipNumber, and reads the project name from Project instead of
				// HistSpir.
				strSQL = "SELECT Company.Name, Spir.SpirId, Spir.PurchaseOrder, Project.PROJECTNAME, " +
						 "SpirEquip.SpirEquipId, SpirEquip.EquipOrderRef, SpirEquip.EquipModel, SpirEquip.EquipType, " +
						 "SpirEquip.NumberUnits, SpirEquip.BulkIndicator, SpirEquip.ObjectType, " +
						 "SerialSpirEquip.SerialNumber, SerialSpirEquip.TAGNumber, SerialSpirEquip.OperatorEquipNumber FROM Company INNER JOIN ((Project" +
						 " INNER JOIN (Spir INNER JOIN SpirEquip ON Spir.SPIRID = SpirEquip.SpirId)" +
						 " ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN " +
						 "SerialSpirEquip ON SpirEquip.SPIREQUIPID = " +
						 "SerialSpirEquip.SpirEquipID) ON Company.COMPANYID = SpirEquip.EquipManuf WHERE (";

			}


			// Generate the sql template sub part and fill the dictionary as well.
			if (Input.Equipmanuf != string.Empty)
			{
				// Name here is the company joined through SpirEquip.EquipManuf, so this filters on
				// the equipment manufacturer.
				strSQL += " Name Like @Name";
				paramDic.Add("@Name", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Equipmanuf) + "%");
				strAND = " AND";
			}

			if (Input.Equipmodelno != string.Empty)
			{
				// One model-number text is matched against four columns with OR. Each column gets
				// its own parameter holding the same %value% pattern, and a row passes if any of
				// the four contains it.
				strSQL += strAND + " (SpirEquip.EquipOrderRef Like @EquipOrderRef OR SpirEquip.EquipType like @EquipType OR SpirEquip.EquipModel like @EquipModel OR SerialSpirEquip.SerialNumber like @SerialNumber) ";
				paramDic.Add("@EquipOrderRef", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Equipmodelno) + "%");
				paramDic.Add("@EquipType", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Equipmodelno) + "%");
				paramDic.Add("@EquipModel", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Equipmodelno) + "%");
				paramDic.Add("@SerialNumber", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Equipmodelno) + "%");
				strAND = " AND";
			}

			if (Input.Equipeqno != string.Empty)
			{
				strSQL += strAND + " SerialSpirEquip.OperatorEquipNumber Like @OperatorEquipNumber";
				paramDic.Add("@OperatorEquipNumber", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Equipeqno) + "%");
				strAND = " AND";
			}

			if (Input.Equiptagno != string.Empty)
			{
				strSQL += strAND + " SerialSpirEquip.TagNumber like @TagNumber";
				paramDic.Add("@TagNumber", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Equiptagno) + "%");
				strAND = " AND";
			}

			if (!string.IsNullOrEmpty(Input.EquipObjectType))
			{
				strSQL += strAND + " SpirEquip.ObjectType like @ObjectType";
				paramDic.Add("@ObjectType", "%" + DOFunctions.FilterOutStarOrPercentage(Input.EquipObjectType) + "%");
				strAND = " AND";
			}

			// EquipBulkItem works as a three-way choice: 0 adds no filter, 1 matches a
			// BulkIndicator containing 1, and any other value (e.g. 2 or -1) matches one
			// containing 0.
			if (Input.EquipBulkItem != 0)
			{
				strSQL += strAND + " SpirEquip.BulkIndicator like @BulkIndicator";
				if (Input.EquipBulkItem == 1)
				{
					paramDic.Add("@BulkIndicator", "%1%");
				}
				else
				{
					paramDic.Add("@BulkIndicator", "%0%");
				}

				strAND = " AND";
			}
			// As in the spir search, with no criteria the query is not run and FindResults is an
			// empty table.
			if (strAND == string.Empty)
			{
				Input.FindResults = new System.Data.DataTable();
				return Input;
			}
			// Closes the WHERE group before the role clause, so the project restriction is ANDed
			// outside the user's filters.
			strSQL += ")";

			// Add for user.
			if (RoleCode == 1)
			{
				// Only role 1 is limited to its project here, whereas the SPIR search also limits
				// role 8.
				strSQL += " AND ProjectName = @ProjectName";
				paramDic.Add("@ProjectName", Input.ProjectName);
			}

			// Get the resutlts
			Input.FindResults = database.ExecuteDataSet(database.CreateSqlCommand(strSQL, ConvertHashToDbParameters(paramDic))).Tables[0];

			return Input;



		}


		/// <summary>
		/// This function searches for spare parts based on a search instance.
		/// </summary>
		/// <param name="Input">The search instance containing the values for the search constraints.</param>
		private static Search SparePartSearch( Search Input, long RoleCode, string RegionCode )
		{

			// Generate the sql
			string strSQL;
			// Same role as in the equipment search: it is the leading conjunction and also the
			// flag that a filter exists.
			string strAND = string.Empty;

			// The dictionary with values for the sql parameters
			Dictionary<string, string> paramDic = new Dictionary<string, string>();

			//// Show the header for the sql statement.
			if (!CurrentBuild.IsAdvisorBuild)
			{
				// Main and Sub are two aliases of SpirEquip joined on ParentEquip, so only
				// equipment with a parent entry appears. Material is right-joined, which keeps
				// spare parts with no material group. quantity is equipment units times parts per
				// equipment: 3 units with 2 parts each gives 6.
				strSQL = "SELECT Spir.PurchaseOrder, Project.PROJECTCODE, HistSpir.Hist_Project as PROJECTNAME, Spir.SPIRID, Main.SpirEquipId, Spir.SPIRDescrip, SpirSpare.SupplierID, " +
						 "SparePart.SparePartId, SparePart.SpareDescr, SparePart.ManufactOrderNo, SparePart.AdvArtNo, SpareSuppl.SupplOrderNumb, SpareSuppl.SupplPrice, " +
						 "SparePart.SparePartID, SpareSuppl.CompanyID, SpareSuppl.Currency, SpareSuppl.suppldelivtime, SpareSuppl.leadtimetype, SparePart.Manufact, Company.Name, " +
						 "Main.EquipModel, Main.EquipType, SpareSpirEquip.SpareSPIREQUIPID, (Main.NumberUnits*SpareSpirEquip.NoPartsEquip) AS quantity FROM ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) " +
						 " INNER JOIN ((SpirEquip AS Main INNER JOIN SpirEquip AS Sub ON Main.ParentEquip = Sub.SPIREQUIPID) " +
						 " INNER JOIN ((((Material RIGHT JOIN SparePart ON Material.GROUPCODE = SparePart.Material) " +
						 " INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) " +
						 " INNER JOIN (Company INNER JOIN SpareSuppl ON Company.COMPANYID = SpareSuppl.CompanyID) " +
						 " ON SparePart.SparePartID = SpareSuppl.SparePartID) " +
						 " INNER JOIN SpirSpare ON (SpareSuppl.SpareSupplID = SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) " +
						 " ON Main.SPIREQUIPID = SpareSpirEquip.SpirEquipId) " +
						 " ON (Spir.SPIRID = SpirSpare.SpirID) AND (Spir.SPIRID = Main.SpirId)) INNER JOIN HistSpir ON Spir.SPIRID = HistSpir.SPIRID WHERE ( ";
			}
			else
			{

				// The advisor header adds Project.RegionCode, SpirSpare.OrderQnty and
				// SparePart.MinimalStock, which the masking step after the query reads by name.
				strSQL = "SELECT Spir.PurchaseOrder, Project.PROJECTCODE, Project.PROJECTNAME, Project.RegionCode, Spir.SPIRID, Main.SpirEquipId," +
						 "Spir.SPIRDescrip, SpirSpare.SupplierID,SparePart.SparePartId, SparePart.SpareDescr, SparePart.ManufactOrderNo, SparePart.UserDef1," +
						 "SparePart.AdvArtNo, SpareSuppl.SupplOrderNumb, SpareSuppl.EPCArtNo, SpareSuppl.leadtimetype, SpareSuppl.suppldelivtime," +
						 " SpareSuppl.SupplPrice, SparePart.SparePartID, SpareSuppl.CompanyID, SpareSuppl.Currency,SparePart.Manufact, Company.Name, " +
						 "Main.EquipModel, Main.EquipType , SpareSpirEquip.SpareSPIREQUIPID, (Main.NumberUnits * SpareSpirEquip.NoPartsEquip) as quantity, SpirSpare.OrderQnty, SparePart.MinimalStock, SparePart.SAPMMArtNo" +
						 " FROM ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) " +
						 "INNER JOIN (SpirEquip AS Main INNER JOIN ((((Material RIGHT JOIN SparePart ON Material.GROUPCODE = SparePart.Material) " +
						 "INNER JOIN SpareSpirEquip ON SparePart.SparePartID = SpareSpirEquip.SparePartID) " +
						 "INNER JOIN (Company INNER JOIN SpareSuppl ON Company.COMPANYID = SpareSuppl.CompanyID) " +
						 "ON SparePart.SparePartID = SpareSuppl.SparePartID) INNER JOIN SpirSpare ON (SpareSuppl.SpareSupplID = " +
						 "SpirSpare.SupplierID) AND (SparePart.SparePartID = SpirSpare.SparePartID)) ON Main.SPIREQUIPID = SpareSpirEquip.SpirEquipId) " +
						 "ON (Spir.SPIRID = SpirSpare.SpirID) AND (Spir.SPIRID = Main.SpirId)) " +
						 "INNER JOIN SpirEquip AS Sub ON Main.ParentEquip = Sub.SPIREQUIPID WHERE (";
			}



			// Generate the sql template sub part and fill the dictionary as well.
			if (Input.Spparteqmanufartno != string.Empty)
			{
				// This is always the first possible condition, so it takes no strAND prefix. The
				// search text goes through DOFunctions.Clean(…, -1) instead of
				// FilterOutStarOrPercentage and is compared with the CLEAN columns of both the
				// part and its supplier.
				strSQL += " (SparePart.ManufactOrderNoCLEAN Like @CLEANMANUFACTORDERNO OR SpareSuppl.SupplOrderNumbClean Like @SUPPLCLEANORDERNUMB) ";
				paramDic.Add("@CLEANMANUFACTORDERNO", "%" + DOFunctions.Clean(Input.Spparteqmanufartno, -1) + "%");
				paramDic.Add("@SUPPLCLEANORDERNUMB", "%" + DOFunctions.Clean(Input.Spparteqmanufartno, -1) + "%");
				strAND = " AND";
			}

			if (Input.Spparteqmanufname != string.Empty)
			{
				// A row matches if either the supplier company name or the part's Manufact text
				// contains the value.
				strSQL += strAND + "(Company.NAME Like @NAME OR SparePart.Manufact Like @MANUFACTNAME)";
				paramDic.Add("@NAME", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Spparteqmanufname) + "%");
				paramDic.Add("@MANUFACTNAME", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Spparteqmanufname) + "%");
				strAND = " AND";
			}

			if (Input.Sppartadvartno != string.Empty)
			{
				strSQL += strAND + " AdvArtNo Like @AdvArtNo";
				paramDic.Add("@AdvArtNo", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Sppartadvartno) + "%");
				strAND = " AND";
			}

			if (Input.Sppartdescription != string.Empty)
			{
				strSQL += strAND + " SpareDescr like @SpareDescr";
				paramDic.Add("@SpareDescr", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Sppartdescription) + "%");
				strAND = " AND";
			}

			if (Input.Sppartmaterialgroup != string.Empty)
			{
				// Because Material is right-joined, parts without a material row have a null
				// description, which never satisfies LIKE, so a material-group filter excludes
				// them.
				strSQL += strAND + " Material.description like @description";
				paramDic.Add("@description", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Sppartmaterialgroup) + "%");
				strAND = " AND";
			}

			if (Input.Sppartuserdefined2 != string.Empty)
			{
				strSQL += strAND + " UserDef2 like @UserDef2";
				paramDic.Add("@UserDef2", "%" + DOFunctions.FilterOutStarOrPercentage(Input.Sppartuserdefined2) + "%");
				strAND = " AND";
			}

			if (Input.SppartExtraMnfInfo != string.Empty)
			{
				strSQL += strAND + " UserDef1 like @UserDef1";
				paramDic.Add("@UserDef1", "%" + DOFunctions.FilterOutStarOrPercentage(Input.SppartExtraMnfInfo) + "%");
				strAND = " AND";
			}

			if (Input.SppartEpcArtNo != string.Empty)
			{
				strSQL += strAND + " EPCArtNo like @EPCArtNo";
				paramDic.Add("@EPCArtNo", "%" + DOFunctions.FilterOutStarOrPercentage(Input.SppartEpcArtNo) + "%");
				strAND = " AND";
			}

			if (Input.SppartSAPMMArtArtNo != string.Empty)
			{
				strSQL += strAND + " SAPMMArtNo like @SAPMMArtNo";
				paramDic.Add("@SAPMMArtNo", "%" + DOFunctions.FilterOutStarOrPercentage(Input.SppartSAPMMArtArtNo) + "%");
				strAND = " AND";
			}

			// As in the equipment search, with no criteria the query is not run and FindResults
			// is an empty table.
			if (strAND == string.Empty)
			{
				Input.FindResults = new System.Data.DataTable();
				return Input;
			}
			// Closes the WHERE group only after the empty-criteria check, so no query runs without
			// a filter.
			strSQL += ")";


			// Add for user.
			if (RoleCode == 1)
			{
				// As in the equipment search, only role 1 is restricted to Input.ProjectName,
				// outside the filter group.
				strSQL += " AND ProjectName = @ProjectName";
				paramDic.Add("@ProjectName", Input.ProjectName);
			}

			// Get the resutlts
			System.Data.DataTable SearchResults = database.ExecuteDataSet(database.CreateSqlCommand(strSQL, ConvertHashToDbParameters(paramDic))).Tables[0];

			// Check For Advisor Build.
			if (CurrentBuild.IsAdvisorBuild)
			{
				// Save column SupplPrice into temp.
				SearchResults.Columns["SupplPrice"].ColumnName = "tempprice";

				// Add new SupplPrice string type column.
				SearchResults.Columns.Add("SupplPrice");
				// The original numeric column keeps its values under a temporary name. Those
				// values can then be copied as text into a string column with the original name,
				// which can also hold the "**" mask.
				SearchResults.Columns["SupplPrice"].DataType = System.Type.GetType("System.String");

				// Save column OrderQnty into temp.
                SearchResults.Columns["OrderQnty"].ColumnName = "tempOrderQnty";

				// Add new OrderQnty string type column.
                SearchResults.Columns.Add("OrderQnty");
                SearchResults.Columns["OrderQnty"].DataType = System.Type.GetType("System.String");

				// Save column MinimalStock into temp.
                SearchResults.Columns["MinimalStock"].ColumnName = "tempMinimalStock";

				// Add new MinimalStock string type column.
                SearchResults.Columns.Add("MinimalStock");
                SearchResults.Columns["MinimalStock"].DataType = System.Type.GetType("System.String");


				// Modify each row one by one if needed.
				foreach (System.Data.DataRow row in SearchResults.Rows)
				{
					// A row is masked when its RegionCode, as text, differs from the caller's. A
					// database null becomes an empty string, so it matches only an empty
					// RegionCode argument.
					if (row["RegionCode"].ToString() != RegionCode)
					{
						// SupplPrice is masked for every row from another region. OrderQnty and
						// MinimalStock are masked only when they hold a non-blank value; otherwise
						// the new column stays null.
						row["SupplPrice"] = "**";

                        // Trim makes a value of only spaces count as blank, so it is left
                        // unmasked.
                        if (row["tempOrderQnty"].ToString().Trim() != string.Empty)
                        {
                            row["OrderQnty"] = "**";
                        }

                        if (row["tempMinimalStock"].ToString().Trim() != string.Empty)
                        {
                            row["MinimalStock"] = "**";
                        }
					}
					else
					{
						// Rows from the caller's region get their original values as text; a
						// database null becomes an empty string.
						row["SupplPrice"] = row["tempprice"].ToString();
                        row["OrderQnty"] = row["tempOrderQnty"].ToString();
                        row["MinimalStock"] = row["tempMinimalStock"].ToString();
					}
				}

				// The temporary columns are dropped, so the result keeps the original names, but
				// these three columns are now strings at the end of the column list.
				SearchResults.Columns.Remove("tempprice");
                SearchResults.Columns.Remove("tempOrderQnty");
                SearchResults.Columns.Remove("tempMinimalStock");

			}

			// The advisor or plain table is assigned only here, so if the query throws,
			// FindResults keeps its previous value.
			Input.FindResults = SearchResults;

			return Input;

		}

        //Used by all procedures for converting the generated hash into SQL parameters.
        private static System.Data.Common.DbParameter[] ConvertHashToDbParameters(Dictionary<string, string> Dic)
        {
            // The array is sized from the dictionary and filled in its enumeration order. Each
            // entry becomes a parameter created by the shared database, named by the key and
            // holding the string value. An empty dictionary yields an empty array.
            int dicCount = Dic.Count;
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[dicCount];
            int i = 0;
            foreach (System.Collections.Generic.KeyValuePair<string, string> keyValue in Dic)
            {
                parameters[i] = database.CreateParameter(keyValue.Key, keyValue.Value);
                i++;
            }
            return parameters;
        }




	}
}
