using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelteDex.CommonFunctions;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>
    /// The catalogue load the Ribbon makes (Ribbon.EnsureProductCacheLoadedAsync -> ProductDownloader.LoadProducts):
    /// the product list the blob store holds (catalogs/products_online_ribbon.json, put there by stubs/azurite/start.sh),
    /// completed with the PIA data of the catalogue service's stand-in, shown in Global.LocalCache.Products.
    /// </summary>
    public class CacheLoadTests : IClassFixture<CatalogueStandIn>, IClassFixture<AzuriteStandIn>
    {
        [Fact]
        public async Task TheRibbonsLoadShowsTheProductsOfTheStoresListWithTheirPIAData()
        {
            var host = TestHost.Host;
            // The Ribbon's load with no product cache on disk, after any load still running has ended.
            for (int i = 0; i < 600 && Global.LocalCache != null && Global.LocalCache.IsUpdating; i++)
                Thread.Sleep(100);
            ProductCacheService.ClearCache();
            await Ribbon.EnsureProductCacheLoadedAsync();
            var loaded = Global.LocalCache.Products;

            Assert.Equal(new[] { 1201, 1202, 2501 }, loaded.Select(p => (int)p.Id).OrderBy(i => i));
            Assert.All(loaded, p => Assert.Equal("TRUE", p.Properties.PIADATA));
            Assert.False(Global.LocalCache.IsUpdating);
        }
    }
}
