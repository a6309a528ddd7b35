/*
 * Turns a user's replacement-product selection into a product and one symbol name. The core flow
 * downloads remote selections, takes the first product and fetches its local Revit files. It then
 * reads symbol names from a companion file next to them and, when several exist, asks the user to
 * pick one in a modal dialog. Failures show up as a null result plus entries in the shared errors
 * list, or as messages through the optional logger.
 */
using PelteDex;
using PelteDex.RenraBex;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraSplashScreen;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

#nullable enable
internal sealed class ReplacementService : IReplacementService
{
  /// <summary>
  /// May be null; every use is null-checked, so logging is simply skipped without one.
  /// </summary>
  private readonly PelteDex.RenraBex.RenraBex.Core.Utils.ILogger _logger;
  private readonly IDownloadService _downloadService;

  internal ReplacementService(PelteDex.RenraBex.RenraBex.Core.Utils.ILogger logger, IDownloadService downloadService)
  {
    this._logger = logger;
    this._downloadService = downloadService;
  }

  /// <summary>
  /// Returns null when nothing usable was found or an exception escaped, with the cause appended to
  /// errors. A non-null result can still carry an empty or null symbol.
  /// </summary>
  public (ProductNew ReplacementProduct, string SelectedSymbol)? ProcessReplacementSelection(
    BindingList<ProductNew> products,
    WinExplorerView view,
    string targetFolder,
    bool isLocal,
    ref List<string> errors)
  {
    try
    {
      return this.ProcessReplacementSelectionCore(products, view, targetFolder, isLocal, ref errors);
    }
    catch (Exception ex)
    {
      PelteDex.RenraBex.RenraBex.Core.Utils.ILogger log = this._logger;
      if (log != null)
        log.Warning("Error processing replacement selection: " + ex.Message);
      errors.Add("Error processing replacement selection: " + ex.Message);
      return new (ProductNew ReplacementProduct, string SelectedSymbol)?();
    }
  }

  private (ProductNew ReplacementProduct, string SelectedSymbol)? ProcessReplacementSelectionCore(
    BindingList<ProductNew> products,
    WinExplorerView view,
    string targetFolder,
    bool isLocal,
    ref List<string> errors)
  {
    ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    logger.Info((object) "Starting replacement product processing...");
    // Remote selections are first downloaded into targetFolder, with an empty second list and no
    // splash screen, before the product's files are resolved.
    if (!isLocal)
    {
      logger.Info((object) "Remote product - downloading from cloud...");
      this._downloadService.DownloadSelectedProducts(view, products, new BindingList<ProductNew>(), targetFolder, ref errors, (SplashScreenManager) null);
    }
    // Only the first product is used; any others in the list are ignored.
    ProductNew replacementProduct = products.FirstOrDefault<ProductNew>();
    if (replacementProduct == null)
    {
      PelteDex.RenraBex.RenraBex.Core.Utils.ILogger log = this._logger;
      if (log != null)
        log.Warning("No replacement product found in the selection list");
      return new (ProductNew ReplacementProduct, string SelectedSymbol)?();
    }
    string localRevitFiles = this._downloadService.GetOrDownloadLocalRevitFiles(replacementProduct, view, targetFolder, ref errors);
    if (string.IsNullOrEmpty(localRevitFiles))
    {
      errors.Add("Failed to download replacement Revit files.");
      return new (ProductNew ReplacementProduct, string SelectedSymbol)?();
    }
    List<string> symbolNamesFromFile = this.LoadSymbolNamesFromFile(localRevitFiles);
    if (symbolNamesFromFile == null || symbolNamesFromFile.Count == 0)
    {
      PelteDex.RenraBex.RenraBex.Core.Utils.ILogger log = this._logger;
      if (log != null)
        log.Warning("No symbols found in replacement product: " + replacementProduct.Name);
      // A product without symbols is still returned, paired with an empty symbol, unlike the
      // failure paths above that return null.
      return (replacementProduct, string.Empty);
    }
    string selectedSymbol = this.SelectSymbol(symbolNamesFromFile, replacementProduct.Name);
    return (replacementProduct, selectedSymbol);
  }

