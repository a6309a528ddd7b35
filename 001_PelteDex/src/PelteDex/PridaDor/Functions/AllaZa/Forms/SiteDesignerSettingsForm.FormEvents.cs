/*
 * Form helpers that reload SVG images, apply the design standard and load cached products for
 * revitDocument, pick out unplaced items and products of the current scenario, refresh the view
 * and restore the earlier window state.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
    using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
    using TelnoBex.Classes;
    using DevExpress.XtraBars.Ribbon;

    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        #region Form Events

        private void ReloadItems()
        {
            LoadSvgImages();
        }

        private void LoadSettings()
        {
            ApplyDesignStandard(revitDocument);
        }

        /// <summary>
        /// Loads the product list from the cache.
        /// </summary>
        private void LoadProducts2()
        {
            // Replaces _products with the cache's binding list for revitDocument.
            _products = SDCache.GetProductsBindingList(revitDocument);
        }

        /// <summary>
        /// Whether the item has no element and is not the previous item
        /// </summary>
        private bool IsUnplacedItem(SiteDesignerSettingsItem arg)
        {
            // ReferenceEquals compares instances, so an equal but separate copy of previousItem
            // still counts as unplaced.
            return !arg.SettingsItem.ElementId.HasValue && !ReferenceEquals(arg, previousItem);
        }

        private bool MatchesActiveSystem(ProductNew product)
        {
            // A null ProductSystem gives null, which matches only when currentScenario is null;
            // only the product side is lowercased.
            var productSystemLower = product.ProductSystem?.ToLower();
            return (productSystemLower == currentScenario);
        }

        private void ResetView()
        {
            RefreshSettingsView();
        }

        private void RestoreWindowState2()
        {
            WindowState = previousWindowState;
            // Clearing pendingRefresh after restoring the window state marks the deferred refresh
            // as handled.
            pendingRefresh = false;
        }
        #endregion
    }
}
