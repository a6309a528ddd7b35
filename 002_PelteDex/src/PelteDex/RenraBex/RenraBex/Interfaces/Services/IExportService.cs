using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Export format options for product lists
    /// </summary>
    public enum ExportFormat
    {
        /// <summary>
        /// Formats accepted by ExportAsync; each one matches a dedicated ExportTo method below.
        /// </summary>
        Excel,
        Csv,
        Xml,
        Json
    }

    /// <summary>
    /// Interface for exporting product data to various formats
    /// </summary>
    public interface IExportService
    {
        /// <summary>
        /// Exports a collection of products to Excel format
        /// </summary>
        /// <param name="products">The products to export</param>
        /// <param name="filePath">The file path to save to</param>
        /// <param name="includeDetails">Whether to include detailed information</param>
        /// <returns>True if export was successful, false otherwise</returns>
        bool ExportToExcel(IEnumerable<ProductNew> products, string filePath, bool includeDetails = true);

        /// <summary>
        /// Exports a collection of products to CSV format
        /// </summary>
        /// <param name="products">The products to export</param>
        /// <param name="filePath">The file path to save to</param>
        /// <param name="includeDetails">Whether to include detailed information</param>
        /// <returns>True if export was successful, false otherwise</returns>
        bool ExportToCsv(IEnumerable<ProductNew> products, string filePath, bool includeDetails = true);

        /// <summary>
        /// Exports a collection of products to XML format
        /// </summary>
        /// <param name="products">The products to export</param>
        /// <param name="filePath">The file path to save to</param>
        /// <param name="includeDetails">Whether to include detailed information</param>
        /// <returns>True if export was successful, false otherwise</returns>
        bool ExportToXml(IEnumerable<ProductNew> products, string filePath, bool includeDetails = true);

        /// <summary>
        /// Exports a collection of products to JSON format
        /// </summary>
        /// <param name="products">The products to export</param>
        /// <param name="filePath">The file path to save to</param>
        /// <param name="includeDetails">Whether to include detailed information</param>
        /// <returns>True if export was successful, false otherwise</returns>
        bool ExportToJson(IEnumerable<ProductNew> products, string filePath, bool includeDetails = true);

        /// <summary>
        /// Converts a collection of products to a DataTable
        /// </summary>
        /// <param name="products">The products to convert</param>
        /// <param name="includeDetails">Whether to include detailed information</param>
        /// <returns>DataTable representation of the products</returns>
        DataTable ConvertProductsToDataTable(IEnumerable<ProductNew> products, bool includeDetails = true);

        /// <summary>
        /// Asynchronously exports a collection of products to the specified format
        /// </summary>
        /// <param name="products">The products to export</param>
        /// <param name="filePath">The file path to save to</param>
        /// <param name="format">The export format</param>
        /// <param name="includeDetails">Whether to include detailed information</param>
        /// <returns>Task containing true if export was successful, false otherwise</returns>
        Task<bool> ExportAsync(IEnumerable<ProductNew> products, string filePath, ExportFormat format, bool includeDetails = true);
    }
}
