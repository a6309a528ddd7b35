/*
 * Provides the predicates and small helpers that the frmAzureContent form uses. Collection tests
 * compare a collection's Container with the selected tab's text. An SVG loader applies an image to
 * a button only when loading returns one, and each button has a setter of the Action<SvgImage>
 * shape the loader takes. Each nested sealed class captures values in public fields, and its
 * instance methods, usable as delegates, test items, grids or views against those values, so the
 * fields must be set first. FileCopyCompletion handles the end of an asynchronous copy.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using AzureBlobRestAPI.DataTypes.Classes;
using PelteDex.CommonFunctions;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        /// <summary>
        /// Reads SelectedTabPage.Text directly, so a tab page must be selected; TabContainerEquals
        /// performs the same exact comparison but returns false when no page is selected.
        /// </summary>
        private bool IsSelectedTabContainer(LanvaBexItemCollection collection)
        {
            return collection.Container == mainTabControl.SelectedTabPage.Text;
        }

        private bool TabContainerEquals(LanvaBexItemCollection collection)
        {
            return mainTabControl?.SelectedTabPage != null && collection.Container == mainTabControl.SelectedTabPage.Text;
        }

        private bool TabContainerContains(LanvaBexItemCollection collection)
        {
            // Tests for a substring, not equality, so a Container of "images-archive" matches a
            // selected tab titled "images".
            return mainTabControl?.SelectedTabPage != null && collection.Container.Contains(mainTabControl?.SelectedTabPage?.Text);
        }

        /// <summary>
        /// When LoadSvgFromFile returns null the callback is not invoked, so the button keeps
        /// whatever image it already had.
        /// </summary>
        internal static void LoadSvgIfPresent(string path, Action<SvgImage> applyImage)
        {
            SvgImage svgImage = SvgImageHelper.LoadSvgFromFile(path);
            if (svgImage != null)
            {
                applyImage(svgImage);
            }
        }

        /// <summary>
        /// Each setter below assigns one ribbon button's SVG image, for example
        /// LoadSvgIfPresent(path, ApplyAddButtonImage).
        /// </summary>
        private void ApplyAddButtonImage(SvgImage image)
        {
            addButton.ImageOptions.SvgImage = image;
        }

        private void ApplyDeleteButtonImage(SvgImage image)
        {
            deleteButton.ImageOptions.SvgImage = image;
        }

        private void ApplyPreviewButtonImage(SvgImage image)
        {
            previewButton.ImageOptions.SvgImage = image;
        }

        private void ApplyDownloadButtonImage(SvgImage image)
        {
            downloadButton.ImageOptions.SvgImage = image;
        }

        private void ApplyUploadButtonImage(SvgImage image)
        {
            uploadButton.ImageOptions.SvgImage = image;
        }

        private void ApplyCopyButtonImage(SvgImage image)
        {
            copyButton.ImageOptions.SvgImage = image;
        }

        private void ApplyRenameButtonImage(SvgImage image)
        {
            renameButton.ImageOptions.SvgImage = image;
        }

        private void ApplyOpenButtonImage(SvgImage image)
        {
            openButton.ImageOptions.SvgImage = image;
        }

        private void ApplyMoveButtonImage(SvgImage image)
        {
            moveButton.ImageOptions.SvgImage = image;
        }

        private void ApplyNewFolderButtonImage(SvgImage image)
        {
            newFolderButton.ImageOptions.SvgImage = image;
        }

        private void ApplyPropertiesButtonImage(SvgImage image)
        {
            propertiesButton.ImageOptions.SvgImage = image;
        }

        private sealed class CompactItemMatcher
        {
            public LanvaBexFileItem FileItem;

            internal bool MatchesItemId(ItemCompact item)
            {
                // Compares numbers via IdAsInt, whereas CompactIdMatcher compares strings, so an
                // Id of "007" matches id 7 here but not there.
                return item.id == FileItem.IdAsInt;
            }
        }

        private sealed class InstallerFileMatcher
        {
            public FileInfo InstallerFile;

            internal bool MatchesInstallerFile(LanvaBexInstallerItem item)
            {
                // Full paths are lowercased on both sides for a case-insensitive match; when both
                // files are null, both sides are null and the item matches.
                return item.LocalFile?.FullName.ToLower() == InstallerFile?.FullName.ToLower();
            }
        }

        private sealed class FileIdMatcher
        {
            public long FileId;

            internal bool MatchesFileId(LanvaBexFileItem item)
            {
                return item.IdAsLong == FileId;
            }
        }

        private sealed class BlobImageNameMatcher
        {
            public LanvaBexFileItem ImageFileItem;

            internal bool MatchesImageName(LanvaBexImageItem item)
            {
                // Only BlobName is lowercased, so a BlobName of "Logo.PNG" matches an Image of
                // "logo.png" but not "Logo.png".
                return item.BlobName?.ToLower() == ImageFileItem.Image;
            }
        }

        private sealed class GridNameFilter
        {
            public string NameFragment;

            internal bool NameContains(GridControl grid)
            {
                // string.Contains here is ordinal and case-sensitive.
                return grid.Name.Contains(NameFragment);
            }
        }

        private sealed class FileNameStemMatcher
        {
            public LanvaBexFileItem StemFileItem;

            internal bool MatchesFileStem(LanvaBexFileItem item)
            {
                // Finds the JSON companion by name alone, ignoring the directory: for
                // "C:\data\Report.xlsx" the stem "report" plus ".json" matches any item whose
                // lowercased file name is "report.json".
                return item.LocalFile.Name.ToLower() == Path.GetFileNameWithoutExtension(StemFileItem.LocalFile.FullName).ToLower() + ".json";
            }
        }

        private sealed class FileCopyCompletion
        {
            public string SourcePath;

            public string TargetPath;

            /// <summary>
            /// Exceptions are swallowed so the completion callback never throws; a failed copy or
            /// delete leaves the files as they were at that point.
            /// </summary>
            internal void OnCopyCompleted(object sender, AsyncCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    try
                    {
                        File.Delete(SourcePath);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    try
                    {
                        // The copy runs before the delete, so if File.Copy throws, the delete is
                        // skipped and the source stays in place; an existing target is
                        // overwritten.
                        File.Copy(SourcePath, TargetPath, true);
                        File.Delete(SourcePath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private sealed class LocalPathFilter
        {
            public string PathFragment;

            public Func<LanvaBexFileItem, bool> PathPredicate;

            internal bool MatchesPath(LanvaBexFileItem item)
            {
                // Only the path is lowercased, so PathFragment must be lowercase: "\\images\\"
                // matches "C:\Data\Images\a.png".
                return item.LocalFile.FullName.ToLower().Contains(PathFragment);
            }
        }

        private sealed class GridViewNameFilter
        {
            public string ViewNameFragment;

            internal bool ViewNameContains(GridView view)
            {
                return view.Name.Contains(ViewNameFragment);
            }
        }

        private sealed class LocalFileImageMatcher
        {
            public FileInfo ImageLocalFile;

            internal bool MatchesImageLocalFile(LanvaBexImageItem item)
            {
                // Uses the same case-insensitive full-path rule as InstallerFileMatcher, including
                // a match when both files are null.
                return item.LocalFile?.FullName.ToLower() == ImageLocalFile?.FullName.ToLower();
            }
        }

        private sealed class CompactIdMatcher
        {
            public LanvaBexFileItem FileItem;

            internal bool MatchesIdString(ItemCompact item)
            {
                return item.id.ToString() == FileItem.Id;
            }
        }

        private sealed class FileExtensionMatcher
        {
            public FileInfo TargetLocalFile;

            internal bool MatchesLocalFile(LanvaBexFileItem item)
            {
                return item.LocalFile?.FullName.ToLower() == TargetLocalFile?.FullName.ToLower();
            }

            internal bool MatchesExtension(LanvaBexFileItem item)
            {
                // Extensions include the leading dot and are compared case-sensitively, so ".PNG"
                // does not equal ".png".
                return item.LocalFile.Extension == TargetLocalFile.Extension;
            }
        }

        private sealed class ContainerFilter
        {
            public string Container;

            public string[] Extensions;

            public Func<LanvaBexItemCollection, bool> ContainerPredicate;

            internal bool MatchesContainer(LanvaBexItemCollection collection)
            {
                // Exact, case-sensitive equality; MatchesContainerName and MatchesContainerKey
                // perform the same test.
                return collection.Container == Container;
            }

            internal bool HasExtension(FileInfo file)
            {
                // The file name is lowercased before each EndsWith call, so Extensions entries
                // must be lowercase: {".json"} matches "Data.JSON". An empty array matches
                // nothing.
                return Extensions.Any(file.Name.ToLower().EndsWith);
            }

            internal bool MatchesContainerName(LanvaBexItemCollection collection)
            {
                return collection.Container == Container;
            }

            internal bool MatchesContainerKey(LanvaBexItemCollection collection)
            {
                return collection.Container == Container;
            }
        }
    }
}
