/*
 * Matches Revit security-device elements against a list of products and records, on each matched
 * product, the Revit family, symbol and element id, plus the kind of update it needs.
 * GetItemsFromAPI sends each element down one of two paths, chosen by whether its PIAID is zero:
 * products are matched by name for a zero PIAID and by PIAID otherwise. Each match then goes
 * through GetReplacedByRecursively, which gathers replacement products from PIAAPI and the family
 * symbols a user can pick from. CheckForUnknownSetting is consulted only when a match has no
 * replacements. Two instance fields carry state from one call to the next: doneOnes caches
 * replacement results per product and system, and symbolList collects symbol selections.
 * CheckAvailabilityFromAPI repeats the same matching but only produces log lines.
 */
namespace PelteDex.ZalbeNo.Data.Repositories
{
    #region Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using AxisCameras.Functions;
    using DevExpress.XtraEditors;
    using Objects;
    using PluginSettings;
    using Autodesk.Revit.DB;

    using TelnoBex.Classes;
    #endregion

    /// <summary>
    /// Holds per-instance caches that outlive a single call, so reusing one repository across runs
    /// reuses earlier PIAAPI results and symbol selections.
    /// </summary>
    public class ProductRepository : RepositoryBase
    {
        #region public functions

        /// <summary>
        /// Resolves the locally cached config files of a product; their TXT path is read for symbol
        /// names and their RFA path is stored on each symbol.
        /// </summary>
        private readonly IProductFileBuilder fileBuilder;

        /// <summary>
        /// Keyed by "{Id}-{ProductSystem}". For example, product 42 in system "S" gives "42-S". A
        /// hit lets GetReplacedByRecursively skip the PIAAPI call and the file reads for that
        /// product.
        /// </summary>
        private Dictionary<string, ReplacementsAndSymbolNamesResult> doneOnes = new();
        /// <summary>
        /// Symbol selections found or built in GetReplacedByRecursively are searched here before
        /// any TXT file is read; ClearCache does not empty this list.
        /// </summary>
        private List<MySelectionItem> symbolList = new();


        public ProductRepository()
        {
            this.fileBuilder = new ProductFileBuilder();
        }

