/*
 * Carries an object type and an object text to filter on, set once in the constructor and
 * read-only outside the class.
 */
namespace Espir_Properties.Objects
{
    public class ObjectTypesFilterArguments
    {
        public ObjectTypesFilterArguments(string objectTypeToFilter, string objectTextToFilter)
        {
            this.ObjectTypeToFilter = objectTypeToFilter;
            this.ObjectTextToFilter = objectTextToFilter;
        }

        public string ObjectTypeToFilter { get; private set; }

        public string ObjectTextToFilter { get; private set; }
    }
}
