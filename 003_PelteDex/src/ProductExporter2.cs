using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using PelteDex.ZalbeNo.Core.Services;
using TelnoBex.Classes;
using DevExpress.Export;
using DevExpress.Spreadsheet;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using log4net;

/// <summary>
/// Сервис для экспорта данных в Excel
/// </summary>
internal sealed class ProductExporter2 : ExportServiceBase
{
    private readonly ILog _log;

    internal ProductExporter2()
    {
        _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Экспортировать продукты в Excel файл
    /// </summary>
    /// <param name="products">Список продуктов для экспорта</param>
    /// <param name="filePath">Путь к файлу для сохранения</param>
    /// <param name="treeList">TreeList для получения информации о колонках</param>
    public void ExportProductsToExcel(List<ProductNew> products, string filePath, TreeList treeList)
    {
        // Every failure is logged and then rethrown, so the caller still sees the original
        // exception.
        try
        {
            // Валидация входных данных
            var validation = ValidateExport(products, filePath);
            if (!validation.IsValid)
            {
                // Validation returns on the first error, so this message normally holds one entry;
                // warnings do not block the export.
                throw new ArgumentException("Ошибки валидации: " + string.Join("; ", validation.ValidationErrors));
            }
            
            // Подготавливаем данные
            var exportProducts = PrepareProductsForExport(products);
            
            // Reached when the list holds only nulls or category rows, which validation reports
            // only as a warning.
            if (exportProducts.Count == 0)
            {
                throw new InvalidOperationException("Нет изделий для экспорта после фильтрации");
            }
            
            // Создаем GridControl для экспорта
            var gridControl = CreateGridControl(exportProducts);
            
            try
            {
                // Применяем настройки из TreeList
                ConfigureGridColumns(gridControl, treeList);
                
                // Экспортируем в Excel
                ExportToXlsxFile(gridControl, filePath);
            }
            finally
            {
                // The grid is created without a parent form, so it must be disposed here even when
                // column setup or export throws.
                gridControl?.Dispose();
            }
            
            _log.Info($"Успешно экспортировано изделий в файл: {filePath}");
        }
        catch (Exception ex)
        {
            _log.Error($"Ошибка при экспорте в Excel: {ex.Message}", ex);
            throw;
        }
    }
    
    /// <summary>
    /// Валидировать данные для экспорта
    /// </summary>
    /// <param name="products">Список продуктов</param>
    /// <param name="filePath">Путь к файлу</param>
    /// <returns>Результат валидации</returns>
    public ExportValidationResult ValidateExport(List<ProductNew> products, string filePath)
    {
        // Checks run in order and stop at the first error; overwrite and category-only cases are
        // added as warnings only.
        var result = new ExportValidationResult { IsValid = true };
        
        // Проверка продуктов
        if (products == null || products.Count == 0)
        {
            result.IsValid = false;
            result.ValidationErrors.Add("Список продуктов пуст");
            return result;
        }
        
        // Проверка пути к файлу
        if (string.IsNullOrWhiteSpace(filePath))
        {
            result.IsValid = false;
            result.ValidationErrors.Add("Путь к файлу не указан");
            return result;
        }
        
        // Проверка возможности создания файла
        var directory = Path.GetDirectoryName(filePath);
        // A bare file name gives an empty directory, which is accepted and resolves against the
        // current directory.
        if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
        {
            result.IsValid = false;
            result.ValidationErrors.Add($"Папка не существует: {directory}");
            return result;
        }
        
        // Проверка количества изделий
        var exportableCount = products.Where(p => p != null && !p.IsCategory).ToList().Count;
        if (exportableCount == 0)
        {
            result.Warnings.Add("Нет изделий для экспорта (только категории)");
        }
        
        // Проверка перезаписи файла
        if (File.Exists(filePath))
        {
            result.Warnings.Add($"Файл будет перезаписан: {filePath}");
        }
        
        return result;
    }
    
    /// <summary>
    /// Получить статистику экспорта
    /// </summary>
    /// <param name="products">Список продуктов</param>
    /// <returns>Статистика экспорта</returns>
    public ExportStatistics ComputeStatistics(List<ProductNew> products)
    {
        // Null input yields default statistics; null entries count toward TotalProducts but toward
        // no other counter.
        var stats = new ExportStatistics();
        
        if (products == null)
            return stats;
            
        stats.TotalProducts = products.Count;
        stats.CategoryItems = products.Count(p => p != null && p.IsCategory);
        stats.ExportableProducts = products.Count(p => p != null && !p.IsCategory);
        stats.ProductsWithSymbols = products.Count(p => 
            p != null && !p.IsCategory && p.SelectedSymbol != null);
        stats.ProductsWithoutSymbols = products.Count(p => 
            p != null && !p.IsCategory && p.SelectedSymbol == null);
        // Family names are distinct and sorted, and empty names are left out, so the count can be
        // lower than ExportableProducts.
        stats.ProductFamilies = products
            .Where(p => p != null && !p.IsCategory && !string.IsNullOrEmpty(p.FamilyName))
            .Select(p => p.FamilyName)
            .Distinct()
            .OrderBy(f => f)
            .ToList();
            
        return stats;
    }

    /// <summary>
    /// Подготовить продукты для экспорта
    /// </summary>
    /// <param name="products">Исходный список продуктов</param>
    /// <returns>Отфильтрованный и отсортированный список</returns>
    private List<ProductNew> PrepareProductsForExport(List<ProductNew> products)
    {
        // Sorting is by family and then by name, and this order becomes the row order in the
        // workbook.
        return products
            .Where(p => p != null && !p.IsCategory)
            .OrderBy(p => p.FamilyName)
            .ThenBy(p => p.Name)
            .ToList();
    }

    /// <summary>
    /// Создать GridControl для экспорта данных
    /// </summary>
    /// <param name="products">Список продуктов</param>
    /// <returns>Настроенный GridControl</returns>
    private GridControl CreateGridControl(List<ProductNew> products)
    {
        var gridControl = new GridControl();
        // A standalone grid has no form to supply a BindingContext, so one is set before the data
        // source is bound.
        gridControl.BindingContext = new System.Windows.Forms.BindingContext();
        
        var gridView = new GridView(gridControl);
        gridControl.MainView = gridView;
        gridControl.ViewCollection.Add(gridView);

        // Отключаем автоматическое создание колонок
        gridView.OptionsBehavior.AutoPopulateColumns = false;

        // Привязываем данные, исключая категории
        var exportableProducts = products.Where(p => !p.IsCategory).ToList();
        // The list is filtered again here, so this method does not rely on its caller having
        // removed category rows.
        gridControl.DataSource = new BindingList<ProductNew>(exportableProducts);
        
        // ВАЖНО: Принудительно инициализируем DataController
        gridControl.ForceInitialize();
        
        // ВАЖНО: Создаем колонки из свойств данных если их нет в TreeList
        gridView.PopulateColumns();
        
        // ВАЖНО: Обновляем данные в представлении
        gridView.RefreshData();

        return gridControl;
    }

    /// <summary>
    /// Настроить колонки в соответствии с настройками TreeList
    /// </summary>
    /// <param name="gridControl">GridControl для настройки</param>
    /// <param name="treeList">Источник настроек</param>
    private void ConfigureGridColumns(GridControl gridControl, TreeList treeList)
    {
        // Columns built by PopulateColumns are cleared here, so only the visible TreeList columns
        // reach the file.
        var gridView = gridControl.MainView as GridView;
        if (gridView == null)
            return;

        // Очищаем существующие колонки
        gridView.Columns.Clear();

        // Получаем видимые колонки из TreeList, отсортированные по VisibleIndex
        var visibleColumns = treeList.Columns
            .Cast<TreeListColumn>()
            .Where(col => col.Visible)
            .OrderBy(col => col.VisibleIndex)
            .ToList();

        // Создаем колонки в GridControl согласно настройкам TreeList
        foreach (var treeColumn in visibleColumns)
        {
            var gridColumn = new DevExpress.XtraGrid.Columns.GridColumn
            {
                // Используем Caption из TreeList, если есть, иначе FieldName
                Caption = !string.IsNullOrWhiteSpace(treeColumn.Caption) ? 
                    treeColumn.Caption : treeColumn.FieldName,
                Visible = true,
                VisibleIndex = treeColumn.VisibleIndex
            };

            // ОБРАБОТКА SymbolName - используем non-bound поле
            if (treeColumn.FieldName == "SymbolName")
            {
                // Создаем колонку без привязки к свойству
                gridColumn.FieldName = "DisplaySymbolName";
                // SymbolName is not read from a property; its value is filled per row by the
                // CustomUnboundColumnData handler below.
                gridColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            }
            else
            {
                // ВАЖНО: Используем FieldName точно как он есть в TreeList
                gridColumn.FieldName = treeColumn.FieldName;
            }

            gridView.Columns.Add(gridColumn);
        }

        // ВАЖНО: Устанавливаем обработчик для non-bound полей
        gridView.CustomUnboundColumnData += (sender, e) =>
        {
            // Only reads are handled; rows with no SelectedSymbol get an empty string rather than
            // null.
            if (e.Column.FieldName == "DisplaySymbolName" && e.IsGetData)
            {
                var product = e.Row as ProductNew;
                if (product != null)
                {
                    e.Value = product.SelectedSymbol?.SymbolName ?? string.Empty;
                }
            }
        };

        // Отключаем возможность изменения макета
        gridView.OptionsView.ShowGroupPanel = false;
        gridView.OptionsCustomization.AllowGroup = false;
        gridView.OptionsCustomization.AllowSort = true;
        gridView.OptionsCustomization.AllowFilter = false;
        
        // ВАЖНО: Обновляем данные после настройки колонок
        gridView.RefreshData();
        
        // Устанавливаем автоподбор ширины колонок
        gridView.BestFitColumns();
    }

    /// <summary>
    /// Экспортировать GridControl в Excel файл
    /// </summary>
    /// <param name="gridControl">GridControl для экспорта</param>
    /// <param name="filePath">Путь к файлу</param>
    private void ExportToXlsxFile(GridControl gridControl, string filePath)
    {
        var gridView = gridControl.MainView as GridView;
        if (gridView == null)
            throw new InvalidOperationException("Не удалось получить GridView для экспорта");

        // Настраиваем параметры экспорта Excel
        var excelOptions = new XlsxExportOptionsEx()
        {
            AllowGrouping = DevExpress.Utils.DefaultBoolean.False,
            TextExportMode = TextExportMode.Value, // Экспорт значений ячеек
            ExportType = DevExpress.Export.ExportType.DataAware
        };

        // Удаляем существующий файл если он есть
        if (File.Exists(filePath))
        {
            // The file is deleted before export, so if the export then fails, the previous file is
            // already gone.
            File.Delete(filePath);
        }

        // Подгоняем колонки перед экспортом для лучшего отображения
        gridView.BestFitColumns(true);
        
        // Экспортируем в Excel
        gridView.ExportToXlsx(filePath, excelOptions);
        
        // Автоподбор ширины колонок через Spreadsheet API
        var workbook = new Workbook();
        // The saved file is reopened so the Spreadsheet API can size its columns. For example,
        // with 5 grid columns AutoFit covers indexes 0 to 4.
        workbook.LoadDocument(filePath);
        var worksheet = workbook.Sheets[0] as Worksheet;
        worksheet.Columns.AutoFit(0, gridView.Columns.Count - 1);
        workbook.SaveDocument(filePath);
    }
}
