/*
 * Lets the user pick a folder, opens every family file found beneath it through the Revit
 * application, and gathers the family parameters into groups keyed by their group type, each
 * parameter name listed once per group. The groups live in one BindingList bound to a
 * master-detail grid, and the up and down buttons reorder parameters inside their group directly
 * in that list, which is exposed through OrderedParameters. Loading clears earlier results. The
 * bottom buttons only set the dialog result to OK or Cancel.
 */
using Autodesk.Revit.DB;
using CalviRix.Class;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;


namespace CalviRix.Forms
{
   public class frmReorderParameters : DevExpress.XtraEditors.XtraForm
   {

      #region Members
      
      /// <summary>
      /// The grid's only data source; loading clears and refills it in place instead of replacing
      /// it, so the binding made in the constructor stays valid.
      /// </summary>
      private BindingList<FamParameterGroup> orderedParameters = new BindingList<FamParameterGroup>();

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      private Autodesk.Revit.UI.ExternalCommandData externalCommandData;
      /// <summary>
      /// Set only by the browse button; text typed into Path does not update it, while loading
      /// reads Path.EditValue instead.
      /// </summary>
      private string selectedPath;
      private System.ComponentModel.IContainer components = null;
      /// <summary>
      /// Revit application used to open each family file; taken from the command data in the
      /// constructor.
      /// </summary>
      public Autodesk.Revit.ApplicationServices.Application app;
      #endregion

      #region Constructors
      /// <summary>
      /// commandData must not be null, since its Application is read right away.
      /// </summary>
      public frmReorderParameters(Autodesk.Revit.UI.ExternalCommandData commandData)
      {
         InitializeComponent();
         FontHelper.ApplyFont(this, StringTable.bwk(-1962643394));
         ExternalCommandData = commandData;
         app = ExternalCommandData.Application.Application;
         gridControl.DataSource = orderedParameters;
         // Columns are generated after the data source is set, so they come from the
         // FamParameterGroup element type.
         this.dataView.PopulateColumns();
      }

      #endregion

      #region Properties
      /// <summary>
      /// Get the value of the ExternalCommandData property
      /// </summary>
      /// <value>ExternalCommandData type</value>
      /// <returns>ExternalCommandData type</returns>
      public Autodesk.Revit.UI.ExternalCommandData ExternalCommandData
      {
         get
         {
            return externalCommandData;
         }
         set
         {
            externalCommandData = value;
         }
      }
      /// <summary>
      /// gets the value of the OrderedParameters property
      /// </summary>
      /// <value>BindingList of FamParameterGroup type</value>
      /// <returns>BindingList of FamParameterGroup type</returns>
      public BindingList<FamParameterGroup> OrderedParameters
      {
         get
         {
            return orderedParameters;
         }
      }
      /// <summary>
      /// gets the value of the variable SelectedPath
      /// </summary>
      /// <returns>string</returns>
      public string SelectedPath
      {
         get
         {
            return selectedPath;
         }
      }
      #endregion

      #region Methods

      private void Path_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
      {
         var buttonEdit = (DevExpress.XtraEditors.ButtonEdit)sender;
         var button = e.Button;
         // Only the ellipsis button opens the folder browser; on Cancel the field and selectedPath
         // stay unchanged.
         if (button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
         {
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
               Path.EditValue = folderBrowserDialog.SelectedPath;
               selectedPath = folderBrowserDialog.SelectedPath;
            }
         }
      }

