/*
 * Refreshes a DevExpress grid bound to product data and passes products, grouped by their Image
 * value, to an image service that works against the grid's WinExplorer view. The public methods
 * delegate to private core methods that log, catch exceptions and report success as a bool. Online
 * collection refreshes the grid first and then groups every product held by the product service.
 * Image processing first fills a missing Config from the selector's offline config, then groups
 * only the products it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.CommonFunctions;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.WinExplorer;

internal sealed class DataProcessingService : IDataProcessingService
{
    private readonly ILogger _logger;
    private readonly IProductService _productService;
    private readonly IImageService _imageService;
    private readonly DevExpress.XtraGrid.GridControl _gridControl;
    private readonly WinExplorerView _gridView;

    /// <summary>
    /// All five dependencies are required, and a null argument throws ArgumentNullException at
    /// construction.
    /// </summary>
    internal DataProcessingService(ILogger logger, IProductService productService, IImageService imageService, DevExpress.XtraGrid.GridControl gridControl, WinExplorerView gridView)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _productService = productService ?? throw new ArgumentNullException(nameof(productService));
        _imageService = imageService ?? throw new ArgumentNullException(nameof(imageService));
        _gridControl = gridControl ?? throw new ArgumentNullException(nameof(gridControl));
        _gridView = gridView ?? throw new ArgumentNullException(nameof(gridView));
    }

    public async Task<bool> CollectOnlineDataAsync(bool force)
    {
        return await CollectOnlineDataCoreAsync(force);
    }

    public async Task<bool> ProcessProductImagesAsync(IEnumerable<ProductNew> products, bool reload)
    {
        return await ProcessProductImagesCoreAsync(products, reload);
    }

    public void RefreshGridDataSource()
    {
        RefreshGrid();
    }

    private async Task<bool> CollectOnlineDataCoreAsync(bool force)
    {
        try
        {
            _logger.Debug("Collecting online product data");
            RefreshGrid();

            // Products that share an Image value fall into one group, so three products with the
            // same image reach the downloader as a single group.
            var groups = _productService.Products.GroupBy(x => x.Image);
            _imageService.ImageDownloader(groups, _gridView);
            return true;
        }
        catch (Exception ex)
        {
            // An exception from grouping or the downloader yields false instead of propagating.
            _logger.Error("An error occurred while retrieving online data", ex);
            return false;
        }
    }

    private async Task<bool> ProcessProductImagesCoreAsync(IEnumerable<ProductNew> products, bool reload)
    {
        try
        {
            _logger.Debug("Setting product booleans");

            foreach (var product in products)
            {
                // When reload is true, the first product ends the method with false before any
                // Config is set or any download starts. An empty sequence never reaches this check
                // and goes on to the download.
                if (reload)
                {
                    return false;
                }

                // Only products without a Config receive the shared offline config, and nothing
                // changes while that config is null.
                if (product.Config == null && frmProductSelector.OfflineConfig != null)
                {
                    product.Config = frmProductSelector.OfflineConfig;
                }
            }

            var groups = products.GroupBy(x => x.Image);
            _imageService.ImageDownloader(groups, _gridView);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error("An error occurred while updating product booleans", ex);
            return false;
        }
    }

    private void RefreshGrid()
    {
        try
        {
            _logger.Debug("Refreshing grid datasource");

            // WinForms controls must be updated on their creating thread. Invoke waits for the UI
            // thread to run the refresh, and the return skips the direct calls below.
            if (_gridControl.InvokeRequired)
            {
                _gridControl.Invoke(new MethodInvoker(RefreshGridOnUiThread));
                return;
            }

            _gridControl.RefreshDataSource();
            _gridView.RefreshData();
        }
        catch (Exception ex)
        {
            // Refresh failures are logged and swallowed, so online collection continues after a
            // failed refresh.
            _logger.Error("An error occurred while refreshing grid", ex);
        }
    }

    /// <summary>
    /// Runs the same two refresh calls as the direct path in RefreshGrid, for use through Invoke.
    /// </summary>
    private void RefreshGridOnUiThread()
    {
        _gridControl.RefreshDataSource();
        _gridView.RefreshData();
    }
}
