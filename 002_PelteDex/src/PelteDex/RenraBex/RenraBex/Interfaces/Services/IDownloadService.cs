using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraSplashScreen;
using TelnoBex.Classes;


namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for handling file download operations in the Product Browser
    /// </summary>
    public interface IDownloadService
    {
        /// <summary>
        /// Downloads files for a specific product
        /// </summary>
        /// <param name="product">Product to download files for</param>
        /// <param name="explorer">Windows Explorer view context</param>
        /// <param name="rootDir">Root directory for downloads</param>
        /// <param name="errors">Error collection to add errors to</param>
        void DownloadProductFiles(ProductNew product, WinExplorerView explorer, string rootDir, ref List<string> errors);

        /// <summary>
        /// Orchestrates bulk download operations for multiple products
        /// </summary>
        /// <param name="directory">Download directory</param>
        /// <param name="products">Products to download</param>
        /// <param name="errors">Error collection</param>
        /// <param name="splashScreen">Optional splash screen manager</param>
        void OrchestrateBulkDownload(string directory, BindingList<ProductNew> products, 
            ref List<string> errors, SplashScreenManager splashScreen = null);

        /// <summary>
        /// Downloads selected products with simplified parameters
        /// </summary>
        /// <param name="directory">Download directory</param>
        /// <param name="errors">Error collection</param>
        void DownloadSelectedProducts(string directory, ref List<string> errors);

        /// <summary>
        /// Downloads selected products from a specific grid view
        /// </summary>
        /// <param name="winExplorerView">Grid view containing selections</param>
        /// <param name="allProducts">All available products</param>
        /// <param name="localProducts">Local products collection</param>
        /// <param name="directory">Download directory</param>
        /// <param name="errors">Error collection</param>
        void DownloadSelectedProducts(
            WinExplorerView winExplorerView,
            BindingList<ProductNew> allProducts,
            BindingList<ProductNew> localProducts,
            string directory,
            ref List<string> errors);

        /// <summary>
        /// Downloads selected products from a specific grid view with splash screen
        /// </summary>
        /// <param name="winExplorerView">Grid view containing selections</param>
        /// <param name="allProducts">All available products</param>
        /// <param name="localProducts">Local products collection</param>
        /// <param name="directory">Download directory</param>
        /// <param name="errors">Error collection</param>
        /// <param name="splashScreenManager">Splash screen manager for UI updates</param>
        void DownloadSelectedProducts(
            WinExplorerView winExplorerView,
            BindingList<ProductNew> allProducts,
            BindingList<ProductNew> localProducts,
            string directory,
            ref List<string> errors,
            SplashScreenManager splashScreenManager);

        /// <summary>
        /// Gets or downloads local Revit files for a product
        /// </summary>
        /// <param name="product">Product to get files for</param>
        /// <param name="explorer">Windows Explorer view context</param>
        /// <param name="rootDir">Root directory for files</param>
        /// <param name="errors">Error collection</param>
        /// <returns>Path to the Revit file, or null if not found/downloaded</returns>
        string GetOrDownloadLocalRevitFiles(ProductNew product, WinExplorerView explorer, string rootDir, ref List<string> errors);



        /// <summary>
        /// Updates the product symbol/model with a replacement model
        /// </summary>
        /// <param name="errors">Error collection</param>
        /// <param name="product">Current product</param>
        /// <param name="replacement">Replacement product</param>
        /// <param name="replacementSymbol">Replacement symbol</param>
        /// <returns>List of error messages if any</returns>
        List<string> UpdateProductSymbol(List<string> errors, ProductNew product, ProductNew replacement, string replacementSymbol);
        
        /// <summary>
        /// Sets the local products collection used for bulk update scans
        /// </summary>
        /// <param name="localProducts">Local products to consider for updates</param>
        void SetLocalProducts(BindingList<ProductNew> localProducts);
    }
}
