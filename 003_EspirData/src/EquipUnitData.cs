/*
 * Reads, writes and reconciles the serial units (SerialSpirEquip rows) that belong to one piece of
 * equipment. A single static Database handle, fetched in the static constructor, is shared by all
 * instances. GetFullEquipUnit loads and groups units, and SaveEquipmentUnits inserts or updates a
 * list and then reloads it through GetFullEquipUnit. ChecknrEquipmentUnits deletes surplus units
 * through RemoveUnit and appends blank ones until the count matches a target, then saves through
 * SaveEquipmentUnits when anything changed.
 */
using Espir_Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace Espir_Data
{
	public class EquipUnitData
	{
		/// <summary>
		/// Shared by every instance and filled by Database.GetInstance through a ref argument; only
		/// GetFullEquipUnit checks it for null again before use.
		/// </summary>
		private static Database database;

		static EquipUnitData()
		{
			Database.GetInstance(ref EquipUnitData.database);
		}

		/// <summary>
		/// Loads all units of one SpirEquipID, taking each unit's parent TAG from a self-join on
		/// ParentID, which is null when a unit has no parent. blnAsc sets the direction of the TAG
		/// and parent TAG sort; serial numbers always sort descending. No rows gives an empty list.
		/// </summary>
		public EquipmentUnitsList GetFullEquipUnit(double SpirEquipID, bool blnAsc)
		{
			if (EquipUnitData.database == null)
			{
				Database.GetInstance(ref EquipUnitData.database);
			}
			EquipmentUnitsList equipmentUnitsLists = new EquipmentUnitsList();
			string str = "SELECT SerialSpirEquip.SerialNumber, SerialSpirEquip.OperatorEquipNumber, SerialSpirEquip.TAGNumber,SerialSpirEquip.SerialID, SerialSpirEquip.SpirEquipID, SerialSpirEquip.ParentID, SerialSpirEquip_1.TAGNumber AS ParentTAG FROM SerialSpirEquip LEFT JOIN SerialSpirEquip AS SerialSpirEquip_1 ON SerialSpirEquip.ParentID = SerialSpirEquip_1.SerialID WHERE SerialSpirEquip.SpirEquipID = @SPIREQUIPID ";
			if (!blnAsc)
			{
				str = string.Concat(str, "ORDER BY SerialSpirEquip.TAGNumber DESC, SerialSpirEquip_1.TAGNumber DESC, SerialSpirEquip.SerialNumber DESC");
			}
			else
			{
				str = string.Concat(str, "ORDER BY SerialSpirEquip.TAGNumber ASC, SerialSpirEquip_1.TAGNumber ASC, SerialSpirEquip.SerialNumber DESC");
			}
			DbParameter dbParameter = EquipUnitData.database.CreateParameter("@SPIREQUIPID", SpirEquipID);
			using (DbDataReader dbDataReader = EquipUnitData.database.ExecuteReader(EquipUnitData.database.CreateSqlCommand(str, new DbParameter[] { dbParameter })))
			{
				if (dbDataReader.HasRows)
				{
					EquipmentUnitsList equipmentUnitsLists1 = new EquipmentUnitsList();
					EquipmentUnitsList equipmentUnitsLists2 = new EquipmentUnitsList();
					while (dbDataReader.Read())
					{
						EquipUnit equipUnit = this.FillDataRecord(dbDataReader);
						// Rows fall into three groups that keep the SQL order inside each: TAG of
						// two or more characters first, then all other units, then units with
						// neither TAG nor parent TAG. Example: TAGs 'P-101', 'A', and an empty TAG
						// with no parent come out in that order.
						if (string.IsNullOrEmpty(equipUnit.TAGNumber) && string.IsNullOrEmpty(equipUnit.ParentTAGNumber))
						{
							equipmentUnitsLists2.Add(equipUnit);
						}
						else if (equipUnit.TAGNumber != null && equipUnit.TAGNumber.Length >= 2)
						{
							equipmentUnitsLists.Add(equipUnit);
						}
						else
						{
							equipmentUnitsLists1.Add(equipUnit);
						}
					}
					// Appending the middle group and then the blank group after the long-TAG units
					// gives the final order.
					foreach (EquipUnit equipmentUnitsList in equipmentUnitsLists1)
					{
						equipmentUnitsLists.Add(equipmentUnitsList);
					}
					foreach (EquipUnit equipmentUnitsList1 in equipmentUnitsLists2)
					{
						equipmentUnitsLists.Add(equipmentUnitsList1);
					}
				}
				EquipUnitData.database.CloseAndDispose(dbDataReader);
			}
			return equipmentUnitsLists;
		}

		/// <summary>
		/// Counts every stored unit of the equipment, without the grouping done by
		/// GetFullEquipUnit.
		/// </summary>
		public int GetFullEquipUnitCount(double SpirEquipID)
		{
			string str = "SELECT COUNT(*) FROM SerialSpirEquip WHERE SpirEquipID = @SPIREQUIPID";
			DbParameter dbParameter = EquipUnitData.database.CreateParameter("@SPIREQUIPID", SpirEquipID);
			return Convert.ToInt32(EquipUnitData.database.ExecuteScalar(EquipUnitData.database.CreateSqlCommand(str, new DbParameter[] { dbParameter })));
		}

		/// <summary>
		/// Counts the joined Spir, SpirEquip and SerialSpirEquip rows with this SerialID; in an
		/// advisor build the Spir row must also have this UserCode, otherwise usercode is ignored.
		/// </summary>
		public int GetUnitCountForUserCode(long usercode, long serialid)
		{
			DbParameter[] dbParameterArray;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("SELECT COUNT(*) FROM (Spir INNER JOIN SpirEquip ON Spir.SPIRID = SpirEquip.SpirId) INNER JOIN SerialSpirEquip ON SpirEquip.SPIREQUIPID = SerialSpirEquip.SpirEquipID WHERE ");
			if (CurrentBuild.IsAdvisorBuild)
			{
				stringBuilder.Append("Spir.UserCode=@UserCode AND ");
			}
			stringBuilder.Append("SerialSpirEquip.SerialID=@SerialID");
			// The parameters are built under the same build check as the SQL text, so each
			// placeholder in the query gets exactly one parameter.
			if (CurrentBuild.IsAdvisorBuild)
			{
				dbParameterArray = new DbParameter[2];
				dbParameterArray[0] = EquipUnitData.database.CreateParameter("@UserCode", usercode);
				dbParameterArray[1] = EquipUnitData.database.CreateParameter("@SerialID", serialid);
			}
			else
			{
				dbParameterArray = new DbParameter[1];
				dbParameterArray[0] = EquipUnitData.database.CreateParameter("@SerialID", serialid);
			}
			string str = stringBuilder.ToString();
			return Convert.ToInt32(EquipUnitData.database.ExecuteScalar(EquipUnitData.database.CreateSqlCommand(str, dbParameterArray)));
		}

		/// <summary>
		/// Ordinals 0 to 6 follow the column order of the SELECT in GetFullEquipUnit, so the query
		/// and this method must change together. A NULL column leaves the property at its default,
		/// so a unit without a parent keeps ParentID null.
		/// </summary>
		private EquipUnit FillDataRecord(IDataRecord myDataRecord)
		{
			EquipUnit equipUnit = new EquipUnit();
			if (!myDataRecord.IsDBNull(0))
			{
				equipUnit.SerialNumber = myDataRecord.GetString(0);
			}
			if (!myDataRecord.IsDBNull(1))
			{
				equipUnit.OperatorEquipNumber = myDataRecord.GetString(1);
			}
			if (!myDataRecord.IsDBNull(2))
			{
				equipUnit.TAGNumber = myDataRecord.GetString(2);
			}
			if (!myDataRecord.IsDBNull(3))
			{
				equipUnit.SerialID = myDataRecord.GetInt32(3);
			}
			if (!myDataRecord.IsDBNull(4))
			{
				equipUnit.SpirEquipID = myDataRecord.GetDouble(4);
			}
			if (!myDataRecord.IsDBNull(5))
			{
				equipUnit.ParentID = new int?(myDataRecord.GetInt32(5));
			}
			if (!myDataRecord.IsDBNull(6))
			{
				equipUnit.ParentTAGNumber = myDataRecord.GetString(6);
			}
			equipUnit.IsFull = true;
			return equipUnit;
		}

		/// <summary>
		/// Writes each unit, INSERT when IsNew and otherwise UPDATE by SerialID, then returns a
		/// fresh list read back through GetFullEquipUnit in ascending order instead of the list
		/// passed in.
		/// </summary>
		public EquipmentUnitsList SaveEquipmentUnits(EquipmentUnitsList equipmentUnitsList)
		{
			string str;
			double num = 0;
			try
			{
				foreach (EquipUnit equipmentUnitsList1 in equipmentUnitsList)
				{
					// Only the SpirEquipID of the last unit is kept for the reload, so units of
					// other equipment in the same list are written but not returned. An empty list
					// reloads SpirEquipID 0.
					num = equipmentUnitsList1.SpirEquipID;
					if (equipmentUnitsList1.IsNew)
					{
						str = "INSERT INTO SERIALSPIREQUIP (SERIALNUMBER,TAGNUMBER,OPERATOREQUIPNUMBER, SPIREQUIPID,PARENTID) VALUES(@SERIALNUMBER,@TAGNUMBER,@OPERATOREQUIPNUMBER, @SPIREQUIPID,@PARENTID)";
					}
					else
					{
						str = "UPDATE SERIALSPIREQUIP SET SERIALNUMBER=@SERIALNUMBER,TAGNUMBER=@TAGNUMBER,OPERATOREQUIPNUMBER=@OPERATOREQUIPNUMBER,SPIREQUIPID=@SPIREQUIPID, PARENTID=@PARENTID WHERE SERIALID=@SERIALID";
					}
					// @SERIALID is passed for inserts as well; the INSERT text has no placeholder
					// for it.
					DbParameter[] dbParameterArray = new DbParameter[] { EquipUnitData.database.CreateParameter("@SERIALNUMBER", equipmentUnitsList1.SerialNumber), EquipUnitData.database.CreateParameter("@TAGNUMBER", equipmentUnitsList1.TAGNumber), EquipUnitData.database.CreateParameter("@OPERATOREQUIPNUMBER", equipmentUnitsList1.OperatorEquipNumber), EquipUnitData.database.CreateParameter("@SPIREQUIPID", equipmentUnitsList1.SpirEquipID), EquipUnitData.database.CreateParameter("@PARENTID", equipmentUnitsList1.ParentID), EquipUnitData.database.CreateParameter("@SERIALID", equipmentUnitsList1.SerialID) };
					EquipUnitData.database.ExecuteNonQuery(EquipUnitData.database.CreateSqlCommand(str, dbParameterArray));
				}
				equipmentUnitsList = this.GetFullEquipUnit(num, true);
			}
			catch
			{
				throw;
			}
			return equipmentUnitsList;
		}

		/// <summary>
		/// Deletes a unit only when both its SerialID and its SpirEquipID match.
		/// </summary>
		public void RemoveUnit(long SerialID, double SpirEquipID)
		{
			try
			{
				string str = "DELETE FROM SERIALSPIREQUIP WHERE SerialID=@SerialID AND SpirEquipID=@SpirEquipID";
				DbParameter[] dbParameterArray = new DbParameter[] { EquipUnitData.database.CreateParameter("@SerialID", SerialID), EquipUnitData.database.CreateParameter("@SpirEquipID", SpirEquipID) };
				EquipUnitData.database.ExecuteNonQuery(EquipUnitData.database.CreateSqlCommand(str, dbParameterArray));
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Returns one more than the highest stored SerialID, e.g. 40512 gives 40513, or 32000 when
		/// the table has no rows; only the first row of the descending read is used.
		/// </summary>
		public long GetNewSerialID()
		{
			long num = (long)32000;
			string str = "SELECT SerialID FROM SERIALSPIREQUIP ORDER BY SerialID DESC";
			using (DbDataReader dbDataReader = EquipUnitData.database.ExecuteReader(EquipUnitData.database.CreateSqlCommand(str)))
			{
				if (dbDataReader.Read())
				{
					num = Convert.ToInt64(dbDataReader[0]) + (long)1;
				}
				EquipUnitData.database.CloseAndDispose(dbDataReader);
			}
			return num;
		}

		/// <summary>
		/// Brings the stored units of EQ to NumberOfUnits: surplus rows are deleted from the
		/// database with RemoveUnit, and blank new units are appended to EQ.EquipmentUnits. The
		/// DataTable is a working copy whose row count follows the target; its rows are never
		/// written back. Equipment whose ParentEquip differs from its own SpirEquipID is handled as
		/// a child, with its units spread over the units in ParentUnitList. flag records whether
		/// anything changed.
		/// </summary>
		public EquipmentUnitsList ChecknrEquipmentUnits(Equipment EQ, EquipmentUnitsList ParentUnitList, long NumberOfUnits)
		{
			EquipUnit equipUnit;
			long item;
			string data;
			bool flag = false;
			// Child equipment reads every column ordered by ParentID; top-level equipment reads
			// its units with the highest SerialID first.
			if (EQ.ParentEquip != EQ.SpirEquipID)
			{
				data = "Select * FROM SerialSpirEquip WHERE SpirEquipID = @SpirEquipID Order by ParentID ASC, SerialID DESC";
			}
			else
			{
				data = "Select SerialID, SerialNumber, TAGNumber, SpirEquipID, OperatorEquipNumber, ParentID, SerialID_Temp FROM SerialSpirEquip WHERE SpirEquipID = @SpirEquipID Order by SerialID DESC";
			}
			DbParameter[] dbParameterArray = new DbParameter[] { EquipUnitData.database.CreateParameter("@SpirEquipID", EQ.SpirEquipID) };
			DataSet dataSet = new DataSet();
			dataSet = EquipUnitData.database.ExecuteDataSet(EquipUnitData.database.CreateSqlCommand(data, dbParameterArray));
			Dictionary<int, int> nums = new Dictionary<int, int>();
			ArrayList arrayLists = new ArrayList();
			if (EQ.ParentEquip != EQ.SpirEquipID)
			{
				// The dictionary serves as a set of parent SerialIDs; a parent that appears twice
				// is added once.
				foreach (EquipUnit equipmentUnitsList in ParentUnitList)
				{
					if (nums.ContainsKey(equipmentUnitsList.SerialID))
					{
						continue;
					}
					nums.Add(equipmentUnitsList.SerialID, equipmentUnitsList.SerialID);
				}
				int count = dataSet.Tables[0].Rows.Count;
				for (int i = 0; i < count; i++)
				{
					// A row is kept only if it has a ParentID (DBNull turns into an empty string)
					// that is one of the parent units; every other row is deleted from the
					// database.
					if (dataSet.Tables[0].Rows[i]["ParentID"].ToString() != string.Empty && nums.ContainsKey(Convert.ToInt32(dataSet.Tables[0].Rows[i]["ParentID"])))
					{
						continue;
					}
					this.RemoveUnit(Convert.ToInt64(dataSet.Tables[0].Rows[i]["SerialID"]), EQ.SpirEquipID);
					arrayLists.Add(dataSet.Tables[0].Rows[i]);
					flag = true;
				}
				// Rows leave the table only after the index loop, so removal never shifts the
				// indexes that loop still had to visit.
				for (int j = 0; j < arrayLists.Count; j++)
				{
					dataSet.Tables[0].Rows.Remove((DataRow)arrayLists[j]);
				}
			}
			// Trims from the front of the table: for top-level equipment the highest SerialIDs go
			// first, e.g. five stored units and a target of three delete the two newest.
			while ((long)dataSet.Tables[0].Rows.Count > NumberOfUnits)
			{
				this.RemoveUnit(Convert.ToInt64(dataSet.Tables[0].Rows[0]["SerialID"]), EQ.SpirEquipID);
				dataSet.Tables[0].Rows.RemoveAt(0);
				flag = true;
			}
			if (EQ.ParentEquip == EQ.SpirEquipID)
			{
				while ((long)dataSet.Tables[0].Rows.Count < NumberOfUnits)
				{
					equipUnit = new EquipUnit()
					{
						IsNew = true,
						SpirEquipID = EQ.SpirEquipID,
						SerialNumber = string.Empty,
						TAGNumber = string.Empty,
						OperatorEquipNumber = string.Empty
					};
					EQ.EquipmentUnits.Add(equipUnit);
					flag = true;
					// The empty DataRow stands in for the new unit so the loop condition sees the
					// count grow.
					DataRow dataRow = dataSet.Tables[0].NewRow();
					dataSet.Tables[0].Rows.Add(dataRow);
				}
			}
			if (EQ.ParentEquip != EQ.SpirEquipID)
			{
				// Integer division: with 7 units and 2 parents each parent keeps 3, and one unit
				// is dropped. An empty ParentUnitList gives no units per parent.
				long numberOfUnits = ParentUnitList.Count == 0 ? 0 : NumberOfUnits / (long)ParentUnitList.Count;
				foreach (EquipUnit equipmentUnitsList1 in ParentUnitList)
				{
					// Surplus units under this parent are deleted one at a time, filtering the
					// table again after each removal.
					while ((long)dataSet.Tables[0].Select(string.Concat("Parentid = ", equipmentUnitsList1.SerialID)).Length > numberOfUnits)
					{
						item = Convert.ToInt64((dataSet.Tables[0].Select(string.Concat("Parentid = ", equipmentUnitsList1.SerialID))[0])["SerialID"]);
						this.RemoveUnit(item, EQ.SpirEquipID);
						dataSet.Tables[0].Rows.Remove(dataSet.Tables[0].Select(string.Concat("Parentid = ", equipmentUnitsList1.SerialID))[0]);
						flag = true;
					}
					while ((long)dataSet.Tables[0].Select(string.Concat("Parentid = ", equipmentUnitsList1.SerialID)).Length < numberOfUnits)
					{
						equipUnit = new EquipUnit()
						{
							IsNew = true,
							SpirEquipID = EQ.SpirEquipID,
							SerialNumber = string.Empty,
							TAGNumber = string.Empty,
							OperatorEquipNumber = string.Empty,
							ParentID = new int?(equipmentUnitsList1.SerialID)
						};
						EQ.EquipmentUnits.Add(equipUnit);
						flag = true;
						// The placeholder row carries ParentID so the filter in the loop condition
						// counts it.
						DataRow dataRow1 = dataSet.Tables[0].NewRow();
						dataRow1["ParentID"] = equipmentUnitsList1.SerialID;
						dataSet.Tables[0].Rows.Add(dataRow1);
					}
				}
			}
			// With no change EQ.EquipmentUnits is returned as it is; otherwise the list is saved
			// and replaced by the rows reloaded from the database.
			if (!flag)
			{
				return EQ.EquipmentUnits;
			}
			return this.SaveEquipmentUnits(EQ.EquipmentUnits);
		}
	}
}
