/*
 * Shows a dialog where the user picks Revit views from a tree and reads back the picked views when
 * the dialog closes. The constructor stores the document and the cached site settings. On Load a
 * TreeListViewsHelper fills the tree, and nodes whose views are named in the cached maps are
 * checked again. Pressing Apply copies the checked nodes' views into SelectedViews. The button's
 * OK result then closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public class SiteDesignerConfigurationForm : DevExpress.XtraEditors.XtraForm
    {
        Autodesk.Revit.DB.Document Document;
        TreeListViewsHelper _viewsListHelper;

        /// <summary>
        /// Stays null unless Apply is clicked, so a caller that gets Cancel back finds no selection
        /// here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Autodesk.Revit.DB.View> _SelectedViews;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingList<ViewSheetSet> _viewSheetSets;

        /// <summary>
        /// Set once from the constructor and read only while Load restores the check marks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SiteDesignerSettings _cachedSites;

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
        private DevExpress.XtraEditors.SimpleButton applyButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraLayout.LayoutControlItem applyButtonItem;
        private DevExpress.XtraLayout.LayoutControlItem cancelButtonItem;
        private DevExpress.XtraLayout.EmptySpaceItem buttonsSpaceItem;
        private DevExpress.XtraLayout.EmptySpaceItem leftSpaceItem;
        private DevExpress.XtraLayout.EmptySpaceItem treeSpaceItem;
        private DevExpress.XtraLayout.LayoutControlItem viewsSelectionItem;
        public DevExpress.XtraTreeList.TreeList ViewsSelection;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first so ViewsSelection exists before the Load handler builds
        /// the helper around it.
        /// </summary>
        public SiteDesignerConfigurationForm(Autodesk.Revit.DB.Document document, SiteDesignerSettings cachedSettings)
        {
            InitializeComponent();
            Document = document;
            Cached_Set(cachedSettings);
        }

        public List<Autodesk.Revit.DB.View> SelectedViews
        {
            get { return _SelectedViews; }
            set { _SelectedViews = value; }
        }

        public BindingList<ViewSheetSet> ViewSheetSets
        {
            get { return _viewSheetSets; }
            set { _viewSheetSets = value; }
        }

        private SiteDesignerSettings Cached
        {
            get { return _cachedSites; }            
        }

        private void Cached_Set(SiteDesignerSettings value)
        {
            _cachedSites = value;            
        }


        private void SiteDesignerConfigurationForm_Load(object sender, EventArgs e)
        {

            // A new helper is built on each Load. Exclusions, included properties and ShowOthers
            // are all set before RefershView, because the tree is filled from those settings.
            _viewsListHelper = new TreeListViewsHelper(Document, ViewsSelection);


            // Set exclusions
            _viewsListHelper.ExcludedViewTypes = new List<Autodesk.Revit.DB.ViewType> {
                Autodesk.Revit.DB.ViewType.CeilingPlan,
                Autodesk.Revit.DB.ViewType.Elevation,
                Autodesk.Revit.DB.ViewType.Section,
                Autodesk.Revit.DB.ViewType.ThreeD,
                Autodesk.Revit.DB.ViewType.DraftingView,
                Autodesk.Revit.DB.ViewType.Legend,
                Autodesk.Revit.DB.ViewType.Schedule,
                Autodesk.Revit.DB.ViewType.DrawingSheet,
                Autodesk.Revit.DB.ViewType.Undefined,
            };
            _viewsListHelper.IncludedProperties = new List<string> { "Sheet Number", "Actual Sheet Number" };
            _viewsListHelper.ShowOthers = false;
            // The tree must be filled before the restore step below, since that step can only
            // check nodes that already exist.
            _viewsListHelper.RefershView(true);

            // check checked items
            Cached?.Settings?.maps?.ForEach(x =>
            {
                if (!string.IsNullOrEmpty(x.linkedId))
                {
                    // Only the text after the last colon is used as the view's UniqueId. For
                    // example "a:b:c" gives "c", and a value with no colon is used whole. A value
                    // ending in ":" gives an empty string, which the next test skips.
                    string viewUniqueId = x.linkedId.Split(':').Last();

                    if (!string.IsNullOrEmpty(viewUniqueId))
                    {
                        var treeNode = GetNodeByViewId(_viewsListHelper.TreeList, viewUniqueId);

                        if (treeNode != null)
                        {
                            // The final true argument also applies the checked state to the node's
                            // child nodes.
                            _viewsListHelper.TreeList.SetNodeCheckState(treeNode, CheckState.Checked, true);
                        }
                    }                    
                }
            });

            // Expanding runs after checking, so restored check marks are visible without the user
            // opening groups.
            _viewsListHelper.TreeList.ExpandAll();
        }

        /// <summary>
        /// Tries each root in order and returns the first match from a depth-first search, or null
        /// when no node holds a view with this ElementId.
        /// </summary>
        private TreeListNode GetNodeByViewId(TreeList treeList, ElementId viewId)
        {
            foreach (TreeListNode rootNode in treeList.Nodes)
            {
                var result = GetNodeByViewId(treeList, rootNode, viewId);

                if (result != null)
                    return result;
            }

            return null;
        }

        /// <summary>
        /// Checks this node's record first, then its children in order. A match on a parent is
        /// returned before any descendant is searched.
        /// </summary>
        private TreeListNode GetNodeByViewId(TreeList treeList, TreeListNode node, ElementId viewId)
        {
            ViewListItem data = treeList.GetDataRecordByNode(node) as ViewListItem;
            if (data != null && data.ViewObject != null && data.ViewObject.Id == viewId)
            {
                return node;
            }

            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    var result = GetNodeByViewId(treeList, childNode, viewId);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null; // Not found
        }

        /// <summary>
        /// Same root-by-root search as the ElementId overload, but it matches on the view's
        /// UniqueId string.
        /// </summary>
        private TreeListNode GetNodeByViewId(TreeList treeList, string viewUniqueId)
        {
            foreach (TreeListNode rootNode in treeList.Nodes)
            {
                var result = GetNodeByViewId(treeList, rootNode, viewUniqueId);

                if (result != null)
                    return result;
            }

            return null;
        }

        /// <summary>
        /// Nodes whose record isn't a ViewListItem, or has no ViewObject, are never matched but
        /// their children are still searched.
        /// </summary>
        private TreeListNode GetNodeByViewId(TreeList treeList, TreeListNode node, string viewUniqueId)
        {
            ViewListItem data = treeList.GetDataRecordByNode(node) as ViewListItem;
            if (data != null && data.ViewObject != null && data.ViewObject.UniqueId == viewUniqueId)
            {
                return node;
            }

            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    var result = GetNodeByViewId(treeList, childNode, viewUniqueId);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null; // Not found
        }


        /// <summary>
        /// The button's DialogResult is OK, so this runs before the dialog closes and the caller
        /// sees the filled list.
        /// </summary>
        private void Apply_Click(object sender, EventArgs e)
        {
            SelectedViews = GetCheckedViews(ViewsSelection);
        }

        /// <summary>
        /// Gathers the views of checked nodes in the tree's checked-node order. Nodes without a
        /// ViewListItem or a ViewObject are skipped, so the list may be empty but is never null.
        /// </summary>
        private List<Autodesk.Revit.DB.View> GetCheckedViews(TreeList treeList)
        {
            List<Autodesk.Revit.DB.View> result = new List<Autodesk.Revit.DB.View>();

            if (treeList.GetAllCheckedNodes() != null)
            {
                foreach (var node in treeList.GetAllCheckedNodes())
                {
                    var item = treeList.GetDataRecordByNode(node) as ViewListItem;

                    if (item != null)
                    {
                        if (item.ViewObject != null)
                        {
                            result.Add(item.ViewObject);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Frees designer components only on explicit disposal, then lets the base form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the fixed-size 598×568 layout: the tree fills the top, and Apply and Cancel sit
        /// bottom-right. BeginInit/EndInit and Suspend/ResumeLayout batch the property changes so
        /// layout is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            ViewsSelection = new DevExpress.XtraTreeList.TreeList();
            applyButton = new DevExpress.XtraEditors.SimpleButton();
            cancelButton = new DevExpress.XtraEditors.SimpleButton();
            layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            applyButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            cancelButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            buttonsSpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            leftSpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            treeSpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            viewsSelectionItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((ISupportInitialize)ViewsSelection).BeginInit();
            ((ISupportInitialize)layoutControlGroup).BeginInit();
            ((ISupportInitialize)applyButtonItem).BeginInit();
            ((ISupportInitialize)cancelButtonItem).BeginInit();
            ((ISupportInitialize)buttonsSpaceItem).BeginInit();
            ((ISupportInitialize)leftSpaceItem).BeginInit();
            ((ISupportInitialize)treeSpaceItem).BeginInit();
            ((ISupportInitialize)viewsSelectionItem).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(ViewsSelection);
            layoutControl.Controls.Add(applyButton);
            layoutControl.Controls.Add(cancelButton);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = StringTable.bwk(-1962653844);
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1040, 228, 650, 400);
            layoutControl.Root = layoutControlGroup;
            layoutControl.Size = new System.Drawing.Size(598, 568);
            layoutControl.TabIndex = 0;
            layoutControl.Text = StringTable.bwk(-1962640766);
            // 
            // ViewsSelection
            // 
            ViewsSelection.Location = new System.Drawing.Point(12, 12);
            ViewsSelection.Name = StringTable.bwk(-1962653840);
            ViewsSelection.Size = new System.Drawing.Size(574, 485);
            ViewsSelection.TabIndex = 8;
            // 
            // applyButton
            // 
            applyButton.DialogResult = DialogResult.OK;
            applyButton.Location = new System.Drawing.Point(440, 533);
            applyButton.Name = StringTable.bwk(-1962653861);
            applyButton.Size = new System.Drawing.Size(66, 23);
            applyButton.StyleController = layoutControl;
            applyButton.TabIndex = 5;
            applyButton.Text = StringTable.bwk(-1962640610);
            applyButton.Click += new EventHandler(Apply_Click);
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(520, 533);
            cancelButton.Name = StringTable.bwk(-1962640619);
            cancelButton.Size = new System.Drawing.Size(66, 23);
            cancelButton.StyleController = layoutControl;
            cancelButton.TabIndex = 6;
            cancelButton.Text = StringTable.bwk(-1962640391);
            // 
            // layoutControlGroup
            // 
            layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup.GroupBordersVisible = false;
            layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                applyButtonItem,
                cancelButtonItem,
                buttonsSpaceItem,
                leftSpaceItem,
                treeSpaceItem,
                viewsSelectionItem});
            layoutControlGroup.Name = StringTable.bwk(-1962640396);
            layoutControlGroup.Size = new System.Drawing.Size(598, 568);
            layoutControlGroup.TextVisible = false;
            // 
            // applyButtonItem
            // 
            applyButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25f);
            applyButtonItem.AppearanceItemCaption.Options.UseFont = true;
            applyButtonItem.Control = applyButton;
            applyButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            applyButtonItem.CustomizationFormText = StringTable.bwk(-1962640420);
            applyButtonItem.Location = new System.Drawing.Point(428, 521);
            applyButtonItem.MaxSize = new System.Drawing.Size(70, 27);
            applyButtonItem.MinSize = new System.Drawing.Size(70, 27);
            applyButtonItem.Name = StringTable.bwk(-1962640420);
            applyButtonItem.Size = new System.Drawing.Size(70, 27);
            applyButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            applyButtonItem.TextLocation = DevExpress.Utils.Locations.Left;
            applyButtonItem.TextSize = new System.Drawing.Size(0, 0);
            applyButtonItem.TextVisible = false;
            // 
            // cancelButtonItem
            // 
            cancelButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25f);
            cancelButtonItem.AppearanceItemCaption.Options.UseFont = true;
            cancelButtonItem.Control = cancelButton;
            cancelButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            cancelButtonItem.CustomizationFormText = StringTable.bwk(-1962640453);
            cancelButtonItem.Location = new System.Drawing.Point(508, 521);
            cancelButtonItem.MaxSize = new System.Drawing.Size(70, 27);
            cancelButtonItem.MinSize = new System.Drawing.Size(70, 27);
            cancelButtonItem.Name = StringTable.bwk(-1962640453);
            cancelButtonItem.Size = new System.Drawing.Size(70, 27);
            cancelButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            cancelButtonItem.TextLocation = DevExpress.Utils.Locations.Left;
            cancelButtonItem.TextSize = new System.Drawing.Size(0, 0);
            cancelButtonItem.TextVisible = false;
            // 
            // buttonsSpaceItem
            // 
            buttonsSpaceItem.AllowHotTrack = false;
            buttonsSpaceItem.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25f);
            buttonsSpaceItem.AppearanceItemCaption.Options.UseFont = true;
            buttonsSpaceItem.CustomizationFormText = StringTable.bwk(-1962640510);
            buttonsSpaceItem.Location = new System.Drawing.Point(498, 521);
            buttonsSpaceItem.MaxSize = new System.Drawing.Size(10, 27);
            buttonsSpaceItem.MinSize = new System.Drawing.Size(10, 27);
            buttonsSpaceItem.Name = StringTable.bwk(-1962640510);
            buttonsSpaceItem.Size = new System.Drawing.Size(10, 27);
            buttonsSpaceItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            buttonsSpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // leftSpaceItem
            // 
            leftSpaceItem.AllowHotTrack = false;
            leftSpaceItem.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25f);
            leftSpaceItem.AppearanceItemCaption.Options.UseFont = true;
            leftSpaceItem.CustomizationFormText = StringTable.bwk(-1962640492);
            leftSpaceItem.Location = new System.Drawing.Point(0, 521);
            leftSpaceItem.Name = StringTable.bwk(-1962640492);
            leftSpaceItem.Size = new System.Drawing.Size(428, 27);
            leftSpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // treeSpaceItem
            // 
            treeSpaceItem.AllowHotTrack = false;
            treeSpaceItem.Location = new System.Drawing.Point(0, 489);
            treeSpaceItem.Name = StringTable.bwk(-1962646402);
            treeSpaceItem.Size = new System.Drawing.Size(578, 32);
            treeSpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // viewsSelectionItem
            // 
            viewsSelectionItem.Control = ViewsSelection;
            viewsSelectionItem.Location = new System.Drawing.Point(0, 0);
            viewsSelectionItem.Name = StringTable.bwk(-1962653868);
            viewsSelectionItem.Size = new System.Drawing.Size(578, 489);
            viewsSelectionItem.TextSize = new System.Drawing.Size(0, 0);
            viewsSelectionItem.TextVisible = false;
            // 
            // SiteDesignerConfigurationForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(598, 568);
            Controls.Add(layoutControl);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            IconOptions.ShowIcon = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.bwk(-1962653901);
            StartPosition = FormStartPosition.CenterScreen;
            Text = StringTable.bwk(-1962653929);
            Load += new EventHandler(SiteDesignerConfigurationForm_Load);
            ((ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((ISupportInitialize)ViewsSelection).EndInit();
            ((ISupportInitialize)layoutControlGroup).EndInit();
            ((ISupportInitialize)applyButtonItem).EndInit();
            ((ISupportInitialize)cancelButtonItem).EndInit();
            ((ISupportInitialize)buttonsSpaceItem).EndInit();
            ((ISupportInitialize)leftSpaceItem).EndInit();
            ((ISupportInitialize)treeSpaceItem).EndInit();
            ((ISupportInitialize)viewsSelectionItem).EndInit();
            ResumeLayout(false);
        }

    }
}
