/*
 * Writes product lists to files in CSV, XML or JSON form, or builds a DataTable from them, with an
 * includeDetails flag that adds five extra fields to every format. Each public method catches
 * every exception and reports failure as false, or as an empty table. ExportAsync runs one of the
 * synchronous exporters on a thread-pool thread, chosen by format, and the Excel path is the CSV
 * writer run on a rewritten file name. CSV text fields go through CsvEscape, while XML, JSON and
 * the table replace null strings with empty ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using System.Data;
using TelnoBex.Classes;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;

/// <summary>
/// Service for exporting product data to various formats
/// </summary>
internal sealed class ProductExportService : IExportService
{
    /// <summary>
    /// Both services are checked for null in the constructor but are not read by any method shown
    /// here.
    /// </summary>
    private readonly IProductService _productService;
    private readonly IFilterService _filterService;

    /// <summary>
    /// Initializes a new instance of the ProductExportService
    /// </summary>
    public ProductExportService(IProductService productService, IFilterService filterService)
    {
        _productService = productService ?? throw new ArgumentNullException(nameof(productService));
        _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
    }

    /// <summary>
    /// Export products for Excel using the CSV writer
    /// </summary>
    /// <param name="products">Products to export</param>
    /// <param name="filePath">Output file path</param>
    /// <param name="includeDetails">Include detailed properties</param>
    /// <returns>True if export successful</returns>
    public bool ExportToExcel(IEnumerable<ProductNew> products, string filePath, bool includeDetails = true)
    {
        try
        {
            // The path has one looked-up string replaced by another, and the CSV exporter then
            // writes to that path. A null filePath makes Replace throw, and the catch below turns
            // that into false.
            return ExportToCsv(products, filePath.Replace(StringTable.Get(-1962548399), StringTable.Get(-1962548435)), includeDetails);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Export products to CSV format
    /// </summary>
    /// <param name="products">Products to export</param>
    /// <param name="filePath">Output file path</param>
    /// <param name="includeDetails">Include detailed properties</param>
    /// <returns>True if export successful</returns>
    public bool ExportToCsv(IEnumerable<ProductNew> products, string filePath, bool includeDetails = true)
    {
        try
        {
            // The using declaration disposes the writer when the method returns, which flushes
            // buffered rows. The StreamWriter constructor overwrites an existing file. If an
            // exception occurs midway, the rows written so far can remain on disk even though the
            // method returns false.
            using var writer = new StreamWriter(filePath);
            
            // Write header
            if (includeDetails)
            {
                // The header names must stay in the same order as the fields written for each row
                // below, or the columns will not line up.
                writer.WriteLine("ID,Name,Series,Category,System,State,Update Available,Family,Revit File");
            }
            else
            {
                writer.WriteLine("ID,Name,Series,Category");
            }

            // Write data
            foreach (var product in products)
            {
                if (includeDetails)
                {
                    // Id, State and UpdateAvailable are written as they are, without escaping.
                    // Only the text fields pass through CsvEscape, so a null name gives an empty
                    // field between two commas.
                    writer.WriteLine($"{product.Id},{CsvEscape(product.Name)},{CsvEscape(product.Series)}," +
                                   $"{CsvEscape(product.Category)},{CsvEscape(product.ProductSystem)}," +
                                   $"{product.State},{product.UpdateAvailable}," +
                                   $"{CsvEscape(product.FamilyName)},{CsvEscape(product.RevitFullName)}");
                }
                else
                {
                    writer.WriteLine($"{product.Id},{CsvEscape(product.Name)},{CsvEscape(product.Series)},{CsvEscape(product.Category)}");
                }
            }

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Export products to XML format
    /// </summary>
    /// <param name="products">Products to export</param>
    /// <param name="filePath">Output file path</param>
    /// <param name="includeDetails">Include detailed properties</param>
    /// <returns>True if export successful</returns>
    public bool ExportToXml(IEnumerable<ProductNew> products, string filePath, bool includeDetails = true)
    {
        try
        {
            // The whole document is built in memory and saved only at the end, so an exception
            // while reading products leaves no file at all.
            var root = new XElement("Products");

            foreach (var product in products)
            {
                // Id becomes an attribute and the other fields become child elements. A null
                // string is replaced with an empty string, so the element is written with no
                // content instead of being left out.
                var productElement = new XElement("Product",
                    new XAttribute("Id", product.Id),
                    new XElement("Name", product.Name ?? string.Empty),
                    new XElement("Series", product.Series ?? string.Empty),
                    new XElement("Category", product.Category ?? string.Empty)
                );

                if (includeDetails)
                {
                    productElement.Add(
                        new XElement("System", product.ProductSystem ?? string.Empty),
                        new XElement("State", product.State),
                        new XElement("UpdateAvailable", product.UpdateAvailable),
                        new XElement("Family", product.FamilyName ?? string.Empty),
                        new XElement("RevitFile", product.RevitFullName ?? string.Empty)
                    );
                }

                root.Add(productElement);
            }

            // XElement.Save writes the tree to the path, replacing any existing file.
            root.Save(filePath);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Export products to JSON format
    /// </summary>
    /// <param name="products">Products to export</param>
    /// <param name="filePath">Output file path</param>
    /// <param name="includeDetails">Include detailed properties</param>
    /// <returns>True if export successful</returns>
    public bool ExportToJson(IEnumerable<ProductNew> products, string filePath, bool includeDetails = true)
    {
        try
        {
            // Both anonymous types are cast to object so the two branches of the conditional share
            // one type. ToList enumerates the products inside the try, so errors from the source
            // are caught here.
            var exportData = products.Select(p => includeDetails
                ? (object)new
                {
                    id = p.Id,
                    name = p.Name ?? string.Empty,
                    series = p.Series ?? string.Empty,
                    category = p.Category ?? string.Empty,
                    system = p.ProductSystem ?? string.Empty,
                    state = p.State,
                    updateAvailable = p.UpdateAvailable,
                    family = p.FamilyName ?? string.Empty,
                    revitFile = p.RevitFullName ?? string.Empty
                }
                : new
                {
                    id = p.Id,
                    name = p.Name ?? string.Empty,
                    series = p.Series ?? string.Empty,
                    category = p.Category ?? string.Empty
                }
            ).ToList();

            // Indented formatting puts each product on its own lines. The lower-case property
            // names become the JSON keys.
            var json = JsonConvert.SerializeObject(exportData, Formatting.Indented);
            File.WriteAllText(filePath, json);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Convert products to DataTable format
    /// </summary>
    /// <param name="products">Products to convert</param>
    /// <param name="includeDetails">Include detailed properties</param>
    /// <returns>DataTable with product data</returns>
    public DataTable ConvertProductsToDataTable(IEnumerable<ProductNew> products, bool includeDetails = true)
    {
        try
        {
            var dataTable = new DataTable("Products");

            // Always add basic columns
            dataTable.Columns.Add("Id", typeof(long));
            // These four columns exist whether or not details are requested, so callers can always
            // rely on Id, Name, Series and Category.
            dataTable.Columns.Add("Name", typeof(string));
            dataTable.Columns.Add("Series", typeof(string));
            dataTable.Columns.Add("Category", typeof(string));

            // Add detailed columns if requested
            if (includeDetails)
            {
                dataTable.Columns.Add("System", typeof(string));
                // State and UpdateAvailable are typed bool. Assigning a value that the DataTable
                // cannot convert throws, and the catch then returns an empty table.
                dataTable.Columns.Add("State", typeof(bool));
                dataTable.Columns.Add("UpdateAvailable", typeof(bool));
                dataTable.Columns.Add("Family", typeof(string));
                dataTable.Columns.Add("RevitFile", typeof(string));
            }

            foreach (var product in products)
            {
                // NewRow creates a row with this table's columns, but the row is not part of the
                // table until Rows.Add is called below.
                var row = dataTable.NewRow();
                row["Id"] = product.Id;
                row["Name"] = product.Name ?? string.Empty;
                row["Series"] = product.Series ?? string.Empty;
                row["Category"] = product.Category ?? string.Empty;

                // The detail columns are filled only when they were added above. Writing to them
                // without the flag would throw because the columns would not exist.
                if (includeDetails)
                {
                    row["System"] = product.ProductSystem ?? string.Empty;
                    row["State"] = product.State;
                    row["UpdateAvailable"] = product.UpdateAvailable;
                    row["Family"] = product.FamilyName ?? string.Empty;
                    row["RevitFile"] = product.RevitFullName ?? string.Empty;
                }

                dataTable.Rows.Add(row);
            }

            // The fallback in the catch block is a new table with no columns and no rows, not the
            // partly filled one. Callers should not assume the basic columns exist after a
            // failure.
            return dataTable;
        }
        catch (Exception)
        {
            // Return empty table on error
            return new DataTable("Products");
        }
    }

    /// <summary>
    /// Async version of export to any format
    /// </summary>
    /// <param name="products">Products to export</param>
    /// <param name="filePath">Output file path</param>
    /// <param name="format">Export format</param>
    /// <param name="includeDetails">Include detailed properties</param>
    /// <returns>True if export successful</returns>
    public async Task<bool> ExportAsync(IEnumerable<ProductNew> products, string filePath, ExportFormat format, bool includeDetails = true)
    {
        try
        {
            // The chosen exporter runs synchronously on a thread-pool thread, and the products
            // sequence is enumerated there. Each exporter already catches its own errors, so the
            // result is normally its true or false.
            return await Task.Run(() =>
            {
                switch (format)
                {
                    case ExportFormat.Excel:
                        return ExportToExcel(products, filePath, includeDetails);
                    case ExportFormat.Csv:
                        return ExportToCsv(products, filePath, includeDetails);
                    case ExportFormat.Xml:
                        return ExportToXml(products, filePath, includeDetails);
                    case ExportFormat.Json:
                        return ExportToJson(products, filePath, includeDetails);
                    default:
                        // A format value outside the four handled cases produces false without
                        // touching the file system.
                        return false;
                }
            });
        }
        catch (Exception)
        {
            return false;
        }
    }

    #region Private Methods

    /// <summary>
    /// Escape value for CSV format
    /// </summary>
    private string CsvEscape(string? value)
    {
        // A null or empty value becomes an empty field.
        if (string.IsNullOrEmpty(value))
            return string.Empty;
        
        // A value containing a comma, a double quote, a newline or the looked-up string is wrapped
        // in quotes.
        if (value.Contains(",") || value.Contains("\"") || value.Contains("\n") || value.Contains(StringTable.Get(-1962546065)))
        {
            // Embedded quotes are doubled inside the wrapping quotes. For example, a,"b" becomes
            // "a,""b""", which a CSV reader reads back as a,"b".
            return $"\"{value.Replace("\"", "\"\"")}\"";
        }
        
        // Values without special characters are returned unchanged, so plain names stay unquoted
        // in the output.
        return value;
    }

    #endregion
}
