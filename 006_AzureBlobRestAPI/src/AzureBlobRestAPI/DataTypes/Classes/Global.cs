using System;
using System.Collections.Generic;

namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// Library-wide state: which storage environment the requests go to, the container address
    /// of each environment and the SAS token appended to every request.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Container address of each environment, e.g. https://account.blob.core.windows.net/container.
        /// The library holds no address of its own; the host fills these in before the first request.
        /// </summary>
        public static Dictionary<AzureEnvironment, string> ContainerUrls { get; } = new Dictionary<AzureEnvironment, string>();

        /// <summary>
        /// SAS token of each environment, with or without the leading '?'.
        /// </summary>
        public static Dictionary<AzureEnvironment, string> SasTokens { get; } = new Dictionary<AzureEnvironment, string>();

        public static AzureEnvironment Environment { get; private set; } = AzureEnvironment.Jt;

        public static void SetEnvironment(AzureEnvironment environment)
        {
            Environment = environment;
        }

        /// <summary>
        /// Address of a blob of the current environment: the folder (a virtual directory inside
        /// the container, may be empty) and the blob name are joined with '/', then the SAS token
        /// is appended.
        /// </summary>
        internal static Uri GetBlobUri(string folder, string blobName)
        {
            if (!ContainerUrls.TryGetValue(Environment, out string containerUrl) || string.IsNullOrEmpty(containerUrl))
                throw new InvalidOperationException("No blob container address is set for environment " + Environment + ".");

            string path = string.IsNullOrEmpty(folder) ? blobName : folder.Trim('/') + "/" + blobName;
            string url = containerUrl.TrimEnd('/') + "/" + Uri.EscapeUriString(path.Replace('\\', '/'));

            if (SasTokens.TryGetValue(Environment, out string sas) && !string.IsNullOrEmpty(sas))
                url += "?" + sas.TrimStart('?');

            return new Uri(url);
        }
    }
}
