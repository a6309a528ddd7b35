/*
 * Sorts Revit elements that carry an "Axis Product ID" parameter into matched and unmatched
 * products, then attaches replacement and family-type data to each matched product.
 * GetListOfElements gathers the candidate elements, asks GetFamiliesToReplace for a text report
 * and GetReplacementProducts for the product objects. GetReplacementProducts calls
 * GetFamilyTypesBySku and CheckDisabled on every matched product to decide its UpdateType.
 * GetFamilyTypesBySku reads and extends the shared _Products and symbolList collections and keeps
 * its results in the clx dictionary under a key built from product id and system. The remaining
 * handlers export the grid to an .xlsx file and adjust splash-form behaviour before refreshing the
 * grid.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using DevExpress;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraDialogs;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;

using log4net;
using log4net.Core;
using log4net.Appender;
using Simplifynet;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.Threads;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.XtraSplashScreen;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        /// <summary>
        /// Builds one report line per input element, in input order, with a "+" prefix when a
        /// product was found and "-" when not; an empty input list gives an empty result.
        /// </summary>
        List<string> GetFamiliesToReplace(List<Element> InputList, BindingList<ProductNew> AllProducts)
        {
            AxisCamera mCamera;
            List<string> results = new List<string>();
            BindingList<ProductNew> replacementProducts = new BindingList<ProductNew>();
            int nameMatchesCount = 0;
            int familyMismatchCount = 0;
            int pIAIDCount = 0;

            foreach (Element element in InputList)
            {
                mCamera = new AxisCamera(element);

                // A PIAID of 0 sends the element to matching by family symbol name; any other
                // value is matched by PIAID against AllProducts.
                if (mCamera.PIAID == 0)
                {
                    if (mCamera.CheckProductByName(AllProducts))
                    {
                        results.Add("+ name match | Family name : " + mCamera.FamilySymbol.Name);
                        nameMatchesCount += 1;
                    }
                    else
                    {
                        results.Add("- Name mismatch | Family name : " + mCamera.FamilySymbol.Name);
                        familyMismatchCount += 1;
                    }
                }
                else
                {
                    pIAIDCount += 1;

                    if (mCamera.CheckProductByPIAID(AllProducts))
                    {
                        results.Add(string.Format("+ Replace candidate | Family name : {0} | PIAID {1}", mCamera.FamilySymbol.Name, mCamera.PIAID));
                        nameMatchesCount += 1;
                    }
                    else
                    {
                        results.Add(string.Format("- Replace candidate Mismatch | Family name : {0} | PIAID {1}", mCamera.FamilySymbol.Name, mCamera.PIAID));
                        familyMismatchCount += 1;
                    }
                }
            }

            return results;
        }


        /// <summary>
        /// Returns the ProductNew objects that matched an element, with their Revit names, element
        /// id, replacements, symbols and UpdateType filled in. Elements without a match append a
        /// "FamilyName - TypeName - PIAID" line to the caller's mResult, which is added to and
        /// never cleared.
        /// </summary>
        BindingList<ProductNew> GetReplacementProducts(List<Element> InputList, BindingList<ProductNew> AllProducts, ref List<string> mResult)
        {
            AxisCamera mCamera;
            ProductNew mProduct;
            List<string> results = new List<string>();
            List<string> familyTypeMessages = new List<string>();
            BindingList<ProductNew> replacementProducts = new BindingList<ProductNew>();
            int nameMatchesCount = 0;
            int familyMismatchCount = 0;
            int pIAIDCount = 0;

            var xCounts = InputList.OfType<FamilyInstance>().ToList();

            // Groups the FamilyInstance elements of the input by family name, each key mapping to
            // the instances of that family; elements that are not FamilyInstance are left out.
            var zz = xCounts.GroupBy(b => b.Symbol.FamilyName).ToDictionary(m => m.Key, n => n.ToList());
            
            foreach (Element element in InputList)
            {
                mCamera = new AxisCamera(element);
                if (mCamera.PIAID == 0)
                {
                    // In name matching, elements whose family name contains "axis" in any letter
                    // case are skipped entirely, with nothing added to results or mResult; a null
                    // symbol or family name makes the chain yield false, so such elements are not
                    // skipped.
                    if (mCamera?.FamilySymbol?.FamilyName?.ToLower()?.Contains("axis") ?? false)
                    {
                        continue;
                    }


                    mProduct = mCamera.GetProductByName(AllProducts);

                    if (mProduct != null)
                    {
                        // ToBeChecked is the starting state here and remains when there are no
                        // replacements and CheckDisabled returns false.
                        mProduct.UpdateType = UpdateType.ToBeChecked;
                        mProduct.RevitFamilySymbolName = mCamera.FamilySymbol.Name;
                        mProduct.RevitFamilyName = mCamera.FamilySymbol.FamilyName;
                        mProduct.RevitElementId = mCamera.FamilyInstance.Id.IntegerValue;

                        // Fills mProduct.Replacement and mProduct.SymbolNames, from the cache when
                        // this product's id and system were handled before.
                        GetFamilyTypesBySku(mProduct, mCamera, ref familyTypeMessages);

                        // A non-empty replacement list with at least one FamilyExists entry gives
                        // UpdatePossible, e.g. two replacements where one has FamilyExists true; a
                        // non-empty list with none gives UpdateNotPossible; an empty or null list
                        // gives CannotUpdate only when CheckDisabled is true.
                        if (mProduct.Replacement != null && mProduct.Replacement.Count() > 0)
                        {
                            if (mProduct.Replacement.Any(m => m.FamilyExists == true))
                            {
                                mProduct.UpdateType = UpdateType.UpdatePossible;
                            }
                            else
                            {
                                mProduct.UpdateType = UpdateType.UpdateNotPossible;
                            }
                        }
                        else
                        {
                            if (CheckDisabled(mCamera, mProduct))
                            {
                                mProduct.UpdateType = UpdateType.CannotUpdate;
                            }
                        }

                        results.Add("+ name match | Family name : " + mCamera.FamilySymbol.Name);
                        replacementProducts.Add(mProduct);
                        nameMatchesCount += 1;
                    }
                    else
                    {
                        results.Add("- Name mismatch | Family name : " + mCamera.FamilySymbol.Name);
                        // In this branch the PIAID written is always 0.
                        mResult.Add(String.Format("{0} - {1} - {2}", mCamera.FamilySymbol.FamilyName, mCamera.FamilySymbol.Name, mCamera.PIAID));
                        familyMismatchCount += 1;
                    }
                }
                else
                {
                    // Unlike the name branch, PIAID matches have no "axis" skip and UpdateType is
                    // not first set to ToBeChecked, so it keeps its earlier value when neither
                    // status rule applies.
                    pIAIDCount += 1;
                    mProduct = mCamera.GetProductByPIAID(AllProducts);
                    if (mProduct != null)
                    {
                        mProduct.RevitFamilySymbolName = mCamera.FamilySymbol.Name;
                        mProduct.RevitFamilyName = mCamera.FamilySymbol.FamilyName;
                        mProduct.RevitElementId = mCamera.FamilyInstance.Id.IntegerValue;

                        results.Add(string.Format("+ Replace candidate | Family name : {0} | PIAID {1}", mCamera.FamilySymbol.Name, mCamera.PIAID));

                        GetFamilyTypesBySku(mProduct, mCamera, ref familyTypeMessages);

                        if (mProduct.Replacement != null && mProduct.Replacement.Count() > 0)
                        {
                            if (mProduct.Replacement.Any(m => m.FamilyExists == true))
                            {
                                mProduct.UpdateType = UpdateType.UpdatePossible;
                            }
                            else
                            {
                                mProduct.UpdateType = UpdateType.UpdateNotPossible;
                            }
                        }
                        else
                        {
                            if (CheckDisabled(mCamera, mProduct))
                            {
                                mProduct.UpdateType = UpdateType.CannotUpdate;
                            }
                        }

                        replacementProducts.Add(mProduct);
                    }
                    else
                    {
                        results.Add(string.Format("- Replace candidate Mismatch | Family name : {0} | PIAID {1}", mCamera.FamilySymbol.Name, mCamera.PIAID));
                        mResult.Add(String.Format("{0} - {1} - {2}", mCamera.FamilySymbol.FamilyName, mCamera.FamilySymbol.Name, mCamera.PIAID));
                        familyMismatchCount += 1;
                    }
                }
            }

            return replacementProducts;
        }



        /// <summary>
        /// Fills product.Replacement and product.SymbolNames. The cache key joins id and system,
        /// e.g. Id 42 and ProductSystem P3245 give "42-P3245". On a hit the cached list objects
        /// themselves are assigned, so products sharing a key share those lists.
        /// </summary>
        private void GetFamilyTypesBySku(ProductNew product, AxisCamera camera, ref List<string> mResult)
        {
            var cacheKey = String.Format("{0}-{1}", product.Id, product.ProductSystem);

            ReplacementsAndSymbolNamesResult cachedResult;
            if (clx.TryGetValue(cacheKey, out cachedResult))
            {
                product.Replacement = cachedResult.Replacements;
                product.SymbolNames = cachedResult.SymbolList;
            }
            else
            {
                ProductNew prod;

                prod = _Products.Where(m => m.Id == product.Id && m.ProductSystem == product.ProductSystem).FirstOrDefault();

                if (prod == null)
                {
                    prod = _Products.Where(m => m.ProductSystem == product.ProductSystem).FirstOrDefault();
                }

                // The selection item search stops at the first hit, in this order: family name,
                // product id, Sku against the ManufacturerModelNo property, SapCode against the
                // PartNumber property, Sku equal to the system text, then Code equal to the system
                // text.
                MySelectionItem selectionItem = symbolList.Where(m => m.Product.FamilyName == product.FamilyName).FirstOrDefault();

                if (selectionItem == null)
                {
                    selectionItem = symbolList.Where(m => m.Product.Id == product.Id).FirstOrDefault();
                }

                if (selectionItem == null)
                {
                    selectionItem = symbolList.Where(m => m.Product.Sku == product.Properties["ManufacturerModelNo"].ToString()).FirstOrDefault();


                    if (selectionItem == null)
                    {
                        selectionItem = symbolList.Where(m => m.Product.SapCode == product.Properties["PartNumber"].ToString()).FirstOrDefault();
                        if (selectionItem == null)
                        {
                            selectionItem = symbolList.Where(m => m.Product.Sku != null && m.Product.Sku.Equals(product.ProductSystem.ToString())).FirstOrDefault();
                            if (selectionItem == null)
                            {
                                selectionItem = symbolList.Where(m => m.Product.Code.Equals(product.ProductSystem.ToString())).FirstOrDefault();
                            }
                        }
                    }
                }

                // Created fresh on each call, so the replaced-by lookup cache is never shared
                // between products.
                Dictionary<string, string> replacedByInfoCache = new Dictionary<string, string>();

                // Replacements are built only when the classic API setting is off; otherwise
                // product.Replacement keeps whatever it already held.
                if (!AxisProductBrowser.Settings.UseClassicApi)
                {
                    List<Item> replacedBy = null;

                    if (product.Replacement == null)
                    {
                        product.Replacement = new List<Replacement>();
                    }

                    replacedBy = PIAAPI.GetReplacedByRecursively(product.Id, ref replacedByInfoCache);

                    // The first _Products entry with the same ProductSystem also receives every
                    // replacement; it may be this product itself or another entry for the same
                    // system.
                    ProductNew replacementProduct = _Products.Where(m => m.ProductSystem == product.ProductSystem).FirstOrDefault();

                    if (replacementProduct != null)
                    {
                        if (replacementProduct.Replacement == null)
                        {
                            replacementProduct.Replacement = new List<Replacement>();
                        }
                    }


                    foreach (Item item in replacedBy)
                    {
                        // Replaced-by items whose Id has no entry in _Products are dropped, since
                        // FamilyExists is computed from that entry.
                        ProductNew foundProduct = _Products.Where(m => m.Id == item.Id).FirstOrDefault();
                        if (foundProduct == null)
                        {
                            continue;
                        }
                        Replacement replacement = new Replacement
                        {
                            Id = item.Id,
                            Name = item.Name, 
                            FamilyExists = NativeFamilyDirectory.GetLocalFamilyExists(foundProduct)
                        };
                        // Merge rule for both lists: a replacement whose Id is not yet present is
                        // added, otherwise only FamilyExists of the existing entry is refreshed,
                        // so repeated calls never duplicate an Id. When replacementProduct is
                        // product itself, the second check finds the Id already added and just
                        // refreshes it.
                        if (replacementProduct != null && !replacementProduct.Replacement.Any(m => m.Id == replacement.Id))
                        {
                            replacementProduct.Replacement.Add(replacement);
                        }
                        else if (replacementProduct != null)
                        {
                            var tgtRepl = replacementProduct.Replacement.Where(m => m.Id == replacement.Id).FirstOrDefault();
                            if (tgtRepl != null)
                            {
                                tgtRepl.FamilyExists = replacement.FamilyExists;
                            }
                        }

                        if (!product.Replacement.Any(m => m.Id == replacement.Id))
                        {
                            product.Replacement.Add(replacement);
                        }
                        else
                        {
                            var tgtRepl = product.Replacement.Where(m => m.Id == replacement.Id).FirstOrDefault();
                            if (tgtRepl != null)
                            {
                                tgtRepl.FamilyExists = replacement.FamilyExists;
                            }
                        }
                    }

                }

                // No selection item was found by any rule, so a new one is built from the family
                // name and system and its Symbols are filled from the products' TXT files.
                if (selectionItem == null)
                {
                    // item does not exist in list as categories and family name are missing
                    selectionItem = new MySelectionItem(product.FamilyName, product.ProductSystem);

                    selectionItem.Name = product.FamilyName;

                    // With replacements, symbols come from each replacement whose family exists
                    // locally; without them, from the _Products entries sharing this product's own
                    // Id.
                    if (product.Replacement != null && product.Replacement.Count > 0)
                    {
                        foreach (var r in product.Replacement)
                        {
                            if (!r.FamilyExists)
                            {
                                continue;
                            }
                            // This new list does not survive, because product.SymbolNames is set
                            // to selectionItem.Symbols after the loop.
                            product.SymbolNames = new BindingList<FamilySymbolSelection>();


                            var pds = _Products.Where(m => m.Id == r.Id);


                            foreach (var pd in pds)
                            {
                                var to1 = AxisProductBrowser.Settings.LocalFolder;
                                // PrepareProduct yields file paths for the product; entries whose
                                // TXT file is absent contribute no symbols.
                                ProductFileInfo result = PrepareProduct(pd, to1, ref mResult, false, true);

                                if (!File.Exists(result.TXT))
                                {
                                    continue;
                                }

                                // The TXT is read as ISO-8859-1 unless a byte order mark says
                                // otherwise; its first line holds the field separator and only
                                // that line's first character is used. For a separator line ";"
                                // and a line "Type A;x;y", the symbol becomes "Type A".
                                StreamReader sr = new StreamReader(result.TXT, Encoding.GetEncoding("iso-8859-1"), true);
                                string splitter = sr.ReadLine();

                                while (!sr.EndOfStream)
                                {
                                    string line = sr.ReadLine();
                                    string[] txtInfoArray = line.Split(splitter.ToCharArray()[0]);
                                    // Type names already present in selectionItem.Symbols are
                                    // skipped, so each name appears once even across several
                                    // files.
                                    FamilySymbolSelection exists = selectionItem.Symbols.Where(m => m.Symbol == txtInfoArray[0]).FirstOrDefault();

                                    if (exists != null)
                                    {
                                        continue;
                                    }

                                    selectionItem.Symbols.Add(new FamilySymbolSelection(pd.Name, txtInfoArray[0], result.RFA, pd));
                                }

                                sr.Close();
                            }
                        }

                        product.SymbolNames = selectionItem.Symbols;

                        // The selection item is added to symbolList only when no entry there has
                        // the same product Id.
                        MySelectionItem it = symbolList.Where(m => m.Product.Id == product.Id).FirstOrDefault();

                        if (it == null)
                        {
                            symbolList.Add(selectionItem);
                        }
                    }
                    else
                    {
                        product.SymbolNames = new BindingList<FamilySymbolSelection>();

                        var pds = _Products.Where(m => m.Id == product.Id);

                        foreach (var pd in pds)
                        {
                            var to = AxisProductBrowser.Settings.LocalFolder;
                            var result = PrepareProduct(pd, to, ref mResult, false, true);

                            if (!File.Exists(result.TXT))
                            {
                                continue;
                            }

                            // Same TXT layout as above: separator on the first line, type name in
                            // the first field of each later line.
                            StreamReader sr = new StreamReader(result.TXT, Encoding.GetEncoding("iso-8859-1"), true);
                            string splitter = sr.ReadLine();

                            while (!sr.EndOfStream)
                            {
                                string line = sr.ReadLine();
                                string[] txtInfoArray = line.Split(splitter.ToCharArray()[0]);

                                FamilySymbolSelection exists = selectionItem.Symbols.Where(m => m.Symbol == txtInfoArray[0]).FirstOrDefault();
                                if (exists != null)
                                {
                                    continue;
                                }


                                selectionItem.Symbols.Add(new FamilySymbolSelection(pd.Name, txtInfoArray[0], result.RFA, pd));
                            }

                            sr.Close();
                        }

                        product.SymbolNames = selectionItem.Symbols;

                        MySelectionItem it = symbolList.Where(m => m.Product.Id == product.Id).FirstOrDefault();

                        if (it == null)
                        {
                            symbolList.Add(selectionItem);
                        }
                    }

                }
                else
                {
                    // An existing selection item's Symbols list is shared by reference as the
                    // product's SymbolNames.
                    product.SymbolNames = selectionItem.Symbols;
                    MySelectionItem it = symbolList.Where(m => m.Product.Id == product.Id).FirstOrDefault();
                    if (it == null)
                    {
                        symbolList.Add(selectionItem);
                    }
                }

                // Guarantees a non-null SymbolNames before it is copied into the cache.
                if (product.SymbolNames == null)
                {
                    product.SymbolNames = new BindingList<FamilySymbolSelection>();
                }

                // The cache holds new list objects with the same elements, so later adds to the
                // product's lists do not change the cached lists, though the Replacement objects
                // inside are shared.
                var newCachedResult = new ReplacementsAndSymbolNamesResult()
                {
                    Replacements = product.Replacement == null ? null : new List<Replacement>(product.Replacement),
                    SymbolList = new BindingList<FamilySymbolSelection>(product.SymbolNames)
                };

                if (clx == null)
                {
                    clx = new Dictionary<string, ReplacementsAndSymbolNamesResult>();
                }

                // Indexer assignment stores or overwrites the entry for this key.
                clx[cacheKey] = newCachedResult;
            }
        }

        /// <summary>
        /// Returns true when the instance has no "Axis Disable Update" parameter; the parameter's
        /// value is never read, only its presence.
        /// </summary>
        private Boolean CheckDisabled(AxisCamera camera, ProductNew product)
        {
            Parameter param = camera.FamilyInstance.LookupParameter("Axis Disable Update");
            return (param == null);
        }


        private void GetListOfElements()
        {
            // Only security devices and electrical equipment are searched.
            List<BuiltInCategory> cats = new List<BuiltInCategory>();
            cats.Add(BuiltInCategory.OST_SecurityDevices);
            cats.Add(BuiltInCategory.OST_ElectricalEquipment);

            List<Element> elements = new List<Element>();
            List<Element> el = clu.GetElements(cats, true);

            // Keeps only elements that have an "Axis Product ID" parameter, whatever its value.
            elements = el.Where(m => m.LookupParameter("Axis Product ID") != null).ToList();

            List<string> results = GetFamiliesToReplace(elements, _Products);

            BindingList<ProductNew> AxisElements = new BindingList<ProductNew>();

            List<string> mResult = new List<string>();
            AxisElements = GetReplacementProducts(elements, _Products, ref mResult);

            List<string> messages = new List<string>();
            foreach (ProductNew productNew in AxisElements)
            {
                int intId;
                // FamilyInstanceId is converted through its text form; values that do not parse as
                // a 32-bit integer are skipped.
                bool result = Int32.TryParse(productNew.FamilyInstanceId.ToString(), out intId);
                if (result) 
                {
                    Autodesk.Revit.DB.Element element = clu.GetElement(new ElementId(intId));
                }
            }

            // The notification dialog appears only when at least one message was collected.
            if (messages.Count > 0)
            {
                InfoMessageControl info = new InfoMessageControl(messages);
                XtraDialog.Show(info, "Notificaiton",  MessageBoxButtons.OK);
            }
        }

        private void Exportbtn_Click(object sender, CancelEventArgs e)
        {
            try
            {
                XlsxExportOptionsEx options = new XlsxExportOptionsEx()
                {
                    AllowGrouping = DevExpress.Utils.DefaultBoolean.False
                };
                // An existing file at the target path is deleted before the export writes it.
                if (File.Exists(cnm.FileName))
                {
                    File.Delete(cnm.FileName);
                }
                cmi.ExportToXlsx(cnm.FileName);
            }
            catch (Exception ex)
            {
                // Failures are logged under the declaring type's logger with a method-name prefix
                // and then shown to the user.
                ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                // Log the error to our file
                log.Error("PublicMethods.Exportbtn_Click- " + ex.Message);
                // Display a popup message to the user
                XtraMessageBox.Show(ex.Message);
            }
        }

        private void GridView_CustomSummaryExit(object sender, EventArgs e)
        {
            // Turns off reactivation of the parent form when wait or splash forms close, then
            // refreshes the grid.
            SplashScreenManager.ActivateParentOnWaitFormClosing = false;
            SplashScreenManager.ActivateParentOnSplashFormClosing = false;
            cmi.GridControl.Refresh();
        }
    }
}
