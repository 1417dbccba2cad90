using System.IO;
using System.Xml.Serialization;

namespace UniLib.Common
{
    /// <summary>
    /// Reads and writes settings files as XML.
    /// </summary>
    public static class mConfig
    {
        /// <summary>
        /// Reads a T from the file; a file that cannot be read or parsed throws.
        /// </summary>
        /// <param name="createIfMissing">Writes a new T with its defaults where the file is missing.</param>
        public static T XmlRead<T>(string fileName, bool createIfMissing) where T : new()
        {
            if (createIfMissing && !File.Exists(fileName))
            {
                XmlWrite(fileName, new T(), null);
            }
            using (var reader = new StreamReader(fileName))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader)!;
            }
        }

        /// <summary>
        /// Writes the object to the file, replacing it.
        /// </summary>
        /// <param name="namespaces">Handed to the serializer; null keeps the defaults.</param>
        public static void XmlWrite(string fileName, object obj, XmlSerializerNamespaces? namespaces)
        {
            using (var writer = new StreamWriter(fileName))
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj, namespaces);
            }
        }
    }
}
