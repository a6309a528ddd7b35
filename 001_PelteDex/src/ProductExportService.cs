/*
 * Writes a sequence of ProductNew records to CSV, XML or JSON files, or loads them into a
 * DataTable. Each format has the base fields Id, Name, Series and Category, and includeExtended
 * adds ProductSystem, State, UpdateAvailable, FamilyName and RevitFullName. Every exporter catches
 * all exceptions and reports failure only as false, or as an empty table, so callers get no error
 * detail. ExportToExcel only swaps the extension for .csv and delegates to ExportToCsv.
 * ExportAsync picks the synchronous exporter by ExportFormat and runs it on a thread-pool task.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;

/// <summary>
/// 产品导出服务实现
/// </summary>
internal sealed class ProductExportService : IExportService
{
    private readonly IProductService _productService;
    private readonly IFilterService _filterService;

    /// <summary>
    /// Both dependencies are required; passing null for either throws ArgumentNullException from
    /// the constructor.
    /// </summary>
    public ProductExportService(IProductService productService, IFilterService filterService)
    {
        _productService = productService ?? throw new ArgumentNullException(nameof(productService));
        _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
    }

    /// <summary>
    /// 导出到Excel（以CSV文件写出）
    /// </summary>
    public bool ExportToExcel(IEnumerable<ProductNew> products, string filePath, bool includeExtended = true)
    {
        try
        {
            // For "out/report.xlsx", GetExtension gives ".xlsx" and Replace produces
            // "out/report.csv". With a path that has no extension, Replace receives an empty old
            // value and throws, so the method returns false.
            return ExportToCsv(products, filePath.Replace(System.IO.Path.GetExtension(filePath), ".csv"), includeExtended);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// 导出到CSV
    /// </summary>
    public bool ExportToCsv(IEnumerable<ProductNew> products, string filePath, bool includeExtended = true)
    {
        try
        {
            // StreamWriter replaces any existing file at filePath. The using block closes the file
            // before true is returned, and an exception in the loop leaves the rows already
            // written in the file.
            using (var writer = new System.IO.StreamWriter(filePath))
            {
                // 写入表头
                if (includeExtended)
                {
                    // The header's column order must match the field order in the data lines
                    // below: nine columns when extended, four otherwise.
                    writer.WriteLine("ID,名称,系列,分类,产品系统,使用状态,可升级,族名称,Revit版本名");
                }
                else
                {
                    writer.WriteLine("ID,名称,系列,分类");
                }

                // 写入数据行
                foreach (var product in products)
                {
                    if (includeExtended)
                    {
                        // Only the text fields go through EscapeCsv, so a comma or quote inside
                        // them stays in one cell; Id, State and UpdateAvailable are written in
                        // their default string form.
                        var line = $"{product.Id},{EscapeCsv(product.Name)},{EscapeCsv(product.Series)},{EscapeCsv(product.Category)}," +
                                 $"{EscapeCsv(product.ProductSystem)},{product.State},{product.UpdateAvailable},{EscapeCsv(product.FamilyName)}," +
                                 $"{EscapeCsv(product.RevitFullName)}";
                        writer.WriteLine(line);
                    }
                    else
                    {
                        var line = $"{product.Id},{EscapeCsv(product.Name)},{EscapeCsv(product.Series)},{EscapeCsv(product.Category)}";
                        writer.WriteLine(line);
                    }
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
    /// 导出到XML
    /// </summary>
    public bool ExportToXml(IEnumerable<ProductNew> products, string filePath, bool includeExtended = true)
    {
        try
        {
            // The whole document is built in memory and saved in one call, so a failure while
            // building writes no file.
            var root = new XElement("Products");

            foreach (var product in products)
            {
                // Id is written as an attribute and the text fields as child elements; a null
                // string becomes an empty element and is not left out.
                var productElement = new XElement("Product",
                    new XAttribute("Id", product.Id),
                    new XElement("Name", product.Name ?? string.Empty),
                    new XElement("Series", product.Series ?? string.Empty),
                    new XElement("Category", product.Category ?? string.Empty)
                );

                if (includeExtended)
                {
                    productElement.Add(
                        new XElement("ProductSystem", product.ProductSystem ?? string.Empty),
                        new XElement("State", product.State),
                        new XElement("UpdateAvailable", product.UpdateAvailable),
                        new XElement("FamilyName", product.FamilyName ?? string.Empty),
                        new XElement("RevitFullName", product.RevitFullName ?? string.Empty)
                    );
                }

                root.Add(productElement);
            }

            // Save writes to filePath and replaces any existing file.
            root.Save(filePath);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// 导出到JSON
    /// </summary>
    public bool ExportToJson(IEnumerable<ProductNew> products, string filePath, bool includeExtended = true)
    {
        try
        {
            // Typing the projection as object lets both anonymous shapes share one list. ToList
            // runs the enumeration inside the try, so an error while reading products is caught
            // here.
            var data = products.Select<ProductNew, object>(product =>
            {
                if (includeExtended)
                {
                    return new
                    {
                        product.Id,
                        Name = product.Name ?? string.Empty,
                        Series = product.Series ?? string.Empty,
                        Category = product.Category ?? string.Empty,
                        ProductSystem = product.ProductSystem ?? string.Empty,
                        product.State,
                        product.UpdateAvailable,
                        FamilyName = product.FamilyName ?? string.Empty,
                        RevitFullName = product.RevitFullName ?? string.Empty
                    };
                }
                else
                {
                    return new
                    {
                        product.Id,
                        Name = product.Name ?? string.Empty,
                        Series = product.Series ?? string.Empty,
                        Category = product.Category ?? string.Empty
                    };
                }
            }).ToList();

            // The anonymous-type property names become the JSON keys, for example {"Id": 5,
            // "Name": "", ...}, indented over several lines.
            var json = JsonConvert.SerializeObject(data, Formatting.Indented);

            System.IO.File.WriteAllText(filePath, json);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// 将产品数据转换为DataTable
    /// </summary>
    public DataTable ConvertProductsToDataTable(IEnumerable<ProductNew> products, bool includeExtended = true)
    {
        try
        {
            var dataTable = new DataTable("Products");

            // 添加列
            dataTable.Columns.Add("Id", typeof(long));
            dataTable.Columns.Add("Name", typeof(string));
            dataTable.Columns.Add("Series", typeof(string));
            dataTable.Columns.Add("Category", typeof(string));

            if (includeExtended)
            {
                dataTable.Columns.Add("ProductSystem", typeof(string));
                // State and UpdateAvailable are bool columns; the values assigned to them in the
                // row loop must be storable as bool.
                dataTable.Columns.Add("State", typeof(bool));
                dataTable.Columns.Add("UpdateAvailable", typeof(bool));
                dataTable.Columns.Add("FamilyName", typeof(string));
                dataTable.Columns.Add("RevitFullName", typeof(string));
            }

            // 添加数据行
            foreach (var product in products)
            {
                var row = dataTable.NewRow();
                row["Id"] = product.Id;
                row["Name"] = product.Name ?? string.Empty;
                row["Series"] = product.Series ?? string.Empty;
                row["Category"] = product.Category ?? string.Empty;

                if (includeExtended)
                {
                    row["ProductSystem"] = product.ProductSystem ?? string.Empty;
                    row["State"] = product.State;
                    row["UpdateAvailable"] = product.UpdateAvailable;
                    row["FamilyName"] = product.FamilyName ?? string.Empty;
                    row["RevitFullName"] = product.RevitFullName ?? string.Empty;
                }

                dataTable.Rows.Add(row);
            }

            return dataTable;
        }
        catch (Exception)
        {
            // On any failure the caller gets a new "Products" table with no columns and no rows,
            // not the partly filled one.
            return new DataTable("Products");
        }
    }

    /// <summary>
    /// 异步导出
    /// </summary>
    public async Task<bool> ExportAsync(IEnumerable<ProductNew> products, string filePath, 
        ExportFormat format, bool includeExtended = true)
    {
        try
        {
            // Task.Run moves the blocking file I/O off the caller's thread. The exporters called
            // here already turn their own exceptions into false.
            return await Task.Run(() =>
            {
                return format switch
                {
                    ExportFormat.Excel => ExportToExcel(products, filePath, includeExtended),
                    ExportFormat.Csv => ExportToCsv(products, filePath, includeExtended),
                    ExportFormat.Xml => ExportToXml(products, filePath, includeExtended),
                    ExportFormat.Json => ExportToJson(products, filePath, includeExtended),
                    _ => false
                };
            });
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// 转义CSV字段
    /// </summary>
    private string EscapeCsv(string field)
    {
        // Null or empty text becomes an empty cell.
        if (string.IsNullOrEmpty(field))
            return string.Empty;

        // A field containing a quote, comma, CR or LF is wrapped in quotes with its inner quotes
        // doubled; for example, a"b,c becomes "a""b,c".
        if (field.Contains("\"") || field.Contains(",") || field.Contains("\n") || field.Contains("\r"))
        {
            return "\"" + field.Replace("\"", "\"\"") + "\"";
        }

        return field;
    }
}
