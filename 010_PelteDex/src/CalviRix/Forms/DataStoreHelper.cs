/*
 * Keeps one object in a static field as a deep copy made by an XML round trip. Each Save replaces
 * whatever was stored, of any type. Restore returns it only when it fits the requested type.
 */
using System.IO;
using System.Xml.Serialization;

namespace CalviRix.Forms
{
    public static class DataStoreHelper
    {
        internal static object storedObject;
        /// <summary>
        /// This method will save object to memory
        /// </summary>
        public static void Save<T>(T storeobject)
        {
            var serializer = new XmlSerializer(typeof(T));
            MemoryStream memoryStream = new MemoryStream();
            using (memoryStream)
            {
                try
                {
                    serializer.Serialize(memoryStream, storeobject);
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    // Any serialization failure, such as a type XmlSerializer cannot handle,
                    // clears the stored object.
                    object result = (T)serializer.Deserialize(memoryStream);
                    storedObject = result;
                }
                catch { storedObject = null; }
            }
        }

        /// <summary>
        /// This method will retrieve a saved object from memory
        /// </summary>
        public static T Restore<T>()
        {
            // Uses an is-test, so a base type or interface also matches. A mismatch or empty store
            // gives default(T).
            var cast = (storedObject is T);

            return cast ? (T)storedObject : default(T);
        }
    }
}
