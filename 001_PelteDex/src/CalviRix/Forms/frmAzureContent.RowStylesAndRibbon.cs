/*
 * Styles the content grid's rows and cells and handles the ribbon's reload, find and replace
 * buttons for a form listing Azure content items. Installer and image rows get gray text in their
 * name columns when their local copy is absent, while file rows are styled by ApplyFileRowStyle.
 * Changing tabs and clicking reload both call ReloadContent. Find and replace share one
 * find/replace window, which is created again only after it has been disposed.
 * InitializeButtonImages attaches SVG images to the toolbar buttons, and Dispose releases the
 * components container.
 */
using System;
using System.Drawing;

# region DevEx/System namespaces
using DevExpress.Utils;
using DevExpress.Utils.Svg;

using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;

using System.Windows.Forms;

#endregion




# region Axis namespace references
using AzureBlobRestAPI.DataTypes.Classes;
using PelteDex.CalviRix.Forms.AzureContent;
#endregion

namespace CalviRix.Forms
{


    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {

        #region main screen events and functions


        /// <summary>
        /// Only rows that GetRow returns as LanvaBexInstallerItem are styled; a null row or another
        /// item type keeps the grid's default look.
        /// </summary>
        void OnInstallerRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            LanvaBexInstallerItem inst = default;
            LanvaBexInstallerItem row = ContentGrid.GetRow(e.RowHandle) as LanvaBexInstallerItem;
            if (row != null)
            {
                inst = row;

                // Contains is an ordinal, case-sensitive match, so any field whose name includes
                // "Name", such as "FileName", is grayed too, but "name" is not.
                if (inst != null && e.Column.FieldName.Contains("Name"))
                {
                    // Gray text marks a row whose LocalFile is not on disk; rows with the file
                    // present keep their normal color.
                    if (!inst.LocalFile.Exists)
                    {
                        e.Appearance.ForeColor = Color.LightGray;
                    }
                }
            }
        }
        /// <summary>
        /// Reads the row from the view that raised the event rather than from ContentGrid. If the
        /// sender is not a GridView, view is null, row is null, and nothing is styled.
        /// </summary>
        void OnFileRowStyle(object sender, RowStyleEventArgs e)
        {
            GridView view = sender as GridView;
            object row = view?.GetRow(e.RowHandle);
            LanvaBexFileItem asFile = row as LanvaBexFileItem;
            LanvaBexFileItem fileItem = asFile;
            if (fileItem != null)
            {
                ApplyFileRowStyle(e, fileItem);
            }
        }
        /// <summary>
        /// Image rows follow the same name-column rule as installer rows.
        /// </summary>
        void OnImageRowCellStyle(object sender, RowCellStyleEventArgs e)
        {

            LanvaBexImageItem image = default;
            LanvaBexImageItem row = ContentGrid.GetRow(e.RowHandle) as LanvaBexImageItem;
            if (row != null)
            {
                image = row;

                if (image != null && e.Column.FieldName.Contains("Name"))
                {
                    if (!image.LocalFile.Exists)
                    {
                        e.Appearance.ForeColor = Color.LightGray;
                    }
                }
            }


        }
        void OnToolTipActiveObject(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {

        }
        /// <summary>
        /// Reloads on every tab change so the grid shows the newly selected tab's content.
        /// </summary>
        void OnTabPageSelected(object sender, TabPageEventArgs e)
        {
            ReloadContent();
        }

        #endregion


        #region ribbon events and operations


        void OnReloadItemClick(object sender, ItemClickEventArgs e)
        {
            ReloadContent();
        }
        void OnCurrentGridItemClick(object sender, ItemClickEventArgs e)
        {

            GridControl cur = GetCurrentGridControl();


        }

        /// <summary>
        /// A closed modeless form is disposed, so IsDisposed triggers a new window. Otherwise the
        /// open one is reused. The constructor is passed 1 in both handlers, so the starting tab is
        /// set by SetDefaultTab.
        /// </summary>
        void OnShowReplaceClick(object sender, ItemClickEventArgs e)
        {

            if (findReplaceForm == null || findReplaceForm.IsDisposed)
            {
                findReplaceForm = new frmAzureFindReplace(this, 1);
            }

            findReplaceForm.SetDefaultTab(1); // Set to Replace tab
            // Hides the window first, so a new window and an already open one both reach
            // Show(this) the same way, with this form as owner.
            findReplaceForm.Visible = false;
            findReplaceForm.Show(this);

        }
        void OnShowFindClick(object sender, ItemClickEventArgs e)
        {

            if (findReplaceForm == null || findReplaceForm.IsDisposed)
            {
                findReplaceForm = new frmAzureFindReplace(this, 1);
            }

            findReplaceForm.SetDefaultTab(0); // Set to Find tab
            findReplaceForm.Visible = false;
            findReplaceForm.Show(this);
        }

        #endregion


        #region color & cell events / functions


        /// <summary>
        /// Each call pairs a resource name with the setter that puts the loaded image on one
        /// button, either a lambda or an Apply...ButtonImage method. Any check for a missing
        /// resource is done inside LoadSvgIfPresent.
        /// </summary>
        void InitializeButtonImages()
        {
            LoadSvgIfPresent("IMG_DELETE_16x161", (image) => ToolbarButton01.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_DOWNLOAD_16x16.svg1", (image) => ToolbarButton02.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_SPECIALTOOLS_16x16", ApplyAddButtonImage);
            LoadSvgIfPresent("IMG_INSTALL_16x16.svg", (image) => ToolbarButton11.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_SAVEDVIEW_16x16.svg", ApplyDeleteButtonImage);
            LoadSvgIfPresent("Document_Icon1", (image) => ToolbarButton03.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_UPLOAD_16x16.svg1", (image) => ToolbarButton04.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_COPY_16x16", (image) => ToolbarButton05.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_MOVE_16x161", (image) => ToolbarButton06.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_TEMPLATES_16x16.svg", (image) => ToolbarButton13.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("Axis_64x64", (image) => ToolbarButton10.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("FIND_R_16x16.svg", (image) => ToolbarButton07.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_RENAME_16x16.svg1", (image) => ToolbarButton08.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_REPLACE_16x16.svg1", (image) => ToolbarButton09.ImageOptions.SvgImage = image);

            // The second group assigns images only through the named Apply methods, except
            // ToolbarButton12.
            LoadSvgIfPresent("ins_16xLG", ApplyPreviewButtonImage);
            LoadSvgIfPresent("IMG_DOWNLOAD_16x16", ApplyDownloadButtonImage);
            LoadSvgIfPresent("IMG_AXIS_16x16", ApplyUploadButtonImage);
            LoadSvgIfPresent("IMG_AXIS_32x32", ApplyCopyButtonImage);
            LoadSvgIfPresent("IMG_INSERT_LINE_16x161", (image) => ToolbarButton12.ImageOptions.SvgImage = image);
            LoadSvgIfPresent("IMG_REMOVE_16x16.svg", ApplyRenameButtonImage);
            LoadSvgIfPresent("IMG_DOWNLOADFROMLIST_16x161", ApplyOpenButtonImage);
            LoadSvgIfPresent("Search_16", ApplyMoveButtonImage);
            LoadSvgIfPresent("IMG_AXIS_16x16.svg", ApplyNewFolderButtonImage);
            LoadSvgIfPresent("IMG_STAR_16x16", ApplyPropertiesButtonImage);

        }

        #endregion


        /// <summary>
        /// components is released only when disposing is true, which is the case for an explicit
        /// Dispose call. The base call then cleans up the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

            }
            base.Dispose(disposing);
        }
    }
}
