/*
 * Writes a sequence of ProductNew records to disk as CSV, XML or JSON, or loads them into an
 * in-memory DataTable. ExportAsync picks the matching synchronous writer from an ExportFormat
 * value and runs it on a thread-pool thread. Each method reads the includeHeaders flag as a choice
 * between the four core fields (Id, Name, Series, Category) and those four plus five extended
 * fields. The Excel path only renames the target to .csv and reuses the CSV writer, whose text
 * fields pass through EscapeCsv. The export methods catch their exceptions: file writers report
 * false and the table builder returns an empty table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using Newtonsoft.Json;

/// <summary>
/// Implementation of export functionality for product data
/// </summary>
internal sealed class ProductExporter : IExportService
{
    private readonly IProductService _productService;
    private readonly IFilterService _filterService;

    public ProductExporter(
        IProductService productService,
        IFilterService filterService)
    {
        // Both dependencies are required, and a null argument fails construction with
        // ArgumentNullException.
        _productService = productService ?? throw new ArgumentNullException(nameof(productService));
        _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
    }

    /// <summary>
    /// Export a collection of products to Excel. The data is written as CSV,
    /// with the file extension changed to .csv.
    /// </summary>
    public bool ExportToExcel(IEnumerable<ProductNew> products, string filePath, bool includeHeaders = true)
    {
        // Write as CSV with .csv extension replacement.
        try
        {
            // For example, report.xlsx becomes report.csv, and a path with no extension gains
            // .csv. The file holds plain comma-separated text.
            var csvPath = Path.ChangeExtension(filePath, ".csv");
            return ExportToCsv(products, csvPath, includeHeaders);
        }
        catch (Exception)
        {
            // Reached when the path itself is rejected, because ExportToCsv already turns its own
            // failures into false.
            return false;
        }
    }

    /// <summary>
    /// Export a collection of products to CSV file
    /// </summary>
    public bool ExportToCsv(IEnumerable<ProductNew> products, string filePath, bool includeHeaders = true)
    {
        try
        {
            // StreamWriter creates or overwrites the file. The using declaration closes it when
            // the method leaves, including when an exception leaves the try.
            using var writer = new StreamWriter(filePath);

            // Write headers if requested
            if (includeHeaders)
            {
                // includeHeaders does not suppress the header line. True writes all nine column
                // names and false writes only the four core names, matching the row layout chosen
                // below.
                writer.WriteLine("Id,Name,Series,Category,ProductSystem,State,UpdateAvailable,FamilyName,RevitFullName");
            }
            else
            {
                writer.WriteLine("Id,Name,Series,Category");
            }

            // Write data
            foreach (var product in products)
            {
                // The same flag picks the row layout, so each row has as many fields as the
                // header. Id, State and UpdateAvailable go through plain interpolation without
                // escaping.
                if (includeHeaders)
                {
                    writer.WriteLine($"{product.Id},{EscapeCsv(product.Name)},{EscapeCsv(product.Series)}," +
                                    $"{EscapeCsv(product.Category)},{EscapeCsv(product.ProductSystem)}," +
                                    $"{product.State},{product.UpdateAvailable},{EscapeCsv(product.FamilyName)}," +
                                    $"{EscapeCsv(product.RevitFullName)}");
                }
                else
                {
                    writer.WriteLine($"{product.Id},{EscapeCsv(product.Name)},{EscapeCsv(product.Series)}," +
                                    $"{EscapeCsv(product.Category)}");
                }
            }

            // Reaching here means every product was written. An exception partway through leaves a
            // partly written file and returns false.
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Export a collection of products to XML file
    /// </summary>
    public bool ExportToXml(IEnumerable<ProductNew> products, string filePath, bool includeHeaders = true)
    {
        try
        {
            // The whole document is built in memory before saving, so nothing is written if
            // reading the products fails.
            var xml = new XElement("Products");

            foreach (var product in products)
            {
                // Id is an attribute and the text fields are child elements. Null strings become
                // empty elements so every Product carries the same elements.
                var productElement = new XElement("Product",
                    new XAttribute("Id", product.Id),
                    new XElement("Name", product.Name ?? string.Empty),
                    new XElement("Series", product.Series ?? string.Empty),
                    new XElement("Category", product.Category ?? string.Empty));

                if (includeHeaders)
                {
                    // Extended fields are appended after the core ones, keeping the element order
                    // fixed across products.
                    productElement.Add(
                        new XElement("ProductSystem", product.ProductSystem ?? string.Empty),
                        new XElement("State", product.State),
                        new XElement("UpdateAvailable", product.UpdateAvailable),
                        new XElement("FamilyName", product.FamilyName ?? string.Empty),
                        new XElement("RevitFullName", product.RevitFullName ?? string.Empty));
                }

                xml.Add(productElement);
            }

            // Save writes the document to filePath, replacing any existing file.
            xml.Save(filePath);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Export a collection of products to JSON file
    /// </summary>
    public bool ExportToJson(IEnumerable<ProductNew> products, string filePath, bool includeHeaders = true)
    {
        try
        {
            // Each item is cast to object so both anonymous shapes fit one conditional expression.
            // ToList enumerates products once, inside the try.
            var jsonData = products.Select(p => includeHeaders
                ? (object)new
                {
                    p.Id,
                    Name = p.Name ?? string.Empty,
                    Series = p.Series ?? string.Empty,
                    Category = p.Category ?? string.Empty,
                    ProductSystem = p.ProductSystem ?? string.Empty,
                    p.State,
                    p.UpdateAvailable,
                    FamilyName = p.FamilyName ?? string.Empty,
                    RevitFullName = p.RevitFullName ?? string.Empty
                }
                : (object)new
                {
                    p.Id,
                    Name = p.Name ?? string.Empty,
                    Series = p.Series ?? string.Empty,
                    Category = p.Category ?? string.Empty
                }).ToList();

            // The JSON keys come from the anonymous type members, so they match the CSV header
            // names. The output is indented.
            var json = JsonConvert.SerializeObject(jsonData, Formatting.Indented);
            File.WriteAllText(filePath, json);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Convert products collection to a DataGrid-friendly DataTable
    /// </summary>
    public DataTable ConvertProductsToDataTable(IEnumerable<ProductNew> products, bool includeHeaders = true)
    {
        try
        {
            // Named Products, like the empty table returned from the catch.
            var dataTable = new DataTable("Products");

            // Core columns
            dataTable.Columns.Add("Id", typeof(long));
            dataTable.Columns.Add("Name", typeof(string));
            dataTable.Columns.Add("Series", typeof(string));
            dataTable.Columns.Add("Category", typeof(string));

            if (includeHeaders)
            {
                // Extended columns
                dataTable.Columns.Add("ProductSystem", typeof(string));
                // State and UpdateAvailable are typed bool, so a value that cannot be stored as
                // bool throws when assigned and falls to the catch.
                dataTable.Columns.Add("State", typeof(bool));
                dataTable.Columns.Add("UpdateAvailable", typeof(bool));
                dataTable.Columns.Add("FamilyName", typeof(string));
                dataTable.Columns.Add("RevitFullName", typeof(string));
            }

            foreach (var product in products)
            {
                var row = dataTable.NewRow();

                row["Id"] = product.Id;
                // Null text becomes an empty string rather than DBNull, so grid cells show blank
                // text.
                row["Name"] = product.Name ?? string.Empty;
                row["Series"] = product.Series ?? string.Empty;
                row["Category"] = product.Category ?? string.Empty;

                if (includeHeaders)
                {
                    row["ProductSystem"] = product.ProductSystem ?? string.Empty;
                    row["State"] = product.State;
                    row["UpdateAvailable"] = product.UpdateAvailable;
                    row["FamilyName"] = product.FamilyName ?? string.Empty;
                    row["RevitFullName"] = product.RevitFullName ?? string.Empty;
                }

                // If a later product fails, the rows built so far are lost, because the catch
                // returns a new table without columns or rows.
                dataTable.Rows.Add(row);
            }

            return dataTable;
        }
        catch (Exception)
        {
            // Return an empty table if something goes wrong
            return new DataTable("Products");
        }
    }

    /// <summary>
    /// Async export products to the specified format. Returns true on success.
    /// </summary>
    public async Task<bool> ExportAsync(IEnumerable<ProductNew> products, string filePath, ExportFormat format, bool includeHeaders = true)
    {
        try
        {
            // Offload blocking file IO to thread pool
            return await Task.Run(() =>
            {
                // Each branch calls a synchronous writer that already catches its own exceptions.
                // An ExportFormat value without a case returns false. The Excel branch writes to
                // the .csv sibling of filePath, not to filePath itself.
                switch (format)
                {
                    case ExportFormat.Excel:
                        return ExportToExcel(products, filePath, includeHeaders);
                    case ExportFormat.Csv:
                        return ExportToCsv(products, filePath, includeHeaders);
                    case ExportFormat.Xml:
                        return ExportToXml(products, filePath, includeHeaders);
                    case ExportFormat.Json:
                        return ExportToJson(products, filePath, includeHeaders);
                    default:
                        return false;
                }
            });
        }
        catch (Exception)
        {
            // Catches anything raised while scheduling or awaiting the task, so callers only ever
            // see a boolean.
            return false;
        }
    }

    /// <summary>
    /// Quotes a field only when it contains a comma, double quote, CR or LF, and doubles any inner
    /// quotes. For example, a"b,c contains a comma, so it becomes "a""b,c". Null and empty both
    /// give an empty field, so the two cannot be told apart in the output.
    /// </summary>
    private string EscapeCsv(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        // If the value contains commas, quotes, or newlines, wrap it in quotes
        if (value.Contains(',') || value.Contains('"') || value.Contains('\n') || value.Contains('\r'))
        {
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        return value;
    }
}
