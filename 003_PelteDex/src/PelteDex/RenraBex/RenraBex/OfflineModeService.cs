/*
 * Switches a product browser between offline and online product lists and builds the offline list
 * from local JSON files. SwitchOfflineMode returns the caller's current list or an online list
 * from the product service, paired with a status message, and turns any exception into a failure
 * message. LoadOfflineContent reads config and products files from a local folder, points each
 * product's image into that folder, then matches local and online products by name and product
 * system to flag updates on both sides.
 */
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.ProductBrowserUtils;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Linq;

namespace PelteDex.RenraBex.RenraBex
{
    /// <summary>
    /// Service for handling offline mode and configuration loading
    /// </summary>
    internal sealed class OfflineModeService : IOfflineModeService
    {
        /// <summary>
        /// May be null; every use goes through the null-conditional operator.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProductService _productService;

        internal OfflineModeService(ILogger logger, IProductService productService)
        {
            _logger = logger;
            _productService = productService;
        }

        /// <summary>
        /// A true currentMode takes the offline branch and keeps currentProducts; false takes the
        /// online branch, whose telemetry is sent only after loading returns, so a failed load
        /// reports the error event instead.
        /// </summary>
        public (BindingList<ProductNew>, string) SwitchOfflineMode(bool currentMode,
            BindingList<ProductNew> currentProducts,
            BindingList<ProductNew> onlineProducts)
        {
            try
            {
                if (currentMode)
                {
                    _logger?.Info("Switching to offline mode");
                    Telemetry.Show2("Product Browser", "Switched to offline mode", null, null);
                    return HandleOfflineModeToggle(currentProducts, "Switched to offline mode successfully");
                }
                else
                {
                    var result = EnsureOnlineProductsLoaded(onlineProducts, "Switched to offline mode successfully");
                    Telemetry.Show2("Product Browser", "Switched to online mode", null, null);
                    return result;
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error switching offline mode: {ex.Message}");
                Telemetry.Show2("Product Browser", $"Error switching offline mode: {ex.Message}", null, null);
                // Falls back to an empty list when currentProducts is null, so this failure path
                // never returns a null list.
                return (currentProducts ?? new BindingList<ProductNew>(), "Failed to switch mode. Please restart the application.");
            }
        }

        private (BindingList<ProductNew>, string) HandleOfflineModeToggle(BindingList<ProductNew> currentProducts, string successMessage)
        {
            return (currentProducts, successMessage + "\n" + MessagesConstants.INFO_ADD_PRODUCT_MESSAGE);
        }

        private (BindingList<ProductNew>, string) EnsureOnlineProductsLoaded(BindingList<ProductNew> onlineProducts, string baseMessage)
        {
            // Fetches from the product service only when connected and the given list is null or
            // empty; a non-empty list is returned as is. Without a connection any given list is
            // discarded and an empty one returned.
            if (API.IsInternetConnected())
            {
                if (onlineProducts == null || onlineProducts.Count == 0)
                {
                    onlineProducts = _productService.InitializeProducts();
                }
            }
            else
            {
                onlineProducts = new BindingList<ProductNew>();
            }

            return (onlineProducts, baseMessage);
        }

        public BindingList<ProductNew> LoadOfflineContent(string localContentPath, BindingList<ProductNew> onlineProducts, bool isOffline)
        {
            try
            {
                return ProcessOfflineContent(localContentPath, onlineProducts, isOffline);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error loading offline content: {ex.Message}");

                // Any failure, including a null path throwing at EndsWith, ends in an empty list
                // after logging.
                return new BindingList<ProductNew>();
            }
        }

        private BindingList<ProductNew> ProcessOfflineContent(string localContentPath, BindingList<ProductNew> onlineProducts, bool isOffline)
        {
            // Makes the folder end in a backslash, e.g. D:\Content becomes D:\Content\, so later
            // paths can append ProductSystem directly.
            if (!localContentPath.EndsWith(@"\"))
                localContentPath += @"\";

            Config config = null;
            string configPath = localContentPath + @"\" + PelteDex.Properties.Settings.Default.ConfigFile;

            if (API.LoadConfigJSON(out config, configPath))
            {
                _logger?.Info("Loaded config.json");
            }
            else
            {
                _logger?.Warning("Could not find config.json");
                // When LoadConfigJSON returns false, a default Config lets loading continue.
                config = new Config();
            }

            var products = API.LoadJson(config, localContentPath + @"\" + PelteDex.Properties.Settings.Default.ProductsFile, localContentPath);

            UpdateProductPaths(products, config, localContentPath, onlineProducts);
            CheckForUpdates(onlineProducts, config, localContentPath, products);

            return products;
        }

        private void UpdateProductPaths(BindingList<ProductNew> products, Config config, string localContentPath, BindingList<ProductNew> onlineProducts)
        {
            foreach (var prod in products)
            {
                prod.Config = config;
                string target = $@"{localContentPath}{prod.ProductSystem}\{prod.Files.Filename}";
                // Collapses doubled backslashes, e.g. D:\Content\ plus \ plus img\a.png gives
                // D:\Content\\img\a.png, which becomes D:\Content\img\a.png.
                string imagepath = (localContentPath + @"\" + prod.Image).Replace(@"\\", @"\");
                prod.ImageToShow = imagepath;
                // Matches on Name and ProductSystem; with duplicates the first match wins, and a
                // null onlineProducts leaves onlineProduct null so no flag is set.
                var onlineProduct = onlineProducts?.Where(p => p.Name == prod.Name && prod.ProductSystem == p.ProductSystem).FirstOrDefault();
                UpdateProductIfNewer(onlineProduct, target, prod);
            }
        }

        /// <summary>
        /// Second pass from the online side gives each online product the config; a null online
        /// list skips it.
        /// </summary>
        private void CheckForUpdates(BindingList<ProductNew> onlineProducts, Config config, string localContentPath, BindingList<ProductNew> localProducts)
        {
            if (onlineProducts == null)
                return;

            foreach (var onlineProduct in onlineProducts)
            {
                onlineProduct.Config = config;
                string target = $@"{localContentPath}{onlineProduct.ProductSystem}\{onlineProduct.Files?.Filename}";
                var localProduct = localProducts.Where(p => p.Name == onlineProduct.Name && p.ProductSystem == onlineProduct.ProductSystem).FirstOrDefault();
                UpdateProductIfNewer(onlineProduct, target, localProduct);
            }
        }

        private void UpdateProductIfNewer(ProductNew onlineProduct, string targetPath, ProductNew localProduct)
        {
            // Both products must exist; flags are only set to true here, never cleared.
            if (localProduct != null && onlineProduct != null)
            {
                if (onlineProduct.IsNewerThan(localProduct))
                {
                    onlineProduct.UpdateAvailable = true;
                    localProduct.UpdateAvailable = true;
                }
            }
        }

        /// <summary>
        /// Both states are the inverse of isOffline, e.g. false gives (true, true).
        /// </summary>
        public (bool IsOfflineNeeded, bool IsOnlineSelected) UpdateButtonStates(bool isOffline)
        {
            return (!isOffline, !isOffline);
        }
    }
}
