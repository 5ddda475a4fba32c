using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Espir_Properties
{
    /// <summary>
    /// The spare part type indicators of one region, in order of their index.
    /// </summary>
    [Serializable]
    public class TypeIndicators : List<TypeIndicator>
    {
        /// <summary>
        /// Replaces the contents by the type indicators of the region.
        /// </summary>
        public void Load(IDatabase database, int regionCode)
        {
            Clear();
            DbCommand command = database.CreateSqlCommand(
                "SELECT TypeIndicatorID, [Index], [Description], RegionCode FROM TypeIndicator WHERE RegionCode = @RegionCode ORDER BY [Index] ASC",
                database.CreateParameter("@RegionCode", regionCode));
            using (DbDataReader reader = database.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    Add(new TypeIndicator
                    {
                        TypeIndicatorId = reader.GetInt32(0),
                        Index = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
                        Description = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                        RegionCode = regionCode
                    });
                }
                database.CloseAndDispose(reader);
            }
        }
    }

    /// <summary>
    /// One row of the TypeIndicator table; an id of 0 means the row does not exist yet.
    /// </summary>
    [Serializable]
    public class TypeIndicator
    {
        /// <summary>
        /// The row id.
        /// </summary>
        public int TypeIndicatorId { get; set; }

        /// <summary>
        /// The indicator as shown on the spare part.
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// What the indicator means.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The region the indicator belongs to.
        /// </summary>
        public int RegionCode { get; set; }

        /// <summary>
        /// Inserts a new row, or updates the index and description of an existing one.
        /// </summary>
        public void Save(IDatabase database)
        {
            if (TypeIndicatorId == 0)
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(
                    "INSERT INTO TypeIndicator ([Index], [Description], [RegionCode]) VALUES (@Index, @Description, @RegionCode)",
                    database.CreateParameter("@Index", Index),
                    database.CreateParameter("@Description", Description),
                    database.CreateParameter("@RegionCode", RegionCode)));
            }
            else
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(
                    "UPDATE TypeIndicator SET [Index] = @Index, [Description] = @Description WHERE TypeIndicatorID = @TypeIndicatorID",
                    database.CreateParameter("@Index", Index),
                    database.CreateParameter("@Description", Description),
                    database.CreateParameter("@TypeIndicatorID", TypeIndicatorId)));
            }
        }
    }
}