      private void Path_EditValueChanged(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Groups and parameters keep the order in which they are first met across files. Example:
      /// file A has Width in one group and file B has Width and Height in the same group, giving
      /// one group holding Width then Height. An exception while opening a file leaves whatever was
      /// gathered so far in the list.
      /// </summary>
      private void GetOrderedParameters_FromPath(string path)
      {
         OrderedParameters.Clear();
         var paramGroup = default(FamParameterGroup);
         var param = default(FamParameter);
         DirectoryInfo dirInfo = new DirectoryInfo(path);
         var familyFiles = Utils.GetFamilyFiles(dirInfo, SearchOption.AllDirectories);
         foreach (FileInfo file in familyFiles)
         {
            Autodesk.Revit.DB.Document doc = app.OpenDocumentFile(file.FullName);
            try
            {
               var famMgr = doc.FamilyManager;
               foreach (Autodesk.Revit.DB.FamilyParameter parameter in famMgr.GetParameters())
               {
                  // Groups are matched by the TypeId string of the parameter's group type, so the
                  // same group from different files merges into one entry.
                  paramGroup = OrderedParameters.Where(x => x.builtInParameterGroup.TypeId == parameter.Definition.GetGroupTypeId().TypeId).FirstOrDefault();
                  if (paramGroup == null)
                  {
                     paramGroup = new FamParameterGroup() { builtInParameterGroup = parameter.Definition.GetGroupTypeId() };
                     OrderedParameters.Add(paramGroup);
                  }

                  // Within a group, parameters are matched by name only, so a name seen in several
                  // files appears once.
                  param = paramGroup.parameters.Where(x => x.Name == parameter.Definition.Name).FirstOrDefault();
                  if (param == null)
                  {
                     param = new FamParameter() { Name = parameter.Definition.Name };
                     paramGroup.parameters.Add(param);
                  }
               }
            }
            finally
            {
               // Closes without saving, and runs even if reading the parameters throws, so no
               // family document stays open.
               doc.Close(false);
            }

         }

      }

      private void getPathParamsButton_Click(object sender, EventArgs e)
      {

         // Loads only when the field holds a path to an existing directory; otherwise the click
         // does nothing.
         if (!string.IsNullOrEmpty(Path.EditValue?.ToString()) && Directory.Exists(Path.EditValue.ToString()))
         {
            GetOrderedParameters_FromPath(Path.EditValue.ToString());
         }
      }


      private void moveUpButton_Click(object sender, EventArgs e)
      {
         // Works on the open detail view of the focused master row; with no detail open this is
         // null and nothing moves.
         var columnView = (ColumnView)dataView.GetDetailView(dataView.FocusedRowHandle, 0);
         if (columnView == null)
         {
            return;
         }

         var focusRow = columnView.FocusedRowHandle;
         // The first row cannot move up.
         if (focusRow <= 0)
         {
            return;
         }

         var param = columnView.GetRow(focusRow) as FamParameter;
         if (param == null)
         {
            return;
         }

         // The owning group is found by reference, since the row object is the same instance held
         // in the group's list.
         var famGroup = OrderedParameters.Where(x => x.parameters.Contains(param)).FirstOrDefault();
         var curIndex = famGroup.parameters.IndexOf(param);
         if (curIndex <= 0)
         {
            return;
         }

         famGroup.parameters.RemoveAt(curIndex);
         // Example: [A,B,C] with C at index 2, removal gives [A,B] and insertion at 1 gives
         // [A,C,B].
         famGroup.parameters.Insert(curIndex - 1, param);
         // Focus follows the moved row so repeated clicks keep moving the same parameter.
         columnView.FocusedRowHandle = focusRow - 1;
      }


      private void moveDownButton_Click(object sender, EventArgs e)
      {
         var columnView = (ColumnView)dataView.GetDetailView(dataView.FocusedRowHandle, 0);
         if (columnView == null)
         {
            return;
         }

         var focusRow = columnView.FocusedRowHandle;
         // The last row cannot move down.
         if (focusRow >= columnView.DataRowCount - 1)
         {
            return;
         }

         var param = columnView.GetRow(focusRow) as FamParameter;
         if (param == null)
         {
            return;
         }

         var famGroup = OrderedParameters.Where(x => x.parameters.Contains(param)).FirstOrDefault();
         var curIndex = famGroup.parameters.IndexOf(param);
         if (curIndex >= famGroup.parameters.Count - 1)
         {
            return;
         }

         // Inserting before removing keeps the indexes simple. Example: [A,B,C] with A at index 0,
         // insertion at 2 gives [A,B,A,C] and removal at 0 gives [B,A,C].
         famGroup.parameters.Insert(curIndex + 2, param);
         famGroup.parameters.RemoveAt(curIndex);
         columnView.FocusedRowHandle = focusRow + 1;
      }


      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }
      /// <summary>
      /// Lays out the folder field and load button on top, the grid with the up and down buttons to
      /// its right, and OK and Cancel at the bottom, and wires each click handler.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReorderParameters));
         layoutControl = new DevExpress.XtraLayout.LayoutControl();
         moveDownButton = new DevExpress.XtraEditors.SimpleButton();
         moveUpButton = new DevExpress.XtraEditors.SimpleButton();
         getPathParamsButton = new DevExpress.XtraEditors.SimpleButton();
         gridControl = new DevExpress.XtraGrid.GridControl();
         dataView = new DevExpress.XtraGrid.Views.Grid.GridView();
         simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
         simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
         Path = new DevExpress.XtraEditors.ButtonEdit();
         layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
         layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
         layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
         emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
         emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
         layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
         layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
         layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
         layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
         emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
         layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
         folderBrowserDialog = new FolderBrowserDialog();
         ((System.ComponentModel.ISupportInitialize)(layoutControl)).BeginInit();
         layoutControl.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(gridControl)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataView)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(Path.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
         SuspendLayout();
         // 
         // layoutControl
         // 
         layoutControl.AllowCustomization = false;
         layoutControl.Controls.Add(this.moveDownButton);
         layoutControl.Controls.Add(this.moveUpButton);
         layoutControl.Controls.Add(this.getPathParamsButton);
         layoutControl.Controls.Add(gridControl);
         layoutControl.Controls.Add(this.simpleButton2);
         layoutControl.Controls.Add(this.simpleButton1);
         layoutControl.Controls.Add(this.Path);
         layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
         layoutControl.Location = new System.Drawing.Point(0, 0);
         layoutControl.Name = StringTable.bwk(-1962640766);
         layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(959, 66, 450, 400);
         layoutControl.Root = layoutControlGroup1;
         layoutControl.Size = new System.Drawing.Size(707, 430);
         layoutControl.TabIndex = 0;
         layoutControl.Text = StringTable.bwk(-1962640766);
         // 
         // moveDownButton
         // 
         moveDownButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
         moveDownButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject(StringTable.bwk(-1962501857));
         moveDownButton.Location = new System.Drawing.Point(655, 96);
         moveDownButton.Name = StringTable.bwk(-1962501643);
         moveDownButton.Size = new System.Drawing.Size(40, 38);
         moveDownButton.StyleController = layoutControl;
         moveDownButton.TabIndex = 10;
         moveDownButton.Click += new EventHandler(moveDownButton_Click);
         // 
         // moveUpButton
         // 
         moveUpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
         moveUpButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject(StringTable.bwk(-1962501666));
         moveUpButton.Location = new System.Drawing.Point(655, 54);
         moveUpButton.Name = StringTable.bwk(-1962501706);
         moveUpButton.Size = new System.Drawing.Size(40, 38);
         moveUpButton.StyleController = layoutControl;
         moveUpButton.TabIndex = 9;
         moveUpButton.Click += new EventHandler(moveUpButton_Click);
         // 
         // getPathParamsButton
         // 
         getPathParamsButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
         getPathParamsButton.Location = new System.Drawing.Point(496, 28);
         getPathParamsButton.Name = StringTable.bwk(-1962501735);
         getPathParamsButton.Size = new System.Drawing.Size(199, 22);
         getPathParamsButton.StyleController = layoutControl;
         getPathParamsButton.TabIndex = 8;
         getPathParamsButton.Text = StringTable.bwk(-1962501525);
         getPathParamsButton.Click += new EventHandler(getPathParamsButton_Click);
         // 
         // gridControl
         // 
         gridControl.Location = new System.Drawing.Point(12, 54);
         gridControl.MainView = dataView;
         gridControl.Name = StringTable.bwk(-1962667379);
         gridControl.Size = new System.Drawing.Size(639, 337);
         gridControl.TabIndex = 7;
         gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { dataView });
         // 
         // dataView
         // 
         this.dataView.GridControl = gridControl;
         this.dataView.Name = StringTable.bwk(-1962667374);
         // 
         // simpleButton2
         // 
         simpleButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
         simpleButton2.Location = new System.Drawing.Point(549, 395);
         simpleButton2.Name = StringTable.bwk(-1962646021);
         simpleButton2.Size = new System.Drawing.Size(66, 23);
         simpleButton2.StyleController = layoutControl;
         simpleButton2.TabIndex = 5;
         simpleButton2.Text = StringTable.bwk(-1962502059);
         // 
         // simpleButton1
         // 
         simpleButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         simpleButton1.Location = new System.Drawing.Point(629, 395);
         simpleButton1.Name = StringTable.bwk(-1962640619);
         simpleButton1.Size = new System.Drawing.Size(66, 23);
         simpleButton1.StyleController = layoutControl;
         simpleButton1.TabIndex = 6;
         simpleButton1.Text = StringTable.bwk(-1962640391);
         // 
         // Path
         // 
         Path.Location = new System.Drawing.Point(12, 28);
         Path.Name = StringTable.bwk(-1962636473);
         Path.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
         Path.Size = new System.Drawing.Size(480, 20);
         Path.StyleController = layoutControl;
         Path.TabIndex = 0;
         Path.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(Path_ButtonClick);
         Path.EditValueChanged += new EventHandler(Path_EditValueChanged);
         // 
         // layoutControlGroup1
         // 
         layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
         layoutControlGroup1.GroupBordersVisible = false;
         layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem10, emptySpaceItem2, emptySpaceItem3, layoutControlItem5, layoutControlItem15, layoutControlItem16, layoutControlItem8, emptySpaceItem4, layoutControlItem11 });
         layoutControlGroup1.Name = StringTable.bwk(-1962640396);
         layoutControlGroup1.Size = new System.Drawing.Size(707, 430);
         layoutControlGroup1.TextVisible = false;
         // 
         // layoutControlItem1
         // 
         layoutControlItem1.Control = simpleButton2;
         layoutControlItem1.CustomizationFormText = StringTable.bwk(-1962640420);
         layoutControlItem1.Location = new System.Drawing.Point(537, 383);
         layoutControlItem1.MaxSize = new System.Drawing.Size(70, 27);
         layoutControlItem1.MinSize = new System.Drawing.Size(70, 27);
         layoutControlItem1.Name = StringTable.bwk(-1962640420);
         layoutControlItem1.Size = new System.Drawing.Size(70, 27);
         layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
         layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
         layoutControlItem1.TextVisible = false;
         // 
         // layoutControlItem10
         // 
         layoutControlItem10.Control = simpleButton1;
         layoutControlItem10.CustomizationFormText = StringTable.bwk(-1962640453);
         layoutControlItem10.Location = new System.Drawing.Point(617, 383);
         layoutControlItem10.MaxSize = new System.Drawing.Size(70, 27);
         layoutControlItem10.MinSize = new System.Drawing.Size(70, 27);
         layoutControlItem10.Name = StringTable.bwk(-1962640453);
         layoutControlItem10.Size = new System.Drawing.Size(70, 27);
         layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
         layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
         layoutControlItem10.TextVisible = false;
         // 
         // emptySpaceItem2
         // 
         emptySpaceItem2.AllowHotTrack = false;
         emptySpaceItem2.CustomizationFormText = StringTable.bwk(-1962640510);
         emptySpaceItem2.Location = new System.Drawing.Point(607, 383);
         emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 27);
         emptySpaceItem2.MinSize = new System.Drawing.Size(10, 27);
         emptySpaceItem2.Name = StringTable.bwk(-1962640510);
         emptySpaceItem2.Size = new System.Drawing.Size(10, 27);
         emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
         // 
         // emptySpaceItem3
         // 
         emptySpaceItem3.AllowHotTrack = false;
         emptySpaceItem3.CustomizationFormText = StringTable.bwk(-1962640492);
         emptySpaceItem3.Location = new System.Drawing.Point(0, 383);
         emptySpaceItem3.Name = StringTable.bwk(-1962640492);
         emptySpaceItem3.Size = new System.Drawing.Size(537, 27);
         emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
         // 
         // layoutControlItem5
         // 
         layoutControlItem5.Control = Path;
         layoutControlItem5.CustomizationFormText = StringTable.bwk(-1962492364);
         layoutControlItem5.Location = new System.Drawing.Point(0, 0);
         layoutControlItem5.Name = StringTable.bwk(-1962635697);
         layoutControlItem5.Size = new System.Drawing.Size(484, 42);
         layoutControlItem5.Text = StringTable.bwk(-1962492364);
         layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
         layoutControlItem5.TextSize = new System.Drawing.Size(59, 13);
         // 
         // layoutControlItem15
         // 
         layoutControlItem15.Control = gridControl;
         layoutControlItem15.Location = new System.Drawing.Point(0, 42);
         layoutControlItem15.Name = StringTable.bwk(-1962653868);
         layoutControlItem15.Size = new System.Drawing.Size(643, 341);
         layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
         layoutControlItem15.TextVisible = false;
         // 
         // layoutControlItem16
         // 
         layoutControlItem16.Control = getPathParamsButton;
         layoutControlItem16.Location = new System.Drawing.Point(484, 0);
         layoutControlItem16.Name = StringTable.bwk(-1962636398);
         layoutControlItem16.Size = new System.Drawing.Size(203, 42);
         layoutControlItem16.Text = StringTable.bwk(-1962640326);
         layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Top;
         layoutControlItem16.TextSize = new System.Drawing.Size(59, 13);
         // 
         // layoutControlItem8
         // 
         layoutControlItem8.Control = moveUpButton;
         layoutControlItem8.Location = new System.Drawing.Point(643, 42);
         layoutControlItem8.Name = StringTable.bwk(-1962637131);
         layoutControlItem8.Size = new System.Drawing.Size(44, 42);
         layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
         layoutControlItem8.TextVisible = false;
         // 
         // emptySpaceItem4
         // 
         emptySpaceItem4.AllowHotTrack = false;
         emptySpaceItem4.CustomizationFormText = StringTable.bwk(-1962640492);
         emptySpaceItem4.Location = new System.Drawing.Point(643, 126);
         emptySpaceItem4.Name = StringTable.bwk(-1962646402);
         emptySpaceItem4.Size = new System.Drawing.Size(44, 257);
         emptySpaceItem4.Text = StringTable.bwk(-1962640492);
         emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
         // 
         // layoutControlItem11
         // 
         layoutControlItem11.Control = moveDownButton;
         layoutControlItem11.Location = new System.Drawing.Point(643, 84);
         layoutControlItem11.Name = StringTable.bwk(-1962637026);
         layoutControlItem11.Size = new System.Drawing.Size(44, 42);
         layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
         layoutControlItem11.TextVisible = false;
         // 
         // frmReorderParameters
         // 
         AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         ClientSize = new System.Drawing.Size(707, 430);
         this.Controls.Add(layoutControl);
         this.Name = StringTable.bwk(-1962501536);
         this.Text = StringTable.bwk(-1962639908);
         ((System.ComponentModel.ISupportInitialize)(layoutControl)).EndInit();
         layoutControl.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(gridControl)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataView)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(Path.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
         ResumeLayout(false);

      }

      private DevExpress.XtraLayout.LayoutControl layoutControl;
      private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
      private DevExpress.XtraEditors.SimpleButton simpleButton2;
      private DevExpress.XtraEditors.SimpleButton simpleButton1;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
      private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
      private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
      /// <summary>
      /// Holds the folder path that the load button reads.
      /// </summary>
      public DevExpress.XtraEditors.ButtonEdit Path;
      private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
      private DevExpress.XtraGrid.GridControl gridControl;
      private DevExpress.XtraGrid.Views.Grid.GridView dataView;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
      private DevExpress.XtraEditors.SimpleButton getPathParamsButton;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
      private DevExpress.XtraEditors.SimpleButton moveUpButton;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
      private DevExpress.XtraEditors.SimpleButton moveDownButton;
      private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;

      #endregion
   }
}