        /// <summary>
        /// Update camera entities
        /// </summary>
        public BindingList<ProductNew> GetItemsFromAPI(List<Element> securityDevices, BindingList<ProductNew> products, 
                                                       ref List<string> notFoundList)
        {
            // Collects one line per handled element and is passed by ref into
            // GetReplacedByRecursively, where the file builder may add its own lines.
            List<string> log = new();

            // Matched products are appended in element order; elements with no match go to
            // notFoundList instead.
            BindingList<ProductNew> retuList = new BindingList<ProductNew>(); 

            int camCount = 0, errors = 0, piaApiCamCount = 0;

            // create a hashmap of key - family names, value familyinstances
            var familyInstances = securityDevices.OfType<FamilyInstance>().ToList();
            // Groups the FamilyInstance elements by family name; because GroupBy yields unique
            // keys, ToDictionary cannot throw on a duplicate key.
            var familyInstanceMap = familyInstances
                                        .GroupBy(a => a.Symbol.Family.Name)
                                        .ToDictionary(g => g.Key, g => g.ToList());

            // Every element, including ones that are not FamilyInstances, is wrapped in an
            // AxisCamera before matching.
            foreach (var element in securityDevices) 
            {
                AxisCamera camera = new AxisCamera(element);

                #region Cameras not connected to PIA
                // A zero PIAID selects name-based matching; this branch always ends in continue,
                // so the PIAID path below runs only for nonzero ids.
                if (camera.PIAID == 0)
                {
                    // Families whose name contains "ieslink" in any casing are skipped without
                    // being counted as matched or as not found.
                    if (camera?.FamilySymbol?.FamilyName?.ToLower()?.Contains("ieslink") == true)
                        continue;

                    if (string.Equals(camera?.FamilySymbol?.FamilyName, "ieslink_fs", StringComparison.OrdinalIgnoreCase))
                        continue;

                    ProductNew? item = camera.GetProductByName(products);

                    if (item != null)
                    {
                        // Starts at NoNeed and changes only if replacements exist or the cabinet
                        // parameter is missing.
                        item.UpdateType = UpdateType.NoNeed;
                        item.RevitFamilySymbolName = camera.FamilySymbol.Name;

                        item.RevitFamilyName = camera.FamilySymbol.FamilyName;

                        item.RevitElementId = camera.FamilyInstance.Id.IntegerValue;

                        // Fills item.Replacement and item.SymbolNames, either from the doneOnes
                        // cache or from PIAAPI plus the product TXT files.
                        GetReplacedByRecursively(item, camera, products, ref log);

                        // One replacement with an existing family is enough for ReplacementOrder.
                        // For example, [A: false, B: true] gives ReplacementOrder, while [A:
                        // false, B: false] gives ReplacementOrderNewCircuit.
                        if (item.Replacement != null && item.Replacement.Count() > 0)
                        {
                            bool exists = item.Replacement.Any(a => a.FamilyExists);

                            if (exists)
                            {
                                item.UpdateType = UpdateType.ReplacementOrder;
                            }
                            else
                            {
                                item.UpdateType = UpdateType.ReplacementOrderNewCircuit;
                            }
                        }
                        else
                        {
                            // CustomSetting is set when the element lacks the cabinet parameter;
                            // otherwise NoNeed from above stays.
                            bool unknownSetting = CheckForUnknownSetting(camera, item);
                            if (unknownSetting) item.UpdateType = UpdateType.CustomSetting;
                        }

                        log.Add(LogConstants.LogLineMatched + camera.FamilySymbol.Name);

                        retuList.Add(item);
                        camCount++;
                    }
                    else
                    {
                        log.Add(LogConstants.LogLineNoMatch + camera.FamilySymbol.Name);
                        // The not-found entry carries family name, symbol name and PIAID, which is
                        // always 0 on this path.
                        notFoundList.Add(string.Format(LogConstants.LogFileLineNoMatch,
                            camera.FamilySymbol.FamilyName, camera.FamilySymbol.Name, camera.PIAID));

                        errors++;
                    }

                    continue;
                }
                #endregion
                #region Cameras connected to PIA
                // PIAID path. UpdateType is not reset here, so with no replacements and the
                // parameter present, the product keeps whatever value it already had.
                piaApiCamCount++;

                ProductNew? piaApiItem = camera.GetProductByPIAID(products);

                if (piaApiItem != null)
                {
                    piaApiItem.RevitFamilySymbolName = camera.FamilySymbol.Name;
                    piaApiItem.RevitFamilyName = camera.FamilySymbol.FamilyName;
                    piaApiItem.RevitElementId = camera.FamilyInstance.Id.IntegerValue;

                    // Argument {0} is the symbol name and {1} is the PIAID appended after the
                    // constant text.
                    log.Add(string.Format(LogConstants.LogLineMatched + "with PIAID {1}",
                        camera.FamilySymbol.Name, camera.PIAID));

                    GetReplacedByRecursively(piaApiItem, camera, products, ref log);

                    if (piaApiItem.Replacement != null && piaApiItem.Replacement.Count() > 0)
                    {
                        bool exist = piaApiItem.Replacement.Any(a => a.FamilyExists);

                        if (exist)
                        {
                            piaApiItem.UpdateType = UpdateType.ReplacementOrder;
                        }
                        else
                        {
                            piaApiItem.UpdateType = UpdateType.ReplacementOrderNewCircuit;
                        }
                    }
                    else
                    {
                        bool unknownSetting = CheckForUnknownSetting(camera, piaApiItem);
                        if (unknownSetting) piaApiItem.UpdateType = UpdateType.CustomSetting;
                    }

                    retuList.Add(piaApiItem);
                }
                else
                {
                    log.Add(string.Format(LogConstants.LogLineNoMatch + "with PIAID {1}",
                        camera.FamilySymbol.Name, camera.PIAID));
                    // Uses the same not-found format as the name path, here with the element's
                    // nonzero PIAID.
                    notFoundList.Add(string.Format(LogConstants.LogFileLineNoMatch,
                        camera.FamilySymbol.FamilyName, camera.FamilySymbol.Name, camera.PIAID));
                    errors++;
                }
                #endregion
            }

            return retuList;
        }

