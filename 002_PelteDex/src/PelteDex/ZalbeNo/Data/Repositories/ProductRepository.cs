/*
 * Matches Revit family instances against a catalogue of products, then fills each match with its
 * replacement chain and its selectable family symbols. GetItemsFromAPI wraps each element, finds
 * its product by name when PIAID is zero or by PIAID otherwise, calls UpdateReplacementAndSymbols
 * and then sets the product's UpdateType. UpdateReplacementAndSymbols asks PIAAPI for the products
 * that replace this one, keeps only those also present in the catalogue list, and reads symbol
 * names from local TXT files. Two pieces of state live across calls: a result cache keyed by
 * product Id and system, and _symbolList; ClearCache empties only the cache.
 * CheckAvailabilityFromAPI runs the same lookups but only writes report lines.
 */
namespace PelteDex.ZalbeNo.Data.Repositories
{
    using Autodesk.Revit.DB;
    using PelteDex.PridaDor.Functions;
    using PelteDex.PluginSettings;
    using TelnoBex.Classes;
    using TelnoBex.PIAAPI;
    using TelnoBex.PIAAPI.Classes.DataSource;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using Item = TelnoBex.PIAAPI.Classes.DataSource.Item;

    /// <summary>
    /// Implements IProductApiClient. Results depend on earlier calls, because symbol items and
    /// replacement results gathered for one product are reused for later products with the same
    /// key.
    /// </summary>
    public class ProductRepository : IProductApiClient
    {
        /// <summary>
        /// Builds the TXT and RFA paths of a product variation under the local folder, from which
        /// symbol names are read.
        /// </summary>
        private readonly IProductUpdateTool _productUpdateTool;
        /// <summary>
        /// Maps "{Id}_{ProductSystem}" to the replacements and symbol names computed for that key;
        /// for example Id 123 in system "X" is stored under "123_X". Entries stay until ClearCache
        /// is called.
        /// </summary>
        private Dictionary<string, ReplacementsAndSymbolNamesResult> _replacementsAndSymbolNamesChache =
            new Dictionary<string, ReplacementsAndSymbolNamesResult>();
        /// <summary>
        /// Grows across calls and is never cleared in this class; GetSymbolList hands out this same
        /// list.
        /// </summary>
        private List<MySelectionItem> _symbolList = new List<MySelectionItem>();

        public ProductRepository()
        {
            _productUpdateTool = new ProductFileService();
        }

