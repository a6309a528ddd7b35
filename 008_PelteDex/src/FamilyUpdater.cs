/*
 * Swaps Revit family instances over to library family types that were matched to imported product
 * rows. MatchProducts picks, for each product row, the candidate symbol whose name is closest to
 * the row's symbol name. UpdateFamilies then works through the chosen rows inside one Revit
 * transaction. For each row it refreshes the product files, loads the matched symbol and retypes
 * the instance while keeping its instance parameter values. A shared Locker carries cancellation
 * between the loop and the wait form, and a cancel rolls back the whole transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Text;
using System.Diagnostics;
using TelnoBex.Classes;
using PelteDex;
using PelteDex.RenraBex;
using PelteDex.ZalbeNo;
using PelteDex.PridaDor.Functions;
using Resources = PelteDex.ZalbeNo.Resources;
using Settings = PelteDex.RenraBex.Settings;
using DevExpress.XtraSplashScreen;
using Document = Autodesk.Revit.DB.Document;

internal static partial class FamilyUpdater
{
    /// <summary>
    /// Sets SelectedSymbol on the passed rows themselves. The returned list is a new BindingList of
    /// the same objects with Fail rows left out, so rows that were filtered out still keep the
    /// symbol chosen for them.
    /// </summary>
    internal static BindingList<ProductNew> MatchProducts(BindingList<ProductNew> rowsIn)
    {
        var groupedByName = rowsIn.GroupBy(item => item.RevitFullName);
        foreach (var product in rowsIn)
        {
            BindingList<FamilySymbolSelection> currentList = product.SymbolNames;
            foreach (FamilySymbolSelection symbol in currentList)
            {
                // A smaller Distance value is treated as a closer match, because the next step
                // orders the candidates ascending by it.
                symbol.LevDistance = StringDistance.Distance(product.RevitFamilySymbolName!, symbol.SymbolName);
            }

            // OrderBy is a stable sort, so when two candidates have the same distance, the one
            // earlier in SymbolNames wins. The result is null only when the list has no entries.
            var best = currentList.OrderBy(s => s.LevDistance).FirstOrDefault(); ;
            if (best != null)
            {
                product.SelectedSymbol = best;
            }
            else
            {
                // Falls back to the text after the last underscore. For example, "Door_Left" gives
                // "Left". The last candidate whose name contains that text is chosen.
                string? checkName = product.RevitFamilySymbolName!.Split('_').LastOrDefault();
                if (checkName != null && product.SymbolNames != null)
                {
                    var checkHinge = product.SymbolNames.Where(s => s.SymbolName.Contains(checkName)).LastOrDefault();
                    if (checkHinge != null)
                    {
                        product.SelectedSymbol = checkHinge;
                    }
                }
            }
        }
        return new BindingList<ProductNew>(rowsIn.Where(_ => _.UpdateType != UpdateType.Fail).ToList());
    }

    public static void MeasureSymbolNames(BindingList<FamilySymbolSelection> rowsIn)
    {
        int top = 0;
        // Keeps the greatest SymbolName length seen so far. An empty list leaves top at 0.
        foreach (var symbolName in rowsIn)
        {
            int nameLength = symbolName.SymbolName.Length;
            if (top > nameLength)
            {
                continue;
            }
            else
            {
                top = nameLength;
            }
        }
        int border = (top + 2 - 7) / 2;
        int displayWidth = rowsIn.Count.ToString().Length;
        for (int i = 0; i < rowsIn.Count; i++)
        {
            int nameLength = rowsIn[i].SymbolName.Length;
        }
    }

    internal static void UpdateFamilies(ZalbeNo zalbeNo, Document revitDocument,
        UIDocument activeDocument, BindingList<ProductNew> selectedItems, BindingList<ProductNew> productNews,
        ILog log, SplashScreenManager splashScreenManager, Locker forWait,
        ExternalCommandData commandData, Method method)
    {
        Transaction? transaction = default;
        List<Element>? selElements = default;
        List<string>? errorList = default;
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();

        try
        {
            // Disposing a Revit Transaction that was started but never finished rolls it back, so
            // an exception thrown inside this block discards every change.
            using (transaction = new Transaction(revitDocument,
                       RepositoryLookupEditExtension.AddSpacesToSentence(Resources.TransactionUpdateName.ToString(), true)))
            {
                // The user's current selection is saved and then cleared. It is put back only
                // after a successful commit.
                ICollection<ElementId> uiSelected = activeDocument.Selection.GetElementIds();
                activeDocument.Selection.SetElementIds(new List<ElementId>());
                selElements = new List<Element>();
                foreach (int intEl in selectedItems.Select(p => p.FamilyInstanceId).ToList())
                {
                    // Ids that equal InvalidElementId are skipped, so selElements can be shorter
                    // than selectedItems.
                    if (new ElementId(intEl) == ElementId.InvalidElementId) continue;
                    selElements.Add(revitDocument.GetElement(new ElementId(intEl)));
                }

                #region Save Coord to memory
                // Reads state from the selected elements before any type changes. It is applied
                // again near the end through UpdateModel.
                var cams = JaldeRo.GetFromSelection(selElements, log);
                #endregion

                transaction.Start();
                bool loadSuccess = false;
                errorList = new List<string>();
                #region WaitForm
                if (!splashScreenManager.IsSplashFormVisible)
                    splashScreenManager.ShowWaitForm();

                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SendObject, forWait);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedItems.Count);
                int thisOne = 0;
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, thisOne);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0} / {1}", thisOne, selectedItems.Count));
                #endregion
                foreach (ProductNew rsl in selectedItems)
                {
                    // Cancellation is checked at several points in each iteration. Breaking out of
                    // the loop leads to the rollback further down.
                    if (forWait.IsCanceled)
                    {
                        break;
                    }
                    #region WaitForm
                    splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedItems.Count);
                    splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, thisOne);
                    splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format("{0}", rsl.Name));
                    splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0} / {1}", thisOne, selectedItems.Count));
                    #endregion
                    // Rows without a selected symbol, or whose symbol has no product, are skipped
                    // without advancing thisOne. The progress count can therefore finish below
                    // selectedItems.Count.
                    ProductNew? selected = rsl?.SelectedSymbol?.ProductNew;
                    if (selected != null)
                    {
                        // Looks up the catalogue entry with the same Id and ProductSystem as the
                        // selected product. If several match, the first one is used.
                        ProductNew? cam = new BindingList<ProductNew>(productNews
                            .Where(p => p.Id == selected.Id && selected.ProductSystem == p.ProductSystem).ToList())
                            .FirstOrDefault();
                        FamilySymbolSelection? selectedSymbol = rsl!.SelectedSymbol;
                        var product = new BindingList<ProductNew>
                        {
                            rsl.SelectedSymbol!.ProductNew
                        };

                        // Passes a one-item list, so the product files are updated for this row
                        // only. Errors are added to the shared errorList.
                        if (selected != null)
                            ZalbeNo.UpdateProductsWithProgress(zalbeNo, Settings.LocalFolder!,
                                product, forWait, splashScreenManager, productNews,
                                ref errorList, false);

                        // The wait form is shown again and its progress restored when it is no
                        // longer visible after the update call.
                        if (!splashScreenManager.IsSplashFormVisible)
                            splashScreenManager.ShowWaitForm();
                        splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedItems.Count);
                        splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, thisOne);
                        splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format("{0}", rsl.Name));
                        splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0} / {1}", thisOne, selectedItems.Count));
                        FamilySymbol? newFamily = null;
                        string filePath = ZalbeNo.ResolveProductFile(forWait, cam!, Settings.LocalFolder!, ref errorList);

                        List<string> parameterNames = new();

                        // Works out the companion text file from the family path. For example,
                        // "C:\Lib\Door_LPM.rfa" becomes "c:\lib\door-lpm.txt". The whole path is
                        // lowercased before the suffix is replaced.
                        var path = filePath.ToLower().Replace(@"_lpm.rfa", @"-lpm.txt");
                        bool fileTxt = File.Exists(path);
                        bool fileRfa = File.Exists(filePath);

                        var familyLoadOptions = new PelteDex.RenraBex.Functions.OverwriteAllFamiliesLoadOptions();

                        if (forWait.IsCanceled)
                        {
                            break;
                        }
                        int intParams = 0;
                        // The symbol is loaded only when the .rfa file and its text file both
                        // exist and a symbol has been selected.
                        if (fileRfa & fileTxt && selectedSymbol != null)
                        {

                            // The first line of the text file holds the separator, and only its
                            // first character is used. Every later line contributes its first
                            // field as a parameter name.
                            var file = new StreamReader(path, Encoding.GetEncoding("windows-1251"), true);
                            string? separator = file.ReadLine();
                            while (!file.EndOfStream)
                            {
                                var lineParams = file.ReadLine()!.Split(separator!.ToCharArray()[0]);
                                parameterNames.Add(lineParams[0]);
                                intParams++;
                            }
                            file.Close();

                            if (File.Exists(selectedSymbol.Path))
                            {
                                // Loads only the named symbol from the symbol's own path. The
                                // overwrite options let an existing family be replaced.
                                loadSuccess = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(
                                    selectedSymbol.Path, selectedSymbol.SymbolName.Trim(), familyLoadOptions, out newFamily);
                            }
                        }
                        if (forWait.IsCanceled)
                        {
                            break;
                        }

                        // Instances are retyped only in Load mode. In other modes the loop only
                        // refreshes files and loads symbols.
                        if (loadSuccess && newFamily != null && method == Method.Load)
                        {
                            // Activates the loaded symbol if it is inactive, before the instance
                            // is switched to it.
                            if (!newFamily.IsActive)
                                newFamily.Activate();

                            List<ElementId> views3d = new FilteredElementCollector(revitDocument).OfClass(typeof(View3D)).ToList()
                                .Where(v => v.Name.Contains(rsl.FamilyInstanceId.ToString())).Select(v => v.Id).ToList();

                            int.TryParse(rsl.FamilyInstanceId.ToString(), out int intID);
                            var currentFamilyInstance = commandData.Application.ActiveUIDocument.Document.GetElement(new ElementId(intID)) as FamilyInstance;

                            // Instance parameter values are captured before ChangeTypeId and
                            // written back in a later subtransaction. This way the values read
                            // from the instance under its old type are applied again after the
                            // switch.
                            var curr = PelteDex.ZalbeNo.FamilyInstanceParameterSet.Get(currentFamilyInstance);
                            using (SubTransaction subtransaction = new SubTransaction(revitDocument))
                            {
                                subtransaction.Start();
                                currentFamilyInstance!.ChangeTypeId(newFamily.Id);

                                subtransaction.Commit();
                            }

                            using (SubTransaction subtransaction = new SubTransaction(revitDocument))
                            {
                                subtransaction.Start();
                                curr.Set(currentFamilyInstance);
                                subtransaction.Commit();
                            }
                        }

                        // Counts only the rows that got this far. The count drives the progress
                        // text, for example "3 / 10".
                        thisOne++;

                        #region WaitForm
                        splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedItems.Count);
                        splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, thisOne);
                        splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format("{0}", rsl.Name));
                        splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0} / {1}", thisOne, selectedItems.Count));

                        if (forWait.IsCanceled)
                        {
                            break;
                        }
                        #endregion
                    }
                }

                #region Restore from memory
                var restored = 0;
                #endregion

                #region Update Geometry
                if (cams != null)
                {
                    // Applies the state captured before the loop to the same elements. UpdateModel
                    // takes the running count and returns the new one.
                    restored = cams.UpdateModel(selElements, log, restored);
                }
                #endregion

                #region WaitForm
                splashScreenManager.CloseWaitForm();
                #endregion
                // On cancel, the transaction is rolled back and the flag reset, and the user's
                // selection is not restored. Otherwise the transaction is committed and any
                // collected errors are shown in one message.
                if (forWait.IsCanceled)
                {
                    transaction.RollBack();
                    forWait.IsCanceled = false;
                }
                else
                {
                    transaction.Commit();
                    forWait.IsCanceled = false;
                    if (errorList.Count > 0)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(Environment.NewLine,
                            errorList.Select(s => s).ToList()), Resources.Errors);
                        errorList.Clear();
                    }

                    // All is used only to visit every product. The lambda always returns true, so
                    // no product stops the iteration early.
                    ZalbeNo.GetProductNews(zalbeNo).All(_ =>
                    {
                        _.Selected = false;
                        return true;
                    });
                    activeDocument.Selection.SetElementIds(uiSelected);
                }

                // The caller's list of selected rows is emptied whether the run was committed or
                // rolled back.
                selectedItems.Clear();
            }

            stopWatch.Stop();
        }
        catch (Exception ex)
        {
            // The log parameter is replaced by a logger for the declaring type. Only the exception
            // message is written.
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);
            log.Error(ex.Message ?? string.Empty);
        }
        finally
        {
            // Runs on every exit path, including exceptions, so subscriptions are always released
            // and the product grid is refreshed.
            zalbeNo.UnSubscribeToAll();
            zalbeNo.RefreshProductGrid(false);
        }
    }
}
