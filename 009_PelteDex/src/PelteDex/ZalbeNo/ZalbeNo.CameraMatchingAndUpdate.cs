/*
 * Matches camera family instances in the active Revit document to catalogue products and works out
 * each matched product's update type, replacement products and selectable family symbols.
 * RunAxisUpdate collects the candidate elements and passes them first to BuildCameraReport and
 * then to MatchCamerasToProducts. The matcher calls ApplyReplacements for every matched product,
 * and that method writes to the form-level replacementCache and symbolList and reads _Products.
 * Cameras with no matching product are collected as text lines and shown in one dialog at the end.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using Status = TelnoBex.Classes.Status;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Sets productNew.SelectedSymbol to its SymbolNames entry named symbolName, first building
        /// and adding that entry from nprod's resolved family file when it is missing. It returns
        /// param, which ResolveProductFiles may have extended because it is passed by reference.
        /// </summary>
        private static List<string> AssignSelectedSymbol(List<string> param, ProductNew productNew, ProductNew nprod, string symbolName)
        {
            var common = productNew?.SymbolNames?.Where(s => s.Name == symbolName)?.FirstOrDefault();
            if (common == null)
            {
                // The new entry uses symbolName as both its display name and its symbol name, with
                // the RFA path resolved for nprod, which can be a different product from the one
                // receiving the selection.
                var info = ResolveProductFiles(nprod, PelteDex.RenraBex.Settings.LocalFolder, ref param, false, true);
                common = new FamilySymbolSelection(symbolName, symbolName, info.RFA, nprod);
                productNew?.SymbolNames?.Add(common);
            }
            // This assignment runs whether the entry was found or newly created, so the selection
            // always points at an entry held in productNew.SymbolNames when that list exists.
            productNew.SelectedSymbol = common;
            return param;
        }

        private void OnReloadClick(object a, DevExpress.XtraBars.ItemClickEventArgs b)
        {
            // Runs RefreshInfoUpdate(false) and discards the list it returns.
            List<string> result = RefreshInfoUpdate(false);
        }

        /// <summary>
        /// Builds one text line per element, in input order. The line text depends only on whether
        /// the camera's PIAID is zero, not on whether a product matched.
        /// </summary>
        private List<string> BuildCameraReport(List<Autodesk.Revit.DB.Element> a, BindingList<ProductNew> b)
        {
            List<string> list = new List<string>();
            new BindingList<ProductNew>();
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            foreach (Autodesk.Revit.DB.Element item in a)
            {
                AxisCamera axisCamera = new AxisCamera(item);
                // A PIAID of zero means the camera carries no catalogue number, so the product is
                // looked up by name instead.
                if (axisCamera.PIAID == 0)
                {
                    if (axisCamera.CheckProductByName(b))
                    {
                        list.Add("Name: " + axisCamera.FamilySymbol.Name);
                        num++;
                    }
                    else
                    {
                        list.Add("Name: " + axisCamera.FamilySymbol.Name);
                        num2++;
                    }
                    continue;
                }
                // A non-zero PIAID is looked up directly, and its line includes the number, for
                // example "Name: A1  PIAID: 123".
                num3++;
                if (axisCamera.CheckProductByPIAID(b))
                {
                    list.Add($"Name: {axisCamera.FamilySymbol.Name}  PIAID: {axisCamera.PIAID}");
                    num++;
                }
                else
                {
                    list.Add($"Name: {axisCamera.FamilySymbol.Name}  PIAID: {axisCamera.PIAID}");
                    num2++;
                }
            }
            return list;
        }

        /// <summary>
        /// Pairs each camera with a catalogue product and returns the matched products in element
        /// order. Each camera with no product adds a line to loadedInfo. Matched product objects
        /// are updated in place with the camera's symbol name, family name and element id.
        /// </summary>
        private BindingList<ProductNew> MatchCamerasToProducts(List<Autodesk.Revit.DB.Element> a, BindingList<ProductNew> b, ref List<string> loadedInfo)
        {
            List<string> list = new List<string>();
            List<string> replacementInfo = new List<string>();
            BindingList<ProductNew> bindingList = new BindingList<ProductNew>();
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            var familyInstanceGrouped = a.OfType<FamilyInstance>().GroupBy(x => x.Symbol.FamilyName).ToDictionary(col => col.Key, col =>
            {
                var fm = col.ToList();
                return fm;
            });

            foreach (Autodesk.Revit.DB.Element item in a)
            {
                AxisCamera axisCamera = new AxisCamera(item);
                if (axisCamera.PIAID == 0)
                {
                    // Name-matched cameras whose family name contains "legacy" in any letter case
                    // are skipped entirely and reported nowhere.
                    if (axisCamera?.FamilySymbol?.FamilyName?.ToLower()?.Contains("legacy") == true)
                        continue;
                    ProductNew productByName = axisCamera.GetProductByName(b);
                    if (productByName != null)
                    {
                        // SwapByNames is only the starting value: a non-empty replacement list
                        // turns it into NoSwapReplaced, and otherwise a missing "Blocked for
                        // sales" parameter turns it into NoSwapByNames.
                        productByName.UpdateType = UpdateType.SwapByNames;
                        productByName.RevitFamilySymbolName = axisCamera.FamilySymbol.Name;
                        productByName.RevitFamilyName = axisCamera.FamilySymbol.FamilyName;
                        productByName.RevitElementId = axisCamera.FamilyInstance.Id.IntegerValue;
                        // ApplyReplacements must run before the Replacement check below, because
                        // that call is what fills prod.Replacement.
                        ApplyReplacements(productByName, axisCamera, ref replacementInfo);
                        if (productByName.Replacement != null && productByName.Replacement.Count() > 0)
                        {
                            productByName.UpdateType = UpdateType.NoSwapReplaced;
                        }
                        else if (LacksSymbolParameter(axisCamera, productByName))
                        {
                            productByName.UpdateType = UpdateType.NoSwapByNames;
                        }
                        list.Add("Name: " + axisCamera.FamilySymbol.Name);
                        bindingList.Add(productByName);
                        num++;
                    }
                    else
                    {
                        list.Add("Name: " + axisCamera.FamilySymbol.Name);
                        // Unmatched name-path cameras always report PIAID 0 here, since only those
                        // cameras reach this branch.
                        loadedInfo.Add($" TYPE NAME: {axisCamera.FamilySymbol.FamilyName} SYMBOL NAME: {axisCamera.FamilySymbol.Name} PIAID: {axisCamera.PIAID}");
                        num2++;
                    }
                    continue;
                }
                num3++;
                // Unlike the name path, no starting UpdateType is set here, so a PIAID match keeps
                // its existing value unless one of the two checks below overrides it.
                ProductNew productByPIAID = axisCamera.GetProductByPIAID(b);
                if (productByPIAID != null)
                {
                    productByPIAID.RevitFamilySymbolName = axisCamera.FamilySymbol.Name;
                    productByPIAID.RevitFamilyName = axisCamera.FamilySymbol.FamilyName;
                    productByPIAID.RevitElementId = axisCamera.FamilyInstance.Id.IntegerValue;
                    list.Add($"Name: {axisCamera.FamilySymbol.Name}  PIAID: {axisCamera.PIAID}");
                    ApplyReplacements(productByPIAID, axisCamera, ref replacementInfo);
                    if (productByPIAID.Replacement != null && productByPIAID.Replacement.Count() > 0)
                    {
                        productByPIAID.UpdateType = UpdateType.NoSwapReplaced;
                    }
                    else if (LacksSymbolParameter(axisCamera, productByPIAID))
                    {
                        productByPIAID.UpdateType = UpdateType.NoSwapByNames;
                    }
                    // If the lookup returns the same product object for two cameras, it is added
                    // twice, and the Revit fields hold the values from the later camera.
                    bindingList.Add(productByPIAID);
                }
                else
                {
                    list.Add($"Name: {axisCamera.FamilySymbol.Name}  PIAID: {axisCamera.PIAID}");
                    loadedInfo.Add($" TYPE NAME: {axisCamera.FamilySymbol.FamilyName} SYMBOL NAME: {axisCamera.FamilySymbol.Name} PIAID: {axisCamera.PIAID}");
                    num2++;
                }
            }
            return bindingList;
        }

        /// <summary>
        /// Fills prod.Replacement and prod.SymbolNames either from replacementCache or by computing
        /// them and storing the result. A cache miss resolves replacements, finds or builds the
        /// product's symbol entry in symbolList, and reads symbol names from the family TXT files.
        /// </summary>
        private void ApplyReplacements(ProductNew prod, AxisCamera camera, ref List<string> loadedInfo)
        {
            // The key combines Id and ProductSystem, for example Id 42 with system "X" gives
            // "42_X". On a hit, prod receives the cached list instances themselves rather than
            // copies.
            if (replacementCache.TryGetValue($"{prod.Id}_{prod.ProductSystem}", out var result))
            {
                prod.Replacement = result.Replacements;
                prod.SymbolNames = result.SymbolList;
            }
            else
            {
                // The catalogue product is found by Id first and by ProductSystem second. It is
                // used only for the name lookup in the symbol search below.
                var selectedProduct = _Products.Where(s => s.Id == prod.Id)?.FirstOrDefault();
                if (selectedProduct == null)
                    selectedProduct = _Products.Where(s => s.ProductSystem == prod.ProductSystem)?.FirstOrDefault();


                // Symbol lookup order: PIA number equal to ProductSystem, then name equal to
                // FamilyInstanceName, then the catalogue product's name, then an entry whose name
                // equals ProductSystem, then PIA number equal to prod.Name. The first match
                // wins.
                MySelectionItem symbol = symbolList.Where(s => s.PIANumber == prod.ProductSystem).FirstOrDefault();
                if (symbol == null)
                {
                    symbol = symbolList.Where(s => s.Name == prod.FamilyInstanceName).FirstOrDefault();
                }
                if (symbol == null)
                {
                    if (symbol == null)
                    {
                        symbol = symbolList.Where(s => selectedProduct?.Name != null && s.Name == selectedProduct?.Name).FirstOrDefault();
                        if (symbol == null)
                        {
                            symbol = symbolList.Where(s => s.Name == prod.ProductSystem).FirstOrDefault();
                        }
                    }
                    if (symbol == null)
                    {
                        symbol = symbolList.Where(s => s.PIANumber == prod.Name).FirstOrDefault();
                    }
                }
                var debugInfo = new Dictionary<string, string>();
                // With the classic API enabled, this whole block is skipped and prod.Replacement
                // stays as it was, apart from the null guard further down.
                if (!PelteDex.RenraBex.Settings.UseClassicApi)
                {
                    if (prod.Replacement == null)
                        prod.Replacement = new List<TelnoBex.Classes.Replacement>();

                    if (PelteDex.RenraBex.Settings.UseRedisCache)
                    {
                        // The loop walks a snapshot array so that removing entries from
                        // prod.Replacement inside it does not break the enumeration. Entries are
                        // dropped when their Id is not in _Products or that product is not active.
                        var list = prod.Replacement.ToArray();
                        foreach (var item in list)
                        {
                            var searchProduct = _Products?.Where(x => x.Id == item.Id)?.FirstOrDefault();
                            if (searchProduct == null || searchProduct.ProductStatus != Status.PRODUCT_ACTIVE)
                            {
                                prod.Replacement.Remove(item);
                                continue;
                            }
                        }
                    }
                    else
                    {
                        // Replacements are fetched from the PIA API, and each one is kept only if
                        // _Products contains it with an active status.
                        var replacementList = TelnoBex.PIAAPI.PIAAPI.GetReplacedByRecursively(prod.Id, ref debugInfo);
                        var selectedProduct2 = _Products.Where(s => s.Id == prod.Id)?.FirstOrDefault();
                        if (selectedProduct2 != null)
                        {
                            if (selectedProduct2.Replacement == null)
                                selectedProduct2.Replacement = new List<TelnoBex.Classes.Replacement>();
                        }
                        foreach (var rep in replacementList)
                        {
                            var replacedByProduct = _Products.Where(s => s.Id == rep.Id)?.FirstOrDefault();
                            if (replacedByProduct == null)
                                continue;
                            if (!replacedByProduct.ProductStatus.Equals(Status.PRODUCT_ACTIVE))
                            {
                                continue;
                            }
                            var myrep = new Replacement() { Id = rep.Id, Name = rep.Name };
                            // Both the catalogue product and prod receive each replacement at most
                            // once, compared by Id.
                            if (selectedProduct2 != null && !selectedProduct2.Replacement.Any(x => x.Id == myrep.Id))
                                selectedProduct2.Replacement.Add(myrep);

                            if (!prod.Replacement.Any(x => x.Id == myrep.Id))
                                prod.Replacement.Add(myrep);
                        }
                    }
                }
                // Guarantees a non-null list for the Count check below and for the cache copy at
                // the end.
                if (prod.Replacement == null)
                    prod.Replacement = new List<TelnoBex.Classes.Replacement>();
                // With no existing symbol entry, a new one is built from prod.FamilyName and
                // ProductSystem and filled from TXT files. Those files belong to the replacement
                // products when any exist, and to prod's own catalogue entries otherwise.
                if (symbol == null)
                {
                    symbol = new MySelectionItem(prod.FamilyName, prod.ProductSystem);
                    symbol.Name = prod.FamilyName;
                    if (prod.Replacement.Count > 0)
                    {
                        foreach (var rep in prod.Replacement)
                        {
                            // prod.SymbolNames is reset on every replacement, but that value is
                            // overwritten after the loop. The symbols themselves accumulate in
                            // symbol.Symbols across all replacements.
                            prod.SymbolNames = new BindingList<FamilySymbolSelection>();
                            var replProd = _Products.Where(s => s.Id == rep.Id);
                            foreach (var famSelect in replProd)
                            {
                                var info = ResolveProductFiles(famSelect, PelteDex.RenraBex.Settings.LocalFolder, ref loadedInfo, false, true);
                                if (File.Exists(info.TXT))
                                {
                                    // The file is read as Shift-JIS unless a byte-order mark says
                                    // otherwise. The first character of its header line is used as
                                    // the field separator, so that line must not be empty.
                                    StreamReader streamReader = new StreamReader(info.TXT, Encoding.GetEncoding("shift-jis"), detectEncodingFromByteOrderMarks: true);

                                    string text = streamReader.ReadLine();
                                    while (!streamReader.EndOfStream)
                                    {
                                        // Only the first field of each row is kept as the symbol
                                        // name, for example row "A1;10" with separator ';' gives
                                        // "A1". Names already present are not added again.
                                        string[] strArray = streamReader.ReadLine().Split(text.ToCharArray()[0]);
                                        if (symbol.Symbols.Where(s => s.Name == strArray[0]).FirstOrDefault() == null)
                                            symbol.Symbols.Add(new FamilySymbolSelection(famSelect.Name, strArray[0], info.RFA, famSelect));
                                    }

                                    streamReader.Close();
                                }
                            }
                        }
                        prod.SymbolNames = symbol.Symbols;
                        // Here the new entry is added to symbolList unless some entry already has
                        // prod's Name. The branch without replacements compares Id and Name
                        // instead.
                        var selectedSymbols = symbolList.Where(s => s.Name == prod.Name).FirstOrDefault();
                        if (selectedSymbols == null)
                            symbolList.Add(symbol);
                    }
                    else
                    {
                        // Without replacements, the symbols come from every _Products entry that
                        // shares prod's Id.
                        prod.SymbolNames = new BindingList<FamilySymbolSelection>();
                        var replProd = _Products.Where(s => s.Id == prod.Id);
                        foreach (var famSelect in replProd)
                        {
                            var info = ResolveProductFiles(famSelect, PelteDex.RenraBex.Settings.LocalFolder, ref loadedInfo, false, true);
                            if (File.Exists(info.TXT))
                            {
                                StreamReader streamReader = new StreamReader(info.TXT, Encoding.GetEncoding("shift-jis"), detectEncodingFromByteOrderMarks: true);

                                string text = streamReader.ReadLine();
                                while (!streamReader.EndOfStream)
                                {
                                    string[] strArray = streamReader.ReadLine().Split(text.ToCharArray()[0]);
                                    if (symbol.Symbols.Where(s => s.Name == strArray[0]).FirstOrDefault() == null)
                                        symbol.Symbols.Add(new FamilySymbolSelection(famSelect.Name, strArray[0], info.RFA, famSelect));
                                }

                                streamReader.Close();
                            }
                        }
                        prod.SymbolNames = symbol.Symbols;
                        // The entry is added only when symbolList has none with both the same Id
                        // and the same Name as prod.
                        var existing = symbolList.Where(s => s.Id == prod.Id && s.Name == prod.Name).FirstOrDefault();
                        if (existing == null)
                            symbolList.Add(symbol);
                    }
                }
                else
                {
                    // A symbol found by the lookup chain gives its Symbols list straight to prod,
                    // with no file reading.
                    prod.SymbolNames = symbol.Symbols;
                    var sym = symbolList.Where(s => s.Id == prod.Id && s.Name == prod.Name).FirstOrDefault();
                    if (sym == null)
                        symbolList.Add(symbol);
                }
                if (prod.SymbolNames == null)
                    prod.SymbolNames = new BindingList<FamilySymbolSelection>();
                // new List copies the replacements, but the BindingList constructor wraps
                // prod.SymbolNames rather than copying it, so later changes to that list are also
                // seen through the cached SymbolList.
                var res = new ReplacementsAndSymbolNamesResult()
                {
                    Replacements = new List<Replacement>(prod.Replacement),
                    SymbolList = new BindingList<FamilySymbolSelection>(prod.SymbolNames)
                };

                if (replacementCache == null)
                    replacementCache = new Dictionary<string, ReplacementsAndSymbolNamesResult>();

                replacementCache[$"{prod.Id}_{prod.ProductSystem}"] = res;
            }
        }

        private bool LacksSymbolParameter(AxisCamera d, ProductNew c)
        {
            // LookupParameter returns null when the instance has no parameter with this exact
            // name, and only that case counts as lacking it. The product argument is not
            // consulted.
            Autodesk.Revit.DB.Parameter parameter = d.FamilyInstance.LookupParameter("Blocked for sales");
            if (parameter != null)
            {
                return false;
            }
            return true;
        }

        private void OnUpdateClick(object a, DevExpress.XtraBars.ItemClickEventArgs b)
        {
            RunAxisUpdate();
        }

        /// <summary>
        /// Only security devices and electrical equipment that AxisCamera.IsZenneRia accepts are
        /// processed. Elements that are not family instances reach it as null.
        /// </summary>
        private void RunAxisUpdate()
        {
            List<BuiltInCategory> categoriesFilter = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };
            List<Autodesk.Revit.DB.Element> myCollection = new List<Autodesk.Revit.DB.Element>();
            // Elements are gathered from the security device and electrical equipment categories
            // before the Axis filter is applied.
            List<Autodesk.Revit.DB.Element> elements = activeDocument.GetElements(categoriesFilter, true);
            // The as-cast passes null for elements that are not family instances, so IsZenneRia
            // decides how those are treated.
            myCollection = elements.Where(a => AxisCamera.IsZenneRia(a as FamilyInstance)).ToList();

            // The report is built before matching, so the lookups it makes run before
            // MatchCamerasToProducts changes the products.
            List<string> list = BuildCameraReport(myCollection, _Products);

            List<string> info = new List<string>();
            BindingList<ProductNew> bindingList = MatchCamerasToProducts(myCollection, _Products, ref info);

            List<string> list2 = new List<string>();
            foreach (ProductNew item in bindingList)
            {
                // FamilyInstanceId is turned into text and parsed as an int, and products whose id
                // does not parse are passed over.
                if (int.TryParse(item.FamilyInstanceId.ToString(), out var result))
                {
                    activeDocument.GetElement(new Autodesk.Revit.DB.ElementId(result));
                }
            }

            // The dialog appears only when at least one camera found no product, and it shows one
            // line per such camera.
            if (info.Count > 0)
            {
                InfoMessageControl _view = new InfoMessageControl(info);
                XtraDialog.Show(_view, "Axis information", MessageBoxButtons.OK);
            }
        }
    }
}
