using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using Xunit;
using AppSettings = PelteDex.Properties.Settings;

namespace PelteDex.Tests
{
    /// <summary>
    /// TelnoBex, the catalogue client, against the stand-in service (stubs/CatalogueServer) and Redis.
    /// </summary>
    public class CatalogueTests : IClassFixture<CatalogueStandIn>
    {
        private static readonly string DataFile = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(ThisFile())), "stubs", "CatalogueServer", "catalogue.json");

        private static string ThisFile([System.Runtime.CompilerServices.CallerFilePath] string path = "") => path;

        private static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void TheRedisCheckRibbonMakesAtStartSeesTheLocalRedis()
        {
            Assert.True(TelnoBex.API.IsRedisConnected());
        }

        [Fact]
        public void TheCatalogueIsFetchedWithATokenCompletedWithPiaDataSavedAndReadBack()
        {
            // As the product selector's classic load does: token, config, products, PIA items, local copy.
            var log = new Dictionary<string, string>();
            string configText = string.Empty, productsText = string.Empty;
            bool secondAttempt = false, fromCache = false;
            Token token = TelnoBex.API.GetToken("key", "secret", AppSettings.Default.apiTokenURL);
            Config config = TelnoBex.API.GetConfig(token, ref configText, Global.apiConfigURL, true, "test", ref log, null);
            List<ProductNew> products = TelnoBex.API.GetProducts(token, ref productsText, config, Global.apiProductsURL, true, "test", ref log, ref secondAttempt, ref fromCache, null);
            TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(TelnoBex.PIAAPI.PIAAPI.GetItems(ref log), ref products);
            string file = Path.Combine(TempFolder(), AppSettings.Default.ProductsOnlineFile);
            Assert.True(TelnoBex.API.SaveJsonFile(ProductNew.ListToJson(products), file));
            BindingList<ProductNew> loaded = TelnoBex.API.LoadJson(file);

            var expected = JObject.Parse(File.ReadAllText(DataFile))["products"].Select(p => (string)p["name"]);
            Assert.Equal(expected, loaded.Select(p => p.Name));
            Assert.Equal("1920x1080", config.Filters.MaxVideoResolution.Values["1080"]);
            Assert.Same(config, products[0].Config);
            ProductNew b12 = loaded.Single(p => p.Id == 1201), d25 = loaded.Single(p => p.Id == 2501), bracket = loaded.Single(p => p.Id == 3001);
            Assert.Equal(("TRUE", true, "Fixed"), (b12.Properties.PIADATA, b12.Properties.TPM, b12.Properties.PanCameraType));
            Assert.Equal(("TRUE", "PTZ", "2160p"), (d25.Properties.PIADATA, d25.Properties.PanCameraType, d25.Properties.HDTVResolution));
            Assert.Null(bracket.Properties.PIADATA);
        }

        [Fact]
        public void ThePiaItemsAreReadFromTheRedisCacheAndFromTheApi()
        {
            var log = new Dictionary<string, string>();
            List<ItemCompact> cached = TelnoBex.API.GetPIAItemsFromCache("PIA_COMPACT_S", ref log);
            List<ItemCompact> online = TelnoBex.PIAAPI.PIAAPI.GetItems(ref log);

            Assert.Equal(new long[] { 1201, 1202, 2501 }, cached.Select(i => i.id));
            Assert.Equal(cached.Select(i => i.properties.TPM), online.Select(i => i.properties.TPM));
            Assert.Equal("True", log["Cache Has Value"]);
            // An item replaced by another: the end of the replacement chain, and the item itself from the API.
            Assert.Equal(new long[] { 1202 }, TelnoBex.PIAAPI.PIAAPI.GetReplacedByRecursively(1201, ref log).Select(i => i.Id));
            Assert.Equal("Dome camera D25", TelnoBex.PIAAPI.PIAAPI.GetItem(2501).Name);
            Assert.Null(TelnoBex.PIAAPI.PIAAPI.GetItem(999999));
        }

        [Fact]
        public void ProductsAndConfigAreSavedAndLoadedAsJsonAndXml()
        {
            string folder = TempFolder() + Path.DirectorySeparatorChar;
            var products = new BindingList<ProductNew>(ProductNew.FromJson(JObject.Parse(File.ReadAllText(DataFile))["products"].ToString()));
            Config config = Config.FromJson(JObject.Parse(File.ReadAllText(DataFile))["config"].ToString());

            Assert.True(TelnoBex.API.SaveJson(products, folder + "products.json"));
            Assert.True(TelnoBex.API.SaveXML(products, folder + "products.axis"));
            Assert.True(TelnoBex.API.SaveConfigJson(config, folder + "config.json"));
            Assert.True(TelnoBex.API.SaveConfigXML(config, folder + "config.xml"));
            // Loading the XML keeps the products whose family file is in the root folder: only B12's is.
            File.WriteAllText(folder + "B12Video.rfa", string.Empty);

            Assert.Equal(products.Select(p => p.Name), TelnoBex.API.LoadJson(folder + "products.json").Select(p => p.Name));
            Assert.Equal(new[] { "Box camera B12" }, TelnoBex.API.LoadXML(folder + "products.axis", folder).Select(p => p.Name));
            Assert.True(TelnoBex.API.LoadConfigJSON(out Config json, folder + "config.json"));
            Assert.Equal(config.Filters.MaxVideoResolution.Values, json.Filters.MaxVideoResolution.Values);
            Assert.Equal(config.Filters.MaxVideoResolution.Values, TelnoBex.API.LoadConfigXML(folder + "config.xml").Filters.MaxVideoResolution.Values);
            // A missing file: no config, and no products.
            Assert.False(TelnoBex.API.LoadConfigJSON(out Config none, folder + "missing.json"));
            Assert.Empty(TelnoBex.API.LoadJson(folder + "missing.json"));
        }

        [Fact]
        public void TheSupportRequestIsPostedAndStored()
        {
            string attachment = Path.Combine(TempFolder(), "log.txt");
            File.WriteAllText(attachment, "log line");
            string subject = "Camera list " + Guid.NewGuid().ToString("N");

            HttpStatusCode status = TelnoBex.API.PostSupportRequest(new SupportRequest { Name = "Ann", Email = "ann@example.org", Subject = subject, Description = "It fails.", Attatchment = attachment });
            HttpStatusCode noEmail = TelnoBex.API.PostSupportRequest(new SupportRequest { Name = "Ann", Email = "", Subject = subject, Description = "It fails." });

            Assert.Equal(HttpStatusCode.Accepted, status);
            Assert.Equal(HttpStatusCode.BadRequest, noEmail);
            string stored = Directory.GetFiles(CatalogueStandIn.RequestsFolder, "request.json", SearchOption.AllDirectories)
                .Single(f => (string)JObject.Parse(File.ReadAllText(f))["subject"] == subject);
            Assert.Equal("It fails.", (string)JObject.Parse(File.ReadAllText(stored))["message"]);
            Assert.Equal("log line", File.ReadAllText(Path.Combine(Path.GetDirectoryName(stored), "log.txt")));
        }

        [Fact]
        public void TheServiceRefusesConfigAndProductsWithoutAValidToken()
        {
            var log = new Dictionary<string, string>();
            string text = string.Empty;
            bool secondAttempt = false, fromCache = false;
            Token none = TelnoBex.API.GetToken("", "", AppSettings.Default.apiTokenURL);

            // Refused (401): no token, no config (the product selector then reads its local copy), no products.
            Assert.Null(none.AccessToken);
            Assert.Null(TelnoBex.API.GetConfig(none, ref text, Global.apiConfigURL, false, "test", ref log, null));
            Assert.Empty(TelnoBex.API.GetProducts(new Token { TokenType = "Bearer", AccessToken = Guid.NewGuid().ToString() }, ref text, Global.apiProductsURL, false, "test", ref log, ref secondAttempt, ref fromCache, null));
            Assert.Equal(string.Empty, text);
        }
    }
}
