/*
 * Event handlers for a ribbon form that lists ProductNew items in a WinExplorerView, adjusts range
 * and step controls, switches unit display and fetches an online configuration. Most navigation,
 * range and step changes end in a call to dci, so that method runs again after every such edit.
 * Static state such as OnlineConfig and metricDisplay is written here and read by other parts of
 * the class. Settings changed through the form are kept in PelteDex.RenraBex.Settings and saved
 * when the form closes.
 */
namespace PelteDex
{
  using Autodesk.Revit.DB;
  using Autodesk.Revit.UI;
  using PelteDex;
  using PelteDex.RenraBex;
  using PelteDex.Properties;
  using TelnoBex;
  using TelnoBex.Classes;
  using DevExpress.Utils;
  using DevExpress.XtraBars;
  using DevExpress.XtraBars.Docking2010;
  using DevExpress.XtraBars.Ribbon;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.ButtonPanel;
  using DevExpress.XtraEditors.ButtonsPanelControl;
  using DevExpress.XtraEditors.Controls;
  using DevExpress.XtraEditors.Repository;
  using DevExpress.XtraGrid.Columns;
  using DevExpress.XtraGrid.Views.Base;
  using DevExpress.XtraGrid.Views.WinExplorer;
  using DevExpress.XtraLayout;
  using DevExpress.XtraTreeList.Columns;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing;
  using System.Linq;
  using System.Reflection;
  using System.Windows.Forms;

  #nullable disable

  public partial class xtraExporerView : RibbonForm
  {
    private void hlnkBrowseFolder_HyperlinkClick(
      object sender,
      HyperlinkClickEventArgs e)
    {
      // The link target always comes from cwk.Tag, not from the clicked text, so that Tag must be
      // set to a non-null path or address before the link is clicked.
      e.Link = this.cwk.Tag.ToString();
      Process.Start(e.Link);
    }

    /// <summary>
    /// Undoes the fixed border and hidden caption buttons set in xtraExporerView_Activated, then
    /// saves settings, including the OverwriteSharedFamilies value written by its checkbox handler.
    /// </summary>
    private void xtraExporerView_FormClosing(object sender, CancelEventArgs e)
    {
      this.FormBorderStyle = FormBorderStyle.Sizable;
      this.MaximizeBox = true;
      this.MinimizeBox = true;
      PelteDex.RenraBex.Settings.Save();
    }

    private void rangeTrackBarControl_MouseDown(object sender, EventArgs e)
    {
      this.dci();
    }

    private void rangeTrackBarControl_MouseUp(object sender, EventArgs e)
    {
      this.dci();
    }

    private void barButtonSFFrequency_ItemClick(
      object sender,
      ItemClickEventArgs e)
    {
    }

    private void onlineToolTipFamiliesDisplay_CloseUp(
      object sender,
      EventArgs e)
    {
    }

    private void winExplorerView1_MouseLeave(object sender, MouseEventArgs e)
    {
      // A zero MaxSize removes the size cap that MouseEnter puts on both layout items.
      Size size = new Size(0, 0);
      this.bmr.MaxSize = size;
      ((BaseLayoutItem) this.bmg).MaxSize = size;
    }

    private void winExplorerView1_MouseEnter(object sender, MouseEventArgs e)
    {
      // Pins each layout item's maximum to its current size while the pointer is over the view, so
      // neither item can grow until the pointer leaves.
      Size size1 = ((BaseLayoutItem) this.bmr).Size;
      Size size2 = ((BaseLayoutItem) this.bmg).Size;
      ((BaseLayoutItem) this.bmr).MaxSize = size1;
      ((BaseLayoutItem) this.bmg).MaxSize = size2;
    }

