/*
 * Switches the product browser between offline and online product lists, and loads an extracted
 * offline package while marking products whose tenant (server) copy is newer. SwitchOfflineMode
 * picks a path from the flag and falls back to the caller's list when an exception occurs.
 * LoadOfflineContent wraps LoadOfflineProducts, which reads the config and products JSON from the
 * extract directory and then runs two matching passes. Both passes pair products by Name and
 * ProductSystem, give each the loaded config, and call FlagUpdateAvailable to set UpdateAvailable
 * on both items of a pair.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.Properties;
using TelnoBex;
using TelnoBex.Classes;

internal sealed class OfflineModeService : IOfflineModeService
{
    private readonly ILogger _logger;
    private readonly IProductService _productService;

    /// <summary>
    /// The logger may be null, so every log call below goes through the null-conditional operator.
    /// </summary>
    internal OfflineModeService(ILogger? logger, IProductService productService)
    {
        _logger = logger;
        _productService = productService;
    }

    public (BindingList<ProductNew> products, string rootDir) SwitchOfflineMode(bool isOfflineMode, BindingList<ProductNew>? products, BindingList<ProductNew> localProducts)
    {
        try
        {
            if (isOfflineMode)
            {
                _logger?.Info("[BROWSER] Offline mode activated");
                Telemetry.TrackEvent("BROWSER", "Offline mode activated", null, null);
                // Offline mode returns the caller's list unchanged. The returned message is the
                // given text with a second message appended directly, with no separator.
                return InitOfflineMode(products, "[BROWSER] Products load from offline-products.json");
            }
            // Online mode works on localProducts, not on products, so the list passed for the
            // offline case plays no part here.
            var initOnlineResult = InitOnlineMode(localProducts, "[BROWSER] Products load from offline-products.json");
            Telemetry.TrackEvent("BROWSER", "Online mode activated", null, null);
            return initOnlineResult;
        }
        catch (Exception ex)
        {
            _logger?.Error("[BROWSER] Error switching offline mode: " + ex.Message);
            Telemetry.TrackEvent("BROWSER", "[BROWSER] Error switching offline mode: " + ex.Message, null, null);
            // On failure the caller's list is kept, or an empty list is returned when it was null.
            // The second tuple item then holds an error message instead of the usual text.
            return (products ?? new BindingList<ProductNew>(), "[BROWSER] Error loading products");
        }
    }

    private (BindingList<ProductNew> Products, string Dbh) InitOfflineMode(BindingList<ProductNew>? products, string dbh)
    {
        return (Products: products, Dbh: dbh + "[BROWSER] Products load from remote configuration");
    }

    private (BindingList<ProductNew> Products, string Dbh) InitOnlineMode(BindingList<ProductNew>? products, string dbh)
    {
        // Without a connection the list is replaced by an empty one, even when it had items. With
        // a connection, only a null or empty list is refilled from the product service, and a
        // non-empty list is kept as it is.
        var isInternetConnected = API.IsInternetConnected();
        if (isInternetConnected && (products == null || products.Count == 0))
        {
            products = _productService.InitializeProducts();
        }
        if (!isInternetConnected)
        {
            products = new BindingList<ProductNew>();
        }

        return (Products: products, Dbh: dbh);
    }

    /// <summary>
    /// Load offline content from the specified path and flag available updates against tenant products
    /// </summary>
    /// <param name="offlinePath">Path to offline content</param>
    /// <param name="tenantProducts">Current tenant products (from server)</param>
    /// <param name="isUsingRecentFallback">True if loading from fallback path (recent)</param>
    /// <returns>Offline product collection</returns>
    public BindingList<ProductNew> LoadOfflineContent(string offlinePath, BindingList<ProductNew>? tenantProducts, bool isUsingRecentFallback)
    {
        // Any failure logs only the message and returns an empty list.
        try
        {
            return LoadOfflineProducts(offlinePath, tenantProducts, isUsingRecentFallback);
        }
        catch (Exception ex)
        {
            _logger?.Error("Error loading offline content: " + ex.Message);
            return new BindingList<ProductNew>();
        }
    }

    public (bool, bool) UpdateButtonStates(bool isOfflineMode)
    {
        // Both returned flags are equal: true only when not in offline mode.
        var isEnabled = !isOfflineMode;
        return (isEnabled, isEnabled);
    }

    /// <summary>
    /// Loads products from offline file using the offline configuration and flags products with a newer tenant version.
    /// </summary>
    /// <param name="offlineExtractPath">Path to the offline extract directory.</param>
    /// <param name="tenantProducts">Optional: already loaded tenant products for update lookup.</param>
    /// <param name="isUsingRecentFallback">True if loading from fallback path (recent).</param>
    /// <returns>List of products loaded from the offline file.</returns>
    [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
    private BindingList<ProductNew>? LoadOfflineProducts(string offlineExtractPath, BindingList<ProductNew>? tenantProducts, bool isUsingRecentFallback)
    {
        // Adds a trailing backslash so the "Products\\" and "Images\\" paths below can be joined
        // by plain concatenation. For example, "C:\pkg" becomes "C:\pkg\".
        if (!offlineExtractPath.EndsWith("\\"))
        {
            offlineExtractPath += "\\";
        }

        BindingList<ProductNew>? productList;

        Config? offlineConfig = null;

        if (API.LoadConfigJSON(out var config, offlineExtractPath + "\\" + Settings.GetInstance().ConfigFile))
        {
            offlineConfig = config;
            _logger?.Info("Using offline config file.");
        }
        else
        {
            // A missing config file does not stop loading; a default Config is used instead.
            _logger?.Warning("No offline config file found, using default configuration.");
            offlineConfig = new Config();
        }

        productList = API.LoadJson(offlineConfig, offlineExtractPath + "\\" + Settings.GetInstance().ProductsFile, offlineExtractPath);

        // The offline pass runs first and the tenant pass second. Both passes use the same name
        // and system match, and the tenant pass also assigns the offline config to each tenant
        // product.
        MarkOfflineProductUpdates(productList, offlineConfig, offlineExtractPath, tenantProducts);
        MarkTenantProductUpdates(tenantProducts, offlineConfig, offlineExtractPath, productList);

        return productList;
    }

    private void MarkOfflineProductUpdates(BindingList<ProductNew> offlineProducts, Config config, string offlineExtractPath, BindingList<ProductNew>? tenantProducts)
    {
        foreach (var product in offlineProducts)
        {
            product.Config = config;
            var productFile = $"{offlineExtractPath}Products\\{product.ProductSystem}\\{product.Files?.Filename}.zip";
            // Converts forward slashes in the image name. For example, "icons/a.png" becomes
            // "<extract>\Images\icons\a.png".
            var imageToShow = (offlineExtractPath + "Images\\" + product.Image).Replace("/", "\\");
            product.ImageToShow = imageToShow;
            // Takes the first tenant product with the same Name and ProductSystem. The result is
            // null when tenantProducts is null or has no match.
            var tenantProduct = tenantProducts?.Where(t => t.Name == product.Name && product.ProductSystem == t.ProductSystem).FirstOrDefault();
            FlagUpdateAvailable(tenantProduct, productFile, product);
        }
    }

    private void MarkTenantProductUpdates(BindingList<ProductNew>? tenantProducts, Config config, string offlineExtractPath, BindingList<ProductNew> offlineProducts)
    {
        // With no tenant list there is nothing to pair, and offline products keep whatever flags
        // the first pass set.
        if (tenantProducts == null)
        {
            return;
        }

        foreach (var tenantProduct in tenantProducts)
        {
            tenantProduct.Config = config;
            var productFile = $"{offlineExtractPath}Products\\{tenantProduct.ProductSystem}\\{tenantProduct.Files?.Filename}.zip";
            var offlineProduct = offlineProducts.Where(p => p.Name == tenantProduct.Name && p.ProductSystem == tenantProduct.ProductSystem).FirstOrDefault();
            FlagUpdateAvailable(tenantProduct, productFile, offlineProduct);
        }
    }

    [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
    private void FlagUpdateAvailable(ProductNew? tenantProduct, string productFile, ProductNew? offlineProduct)
    {
        // Both products must be present. The flag is only ever set to true and is never cleared
        // here, so a true value set earlier stays.
        if (offlineProduct != null && tenantProduct != null)
        {
            if (tenantProduct.IsNewerThan(offlineProduct))
            {
                tenantProduct.UpdateAvailable = true;
                offlineProduct.UpdateAvailable = true;
            }
        }
    }
}
