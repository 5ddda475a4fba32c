using System.IO;
using System.Xml.Serialization;

namespace ObmeRex
{
    /// <summary>
    /// Writes objects to XML files and reads them back.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Writes an object to an XML file, replacing the file.
        /// </summary>
        public static void SerializeObject<T>(T obj, string path)
        {
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
            }
        }

        /// <summary>
        /// Reads an object from an XML file written by SerializeObject.
        /// </summary>
        public static T DeserializeObject<T>(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
