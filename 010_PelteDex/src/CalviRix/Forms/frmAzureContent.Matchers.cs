/*
 * Holds small predicate methods, and classes that each capture one value (a local file, an id, a
 * container name, a checked list item, a grid cell's event args, a file item). These serve as
 * filters over installer, file, image, product and grid items. Local file and blob name checks
 * lowercase both sides, so they ignore case, and two null paths count as a match. Container names,
 * view names and ids are compared exactly.
 */
using AzureBlobRestAPI.DataTypes.Classes;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// The Selected, Checked and Marked variants all read the same Selected flag, so each
            /// one filters by selection.
            /// </summary>
            internal bool IsInstallerItemSelected(LanvaBexInstallerItem item)
            {
                return item.Selected;
            }

            internal bool IsFileItemSelected(LanvaBexFileItem item)
            {
                return item.Selected;
            }

            internal bool IsInstallerItemChecked(LanvaBexInstallerItem item)
            {
                return item.Selected;
            }

            internal bool IsFileItemChecked(LanvaBexFileItem item)
            {
                return item.Selected;
            }

            internal bool HasFiles(ProductNew product)
            {
                return product.Files != null;
            }

            /// <summary>
            /// Dereferences product.Files with no null check, so Files must be non-null, for
            /// example by filtering with HasFiles first.
            /// </summary>
            internal bool FilenameHasFirstMarker(ProductNew product)
            {
                // The filename is lowercased before the substring test, so a filename's case does
                // not affect the match.
                return product.Files.Filename.ToLower().Contains(StringTable.qq(1896786429));
            }

            internal bool FilenameHasSecondMarker(ProductNew product)
            {
                return product.Files.Filename.ToLower().Contains(StringTable.qq(1896786398));
            }

            internal bool ContainsText(string text)
            {
                // A case-sensitive substring test; text must not be null.
                return text.Contains(StringTable.qq(1896786866));
            }

            internal IEnumerable<LanvaBexFileItem> GetSelectedFiles(LanvaBexItemCollection collection)
            {
                // The lambda is built on the first call and kept in FileItemFilterEighth, so later
                // calls reuse the same delegate. Where is deferred, so the collection is only read
                // when the caller enumerates the result.
                if (FileItemFilterEighth == null)
                {
                    FileItemFilterEighth = item => item.Selected;
                }
                return collection.Files.Where(FileItemFilterEighth);
            }

            internal bool IsFileItemMarked(LanvaBexFileItem item)
            {
                return item.Selected;
            }
        }

        private sealed class FileContext
        {
            public FileInfo LocalFile;

            internal bool MatchesLocalFile(LanvaBexFileItem item)
            {
                // With ?. on both sides, an item with no LocalFile matches a context whose
                // LocalFile is also null, because null equals null.
                return item.LocalFile?.FullName.ToLower() == LocalFile?.FullName.ToLower();
            }

            internal bool HasSameExtension(LanvaBexFileItem item)
            {
                // No null guard, so both files must be set. The Extension comparison keeps case,
                // so ".ZIP" and ".zip" differ.
                return item.LocalFile.Extension == LocalFile.Extension;
            }
        }

        private sealed class GridColumnHolder
        {
            public GridColumn Column;

            public GridColumnHolder(GridColumn column)
            {
                Column = column;
            }
        }

        private sealed class ImageContext
        {
            public FileInfo LocalFile;

            internal bool MatchesLocalFile(LanvaBexImageItem item)
            {
                return item.LocalFile?.FullName.ToLower() == LocalFile?.FullName.ToLower();
            }
        }

        private sealed class CheckedItemMatcher
        {
            public CheckedListBoxItem CheckedItem;

            internal bool MatchesCheckedValue(ItemCompact item)
            {
                // Unboxing with (int) needs Value to hold a boxed int; any other type throws
                // InvalidCastException.
                return item.id == (int)CheckedItem.Value;
            }
        }

        private sealed class ViewNameFilter
        {
            public string Text;

            internal bool NameContainsText(GridView view)
            {
                // string.Contains here is ordinal and case-sensitive, and Text must not be null.
                return view.Name.Contains(Text);
            }
        }

        private sealed class FileMatchContext
        {
            public long Id;

            internal bool MatchesId(LanvaBexFileItem item)
            {
                return item.IdAsLong == Id;
            }
        }

        private sealed class CellStyleState
        {
            public RowCellStyleEventArgs CellEventArgs;

            internal bool CellValueEquals(LanvaBexImageItem item)
            {
                // The cell value is turned into a string and lowercased. A null BlobName and a
                // null cell value compare as equal.
                return item.BlobName?.ToLower() == CellEventArgs.CellValue?.ToString().ToLower();
            }
        }

        private sealed class ContainerContext
        {
            public string Container;
            public string[] Extensions;
            public Func<LanvaBexItemCollection, bool> ContainerPredicate;

            internal bool MatchesContainerName(LanvaBexItemCollection collection)
            {
                // Exact, case-sensitive name match; MatchesContainer and ContainerIsCurrent apply
                // the same test.
                return collection.Container == Container;
            }

            internal bool HasExtension(FileInfo file)
            {
                // The lowercased name is computed once when the method group is bound, then tested
                // against each suffix. For example, "Setup.EXE" becomes "setup.exe" and matches
                // ".exe" but not ".EXE". If Extensions is empty, the result is false.
                return Extensions.Any(file.Name.ToLower().EndsWith);
            }

            internal bool MatchesContainer(LanvaBexItemCollection collection)
            {
                return collection.Container == Container;
            }

            internal bool ContainerIsCurrent(LanvaBexItemCollection collection)
            {
                return collection.Container == Container;
            }
        }

        private sealed class FileItemCapture
        {
            public LanvaBexFileItem Item;

            internal bool MatchesIdAsLong(ProductNew product)
            {
                // Compares the product's Id with the captured item's long id; MatchesIdAsInt does
                // the same with the int form.
                return product.Id == Item.IdAsLong;
            }

            internal bool MatchesIdAsInt(ItemCompact item)
            {
                return item.id == Item.IdAsInt;
            }
        }

        private sealed class InstallerContext
        {
            public FileInfo LocalFile;

            internal bool MatchesLocalFile(LanvaBexInstallerItem item)
            {
                // Same case-insensitive path rule as the file and image contexts.
                return item.LocalFile?.FullName.ToLower() == LocalFile?.FullName.ToLower();
            }
        }
    }
}
