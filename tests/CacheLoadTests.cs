using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AzureBlobRestAPI;
using Newtonsoft.Json.Linq;
using PelteDex.CommonFunctions;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>
    /// The catalogue load the Ribbon makes (Ribbon.EnsureProductCacheLoadedAsync -> ProductDownloader.LoadProducts):
    /// the product list read from the blob store (Azurite) under the design standard's catalogue folder, completed
    /// with the PIA data of the catalogue service's stand-in, shown in Global.LocalCache.Products.
    /// </summary>
    public class CacheLoadTests : IClassFixture<CatalogueStandIn>, IClassFixture<AzuriteStandIn>
    {
        // ProductDownloader.GetStandardFolder: "catalogs/" plus the design standard's category folder.
        private static readonly string[] Folders = { "catalogs/", "catalogs/pcvs/categories", "catalogs/dori/categories" };
        private const string ListName = "products_online_ribbon.json";

        [Fact]
        public async Task TheRibbonsLoadShowsTheLoadableProductsOfTheBlobListWithTheirPIAData()
        {
            var host = TestHost.Host;
            // The list the load reads: the "products" of the catalogue service's data file (3001 has no family file).
            string products = JObject.Parse(File.ReadAllText(CatalogueFile()))["products"].ToString();
            string listFile = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N"), ListName);
            Directory.CreateDirectory(Path.GetDirectoryName(listFile));
            File.WriteAllText(listFile, products);
            string saved = Path.Combine(PelteDex.RenraBex.Settings.LocalFolder, PelteDex.Properties.Settings.Default.ProductsOnlineFile);
            string savedBefore = File.Exists(saved) ? File.ReadAllText(saved) : null;
            try
            {
                foreach (string folder in Folders)
                    HelperFunctions.UploadBlob(folder, ListName, new FileInfo(listFile), null, null);
                await LoadAgain();
                var loaded = Global.LocalCache.Products;

                Assert.Equal(new[] { 1201, 1202, 2501 }, loaded.Select(p => (int)p.Id).OrderBy(i => i));
                Assert.All(loaded, p => Assert.Equal("TRUE", p.Properties.PIADATA));
                Assert.False(Global.LocalCache.IsUpdating);
            }
            finally
            {
                foreach (string folder in Folders)
                    HelperFunctions.DeleteBlob(folder, ListName);
                ProductCacheService.ClearCache();
                if (savedBefore == null) File.Delete(saved); else File.WriteAllText(saved, savedBefore);
            }
        }

        /// <summary>The Ribbon's load with no product cache on disk, after any load still running has ended.</summary>
        private static async Task LoadAgain()
        {
            for (int i = 0; i < 600 && Global.LocalCache != null && Global.LocalCache.IsUpdating; i++)
                Thread.Sleep(100);
            ProductCacheService.ClearCache();
            await Ribbon.EnsureProductCacheLoadedAsync();
        }

        private static string CatalogueFile([System.Runtime.CompilerServices.CallerFilePath] string thisFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(thisFile)), "stubs", "CatalogueServer", "catalogue.json");
        }
    }
}