        /// <summary>
        /// Either copies the cached result, or builds replacements and symbol names, merges them
        /// onto item and onto the matching entry in AllProducts, then caches a copy under the same
        /// key used at lookup.
        /// </summary>
        private void GetReplacedByRecursively(ProductNew item, AxisCamera camera, BindingList<ProductNew> AllProducts, ref List<string> log)
        {
            List<TelnoBex.PIAAPI.Classes.DataSource.Item> list = new List<TelnoBex.PIAAPI.Classes.DataSource.Item>();
            ProductNew? orgItem = null;
            MySelectionItem? selection = null;

            // Cached lists are assigned by reference, so every product that hits the same key
            // shares the same Replacement and SymbolNames instances.
            bool result = doneOnes.TryGetValue($"{item.Id}-{item.ProductSystem}", out var cachedData);
            // check cach
            if (result)
            {
                item.Replacement = cachedData.Replacements;
                item.SymbolNames = cachedData.SymbolList;
            }
            else
            {

                // check
                var temp = AllProducts.Where(a => a.Files?.Filename == $"Family_{camera.FamilyInstance.Symbol.FamilyName}.rfa").FirstOrDefault();
                // If no product has the plain family file name, the name with the camera suffix is
                // tried next, e.g. "Family_X.rfa" and then "Family_X{suffix}.rfa".
                if (temp == null)
                {
                    temp = AllProducts.Where(a => a.Files?.Filename == $"Family_{camera.FamilyInstance.Symbol.FamilyName}{camera.GetSuffix()}.rfa").FirstOrDefault();
                }

                // selection item has right family names and symbols but can have different instances inside --> 
                selection = symbolList.Where(selectionItem => selectionItem.Name == $"Family_{item.FamilyName}{camera.GetSuffix()}.rfa" && selectionItem.System == item.ProductSystem).FirstOrDefault();
                // The first hit wins across six tries. The first two use the item's family name,
                // with and then without the suffix, and must also match the product system. The
                // remaining four use the camera's family name with suffix+TemplateFilesExtension,
                // suffix+"T0", "T0" and TemplateFilesExtension, and ignore the system.
                if (selection is null)
                {
                    selection = symbolList.Where(selectionItem => selectionItem.Name == $"Family_{item.FamilyName}.rfa" && selectionItem.System == item.ProductSystem).FirstOrDefault();
                }
                if (selection is null)
                {
                    selection = symbolList.Where(selectionItem => selectionItem.Name == $"Family_{camera.GetFamilyName()}{camera.GetSuffix()}{PelteDex.Objects.Constants.TemplateFilesExtension}").FirstOrDefault();
                }
                if (selection is null)
                {
                    selection = symbolList.Where(selectionItem => selectionItem.Name == $"Family_{camera.GetFamilyName()}{camera.GetSuffix()}T0").FirstOrDefault();
                }
                if (selection is null)
                {
                    selection = symbolList.Where(selectionItem => selectionItem.Name == $"Family_{camera.GetFamilyName()}T0").FirstOrDefault();
                }
                if (selection is null)
                {
                    selection = symbolList.Where(selectionItem => selectionItem.Name == $"Family_{camera.GetFamilyName()}{PelteDex.Objects.Constants.TemplateFilesExtension}").FirstOrDefault();
                }

                // Passed by ref into the PIAAPI call.
                Dictionary<string, string> replacedIds = new Dictionary<string, string>();

                // Ensures a list exists so the Any and Add calls in the merge loop work.
                if (item.Replacement is null)
                {
                    item.Replacement = new List<TelnoBex.Classes.Replacement>();
                }

                // Returns the replacement items PIAAPI reports for this product id.
                list = TelnoBex.PIAAPI.PIAAPI.GetReplacedByRecursively(item.Id, ref replacedIds);

                // find obj for edit
                orgItem = AllProducts.Where(b => b.Id == item.Id && b.ProductSystem == item.ProductSystem).FirstOrDefault();
                // Picks the first product with the same Id and system, which can be item itself;
                // its list is created here so the merge below can add to it.
                if (orgItem is object)
                {
                    if (orgItem.Replacement is null)
                    {
                        orgItem.Replacement = new List<TelnoBex.Classes.Replacement>();
                    }

                }


                // Entries whose Id has no product in the item's system are dropped; for the rest,
                // FamilyExists is taken from that product.
                foreach (var entry in list)
                {
                    var newItem = AllProducts.Where(a => a.Id == entry.Id && a.ProductSystem == item.ProductSystem).FirstOrDefault();
                    if (newItem == null)
                    {
                        continue;
                    }
                    else
                    {
                        // The same Replacement object is added to orgItem and to item. When
                        // orgItem is item, the second check finds it already present and only
                        // rewrites FamilyExists.
                        var replacement = new TelnoBex.Classes.Replacement() { Id = entry.Id, Name = entry.Name, FamilyExists = newItem.FamilyExists() };

                        // product don't have this insrtance we need to add it
                        if (!orgItem.Replacement.Any(a => a.Id == replacement.Id))
                        {

                            orgItem.Replacement.Add(replacement);
                        }
                        else
                        {
                            // An existing entry with this Id only has its FamilyExists refreshed;
                            // its Name is left as it was.
                            var replacementOfReplacement = orgItem.Replacement.Where(x => x.Id == replacement.Id).FirstOrDefault();
                            if (replacementOfReplacement is object)
                            {
                                replacementOfReplacement.FamilyExists = replacement.FamilyExists;
                            }
                        }

                        // we don't have this product
                        if (!item.Replacement.Any(a => a.Id == replacement.Id))
                        {
                            item.Replacement.Add(replacement);
                        }
                        else
                        {
                            var replacementOfReplacement = item.Replacement.Where(x => x.Id == replacement.Id).FirstOrDefault();
                            if (replacementOfReplacement is object)
                            {
                                replacementOfReplacement.FamilyExists = replacement.FamilyExists;
                            }
                        }
                    }
                }


                // we didn't find any symbol from assembly family
                if (selection == null)
                {
                    // No stored selection matched, so a new one is built, and its symbols are read
                    // from product TXT files.
                    selection = new MySelectionItem(item.FamilyName, item.ProductSystem);
                    selection.Name = item.FamilyName;

                    // create new replacement and set selections symbols
                    if (item.Replacement.Count > 0)
                    {
                        // With replacements, symbols come from the products of replacements whose
                        // family exists; replacements without a family add nothing.
                        foreach (var entry in item.Replacement)
                        {
                            if (!entry.FamilyExists)
                                continue;

                            item.SymbolNames = new BindingList<FamilySymbolSelection>();

                            // select all items with same ID and prodcut system
                            foreach (var product in AllProducts.Where(a => a.Id == entry.Id && a.ProductSystem == item.ProductSystem))
                            {
                                ProductFileInfo t3dFiles = fileBuilder.GetCachedProductConfigFiles(product, Settings.LocalFolder, ref log, false, true);
              
                                // Products whose TXT file is missing add no symbols.
                                if (File.Exists(t3dFiles.TXT))
                                {

                                    // The file is read as Windows-1252, but the true flag lets a
                                    // byte-order mark override that encoding.
                                    StreamReader tStream = new StreamReader(t3dFiles.TXT, Encoding.GetEncoding("Windows-1252"), true);

                                    // The first line gives the delimiter, and only its first
                                    // character is used. For example, a first line ";" turns
                                    // "SymA;x;y" into the symbol "SymA". The first line must be
                                    // non-empty for the [0] index to succeed.
                                    string delimiter = tStream.ReadLine();

                                    while (!tStream.EndOfStream)
                                    {
                                        string[] vals = tStream.ReadLine().Split(delimiter.ToCharArray()[0]);

                                        // family name is already added
                                        var exist = selection.Symbols.Where(a => a.SymbolName == vals[0]).FirstOrDefault();
                                        // Symbols are de-duplicated by name across all products in
                                        // this selection, so the first product to list a name
                                        // keeps it.
                                        if (exist != null)
                                            continue;

                                        // Each symbol records the product name, the symbol name,
                                        // the product's RFA path and the product itself.
                                        selection.Symbols.Add(new FamilySymbolSelection(product.Name, vals[0], t3dFiles.RFA, product));
                                    }

                                    tStream.Close();
                                }
                            }
                        }

                        // item now shares the selection's Symbols list, and the selection is
                        // stored only if no entry with the same name exists.
                        item.SymbolNames = selection.Symbols;
                        var existing = symbolList.Where(a => a.Name == selection.Name).FirstOrDefault();

                        if (existing == null)
                        {
                            this.symbolList.Add(selection);
                        }
                    }
                    else
                    {
                        // Without replacements, symbols come from the products that match the
                        // item's own Id and system.
                        item.SymbolNames = new BindingList<FamilySymbolSelection>();

                        foreach (var product in AllProducts.Where(a => a.Id == item.Id && a.ProductSystem == item.ProductSystem))
                        {
                            ProductFileInfo t3dFiles = fileBuilder.GetCachedProductConfigFiles(product, Settings.LocalFolder, ref log, false, true);

                            if (File.Exists(t3dFiles.TXT))
                            {

                                StreamReader tStream = new StreamReader(t3dFiles.TXT, Encoding.GetEncoding("Windows-1252"), true);

                                string delimiter = tStream.ReadLine();

                                while (!tStream.EndOfStream)
                                {
                                    string[] vals = tStream.ReadLine().Split(delimiter.ToCharArray()[0]);

                                    // family name is already added
                                    var exist = selection.Symbols.Where(a => a.SymbolName == vals[0]).FirstOrDefault();
                                    if (exist != null)
                                        continue;

                                    selection.Symbols.Add(new FamilySymbolSelection(product.Name, vals[0], t3dFiles.RFA, product));

                                }

                                tStream.Close();
                            }
                        }

                        item.SymbolNames = selection.Symbols;

                        var existing = symbolList.Where(a => a.Name == selection.Name).FirstOrDefault();

                        if (existing == null)
                            symbolList.Add(selection);
                    }
                }
                else
                {
                    // A found selection is reused, and its Symbols list is shared by reference
                    // with item.
                    item.SymbolNames = selection.Symbols;

                    var existing = symbolList.Where(a => a.Name == selection.Name).FirstOrDefault();

                    if (existing == null)
                        symbolList.Add(selection);

                }

                // Guarantees a non-null list for the cache copy below.
                if (item.SymbolNames == null)
                {
                    item.SymbolNames = new BindingList<FamilySymbolSelection>();
                }

                // Replacements becomes a new list holding the same Replacement objects.
                // BindingList's list constructor wraps item.SymbolNames rather than copying it, so
                // later symbol changes show through the cache.
                var resultObj = new ReplacementsAndSymbolNamesResult()
                {
                    Replacements = new List<Replacement>(item.Replacement),
                    SymbolList = new BindingList<FamilySymbolSelection>(item.SymbolNames),
                };

                // The indexer adds the key or overwrites an existing one, so repeated keys never
                // throw.
                doneOnes[$"{item.Id}-{item.ProductSystem}"] = resultObj;
            }
        }

