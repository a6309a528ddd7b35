/*
 * Compares the camera family instances in the Revit model with a product list and updates the
 * matching products. BuildCameraReport and UpdateCameraProducts both wrap each element in an
 * AxisCamera. They look the product up by name when its PIAID is 0 and by PIAID otherwise.
 * UpdateCameraProducts writes the Revit family, symbol and element id onto each matched product,
 * then calls LoadProductSymbols. That method fills the product's replacements and selectable
 * symbols, reusing ReplacementCache, symbolList and _Products, which are shared across calls.
 * RunAxisUpdate gathers the elements and runs the report followed by the update; the remaining
 * methods handle the form's grid and menu events.
 */
using System.Collections.Generic;
using System.Linq;
using PelteDex.Classes.RevitExtensions;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Returns one message per element, in element order, saying whether the camera matched a
        /// product. An empty element list gives an empty message list.
        /// </summary>
        System.Collections.Generic.List<string> BuildCameraReport(System.Collections.Generic.List<Autodesk.Revit.DB.Element> elements, System.ComponentModel.BindingList<TelnoBex.Classes.ProductNew> list)
        {
            System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();

            foreach (Autodesk.Revit.DB.Element element in elements)
            {
                PelteDex.PridaDor.Functions.AxisCamera camera = new PelteDex.PridaDor.Functions.AxisCamera(element);
                // A PIAID of 0 means the camera has no product id, so matching falls back to the
                // family symbol name.
                if (camera.PIAID == 0)
                {
                    bool check = camera.CheckProductByName(list);
                    if (check == true)
                    {
                        messages.Add("Camera found by the family name: " + camera.FamilySymbol.Name);
                    }
                    else
                    {
                        messages.Add("Camera not found by the family name: " + camera.FamilySymbol.Name);
                    }
                }
                else
                {
                    bool check = camera.CheckProductByPIAID(list);
                    if (check == true)
                    {
                        messages.Add(string.Format("Camera found by the family name the AXIS Product Id: {0} ({1})", camera.FamilySymbol.Name, camera.PIAID));
                    }
                    else
                    {
                        messages.Add(string.Format("Camera not found by the family name the AXIS Product Id: {0} ({1})", camera.FamilySymbol.Name, camera.PIAID));
                    }
                }
            }
            return messages;
        }
        /// <summary>
        /// Returns only the products matched to elements. Matched products are updated in place, so
        /// the caller's list sees the changes too. Each camera with no matching product adds a "NOT
        /// found" line to messages. If two elements match the same product, it is added twice and
        /// holds the Revit data of the later element.
        /// </summary>
        System.ComponentModel.BindingList<TelnoBex.Classes.ProductNew> UpdateCameraProducts(System.Collections.Generic.List<Autodesk.Revit.DB.Element> elements, System.ComponentModel.BindingList<TelnoBex.Classes.ProductNew> list, ref System.Collections.Generic.List<string> messages)
        {
            System.ComponentModel.BindingList<TelnoBex.Classes.ProductNew> ProductsFound = new System.ComponentModel.BindingList<TelnoBex.Classes.ProductNew>();
            System.Collections.Generic.List<string> symbolMessages = new System.Collections.Generic.List<string>();

            foreach (Autodesk.Revit.DB.Element element in elements)
            {
                PelteDex.PridaDor.Functions.AxisCamera camera = new PelteDex.PridaDor.Functions.AxisCamera(element);
                // Both branches do the same work; they differ in how the product is looked up and
                // in whether UpdateType is reset first.
                if (camera.PIAID == 0)
                {
                    // Families whose name contains "unknown" in any letter case are skipped
                    // without a message, so they show up neither as found nor as not found.
                    if (camera?.FamilySymbol?.FamilyName?.ToLower()?.Contains("unknown") == true)
                    {
                        continue;
                    }
                    var product = camera.GetProductByName(list);

                    if (product != null)
                    {
                        // UpdateType is reset only on this name-based path. On the PIAID path the
                        // product keeps its earlier UpdateType unless one of the checks below
                        // replaces it.
                        product.UpdateType = TelnoBex.Classes.UpdateType.none;

                        product.RevitFamilySymbolName = camera.FamilySymbol.Name;
                        product.RevitFamilyName = camera.FamilySymbol.FamilyName;
                        product.RevitElementId = camera.FamilyInstance.Id.IntegerValue;

                        // Runs before the Replacement check below, because LoadProductSymbols may
                        // fill or prune product.Replacement.
                        this.LoadProductSymbols(product, camera, ref symbolMessages);

                        // Pending replacements take priority: the missing-parameter check runs
                        // only when there are none.
                        if ((product.Replacement != null) && (product.Replacement.Count() > 0))
                        {
                            product.UpdateType = TelnoBex.Classes.UpdateType.ReplacementNotAssigned;
                        }
                        else
                        {
                            bool hasUnknownParent = this.IsParameterMissing(camera, product);
                            if (hasUnknownParent == true)
                            {
                                product.UpdateType = TelnoBex.Classes.UpdateType.HasUnkownParentFamily;
                            }
                        }

                        ProductsFound.Add(product);
                    }
                    else
                    {
                        // On this path PIAID is 0, so the message always shows 0 as the product
                        // id.
                        messages.Add(string.Format("{0}[{1}] Camera with AxisProductId:{2} NOT found", camera.FamilySymbol.FamilyName, camera.FamilySymbol.Name, camera.PIAID));
                    }
                }
                else
                {
                    var product = camera.GetProductByPIAID(list);
                    if (product != null)
                    {
                        product.RevitFamilySymbolName = camera.FamilySymbol.Name;
                        product.RevitFamilyName = camera.FamilySymbol.FamilyName;
                        product.RevitElementId = camera.FamilyInstance.Id.IntegerValue;

                        this.LoadProductSymbols(product, camera, ref symbolMessages);

                        if ((product.Replacement != null) && (product.Replacement.Count() > 0))
                        {
                            product.UpdateType = TelnoBex.Classes.UpdateType.ReplacementNotAssigned;
                        }
                        else
                        {
                            bool hasUnknownParent = this.IsParameterMissing(camera, product);
                            if (hasUnknownParent == true)
                            {
                                product.UpdateType = TelnoBex.Classes.UpdateType.HasUnkownParentFamily;
                            }
                        }

                        ProductsFound.Add(product);
                    }
                    else
                    {
                        messages.Add(string.Format("{0}[{1}] Camera with AxisProductId:{2} NOT found", camera.FamilySymbol.FamilyName, camera.FamilySymbol.Name, camera.PIAID));
                    }
                }
            }
            return ProductsFound;
        }

        /// <summary>
        /// Caches results under product.Id followed directly by ProductSystem, so a product with Id
        /// "42" and system "A" uses the key "42A". On a hit it assigns the cached lists and returns
        /// without reading symbolList, settings or files.
        /// </summary>
        private void LoadProductSymbols(TelnoBex.Classes.ProductNew product, PelteDex.PridaDor.Functions.AxisCamera camera, ref System.Collections.Generic.List<string> messages)
        {
            string cacheKey = string.Format("{0}{1}", product.Id, product.ProductSystem);
            ReplacementsAndSymbolNamesResult cached;
            if (ReplacementCache.TryGetValue(cacheKey, out cached))
            {
                product.Replacement = cached.Replacements;
                product.SymbolNames = cached.SymbolList;
                return;
            }

            // Searches symbolList in a fixed order: exact product family name, exact camera family
            // name, the same two ignoring case, then exact product name and product name ignoring
            // case. The first match wins, so an exact match always beats a case-insensitive one.
            MySelectionItem selectionItem = symbolList.Where(t => t.Name == product.FamilyName).FirstOrDefault();
            if (selectionItem == null)
            {
                selectionItem = symbolList.Where(t => t.Name == camera.FamilySymbol.FamilyName).FirstOrDefault();
            }
            if (selectionItem == null)
            {
                selectionItem = symbolList.Where(t => string.Equals(t.Name, product.FamilyName, System.StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (selectionItem == null)
                {
                    selectionItem = symbolList.Where(t => string.Equals(t.Name, camera.FamilySymbol.FamilyName, System.StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                }
                if (selectionItem == null)
                {
                    selectionItem = symbolList.Where(t => t.Name == product.Name).FirstOrDefault();
                }
                if (selectionItem == null)
                {
                    selectionItem = symbolList.Where(t => string.Equals(t.Name, product.Name, System.StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                }
            }

            // Receives entries from GetReplacedByRecursively on the non-cached path and is not
            // read again in this method.
            Dictionary<string, string> dicReplaced = new Dictionary<string, string>();

            // With the classic API enabled, this whole block is skipped and product.Replacement is
            // left as it was.
            if (PelteDex.RenraBex.Settings.UseClassicApi == false)
            {
                System.Collections.Generic.List<TelnoBex.PIAAPI.Classes.DataSource.Item> DataList = null;

                if (product.Replacement == null)
                {
                    product.Replacement = new List<TelnoBex.Classes.Replacement>();
                }

                // In this mode no API call is made. Existing replacements are only pruned of those
                // that have no entry in _Products or whose catalog blob is missing.
                if (PelteDex.RenraBex.Settings.UseRedisCache == true)
                {
                    // Loops over an array copy so that Remove on product.Replacement does not
                    // disturb the loop.
                    TelnoBex.Classes.Replacement[] replacements = product.Replacement.ToArray();

                    foreach (TelnoBex.Classes.Replacement replacement in replacements)
                    {
                        TelnoBex.Classes.ProductNew product1 = null;
                        product1 = _Products.Where(t => t.Id == replacement.Id.ToString()).FirstOrDefault();
                        if (product1 == null || !ProductCatalog.BlobExists(product1))
                        {
                            product.Replacement.Remove(replacement);
                        }
                    }
                }
                else
                {
                    // Gets the chain of products that replace this one. Each is kept only if it is
                    // in _Products and its blob exists.
                    DataList = TelnoBex.PIAAPI.PIAAPI.GetReplacedByRecursively(product.Id, ref dicReplaced);

                    // The matching entry in _Products, if there is one, gets the same
                    // replacements, so later lookups of that entry see them too.
                    var map = _Products.Where(t => t.Id == product.Id).FirstOrDefault();

                    if (map != null)
                    {

                        if (map.Replacement == null)
                        {
                            map.Replacement = new List<TelnoBex.Classes.Replacement>();
                        }
                    }

                    foreach (TelnoBex.PIAAPI.Classes.DataSource.Item replacement in DataList)
                    {
                        var productCameras = _Products.Where(t => t.Id == (replacement.Id).ToString()).FirstOrDefault();
                        if (productCameras == null || !ProductCatalog.BlobExists(productCameras))
                        {
                            continue;
                        }

                        TelnoBex.Classes.Replacement item = new TelnoBex.Classes.Replacement() { Id = replacement.Id, Name = replacement.Name };
                        // Replacements are de-duplicated by Id in both lists, so repeated runs do
                        // not add the same replacement twice.
                        if (map != null && !map.Replacement.Any(t => t.Id == replacement.Id))
                        {
                            map.Replacement.Add(item);
                        }

                        if (!product.Replacement.Any(t => t.Id == replacement.Id))
                        {
                            product.Replacement.Add(item);
                        }
                    }
                }
            }

            if (product.Replacement == null)
            {
                product.Replacement = new List<TelnoBex.Classes.Replacement>();
            }

            // When no selection item was found, a new one is built from the product's own files or
            // those of its replacements, and added to symbolList so that later products with the
            // same family name find it.
            if (selectionItem == null)
            {
                selectionItem = new MySelectionItem(product.FamilyName, product.ProductSystem);
                selectionItem.Name = product.FamilyName;

                if (product.Replacement.Count > 0)
                {
                    foreach (TelnoBex.Classes.Replacement replacement in product.Replacement)
                    {
                        // Reset on each replacement, but selectionItem.Symbols keeps collecting
                        // across all replacements, and product.SymbolNames is set to that full
                        // collection afterwards.
                        product.SymbolNames = new System.ComponentModel.BindingList<TelnoBex.Classes.FamilySymbolSelection>();
                        var replacementProducts = _Products.Where(t => t.Id == replacement.Id.ToString());
                        foreach (TelnoBex.Classes.ProductNew replacementProduct in replacementProducts)
                        {
                            ProductFileInfo fileInfo = bjj(replacementProduct, PelteDex.RenraBex.Settings.LocalFolder, ref messages, false, true);
                            // Files that don't exist are skipped without a message, so a product
                            // with no text file adds no symbols.
                            if (System.IO.File.Exists(fileInfo.TXT))
                            {
                                System.IO.StreamReader reader = new System.IO.StreamReader(fileInfo.TXT, System.Text.Encoding.GetEncoding("utf-8"), true);
                                // The first line is the header, and its first character is the
                                // field separator for every later line. With header "|x", the line
                                // "A|B" gives the symbol name "A".
                                string header = reader.ReadLine();
                                while (!reader.EndOfStream)
                                {
                                    string[] symbolNames = reader.ReadLine().Split(new char[] { header.ToCharArray()[0] });
                                    // Here a symbol is skipped only if its first field exactly
                                    // equals an existing symbol name.
                                    var existing = selectionItem.Symbols.Where(t => t.SymbolName == symbolNames[0]).FirstOrDefault();
                                    if (existing == null)
                                    {
                                        selectionItem.Symbols.Add(new TelnoBex.Classes.FamilySymbolSelection(replacementProduct.Name, symbolNames[0], fileInfo.RFA, replacementProduct));
                                    }
                                }
                                reader.Close();
                            }
                        }
                    }

                    product.SymbolNames = selectionItem.Symbols;
                    if (symbolList.Where(t => t.Name == selectionItem.Name).FirstOrDefault() == null)
                    {
                        symbolList.Add(selectionItem);
                    }
                }
                else
                {
                    product.SymbolNames = new System.ComponentModel.BindingList<TelnoBex.Classes.FamilySymbolSelection>();
                    var ownProducts = _Products.Where(t => t.Id == product.Id);
                    foreach (TelnoBex.Classes.ProductNew ownProduct in ownProducts)
                    {
                        ProductFileInfo fileInfo = bjj(ownProduct, PelteDex.RenraBex.Settings.LocalFolder, ref messages, false, true);
                        if (System.IO.File.Exists(fileInfo.TXT))
                        {
                            System.IO.StreamReader reader = new System.IO.StreamReader(fileInfo.TXT, System.Text.Encoding.GetEncoding("utf-8"), true);
                            string header = reader.ReadLine();
                            while (!reader.EndOfStream)
                            {
                                string[] symbolNames = reader.ReadLine().Split(new char[] { header.ToCharArray()[0] });
                                // Unlike the replacement branch, this skips the line if any of its
                                // fields equals an existing symbol name, not just the first field.
                                var existing = selectionItem.Symbols.Where(t => symbolNames.Contains(t.SymbolName)).FirstOrDefault();
                                if (existing == null)
                                {
                                    selectionItem.Symbols.Add(new TelnoBex.Classes.FamilySymbolSelection(ownProduct.Name, symbolNames[0], fileInfo.RFA, ownProduct));
                                }
                            }
                            reader.Close();
                        }
                    }

                    product.SymbolNames = selectionItem.Symbols;
                    if (symbolList.Where(t => t.Name == selectionItem.Name).FirstOrDefault() == null)
                    {
                        symbolList.Add(selectionItem);
                    }
                }
            }
            else
            {
                // An existing selection item is used as it is: its symbols are not reloaded from
                // files, even if replacements changed.
                product.SymbolNames = selectionItem.Symbols;
                if (symbolList.Where(t => t.Name == selectionItem.Name).FirstOrDefault() == null)
                {
                    symbolList.Add(selectionItem);
                }
            }

            // Ensures that the stored and returned SymbolNames is never null, even when the found
            // selection item had no symbols.
            if (product.SymbolNames == null)
            {
                product.SymbolNames = new System.ComponentModel.BindingList<TelnoBex.Classes.FamilySymbolSelection>();
            }

            if (ReplacementCache == null)
            {
                ReplacementCache = new Dictionary<string, ReplacementsAndSymbolNamesResult>();
            }

            // Replacements is stored as a new list, while SymbolList is a BindingList built over
            // product.SymbolNames. Later cache hits assign these stored instances to each product
            // with the same key.
            ReplacementCache[cacheKey] = new ReplacementsAndSymbolNamesResult()
            {
                Replacements = new List<TelnoBex.Classes.Replacement>(product.Replacement),
                SymbolList = new System.ComponentModel.BindingList<TelnoBex.Classes.FamilySymbolSelection>(product.SymbolNames)
            };
        }

        /// <summary>
        /// Returns true when the instance has no parameter named by Constants.AxisParameter. The
        /// product argument is not consulted.
        /// </summary>
        bool IsParameterMissing(PelteDex.PridaDor.Functions.AxisCamera camera, TelnoBex.Classes.ProductNew product)
        {
            Autodesk.Revit.DB.Parameter parameter = camera.FamilyInstance.LookupParameter(PelteDex.RenraBex.Constants.AxisParameter);
            if (parameter == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the report and then the update over every FamilyInstance in the security device and
        /// electrical equipment categories; other element types in those categories are filtered
        /// out. The updates happen inside the products in _Products, since both calls change or
        /// read that list directly.
        /// </summary>
        void RunAxisUpdate()
        {
            System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> builtInCategoryList = new System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory>();
            builtInCategoryList.Add(Autodesk.Revit.DB.BuiltInCategory.OST_SecurityDevices);
            builtInCategoryList.Add(Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalEquipment);

            System.Collections.Generic.List<Autodesk.Revit.DB.Element> elements = new System.Collections.Generic.List<Autodesk.Revit.DB.Element>();
            var oElements = RevitDocument.GetElements(builtInCategoryList, true);

            elements = oElements.Where(t => t is Autodesk.Revit.DB.FamilyInstance).ToList();
            this.BuildCameraReport(elements, _Products);

            System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
            // UpdateCameraProducts changes the shared products in place, so this call's effect on
            // _Products and the caches happens whatever is done with its return value.
            this.UpdateCameraProducts(elements, _Products, ref messages);
        }

        void OnSaveFileClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            bit.ShowDialog();
        }

        /// <summary>
        /// These two settings are static on SplashScreenManager, so turning them off affects every
        /// wait and splash form in the process, not only this refresh. It stops the parent form
        /// from being activated when such a form closes.
        /// </summary>
        void OnGridRefresh(object sender, System.EventArgs e)
        {
            DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnWaitFormClosing = false;
            DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnSplashFormClosing = false;
            ProductGridView.GridControl.Refresh();
        }

        /// <summary>
        /// Runs for every cell draw. It keeps the cell's size and style and only swaps the typeface
        /// for Tahoma, creating a new Font each time.
        /// </summary>
        void OnRowCellCustomDraw(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            e.Appearance.Font = new System.Drawing.Font("Tahoma", e.Appearance.Font.Size, e.Appearance.Font.Style);
        }
    }
}
