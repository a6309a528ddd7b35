using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;

namespace TelnoBex.PIAAPI
{
    public static partial class PIAAPI
    {
        /// <summary>
        /// Products of one catalogue: the product list file (a JSON list of ProductNew) is read
        /// from the blob folder of the design standard, reduced to the products that have a family
        /// file when onlyLoadableFamilies is set, and completed with the PIA data of their items.
        /// With useCache the PIA items are read from the Redis cache, falling back to the API when
        /// the cache has none. Messages of the cache read are added to log.
        /// </summary>
        public static List<ProductNew> GetProducts(ref Dictionary<string, string> log, string productFileName, string folder, bool onlyLoadableFamilies, bool useCache)
        {
            List<ProductNew> products;
            string tempFile = Path.GetTempFileName();
            try
            {
                AzureBlobRestAPI.HelperFunctions.DownloadBlob(folder, productFileName, new FileInfo(tempFile), out _, null);
                products = ProductNew.FromJson(File.ReadAllText(tempFile)) ?? new List<ProductNew>();
            }
            finally
            {
                try { File.Delete(tempFile); } catch { }
            }

            if (onlyLoadableFamilies)
                products = products.Where(p => !string.IsNullOrEmpty(p?.Files?.File)).ToList();

            List<ItemCompact> items = null;
            if (useCache)
            {
                // The cache reader clears the dictionary it is given, so it gets its own.
                var cacheLog = new Dictionary<string, string>();
                items = TelnoBex.API.GetPIAItemsFromCache("PIA_COMPACT_S", ref cacheLog);
                foreach (var entry in cacheLog)
                    log[entry.Key] = entry.Value;
            }
            if (items == null)
                items = GetItems(ref log);

            TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(items, ref products);
            return products;
        }
    }
}
