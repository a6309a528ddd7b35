namespace PelteDex.PluginSettings.Core
{
    /// <summary>
    /// Fixed strings shared by the add-in's product and storage code.
    /// </summary>
    public static class PluginConstants
    {
        public static class CommonStrings
        {
            /// <summary>Joins a type name and a method name in log entries.</summary>
            public const string DOT = ".";

            /// <summary>Logged in place of a hash that is not available.</summary>
            public const string NA = "N/A";

            /// <summary>Logged in place of the hash of a file still in the temp folder.</summary>
            public const string TEMP = "TEMP";
        }

        public static class StorageConstants
        {
            /// <summary>
            /// Blob folder of the product files; the design standard folder (PCVS, DORI) is
            /// appended, as in Products/PCVS/Sonderfahrzeuge.
            /// </summary>
            public const string PIA_PRODUCTS_CONTAINER = "Products/";
        }
    }
}
