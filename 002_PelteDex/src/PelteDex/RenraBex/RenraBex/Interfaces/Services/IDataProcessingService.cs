using System.Collections.Generic;
using System.Threading.Tasks;
using Autodesk.Revit.DB;
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for data processing operations
    /// </summary>
    public interface IDataProcessingService
    {
        /// <summary>
        /// Collects online data for available products
        /// </summary>
        /// <returns>True if collection completed successfully</returns>
        Task<bool> CollectOnlineDataAsync(bool formClosing);

        /// <summary>
        /// Processes product images asynchronously
        /// </summary>
        /// <param name="products">Products to process images for</param>
        /// <returns>True if processing completed successfully</returns>
        Task<bool> ProcessProductImagesAsync(IEnumerable<ProductNew> products, bool formClosing);

        /// <summary>
        /// Refreshes the grid data source
        /// </summary>
        void RefreshGridDataSource();
    }
}