  private string SelectSymbol(List<string> symbolNames, string productName)
  {
    // The caller only passes a non-empty list, so a single symbol is taken directly and only two
    // or more open the dialog.
    return symbolNames.Count > 1 ? this.ShowSymbolSelectionDialog(symbolNames, productName) : symbolNames.FirstOrDefault<string>();
  }

  public string ShowSymbolSelectionDialog(List<string> symbolNames, string productName)
  {
    try
    {
      frmSelectSymbol symbolSelectionDialog = new frmSelectSymbol(symbolNames, productName);
      Process currentProcess = Process.GetCurrentProcess();
      // Owning the dialog by the host process's main window keeps it modal over that window.
      ReplacementService.WindowHandleWrapper owner = new ReplacementService.WindowHandleWrapper(currentProcess.MainWindowHandle);
      if (symbolSelectionDialog.ShowDialog((IWin32Window) owner) != DialogResult.OK)
        return (string) null;
      // OK with no selection yields null, and cancel also returns null, while an exception falls
      // back to the first symbol.
      return symbolSelectionDialog.Symbols.SelectedItems.Cast<object>().FirstOrDefault<object>()?.ToString();
    }
    catch (Exception ex)
    {
      this._logger?.Error("Error showing symbol selection dialog: " + ex.Message);
      return symbolNames.FirstOrDefault<string>();
    }
  }

  public List<string> LoadSymbolNamesFromFile(string filePath)
  {
    try
    {
      return this.ReadSymbolNames(filePath);
    }
    catch (Exception ex)
    {
      PelteDex.RenraBex.RenraBex.Core.Utils.ILogger log = this._logger;
      if (log != null)
        log.Error("Error loading symbol names: " + ex.Message);
      return new List<string>();
    }
  }

  private List<string> ReadSymbolNames(string filePath)
  {
    List<string> stringList = new List<string>();
    // The path is lowercased before the replacement, so the marker matches in any case; e.g.
    // C:\Lib\Door~WRK becomes c:\lib\doorSymbols.axis.
    string lower = filePath.ToLower().Replace("~wrk", "Symbols.axis");
    if (!File.Exists(lower))
    {
      this._logger?.Warning("Symbol configuration file not found: " + lower);
      return stringList;
    }
    try
    {
      // The true flag lets a byte order mark override the Latin-1 default.
      using (StreamReader streamReader = new StreamReader(lower, Encoding.GetEncoding("iso 8859-1"), true))
      {
        // The first line is a header whose first character is the field separator for the rest of
        // the file.
        string str1 = streamReader.ReadLine();
        if (string.IsNullOrEmpty(str1))
        {
          this._logger?.Warning("Symbol configuration file is empty or has no separator: " + lower);
          return stringList;
        }
        // Each later line contributes its first field; e.g. with separator ';' the line Type
        // A;900;2100 adds Type A. Blank lines and empty first fields are skipped, and duplicates
        // are kept.
        do
        {
          string str2 = streamReader.ReadLine();
          if (!string.IsNullOrEmpty(str2))
          {
            string[] strArray = str2.Split(str1.ToCharArray()[0]);
            if (strArray.Length != 0 && !string.IsNullOrEmpty(strArray[0]))
              stringList.Add(strArray[0]);
          }
        }
        while (!streamReader.EndOfStream);
      }
    }
    catch (Exception ex)
    {
      // Names read before the failure are still returned.
      this._logger?.Error("Error reading symbol file " + lower + ": " + ex.Message);
    }
    return stringList;
  }

  /// <summary>
  /// Adapts a raw window handle to IWin32Window so it can be passed as a dialog owner.
  /// </summary>
  private sealed class WindowHandleWrapper : IWin32Window
  {
    private nint _handle;

    public WindowHandleWrapper(nint handle) => this._handle = handle;

    public nint Handle => this._handle;
  }
}
