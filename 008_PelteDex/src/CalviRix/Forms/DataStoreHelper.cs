/*
 * Keeps one object in a static slot by serializing it to XML and reading it back, so the slot
 * holds a separate copy of the object.
 */
using System.IO;
using System.Xml.Serialization;

namespace CalviRix.Forms
{
    public static class DataStoreHelper
    {
        #region Fields
        internal static object storedObject;
        #endregion

        #region Methods
        public static void Save<T>(T storeobject)
        {
            var serializer = new XmlSerializer(typeof(T));
            using var stream = new MemoryStream();

            try
            {
                serializer.Serialize(stream, storeobject);
                stream.Seek(0, SeekOrigin.Begin);

                object _storedObject = (T)serializer.Deserialize(stream);
                storedObject = _storedObject;
                return;
            }
            catch
            {
                // Any serialization failure clears the slot, so a later Restore returns default.
                storedObject = null;
                return;
            }
        }
        public static T Restore<T>()
        {
            // Every Restore hands back that same stored instance, and a type mismatch gives
            // default.
            if (storedObject is T)
                return (T)storedObject;

            return default;
        }
        #endregion
    }
}
