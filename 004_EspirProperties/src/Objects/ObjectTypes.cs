namespace Espir_Properties.Objects
{
    using System.Collections.Generic;

    /// <summary>
    /// The object types of the ObjectType table.
    /// </summary>
    public class ObjectTypes : List<ObjectType>
    {
        /// <summary>
        /// Adds every stored object type, ordered by type, as saved (neither new nor dirty).
        /// </summary>
        /// <param name="database">The database.</param>
        public void Load(IDatabase database)
        {
            var sqlCommand = database.CreateSqlCommand("SELECT ObjectTypeIndex, ObjType, ObjText FROM ObjectType ORDER BY ObjType");
            using (var reader = database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    var objectType = new ObjectType
                        {
                            Index = reader.GetInt32(0),
                            Type = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
                            Text = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                            IsNew = false
                        };
                    objectType.IsDirty = false;
                    this.Add(objectType);
                }

                database.CloseAndDispose(reader);
            }
        }
    }
}
