/*
 * Supplies the small predicates, keys and callbacks that LINQ queries and image loading in this
 * form depend on. Tab helpers compare grid views and item collections against the caption of the
 * selected tab in ContentTabControl. LoadSvgImage reads an SVG file and hands it to a callback
 * such as one of the per-button setters. Each nested filter class holds one value in a public
 * field and exposes matching methods, so that field must be assigned before a method is used as a
 * predicate. DelegateCache groups stateless key, grouping and selection methods on one shared
 * instance, next to static delegate slots typed to fit them.
 */
using PelteDex.CommonFunctions;
using AxisAPI.DataTypes;
using AxisAPI.Forms;
using TelnoBex;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.Classes.DataSource;
using FormBase = AxisAPI.Forms.FormBase;
using CalviRix.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        /// <summary>
        /// Substring test: a tab captioned "Images" matches a view named "gvImagesMain".
        /// SelectedTabPage must not be null, since its Text is read without a check.
        /// </summary>
        private bool GridMatchesSelectedTab(GridView a)
        {
            return a.Name.Contains(this.ContentTabControl.SelectedTabPage.Text);
        }

        /// <summary>
        /// Requires exact equality of Container and the tab caption, unlike the substring tests on
        /// either side.
        /// </summary>
        private bool CollectionMatchesSelectedTab(LanvaBexItemCollection a)
        {
            return a.Container == this.ContentTabControl.SelectedTabPage.Text;
        }

        /// <summary>
        /// Returns false when no tab is selected, so it can run before any tab page exists.
        /// </summary>
        private bool CollectionContainerContainsSelectedTab(LanvaBexItemCollection a)
        {
            XtraTabPage? selectedTabPage = this.ContentTabControl?.SelectedTabPage;
            if (selectedTabPage != null)
            {
                // The page was checked non-null just above, so the Text of that selected page is
                // what reaches Contains.
                return a.Container.Contains(this.ContentTabControl?.SelectedTabPage?.Text);
            }
            return false;
        }

        /// <summary>
        /// The callback runs only when the loader returns an image, so a failed load leaves the
        /// target's current image unchanged. Example: LoadSvgImage(path, SetToolbarButton03Image).
        /// </summary>
        internal static void LoadSvgImage(string a, Action<SvgImage> b)
        {
            SvgImage svgImage = SvgImageHelper.LoadSvgFromFile(a);
            if (svgImage != null)
            {
                b(svgImage);
            }
        }

        /// <summary>
        /// Each of the fifteen setters matches the Action&lt;SvgImage&gt; shape that LoadSvgImage
        /// takes, and writes to exactly one toolbar button.
        /// </summary>
        private void SetToolbarButton01Image(SvgImage a)
        {
            this.ToolbarButton01.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton02Image(SvgImage a)
        {
            this.ToolbarButton02.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton03Image(SvgImage a)
        {
            this.ToolbarButton03.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton04Image(SvgImage a)
        {
            this.ToolbarButton04.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton05Image(SvgImage a)
        {
            this.ToolbarButton05.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton06Image(SvgImage a)
        {
            this.ToolbarButton06.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton07Image(SvgImage a)
        {
            this.ToolbarButton07.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton08Image(SvgImage a)
        {
            this.ToolbarButton08.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton09Image(SvgImage a)
        {
            this.ToolbarButton09.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton10Image(SvgImage a)
        {
            this.ToolbarButton10.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton11Image(SvgImage a)
        {
            this.ToolbarButton11.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton12Image(SvgImage a)
        {
            this.ToolbarButton12.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton13Image(SvgImage a)
        {
            this.ToolbarButton13.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton14Image(SvgImage a)
        {
            this.ToolbarButton14.ImageOptions.SvgImage = a;
        }

        private void SetToolbarButton15Image(SvgImage a)
        {
            this.ToolbarButton15.ImageOptions.SvgImage = a;
        }

        private sealed class CheckedItemIdFilter
        {
            public CheckedListBoxItem? CheckedItem;

            internal bool MatchesCheckedItemId(ItemCompact a)
            {
                // The cast unboxes CheckedItem.Value, so CheckedItem must be set and its Value
                // must be a boxed int before this runs.
                return a.id == (int)this.CheckedItem.Value;
            }
        }

        private sealed class LocalFileFilter
        {
            public FileInfo? LocalFile;

            internal bool HasSameLocalPath(LanvaBexFileItem a)
            {
                FileInfo? localFile = a.LocalFile;
                // Compares full paths case-insensitively by lowering both sides. An item with no
                // local file yields null, which matches only when this filter's LocalFile is also
                // null.
                return ((localFile != null) ? localFile.FullName?.ToLower() : null) == this.LocalFile?.FullName.ToLower();
            }

            internal bool HasSameExtension(LanvaBexFileItem a)
            {
                // Case-sensitive comparison: ".PNG" does not match ".png". Both the item and the
                // filter must have a LocalFile.
                return a.LocalFile.Extension == this.LocalFile.Extension;
            }
        }

        private sealed class GridControlNameFilter
        {
            public string? NameKeyword;

            internal bool GridNameContainsKeyword(GridControl a)
            {
                // Ordinal, case-sensitive substring test. NameKeyword must be assigned first,
                // because string.Contains rejects a null argument.
                return a.Name.Contains(this.NameKeyword);
            }
        }

        private sealed class CompactItemIdFilter
        {
            public LanvaBexFileItem? FileItem;

            internal bool MatchesItemId(ItemCompact a)
            {
                // Compares the decimal text of id with the string Id: id 42 matches "42" but not
                // "042".
                return a.id.ToString() == this.FileItem.Id;
            }
        }

        private sealed class InstallerFileFilter
        {
            public FileInfo? TargetFile;

            internal bool SameInstallerPath(LanvaBexInstallerItem a)
            {
                FileInfo? localFile = a.LocalFile;
                // Same rule as LocalFileFilter.HasSameLocalPath: case-insensitive full-path
                // equality, with null on both sides counting as a match.
                return ((localFile != null) ? localFile.FullName?.ToLower() : null) == this.TargetFile?.FullName.ToLower();
            }
        }

        private sealed class SelectedFileIdFilter
        {
            public LanvaBexFileItem? SelectedFileItem;

            internal bool MatchesFileItemId(ItemCompact a)
            {
                // Same string comparison as CompactItemIdFilter, keyed on SelectedFileItem instead
                // of FileItem.
                return a.id.ToString() == this.SelectedFileItem.Id;
            }
        }

        private sealed class FileNameKeywordFilter
        {
            public string? Keyword;

            internal bool FileNameContainsKeyword(LanvaBexFileItem a)
            {
                if (a.LocalFile != null)
                {
                    // Lowercases both the file name and the keyword, then appends a looked-up text
                    // to the keyword, so the match needs the keyword directly followed by that
                    // text. An item without a local file returns false.
                    return a.LocalFile.Name.ToLower().Contains(this.Keyword.ToLower() + StringLookup.cob(996068589));
                }
                return false;
            }

            internal bool FileNameContainsSuffix(LanvaBexFileItem a)
            {
                if (a.LocalFile != null)
                {
                    // Differs from FileNameContainsKeyword only in the lookup key appended to the
                    // keyword.
                    return a.LocalFile.Name.ToLower().Contains(this.Keyword.ToLower() + StringLookup.cob(996069191));
                }
                return false;
            }
        }

        private sealed class GridViewNameFilter
        {
            public string? ViewNameKeyword;

            internal bool GridViewNameMatches(GridView a)
            {
                // Case-sensitive substring match on the view name. ViewNameKeyword must be set
                // first.
                return a.Name.Contains(this.ViewNameKeyword);
            }
        }

        private sealed class CompactLongIdFilter
        {
            public ItemCompact? CompactItem;

            internal bool MatchesCompactLongId(LanvaBexFileItem a)
            {
                // Numeric comparison of IdAsLong with id, with no string formatting, unlike the
                // two string-based id filters.
                return a.IdAsLong == this.CompactItem.id;
            }
        }

        [Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Static delegate slots whose signatures match the instance methods below, paired with
            /// a single shared Instance as the target for those methods.
            /// </summary>
            public static Func<XtraTabPage, bool>? IsTargetTab;
            public static Func<ItemCompact, long>? CompactIdKey;
            public static Func<IGrouping<long, ItemCompact>, ItemCompact>? GroupFirstSelector;
            public static Func<ItemCompact, long>? CompactLongIdKey;
            public static Func<CheckedListBoxItem, bool>? CheckedItemPredicate;
            public static Func<ItemCompact, long>? CompactIdSortKey;
            public static Func<IGrouping<long, ItemCompact>, ItemCompact>? GroupFirstPicker;
            public static Func<ItemCompact, long>? CompactIdGroupKey;
            public static Func<LanvaBexFileItem, bool>? FileItemPredicate;
            public static Func<LanvaBexFileItem, bool>? FileItemSelectedFilter;
            public static Func<LanvaBexInstallerItem, bool>? InstallerItemFilter;
            public static Func<LanvaBexImageItem, bool>? ImageItemFilter;
            public static Func<LanvaBexFileItem, bool>? FileItemPathFilter;
            public static Func<LanvaBexFileItem, bool>? FileItemNameFilter;
            public static Func<LanvaBexImageItem, bool>? ImageItemSelectedFilter;
            public static Func<LanvaBexInstallerItem, bool>? InstallerItemSelectedFilter;
            public static Func<LanvaBexFileItem, bool>? FileItemMarkerFilter;
            public static Func<LanvaBexImageItem, bool>? ImageItemMarkerFilter;
            public static Func<LanvaBexInstallerItem, bool>? InstallerItemMarkerFilter;
            public static Func<LanvaBexFileItem, bool>? FileItemSuffixFilter;
            public static Func<string, bool>? StringKeywordFilter;
            public static Func<LanvaBexFileItem, bool>? FileItemExtensionFilter;
            public static Func<LanvaBexImageItem, bool>? ImageItemExtensionFilter;
            public static Func<LanvaBexInstallerItem, bool>? InstallerItemExtensionFilter;
            public static Func<LanvaBexFileItem, bool>? FileItemSelectionFilter;
            public static Func<LanvaBexItemCollection, IEnumerable<LanvaBexFileItem>>? CollectionFileItemsSelector;
            public static Func<LanvaBexFileItem, bool>? FileItemAvailableFilter;
            /// <summary>
            /// Created once when the type initializes. The class holds no instance fields, so every
            /// method gives the same result from any caller.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();

            /// <summary>
            /// Key extractor for sorting or grouping compact items by id. GetCompactId and
            /// GetCompactLongId do the same thing.
            /// </summary>
            internal long GetItemId(ItemCompact a)
            {
                return a.id;
            }

            /// <summary>
            /// Only CheckState.Checked counts. Indeterminate items are treated as unchecked.
            /// </summary>
            internal bool IsChecked(CheckedListBoxItem a)
            {
                return a.CheckState == CheckState.Checked;
            }

            internal long GetCompactId(ItemCompact a)
            {
                return a.id;
            }

            internal ItemCompact FirstOfGroup(IGrouping<long, ItemCompact> a)
            {
                // A GroupBy group always has at least one element, so First cannot fail here. It
                // keeps the first item met for each id, which drops duplicate ids when grouping by
                // GetItemId.
                return a.First();
            }

            internal long GetCompactLongId(ItemCompact a)
            {
                return a.id;
            }

            internal bool HasPrimaryMarkerName(LanvaBexFileItem a)
            {
                // Lowercases the file name before the substring test. Unlike
                // FileNameKeywordFilter, it does not check LocalFile for null.
                return a.LocalFile.Name.ToLower().Contains(StringLookup.cob(996071714));
            }

            internal bool HasSecondaryMarkerName(LanvaBexFileItem a)
            {
                // Same test as HasPrimaryMarkerName, using a different lookup key.
                return a.LocalFile.Name.ToLower().Contains(StringLookup.cob(996073153));
            }

            internal bool IsSelectedInstaller(LanvaBexInstallerItem a)
            {
                // This and the four methods after it only pass the item's Selected flag through.
                // They differ only in the item type they accept.
                return a.Selected;
            }

            internal bool IsSelectedImage(LanvaBexImageItem a)
            {
                return a.Selected;
            }

            internal bool IsSelectedFile(LanvaBexFileItem a)
            {
                return a.Selected;
            }

            internal bool IsSelectedFileEntry(LanvaBexFileItem a)
            {
                return a.Selected;
            }

            internal bool IsSelectedImageEntry(LanvaBexImageItem a)
            {
                return a.Selected;
            }
        }
    }
}
