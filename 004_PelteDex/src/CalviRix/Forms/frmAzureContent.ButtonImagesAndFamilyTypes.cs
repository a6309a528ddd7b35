/*
 * Checks whether a grid view, grid control or file collection belongs to the currently selected
 * tab page by comparing names with the tab page's caption. Loads SVG images and hands them to
 * small setters that assign button images. BgoFunction runs the family-types metadata update. It
 * gathers collections with selected files and asks for confirmation with a count of those files.
 * For each selected file that has an existing local copy and family-types file, it reads the types
 * and writes them as blob metadata. It then reports how many updates returned true.
 */
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings;
using CalviRix.Class;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using AzureBlobRestAPI.DataTypes.Enum;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Skins;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using log4net;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Matches by substring, case-sensitively: a view named "gvDocs" matches a tab captioned
        /// "Docs", but not one captioned "docs".
        /// </summary>
        private bool CheckSelectedContentTab(GridView a)
        {
            return a.Name.Contains(this.ltc.SelectedTabPage.Text);
        }
        private bool CheckSelectedContentTab(GridControl a)
        {
            return a.Name.Contains(this.ltc.SelectedTabPage.Text);
        }
        /// <summary>
        /// Exact match on the container name; this needs a selected tab page, while the _IsSelected
        /// variant returns false when none is selected.
        /// </summary>
        private bool CheckSelectedContentTab(LanvaBexItemCollection a)
        {
            return a.Container == this.ltc.SelectedTabPage.Text;
        }
        private bool CheckSelectedContentTab_IsSelected(LanvaBexItemCollection a)
        {
            return this.ltc?.SelectedTabPage != null && a.Container == this.ltc.SelectedTabPage.Text;
        }
        /// <summary>
        /// Substring match on the container, so a container "docs-archive" counts for a tab
        /// captioned "docs".
        /// </summary>
        private bool CheckSelectedContentTab_Contained(LanvaBexItemCollection a)
        {
            return this.ltc?.SelectedTabPage != null && a.Container.Contains(this.ltc?.SelectedTabPage?.Text);
        }
        /// <summary>
        /// The applier runs only when loading returned an image, so a null result leaves the
        /// target's current image unchanged.
        /// </summary>
        internal static void CoolFunction(string resourceName, Action<SvgImage> applier)
        {
            SvgImage image = SvgImageHelper.LoadSvgFromFile(resourceName);
            if (image != null)
            {
                applier(image);
            }
        }

        /// <summary>
        /// Each setter fits the Action&lt;SvgImage&gt; shape that CoolFunction expects, so it can
        /// be passed as the applier.
        /// </summary>
        private void SetLtkSvgImage(SvgImage a) => ltk.ImageOptions.SvgImage = a;
        private void SetLtmSvgImage(SvgImage a) => ltm.ImageOptions.SvgImage = a;
        private void SetLtnSvgImage(SvgImage a) => ltn.ImageOptions.SvgImage = a;
        private void SetLuaSvgImage(SvgImage a) => lua.ImageOptions.SvgImage = a;
        private void SetLtrSvgImage(SvgImage a) => ltr.ImageOptions.SvgImage = a;
        private void SetLugSvgImage(SvgImage a) => lug.ImageOptions.SvgImage = a;
        private void SetLtuSvgImage(SvgImage a) => ltu.ImageOptions.SvgImage = a;
        private void SetLtvSvgImage(SvgImage a) => ltv.ImageOptions.SvgImage = a;
        private void SetLutSvgImage(SvgImage a) => lut.ImageOptions.SvgImage = a;
        private void SetLucSvgImage(SvgImage a) => luc.ImageOptions.SvgImage = a;
        private void SetLunSvgImage(SvgImage a) => lun.ImageOptions.SvgImage = a;
        private void SetLurSvgImage(SvgImage a) => lur.ImageOptions.SvgImage = a;
        private void SetLvfSvgImage(SvgImage a) => lvf.ImageOptions.SvgImage = a;
        private void SetLveSvgImage(SvgImage a) => lve.ImageOptions.SvgImage = a;

        internal async void BgoFunction(object sender, ItemClickEventArgs e)
        {
            try
            {
                int _updated = 0;
                List<LanvaBexItemCollection> _collection = this.GetInCollections(true);
                // Counts only files flagged Selected across every returned collection; the total
                // is used solely in the confirmation prompt.
                int casAsInt = _collection.SelectMany(a => a.Files.Where(a => a.Selected == true)).Count();
                // With no collections the loop is skipped and the final message reports 0 updates.
                if (_collection.Count > 0)
                {
                    if (XtraMessageBox.Show(jp.cow(-1140999464) + casAsInt + jp.cow(-1140894746), this.Text, MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        return;
                    }
                    foreach (LanvaBexItemCollection selectedItem in _collection)
                    {
                        var _filteredFiles = selectedItem.Files.Where(a => a.Selected).ToList();
                        // The local folder is named after the container; DirectoryInfo.Create does
                        // nothing if it already exists.
                        DirectoryInfo di = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, selectedItem.Container));
                        di.Create();
                        int _idx = 0;

                        if (di.Exists)
                        {
                            foreach (LanvaBexFileItem itemFile in _filteredFiles)
                            {
                                // The 1-based index feeds the progress caption, e.g. the third of
                                // ten files shows 3, 10 and its blob name.
                                _idx++;

                                // An empty BlobName falls back to the local file name and is kept
                                // on the item for later use.
                                if (string.IsNullOrEmpty(itemFile.BlobName))
                                {
                                    itemFile.BlobName = itemFile.LocalFile.Name;
                                }

                                this.lto.Caption = _idx + jp.cow(-1140887072) + _filteredFiles.Count + jp.cow(-1140908380) + itemFile.BlobName;
                                if (itemFile.LocalFile != null && itemFile.LocalFile.Exists)
                                {
                                    FileInfo _fiftFile = Get_FamilyTypesFile(itemFile, selectedItem);

                                    // Files without an existing family-types file are skipped and
                                    // not counted.
                                    if (_fiftFile != null && _fiftFile.Exists)
                                    {
                                        var fam = FamilyTypesFile.Read(_fiftFile);
                                        itemFile.FamilyTypeNames = fam.FamilyTypeNames;

                                        Dictionary<string, string> mdata = new Dictionary<string, string>();
                                        // The metadata dictionary holds a single key, whose value
                                        // is the item's FamilyTypes, read after FamilyTypeNames
                                        // was assigned from the file.
                                        mdata.Add(jp.cow(-1140999548), itemFile.FamilyTypes);
                                        bool b = await AzureBlobRestAPI.HelperFunctions.UpdateMetadataAsync(selectedItem.Container, itemFile.BlobName, mdata);
                                        // Counted only when the metadata update returned true.
                                        if (b)
                                            _updated++;
                                        // Pumps pending UI messages so the progress caption
                                        // repaints between uploads.
                                        Application.DoEvents();
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached after all collections are processed, including when nothing was
                // selected, but not after a cancelled prompt, which returns early.
                XtraMessageBox.Show(jp.cow(-1140999560) + _updated + jp.cow(-1140999597));
            }
            catch (Exception ex)
            {
                // Any exception stops the whole run; updates already sent are not reported.
                XtraMessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs on success, on a cancelled prompt and after an error alike.
                this.lvx(false);
            }
        }
    }
}
