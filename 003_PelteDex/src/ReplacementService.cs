/*
 * Turns a product picked for replacement into that product plus one symbol name. The public entry
 * point wraps the internal flow so that any exception is logged and added to the caller's error
 * list instead of being thrown. The internal flow first downloads the selected products unless
 * read-only, then takes the first local product and gets a local RVT path for it. It reads symbol
 * names from a ".ree" file next to that RVT and shows a modal chooser only when there is more than
 * one name. A null result means no usable product or file; an empty symbol string means the
 * product was found but had no symbols.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using PelteDex.RenraBex;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.WinExplorer;
using log4net;
using System.Reflection;

/// <summary>
/// Servicio para reemplazo de símbolos y relaciones de texto
/// </summary>
internal sealed class ReplacementService : IReplacementService
{
    /// <summary>
    /// Every use of this logger goes through a null-conditional call, so a null logger only
    /// silences messages, while the log4net logger below always writes.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Unlike the logger, the download service is called without a null check.
    /// </summary>
    private readonly IDownloadService _downloadService;

    internal ReplacementService(ILogger logger, IDownloadService downloadService)
    {
        _logger = logger;
        _downloadService = downloadService;
    }

    /// <summary>
    /// Manejador de seguridad para procesar la selección de reemplazo de forma segura
    /// </summary>
    public (ProductNew Product, string SelectedSymbol)? ProcessReplacementSelection(
        BindingList<ProductNew> localProductsToDwg,
        WinExplorerView winExplorerView,
        string extractedSymbolName,
        bool readOnly,
        ref List<string> errorList)
    {
        // errorList must be non-null, because the catch below adds to it.
        try
        {
            return ProcessReplacementSelectionInternal(
                localProductsToDwg,
                winExplorerView,
                extractedSymbolName,
                readOnly,
                ref errorList);
        }
        catch (Exception ex)
        {
            _logger?.Warning("Error al procesar selección de reemplazo: " + ex.Message);
            errorList.Add("Error en reemplazo: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Implementación interna del proceso de reemplazo de símbolos
    /// </summary>
    private (ProductNew Product, string SelectedSymbol)? ProcessReplacementSelectionInternal(
        BindingList<ProductNew> localProductsToDwg,
        WinExplorerView winExplorerView,
        string extractedSymbolName,
        bool readOnly,
        ref List<string> errorList)
    {
        ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log.Info("=== INICIANDO ProcessReplacementSelection ===");
        
        // Descargar archivos seleccionados
        if (!readOnly)
        {
            log.Info("Descargando productos seleccionados...");
            // Read-only mode skips this download and works only with what is already in
            // localProductsToDwg; here an empty new list and null fill the third and last
            // arguments.
            _downloadService.DownloadSelectedProducts(
                winExplorerView,
                localProductsToDwg,
                new BindingList<ProductNew>(),
                extractedSymbolName,
                ref errorList,
                null);
        }

        // Verificar que hay productos seleccionados
        var selectedProduct = localProductsToDwg.FirstOrDefault();
        // Only the first product is used; an empty list returns null without adding anything to
        // errorList, unlike the RVT failure below.
        if (selectedProduct == null)
        {
            _logger?.Warning("No hay producto seleccionado para reemplazo");
            return null;
        }

        // Descargar archivo RVT
        var rvtFilePath = _downloadService.GetOrDownloadLocalRevitFiles(
            selectedProduct,
            winExplorerView,
            extractedSymbolName,
            ref errorList);

        if (string.IsNullOrEmpty(rvtFilePath))
        {
            errorList.Add("No se pudo descargar el archivo RVT del producto seleccionado");
            return null;
        }

        // Cargar símbolos desde el archivo de propiedades
        var symbols = LoadSymbolNamesFromFile(rvtFilePath);
        
        if (symbols == null || symbols.Count == 0)
        {
            _logger?.Warning("No se encontraron símbolos para el producto: " + selectedProduct.Name);
            // Returning the product with an empty string lets callers tell "no symbols" apart from
            // the null failure cases.
            return (selectedProduct, string.Empty);
        }

        // A cancelled dialog makes SelectSymbol return null, so the result is then the product
        // paired with a null symbol.
        var selectedSymbol = SelectSymbol(symbols, selectedProduct.Name);

        return (selectedProduct, selectedSymbol);
    }

    /// <summary>
    /// Si hay múltiples símbolos, muestra el diálogo de selección
    /// </summary>
    private string SelectSymbol(List<string> symbols, string productName)
    {
        // A single symbol is returned without showing any dialog; with zero symbols FirstOrDefault
        // would give null, though the caller already returns before that.
        return symbols.Count > 1
            ? ShowSymbolSelectionDialog(symbols, productName)
            : symbols.FirstOrDefault();
    }

    /// <summary>
    /// Muestra un diálogo para seleccionar un símbolo específico
    /// </summary>
    public string ShowSymbolSelectionDialog(List<string> symbols, string productName)
    {
        try
        {
            // Crear forma de selección de símbolos
            var frmSelect = new frmSelectSymbol(symbols, productName);
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            // The current process's main window handle is wrapped below so the dialog opens owned
            // by, and modal to, the host window.
            var mainWindowHandle = currentProcess.MainWindowHandle;

            if (frmSelect.ShowDialog(new WindowHandleWrapper(mainWindowHandle)) == System.Windows.Forms.DialogResult.OK)
            {
                // Only the first selected item counts; OK with nothing selected yields null.
                return frmSelect.Symbols.SelectedItems.FirstOrDefault()?.ToString();
            }

            return null;
        }
        catch (Exception ex)
        {
            _logger?.Error("Error al mostrar diálogo de selección de símbolos: " + ex.Message);
            // If the dialog cannot be shown, the first symbol is used so the replacement can still
            // go on without a user choice.
            return symbols.FirstOrDefault();
        }
    }

    /// <summary>
    /// Carga los nombres de símbolos desde un archivo de texto de relaciones
    /// </summary>
    public List<string> LoadSymbolNamesFromFile(string filePath)
    {
        try
        {
            return LoadSymbolNamesFromFileInternal(filePath);
        }
        catch (Exception ex)
        {
            _logger?.Error("Error al cargar símbolos desde archivo: " + ex.Message);
            // A failed load gives an empty list, which the caller treats the same as a file with
            // no symbols.
            return new List<string>();
        }
    }

    /// <summary>
    /// Implementación interna de la carga de símbolos
    /// </summary>
    private List<string> LoadSymbolNamesFromFileInternal(string filePath)
    {
        var result = new List<string>();

        // Buscar archivo de propiedades
        string propertyFilePath = filePath.ToLower().Replace(".rvt", ".ree");
        // The whole path is lowercased before every ".rvt" is replaced, so "C:\Data\Pump.RVT" is
        // checked as "c:\data\pump.ree".
        if (!File.Exists(propertyFilePath))
        {
            _logger?.Warning("No se encontró archivo de propiedades: " + propertyFilePath);
            return result;
        }

        try
        {
            // Leer archivo de propiedades
            using (StreamReader sr = new StreamReader(propertyFilePath, System.Text.Encoding.GetEncoding("iso-8859-1"), true))
            {
                // The reader uses ISO-8859-1 unless a byte order mark says otherwise; the first
                // line holds the delimiter and only its first character is used.
                string delimiterLine = sr.ReadLine();
                if (string.IsNullOrEmpty(delimiterLine))
                {
                    _logger?.Warning("Archivo de propiedades vacío o mal formado: " + propertyFilePath);
                    return result;
                }

                // Leer cada línea con símbolos 
                while (!string.IsNullOrEmpty(delimiterLine) && !sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    if (!string.IsNullOrEmpty(line))
                    {
                        // With delimiter line ";" the line "Pump A;100;x" yields "Pump A"; a line
                        // without the delimiter is taken whole.
                        string[] values = line.Split(delimiterLine.ToCharArray()[0]);
                        // Lines that begin with the delimiter give an empty first field and are
                        // skipped; repeated names are kept.
                        if (values.Length > 0 && !string.IsNullOrEmpty(values[0]))
                        {
                            result.Add(values[0]);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Names read before a failure stay in the returned list.
            _logger?.Error("Error al leer archivo de propiedades " + propertyFilePath + ": " + ex.Message);
        }

        return result;
    }

    /// <summary>
    /// Envoltura de un identificador de ventana para usarlo como propietario de diálogos
    /// </summary>
    private sealed class WindowHandleWrapper : System.Windows.Forms.IWin32Window
    {
        private IntPtr _handle;

        public WindowHandleWrapper(IntPtr handle)
        {
            _handle = handle;
        }

        public IntPtr Handle
        {
            // The stored handle is returned unchanged, which is all WinForms needs from an owner
            // window.
            get { return _handle; }
        }
    }
}
