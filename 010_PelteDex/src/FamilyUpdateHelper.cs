/*
 * Matches each product to the closest-named family type, keeping only the products that carry an
 * update type. Applies those matches to the Revit model in a single transaction. For every
 * product, UpdateFamilies passes its selected product to ZalbeNo, reads the local data file and
 * loads the family type from disk. When the mode is Load, it switches the placed instance to that
 * type. A DevExpress wait form shows progress, and the shared Locker's IsCanceled flag, polled
 * throughout, ends the loop and makes the transaction roll back instead of commit. Two string
 * helpers test for and extract the text before a "PT_AA" marker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex;
using PelteDex.RenraBex.WaitForm1;
using PelteDex.ZalbeNo;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using log4net;

internal static partial class FamilyUpdateHelper {
    /// <summary>
    /// Each product's candidate list comes from AddInNumberFamilySymbols, and the candidate whose
    /// name is nearest to the product's RevitFamilySymbolName becomes its SelectedSymbol. The
    /// returned list is new and holds only products whose UpdateType is not the default; products
    /// filtered out still keep the SelectedSymbol assigned here.
    /// </summary>
    internal static BindingList<ProductNew> FilterUpdatableProducts(BindingList<ProductNew> bindingListAxisProducts) {
        ProductNew product = null;
        bindingListAxisProducts.GroupBy(x => x.RevitFullName);
        foreach (ProductNew productNew in bindingListAxisProducts) {
            product = productNew;
            var symbolNames = AddInNumberFamilySymbols(product);
            foreach (FamilySymbolSelection item in symbolNames) {
                // Storing the distance on each candidate lets the OrderBy below rank them by
                // closeness to the product's current type name.
                var val = EditDistance.Compute(product.RevitFamilySymbolName, item.SymbolName);
                item.LevDistance = val;
            }
            // OrderBy is stable, so among equal distances the first candidate in list order wins;
            // an empty candidate list gives null and drops into the fallback.
            var matchSymbol = symbolNames.OrderBy(x => x.LevDistance).FirstOrDefault();
            if (matchSymbol != null)
                product.SelectedSymbol = matchSymbol;
            else {
                // The fallback uses the last underscore-separated part of the name, e.g.
                // "Cam_Dome_X200" gives "X200", and picks the last of the product's own
                // SymbolNames containing it.
                var productInRepo = product.RevitFamilySymbolName.Split('_').LastOrDefault();
                if (productInRepo != null && product.SymbolNames != null) {
                    var typeSymbols = product.SymbolNames
                        .Where(x => x.SymbolName.Contains(productInRepo));
                    var lastSymbol = typeSymbols.LastOrDefault();
                    if (lastSymbol != null) 
                        product.SelectedSymbol = lastSymbol;
                }
            }
        }
        BindingList<ProductNew> newProducts
            = new BindingList<ProductNew>(
            bindingListAxisProducts.Where(
            x => x.UpdateType != default).ToList()); 
        return newProducts;
    }

    /// <summary>
    /// Case-insensitive, so "door pt_aa" counts as labelled as well as "Door PT_AA".
    /// </summary>
    private static bool HasPTAALabels(string symbolName) {
        const string ptaaToSearch
            = "PT_AA";
        int haslabelIndex
            = symbolName.IndexOf(ptaaToSearch, StringComparison.OrdinalIgnoreCase);
        var result
            = haslabelIndex != -1;
        return result;
    }

    /// <summary>
    /// Precondition: the name must contain "PT_AA" (see HasPTAALabels). Otherwise symbolIndex is
    /// -1, which LastIndexOf does not accept as a start index.
    /// </summary>
    private static string GetPTAAPrefix(string symbolName) {
        const string ptaaToSearch
            = "PT_AA";
        int symbolIndex
            = symbolName.IndexOf(ptaaToSearch, StringComparison.OrdinalIgnoreCase);
        // Searching backward from the marker finds the underscore just before it. For "X_Door
        // PT_AA", symbolIndex is 7 and underscoreIndex is 1, so Substring(2, 5) yields "Door ",
        // trimmed to "Door"; with no underscore the prefix starts at index 0.
        int underscoreIndex
            = symbolName.LastIndexOf('_',
                    symbolIndex);
        string newPath
            = symbolName.Substring(
                    underscoreIndex + 1,
                    symbolIndex - underscoreIndex - 1);
        newPath = newPath.Trim();
        return newPath;
    }

    public static void MeasureSymbolNames(BindingList<FamilySymbolSelection> symbolNames) {
        FamilySymbolSelection symbol = null;
        var maxsymlen = 0;
        foreach (var sym in symbolNames) {
            symbol = sym;
            var curlen = symbol.SymbolName.Length;
            if (curlen > maxsymlen) {
                maxsymlen = curlen;
            }
        }
        var charavail = (maxsymlen + 2 - 7) / 2;
        var countlen = symbolNames.Count.ToString().Length;
        for (var i = 0; i < symbolNames.Count; i++) {
            var symbollength = symbolNames[i].SymbolName.Length;
        }
    }

    /// <summary>
    /// Processes each product in bindingListAxisProducts, in the list's order, inside one
    /// transaction on doc. Error texts gathered in el are shown only after a commit. The input list
    /// is cleared at the end, and zalbeNo is always reset and refreshed, even after an exception.
    /// </summary>
    internal static void UpdateFamilies(ZalbeNo zalbeNo,
        Document doc, UIDocument uiDoc, BindingList<ProductNew> bindingListAxisProducts, BindingList<ProductNew> bindingListAxisProductsGlobal
        , ILog _log4net, SplashScreenManager splashScreenManager1
        , Locker locked
        , ExternalCommandData commandData,
        Method method
         ) {
        try {
            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            Transaction
                transaction
                = new Transaction(doc, RepositoryLookupEditExtension.AddSpacesToSentence(StringTable.qq(1896806798), true));
            try {
                // Save user's selected elements
                ICollection<ElementId> selElementIds = uiDoc.Selection.GetElementIds();
                // The user's selection is emptied for the run and put back only on the commit
                // path; a cancelled run leaves it empty.
                uiDoc.Selection.SetElementIds(new List<ElementId>());
                // Cameras list for processing
                var families = new List<Element>();
                var achtungIds = bindingListAxisProducts.Select(g => (long)g.RevitElementId).ToList();
                foreach (var id in achtungIds) {
                    var eid = (int)id;
                    // An id of -1 equals InvalidElementId and is skipped; every other id's element
                    // is added as returned by GetElement.
                    if (new ElementId(eid) == ElementId.InvalidElementId) {
                        continue;
                    }
                    families.Add(doc.GetElement(new ElementId(eid)));
                }
                JaldeRo? symbolAnno
                    = JaldeRo.GetFromSelection(families, _log4net);
                // The transaction opens only after the element list and JaldeRo lookup are built,
                // so those reads happen outside it; every later edit, including UpdateModel,
                // belongs to this one transaction and is undone together on cancel.
                transaction.Start();
                var success = false;
                var el = new List<string>();
                if (!splashScreenManager1.IsSplashFormVisible) {
                    splashScreenManager1.ShowWaitForm();
                }
                // The wait form receives the same Locker that the loop polls for IsCanceled.
                splashScreenManager1.SendCommand(WaitFormCommand.SendObject, locked);
                splashScreenManager1.SendCommand(WaitFormCommand.SetMaxValue
                    , bindingListAxisProducts.Count);
                int i = 0;
                splashScreenManager1.SendCommand(WaitFormCommand.SetProgress, i);
                splashScreenManager1.SendCommand(WaitFormCommand.SetProgressText,
                    $"{i} / {bindingListAxisProducts.Count}");

                // The loop advances i only for products that reach its end, so products skipped by
                // the null check below do not move the progress count.
                var productsSelTypeEnum = bindingListAxisProducts.GetEnumerator();
                while (productsSelTypeEnum.MoveNext()) {
                    var intSym = productsSelTypeEnum.Current;
                    if (((ILocked)locked).IsCanceled) {
                        break;
                    }
                    splashScreenManager1.SendCommand(WaitFormCommand.SetMaxValue, bindingListAxisProducts.Count);
                    splashScreenManager1.SendCommand(WaitFormCommand.SetProgress, i);
                    splashScreenManager1.SendCommand(WaitFormCommand.SetDisplayText,
                        $"Updating {intSym.Name}");
                    splashScreenManager1.SendCommand(WaitFormCommand.SetProgressText,
                        $"{i} / {bindingListAxisProducts.Count}");

                    // Products with no selected symbol, or whose symbol carries no ProductNew, are
                    // skipped.
                    var prodNew = intSym?.SelectedSymbol?.ProductNew;
                    if (prodNew == null) {
                        continue;
                    }

                    // The matching product is looked up in the global list by both Id and
                    // ProductSystem; newProduct is null when nothing matches.
                    BindingList<ProductNew> newProductsBinding
                        = new BindingList<ProductNew>(bindingListAxisProductsGlobal.Where(k =>
                        k.Id == prodNew.Id
                        && k.ProductSystem == prodNew.ProductSystem).ToList());
                    ProductNew? newProduct = newProductsBinding.FirstOrDefault();
                    FamilySymbolSelection? newSymbol = intSym.SelectedSymbol;

                    BindingList<ProductNew> singleProducts = new BindingList<ProductNew>();
                    singleProducts.Add(intSym.SelectedSymbol.ProductNew);
                    {
                        if (prodNew != null) {
                            // Only this one product is passed, and el is shared by ref so messages
                            // from every iteration accumulate for the final report.
                            ZalbeNo.DoInternetDownload3(zalbeNo, Settings.LocalFolder
                                , singleProducts, locked, splashScreenManager1, bindingListAxisProductsGlobal, ref el, false);
                        }
                    }
                    // The wait form is shown again if it is hidden at this point, and its progress
                    // is restored before continuing.
                    if (!splashScreenManager1.IsSplashFormVisible) {
                        splashScreenManager1.ShowWaitForm();
                    }
                    splashScreenManager1.SendCommand(WaitFormCommand.SetMaxValue, bindingListAxisProducts.Count);
                    splashScreenManager1.SendCommand(WaitFormCommand.SetProgress, i);
                    splashScreenManager1.SendCommand(WaitFormCommand.SetDisplayText,
                        $"Updating {intSym.Name}");
                    splashScreenManager1.SendCommand(WaitFormCommand.SetProgressText,
                        $"{i} / {bindingListAxisProducts.Count}");
                    // symbol is reset on each pass, so the type switch below can only use a family
                    // type loaded in this pass.
                    FamilySymbol symbol = null;
                    string txtPath
                        = ZalbeNo
                            .Controller_Productinfo_LocalFile_Txt_FilePath(
                            locked,
                            newProduct,
                            Settings.LocalFolder,
                            ref el);
                    var localTxtFilePropertyList
                        = new List<string>(); // Содержит имена параметров
                    // The whole path is lowercased before ".txt" is replaced, so the second file
                    // name is built from the lowercase form.
                    string txtPathRfa
                        = txtPath.ToLower().Replace(".txt", StringTable.qq(1896785021));
                    var rfaLocalExist = System.IO.File.Exists(txtPathRfa);
                    bool localTxtFileExist = System.IO.File.Exists(txtPath);
                    var fileLoadOverwriteOptions = new OverwriteAllFamiliesLoadOptions();

                    if (((ILocked)locked).IsCanceled) {
                        break;
                    }

                    int txtPropu = 0;
                    if (localTxtFileExist && rfaLocalExist && newSymbol != null) {
                        // The first line of the file holds the separator; only its first character
                        // is used to split the remaining lines.
                        var reader = new System.IO.StreamReader(txtPathRfa, System.Text.Encoding.GetEncoding("windows-1251"), true);
                        var stringDelim = reader.ReadLine();

                        {
                            while (!reader.EndOfStream) {
                                var txtLine = reader.ReadLine();
                                // With separator ";" a line "Width;100" adds "Width"; lines
                                // without the separator add the whole line.
                                var lineparam = txtLine.Split(stringDelim.ToCharArray()[0]);
                                localTxtFilePropertyList.Add(lineparam[0]);
                                txtPropu++;
                            }
                            reader.Close();
                            if (System.IO.File.Exists(newSymbol.Path)) {
                                // The family is loaded into the active UI document through
                                // OverwriteAllFamiliesLoadOptions. It is skipped when the symbol's
                                // Path file is missing.
                                success = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(newSymbol.Path, newSymbol.SymbolName.Trim(), fileLoadOverwriteOptions, out symbol);
                            }
                        }
                    }
                    if (((ILocked)locked).IsCanceled) {
                        break;
                    }

                    if (success) {
                        // Type switching happens only in Load mode and only with a symbol loaded
                        // in this pass; Revit requires a symbol to be active before use, hence
                        // Activate.
                        if (symbol != null && method == Method.Load) {
                            if (!symbol.IsActive) {
                                symbol.Activate();
                            }

                            FilteredElementCollector collectorViews
                                 = new FilteredElementCollector(doc)
                                .OfClass(typeof(View3D));
                            var listId
                                = collectorViews.ToList()
                                .Where(x => x.Name.Contains(intSym.FamilyInstanceId.ToString()))
                                .Select(x => x.Id).ToList();

                            int eid;
                            // If the instance id does not parse, eid stays 0.
                            int.TryParse(intSym.FamilyInstanceId.ToString(), out eid);
                            var family = commandData.Application.ActiveUIDocument.Document.GetElement(new ElementId(eid)) as FamilyInstance;
                            var instance
                                = FamilyInstanceParameterSet.Get(family);
                            using (SubTransaction sub
                                = new SubTransaction(doc)) {
                                sub.Start();
                                family.ChangeTypeId(symbol.Id);
                                sub.Commit();
                            }
                            using (SubTransaction sub
                                = new SubTransaction(doc)) {
                                sub.Start();
                                instance.Set(family);
                                sub.Commit();
                            }
                        }
                    }

                    i++;
                    splashScreenManager1.SendCommand(WaitFormCommand.SetMaxValue, bindingListAxisProducts.Count);
                    splashScreenManager1.SendCommand(WaitFormCommand.SetProgress, i);
                    splashScreenManager1.SendCommand(WaitFormCommand.SetDisplayText,
                        $"Updating {intSym.Name}");
                    splashScreenManager1.SendCommand(WaitFormCommand.SetProgressText,
                        $"{i} / {bindingListAxisProducts.Count}");
                    if (((ILocked)locked).IsCanceled) {
                        break;
                    }
                }

                var updationCount = 0;
                // UpdateModel runs once after the loop over the full element list built before the
                // transaction, not per product.
                if (symbolAnno != null) {
                    updationCount = symbolAnno.UpdateModel(families
                        , _log4net, updationCount);
                }

                splashScreenManager1.CloseWaitForm();
                // Clearing IsCanceled after either outcome lets the same Locker start the next run
                // uncancelled.
                if (((ILocked)locked).IsCanceled) {
                    transaction.RollBack();
                    locked.IsCanceled = false;
                }
                else {
                    transaction.Commit();
                    locked.IsCanceled = false;

                    // Collected messages appear in one box, one per line, only after a successful
                    // commit, and are then cleared.
                    if (el.Count > 0) {
                        _ = XtraMessageBox.Show(string.Join(Environment.NewLine, el), StringTable.qq(1896794032));
                        el.Clear();
                    }

                    BindingList<ProductNew> bindingListAxisProductsResult
                        = ZalbeNo.GetBindingListAxisProductsGlobal(zalbeNo);
                    // The lambda always returns true so All visits every item, clearing Selected
                    // on the whole global list.
                    bindingListAxisProductsResult.All(z => {
                        z.Selected = false;
                        return true;
                    });

                    uiDoc.Selection.SetElementIds(selElementIds);
                }

                // The input list is emptied on both the commit and the rollback paths.
                bindingListAxisProducts.Clear();
            }
            finally {
                // Disposing a transaction that is still started, as after an exception, makes
                // Revit roll it back.
                transaction.Dispose();
            }
            watch.Stop();
        }
        catch (Exception ex) {
            // Only the message is logged and the exception is not rethrown, so callers see a
            // normal return.
            var _log4Net = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            _log4Net.Error(ex.Message ?? string.Empty);
        }
        finally {
            // Runs on every exit path, so the product list is refreshed even after a failure.
            zalbeNo.ResetUpdateState();
            zalbeNo.RefreshProductList(false);
        }
    }
}
