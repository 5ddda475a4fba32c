using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Espir_Properties
{
    /// <summary>
    /// Report column with, per SPIR, the name of the user who currently holds it, or an empty
    /// string when the holder has no user row (as the archive has none).
    /// </summary>
    public class UserNameOfCurrentSpirHolderColumn : IEspirColumn
    {
        private readonly List<int> spirIds;
        private readonly IDatabase database;

        public UserNameOfCurrentSpirHolderColumn(List<int> spirIds, IDatabase database)
        {
            if (spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }

            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            Data = new List<string>();
            this.spirIds = spirIds;
            this.database = database;
        }

        public string ColumnHeaderName
        {
            get { return "User who currently holds the SPIR"; }
        }

        public List<string> Data { get; private set; }

        public void Load()
        {
            // One entry per id, in the order of spirIds.
            Data = new List<string>();
            foreach (int spirId in spirIds)
            {
                List<DbParameter> parameters = new List<DbParameter> { database.CreateParameter("@SpirId", spirId) };
                DbCommand command = database.CreateSqlCommand(
                    "SELECT UserRoles.UserName FROM Spir INNER JOIN UserRoles ON Spir.UserCode = UserRoles.UserCode WHERE Spir.SPIRID = @SpirId",
                    parameters);
                using (DbDataReader reader = database.ExecuteReader(command))
                {
                    string userName = string.Empty;
                    if (reader.HasRows && reader.Read() && !reader.IsDBNull(0))
                    {
                        userName = reader.GetString(0);
                    }
                    Data.Add(userName);
                    database.CloseAndDispose(reader);
                }
            }
        }
    }
}
