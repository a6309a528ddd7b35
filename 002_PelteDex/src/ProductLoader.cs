/*
 * Loads the product catalogue and its configuration from the API and returns the products as a
 * BindingList for UI binding. LoadProducts fetches the config first and then the product list, and
 * LoadProductList stamps that config onto every product, so this order matters. Both loaders pass
 * a custom URL only when the given object is a well-formed absolute URI string, write the fetched
 * JSON to files in the local folder and report collected errors through telemetry. Failures are
 * shown in a message box and produce an empty list instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using log4net;

internal static class ProductLoader
{
    /// <summary>
    /// The config ref is assigned before the products are fetched, so a caller can get a config
    /// back together with an empty product list.
    /// </summary>
    internal static BindingList<ProductNew> LoadProducts(Token token, object productsUrl, object configUrl, bool refresh, ref Config config, string caller)
    {
        List<ProductNew> products = new List<ProductNew>();
        string configJson = string.Empty;
        string productsJson = string.Empty;
        try
        {
            config = LoadConfig(token, configUrl, ref configJson, refresh, caller);
            try
            {
                products = LoadProductList(token, productsUrl, refresh, ref productsJson, ref config, caller);
            }
            catch (Exception ex)
            {
                // Only product-list failures are logged here; a config failure goes to the outer
                // catch and is only shown to the user.
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
                XtraMessageBox.Show(ex.Message);
                return new BindingList<ProductNew>();
            }
        }
        catch (Exception ex)
        {
            XtraMessageBox.Show(ex.Message);
            return new BindingList<ProductNew>();
        }

        return new BindingList<ProductNew>(products);
    }

    private static Config LoadConfig(Token token, object url, ref string json, bool refresh, string caller)
    {
        Dictionary<string, string> errors = new Dictionary<string, string>();
        Config config;

        // A non-string, empty or relative value falls back to null; for example, the string
        // "config.json" is not an absolute URI and takes the else branch.
        if (url != null && url is string && !string.IsNullOrEmpty(url.ToString()) && Uri.IsWellFormedUriString(url.ToString(), UriKind.Absolute))
            config = API.GetConfig(token, ref json, PelteDex.Global.apiConfigURL, refresh, StringTable.bwk(-1962595157), ref errors, url.ToString());
        else
            config = API.GetConfig(token, ref json, PelteDex.Global.apiConfigURL, refresh, StringTable.bwk(-1962595157), ref errors, null);

        // The raw config JSON is saved only when a parsed config came back.
        if (config is not null)
            API.SaveJsonFile(json, string.Format(StringTable.bwk(-1962549433), PelteDex.PluginSettings.Settings.LocalFolder, PelteDex.Properties.Settings.Default.ConfigOnlineFile));

        if (errors.Count > 0)
            Telemetry.TrackEvent(StringTable.bwk(-1962595168), caller + StringTable.bwk(-1962646660) + MethodBase.GetCurrentMethod()?.Name, errors, null);

        return config;
    }

    private static List<ProductNew> LoadProductList(Token token, object url, bool refresh, ref string json, ref Config config, string caller)
    {
        bool cacheUsed = false;
        bool changed = false;
        Dictionary<string, string> errors = new Dictionary<string, string>();
        List<ProductNew> products;

        if (url != null && url is string && !string.IsNullOrEmpty(url.ToString()) && Uri.IsWellFormedUriString(url.ToString(), UriKind.Absolute))
            products = API.GetProducts(token, ref json, PelteDex.Global.apiProductsURL, refresh, StringTable.bwk(-1962595157), ref errors, ref cacheUsed, ref changed, url.ToString());
        else
            products = API.GetProducts(token, ref json, PelteDex.Global.apiProductsURL, refresh, StringTable.bwk(-1962595157), ref errors, ref cacheUsed, ref changed, null);

        // Unlike the config path, this save depends on the JSON text being non-empty, not on the
        // parsed result.
        if (!string.IsNullOrEmpty(json))
            API.SaveJsonFile(json, string.Format(StringTable.bwk(-1962549433), PelteDex.PluginSettings.Settings.LocalFolder, PelteDex.Properties.Settings.Default.ProductsOnlineFile));

        // Every product gets the same Config instance, so later changes to it are visible through
        // all of them.
        foreach (ProductNew product in products)
            product.Config = config;

        // Besides the raw online file, the parsed config is also saved under the ConfigFile name.
        if (config is not null)
            API.SaveConfigJson(config, string.Format(StringTable.bwk(-1962549433), PelteDex.PluginSettings.Settings.LocalFolder, PelteDex.Properties.Settings.Default.ConfigFile));

        if (errors.Count > 0)
            Telemetry.TrackEvent(StringTable.bwk(-1962549465), caller + StringTable.bwk(-1962646660) + MethodBase.GetCurrentMethod()?.Name, errors, null);

        return products;
    }
}
