#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using Espir_Data.Properties;
using Espir_Properties;

#endregion

namespace Espir_Data
{
	/// <summary>
	/// Provides data access methods for Equipment.
	/// </summary>
	public class EquipmentData
	{
		private static Database database;
		private static BaseTables baseTables;
		private static SPData spData;
		private static UniqueID uniqueID;

		/// <summary>
		/// Execute any code that needs to happen before the first instance is used.
		/// </summary>
		static EquipmentData()
		{
			// The shared database instance is fetched once for every EquipmentData. Some methods
			// repeat this call when the field is still null.
			Database.GetInstance(ref database);
			
			
			baseTables = new BaseTables();
			spData = new SPData();
			uniqueID = new UniqueID();
		}

		public static List<Equipment> GetAllEquipmentsInSpir( int spirId )
		{
			StringBuilder stbSQL = new StringBuilder();
			
			stbSQL.Append( "SELECT SPIREQUIPID, EquipmentNo, EquipOrderRef, EquipOrderRef, EquipType, EquipModel, UnitNo" );
			stbSQL.Append(", PenaltyCost, PathToDoc, SpirId, ClassifCode, TagNumber, EquipManuf, ParentEquip, CheckField" );
			stbSQL.Append(", BulkIndicator, ObjectType, EqReviewComments, Segment1Id" );
			stbSQL.Append( " FROM SpirEquip" );
			stbSQL.Append( " WHERE SpirId = @SPIRID" );
			stbSQL.Append( " ORDER BY SpirId ASC, SPIREQUIPID ASC, ParentEquip ASC" );
			
			List<DbParameter> parameters = new List<DbParameter> { database.CreateParameter( "@SPIRID", spirId ) };

			DbCommand cmdSelect = database.CreateSqlCommand( stbSQL.ToString(), parameters.ToArray() );
			List<Equipment> equipments = new List<Equipment>();
			using ( DbDataReader drMyEquipment = database.ExecuteReader( cmdSelect ) )
			{
				if ( drMyEquipment.HasRows )
				{
					while ( drMyEquipment.Read() )
					{
						equipments.Add( CreateEquipment( drMyEquipment ) );
					}
				}

				database.CloseAndDispose( drMyEquipment );
			}

			// The rows are read in id order and then rearranged by FlattenedTreeEquipmentSorter,
			// so the returned order is the sorter's, not the ORDER BY.
			var sorter = new FlattenedTreeEquipmentSorter( equipments );
			sorter.Sort();
			
			return sorter.SortedEquipment;
		}
		
		private static Equipment CreateEquipment( IDataRecord reader )
		{
			if ( reader == null )
			{
				throw new ArgumentNullException( "reader" );
			}

			Equipment dataRecord = new Equipment();

			int ordinal = reader.GetOrdinal("SPIREQUIPID");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.SpirEquipID = reader.GetDouble(ordinal);
			}

			ordinal = reader.GetOrdinal("EquipmentNo");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.EquipmentNo = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("EquipOrderRef");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.EquipOrderRef = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("EquipType");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.EquipType = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("EquipModel");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.EquipModel = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("UnitNo");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.UnitNo = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("PenaltyCost");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.PenaltyCost = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("PathToDoc");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.PathToDoc = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("SpirId");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.SpirID = reader.GetInt32(ordinal);
			}

