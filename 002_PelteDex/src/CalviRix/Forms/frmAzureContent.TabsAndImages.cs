/*
 * Checks which grid view, grid control or item collection belongs to the selected tab by comparing
 * names with the selected tab page's text. Also loads SVG icons onto the ribbon buttons:
 * LoadSvgImage reads an image from a file path and passes it to one of the Set…Image setters only
 * when the load gave a non-null image.
 */
using PelteDex.CommonFunctions;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        /// <summary>
        /// Substring match, so a tab titled "Logs" also matches a view named "gridViewLogsOld".
        /// These three expression-bodied checks read SelectedTabPage directly, while the two
        /// methods below return false when tabControl or its selected page is null.
        /// </summary>
        private bool MatchesGridViewTab(GridView view) => view.Name.Contains(tabControl.SelectedTabPage.Text);

        private bool MatchesGridControlTab(GridControl grid) => grid.Name.Contains(tabControl.SelectedTabPage.Text);

        /// <summary>
        /// Exact, case-sensitive equality with the container name, unlike the Contains checks
        /// beside it.
        /// </summary>
        private bool MatchesContainerTab(LanvaBexItemCollection collection) => collection.Container == tabControl.SelectedTabPage.Text;

        private bool IsContainerSelected(LanvaBexItemCollection collection)
        {
            if (tabControl != null && tabControl.SelectedTabPage != null)
            {
                return collection.Container == tabControl.SelectedTabPage.Text;
            }
            return false;
        }

        private bool ContainerNameContainsTab(LanvaBexItemCollection collection)
        {
            if (tabControl != null && tabControl.SelectedTabPage != null)
            {
                // Looser than IsContainerSelected: container "logs-old" matches tab "logs" here
                // but not there.
                return collection.Container.Contains(tabControl.SelectedTabPage?.Text);
            }
            return false;
        }

        /// <summary>
        /// When the helper returns null, updateImage is not called, so the button keeps whatever
        /// image it already had.
        /// </summary>
        internal static void LoadSvgImage(string imagePath, System.Action<SvgImage> updateImage)
        {
            SvgImage image = SvgImageHelper.LoadSvgFromFile(imagePath);
            if (image != null)
            {
                updateImage(image);
            }
        }

        #region Icons

        /// <summary>
        /// Each setter replaces the button's current SVG image and fits the updateImage parameter,
        /// as in LoadSvgImage(path, SetOpenImage).
        /// </summary>
        private void SetOpenImage(SvgImage img)
        {
            ButtonOpen.ImageOptions.SvgImage = img;
        }

        private void SetDownloadImage(SvgImage img)
        {
            ButtonDownload.ImageOptions.SvgImage = img;
        }

        private void SetUploadImage(SvgImage img)
        {
            ButtonUpload.ImageOptions.SvgImage = img;
        }

        private void SetDeleteImage(SvgImage img)
        {
            ButtonDelete.ImageOptions.SvgImage = img;
        }

        private void SetRenameImage(SvgImage img)
        {
            ButtonRename.ImageOptions.SvgImage = img;
        }

        private void SetSelectAllImage(SvgImage img)
        {
            ButtonSelectAll.ImageOptions.SvgImage = img;
        }

        private void SetClearImage(SvgImage img)
        {
            ButtonClear.ImageOptions.SvgImage = img;
        }

        private void SetRefreshImage(SvgImage img)
        {
            ButtonRefresh.ImageOptions.SvgImage = img;
        }

        private void SetInstallImage(SvgImage img)
        {
            ButtonInstall.ImageOptions.SvgImage = img;
        }

        private void SetSettingsImage(SvgImage img)
        {
            ButtonSettings.ImageOptions.SvgImage = img;
        }

        private void SetHelpImage(SvgImage img)
        {
            ButtonHelp.ImageOptions.SvgImage = img;
        }

        private void SetCopyImage(SvgImage img)
        {
            ButtonCopy.ImageOptions.SvgImage = img;
        }
        #endregion
    }
}
