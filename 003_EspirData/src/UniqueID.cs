/*
 * Hands out new sequential identifiers from the counter columns of Rec_Config_ID through the
 * shared ESPIR_Environment.Database. Each method follows the same steps inside one transaction:
 * read the counter, add one, write it back with an UPDATE that has no WHERE, and commit, so the
 * read and the write are committed together. Any exception rolls back and is rethrown, and in
 * every case the transaction is handed back with ReturnTransaction and then disposed. The methods
 * differ only in the column they use and in the type they return.
 */
using System;
using Espir_Properties;

namespace Espir_Data
{
    public class UniqueID
    {
        /// <summary>
        /// Returns the new PROJECTCODE as text, e.g. a stored 41 gives "42".
        /// </summary>
        public string GetProjectNumber()
        {
            double value = 0;
            var myTransaction = ESPIR_Environment.Database.CreateTransaction();
            try
            {
                string sql = "SELECT PROJECTCODE FROM Rec_Config_ID";
                // A value that double.TryParse rejects throws here; the catch below rolls back and
                // rethrows it, so the counter keeps its old value.
                if (!double.TryParse(ESPIR_Environment.Database.ExecuteScalar(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql)).ToString(), out value))
                    throw new Exception("Getting Unique ProjectCode ID failed");
                // Adding 1.001 and converting to Int64 rounds to the nearest whole number: 41
                // becomes 42.001 and then 42, while a stored 41.6 becomes 42.601 and then 43.
                value = Convert.ToDouble(Convert.ToInt64(value + 1.001));

                sql = "UPDATE Rec_Config_ID SET PROJECTCODE=@PROJECTCODE";
                var param1 = ESPIR_Environment.Database.CreateParameter("@PROJECTCODE", value);

                ESPIR_Environment.Database.ExecuteNonQuery(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql, param1));
                // Commit runs only after both the read and the UPDATE succeed.
                myTransaction.Commit();
            }
            catch
            {
                myTransaction.Rollback();
                throw;
            }
            finally
            {
                // Runs on success and failure alike: the transaction goes back to the Database
                // before it is disposed.
                ESPIR_Environment.Database.ReturnTransaction(myTransaction);
                myTransaction.Dispose();
            }

            //Return String Value
            return value.ToString();
            
        }

        /// <summary>
        /// Same steps on the SPIRID column, returned as a long.
        /// </summary>
        public long GetSpirID()
        {
            double value = 0;
            var myTransaction = ESPIR_Environment.Database.CreateTransaction();
            try
            {
                string sql = "SELECT SPIRID FROM Rec_Config_ID";
                if (!double.TryParse(ESPIR_Environment.Database.ExecuteScalar(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql)).ToString(), out value))
                    throw new Exception("Getting Unique SPIRID ID failed");
                value = Convert.ToDouble(Convert.ToInt64(value + 1.001));

                sql = "UPDATE Rec_Config_ID SET SPIRID=@SPIRID";
                var param1 = ESPIR_Environment.Database.CreateParameter("@SPIRID", value);

                ESPIR_Environment.Database.ExecuteNonQuery(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql, param1));
                myTransaction.Commit();
            }
            catch
            {
                myTransaction.Rollback();
                throw;
            }
            finally
            {
                ESPIR_Environment.Database.ReturnTransaction(myTransaction);
                myTransaction.Dispose();
            }
            // The counter already holds a whole number here, so the conversion keeps it, e.g. 42.0
            // gives 42.
            return Convert.ToInt64(value);
        }

        /// <summary>
        /// Same steps on SPIREQUIPID; the value stays a double, the type EquipUnitData uses for
        /// SpirEquipID.
        /// </summary>
        public double GetSpirEquipID()
        {
            double value = 0;
            var myTransaction = ESPIR_Environment.Database.CreateTransaction();
            try
            {
                string sql = "SELECT SPIREQUIPID FROM Rec_Config_ID";
                if (!double.TryParse(ESPIR_Environment.Database.ExecuteScalar(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql)).ToString(), out value))
                    throw new Exception("Getting Unique SPIREQUIPID ID failed");
                value = Convert.ToDouble(Convert.ToInt64(value + 1.001));

                sql = "UPDATE Rec_Config_ID SET SPIREQUIPID=@SPIREQUIPID";
                var param1 = ESPIR_Environment.Database.CreateParameter("@SPIREQUIPID", value);

                ESPIR_Environment.Database.ExecuteNonQuery(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql, param1));
                myTransaction.Commit();
            }
            catch
            {
                myTransaction.Rollback();
                throw;
            }
            finally
            {
                ESPIR_Environment.Database.ReturnTransaction(myTransaction);
                myTransaction.Dispose();
            }
            return value;
        }

        /// <summary>
        /// Same steps on the SparePartID column, returned as a long.
        /// </summary>
        public long GetSparePartID()
        {
            double value = 0;
            var myTransaction = ESPIR_Environment.Database.CreateTransaction();
            try
            {
                string sql = "SELECT SparePartID FROM Rec_Config_ID";
                if (!double.TryParse(ESPIR_Environment.Database.ExecuteScalar(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql)).ToString(), out value))
                    throw new Exception("Getting Unique SPAREPARTID failed");
                value = Convert.ToDouble(Convert.ToInt64(value + 1.001));

                sql = "UPDATE Rec_Config_ID SET SparePartID=@SparePartID";
                var param1 = ESPIR_Environment.Database.CreateParameter("@SparePartID", value);

                ESPIR_Environment.Database.ExecuteNonQuery(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql, param1));
                myTransaction.Commit();
            }
            catch
            {
                myTransaction.Rollback();
                throw;
            }
            finally
            {
                ESPIR_Environment.Database.ReturnTransaction(myTransaction);
                myTransaction.Dispose();
            }
            return Convert.ToInt64(value);
        }

        /// <summary>
        /// Same steps on the SUPPLID column, returned as a double.
        /// </summary>
        public double GetSupplierID(Espir_Properties.SpareSupplier mySpareSupplier)
        {
            double value = 0;
            var myTransaction = ESPIR_Environment.Database.CreateTransaction();
            try
            {
                string sql = "SELECT SUPPLID FROM Rec_Config_ID";
                if (!double.TryParse(ESPIR_Environment.Database.ExecuteScalar(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql)).ToString(), out value))
                    throw new Exception("Getting Unique SUPPLID ID failed");
                value = Convert.ToDouble(Convert.ToInt64(value + 1.001));

                sql = "UPDATE Rec_Config_ID SET SUPPLID=@SUPPLID";
                var param1 = ESPIR_Environment.Database.CreateParameter("@SUPPLID", value);

                ESPIR_Environment.Database.ExecuteNonQuery(myTransaction, ESPIR_Environment.Database.CreateSqlCommand(sql, param1));
                myTransaction.Commit();
            }
            catch
            {
                myTransaction.Rollback();
                throw;
            }
            finally
            {
                ESPIR_Environment.Database.ReturnTransaction(myTransaction);
                myTransaction.Dispose();
            }
            return value;
        }
    }
}
