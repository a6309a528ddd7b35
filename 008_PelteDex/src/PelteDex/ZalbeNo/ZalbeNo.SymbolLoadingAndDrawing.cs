/*
 * Works out which family symbols and replacement products a product offers, and handles font
 * swapping and splash behaviour for the grid in the ribbon form. LoadProductSymbols first checks
 * replacementCache. On a miss it looks for a MySelectionItem in the shared symbolList, using
 * looser criteria at each step. It then narrows or extends the product's replacement list
 * according to Settings. If no entry was found, it builds one from delimited TXT files stored
 * beside each matching product's RFA. Results are written back to the product, added to symbolList
 * and cached under the product id joined to its system. Every grid custom-draw handler goes
 * through GetCachedFont, which reuses one Segoe UI Font per size and style.
 */
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;
using Settings = PelteDex.RenraBex.Settings;
using PelteDex.Classes.RevitExtensions;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        /// <summary>
        /// Fills product.Replacement and product.SymbolNames and memoises both. The cache key is
        /// the id followed directly by the system, so id 42 with system "A" gives "42A". A second
        /// call for the same id and system returns at the cache check without touching symbolList,
        /// _Products or the disk.
        /// </summary>
        private void LoadProductSymbols(ProductNew product, AxisCamera telvonexCamera, ref List<string> allLogs)
        {
            // Skip caching if we've already processed this product
            if (replacementCache.TryGetValue(
                    $"{product.Id}{product.ProductSystem}",
                    out ReplacementsAndSymbolNamesResult result))
            {
                // On a hit the product receives the cached list objects themselves. Later edits to
                // product.Replacement or product.SymbolNames therefore change the cached entry
                // too.
                product.Replacement = result.Replacements;
                product.SymbolNames = result.SymbolList;
                return;
            }

            // Handle symbol list
            var symbolResult = symbolList.Where(s => s.System == product.ProductSystem && s.Name == product.Id.ToString())
                .FirstOrDefault();

            // The first lookup needs both system and id name to match. This fallback accepts an
            // entry with the id name under any system.
            if (symbolResult == null)
            {
                symbolResult = symbolList.Where(s => s.Name == product.Id.ToString()).FirstOrDefault();
            }

            if (symbolResult == null && symbolResult == null)
            {
                // The remaining fallbacks match, in turn, the product name, the family name, and
                // finally any entry of the same system. Each takes the first hit in symbolList
                // order, so the order in which entries were added decides the winner.
                symbolResult = symbolList.Where(s => s.Name == product.Name).FirstOrDefault();

                if (symbolResult == null)
                {
                    symbolResult = symbolList.Where(s => s.Name == product.Name).FirstOrDefault();
                }

                if (symbolResult == null)
                {
                    symbolResult = symbolList.Where(s => s.Name == product.FamilyName).FirstOrDefault();
                }

                if (symbolResult == null)
                {
                    symbolResult = symbolList.Where(s => s.System == product.ProductSystem).FirstOrDefault();
                }
            }

            // Store original values
            Dictionary<string, string> replacementToOriginalFormatCodeLongMappings = new Dictionary<string, string>();

            // Replacement can arrive null. It must be a list before the Remove, Add and Count
            // calls further down.
            if (product.Replacement == null)
            {
                product.Replacement = new List<Replacement>();
            }

            // Process replacements
            if (!Settings.UseClassicApi)
            {
                if (Settings.UseRedisCache)
                {
                    // In the Redis branch, replacements are only filtered: those with no product
                    // in _Products, or whose blob is missing, are dropped. The loop walks an array
                    // copy so that Remove on the live list does not disturb the iteration.
                    var replacementArray = product.Replacement.ToArray();
                    for (var i = 0; i < replacementArray.Length; i++)
                    {
                        var replacementItem = replacementArray[i];
                        var newProduct = _Products.Where(p => p.Id == replacementItem.Id)
                            .FirstOrDefault();

                        if (newProduct == null || !ProductDownloader.ProductBlobExists(newProduct))
                        {
                            product.Replacement.Remove(replacementItem);
                        }
                    }
                }
                else
                {
                    // Without Redis, the replacement chain comes from PIAAPI. Each item is added
                    // only if its product exists in _Products and its blob exists.
                    var items = TelnoBex.PIAAPI.PIAAPI.GetReplacedByRecursively(product.Id, ref replacementToOriginalFormatCodeLongMappings);
                    // replacementBase is the _Products entry with the same id and may be this very
                    // object. If it is, the Any check before the second Add finds the item already
                    // added to replacementBase, so no duplicate appears.
                    var replacementBase = _Products.Where(p => p.Id == product.Id).FirstOrDefault();

                    if (replacementBase != null && replacementBase.Replacement == null)
                    {
                        replacementBase.Replacement = new List<Replacement>();
                    }

                    foreach (var datasourceItem in items)
                    {
                        var newProduct = _Products.Where(p => p.Id == datasourceItem.Id).FirstOrDefault();
                        if (newProduct != null && ProductDownloader.ProductBlobExists(newProduct))
                        {
                            var newReplacement = new Replacement
                            {
                                Id = datasourceItem.Id,
                                Name = datasourceItem.Name
                            };

                            if (replacementBase != null && !replacementBase.Replacement.Any(r => r.Id == datasourceItem.Id))
                            {
                                replacementBase.Replacement.Add(newReplacement);
                            }

                            if (!product.Replacement.Any(r => r.Id == datasourceItem.Id))
                            {
                                product.Replacement.Add(newReplacement);
                            }
                        }
                    }
                }
            }

            // When no symbol entry was found, a new one named after the family name is built from
            // TXT files. This is the only path that reads files.
            if (symbolResult == null)
            {
                symbolResult = new MySelectionItem(product.FamilyName, product.ProductSystem);
                symbolResult.Name = product.FamilyName;

                // With replacements, files come from the products whose name equals a
                // replacement's name. Without replacements, they come from the products sharing
                // this product's name.
                if (product.Replacement.Count > 0)
                {
                    foreach (var replacementItem in product.Replacement)
                    {
                        product.SymbolNames = new BindingList<FamilySymbolSelection>();

                        var matchingProducts = _Products.Where(p => p.Name == replacementItem.Name);

                        foreach (var matchingProduct in matchingProducts)
                        {
                            // PrepareProductFileInfo supplies the TXT and RFA paths under
                            // Settings.LocalFolder. A product whose TXT file does not exist
                            // contributes no symbols.
                            var file = PrepareProductFileInfo(
                                                    matchingProduct,
                                                    Settings.LocalFolder,
                                                    ref allLogs,
                                                    false,
                                                    true);
                            if (File.Exists(file.TXT))
                            {
                                // The first line holds the delimiter, and only its first character
                                // is used. On each later line the first field is the symbol name.
                                // With ";" as the first line, the line "Type A;x;y" adds symbol
                                // "Type A". Names already present are skipped, so the first file
                                // read wins.
                                var sr = new StreamReader(file.TXT, Encoding.GetEncoding("iso-8859-1"), true);
                                var delimit = sr.ReadLine();

                                while (!sr.EndOfStream)
                                {
                                    var line = sr.ReadLine();
                                    var parts = line.Split(new char[] { delimit.ToCharArray()[0] });
                                    if (symbolResult.Symbols.Where(s => s.Name == parts[0]).FirstOrDefault() == null)
                                    {
                                        symbolResult.Symbols.Add(new FamilySymbolSelection(matchingProduct.Name, parts[0], file.RFA, matchingProduct));
                                    }
                                }

                                sr.Close();
                            }
                        }
                    }

                    product.SymbolNames = symbolResult.Symbols;

                    // The new entry joins the shared symbolList only if no entry already carries
                    // the product's name. Because the entry is named after the family name, later
                    // calls can find it through the family-name fallback.
                    if (symbolList.Where(s => s.Name == product.Name).FirstOrDefault() == null)
                    {
                        symbolList.Add(symbolResult);
                    }
                }
                else
                {
                    product.SymbolNames = new BindingList<FamilySymbolSelection>();

                    var productMatches = _Products.Where(p => p.Name == product.Name);

                    foreach (var matchedProduct in productMatches)
                    {
                        var file = PrepareProductFileInfo(
                                                matchedProduct,
                                                Settings.LocalFolder,
                                                ref allLogs,
                                                false,
                                                true);
                        if (File.Exists(file.TXT))
                        {
                            var sr = new StreamReader(file.TXT, Encoding.GetEncoding("iso-8859-1"), true);
                            var delimit = sr.ReadLine();

                            while (!sr.EndOfStream)
                            {
                                var line = sr.ReadLine();
                                var parts = line.Split(new char[] { delimit.ToCharArray()[0] });
                                if (symbolResult.Symbols.Where(s => s.Name == parts[0]).FirstOrDefault() == null)
                                {
                                    symbolResult.Symbols.Add(new FamilySymbolSelection(matchedProduct.Name, parts[0], file.RFA, matchedProduct));
                                }
                            }

                            sr.Close();
                        }
                    }

                    product.SymbolNames = symbolResult.Symbols;

                    if (symbolList.Where(s => s.Name == product.Name).FirstOrDefault() == null)
                    {
                        symbolList.Add(symbolResult);
                    }
                }
            }
            else
            {
                // A found entry's Symbols list is handed over as is. Every product resolved to the
                // same entry shares and mutates one list.
                product.SymbolNames = symbolResult.Symbols;

                if (symbolList.Where(s => s.Name == product.Name).FirstOrDefault() == null)
                {
                    symbolList.Add(symbolResult);
                }
            }

            // Guarantees SymbolNames is non-null before the copy below, which would otherwise fail
            // on a null source.
            if (product.SymbolNames == null)
            {
                product.SymbolNames = new BindingList<FamilySymbolSelection>();
            }

            // Cache the results
            var resultRes = new ReplacementsAndSymbolNamesResult()
            {
                Replacements = new List<Replacement>(product.Replacement),
                SymbolList = new BindingList<FamilySymbolSelection>(product.SymbolNames)
            };

            if (replacementCache == null)
            {
                replacementCache = new Dictionary<string, ReplacementsAndSymbolNamesResult>();
            }

            // The indexer overwrites any existing entry for the key instead of throwing as Add
            // would.
            replacementCache[$"{product.Id}{product.ProductSystem}"] = resultRes;
        }

        /// <summary>
        /// Returns false as soon as the camera's family instance has a parameter named "Product",
        /// and true otherwise. productInfo is not read.
        /// </summary>
        private bool HasNoFamilyParameter(AxisCamera telvonexCamera, ProductNew productInfo)
        {
            if (telvonexCamera.FamilyInstance.LookupParameter("Product") is Parameter product)
            {
                return false;
            }

            return true;
        }

        private void OnUpdateClick(object sender, ItemClickEventArgs e)
        {
            ShowUpdateReport();
        }

        private void ShowUpdateReport()
        {
            var catsUpdater = new List<BuiltInCategory>();
            catsUpdater.Add(BuiltInCategory.OST_SecurityDevices);
            catsUpdater.Add(BuiltInCategory.OST_ElectricalEquipment);

            // Elements from the security devices and electrical equipment categories are gathered,
            // and only FamilyInstance objects are kept.
            var updaterelements = revitDocument.GetElements(catsUpdater, true);

            var telvonexUpdaterElements = updaterelements.Where(x => x is FamilyInstance).ToList();

            BuildElementReport(telvonexUpdaterElements, _Products);

            List<string> allLogs = new List<string>();
            // allLogs is passed by ref so the matching step can append its log lines to it.
            var matchedProducts = MatchElementsToProducts(telvonexUpdaterElements, _Products, ref allLogs);

            var messages = new List<string>();
            foreach (var matchedProduct in matchedProducts)
            {
                // The id is taken from its string form. Entries whose id does not parse as an int
                // are skipped.
                if (int.TryParse(matchedProduct.FamilyInstanceId.ToString(), out int elementId))
                {
                    revitDocument.GetElement(new ElementId(elementId));
                }
            }

            if (messages.Count > 0)
            {
                var frm = new InfoMessageControl(messages);
                DevExpress.XtraEditors.XtraDialog.Show(frm, "Read-Me", MessageBoxButtons.OK);
            }
        }

        private void OnSaveClick(object sender, ItemClickEventArgs e)
        {
            DialogResult result = saveFileDialog.ShowDialog();
        }

        private void OnGridShown(object sender, EventArgs e)
        {
            // These are static SplashScreenManager settings. They apply to every later splash or
            // wait form in the process, not just this grid.
            SplashScreenManager.ActivateParentOnWaitFormClosing = false;
            SplashScreenManager.ActivateParentOnSplashFormClosing = false;

            // Forces a repaint once the grid is shown, so the custom-draw handlers below run
            // against the final layout.
            gridView.GridControl.Refresh();
        }

        private void OnRowCellFontDraw(object sender, RowCellCustomDrawEventArgs e)
        {
            // Swaps only the font family to Segoe UI and keeps the size and style set by the view.
            // One Font is kept per size and style. The handlers below do the same for other grid
            // parts.
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnCustomObjectFontDraw(object sender, CustomDrawObjectEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnRowObjectFontDraw(object sender, RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnFooterCellFontDraw(object sender, FooterCellCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnCustomFontDraw(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnRowObjectFontDrawSecond(object sender, RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnRowGroupCellFontDraw(object sender, RowGroupRowCellEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnRowObjectFontDrawThird(object sender, RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnFooterCellFontDrawSecond(object sender, FooterCellCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnRowIndicatorFontDraw(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        private void OnRowObjectFontDrawFourth(object sender, RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }

        /// <summary>
        /// Keyed by size and style only. The number of cached fonts is bounded by the distinct size
        /// and style pairs the grid draws with, and they stay alive for as long as the form does.
        /// </summary>
        private readonly Dictionary<Tuple<float, FontStyle>, Font> _fontCache = new Dictionary<Tuple<float, FontStyle>, Font>();

        /// <summary>
        /// A source of Tahoma 9 Bold yields key (9, Bold) and a new Segoe UI 9 Bold. A later Arial
        /// 9 Bold source gets that same instance back, because the family of the source is ignored.
        /// </summary>
        private Font GetCachedFont(Font source)
        {
            var key = Tuple.Create(source.Size, source.Style);
            if (!_fontCache.TryGetValue(key, out Font font))
            {
                font = new Font("Segoe UI", source.Size, source.Style);
                _fontCache[key] = font;
            }
            return font;
        }
    }
}