        /// <summary>
        /// Returns only the products matched to some element; for each element with no match a line
        /// is appended to the caller's notFoundList. Matched products are the catalogue objects
        /// themselves and are changed in place. If two elements match one product, that object is
        /// added twice and keeps the symbol and instance values of the last element.
        /// </summary>
        public BindingList<ProductNew> GetItemsFromAPI(List<Element> securityDevices, BindingList<ProductNew> products,
            ref List<string> notFoundList)
        {
            List<string> reportList = new List<string>();
            List<string> replacementNotFoundList = new List<string>();
            int numberOfDevices = 0;

            int notFoundCountObject = 0;
            int notFoundCountPIA = 0;
            BindingList<ProductNew> tempProducts = new BindingList<ProductNew>();

            var groupedElements = securityDevices
                .OfType<FamilyInstance>()
                .GroupBy(a => a.Symbol.Family.Name)
                .ToDictionary(g => g.Key, g => g.ToList());


            // The loop takes every element, and the AxisCamera wrapper supplies the PIAID, symbol
            // and instance used below.
            foreach (var element in securityDevices)
            {
                var camera = new AxisCamera(element);
                // A PIAID of zero means the element carries no catalogue Id, so it is matched by
                // name; the fiber and PoE skips apply only on this path.
                if (camera.PIAID == 0)
                {
                    // Any family whose lower-cased name contains "fiber" is skipped without a
                    // report or not-found entry; the PoE test is an exact, case-insensitive match
                    // on the whole family name.
                    if (camera?.FamilySymbol?.FamilyName?.ToLower()?.Contains("fiber") == true)
                        continue;
                    if (string.Equals(camera?.FamilySymbol?.FamilyName, "PoE", StringComparison.OrdinalIgnoreCase)) //PoE Device)
                        continue;
                    var productNew = camera.GetProductByName(products);
                    if (productNew != null)
                    {
                        productNew.UpdateType = UpdateType.NoUpdate;
                        productNew.RevitFamilySymbolName = camera.FamilySymbol.Name;
                        productNew.FamilyName = camera.FamilySymbol.FamilyName;
                        productNew.FamilyInstanceId = camera.FamilyInstance.Id.Value;
                        // Runs before the status is decided, because it fills
                        // productNew.Replacement, which the test below reads.
                        UpdateReplacementAndSymbols(productNew, camera, products, ref replacementNotFoundList);

                        // A non-empty replacement list decides the status. It is UpdateAndReplace when
                        // at least one replacement family file exists, and ReplacibleNoFamily
                        // otherwise.
                        if (productNew.Replacement != null && productNew.Replacement.Count() > 0)
                        {
                            if (productNew.Replacement.Any(a => a.FamilyExists))
                                productNew.UpdateType = UpdateType.UpdateAndReplace;
                            else
                                productNew.UpdateType = UpdateType.ReplacibleNoFamily;
                        }
                        else
                        {
                            // Reached only when no replacement was found; the status becomes
                            // Update only when the instance lacks the parameter checked there, and
                            // otherwise stays NoUpdate.
                            bool replacementDoNotExist = GetReplacementStatus(camera, productNew);
                            if (replacementDoNotExist)
                            {
                                productNew.UpdateType = UpdateType.Update;
                            }
                        }

                        reportList.Add($"The device was found on the list: {camera.FamilySymbol.Name}");
                        tempProducts.Add(productNew);
                        numberOfDevices++;
                    }
                    else
                    {
                        reportList.Add($"The device was not found in the database: {camera.FamilySymbol.Name}");
                        notFoundList.Add($"{camera.FamilySymbol.FamilyName} ({camera.FamilySymbol.Name}) has PIAID {camera.PIAID} that is not in the database.");
                        notFoundCountObject++;
                    }
                }
                else
                {
                    // Adds nothing to reportList or to the returned products by itself; it only
                    // counts elements on the PIAID path.
                    notFoundCountPIA++;
                    // On this path UpdateType is left as it was unless a replacement check below
                    // changes it, unlike the name path, which resets it to NoUpdate first.
                    var productNew = camera.GetProductByPIAID(products);
                    if (productNew != null)
                    {
                        productNew.RevitFamilySymbolName = camera.FamilySymbol.Name;
                        productNew.FamilyName = camera.FamilySymbol.FamilyName;
                        productNew.FamilyInstanceId = camera.FamilyInstance.Id.Value;
                        reportList.Add($"The device was found on the list: {camera.FamilySymbol.Name} with PIA ID {camera.PIAID}");
                        UpdateReplacementAndSymbols(productNew, camera, products, ref replacementNotFoundList);

                        if (productNew.Replacement != null && productNew.Replacement.Count() > 0)
                        {
                            if (productNew.Replacement.Any(newReplacement => newReplacement.FamilyExists))
                                productNew.UpdateType = UpdateType.UpdateAndReplace;
                            else
                                productNew.UpdateType = UpdateType.ReplacibleNoFamily;
                        }
                        else
                        {
                            bool replacementDoNotExist = GetReplacementStatus(camera, productNew);
                            if (replacementDoNotExist)
                            {
                                productNew.UpdateType = UpdateType.Update;
                            }
                        }

                        tempProducts.Add(productNew);
                    }
                    else
                    {
                        reportList.Add($"The device was not found in the database: {camera.FamilySymbol.Name} with the PIA ID {camera.PIAID}");
                        notFoundList.Add($"{camera.FamilySymbol.FamilyName} ({camera.FamilySymbol.Name}) has PIAID {camera.PIAID} that is not in the database.");

                        notFoundCountObject++;
                    }
                }
            }

            return tempProducts;
        }

