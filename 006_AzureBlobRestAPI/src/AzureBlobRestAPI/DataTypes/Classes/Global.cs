using System;
using System.Collections.Generic;
using System.Linq;

namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// Library-wide state: which storage environment the requests go to, the container address of
    /// each environment and the SAS token appended to every request.
    /// Every environment starts with the add-in's settings BlobContainerURL and
    /// BlobSasToken (PelteDex.Properties.Settings); OverrideSASToken replaces the current
    /// environment's token. The first argument of the HelperFunctions requests (the caller's
    /// "container" or "folder", e.g. "Products/") is a virtual folder of that container.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Container address of each environment, e.g. https://account.blob.core.windows.net/container.
        /// </summary>
        public static Dictionary<AzureEnvironment, string> ContainerUrls { get; } = new Dictionary<AzureEnvironment, string>();

        /// <summary>
        /// SAS token of each environment, with or without the leading '?'.
        /// </summary>
        public static Dictionary<AzureEnvironment, string> SasTokens { get; } = new Dictionary<AzureEnvironment, string>();

        public static AzureEnvironment Environment { get; private set; } = AzureEnvironment.Jt;

        static Global()
        {
            foreach (AzureEnvironment environment in Enum.GetValues(typeof(AzureEnvironment)))
            {
                ContainerUrls[environment] = PelteDex.Properties.Settings.Default.BlobContainerURL;
                SasTokens[environment] = PelteDex.Properties.Settings.Default.BlobSasToken;
            }
        }

        public static void SetEnvironment(AzureEnvironment environment)
        {
            Environment = environment;
        }

        /// <summary>
        /// Uses sasToken for the requests of the current environment from now on.
        /// </summary>
        public static void OverrideSASToken(string sasToken)
        {
            SasTokens[Environment] = sasToken;
        }

        /// <summary>
        /// Address of the current environment's container with the query (without '?') and the
        /// SAS token.
        /// </summary>
        internal static Uri GetContainerUri(string query)
        {
            return BuildUri(null, query);
        }

        /// <summary>
        /// Address of a blob of the current environment: the folder (a virtual directory inside
        /// the container, may be empty) and the blob name are joined with '/', then the query (may
        /// be null) and the SAS token are appended.
        /// </summary>
        internal static Uri GetBlobUri(string folder, string blobName, string query = null)
        {
            string path = string.IsNullOrEmpty(folder) ? blobName : folder.Trim('/') + "/" + blobName;
            return BuildUri(Uri.EscapeUriString(path.Replace('\\', '/')), query);
        }

        private static Uri BuildUri(string path, string query)
        {
            if (!ContainerUrls.TryGetValue(Environment, out string containerUrl) || string.IsNullOrEmpty(containerUrl))
                throw new InvalidOperationException("No blob container address is set for environment " + Environment + ".");

            string url = containerUrl.TrimEnd('/') + (path == null ? string.Empty : "/" + path);
            SasTokens.TryGetValue(Environment, out string sas);
            string[] parts = new[] { query, sas?.TrimStart('?') }.Where(p => !string.IsNullOrEmpty(p)).ToArray();
            if (parts.Length > 0)
                url += "?" + string.Join("&", parts);

            return new Uri(url);
        }
    }
}