    private void barButtonItemRefreshOnline_ItemClick(
      object sender,
      ItemClickEventArgs e)
    {
      // Both registry reads may return null. A missing valueObject is passed on as null, so the
      // config comes from its default address, and registryValue is passed to czi unchecked.
      object registryValue = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "Token");
      object valueObject = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "RegistryValue");
      string response = string.Empty;
      Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
      // Asks for a client_credentials token with the catalog.read scope, then the config call
      // fills keyValuePairs through its ref argument.
      xtraExporerView.OnlineConfig = API.GetConfig(API.GetToken("client_credentials", "catalog.read", PelteDex.Properties.Settings.Default.apiTokenURL), ref response, Global.apiConfigURL, xtraExporerView.bkx, "AXISDevKey", ref keyValuePairs, valueObject?.ToString());
      // Only a non-empty keyValuePairs is passed to bl.ok, tagged with this type's full name and
      // this method's name.
      if (keyValuePairs.Count > 0)
        bl.ok("WebAPI Config->Core API Call", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " : " + MethodBase.GetCurrentMethod()?.Name, keyValuePairs, null);
      // czi runs before the null check, so it can receive a null OnlineConfig.
      this.czi(xtraExporerView.OnlineConfig, registryValue);
      // cww is shown only when no config came back and hidden once one is loaded.
      if (xtraExporerView.OnlineConfig == null)
        this.cww.Visibility = BarItemVisibility.Always;
      else
        this.cww.Visibility = BarItemVisibility.Never;
    }

    private void spnNavFrequency_ValueChanged(object sender, EventArgs e)
    {
      // Copies the chosen range into the two separate values before dci runs. For example, a range
      // of 2 to 8 sets cxa to 2 and cwz to 8.
      this.cxa.Value = this.cwx.Value.Minimum;
      this.cwz.Value = this.cwx.Value.Maximum;
      this.dci();
    }

    private void rangeTrackBarControl_ValueChanged(object sender, EventArgs e)
    {
      this.dci();
    }

    private void spnNavStepSize_ValueChanged(object sender, EventArgs e)
    {
      this.dci();
    }

    private void OnNavigationValueChanged(object sender, EventArgs e)
    {
      this.dci();
    }

    private void groupControlButtons_ButtonClick(
      object sender,
      DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e)
    {
      // Each button in this group needs a non-null Tag, and only the button tagged NewTag-Imperial
      // goes past this point.
      GroupBoxButton groupBoxButton = e.Button as GroupBoxButton;
      if (!groupBoxButton.Tag.ToString().Equals("NewTag-Imperial"))
        return;
      groupBoxButton.Caption = "Imperial";
      ((LayoutControl) ((BaseLayoutItem) (sender as LayoutControlGroup)).Owner).LayoutChanged();
      // The static flag is cleared before czn runs, so czn sees the Imperial setting.
      xtraExporerView.metricDisplay = false;
      this.czn();
    }

    private void ckSFLocation_CheckedChanged(object sender, EventArgs e)
    {
      // cxd and cwz are enabled only while cxn is checked, and dci runs after they change.
      this.cxd.Enabled = this.cxn.Checked;
      this.cwz.Enabled = this.cxn.Checked;
      this.dci();
    }

    private void OnOptionChanged(
      object sender,
      EventArgs e)
    {
    }

    private void OnOnlineCatalogDisplayChanged(BarButtonItem button, bool visible)
    {
      // The first SuperTip item must be a ToolTipTitleItem. Its text names the action the next
      // click will take, so a hidden catalog reads Show Online Catalog.
      if (!visible)
        ((ToolTipTitleItem) button.SuperTip.Items[0]).Text = "Show Online Catalog";
      else
        ((ToolTipTitleItem) button.SuperTip.Items[0]).Text = "Hide Online Catalog";
    }

    private void barLargeButtonPin_ItemClick(object sender, ItemClickEventArgs e)
    {
    }

    private void barLargeButtonPin1_ItemClick_1(object sender, ItemClickEventArgs e)
    {
    }

    private void OnButtonEnableScheduleParameters_CheckedChanged(
      object sender,
      EventArgs e)
    {
    }

    private void OnRenraBex_CustomDrawItemGroup(
      object sender,
      WinExplorerViewCustomDrawGroupItemEventArgs e)
    {
      // The color is set before the draw calls, so group captions are drawn in black.
      e.AppearanceText.ForeColor = System.Drawing.Color.FromKnownColor(KnownColor.Black);
      e.DrawGroupBackground();
      e.DrawGroupCaption();
      e.DrawGroupCaptionButton();
      e.DrawGroupCaptionLine();
      e.AppearanceText.Font = new Font("Segoe UI", e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
      // Marks the group as drawn so the view skips its own drawing.
      e.Handled = true;
    }

    private void xtraExporerView_Activated(object sender, EventArgs e)
    {
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
    }

    private void lueDisplayUnits_CustomDisplayText(
      object sender,
      CustomDisplayTextEventArgs e)
    {
      this.FutureValue_CustomDisplayText(e);
      // Runs after FutureValue_CustomDisplayText, so e.DisplayText already holds the computed
      // label.
      if (this.CommandData == null || e.Value == null || !e.Value.ToString().Equals("Future"))
        return;
      // The editor's data source must be a BindingList of DisplayUnits, because a null result here
      // would throw in the query.
      BindingList<DisplayUnits> dataSource = this.cjh.Properties.DataSource as BindingList<DisplayUnits>;
      DisplayUnits displayUnits = dataSource.Where<DisplayUnits>((Func<DisplayUnits, bool>) (p => p.Value.Equals("Future"))).FirstOrDefault<DisplayUnits>();
      if (displayUnits == null)
        return;
      // Stores the computed label on the Future entry so the list shows the same text as the edit
      // box.
      displayUnits.DisplayName = e.DisplayText.ToString();
    }

    /// <summary>
    /// For the Future value, shows the unit system the active document is not using: an Imperial
    /// document shows Metric and a Metric one shows Imperial. Other unit systems, a missing
    /// document or any exception leave the text as it was.
    /// </summary>
    private void FutureValue_CustomDisplayText(CustomDisplayTextEventArgs e)
    {
      try
      {
        if (this.CommandData == null || e.Value == null || !e.Value.ToString().Equals("Future"))
          return;
        Document document = this.CommandData.Application.ActiveUIDocument?.Document;
        if (document == null)
          return;
        DisplayUnit displayUnitSystem = document.DisplayUnitSystem;
        if (displayUnitSystem == DisplayUnit.IMPERIAL)
          e.DisplayText = "Metric";
        else if (displayUnitSystem == DisplayUnit.METRIC)
          e.DisplayText = "Imperial";
      }
      catch (Exception)
      {
      }
    }

    private void lueDisplayUnits_CustomDisplayText_1(
      object sender,
      CustomDisplayTextEventArgs e)
    {
      // Same steps as lueDisplayUnits_CustomDisplayText, but the entry is matched with the ==
      // operator.
      this.FutureValue_CustomDisplayText(e);
      if (this.CommandData == null || e.Value == null || !e.Value.ToString().Equals("Future"))
        return;
      BindingList<DisplayUnits> dataSource = this.cjh.Properties.DataSource as BindingList<DisplayUnits>;
      DisplayUnits displayUnits = dataSource.Where<DisplayUnits>((Func<DisplayUnits, bool>) (p => p.Value == "Future")).FirstOrDefault<DisplayUnits>();
      if (displayUnits == null)
        return;
      displayUnits.DisplayName = e.DisplayText.ToString();
    }

    private void lueDisplayUnits_EditValueChanged(object sender, EventArgs e)
    {
      this.dcj(sender, e);
      // Refreshing the editor recomputes its custom display text after dcj has run.
      this.cjh.Refresh();
    }

    private void xtraExporerView_ThumbnailRecycling(
      object sender,
      ThumbnailImageEventArgs e)
    {
      // Waits on the calling thread until at least 20 ms have passed before returning.
      Stopwatch stopwatch = new Stopwatch();
      stopwatch.Start();
      do
      {
      }
      while (stopwatch.ElapsedMilliseconds < 20L);
      stopwatch.Stop();
    }

    private void UpdateRevitItemsToFuture(BindingList<ProductNew> items, long ver)
    {
      // The matches are copied with ToList before removal, since removing from the BindingList
      // while it is being enumerated would throw.
      foreach (ProductNew productNew in items.Where<ProductNew>((Func<ProductNew, bool>) (x => bg.doesProductGetCulled(ver, x))).ToList<ProductNew>())
        items.Remove(productNew);
    }

    private void OnMainView_CustomSort(object sender, CustomColumnSortEventArgs e)
    {
      // Only sorts raised by a WinExplorerView are changed. Both rows must be ProductNew with
      // non-null Name and Category values.
      if (!(sender is WinExplorerView))
        return;
      ProductNew productNew1 = e.RowObject1 as ProductNew;
      ProductNew productNew2 = e.RowObject2 as ProductNew;
      // Columns other than name and category get no Result but are still marked as handled below.
      if (!e.Column.FieldName.ToLower().Equals("name"))
      {
        if (e.Column.FieldName.ToLower().Equals("category"))
        {
          string category1 = productNew1.Category;
          string category2 = productNew2.Category;
          // Categories containing Schedule sort before all others. Two Schedule categories, or two
          // others, use Comparer.Default, which is culture-aware.
          if (category1.Contains("Schedule") && category2.Contains("Schedule"))
            e.Result = Comparer.Default.Compare((object) category1, (object) category2);
          else if (category1.Contains("Schedule"))
            e.Result = -1;
          else if (category2.Contains("Schedule"))
            e.Result = 1;
          else
            e.Result = Comparer.Default.Compare((object) category1, (object) category2);
        }
      }
      else
      {
        string name1 = productNew1.Name;
        string name2 = productNew2.Name;
        // Names containing Future sort after all others. For example, Pipe against Future Pipe
        // gives -1, so Pipe comes first. The Contains checks are case-sensitive.
        if (name1.Contains("Future") && name2.Contains("Future"))
          e.Result = Comparer.Default.Compare((object) name1, (object) name2);
        else if (name1.Contains("Future"))
          e.Result = 1;
        else if (name2.Contains("Future"))
        {
          e.Result = -1;
        }
        else
        {
          e.Result = Comparer.Default.Compare((object) name1, (object) name2);
        }
      }
      e.Handled = true;
    }

    private void barButtonExpandAllGroups_ItemClick(
      object sender,
      ItemClickEventArgs e)
    {
      this.bma.ExpandAllGroups();
    }

    private void barButtonCollapseAllGroups_ItemClick(
      object sender,
      ItemClickEventArgs e)
    {
      this.bma.CollapseAllGroups();
    }

    private void ckbxOverwriteSharedFamilies_CheckedChanged(
      object sender,
      EventArgs e)
    {
      // The value is only held in Settings here and is written out by Settings.Save when the form
      // closes.
      PelteDex.RenraBex.Settings.OverwriteSharedFamilies = this.cyy.Checked;
    }

    protected override void Dispose(bool disposing)
    {
      // blv is disposed only on an explicit Dispose, not from a finalizer, and before the base
      // form releases its own resources.
      if (disposing && this.blv != null)
        this.blv.Dispose();
      base.Dispose(disposing);
    }
  }
}