        /// <summary>
        /// Sets product.Replacement and product.SymbolNames from the cache when it can, and
        /// otherwise builds both and caches them. The notFoundList is passed on to
        /// BuildProductFileInfo.
        /// </summary>
        private void UpdateReplacementAndSymbols(ProductNew product, AxisCamera camera,
            BindingList<ProductNew> products, ref List<string> notFoundList)
        {
            // On a hit the cached lists are assigned directly, so every product with the same Id
            // and system shares those list objects.
            ReplacementsAndSymbolNamesResult result =
                _replacementsAndSymbolNamesChache.TryGetValue($"{product.Id}_{product.ProductSystem}", out result) ?
                    result
                    : null;

            if (result != null)
            {
                product.Replacement = result.Replacements;
                product.SymbolNames = result.SymbolList;
                return;
            }

            // Both filename checks format the instance's family name with an empty or a real
            // suffix, for example "Cam-.rfa" and then "Cam-S.rfa" for suffix "S".
            var productNew = products.Where(item =>
                            item.Files?.Filename ==
                                string.Format("{0}-{1}.rfa", camera.FamilyInstance.Symbol.FamilyName, string.Empty))
                        .FirstOrDefault();
            if (productNew == null)
            {
                productNew = products.Where(item =>
                        item.Files?.Filename ==
                            string.Format("{0}-{1}.rfa", camera.FamilyInstance.Symbol.FamilyName,
                                camera.GetSuffix()))
                    .FirstOrDefault();
            }

            // Tries six names in a fixed order, and the first hit wins: product family with
            // suffix, then without one (both also requiring the same system), then the camera
            // family with suffix and TypeA, with suffix and TypeB, without suffix and TypeB, and
            // without suffix and TypeA. For family "Cam" and suffix "S" the third name is
            // "Cam-S-TypeA.rfa".
            MySelectionItem symbolsSelectionItem = _symbolList
                    .Where(item =>
                                    item.Name == string.Format("{0}-{1}.rfa", product.FamilyName, camera.GetSuffix()) &&
                                    item.System == product.ProductSystem)
                    .FirstOrDefault();

            if (symbolsSelectionItem == null)
            {
                symbolsSelectionItem = _symbolList
                        .Where(item => item.Name == string.Format("{0}-{1}.rfa", product.FamilyName, string.Empty)
                                    && item.System == product.ProductSystem)
                        .FirstOrDefault();
            }

            if (symbolsSelectionItem == null)
            {
                symbolsSelectionItem = _symbolList
                        .Where(item => item.Name ==
                                       string.Format("{0}-{1}-{2}.rfa", camera.GetFamilyName(), camera.GetSuffix(), "TypeA"))
                        .FirstOrDefault();
            }

            if (symbolsSelectionItem == null)
            {
                symbolsSelectionItem = _symbolList
                        .Where(item => item.Name ==
                                       string.Format("{0}-{1}-{2}.rfa", camera.GetFamilyName(), camera.GetSuffix(), "TypeB"))
                        .FirstOrDefault();
            }

            if (symbolsSelectionItem == null)
            {
                symbolsSelectionItem = _symbolList
                        .Where(item => item.Name ==
                                       string.Format("{0}-{1}-{2}.rfa", camera.GetFamilyName(), string.Empty, "TypeB"))
                        .FirstOrDefault();
            }

            if (symbolsSelectionItem == null)
            {
                symbolsSelectionItem = _symbolList
                        .Where(item => item.Name ==
                                       string.Format("{0}-{1}-{2}.rfa", camera.GetFamilyName(), string.Empty, "TypeA"))
                        .FirstOrDefault();
            }


            Dictionary<string, string> replacementPairs = new Dictionary<string, string>();
            List<Item> replacements = null;
            // Ensures the list exists so the Any and Add calls below can run; entries already on
            // it are kept and new ones are added next to them.
            if (product.Replacement == null)
            {
                product.Replacement = new List<Replacement>();
            }

            // replacementPairs is filled by the call, but only the returned items are used here.
            replacements = PIAAPI.GetReplacedByRecursively(product.Id, ref replacementPairs);
            // Takes the first catalogue entry with the same Id and system, which may be this
            // product itself. When it is, the second check below finds each replacement already
            // added and only refreshes its flag.
            var newReplacementProduct = products.Where(item => item.Id == product.Id
                        && item.ProductSystem == product.ProductSystem
                    ).FirstOrDefault();

            if (newReplacementProduct != null)
            {
                if (newReplacementProduct.Replacement == null)
                {
                    newReplacementProduct.Replacement = new List<Replacement>();
                }
            }

            foreach (var replacement in replacements)
            {
                var existingProduct = products.Where(item => item.Id == replacement.Id
                        && item.ProductSystem == product.ProductSystem
                    ).FirstOrDefault();
                // Replacements with no catalogue entry in the product's system are dropped, so a
                // chain that leaves the catalogue adds nothing.
                if (existingProduct == null)
                {
                    continue;
                }

                // FamilyExists comes from the downloader's check on the catalogue entry, and it
                // drives UpdateAndReplace against ReplacibleNoFamily in GetItemsFromAPI.
                Replacement newReplacement = new Replacement
                {
                    Id = replacement.Id,
                    Name = replacement.Name,
                    FamilyExists = ProductDownloader.ProductBlobExists(existingProduct)
                };

                // Adding only unseen Ids keeps each replacement once per list across repeated
                // calls, while the FamilyExists flag is still refreshed on every pass.
                var existingReplacement = newReplacementProduct.Replacement.Any(a => a.Id == newReplacement.Id);
                if (existingReplacement == false)
                {
                    newReplacementProduct.Replacement.Add(newReplacement);
                }
                else
                {
                    var existing = newReplacementProduct.Replacement.Where(a => a.Id == newReplacement.Id)
                        .FirstOrDefault();
                    if (existing != null)
                    {
                        existing.FamilyExists = newReplacement.FamilyExists;
                    }
                }

                var existingProductReplacement = product.Replacement.Any(a => a.Id == newReplacement.Id);
                if (existingProductReplacement == false)
                {
                    product.Replacement.Add(newReplacement);
                }
                else
                {
                    var existing = product.Replacement.Where(a => a.Id == newReplacement.Id)
                        .FirstOrDefault();
                    if (existing != null)
                    {
                        existing.FamilyExists = newReplacement.FamilyExists;
                    }
                }
            }

            // With no stored symbol item, a new one named by the bare family name is built from
            // TXT files: those of replacements that have a family file, or, when there are no
            // replacements, those of the product's own variations.
            if (symbolsSelectionItem == null)
            {
                symbolsSelectionItem = new MySelectionItem(product.FamilyName, product.ProductSystem);
                symbolsSelectionItem.Name = product.FamilyName;
                if (product.Replacement.Count > 0)
                {
                    foreach (var rep in product.Replacement)
                    {
                        // Replacements without a family file add no symbols, so only families that
                        // can be loaded offer choices.
                        if (!rep.FamilyExists)
                        {
                            continue;
                        }

                        // This empty list is not what the product keeps; SymbolNames is set to the
                        // item's Symbols after the loop.
                        product.SymbolNames = new BindingList<FamilySymbolSelection>();

                        var variations = products.Where(a =>
                            a.Id == rep.Id && a.ProductSystem == product.ProductSystem);
                        foreach (var variation in variations)
                        {
                            ProductFileInfo txtFile = _productUpdateTool.BuildProductFileInfo(variation,
                                PelteDex.PluginSettings.Settings.LocalFolder, ref notFoundList, false, true);
                            if (File.Exists(txtFile.TXT))
                            {
                                // The first line of each TXT file holds the delimiter, and only
                                // its first character is used. Every later line gives a symbol
                                // name in its first field: with delimiter ";" the line "Type1;..."
                                // yields "Type1".
                                StreamReader streamReader = new StreamReader(txtFile.TXT, Encoding.GetEncoding("iso-8859-1"), true);
                                string delimiter = streamReader.ReadLine();
                                while (!streamReader.EndOfStream)
                                {
                                    string textLine = streamReader.ReadLine();
                                    string[] values = textLine.Split(delimiter.ToCharArray()[0]);
                                    FamilySymbolSelection fs =
                                        symbolsSelectionItem.Symbols.Where(a => a.SymbolName == values[0])
                                            .FirstOrDefault();

                                    // Symbol names already on the item are skipped, so the first
                                    // variation that lists a name owns it.
                                    if (fs != null)
                                    {
                                        continue;
                                    }

                                    symbolsSelectionItem.Symbols.Add(new FamilySymbolSelection(variation.Name,
                                        values[0], txtFile.RFA, variation));
                                }

                                streamReader.Close();
                            }
                        }
                    }

                    // The product and the stored item share this Symbols list, so later changes to
                    // one show in the other.
                    product.SymbolNames = symbolsSelectionItem.Symbols;
                    MySelectionItem selectionItem = _symbolList
                        .Where(a => a.Name == symbolsSelectionItem.Name)
                        .FirstOrDefault();
                    // Stores the item only when no item with that name exists yet, so the first
                    // item per family name is kept.
                    if (selectionItem == null)
                    {
                        _symbolList.Add(symbolsSelectionItem);
                    }
                }
                else
                {
                    // Same TXT reading as the replacement branch, but over the product's own
                    // variations in its system.
                    product.SymbolNames = new BindingList<FamilySymbolSelection>();

                    var variations = products.Where(a =>
                        a.Id == product.Id && a.ProductSystem == product.ProductSystem);
                    foreach (var variation in variations)
                    {
                        ProductFileInfo txtFile = _productUpdateTool.BuildProductFileInfo(variation,
                            PelteDex.PluginSettings.Settings.LocalFolder, ref notFoundList, false, true);
                        if (File.Exists(txtFile.TXT))
                        {
                            StreamReader streamReader = new StreamReader(txtFile.TXT, Encoding.GetEncoding("iso-8859-1"), true);
                            string delimiter = streamReader.ReadLine();
                            while (!streamReader.EndOfStream)
                            {
                                string textLine = streamReader.ReadLine();
                                string[] values = textLine.Split(delimiter.ToCharArray()[0]);
                                FamilySymbolSelection fs =
                                    symbolsSelectionItem.Symbols.Where(a => a.SymbolName == values[0])
                                        .FirstOrDefault();

                                if (fs != null)
                                {
                                    continue;
                                }

                                symbolsSelectionItem.Symbols.Add(new FamilySymbolSelection(variation.Name, values[0],
                                    txtFile.RFA, variation));
                            }

                            streamReader.Close();
                        }
                    }

                    product.SymbolNames = symbolsSelectionItem.Symbols;
                    MySelectionItem selectionItem = _symbolList
                        .Where(a => a.Name == symbolsSelectionItem.Name)
                        .FirstOrDefault();

                    if (selectionItem == null)
                    {
                        _symbolList.Add(symbolsSelectionItem);
                    }
                }
            }
            else
            {
                // A stored item is reused as found and no files are read; its Symbols list is
                // shared with the product.
                product.SymbolNames = symbolsSelectionItem.Symbols;
                MySelectionItem selectionItem = _symbolList
                        .Where(a => a.Name == symbolsSelectionItem.Name)
                        .FirstOrDefault();
                if (selectionItem == null)
                {
                    _symbolList.Add(symbolsSelectionItem);
                }
            }

            // Ensures every product leaves with a non-null symbol list, even when no item or file
            // supplied one.
            if (product.SymbolNames == null)
            {
                product.SymbolNames = new BindingList<FamilySymbolSelection>();
            }

            // The replacements are copied into a new list before caching, so later additions to
            // product.Replacement do not reach the cached entry.
            ReplacementsAndSymbolNamesResult cachedItem = new ReplacementsAndSymbolNamesResult
            {
                Replacements = new List<Replacement>(product.Replacement),
                SymbolList = new BindingList<FamilySymbolSelection>(product.SymbolNames)
            };
            _replacementsAndSymbolNamesChache[$"{product.Id}_{product.ProductSystem}"] = cachedItem;
        }

