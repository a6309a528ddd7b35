/*
 * Loads the online configuration and product list through TelnoBex.API, stores copies as files
 * under the local settings folder, and records any returned info in Application Insights.
 * GetProductData is the entry point. It fetches the config first and hands it back through the
 * caller's ref parameter, then passes that config into the product fetch, which attaches it to
 * each product. Any failure is shown in a message box and produces an empty list rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using AECAppInsitesLogger;

using PelteDex.RenraBex;

using TelnoBex;
using TelnoBex.Classes;

using DevExpress.XtraEditors;

using log4net;

namespace PelteDex.PridaDor.Functions
{
    // Declared as namespace PelteDex.HelperFunctions, which hid the built HelperFunctions class from every
    // caller in PelteDex.*; nested in that class instead, so HelperFunctions.ApiHelper still names it.
    public static partial class HelperFunctions
    {
    internal static class ApiHelper
    {
        /// <summary>
        /// config and products are plain objects. Each acts as an address override only when it is
        /// a non-empty, well-formed absolute URI string; otherwise the default API address is used.
        /// </summary>
        internal static BindingList<ProductNew> GetProductData(Token token, object products, object config
            , bool useCache, ref Config OnlineConfig, string logMethod)
        {
            List<ProductNew> productsNew = [];
            string jsonConfig = string.Empty;
            string jsonProducts = string.Empty;

            try
            {
                // OnlineConfig is assigned only after GetConfig returns, so if GetConfig throws,
                // the caller's ref value stays as it was.
                OnlineConfig = GetConfig(token, config, ref jsonConfig, useCache, logMethod);

                try
                {
                    // OnlineConfig is passed by ref so the products call receives the config that
                    // was just fetched.
                    productsNew = GetProducts(token, products, useCache, ref jsonProducts, ref OnlineConfig, logMethod);
                }
                catch (Exception ex)
                {
                    // A product failure is logged through log4net and shown to the user; a config
                    // failure in the outer catch is only shown.
                    ILog logger;
                    logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error((ex.Message ?? ""));
                    XtraMessageBox.Show(ex.Message);
                    return [];
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
                return [];
            }

            // The spread builds a new BindingList from the fetched list.
            return [.. productsNew];
        }

        private static Config GetConfig(Token token, object config, ref string jsonConfig, bool useCache, string logMethod)
        {
            Dictionary<string, string> configInfo;
            Config onlineConfig;
            configInfo = [];

            if (config != null && config is string && !string.IsNullOrEmpty(config.ToString()) && 
                Uri.IsWellFormedUriString(config.ToString(), UriKind.Absolute))
            {
                onlineConfig = TelnoBex.API.GetConfig(token, ref jsonConfig, Global.apiConfigURL, useCache, "2026"
                    , ref configInfo, config.ToString());
            }
            else
            {
                onlineConfig = TelnoBex.API.GetConfig(token, ref jsonConfig, Global.apiConfigURL, useCache, "2026"
                    , ref configInfo, null);
            }

            // The raw JSON is written to LocalFolder\ConfigOnlineFile only when a config came
            // back, and the save result is not checked.
            if (onlineConfig != null)
            {
                bool saved = TelnoBex.API.SaveJsonFile(jsonConfig, 
                    string.Format(@"{0}\{1}", Settings.LocalFolder, PelteDex.Properties.Settings.Default.ConfigOnlineFile));
            }

            // configInfo is filled by the API call. With logMethod "Startup", the event is logged
            // under "Startup.GetConfig", and only when the dictionary is non-empty.
            if (configInfo.Count > 0)
            {
                AppInsightsLogger.LogEvent("GetConfig", logMethod + "." + MethodBase.GetCurrentMethod()?.Name, configInfo);
            }

            return onlineConfig;
        }

        private static List<ProductNew> GetProducts(Token token, object products, bool useCache, ref string jsonProducts, ref Config OnlineConfig, string logMethod)
        {
            List<ProductNew> fetchedProducts;
            
            bool cached = false;
            bool offline = false;

            Dictionary<string, string> productsInfo;
            productsInfo = [];

            // This uses the same override rule as GetConfig, applied to the products argument.
            if (products != null && products is string && !string.IsNullOrEmpty(products.ToString()) && Uri.IsWellFormedUriString(products.ToString(), UriKind.Absolute))
            {
                fetchedProducts = TelnoBex.API.GetProducts(token, ref jsonProducts, OnlineConfig, Global.apiProductsURL, useCache, 
                    "2026", ref productsInfo, ref cached, ref offline, products.ToString());
            }
            else
            {
                fetchedProducts = TelnoBex.API.GetProducts(token, ref jsonProducts, OnlineConfig, Global.apiProductsURL, useCache, 
                    "2026", ref productsInfo, ref cached, ref offline, null);
            }

            // The raw products JSON is saved only when the API returned some text.
            if (!string.IsNullOrEmpty(jsonProducts))
            {
                bool saved = TelnoBex.API.SaveJsonFile(jsonProducts, 
                    string.Format(@"{0}\{1}", Settings.LocalFolder, PelteDex.Properties.Settings.Default.ProductsOnlineFile));
            }

            // Add the Config file to each product
            foreach (var product in fetchedProducts)
            {
                // A null product list throws here, and the exception reaches GetProductData's
                // inner catch.
                product.Config = OnlineConfig;
            }

            // This saves the config object itself to ConfigFile, separate from the raw JSON that
            // GetConfig saved to ConfigOnlineFile.
            if (OnlineConfig != null)
            {
                bool saved = TelnoBex.API.SaveConfigJson(OnlineConfig, 
                    string.Format(@"{0}\{1}", Settings.LocalFolder, PelteDex.Properties.Settings.Default.ConfigFile));
            }


            // The method name is composed the same way as in GetConfig, giving for example
            // "Startup.GetProducts".
            if (productsInfo.Count > 0)
            {
                AppInsightsLogger.LogEvent("GetProducts", logMethod + "." + MethodBase.GetCurrentMethod()?.Name, productsInfo);
            }

            return fetchedProducts;
        }
    }
}
}
