/*
 * These nested helper classes support the site designer settings form with small predicates,
 * selectors and state holders, each built around one or two fields the caller sets first.
 * DelegateCache supplies one-line methods that are wrapped into cached delegates for LINQ filters,
 * projections and keys. The context classes each hold a target value, such as an element id,
 * settings item or product name, and expose a match method for Where or First style searches.
 * WaitFormController runs a long settings operation behind a splash wait form, minimizing the
 * owner form first and queueing its restore afterwards. LinkLookupContext collects security and
 * electrical equipment elements, reads camera info for them inside a rolled-back transaction, and
 * indexes the results by id and link id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Logic;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Commands.Utils;
using PelteDex.PluginSettings;
using PelteDex.Resources.Texts;
using PelteDex.Resources.UI;
using PelteDex.Resources.UI.Dialogs;
using PelteDex.Resources.UI.FormComponents;
using PelteDex.Resources.UI.Ribbon;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Customization;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraSplashScreen;
using CameraPlaceType = TelnoBex.Classes.CameraPlaceType;
using Rectangle=System.Drawing.Rectangle;
using Image=System.Drawing.Image;
using View=Autodesk.Revit.DB.View;
using AppsCamera = PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo.CameraItemInfo;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

// ReSharper disable once InconsistentNaming
public partial class SiteDesignerSettingsForm : RibbonForm
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Identity projection: returns the same reference, so a Select over strings through this
        /// method yields the original values unchanged.
        /// </summary>
        internal string CopyString(string value)
        {
            return value;
        }

        internal ElementId GetElementId(Element element)
        {
            return element.Id;
        }

        /// <summary>
        /// Used as the ElementIsPlaceable filter in IndexElements, so only elements with a non-null
        /// UniqueId get a key in ElementsByLinkedId.
        /// </summary>
        internal bool HasUniqueId(Element element)
        {
            return element.UniqueId != null;
        }

        /// <summary>
        /// Builds the ElementsByLinkedId key by prefixing the element's UniqueId with a fixed
        /// lookup string; two elements with the same UniqueId give the same key.
        /// </summary>
        internal string BuildUniqueKey(Element element)
        {
            return StringLookup.cob(996073559) + element.UniqueId;
        }

        internal ProductNew GetProductNew(SiteDesignerSettingsItem item)
        {
            return item.ProductNew;
        }

        internal bool HasProduct(ProductNew product)
        {
            return product is not null;
        }

        internal string GetImage(ProductNew product)
        {
            return product.Image;
        }

        /// <summary>
        /// A group produced by GroupBy always holds at least one product, so First cannot throw
        /// here; the first product stands in for its whole name group.
        /// </summary>
        internal ProductNew FirstProductOfNameGroup(IGrouping<string, ProductNew> group)
        {
            return group.First();
        }

        internal void LoadSettings()
        {
            PelteDex.PluginSettings.Settings.Load();
        }

        /// <summary>
        /// Template floor plans pass here; IsFloorPlanNonTemplate below keeps the opposite set of
        /// floor plans, and IsNotTemplate accepts any view type.
        /// </summary>
        internal bool IsFloorPlanTemplate(View view)
        {
            return view.IsTemplate && view.ViewType == ViewType.FloorPlan;
        }

        internal string GetViewName(View view)
        {
            return view.Name;
        }

        /// <summary>
        /// Builds a one-line description from the product's Id, ProductSystem and Name, separated
        /// by fixed lookup strings, for use in text output.
        /// </summary>
        internal string DescribeProduct(ProductNew product)
        {
            return StringLookup.cob(996079980) + product.Id
                + StringLookup.cob(996079990) + product.ProductSystem
                + StringLookup.cob(996079878) + product.Name;
        }

        /// <summary>
        /// The key and first product of an id group let duplicate products sharing one Id collapse
        /// to a single entry.
        /// </summary>
        internal long GetGroupKey(IGrouping<long, ProductNew> group)
        {
            return group.Key;
        }

        internal ProductNew FirstProductOfIdGroup(IGrouping<long, ProductNew> group)
        {
            return group.First();
        }

        /// <summary>
        /// The three log predicates split import/export log items by itemType so errors, warnings
        /// and info can be counted or listed separately.
        /// </summary>
        internal bool IsErrorItem(SDImportExportLogItem item)
        {
            return item.itemType == SDImportExportLogItemType.Error;
        }

        internal bool IsWarningItem(SDImportExportLogItem item)
        {
            return item.itemType == SDImportExportLogItemType.Warning;
        }

        internal void CloseSplash()
        {
            SplashScreenManager.CloseForm(false);
        }

        internal bool IsInfoItem(SDImportExportLogItem item)
        {
            return item.itemType == SDImportExportLogItemType.Info;
        }

        internal bool IsFloorPlanNonTemplate(View view)
        {
            return view.ViewType == ViewType.FloorPlan && !view.IsTemplate;
        }

        internal bool IsNotTemplate(View view)
        {
            return !view.IsTemplate;
        }
    }

    /// <summary>
    /// Holds the element id to search for; MatchesTargetElement compares it with each item's
    /// SettingsItem.ElementId as plain long values.
    /// </summary>
    private sealed class SettingsFilterContext
    {
        public long TargetElementId;

        internal bool MatchesTargetElement(SiteDesignerSettingsItem item)
        {
            return item.SettingsItem.ElementId == TargetElementId;
        }
    }

    /// <summary>
    /// ExcludedIds and Context must both be set before IsAllowedLens is used as a filter.
    /// </summary>
    private sealed class ItemState
    {
        public HashSet<long> ExcludedIds;
        public ItemContext Context;

        /// <summary>
        /// A lens passes only when its piaId is not in ExcludedIds; piaId must have a value, since
        /// .Value is read directly. Each decision is written to the debug log with the item name,
        /// lens id and name.
        /// </summary>
        internal bool IsAllowedLens(Lens lens)
        {
            long? piaId = lens.piaId;
            bool isAllowed = !ExcludedIds.Contains(piaId.Value);
            var logger = Context.Owner.OwnerForm.logger;
            logger.Debug(StringLookup.cob(996078407) + Context.Item.Name
                + StringLookup.cob(996078424) + lens.piaId.Value
                + StringLookup.cob(996081511) + lens.name
                + StringLookup.cob(996078476)
                + (isAllowed ? StringLookup.cob(996078452) : StringLookup.cob(996078493)));
            return isAllowed;
        }
    }

    private sealed class ElementLookupContext
    {
        public ElementId TargetId;

        internal bool MatchesTargetElement(Element element)
        {
            return element.Id == TargetId;
        }

        /// <summary>
        /// TargetId is turned into a long through GetValue so it can be compared with the long
        /// ElementId stored on a SiteDesignerElement.
        /// </summary>
        internal bool MatchesTargetSiteElement(SiteDesignerElement element)
        {
            long value = ElementIdExtension.GetValue(TargetId);
            return element.ElementId == value;
        }
    }

    /// <summary>
    /// Fields are shared between the steps: MinimizeForm sets WasMinimized, RunOperation fills
    /// ProgressInfo and Cancelled, and QueueRestore caches its delegate in PendingRestore.
    /// </summary>
    private sealed class WaitFormController
    {
        public SiteDesignerSettingsForm Form;
        public FormWindowState PreviousWindowState;
        public bool WasMinimized;
        public ImportExportLog ProgressInfo;
        public bool Cancelled;
        public Action PendingRestore;

        internal void ShowWaitForm()
        {
            // Opens the wait form owned by the settings form, then sends it an initial progress
            // text; the null-conditional skips the command if no default splash manager exists.
            SplashScreenManager.ShowForm(Form, typeof(SiteDesignerWaitForm), true, true, false);
            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, StringLookup.cob(996081345));
        }

        /// <summary>
        /// PreviousWindowState is copied into the form's own field before minimizing, because
        /// RestoreWindowState reads it back from the form. An already minimized form is left alone
        /// and WasMinimized stays false.
        /// </summary>
        internal void MinimizeForm()
        {
            if (Form.WindowState != FormWindowState.Minimized)
            {
                Form.previousWindowState = PreviousWindowState;
                Form.WindowState = FormWindowState.Minimized;
                WasMinimized = true;
            }
        }

        /// <summary>
        /// Both the Revit and the .NET cancellation exceptions set Cancelled and log an info
        /// message. Any other exception leaves this method before the closing debug line.
        /// </summary>
        internal void RunOperation()
        {
            Form.logger.Debug(StringLookup.cob(996081382));
            try
            {
                UIDocument uiDocument = Form.uiDocument;
                SiteDesignerSettings settings = Form.settings;
                SettingsItem settingsItem = Form.selectedSetting.SettingsItem;
                SDProgressReporter progressReporter = null;
                // ProgressInfo is passed by ref, so after the call the field holds whatever log
                // object the loader left there. The operation runs in interactive mode with no
                // progress reporter.
                SettingsLoader.biq(uiDocument, settings, settingsItem, ref ProgressInfo, progressReporter, OperationMode.Interactive);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                Cancelled = true;
                Form.logger.Info(StringLookup.cob(996081327));
            }
            catch (System.OperationCanceledException)
            {
                Cancelled = true;
                Form.logger.Info(StringLookup.cob(996081327));
            }

            Form.logger.Debug(StringLookup.cob(996081251));
        }

        internal void RefreshForm()
        {
            Form.RefreshSelectedRow();
        }

        /// <summary>
        /// BeginInvoke posts the restore to the form's message loop instead of running it now. The
        /// delegate is created once and reused through PendingRestore.
        /// </summary>
        internal void QueueRestore()
        {
            Form.BeginInvoke(PendingRestore ??= new Action(RestoreWindowState));
        }

        /// <summary>
        /// Restores the saved window state; if an import log is waiting in stateHelper, it is shown
        /// once and then cleared so a later restore does not show it again.
        /// </summary>
        internal void RestoreWindowState()
        {
            Form.WindowState = Form.previousWindowState;
            bool hasImportLog = Form.stateHelper != null;
            if (!hasImportLog)
            {
                return;
            }

            Form.ShowImportLog(Form.stateHelper);
            Form.stateHelper = null;
        }
    }

    private sealed class ItemDeleteContext
    {
        public ElementId ExpectedId;
        public SiteDesignerSettingsItem ExpectedItem;

        internal bool MatchesExpectedId(Element element)
        {
            return element.Id == ExpectedId;
        }

        /// <summary>
        /// Matches on the long ElementId of ExpectedItem, so ExpectedItem must be set before this
        /// predicate runs.
        /// </summary>
        internal bool MatchesExpectedItemId(SiteDesignerElement element)
        {
            return element.ElementId == ExpectedItem.ElementId;
        }
    }

    private sealed class DesignStandardUpdateContext
    {
        public SiteDesignerSettingsForm Owner;
        public string Caption;

        /// <summary>
        /// Writes Caption into the form's status bar item; it is held in this object so it can run
        /// later as a parameterless callback.
        /// </summary>
        internal void ApplyCaption()
        {
            BarStaticItem barStaticItem = Owner.staticStatusItem;
            barStaticItem.Caption = Caption;
        }
    }

    private sealed class SettingsItemComparer
    {
        public SettingsItem ExpectedSettingsItem;

        internal bool MatchesSettingsItem(SiteDesignerSettingsItem item)
        {
            // Uses reference equality, so only the exact SettingsItem instance matches, never an
            // equal copy.
            return ReferenceEquals(item.SettingsItem, ExpectedSettingsItem);
        }
    }

    /// <summary>
    /// Compares ids, not references, so a different Element object for the same model element still
    /// matches.
    /// </summary>
    private sealed class ElementIdMatcher
    {
        public Element ExpectedElement;

        internal bool MatchesExpectedElement(Element element)
        {
            return element.Id == ExpectedElement.Id;
        }
    }

    /// <summary>
    /// ProductName is the image key to look for; MatchCount counts how many items matched during a
    /// MatchesProductName scan.
    /// </summary>
    private sealed class ProductLoadContext
    {
        public string ProductName;
        public int MatchCount;
        public SiteDesignerSettingsForm Owner;
        public Image FallbackImage;
        public string SourceLabel;

        /// <summary>
        /// The key is the product's Image when set; otherwise it is the Id with a fixed suffix when
        /// Id is positive, else null. For example, an empty Image with Id 42 gives "42" plus the
        /// suffix. Comparison ignores case, and a null ProductName matches products whose key is
        /// null.
        /// </summary>
        internal bool MatchesProductName(SiteDesignerSettingsItem item)
        {
            ProductNew productNew = item.ProductNew;
            if (productNew is null)
            {
                return false;
            }

            string text;
            if (string.IsNullOrEmpty(productNew.Image))
            {
                text = productNew.Id <= 0 ? null : productNew.Id + StringLookup.cob(996077692);
            }
            else
            {
                text = productNew.Image;
            }

            bool matches = string.Equals(text, ProductName, StringComparison.OrdinalIgnoreCase);
            if (matches)
            {
                MatchCount++;
            }

            return matches;
        }

        /// <summary>
        /// Uses the same key rule as MatchesProductName. Each matching product gets FallbackImage,
        /// and its tile row is redrawn.
        /// </summary>
        internal void RefreshProductImages()
        {
            // Stops at once if the grid has been disposed, so no image is replaced and nothing is
            // logged.
            if (Owner.gridControl.IsDisposed)
            {
                return;
            }

            int refreshedCount = 0;
            for (int index = 0; index < Owner.settingsItems.Count; index++)
            {
                ProductNew productNew = Owner.settingsItems[index].ProductNew;
                if (productNew is null)
                {
                    continue;
                }

                string text;
                if (string.IsNullOrEmpty(productNew.Image))
                {
                    text = productNew.Id <= 0 ? null : productNew.Id + StringLookup.cob(996077692);
                }
                else
                {
                    text = productNew.Image;
                }

                if (!string.Equals(text, ProductName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                _ = productNew.ImageInternal;
                productNew.ImageInternal = FallbackImage;
                // The list index is mapped to a view row handle; a negative handle means the item
                // has no visible row, so its image is replaced but no row is redrawn or counted.
                int rowHandle = Owner.tileView.GetRowHandle(index);
                if (rowHandle >= 0)
                {
                    Owner.tileView.RefreshRow(rowHandle);
                    refreshedCount++;
                }
            }

            // One debug message reports the refreshed row count for SourceLabel; a different
            // message is logged when no row was redrawn.
            if (refreshedCount > 0)
            {
                Owner.logger.Debug(StringLookup.cob(996077938) + SourceLabel
                    + StringLookup.cob(996077846) + refreshedCount
                    + StringLookup.cob(996077869));
            }
            else
            {
                Owner.logger.Debug(StringLookup.cob(996077874) + SourceLabel + StringLookup.cob(996079353));
            }
        }
    }

    private sealed partial class LinkLookupContext
    {
        /// <summary>
        /// Filled in order: LoadElements sets Elements, BuildCameraInfo sets CameraInfoById, and
        /// IndexElements builds the lookups. StaleElementIds must already be a list before
        /// IndexElements runs.
        /// </summary>
        public SiteDesignerSettingsForm SettingsForm;
        public List<Element> Elements;
        public Dictionary<ElementId, AppsCamera> CameraInfoById;
        public Dictionary<string, ElementId> LinkedElementIds;
        public List<ElementId> StaleElementIds;
        public Dictionary<ElementId, Element> ElementsById;
        public Dictionary<string, Element> ElementsByLinkedId;

        /// <summary>
        /// Collects security device and electrical equipment elements, then keeps those accepted by
        /// FenbeVo.IsZenneRia when cast to FamilyInstance; the filter is stored in DelegateCache
        /// after first use.
        /// </summary>
        internal void LoadElements()
        {
            var categories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };
            List<Element> elements = DocumentExtension.GetElements(SettingsForm.uiDocument.Document, categories, true).ToList();
            // This filter is also built lazily and cached in DelegateCache. Only elements that
            // pass FenbeVo.IsZenneRia as a FamilyInstance are kept.
            Func<Element, bool> filter = DelegateCache.ElementIsLinked;
            if (filter == null)
            {
                filter = element => FenbeVo.IsZenneRia(element as FamilyInstance);
                DelegateCache.ElementIsLinked = filter;
            }

            Elements = elements.Where(filter).ToList();
        }

        internal void BuildCameraInfo()
        {
            // The transaction is rolled back at the end, so no change made to the document during
            // SettingsLoader.bix is kept; only the returned camera dictionary survives.
            using (var transaction = new Transaction(SettingsForm.uiDocument.Document, StringLookup.cob(996078342)))
            {
                transaction.Start();
                UIDocument uiDocument = SettingsForm.uiDocument;
                Func<Element, ElementId> selector = DelegateCache.ElementIdSelector ?? (DelegateCache.ElementIdSelector = new Func<Element, ElementId>(DelegateCache.Instance.GetElementId));
                CameraInfoById = SettingsLoader.bix(uiDocument, Elements.Select(selector).ToList(), transaction);
                transaction.RollBack();
            }
        }

        /// <summary>
        /// Rebuilds LinkedElementIds on every call, but adds to StaleElementIds without clearing
        /// it.
        /// </summary>
        internal void IndexElements()
        {
            LinkedElementIds = new Dictionary<string, ElementId>();
            foreach (KeyValuePair<ElementId, AppsCamera> kvp in CameraInfoById)
            {
                // Cameras without a link id are ignored entirely, neither indexed nor marked
                // stale.
                if (string.IsNullOrEmpty(kvp.Value.SiteDesignerLinkId))
                {
                    continue;
                }

                long? elementId = kvp.Value.ElementId;
                bool isStale;
                // A camera is stale when its stored ElementId differs from the element it was read
                // from; for example, a stored 120 read from element 305 is stale. A camera with no
                // stored id counts as current.
                if (elementId.HasValue)
                {
                    elementId = kvp.Value.ElementId;
                    isStale = elementId.Value != ElementIdExtension.GetValue(kvp.Key);
                }
                else
                {
                    isStale = false;
                }

                if (isStale)
                {
                    StaleElementIds.Add(kvp.Key);
                    continue;
                }

                // When several elements share one link id, the first one found keeps the entry and
                // later ones are ignored.
                if (!LinkedElementIds.ContainsKey(kvp.Value.SiteDesignerLinkId))
                {
                    LinkedElementIds[kvp.Value.SiteDesignerLinkId] = kvp.Key;
                }
            }

            // ToDictionary throws on duplicate keys; element ids within one document differ, and
            // ElementsByLinkedId throws if two elements yield the same UniqueId key.
            ElementsById = Elements.ToDictionary(element => element.Id);
            ElementsByLinkedId = Elements.Where(DelegateCache.ElementIsPlaceable ?? (DelegateCache.ElementIsPlaceable = new Func<Element, bool>(DelegateCache.Instance.HasUniqueId))).ToDictionary(DelegateCache.ElementNameSelector ?? (DelegateCache.ElementNameSelector = new Func<Element, string>(DelegateCache.Instance.BuildUniqueKey)));
        }
    }
}