			ordinal = reader.GetOrdinal("ClassifCode");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.ClassifCode = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("TagNumber");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.TagNumber = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("EquipManuf");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.EquipManuf = reader.GetInt32(ordinal);
			}

			ordinal = reader.GetOrdinal("ParentEquip");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.ParentEquip = reader.GetDouble(ordinal);
			}

			ordinal = reader.GetOrdinal("CheckField");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.CheckField = reader.GetBoolean(ordinal);
			}

			ordinal = reader.GetOrdinal("BulkIndicator");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.BulkIndicator = reader.GetBoolean(ordinal);
			}

			ordinal = reader.GetOrdinal("ObjectType");
			if ( !reader.IsDBNull(ordinal) )
			{
				dataRecord.ObjectType = reader.GetString(ordinal);
			}

			ordinal = reader.GetOrdinal("EqReviewComments");
			if ( !reader.IsDBNull( ordinal ) )
			{
				dataRecord.EqReviewComments = reader.GetString( ordinal );
			}
			
			ordinal = reader.GetOrdinal( "Segment1Id" );
			if ( !reader.IsDBNull( ordinal ) )
			{
				dataRecord.Segment1ID = reader.GetInt32( ordinal );
			}
			
			return dataRecord;
		}

		/// <summary>
		/// Finds the equipments belonging to a SPIR being advised on.
		/// </summary>
		/// <param name="spirIds">The SPIRs that are being advised on.</param>
		/// <returns>A DataSet of the equipments and related information</returns>
		public DataTable GetEquipments(List<string> spirIds)
		{
			// Only ids that parse as integers reach the IN list, and they are rewritten in
			// invariant form, because this list is placed into the SQL text rather than passed as
			// parameters. Non-numeric or null entries are dropped silently.
			List<string> numericSpirIds = new List<string>();
			foreach (string spirId in spirIds)
			{
				long parsedSpirId;
				if (spirId != null && long.TryParse(spirId.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedSpirId))
				{
					numericSpirIds.Add(parsedSpirId.ToString(CultureInfo.InvariantCulture));
				}
			}

			StringBuilder strSelect = new StringBuilder();
			strSelect.Append("SELECT SpirEquip.SpirEquipId As [SpirEquip Id],");
            strSelect.Append(" Spir.PURCHASEORDER + ' - '  + Spir.SPIRDescrip As [Advisor SPIR ref & SPIR description],");
			strSelect.Append(" HistSpir.Hist_Plant  As [Plant Name],");
            strSelect.Append(" Company.Name As [Equipment Manufacturer],");
            strSelect.Append(" SpirEquip.EquipModel As [Equipment description],");
            strSelect.Append(" SpirEquip.EquipType As [Equipment Model/Type],");
            strSelect.Append(" SpirEquip.NumberUnits As [Installed # units],");
            strSelect.Append(" Abbrevsuppl.AbbrevSupplName As [Eq Mfc Abbrev Name],");
            strSelect.Append(" SpirEquip.EquipBom As [BOM title],");
            strSelect.Append(" SpirEquip.ObjectType As [Object Type],");
            strSelect.Append(" SpirEquip.BulkIndicator As [Eq Bulk Item],");
            strSelect.Append(" SpirEquip.PathToDoc As [Other Docs]");
            
            // The Abbrevsuppl RIGHT JOIN keeps equipment whose manufacturer has no abbreviation
            // row. The inner joins to Company and HistSpir drop equipment without a manufacturer
            // or a history row.
            strSelect.Append(" FROM (Abbrevsuppl");
			strSelect.Append(" RIGHT JOIN (Company");
			strSelect.Append(" INNER JOIN (SpirEquip INNER JOIN SPIR ON Spir.SPIRID = SpirEquip.SpirId)");
			strSelect.Append(" ON (Company.COMPANYID = SpirEquip.EquipManuf))");
			strSelect.Append(" ON Abbrevsuppl.SupplCode = Company.SupplierCode)");
			strSelect.Append(" INNER JOIN HistSpir ON Spir.SPIRID = HistSpir.SPIRID");
			// If no id survives parsing, the list is empty and the statement becomes "IN ()".
			strSelect.AppendFormat(" WHERE spir.spirid IN ({0})", string.Join(", ", numericSpirIds.ToArray()));
            strSelect.Append(" ORDER BY PURCHASEORDER + ' - ' + Spir.SPIRDescrip, SpirEquip.EquipModel, SpirEquip.EquipType");
			
			
			DbCommand cmdSelect = database.CreateSqlCommand(strSelect.ToString());
			return database.ExecuteDataSet(cmdSelect).Tables[0];
		}
		
		/// <summary>
		/// This checks to see if the currently logged in user owns the specified equipment.
		/// </summary>
		/// <param name="userCode">The currently logged in user.</param>
		/// <param name="spirEquipId">The equipment to check.</param>
		/// <returns>True if the current user owns the equipment; otherwise false.</returns>
		public bool IsEquipmentOwnedByUser( double spirEquipId, long userCode )
		{
			StringBuilder strSQL = new StringBuilder();
			strSQL.Append("SELECT 1 FROM Spir INNER JOIN SpirEquip ON Spir.SPIRID = SpirEquip.SpirId WHERE ");
			strSQL.Append("Spir.UserCode = @UserCode AND ");
			strSQL.Append("SpirEquip.SpirEquipId=@SpirEquipId");
			var parameters = new [] {
				database.CreateParameter( "@UserCode", userCode ),
				database.CreateParameter( "@SpirEquipId", spirEquipId )
			};
			
			DbCommand cmdSelect = database.CreateSqlCommand( strSQL.ToString(), parameters );
			
			object response = database.ExecuteScalar( cmdSelect );
			
			// Any returned row means the user owns the equipment's SPIR.
			return ( response != null );
		}
		
		/// <summary>
		/// Gets all equipments for a given SPIR id that is loaded into the tree view.
		/// </summary>
		/// <param name="spirID">The SPIR id of the equipments.</param>
		/// <param name="sortMode">Determines the way the searched for equipments are sorted.</param>
		/// <returns>An EquipmentList.</returns>
		public EquipmentList GetTreeviewEquipments(int SpirID, string sortMode)
		{

			EquipmentList equipmentList = new EquipmentList();

			// Only root equipment is returned here, meaning rows whose parentEquip equals their
			// own id. The two derived tables give a non-null SubEquipHolderID when the row has
			// sub-equipment and a non-null SpareHolderId when spare parts are linked. The tree
			// uses these to decide whether to show expandable nodes.
			string strSelect = "select SpirEquipId, EquipType, EquipModel, SubEquipHolderID, SpareHolderId, Segment1Id from (spirEquip sE left join (select distinct ParentEquip as SubEquipHolderID from spirEquip where not (spirEquipId = ParentEquip) and spirId = @SPIRID) t1 on sE.spirEquipId = t1.SubEquipHolderID) left join (select distinct spirequipid as SpareHolderId from spareSpirEquip) t2 on sE.spirEquipId = t2.spareHolderID where spirid = @SPIRID and sE.parentEquip = sE.spirEquipId ORDER BY ";

			switch (sortMode.Trim().ToLower())
			{
				case "equipmentname" :
					strSelect += "EquipModel ASC, EquipType ASC";
					break;
				default:
					strSelect += "SpirEquipID ASC";
					break;
			}

			
			// This guard repeats the static constructor's lookup in case the instance was not set
			// then.
			if (database == null) Database.GetInstance(ref database);
			DbParameter parSPIRID = database.CreateParameter("@SPIRID", SpirID);

			DbCommand cmdSelect = database.CreateSqlCommand(strSelect, parSPIRID);
			using (DbDataReader drMyEquipment = database.ExecuteReader(cmdSelect))
			{
				if (drMyEquipment.HasRows)
				{
					while (drMyEquipment.Read())
					{
						equipmentList.Add(FillDataRecordForTreeView(drMyEquipment));
					}
				}

				database.CloseAndDispose(drMyEquipment);
			}

			return equipmentList;
		}

		/// <summary>
		/// Gets all equipments for a given SPIR id.
		/// </summary>
		/// <param name="spirID">The SPIR id of the equipments.</param>
		/// <returns>An EquipmentList.</returns>
		public EquipmentList GetAllEquipments(int spirID)
		{
			EquipmentList equipmentList = new EquipmentList();
			DbParameter parspirId = database.CreateParameter("@SPIRID", spirID);

			DbCommand cmdSelect = database.CreateSqlCommand("SELECT SpirEquipId FROM SpirEquip WHERE SpirId = @SPIRID ORDER BY EquipModel", parspirId);
			using (DbDataReader drMyEquipment = database.ExecuteReader(cmdSelect))
			{
				if (drMyEquipment.HasRows)
				{
					while (drMyEquipment.Read())
					{
						equipmentList.Add(FillDataRecordForTreeView(drMyEquipment));
					}
				}

				database.CloseAndDispose(drMyEquipment);
			}

			return equipmentList;
		}

		/// <summary>
		/// Gets the entire equipment object, with all values, but not it's spareparts or subequipments.
		/// </summary>
		/// <param name="id">The Equipments SpirEquipID.</param>
		/// <returns>Returns an equipment (without spareparts and subequipments)</returns>
		public Equipment GetFullEquipment(double id)
		{
			if (database == null)
			{
				Database.GetInstance(ref database);
			}

			StringBuilder strSelect = new StringBuilder();
			strSelect.Append("SELECT SPIREQUIPID, EquipmentNo, EquipOrderRef, NumberUnits");
			strSelect.Append(", EquipType, EquipModel, UnitNo, PenaltyCost, PathToDoc, SpirId");
			strSelect.Append(", ClassifCode, TagNumber, EquipManuf, ParentEquip, CheckField");
			strSelect.Append(", BulkIndicator, ObjectType, EquipBom, EqReviewComments");
			strSelect.Append(", Segment1Id");
			strSelect.Append(" FROM SPIREQUIP");
			strSelect.Append(" WHERE SPIREQUIPID = @SPIREQUIPID");
			
			DbParameter parSpirEquipID = database.CreateParameter("@SPIREQUIPID", id);

			DbCommand cmdSelect = database.CreateSqlCommand(strSelect.ToString(), parSpirEquipID);
			Equipment equipment = new Equipment();
			using (DbDataReader drMyEquipment = database.ExecuteReader(cmdSelect))
			{
				// When no row matches the id, a blank Equipment is returned rather than null.
				if (drMyEquipment.Read())
				{
					try
					{
						equipment = FillEquipment(drMyEquipment);
					}
					catch (Exception e)
					{
						throw e;
					}
				}

				database.CloseAndDispose(drMyEquipment);
			}

			return equipment;
		}

		private static Equipment FillEquipment(IDataRecord dataRecord)
		{
			Equipment equipment = new Equipment();

			int ordinal = dataRecord.GetOrdinal("SpirEquipID");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.SpirEquipID = dataRecord.GetDouble(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("EquipmentNo");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.EquipmentNo = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("EquipOrderRef");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.EquipOrderRef = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("NumberUnits");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.NumberUnits = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("EquipType");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.EquipType = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("EquipModel");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.EquipModel = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("UnitNo");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.UnitNo = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("PenaltyCost");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.PenaltyCost = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("PathToDoc");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.PathToDoc = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("SpirID");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.SpirID = dataRecord.GetInt32(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("ClassifCode");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.ClassifCode = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("TagNumber");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.TagNumber = dataRecord.GetString(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("EquipManuf");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.EquipManuf = dataRecord.GetInt32(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("ParentEquip");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.ParentEquip = dataRecord.GetDouble(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("CheckField");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.CheckField = dataRecord.GetBoolean(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("BulkIndicator");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.BulkIndicator = dataRecord.GetBoolean(ordinal);
			}

			ordinal = dataRecord.GetOrdinal("ObjectType");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.ObjectType = dataRecord.GetString(ordinal);
			}
			
			ordinal = dataRecord.GetOrdinal("Segment1Id");
			if ( !dataRecord.IsDBNull( ordinal ) )
			{
				equipment.Segment1ID = dataRecord.GetInt32( ordinal );
			}
			
			// EquipBom is copied only when the record has no BoM title yet and the stored text is
			// not blank. Since the equipment is new here, the HasBoMTitle check depends on the
			// Equipment class.
			ordinal = dataRecord.GetOrdinal("EquipBom");
			if (!dataRecord.IsDBNull(ordinal))
			{
				string bomTitle = dataRecord.GetString(ordinal);
				if ( !equipment.HasBoMTitle && !string.IsNullOrWhiteSpace( bomTitle ) )
				{
					equipment.EquipBom = bomTitle;
				}
			}

			ordinal = dataRecord.GetOrdinal("EqReviewComments");
			if (!dataRecord.IsDBNull(ordinal))
			{
				equipment.EqReviewComments = dataRecord.GetString(ordinal);
			}

			//setting ObjectType text from BaseTables object
			DataView dvData = baseTables.ObjectType.Copy().DefaultView;
			string strRowFilter = string.IsNullOrEmpty( equipment.ObjectType )
				? "Isnull(ObjType,'Null Column') = 'Null Column'"
				: string.Format("ObjType = '{0}'", equipment.ObjectType );
			
			dvData.RowFilter = strRowFilter;
			if (dvData.Count > 0)
			{
				string objTypeText = dvData[0]["ObjText"].ToString();
				// ObjectTypeAndText is set only when a matching row exists. Otherwise it keeps the
				// default from Equipment.
				equipment.ObjectTypeAndText = equipment.ObjectType + " - " + objTypeText;
			}

			// IsFull marks a record loaded with every column, as opposed to the partial tree-view
			// records.
			equipment.IsFull = true;

			return equipment;
		}

		private static Equipment FillDataRecordForTreeView(IDataRecord myDataRecord)
		{
			Equipment equipment = new Equipment();

			if (!myDataRecord.IsDBNull(0))
			{
				equipment.SpirEquipID = myDataRecord.GetDouble(0);
			}
			// The column count identifies which query produced the record. Three columns come from
			// GetAdviceTreeviewEquipments. Six come from GetTreeviewEquipments or GetSubEquipment,
			// whose fourth and fifth columns are holder ids or counts and are kept as raw values.
			// Any other count, such as the one-column query in GetAllEquipments, fills only the
			// id.
			switch (myDataRecord.FieldCount)
			{
				case 3:
					if (!myDataRecord.IsDBNull(1))
					{
						equipment.EquipType = myDataRecord.GetString(1);
					}
					if (!myDataRecord.IsDBNull(2))
					{
						equipment.EquipModel = myDataRecord.GetString(2);
					}
					break;
				case 6: //using query in GetTreeviewEquipments
					if (!myDataRecord.IsDBNull(1))
					{
						equipment.EquipType = myDataRecord.GetString(1);
					}
					if (!myDataRecord.IsDBNull(2))
					{
						equipment.EquipModel = myDataRecord.GetString(2);
					}
					if (!myDataRecord.IsDBNull(3))
					{
						equipment.SubEquipHolderId = myDataRecord.GetValue(3);
					}
					if (!myDataRecord.IsDBNull(4))
					{
						equipment.SpareHolderId = myDataRecord.GetValue(4);
					}
					if ( !myDataRecord.IsDBNull( 5 ) )
					{
						equipment.Segment1ID = myDataRecord.GetInt32( 5 );
					}
					break;
			}

			equipment.IsFull = false;

			return equipment;
		}

		private static Equipment FillDataRecordSubEquip(IDataRecord record)
		{
			// To avoid unnessesary GUI refreshes, it is possible to just create/get information about the object to create
			// a name tag for display in the gui.

			Equipment equipment = new Equipment();

			// The id is read only when SPIRID is present. A row with a SPIRID but no SPIREQUIPID
			// is treated as corrupt data and throws.
			int ordinal = record.GetOrdinal("SPIRID");
			if (!record.IsDBNull(ordinal))
			{
				equipment.SpirID = record.GetInt32(ordinal);
				ordinal = record.GetOrdinal("SPIREQUIPID");
				if (record.IsDBNull(ordinal))
				{
					throw new InvalidDataException("Equipment found without id.");
				}
				else
				{
					equipment.SpirEquipID = record.GetDouble(ordinal);
				}
			}

			equipment.IsFull = false;

			return equipment;
		}
		
		/// <summary>
		/// Gets an equipment, with all values but not it's subequipments, and spareparts.
		/// </summary>
		/// <param name="spirId">The equipments SpirID, used to get Sparepart information.</param>
		/// <param name="spireqid">The Equipments SpirEquipId.</param>
		/// <returns>Returns a long list of properties from the data source.</returns>
		private Equipment GetFullEquipmentSpareparts(int spirid, double spireqid)
		{
			
			// get equipment
			Equipment equipment = GetFullEquipment(spireqid);

			// get spareparts
			SP sp;
			SPList splist = spData.GetTreeviewSP(spirid, spireqid, string.Empty);
			if (splist != null)
			{
				// Each shallow tree-view spare part is replaced in place by its fully loaded
				// version, one query per part.
				for (int i=0; i < splist.Count; i++)
				{
					sp = splist[i];
					splist[i] = spData.GetFullSP(spirid, spireqid, sp.SpareParts.SparepartID);
				}
				equipment.Spareparts = splist;
			}

			return equipment;
		}

		/// <summary>
		/// Gets a list of populated Equipments, including Spareparts.
		/// </summary>
		/// <param name="spirid">The spir id of the Equipments belonging to</param>
		/// <returns>A list of populated Equipments</returns>
		public EquipmentList GetPopulatedEquipments(int spirid)
		{
			Espir_Properties.Equipment eq;

			// GetAllEquipments
			EquipmentList equipmentlist = GetAllEquipments(spirid);
            
			//For each equipment GetTreeviewSP
			for (int i = 0; i < equipmentlist.Count; i++)
			{
				eq = equipmentlist[i];
				equipmentlist[i] = GetFullEquipmentSpareparts(spirid, eq.SpirEquipID);
			}

			//return
			return equipmentlist;
		}

		/// <summary>
		/// Gets the subequipments for a given equipment.
		/// </summary>
		/// <param name="SpirEquipID">The SpirEquipID of the parent Equipment.</param>
		/// <returns>An EquipmentList of subequipments for the given parent equipment</returns>
		public EquipmentList GetSubEquipment(double SpirEquipID)
		{
			if (database == null)
			{
				Database.GetInstance(ref database);
			}

			EquipmentList equipmentList = null;
			// Returns the direct children of one parent, excluding the self-referencing root row.
			// SpareCount and SubEquipCount come from LEFT JOINs, so they are null rather than zero
			// when nothing is linked. The six columns match the case 6 layout in
			// FillDataRecordForTreeView.
			string strSelect = "SELECT T1.SpirEquipId, EquipType, EquipModel, SubEquipCount, SpareCount, Segment1Id FROM (" +
			                   "(" +
							   "(SELECT SpirEquipId, EquipType, EquipModel, ParentEquip, Segment1Id FROM SpirEquip" +
							   " WHERE PARENTEQUIP=@SPIREQUIPID AND SpirEquipID <> ParentEquip) T1" +
							   " LEFT JOIN" +
							   "(SELECT COUNT(*) AS SpareCount, SpirEquipId FROM SpareSpirEquip GROUP BY SpirEquipId)" +
							   " T2 ON T1.SpirEquipId = t2.SpirEquipId" +
							   ") LEFT JOIN " +
							   "(SELECT COUNT(*) AS SubEquipCount, ParentEquip FROM SPIREQUIP" +
							   " WHERE SPIREQUIPID <> PARENTEQUIP GROUP BY parentEquip ) T3" +
							   " ON T1.SpirEquipId = t3.ParentEquip" +
							   " ) ORDER BY EquipModel ASC, EquipType ASC";

			DbParameter parSpirEquipID = database.CreateParameter("@SPIREQUIPID", SpirEquipID);

			DbCommand cmdSelect = database.CreateSqlCommand(strSelect, parSpirEquipID);
			using (DbDataReader drMyEquipment = database.ExecuteReader(cmdSelect))
			{
				if (drMyEquipment.HasRows)
				{
					// The list is created only when rows exist, so callers get null rather than an
					// empty list for equipment without children.
					equipmentList = new EquipmentList();
					while (drMyEquipment.Read())
					{
						equipmentList.Add(FillDataRecordForTreeView(drMyEquipment));
					}
				}

				database.CloseAndDispose(drMyEquipment);
			}

			return equipmentList;
		}
		
		/// <summary>
		/// Gets just a list of the subequipments for a given equipment
		/// </summary>
		/// <param name="SpirEquipID">The SpirEquipID of the parent equipment</param>
		/// <returns>An EquipmentList of subequipments for the given parent equipment</returns>
		public EquipmentList GetSubEquipmentList(double SpirEquipID)
		{

			EquipmentList equipmentList = new EquipmentList();
			string strSelect = "SELECT SPIRID, SPIREQUIPID FROM SPIREQUIP WHERE PARENTEQUIP=@SPIREQUIPID AND SPIREQUIPID <> PARENTEQUIP";

			DbParameter parSpirEquipID = database.CreateParameter("@SPIREQUIPID", SpirEquipID);

			DbCommand cmdSelect = database.CreateSqlCommand(strSelect, parSpirEquipID);
			using (DbDataReader drMyEquipment = database.ExecuteReader(cmdSelect))
			{
				if (drMyEquipment.HasRows)
				{
					while (drMyEquipment.Read())
					{
						equipmentList.Add(FillDataRecordSubEquip(drMyEquipment));
					}
				}

				database.CloseAndDispose(drMyEquipment);
			}

			return equipmentList;
		}

		/// <summary>
		/// Saves an Equipment to the database
		/// </summary>
		/// <param name="myEquipment">The Equipment to save</param>
		/// <param name="saveEquipmentUnits">Whether to save the EquipmentUnits of the Equipment</param>
		/// <returns>The saved Equipment</returns>
		public Equipment SaveEquipment(Equipment myEquipment, bool saveEquipmentUnits = true)
		{
			string strSQL;
			
			// If new equipment then insert, otherwise update.
			if ( myEquipment.IsNew )
			{
				strSQL = "INSERT INTO SPIREQUIP (EQUIPMENTNO,EQUIPORDERREF,NUMBERUNITS,EQUIPTYPE,EQUIPMODEL,UNITNO,PENALTYCOST,PATHTODOC,SPIRID,CLASSIFCODE,TAGNUMBER,EQUIPMANUF,PARENTEQUIP,CHECKFIELD,BULKINDICATOR,OBJECTTYPE,EQUIPBOM, EQREVIEWCOMMENTS, SPIREQUIPID) VALUES(@EQUIPMENTNO,@EQUIPORDERREF,@NUMBERUNITS,@EQUIPTYPE,@EQUIPMODEL,@UNITNO,@PENALTYCOST,@PATHTODOC,@SPIRID,@CLASSIFCODE,@TAGNUMBER,@EQUIPMANUF,@PARENTEQUIP,@CHECKFIELD,@BULKINDICATOR,@OBJECTTYPE,@EQUIPBOM,@EQREVIEWCOMMENTS, @SPIREQUIPID)";
			}
			else
			{
				strSQL = "UPDATE SPIREQUIP SET EQUIPMENTNO=@EQUIPMENTNO,EQUIPORDERREF=@EQUIPORDERREF,NUMBERUNITS=@NUMBERUNITS,EQUIPTYPE=@EQUIPTYPE,EQUIPMODEL=@EQUIPMODEL,UNITNO=@UNITNO,PENALTYCOST=@PENALTYCOST,PATHTODOC=@PATHTODOC,SPIRID=@SPIRID,CLASSIFCODE=@CLASSIFCODE,TAGNUMBER=@TAGNUMBER,EQUIPMANUF=@EQUIPMANUF,PARENTEQUIP=@PARENTEQUIP, CHECKFIELD=@CHECKFIELD,BULKINDICATOR=@BULKINDICATOR,OBJECTTYPE=@OBJECTTYPE, EQUIPBOM=@EQUIPBOM, EQREVIEWCOMMENTS=@EQREVIEWCOMMENTS WHERE SPIREQUIPID=@SPIREQUIPID";
			}

			// The same 19 parameters serve both statements. On insert the caller supplies
			// SPIREQUIPID, for example from GetUniqueEquipmentID. On update it is the WHERE key.
			DbParameter[] parameters = new DbParameter[19];

			parameters[0] = database.CreateParameter("@EQUIPMENTNO", myEquipment.EquipmentNo);
			parameters[1] = database.CreateParameter("@EQUIPORDERREF", myEquipment.EquipOrderRef);
			parameters[2] = database.CreateParameter("@NUMBERUNITS", myEquipment.NumberUnits);
			parameters[3] = database.CreateParameter("@EQUIPTYPE", myEquipment.EquipType);
			parameters[4] = database.CreateParameter("@EQUIPMODEL", myEquipment.EquipModel);
			parameters[5] = database.CreateParameter("@UNITNO", myEquipment.UnitNo);
			parameters[6] = database.CreateParameter("@PENALTYCOST", myEquipment.PenaltyCost);
			parameters[7] = database.CreateParameter("@PATHTODOC", myEquipment.PathToDoc);
			parameters[8] = database.CreateParameter("@SPIRID", myEquipment.SpirID);
			parameters[9] = database.CreateParameter("@CLASSIFCODE", myEquipment.ClassifCode);
			parameters[10] = database.CreateParameter("@TAGNUMBER", myEquipment.TagNumber);
			parameters[11] = database.CreateParameter("@EQUIPMANUF", myEquipment.EquipManuf);
			parameters[12] = database.CreateParameter("@PARENTEQUIP", myEquipment.ParentEquip);
			parameters[13] = database.CreateParameter("@CHECKFIELD", (myEquipment.CheckField == true) ? 1 : 0);
			parameters[14] = database.CreateParameter("@BULKINDICATOR", (myEquipment.BulkIndicator == true) ? 1 : 0);
			// An empty ObjectType is stored as null, so reads match the "null column" lookup in
			// FillEquipment.
			parameters[15] = database.CreateParameter("@OBJECTTYPE", ((myEquipment.ObjectType == string.Empty) ? null : myEquipment.ObjectType));
			// Without a BoM title the column is written as an empty string, not null.
			parameters[16] = database.CreateParameter("@EQUIPBOM", (myEquipment.HasBoMTitle ? myEquipment.EquipBom : string.Empty ));
			parameters[17] = database.CreateParameter("@EQREVIEWCOMMENTS", myEquipment.EqReviewComments);
			parameters[18] = database.CreateParameter("@SPIREQUIPID", myEquipment.SpirEquipID);

			// Access uses a provider transaction that must be handed back with ReturnTransaction.
			// Other databases enlist in a System.Transactions transaction. Either way the
			// equipment row and all its units are committed or rolled back together.
			if (database.IsMsAccess)
			{
				DbTransaction transEquip = database.BeginTransaction();
				try
				{
					database.ExecuteNonQuery( transEquip, database.CreateSqlCommand( strSQL, parameters ) );

					//saving the equipmentUnits for the Equisipment only if the saveEquipmentUnits flag is set to true
					if (saveEquipmentUnits)
					{
						foreach (EquipUnit u in myEquipment.EquipmentUnits)
						{
							// Each unit is re-pointed to this equipment before it is saved, so
							// units follow the equipment's id.
							u.SpirEquipID = myEquipment.SpirEquipID;

							if ( u.IsNew )
							{
								strSQL = "INSERT INTO SERIALSPIREQUIP (SERIALNUMBER,TAGNUMBER,OPERATOREQUIPNUMBER, SPIREQUIPID,PARENTID) VALUES(@SERIALNUMBER,@TAGNUMBER,@OPERATOREQUIPNUMBER, @SPIREQUIPID,@PARENTID)";
							}
							else
							{
								strSQL = "UPDATE SERIALSPIREQUIP SET SERIALNUMBER=@SERIALNUMBER,TAGNUMBER=@TAGNUMBER,OPERATOREQUIPNUMBER=@OPERATOREQUIPNUMBER,SPIREQUIPID=@SPIREQUIPID, PARENTID=@PARENTID WHERE SERIALID=@SERIALID";
							}
							
							// The insert statement does not use @SERIALID, but the parameter is
							// still supplied. The same six-parameter array serves both insert and
							// update.
							parameters = new DbParameter[6];
							
							parameters[0] = database.CreateParameter("@SERIALNUMBER", u.SerialNumber);
							parameters[1] = database.CreateParameter("@TAGNUMBER", u.TAGNumber);
							parameters[2] = database.CreateParameter("@OPERATOREQUIPNUMBER", u.OperatorEquipNumber);
							parameters[3] = database.CreateParameter("@SPIREQUIPID", u.SpirEquipID);
							parameters[4] = database.CreateParameter("@PARENTID", u.ParentID);
							parameters[5] = database.CreateParameter("@SERIALID", u.SerialID);

							database.ExecuteNonQuery(transEquip, database.CreateSqlCommand( strSQL, parameters ));
						}
					}

					transEquip.Commit();
				}
				catch
				{
					transEquip.Rollback();
					throw;
				}
				finally
				{
					database.ReturnTransaction( transEquip );
					transEquip.Dispose();
				}
			}
			else
			{
				System.Transactions.CommittableTransaction transEquip = new System.Transactions.CommittableTransaction();
				try
				{
					database.EnlistTransaction( transEquip );
					database.ExecuteNonQuery( transEquip, database.CreateSqlCommand( strSQL, parameters ) );

					//saving the equipmentUnits for the Equisipment only if the saveEquipmentUnits flag is set to true
					if (saveEquipmentUnits)
					{
						foreach (EquipUnit u in myEquipment.EquipmentUnits)
						{
							u.SpirEquipID = myEquipment.SpirEquipID;

							if ( u.IsNew )
							{
								strSQL = "INSERT INTO SERIALSPIREQUIP (SERIALNUMBER,TAGNUMBER,OPERATOREQUIPNUMBER, SPIREQUIPID,PARENTID) VALUES(@SERIALNUMBER,@TAGNUMBER,@OPERATOREQUIPNUMBER, @SPIREQUIPID,@PARENTID)";
							}
							else
							{
								strSQL = "UPDATE SERIALSPIREQUIP SET SERIALNUMBER=@SERIALNUMBER,TAGNUMBER=@TAGNUMBER,OPERATOREQUIPNUMBER=@OPERATOREQUIPNUMBER,SPIREQUIPID=@SPIREQUIPID, PARENTID=@PARENTID WHERE SERIALID=@SERIALID";
							}
							
							parameters = new DbParameter[6];
							
							parameters[0] = database.CreateParameter("@SERIALNUMBER", u.SerialNumber);
							parameters[1] = database.CreateParameter("@TAGNUMBER", u.TAGNumber);
							parameters[2] = database.CreateParameter("@OPERATOREQUIPNUMBER", u.OperatorEquipNumber);
							parameters[3] = database.CreateParameter("@SPIREQUIPID", u.SpirEquipID);
							parameters[4] = database.CreateParameter("@PARENTID", u.ParentID);
							parameters[5] = database.CreateParameter("@SERIALID", u.SerialID);

							database.ExecuteNonQuery( transEquip, database.CreateSqlCommand( strSQL, parameters ) );
						}
					}

					transEquip.Commit();
				}
				catch
				{
					transEquip.Rollback();
					throw;
				}
				finally
				{
					transEquip.Dispose();
				}
			}

			// Save the segment.
			if ( CurrentBuild.IsAdvisorBuild && myEquipment.HasBoMTitle )
			{
				myEquipment.BoMTitle.SetEquipmentId( myEquipment.SpirEquipID );
				myEquipment.BoMTitle.LoadOriginalSegmentData( database );
				myEquipment.BoMTitle.Save( database );
			}

			return myEquipment;
		}

		/// <summary>
		/// Gets the advised SPIR equipment. This equipment is populated with equipment and spareparts unlike somthing like
		/// GetAllEquipments method.
		/// </summary>
		/// <param name="SparePartID">SparePartID of the advised sparepart.</param>
		/// <param name="SpirID">SpirID of SPIR to retrieve equipment for.</param>
		/// <returns>An equipment list with populated equipment and spare parts.</returns>
		public EquipmentList GetAdviceTreeviewEquipments(int SparePartID, int SpirID)
		{
			EquipmentList equipmentList = new EquipmentList();

			// Added as part of FR_14290, this changes the query to include equipment type and model,
			// previously this was not returned
			string strSelect =  "SELECT SpirEquip.SPIREQUIPID, SpirEquip.EquipType, SpirEquip.EquipModel "
								+ "FROM SpirEquip INNER JOIN SpareSpirEquip ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId "
								+ "WHERE SpareSpirEquip.SparePartID=@SparePartID AND SpirEquip.SpirId = @SPIRID";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@SparePartID", SparePartID);
			parameters[1] =  database.CreateParameter("@SPIRID", SpirID);
			
			DbCommand cmdSelect = database.CreateSqlCommand(strSelect, parameters);

			using (DbDataReader drMyEquipment = database.ExecuteReader(cmdSelect))
			{
				if (drMyEquipment.HasRows)
				{
					while (drMyEquipment.Read())
					{
						equipmentList.Add(FillDataRecordForTreeView(drMyEquipment));
					}
				}

				database.CloseAndDispose(drMyEquipment);
			}

			return equipmentList;
		}

		/// <summary>
		/// Gets information about a given SPIR's equipment use for the excel advice output.
		/// </summary>
		/// <param name="SerialID">The ID of the serial number to retrieve TagNumber, OperatorEquipNumber and SerialNumber for</param>
		/// <returns>A DataSet representing information on equipment serial number information</returns>
		public DataTable GetEquipmentSerial(int SerialID)
		{
			string strSelect = "SELECT TAGNumber, OperatorEquipNumber, SerialNumber FROM SerialSpirEquip WHERE SerialID = @SerialID";

			DbParameter parSerialID = database.CreateParameter("@SerialID", SerialID);

			DbCommand cmdSelect = database.CreateSqlCommand(strSelect, parSerialID);
			return database.ExecuteDataSet(cmdSelect).Tables[0];
		}

		/// <summary>
		/// Updates an Equipment's Serial number TAG information
		/// </summary>
		/// <param name="SerialID">The ID of the serial number to update</param>
		/// <param name="SupplierSerNo">A string containing the supplier's serial number</param>
		/// <param name="strTagNr">A string containing the equipment tag number</param>
		/// <param name="strFuncLoc">A string containing the operator's equipment number</param>
		/// <returns>True if the save was successful</returns>
		public bool UpdateEquipmentSerial(int SerialID, string SupplierSerNo, string strTagNr, string strFuncLoc)
		{
			string strSelect = "UPDATE SERIALSPIREQUIP SET SerialNumber = @SerialNumber, TAGNumber = @TAGNumber, OperatorEquipNumber = @OperatorEquipNumber WHERE SerialID = @SerialID";

			DbParameter[] parameters = new DbParameter[4];

			parameters[0] = database.CreateParameter("@SerialNumber", SupplierSerNo);
			parameters[1] = database.CreateParameter("@TAGNumber", strTagNr);
			parameters[2] = database.CreateParameter("@OperatorEquipNumber", strFuncLoc);
			parameters[3] = database.CreateParameter("@SerialID", SerialID);

			DbCommand cmdSelect = database.CreateSqlCommand(strSelect, parameters);
			database.ExecuteNonQuery(cmdSelect);

			return true;
		}

		/// <summary>
		/// Gets the Serial numbers and TAG information for a given Equipment
		/// </summary>
		/// <param name="SpirequipID">The Equipment to retrieve Serial numbers for.</param>
		/// <returns>A DataSet of SerialNumber, TAG numbers and OperatorEquipNumber associated with the Equipment</returns>
		public DataTable GetEquipmentSerialnumbers(double SpirEquipID)
		{
			string strSelect = "SELECT SerialSpirEquip.SerialNumber,SerialSpirEquip.TAGNumber, SerialSpirEquip.OperatorEquipNumber, SerialSpirEquip_1.TAGNumber AS ParentTAG FROM SerialSpirEquip LEFT JOIN SerialSpirEquip AS SerialSpirEquip_1 ON SerialSpirEquip.ParentID = SerialSpirEquip_1.SerialID WHERE SerialSpirEquip.SpirEquipID = @SPIREQUIPID ORDER BY SerialSpirEquip.TAGNumber ASC, SerialSpirEquip_1.TAGNumber ASC";

			DbParameter parSPIREQUIPID = database.CreateParameter("@SPIREQUIPID", SpirEquipID);

			DbCommand cmdSelect = database.CreateSqlCommand(strSelect, parSPIREQUIPID);
			return database.ExecuteDataSet(cmdSelect).Tables[0];
		}
		
		/// <summary>
		/// Gets the Serial numbers and TAG information for all Equipment
		/// </summary>
		/// <returns>A DataSet of SerialNumber, TAG numbers and OperatorEquipNumber associated with the Equipment</returns>
		public DataTable GetAllEquipmentSerialnumbers()
		{
			string strSelect = "SELECT SerialSpirEquip.SerialNumber,SerialSpirEquip.TAGNumber, SerialSpirEquip.OperatorEquipNumber, SerialSpirEquip.SpirEquipID, SerialSpirEquip_1.TAGNumber AS ParentTAG FROM SerialSpirEquip LEFT JOIN SerialSpirEquip AS SerialSpirEquip_1 ON SerialSpirEquip.ParentID = SerialSpirEquip_1.SerialID ORDER BY SerialSpirEquip.TAGNumber ASC, SerialSpirEquip_1.TAGNumber ASC";
			return database.ExecuteDataSet( database.CreateSqlCommand( strSelect ) ).Tables[0];
		}

		/// <summary>
		/// Gets the number of equipment associated with a given SPIR in the purchase order
		/// </summary>
		/// <param name="PurchaseOrderNr">The purchase order number</param>
		/// <param name="projectCode">The project code</param>
		/// <returns>An int representing the number of equipment associated with the purchase order</returns>
		public int EquipmentCount(string PurchaseOrderNr, string projectCode)
		{
			string strSelect = "SELECT COUNT(*) FROM SPIREQUIP INNER JOIN SPIR ON SPIR.SPIRID=SPIREQUIP.SPIRID WHERE SPIR.PROJECTCODE=@PROJECTCODE AND SPIR.PURCHASEORDER=@PURCHASEORDER";
			int intReturn = 0;

			DbParameter[] parameters = new DbParameter[2];

			parameters[0] = database.CreateParameter("@PROJECTCODE", projectCode);
			parameters[1] = database.CreateParameter("@PURCHASEORDER", PurchaseOrderNr);
			// The cast assumes the provider returns COUNT(*) as an Int32.
			intReturn = (int)database.ExecuteScalar(database.CreateSqlCommand(strSelect, parameters));
			return intReturn;
		}

		/// <summary>
		/// Checks for the count of SpirEquipID in SPIREQUIP table.
		/// </summary>
		/// <param name="SpirID">SpirID of the given Spir.</param>
		/// <param name="SpirEquipID">SpirEquipID used with the given SpirID.</param>
		/// <returns>int > 0 means there is.</returns>
		public int EquipmentCountInSpir(int SpirID, double SpirEquipID)
		{
			string strSelect = "SELECT COUNT(*) FROM SPIREQUIP WHERE SPIRID =@SPIRID AND SpirEquipID=@SpirEquipID";
			int intReturn = 0;

			DbParameter[] parameters = new DbParameter[2];

			parameters[0] = database.CreateParameter("@SPIRID", SpirID);
			parameters[1] = database.CreateParameter("@SpirEquipID", SpirEquipID);

			intReturn = (int)database.ExecuteScalar(database.CreateSqlCommand(strSelect, parameters));

			return intReturn;
		}
		
		/// <summary>
		/// Gets the SpirEquipId and ParentEquip mappings
		/// </summary>
		/// <returns>A DataSet of SpirEquipID, NumberUnits and ParentEquip</returns>
		public DataTable GetParentID()
		{
			string strSelect = "SELECT SPIREQUIPID, NumberUnits, ParentEquip from SpirEquip";
			return database.ExecuteDataSet(database.CreateSqlCommand(strSelect)).Tables[0];
		}

		/// <summary>
		/// Calculates the total numbers of units on an equipment
		/// </summary>
		/// <param name="SpirID">The ID of the SPIR the equipment belongs to</param>
		/// <param name="EquipID">The ID of the subequipment to calculate unit numbers for</param>
		/// <returns>An integer containing the number of units for the subequipment</returns>
		public long GetTotalNumberOfUnits(int SpirID, double EquipID)
		{
			string strSelect = "SELECT SPIREQUIPID, NumberUnits, ParentEquip from SpirEquip WHERE SPIRID=@SPIRID";
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@SPIRID", SpirID);

			DataTable dtReturn = database.ExecuteDataSet(database.CreateSqlCommand(strSelect, parameters)).Tables[0];

			// EquipID is placed into the filter text as a number. Rows are matched within this
			// SPIR only.
			DataRow[] rows = dtReturn.Select("SPIREQUIPID=" + EquipID);
			long numberOfUnits = 1;
			if(rows.Length > 0)
			{
				// Walks from the requested equipment up its ParentEquip chain, multiplying
				// NumberUnits at each level, and stops at the root, whose ParentEquip equals its
				// own SpirEquipID. Example: a sub-equipment with 3 units under a parent with 4
				// units under a root with 2 units gives 3 × 4 × 2 = 24.
				while(Convert.ToDouble(rows[0]["ParentEquip"]) != Convert.ToDouble(rows[0]["SPIREQUIPID"]))
				{
					numberOfUnits *= Convert.ToInt64(rows[0]["NumberUnits"]);
					rows = dtReturn.Select("SPIREQUIPID=" + Convert.ToDouble(rows[0]["ParentEquip"]));
				}
				// The root's own NumberUnits is applied here because the loop exits before
				// multiplying it.
				numberOfUnits *= Convert.ToInt64(rows[0]["NumberUnits"]);
				return numberOfUnits;
			}
			// Zero means the equipment id was not found in this SPIR. One is only the starting
			// multiplier for a found row.
			return 0L;
		}

		/// <summary>
		/// Gets a unique ID for the equipment
		/// </summary>
		/// <returns>A double containing the unique ID. This unique ID is not in the database</returns>
		public double GetUniqueEquipmentID()
		{
			// The id comes from UniqueID and is not yet stored in SpirEquip.
			return uniqueID.GetSpirEquipID();
		}

		/// <summary>
		/// Finds the original equipment that subequipment was copied from, by comparing the Equipment Type and Model
		/// </summary>
		/// <param name="equipment">The Equipment to find 'identical' equipment for</param>
		/// <returns>A list of identical equipments</returns>
		public EquipmentList FindIdenticalEquipments(Equipment equipment)
		{
			EquipmentList equipList = new EquipmentList();

			string strSelect = "SELECT * FROM spirequip WHERE EquipType = @EquipType AND EquipModel = @EquipModel AND SpirID = @SpirID";

			DbParameter[] parameters = new DbParameter[3];
			parameters[0] = database.CreateParameter("@EquipType", equipment.EquipType);
			parameters[1] = database.CreateParameter("@EquipModel", equipment.EquipModel);
			parameters[2] = database.CreateParameter("@SpirID", equipment.SpirID);

			using (DbDataReader dataReader = database.ExecuteReader(database.CreateSqlCommand(strSelect, parameters)))
			{
				if (dataReader.HasRows)
				{
					// populate Equipment
					while (dataReader.Read())
					{
						equipList.Add(FillEquipment(dataReader));
					}
					database.CloseAndDispose(dataReader);
				}
			}

			return equipList;
		}

		/// <summary>
		/// Checks for any identical equipment by their type and model
		/// </summary>
		/// <param name="EquipModel">The equipmentmodel to match</param>
		/// <param name="EquipType">The EquipmentType to match</param>
		/// <param name="SpirID">The SpirID to check</param>
		/// <returns>True if identical no identical equipment was found</returns>
		public bool CheckEquipmentName(string EquipModel, string EquipType, int SpirID, double SpirEquipID)
		{
			bool blnReturn = false;
			int intCount = -1;
			string strSelect = "SELECT count(*) FROM SpirEquip WHERE EquipModel = @EquipModel and EquipType=@EquipType and SpirID=@SpirID and not SpirEquipID=@SpirEquipID";

			DbParameter[] parameters = new DbParameter[4];
			parameters[0] = database.CreateParameter("@EquipModel", EquipModel);
			parameters[1] = database.CreateParameter("@EquipType", EquipType);
			parameters[2] = database.CreateParameter("@SpirID", SpirID);
			parameters[3] = database.CreateParameter("@SpirEquipID", SpirEquipID);

			intCount = (int)database.ExecuteScalar(database.CreateSqlCommand(strSelect, parameters));

			// Returns true when no other equipment in the SPIR has the same model and type. The
			// equipment being checked is excluded by its own id.
			if (intCount < 1)
				blnReturn = true;

			return blnReturn;
		}

		/// <summary>
		/// Finds the Parent equipments for a given Equipment
		/// </summary>
		/// <param name="equipment">The Equipment to retrieve Parents for</param>
		/// <returns>A list containing the Parent equipments of the given SPIR</returns>
		public EquipmentList FindMainEquipments(Equipment equipment)
		{
			EquipmentList eList = new EquipmentList();

			string strSelect = "SELECT * FROM spirequip WHERE SpirID = @SpirID AND SpirEquipID = @EquipID";

			// Climbs the parent chain one level per query until it reaches an equipment that is
			// its own parent. Each parent read replaces the loop variable, so the list is ordered
			// from the nearest parent up to the root.
			while (equipment.ParentEquip != equipment.SpirEquipID)
			{
				bool parentRead = false;
				DbParameter[] parameters = new DbParameter[2];
				parameters[0] = database.CreateParameter("@SpirID", equipment.SpirID);
				parameters[1] = database.CreateParameter("@EquipID", equipment.ParentEquip);

				using (DbDataReader drEquipList = database.ExecuteReader(database.CreateSqlCommand(strSelect, parameters)))
				{
					if (drEquipList.HasRows)
					{
						while (drEquipList.Read())
						{
							equipment = FillEquipment(drEquipList);
							eList.Add(equipment);
							parentRead = true;
						}
					}

					database.CloseAndDispose(drEquipList);
				}

				if (!parentRead)
				{
					break;
				}
			}

			return eList;
		}

		/// <summary>
		/// Deletes the Equipment from the database, including its TAGs
		/// </summary>
		/// <param name="equipment">The Equipment to remove</param>
		public void DeleteEquipment(Equipment equipment)
		{
			string strSQL = string.Empty;

			// The provider name chooses the transaction style, as IsMsAccess does in
			// SaveEquipment.
			if (Settings.Default.provstr == "System.Data.OleDb")
			{
				DbTransaction transaction = database.BeginTransaction();
				try
				{
					// Serial rows are deleted before the equipment row that they reference by
					// SpirEquipID.
					strSQL = "DELETE FROM SerialSpirEquip WHERE SpirEquipID = @SPIREQUIPID";

					database.ExecuteNonQuery(transaction, database.CreateSqlCommand(strSQL, database.CreateParameter("@SPIREQUIPID", equipment.SpirEquipID)));

					strSQL = "DELETE FROM SpirEquip WHERE SPirEquipID = @SPIREQUIPID";

					database.ExecuteNonQuery(transaction, database.CreateSqlCommand(strSQL, database.CreateParameter("@SPIREQUIPID", equipment.SpirEquipID)));

					transaction.Commit();
				}
				catch
				{
					transaction.Rollback();
					throw;
				}
				finally
				{
					database.ReturnTransaction(transaction);

					transaction.Dispose();
				}
			}
			else
			{
				System.Transactions.CommittableTransaction transaction = new System.Transactions.CommittableTransaction();
				try
				{
					database.EnlistTransaction(transaction);
					strSQL = "DELETE FROM SerialSpirEquip WHERE SpirEquipID = @SPIREQUIPID";

					database.ExecuteNonQuery( transaction, database.CreateSqlCommand( strSQL, database.CreateParameter( "@SPIREQUIPID", equipment.SpirEquipID ) ) );

					strSQL = "DELETE FROM SpirEquip WHERE SPirEquipID = @SPIREQUIPID";

					database.ExecuteNonQuery( transaction, database.CreateSqlCommand( strSQL, database.CreateParameter( "@SPIREQUIPID", equipment.SpirEquipID ) ) );

					transaction.Commit();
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
			
			// The BoM title is removed after the transaction commits and outside it.
			if ( equipment.HasBoMTitle )
			{
				equipment.BoMTitle.Delete( database );
			}
		}
		
		/// <summary>
		/// Gets a SpirEquipId for an equipment
		/// </summary>
		/// <param name="model">The EquipmentModel to match</param>
		/// <param name="type">The EquipmentType to match</param>
		/// <param name="parentID">The ParentID to match</param>
		/// <returns>A double containing a SpirEquipId</returns>
		public double GetEquipmentID(string model, string type, string parentID)
		{
			DbParameter[] parameters = new DbParameter[3];
			parameters[0] = database.CreateParameter("@equiptype", type);
			parameters[1] = database.CreateParameter("@equipmodel", model);
			parameters[2] = database.CreateParameter("@parentequip", parentID);

			string strSQL = "SELECT SpirEquipID FROM SPIREQUIP WHERE equiptype=@equiptype AND equipmodel = @equipmodel AND parentequip = @parentequip";

			return Convert.ToDouble(database.ExecuteScalar(database.CreateSqlCommand(strSQL, parameters)));
		}

		/// <summary>
		/// Updates the CompanyID of Equipments
		/// </summary>
		/// <param name="NewCompanyID">The new CompanyID</param>
		/// <param name="OldCompanyID">The old CompanyID</param>
		public void UpdateCompanyID(int NewCompanyID, int OldCompanyID)
		{
			string strSQL = "UPDATE SPIREQUIP SET EquipManuf = @NEWCOMPANYID Where EquipManuf = @OLDCOMPANYID";

			DbParameter[] parameters = new DbParameter[2];

			parameters[0] = database.CreateParameter("@NEWCOMPANYID", NewCompanyID);
			parameters[1] = database.CreateParameter("@OLDCOMPANYID", OldCompanyID);

			database.ExecuteNonQuery(database.CreateSqlCommand(strSQL, parameters));
		}

		/// <summary>
		/// Gets the BulkIndicator for an Equipment
		/// </summary>
		/// <param name="SpirEquipID">The SpirEquipID of the Equipment</param>
		/// <returns>True if the Equipment Bulk </returns>
		public bool GetBulkIndicator(double SpirEquipID)
		{
			DbParameter[] parameters = new DbParameter[1];
			parameters[0] = database.CreateParameter("@SpirEquipID", SpirEquipID);

			string strSQL = "SELECT BulkIndicator FROM SPIREQUIP WHERE SpirEquipID=@SpirEquipID";

			return Convert.ToBoolean( database.ExecuteScalar( database.CreateSqlCommand( strSQL, parameters ) ) );
		}

		/// <summary>
		/// Checks if there exist any Equipments with the given SpirEquipID
		/// </summary>
		/// <param name="Spirid">The SpirID of the equipment</param>
		/// <param name="spirequipid">The SpirEquipID of the equipment</param>
		/// <returns>True if there are any equipments with the given SpirEquipID</returns>
		public bool EquipCount(int Spirid, double spirequipid)
		{
			bool blnReturn = false;
			int intCount = -1;
			string strSelect = "SELECT count(*) FROM SPIREQUIP WHERE SpirEquipID=@SpirEquipID and SpirID = @SpirID";

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@SpirEquipID", spirequipid);
			parameters[1] = database.CreateParameter("@SpirID", Spirid);

			intCount = (int)database.ExecuteScalar(database.CreateSqlCommand(strSelect, parameters));

			if (intCount > 0)
				blnReturn = true;

			return blnReturn;
		}

		/// <summary>
		/// Finds a SpirEquipID for an Equipment
		/// </summary>
		/// <param name="Spirid">The SpirID the Equipment belongs to</param>
		/// <param name="EquipModel">The Equipment model</param>
		/// <param name="EquipType">The Equipment type</param>
		/// <returns>A double containing the SpirEquipID of the Equipment</returns>
		public double FindEquipID(int Spirid, string EquipModel, string EquipType)
		{
			double dblReturn = 0;

			string strSelect = "Select SPIREQUIPID FROM SpirEquip WHERE SpirId=@SpirId AND EquipModel=@EquipModel AND EquipType=@EquipType";

			DbParameter[] parameters = new DbParameter[3];
			parameters[0] = database.CreateParameter("@SpirId", Spirid);
			parameters[1] = database.CreateParameter("@EquipModel", EquipModel);
			parameters[2] = database.CreateParameter("@EquipType", EquipType);

			using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(strSelect, parameters)))
			{
				// Only the first match is used. Zero means none was found.
				if (drReader.Read())
					dblReturn = Convert.ToDouble(drReader[0]);

				database.CloseAndDispose(drReader);
			}


			return dblReturn;
		}
	}
}