        /// <summary>
        /// Pairs the replacement list with the symbol list for one "{Id}-{ProductSystem}" cache
        /// entry.
        /// </summary>
        public class ReplacementsAndSymbolNamesResult
        {
            public List<Replacement> Replacements { get; set; }
            public BindingList<FamilySymbolSelection> SymbolList { get; set; }
        }

        /// <summary>
        /// Check for unknown setting
        /// </summary>
        private bool CheckForUnknownSetting(AxisCamera camera, ProductNew product)
        {
            // Only the parameter's presence is tested, and its value is never read; the product
            // argument plays no part in the result.
            Parameter testParameter = camera.FamilyInstance.LookupParameter("SiteworxCabinetIndex");

            if (testParameter == null)
                return true;

            return false;
        }

        #endregion

        #region API functions for "checker"

        /// <summary>
        /// Runs the same name/PIAID split as GetItemsFromAPI but changes no product and returns
        /// only the log lines.
        /// </summary>
        public List<string> CheckAvailabilityFromAPI(List<Element> securityDevices, BindingList<ProductNew> products)
        {
            var log = new List<string>();

            int goodOnes = 0;
            int missingOnes = 0;
            int piaApiCamCount = 0;

            foreach (var element in securityDevices)
            {
                AxisCamera camera = new AxisCamera(element);

                // LEGACY
                // Check if camera is connceted to PIA
                if (camera.PIAID == 0)
                {
                    #region without PIAID
                    // Unlike GetItemsFromAPI, "ieslink" families are not skipped here, so they are
                    // matched or reported like any other element.
                    if (camera.CheckProductByName(products))
                    {
                        log.Add(LogConstants.LogLineMatched + camera.FamilySymbol.Name);
                        goodOnes++;
                    }
                    else
                    {
                        log.Add(LogConstants.LogLineNoMatch + camera.FamilySymbol.Name);
                        missingOnes++;
                    }
                    #endregion
                }
                else
                {
                    #region PIAID for checker
                    piaApiCamCount++;

                    if (camera.CheckProductByPIAID(products))
                    {
                        log.Add(string.Format(LogConstants.LogLineMatched + " with PIAID {1}",
                            camera.FamilySymbol.Name, camera.PIAID));

                        goodOnes++;
                    }
                    else
                    {
                        log.Add(string.Format(LogConstants.LogLineNoMatch + " with PIAID {1}",
                            camera.FamilySymbol.Name, camera.PIAID));

                        missingOnes++;
                    }
                    #endregion
                }
            }

            return log;
        }

        #endregion
        /// <summary>
        /// Returns the live list rather than a copy, so changes made by a caller affect later
        /// selection lookups.
        /// </summary>
        public List<MySelectionItem> GetSymbolList()
        {
            return this.symbolList;
        }

        public void ClearCache()
        {
            // Only the replacement cache is emptied, so the next run calls PIAAPI again but still
            // reuses symbol selections gathered earlier.
            doneOnes.Clear();
        }
    }
}
