/*
 * Builds the list of product ids used for site-designer filtering. It hides the selector, shows
 * the import dialog modally, then reads ids from either an access-code lookup or a chosen file.
 * The selector is shown again after the dialog closes, and the checkbox is ticked only when at
 * least one id was collected. siteDesignerIds is shared form state and is replaced on every click.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Security.Policy;

using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        private void chkSiteDesigner_Click(object sender, EventArgs e)
        {
            // Each click starts from an empty list, so ids from an earlier import never carry
            // over. If the box is already checked at this point, nothing else runs and the list
            // stays empty.
            siteDesignerIds = new List<long?>();
       
            if (!chkSiteDesigner.Checked)
            {
                var importForm = new frmSiteDesignerImport();
                var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                var mainWindowHandle = currentProcess.MainWindowHandle;
                // The current process's main window handle is wrapped so the dialog can be shown
                // with it as the owner.
                var jtWindowHandle = new JtWindowHandle(mainWindowHandle);
                // The selector stays hidden while the dialog is open. Show(Owner) then brings it
                // back whatever result the dialog returns.
                Hide();
                importForm.ShowDialog(jtWindowHandle);
                Show(Owner);
                if (importForm.DialogResult == DialogResult.OK)
                { 
                    if (importForm.UseAccessCode)
                    {
                        var settingsData = SiteDesignerSettings.ByAccessCode(importForm.AccessCode);
                        // The null-conditional chain treats a missing Settings, items or All the
                        // same as an empty list, so nothing is collected.
                        if (settingsData?.Settings?.items?.All?.Count > 0)
                        {
                            // Every item contributes its own piaId, including null ones. This
                            // assignment replaces the list rather than appending to it.
                            siteDesignerIds = settingsData.Settings?.items?.All.Select((item) => item.piaId).ToList();
                            // Only items with at least one camera and a non-null accessories list
                            // add their accessories' ids.
                            siteDesignerIds.AddRange(settingsData?.Settings?.items?.All
                                .Where((item) => item.cameras != null && item.cameras.Count > 0 && item.accessories != null)
                                .SelectMany((item) => item.accessories.Select((accessory) => accessory.piaId))
                                .ToList());

                            // Reader lists are gathered from side A of each door that has at least
                            // one reader there. Controllers whose doors list is null are skipped.
                            var doorItems = settingsData?.Settings?.items?.physicalAccessControllers
                        ?.Where((x) => x.doors != null)
                        .SelectMany((pa) => pa.doors.Where((v) => v.sideA?.readers?.Count > 0)
                        .SelectMany((vv) => vv.sideA?.readers))
                        .ToList();



                            // Side B readers are appended to the side A readers, so a door with
                            // readers on both sides contributes both.
                            doorItems?.AddRange(
     settingsData?.Settings?.items?.physicalAccessControllers
        .Where((x) => x.doors != null)
        .SelectMany(
            (pa) =>
                pa.doors.Where((v) => v.sideB?.readers?.Count > 0)
                .SelectMany((bm) => bm?.sideB?.readers)
                .ToList()
        )
        .ToList()
 );



                            // If doorItems is null, no reader ids are added. For example, one item
                            // with two accessories plus one door with one reader per side gives 1
                            // + 2 + 2 = 5 ids.
                            siteDesignerIds.AddRange(doorItems?.Select((x) => x.piaId) ?? Enumerable.Empty<long?>());
                        }
                    }
                    else
                    {
                        if (File.Exists(importForm.FileFullName))
                        {
                            // The lowercased path is matched against the suffix from s.og. A match
                            // is parsed as settings data; any other existing file is parsed as
                            // designer data.
                            if (importForm.FileFullName.ToLower().EndsWith(s.og(-938752922)))
                            {
                                var settingsData = SiteDesignerSettings.Load(importForm.FileFullName);
                                if (settingsData?.Settings?.items?.All?.Count > 0)
                                {
                                    siteDesignerIds = settingsData.Settings?.items?.All.Select((item) => item.piaId).ToList();
                                    siteDesignerIds.AddRange(settingsData?.Settings?.items?.All
                                        .Where((item) => item.cameras != null && item.cameras.Count > 0 && item.accessories != null)
                                        .SelectMany((item) => item.accessories.Select((accessory) => accessory.piaId))
                                        .ToList());

                                    var doorItems = settingsData?.Settings?.items?.physicalAccessControllers
                                ?.Where((x) => x.doors != null)
                                .SelectMany((pa) => pa.doors.Where((v) => v.sideA?.readers?.Count > 0)
                                .SelectMany((vv) => vv.sideA?.readers))
                                .ToList();


                                    doorItems?.AddRange(
             settingsData?.Settings?.items?.physicalAccessControllers
                .Where((x) => x.doors != null)
                .SelectMany(
                    (pa) =>
                        pa.doors.Where((v) => v.sideB?.readers?.Count > 0)
                        .SelectMany((bm) => bm?.sideB?.readers)
                        .ToList()
                )
                .ToList()
         );




                                    siteDesignerIds.AddRange(doorItems?.Select((x) => x.piaId) ?? Enumerable.Empty<long?>());
                                }
                            }
                            else
                            {
                                var designerData = SiteDesignerData.Load(importForm.FileFullName);
                                if (designerData?.Children != null && designerData?.Children.Count > 0)
                                {
                                    // Designer data yields only the piaId of each child.
                                    siteDesignerIds = designerData?.Children.Select((x) => x.piaId).ToList();
                                }
                            }
                        }
                    }
                }
                if (siteDesignerIds?.Count > 0)
                {
                    // Duplicates are removed before use, so [5, 5, 7] becomes [5, 7].
                    siteDesignerIds = siteDesignerIds.Distinct().ToList();
                    chkSiteDesigner.Checked = true;
                }
            }
        }
    }
}