        /// <summary>
        /// Returns true when the instance has no parameter named "AXIS Produkt Existerar" and false
        /// when it has one, whatever its value.
        /// </summary>
        private bool GetReplacementStatus(AxisCamera camera, ProductNew product)
        {
            var produktExistsParameter = camera.FamilyInstance.LookupParameter("AXIS Produkt Existerar");

            if (produktExistsParameter == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Follows the same name-or-PIAID split as GetItemsFromAPI, but does not skip fiber or PoE
        /// families, changes no product and returns one report line per element.
        /// </summary>
        public List<string> CheckAvailabilityFromAPI(List<Element> securityDevices, BindingList<ProductNew> products)
        {
            List<string> reportList = new List<string>();
            int numberOfDevices = 0;

            int notFoundCountObject = 0;
            int notFoundCountPIA = 0;

            foreach (var element in securityDevices)
            {
                var camera = new AxisCamera(element);
                if (camera.PIAID == 0)
                {
                    var productNew = camera.CheckProductByName(products);
                    if (productNew)
                    {
                        reportList.Add($"The device was found on the list: {camera.FamilySymbol.Name}");
                        numberOfDevices++;
                    }
                    else
                    {
                        reportList.Add($"The device was not found in the database: {camera.FamilySymbol.Name}");
                        notFoundCountObject++;
                    }
                }
                else
                {
                    notFoundCountPIA++;
                    var productNew = camera.CheckProductByPIAID(products);
                    if (productNew)
                    {
                        reportList.Add($"The device was found on the list: {camera.FamilySymbol.Name} with PIA ID {camera.PIAID}");
                        numberOfDevices++;
                    }
                    else
                    {
                        reportList.Add($"The device was not found in the database: {camera.FamilySymbol.Name} with the PIA ID {camera.PIAID}");
                        notFoundCountObject++;
                    }
                }
            }

            return reportList;
        }

        /// <summary>
        /// Returns the live list, so callers see later additions and can change it.
        /// </summary>
        public List<MySelectionItem> GetSymbolList()
        {
            return _symbolList;
        }

        /// <summary>
        /// Only the replacement and symbol cache is emptied; stored symbol items remain and keep
        /// being reused by name.
        /// </summary>
        public void ClearCache()
        {
            _replacementsAndSymbolNamesChache.Clear();
        }

        /// <summary>
        /// Holds one cache entry: the replacement list and the symbol list to assign to products
        /// with the same Id and system.
        /// </summary>
        public class ReplacementsAndSymbolNamesResult
        {
            private List<Replacement> _replacement;
            private BindingList<FamilySymbolSelection> _symbolList;

            public List<Replacement> Replacements
            {
                get
                {
                    return _replacement;
                }

                set
                {
                    _replacement = value;
                }
            }

            public BindingList<FamilySymbolSelection> SymbolList
            {
                get
                {
                    return _symbolList;
                }

                set
                {
                    _symbolList = value;
                }
            }
        }
    }
}
