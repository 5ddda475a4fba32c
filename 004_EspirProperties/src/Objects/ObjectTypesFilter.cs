namespace Espir_Properties.Objects
{
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Finds the object types whose type and text contain the searched values.
    /// </summary>
    public class ObjectTypesFilter
    {
        private readonly IEnumerable<ObjectType> objectTypes;

        public ObjectTypesFilter(IEnumerable<ObjectType> objectTypes)
        {
            this.objectTypes = objectTypes;
        }

        /// <summary>
        /// The object types, in their order, whose type contains ObjectTypeToFilter and whose text
        /// contains ObjectTextToFilter, ignoring case. The values are used in a DataView filter,
        /// so their single quotes come doubled.
        /// </summary>
        public List<ObjectType> Filter(ObjectTypesFilterArguments arguments)
        {
            var table = new DataTable();
            table.Columns.Add("ObjType", typeof(string));
            table.Columns.Add("ObjText", typeof(string));
            table.Columns.Add("ObjectType", typeof(ObjectType));
            foreach (var objectType in this.objectTypes)
            {
                table.Rows.Add(objectType.Type, objectType.Text, objectType);
            }

            var filter = string.Format("ObjType LIKE '*{0}*' AND ObjText LIKE '*{1}*'", arguments.ObjectTypeToFilter, arguments.ObjectTextToFilter);
            var result = new List<ObjectType>();
            foreach (DataRow row in table.Select(filter))
            {
                result.Add((ObjectType)row["ObjectType"]);
            }

            return result;
        }
    }
}
