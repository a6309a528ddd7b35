/*
 * Matches Revit family instances to product records and works out how each matched product may be
 * updated. GetItemsFromAPI matches each instance by its PIAID, or by name when the PIAID is 0. It
 * copies the Revit identifiers onto the matched product, asks PIAAPI for the product's replacement
 * chain, and sets an UpdateType. Symbol lists are read from text files found through the product
 * file service. Results are cached per product id and system in _cache, and selection items are
 * collected in _myGlobalSelectionItems; both persist across calls on the same repository.
 * CheckAvailabilityFromAPI runs the same matching but only records log lines.
 */
using Autodesk.Revit.DB;
using PelteDex.FenbeVos.Functions;
using PelteDex.PluginSettings;

using TelnoBex.Classes;
using TelnoBex.PIAAPI;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace PelteDex.ZalbeNo.Data.Repositories
{
    public class ProductRepository : ProductRepositoryBase
    {
        private readonly IProductFileService _productFileService;
        /// <summary>
        /// Keyed by product Id, a colon and ProductSystem; for example, Id 123 in system "X" gives
        /// "123:X". Entries live until ClearCache is called.
        /// </summary>
        private Dictionary<string, ReplacementsAndSymbolNamesResult> _cache = new Dictionary<string, ReplacementsAndSymbolNamesResult>();
        /// <summary>
        /// Accumulates selection items across all GetItemsFromAPI calls. ClearCache does not empty
        /// it, and GetSymbolList hands out this same list.
        /// </summary>
        private List<MySelectionItem> _myGlobalSelectionItems = new List<MySelectionItem>();
        public ProductRepository()
        {
            _productFileService = new ProductFileService();
        }
        /// <summary>
        /// Returns only the matched products, in the order of the elements; one product can appear
        /// more than once if several elements match it. Each unmatched element appends "FamilyName
        /// ; SymbolName ; N/A ; PIAID" to notFoundList, and the PIAID is 0 in entries from the name
        /// path.
        /// </summary>
        public BindingList<ProductNew> GetItemsFromAPI(List<Element> securityDevices, BindingList<ProductNew> products, ref List<string> notFoundList)
        {
            var log = new List<string>();

            var securityDevicesDict = securityDevices.OfType<FamilyInstance>().GroupBy(fi => fi.Symbol.Family.Name).ToDictionary(g => g.Key, g => g.ToList());

            var newProducts = new BindingList<ProductNew>();
            int cpt1 = 0, cpt2 = 0, cpt3 = 0;

            foreach (var camera in securityDevices)
            {
                var elem = new FenbeVo(camera);
                var element = elem;

                // A PIAID of 0 means the element carries no id, so the product is looked up by
                // name instead of by id.
                if (element.PIAID == 0)
                {
                    // Families whose name contains "mullion" in any case, and the
                    // Surface_Mount_Cap family, are skipped without a log or not-found entry. A
                    // null family name does not skip, because the null-conditional chain compares
                    // unequal to true.
                    if (element?.FamilySymbol?.FamilyName?.ToLower()?.Contains("mullion") == true) continue;
                    if (string.Equals(element?.FamilySymbol?.FamilyName, "Surface_Mount_Cap", StringComparison.OrdinalIgnoreCase)) continue;

                    var product = element.GetProductByName(products);

                    if (product != null)
                    {
                        // ThisFamily is the default for a name match; the replacement and
                        // parameter checks below can overwrite it.
                        product.UpdateType = UpdateType.ThisFamily;
                        product.RevitFamilySymbolName = element.FamilySymbol.Name;
                        product.RevitFamilyName = element.FamilySymbol.FamilyName;
                        product.RevitElementId = element.FamilyInstance.Id.Value;


                        FindReplacementsAndSymbolNamesRecursively(product, element, products, ref log);

                        // Any replacement makes the product a possible replacement, which is
                        // narrowed by whether at least one replacement's family files exist. Only
                        // when there are no replacements can the AW_Update parameter raise it to
                        // ExistingSpecificInfo; otherwise the current value stays.
                        if (product.Replacement != null && product.Replacement.Count() > 0)
                        {
                            if (product.Replacement.Any(a => a.FamilyExists))
                                product.UpdateType = UpdateType.PossibleReplacement;
                            else
                                product.UpdateType = UpdateType.PossibleReplacementFamilyNotInstalled;
                        }
                        else
                        {
                            if (FoundHiddenParameter(element, product))
                                product.UpdateType = UpdateType.ExistingSpecificInfo;
                        }

                        log.Add($"[ OK ] - {element.FamilySymbol.Name}");
                        newProducts.Add(product);
                        cpt1++;
                    }
                    else
                    {
                        log.Add($"[ NOT FOUND ] - {element.FamilySymbol.Name}");
                        notFoundList.Add($"{element.FamilySymbol.FamilyName} ; {element.FamilySymbol.Name} ; N/A ; {element.PIAID}");
                        cpt2++;
                    }
                }
                else
                {
                    cpt3++;
                    // Unlike the name path, UpdateType is not reset here, so a product without
                    // replacements or the AW_Update parameter keeps whatever UpdateType it already
                    // had.
                    var product = element.GetProductByPIAID(products);

                    if (product != null)
                    {
                        product.RevitFamilySymbolName = element.FamilySymbol.Name;
                        product.RevitFamilyName = element.FamilySymbol.FamilyName;
                        product.RevitElementId = element.FamilyInstance.Id.Value;

                        log.Add($"[ OK ] - {element.FamilySymbol.Name} ({element.PIAID}");

                        FindReplacementsAndSymbolNamesRecursively(product, element, products, ref log);

                        if (product.Replacement != null && product.Replacement.Count() > 0)
                        {
                            if (product.Replacement.Any(a => a.FamilyExists))
                                product.UpdateType = UpdateType.PossibleReplacement;
                            else
                                product.UpdateType = UpdateType.PossibleReplacementFamilyNotInstalled;
                        }
                        else
                        {
                            if (FoundHiddenParameter(element, product))
                                product.UpdateType = UpdateType.ExistingSpecificInfo;
                        }

                        newProducts.Add(product);
                    }
                    else
                    {
                        log.Add($"[ NOT FOUND ] - {element.FamilySymbol.Name} ({element.PIAID}");
                        notFoundList.Add($"{element.FamilySymbol.FamilyName} ; {element.FamilySymbol.Name} ; N/A ; {element.PIAID}");
                        cpt2++;
                    }
                }
            }
            return newProducts;

            // On a cache hit, the product receives the cached list instances themselves, so
            // products sharing an Id and system share those lists. On a miss, it gathers
            // replacements, then symbol names, and stores both in the cache.
            void FindReplacementsAndSymbolNamesRecursively(ProductNew product, FenbeVo element, BindingList<ProductNew> products, ref List<string> log)
            {
                if(_cache.TryGetValue(product.Id + ":" + product.ProductSystem, out var cacheResult))
                {
                    product.Replacement = cacheResult.Replacements;
                    product.SymbolNames = cacheResult.SymbolList;
                }
                else
                {
                    ProductNew productForSuffix = products.Where(a => a.Files?.Filename == string.Format(SuffixConstants.FILENAMETEMPLATE, element.FamilyInstance.Symbol.FamilyName, string.Empty)).FirstOrDefault();
                    if (productForSuffix == null)
                    {
                        productForSuffix = products.Where(a => a.Files?.Filename == string.Format(SuffixConstants.FILENAMETEMPLATE, element.FamilyInstance.Symbol.FamilyName, element.GetSuffix())).FirstOrDefault();
                    }

                    // Looks for a global selection item named from the product family name plus
                    // the element suffix, within the same system. It falls back to the name with
                    // an empty suffix.
                    var mySelectionItem = _myGlobalSelectionItems.Where(a => a.Name == string.Format(SuffixConstants.FILENAMETEMPLATE, product.FamilyName, element.GetSuffix()) && a.System == product.ProductSystem).FirstOrDefault();
                    if (mySelectionItem == null)
                    {
                        mySelectionItem = _myGlobalSelectionItems.Where(a => a.Name == string.Format(SuffixConstants.FILENAMETEMPLATE, product.FamilyName, string.Empty) && a.System == product.ProductSystem).FirstOrDefault();
                    }

                    if (mySelectionItem == null)
                    {
                        mySelectionItem = _myGlobalSelectionItems.Where(a => product.FamilyName == string.Format("", element.GetFamilyName(), element.GetSuffix(), "")).FirstOrDefault();

                        if (mySelectionItem == null)
                        {
                            mySelectionItem = _myGlobalSelectionItems.Where(a => product.FamilyName == string.Format("", element.GetFamilyName(), element.GetSuffix(), "")).FirstOrDefault();
                        }

                        if (mySelectionItem == null)
                        {
                            mySelectionItem = _myGlobalSelectionItems.Where(a => product.FamilyName == string.Format("", element.GetFamilyName(), string.Empty, "")).FirstOrDefault();
                        }

                        if (mySelectionItem == null)
                        {
                            mySelectionItem = _myGlobalSelectionItems.Where(a => product.FamilyName == string.Format("", element.GetFamilyName(), string.Empty, "")).FirstOrDefault();
                        }
                    }
                    var relationShips = new Dictionary<string, string>();
                    List<TelnoBex.PIAAPI.Classes.DataSource.Item> allItems = null;
                    // Replacements already on the product are kept, and new ones are merged in by
                    // Id below.
                    if (product.Replacement == null)
                        product.Replacement = new List<Replacement>();
                    // Fills relationShips by reference and returns the replacement items used in
                    // the loop below.
                    allItems = PIAAPI.GetReplacedByRecursively(product.Id, ref relationShips);

                    // This is the first product in the list with the same Id and system, and it
                    // can be the same object as product. In that case the second merge below finds
                    // the entry already added and only refreshes FamilyExists.
                    ProductNew? replacementProductNew = products.Where(a => a.Id == product.Id && product.ProductSystem == a.ProductSystem).FirstOrDefault();
                    if (replacementProductNew != null)
                    {
                        if (replacementProductNew.Replacement == null)
                            replacementProductNew.Replacement = new List<Replacement>();
                    }
                    foreach (var item in allItems)
                    {
                        // Replacement items with no product record in the same system are ignored,
                        // so the replacement list only holds products the list can resolve.
                        ProductNew foundProduct = products.Where(a => a.Id == item.Id && product.ProductSystem == a.ProductSystem).FirstOrDefault();
                        if (foundProduct == null)
                            continue;
                        var newReplacement = new Replacement()
                        {
                            Id = item.Id,
                            Name = item.Name,
                            FamilyExists = ProductCatalog.ProductFilesExist(foundProduct)
                        };

                        // Merging by Id keeps each replacement once; a repeated Id only updates
                        // FamilyExists from the latest file check.
                        if (!replacementProductNew.Replacement.Any(a => a.Id == newReplacement.Id))
                        {
                            replacementProductNew.Replacement.Add(newReplacement);
                        }
                        else
                        {
                            var newRep = replacementProductNew.Replacement.Where(a => a.Id == newReplacement.Id).FirstOrDefault();
                            if (newRep != null)
                            {
                                newRep.FamilyExists = newReplacement.FamilyExists;
                            }
                        }

                        if (!product.Replacement.Any(a => a.Id == newReplacement.Id))
                        {
                            product.Replacement.Add(newReplacement);
                        }
                        else
                        {
                            var newRep = product.Replacement.Where(a => a.Id == newReplacement.Id).FirstOrDefault();
                            if (newRep != null)
                            {
                                newRep.FamilyExists = newReplacement.FamilyExists;
                            }
                        }
                    }

                    // Without an existing selection item, a new one named after the product family
                    // is built. Its symbols are read from the installed replacements when any
                    // replacements exist, otherwise from the product's own files.
                    if (mySelectionItem == null)
                    {
                        mySelectionItem = new MySelectionItem(product.FamilyName, product.ProductSystem);
                        mySelectionItem.Name = product.FamilyName;

                        if (product.Replacement.Count > 0)
                        {
                            foreach (var replacement in product.Replacement)
                            {
                                // Replacements whose family files are missing contribute no
                                // symbols. If none are installed, no file is read and the product
                                // gets the new item's symbol list as it stands.
                                if (!replacement.FamilyExists)
                                    continue;

                                product.SymbolNames = new BindingList<FamilySymbolSelection>();
                                foreach (var p in products.Where(a => a.ProductSystem == product.ProductSystem && a.Id == replacement.Id))
                                {
                                    // Resolves the file locations for this product record under
                                    // Settings.LocalFolder; the TXT path is read only if the file
                                    // exists.
                                    ProductFileInfo fileInfo = _productFileService.PreCheckAvailableFiles(p, Settings.LocalFolder, ref log, false, true);
                                    if (File.Exists(fileInfo.TXT))
                                    {
                                        var textFilePath = fileInfo.TXT;
                                        // Reads as code page 1252 unless a byte order mark says
                                        // otherwise, because the third argument turns on mark
                                        // detection.
                                        StreamReader stream = new StreamReader(textFilePath, System.Text.Encoding.GetEncoding(1252), true);
                                        // The first line of the text file defines the separator
                                        // and must hold at least one character, since only its
                                        // first character is used.
                                        string strSep = stream.ReadLine();

                                        while (!stream.EndOfStream)
                                        {
                                            // Only the first field is used as the symbol name. For
                                            // example, with a separator line "|", the line
                                            // "CAM-01|abc" yields "CAM-01". Names already present
                                            // in the item are not added twice.
                                            string[] parts = stream.ReadLine().Split(strSep.ToCharArray()[0]);
                                            var symbol = mySelectionItem.Symbols.Where(a => a.SymbolName == parts[0]).FirstOrDefault();
                                            if (symbol == null)
                                                mySelectionItem.Symbols.Add(new FamilySymbolSelection(p.Name, parts[0], fileInfo.RFA, p));
                                        }
                                        stream.Close();
                                    }
                                }
                            }
                            product.SymbolNames = mySelectionItem.Symbols;
                            // Registration checks Name only, not System, so an item is not added
                            // when another system already has an item with that name.
                            var mySelectionItem2 = _myGlobalSelectionItems.Where(a => a.Name == mySelectionItem.Name).FirstOrDefault();
                            if (mySelectionItem2 == null)
                            {
                                _myGlobalSelectionItems.Add(mySelectionItem);
                            }
                        }
                        else
                        {
                            // Reads symbols from every product record that shares the product's Id
                            // and system, each with its own RFA path.
                            product.SymbolNames = new BindingList<FamilySymbolSelection>();
                            foreach (var p in products.Where(a => a.ProductSystem == product.ProductSystem && a.Id == product.Id))
                            {
                                ProductFileInfo fileInfo = _productFileService.PreCheckAvailableFiles(p, Settings.LocalFolder, ref log, false, true);

                                if (File.Exists(fileInfo.TXT))
                                {
                                    var textFilePath = fileInfo.TXT;
                                    StreamReader stream = new StreamReader(textFilePath, System.Text.Encoding.GetEncoding(1252), true);
                                    string strSep = stream.ReadLine();

                                    while (!stream.EndOfStream)
                                    {
                                        string[] parts = stream.ReadLine().Split(strSep.ToCharArray()[0]);
                                        var symbol = mySelectionItem.Symbols.Where(a => a.SymbolName == parts[0]).FirstOrDefault();
                                        if (symbol == null)
                                            mySelectionItem.Symbols.Add(new FamilySymbolSelection(p.Name, parts[0], fileInfo.RFA, p));
                                    }
                                    stream.Close();
                                }
                            }
                            product.SymbolNames = mySelectionItem.Symbols;
                            var mySelectionItem2 = _myGlobalSelectionItems.Where(a => a.Name == mySelectionItem.Name).FirstOrDefault();
                            if (mySelectionItem2 == null)
                            {
                                _myGlobalSelectionItems.Add(mySelectionItem);
                            }
                        }


                    }
                    else
                    {
                        // An existing selection item is reused as is, so its symbols are attached
                        // without reading any files again.
                        product.SymbolNames = mySelectionItem.Symbols;
                        var mySelectionItem2 = _myGlobalSelectionItems.Where(a => a.Name == mySelectionItem.Name).FirstOrDefault();
                        if (mySelectionItem2 == null)
                        {
                            _myGlobalSelectionItems.Add(mySelectionItem);
                        }
                    }
                    
                    // Guarantees a non-null list before caching, because the BindingList
                    // constructor below rejects null.
                    if (product.SymbolNames == null)
                    {
                        product.SymbolNames = new BindingList<FamilySymbolSelection>();
                    }

                    // The replacement list is copied. BindingList wraps the list it is given
                    // rather than copying it, so the cached symbol list still reflects later
                    // changes to that underlying list.
                    var result = new ReplacementsAndSymbolNamesResult()
                    {
                        Replacements = new List<Replacement>(product.Replacement),
                        SymbolList = new BindingList<FamilySymbolSelection>(product.SymbolNames)
                    };

                    _cache[product.Id + ":" + product.ProductSystem] = result;
                }
            }
            // True whenever the instance has a parameter named AW_Update, whatever its value.
            bool FoundHiddenParameter(FenbeVo element, ProductNew product)
            {
                return (element.FamilyInstance.LookupParameter("AW_Update") is null) ? false : true;
            }
        }

        /// <summary>
        /// Returns the log lines only. Unlike GetItemsFromAPI, it does not skip mullion or
        /// Surface_Mount_Cap families and does not change any product.
        /// </summary>
        public List<string> CheckAvailabilityFromAPI(List<Element> securityDevices, BindingList<ProductNew> products)
        {
            var log = new List<string>();
            int cpt1 = 0, cpt2 = 0, cpt3 = 0;
            foreach (var camera in securityDevices)
            {
                var elem = new FenbeVo(camera);
                var element = elem;

                if (element.PIAID == 0)
                {
                    var product = element.CheckProductByName(products);

                    if (product)
                    {
                        log.Add($"[ OK ] - {element.FamilySymbol.Name}");
                        cpt1++;
                    }
                    else
                    {
                        log.Add($"[ NOT FOUND ] - {element.FamilySymbol.Name}");
                        cpt2++;
                    }
                }
                else
                {
                    cpt3++;
                    var product = element.CheckProductByPIAID(products);

                    if (product)
                    {
                        log.Add($"[ OK ] - {element.FamilySymbol.Name} ({element.PIAID}");
                        cpt1++;
                    }
                    else
                    {
                        log.Add($"[ NOT FOUND ] - {element.FamilySymbol.Name} ({element.PIAID}");
                        cpt2++;
                    }
                }
            }
            return log;
        }



        /// <summary>
        /// Returns the live list, so changes made by the caller affect later lookups in this
        /// repository.
        /// </summary>
        public List<MySelectionItem> GetSymbolList()
        {
            return _myGlobalSelectionItems;
        }
        /// <summary>
        /// Empties only the replacement and symbol cache; selection items gathered earlier stay and
        /// are still reused on the next run.
        /// </summary>
        public void ClearCache()
        {
            _cache.Clear();
        }

        /// <summary>
        /// Cached result for one product id and system, copied onto products on a cache hit.
        /// </summary>
        public class ReplacementsAndSymbolNamesResult
        {
            public List<Replacement> Replacements { get; set; }
            public BindingList<FamilySymbolSelection> SymbolList { get; set; }
        }
    }
}
