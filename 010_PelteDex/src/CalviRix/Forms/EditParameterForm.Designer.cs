using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CalviRix.Class;
using CalviRix.Class.Extensions;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace CalviRix.Forms
{
    partial class EditParameterForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            LC = new DevExpress.XtraLayout.LayoutControl();
            dataLayoutControl1 = new DevExpress.XtraDataLayout.DataLayoutControl();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            SimpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            SimpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            Root1 = new DevExpress.XtraLayout.LayoutControlGroup();
            LayoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            LayoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            LayoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            EmptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            EmptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)LC).BeginInit();
            LC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataLayoutControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmptySpaceItem2).BeginInit();
            this.SuspendLayout();
            LC.Controls.Add(dataLayoutControl1);
            LC.Controls.Add(SimpleButton1);
            LC.Controls.Add(SimpleButton2);
            LC.Dock = System.Windows.Forms.DockStyle.Fill;
            LC.Location = new System.Drawing.Point(0, 0);
            LC.Name = "LayoutControl1";
            LC.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(977, 300, 650, 400);
            LC.Root = Root1;
            LC.Size = new System.Drawing.Size(665, 552);
            LC.TabIndex = 0;
            LC.Text = "LayoutControl1";
            dataLayoutControl1.Location = new System.Drawing.Point(12, 12);
            dataLayoutControl1.Name = "DataLayoutControl1";
            dataLayoutControl1.Root = Root;
            dataLayoutControl1.Size = new System.Drawing.Size(641, 501);
            dataLayoutControl1.TabIndex = 4;
            dataLayoutControl1.Text = "DataLayoutControl1";
            dataLayoutControl1.FieldRetrieved += delegate(object sender, DevExpress.XtraDataLayout.FieldRetrievedEventArgs e)
                                                                                                        {
                                                                                                            if (e.FieldName == "DefinitionGroup")
                                                                                                            {
                                                                                                                if (e.RepositoryItem is RepositoryItemComboBox repositoryItemComboBox)
                                                                                                                {
                                                                                                                    // добавляем значения из групп общего файла параметров
                                                                                                                    _sharedParameterFile = _document.Application.AccessOrCreateSharedParameterFile(true);
                                                                                                                    foreach (var item in _sharedParameterFile.Groups)
                                                                                                                    {
                                                                                                                        repositoryItemComboBox.Items.Add(item.Name);
                                                                                                                    }
                                                                                                                    repositoryItemComboBox.Sorted = true;
                                                                                                                    repositoryItemComboBox.TextEditStyle = TextEditStyles.HideTextEditor;

                                                                                                                    repositoryItemComboBox.SelectedValueChanged += (s, r) =>
                                                                                                                                                                   {
                                                                                                                                                                       var sharedFamilyParameterData = ParameterDataBase as SharedFamilyParameterData;
                                                                                                                                                                       if (sharedFamilyParameterData == null)
                                                                                                                                                                       {
                                                                                                                                                                           return;
                                                                                                                                                                       }
                                                                                                                                                                       var comboBoxEdit = s as ComboBoxEdit;
                                                                                                                                                                       if (comboBoxEdit == null)
                                                                                                                                                                       {
                                                                                                                                                                           return;
                                                                                                                                                                       }
                                                                                                                                                                       var editor = _definitionNameRepositoryItemComboBox;
                                                                                                                                                                       if (editor == null)
                                                                                                                                                                       {
                                                                                                                                                                           return;
                                                                                                                                                                       }
                                                                                                                                                                       var file = _sharedParameterFile;
                                                                                                                                                                       if (file == null)
                                                                                                                                                                       {
                                                                                                                                                                           return;
                                                                                                                                                                       }
                                                                                                                                                                       var @group = _sharedParameterFile.Groups.Where(item => item.Name == sharedFamilyParameterData.DefinitionGroup).FirstOrDefault();
                                                                                                                                                                       if (@group == null)
                                                                                                                                                                       {
                                                                                                                                                                           return;
                                                                                                                                                                       }
                                                                                                                                                                       editor.Items.Clear();
                                                                                                                                                                       foreach (var item in group.Definitions)
                                                                                                                                                                       {
                                                                                                                                                                           editor.Items.Add(item.Name);
                                                                                                                                                                       }
                                                                                                                                                                       editor.Sorted = true;
                                                                                                                                                                       // проверка существующего имени
                                                                                                                                                                       var foundDefinition = group.Definitions.Where(item => item.Name == sharedFamilyParameterData.DefinitionName).FirstOrDefault();
                                                                                                                                                                       if (foundDefinition != null)
                                                                                                                                                                       {
                                                                                                                                                                           if (foundDefinition != null)
                                                                                                                                                                           {
                                                                                                                                                                               sharedFamilyParameterData.FamilyDefinition = foundDefinition as ExternalDefinition;
                                                                                                                                                                               sharedFamilyParameterData.Guid = sharedFamilyParameterData.FamilyDefinition.GUID;
                                                                                                                                                                               editor.BeginUpdate();
                                                                                                                                                                               sharedFamilyParameterData.DefinitionName = foundDefinition.Name;
                                                                                                                                                                               editor.EndUpdate();
                                                                                                                                                                               comboBoxEdit.Refresh();
                                                                                                                                                                               dataLayoutControl1.Refresh();
                                                                                                                                                                           }
                                                                                                                                                                       }
                                                                                                                                                                   };
                                                                                                                }
                                                                                                            }
                                                                                                            if (e.FieldName == "DefinitionName")
                                                                                                            {
                                                                                                                if (e.RepositoryItem is RepositoryItemComboBox repositoryItemComboBox)
                                                                                                                {
                                                                                                                    repositoryItemComboBox.TextEditStyle = TextEditStyles.HideTextEditor;
                                                                                                                    _definitionNameRepositoryItemComboBox = repositoryItemComboBox;
                                                                                                                    _definitionNameRepositoryItemComboBox.SelectedValueChanged += RepositoryItemComboBox_SelectedValueChanged;
                                                                                                                    // дополнительные свойства по умолчанию
                                                                                                                    _definitionNameRepositoryItemComboBox.Sorted = true;
                                                                                                                }
                                                                                                            }
                                                                                                            if (e.FieldName == "BuiltInParameterGroup")
                                                                                                            {
                                                                                                                if (e.RepositoryItem is RepositoryItemImageComboBox repositoryItemImageComboBox)
                                                                                                                {
                                                                                                                    FillComboBox(repositoryItemImageComboBox);
                                                                                                                    repositoryItemImageComboBox.Sorted = true;
                                                                                                                    repositoryItemImageComboBox.TextEditStyle = TextEditStyles.HideTextEditor;
                                                                                                                }
                                                                                                            }
                                                                                                        };
            dataLayoutControl1.FieldRetrieving += RepositoryItemComboBox_Retrieving;
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(641, 501);
            Root.TextVisible = false;
            SimpleButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            SimpleButton1.Location = new System.Drawing.Point(507, 517);
            SimpleButton1.Name = "SimpleButton1";
            SimpleButton1.Size = new System.Drawing.Size(66, 23);
            SimpleButton1.StyleController = LC;
            SimpleButton1.TabIndex = 5;
            SimpleButton1.Text = "ОК";
            SimpleButton1.Click += new System.EventHandler(SimpleButton1_Click);
            SimpleButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            SimpleButton2.Location = new System.Drawing.Point(587, 517);
            SimpleButton2.Name = "SimpleButton2";
            SimpleButton2.Size = new System.Drawing.Size(66, 23);
            SimpleButton2.StyleController = LC;
            SimpleButton2.TabIndex = 6;
            SimpleButton2.Text = "Отменить";
            SimpleButton2.Click += delegate(object sender, EventArgs e)
                                                                   {
                                                                       var familyParameterData = ParameterDataBase as SharedFamilyParameterData;
                                                                       if (familyParameterData != null)
                                                                       {
                                                                           ParameterDataBase = DataStoreHelper.Restore<SharedFamilyParameterData>();
                                                                           RepositoryItemComboBox_SelectedIndexChanged();
                                                                       }
                                                                       var derivedFamilyParameterData = ParameterDataBase as FamilyParameterData;
                                                                       if (derivedFamilyParameterData != null)
                                                                       {
                                                                           ParameterDataBase = DataStoreHelper.Restore<FamilyParameterData>();
                                                                       }
                                                                       dataLayoutControl1.DataSource = ParameterDataBase;
                                                                   };
            Root1.AllowCustomizeChildren = false;
            Root1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root1.GroupBordersVisible = false;
            Root1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
                                                                                            {
                                                                                                LayoutControlItem1,
                                                                                                LayoutControlItem2,
                                                                                                LayoutControlItem3,
                                                                                                EmptySpaceItem1,
                                                                                                EmptySpaceItem2
                                                                                            });
            Root1.Name = "Root";
            Root1.Size = new System.Drawing.Size(665, 552);
            Root1.TextVisible = false;
            LayoutControlItem1.Control = dataLayoutControl1;
            LayoutControlItem1.Location = new System.Drawing.Point(0, 0);
            LayoutControlItem1.Name = "LayoutControlItem1";
            LayoutControlItem1.Size = new System.Drawing.Size(645, 505);
            LayoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            LayoutControlItem1.TextVisible = false;
            LayoutControlItem2.Control = SimpleButton1;
            LayoutControlItem2.CustomizationFormText = "LayoutControlItem1";
            LayoutControlItem2.Location = new System.Drawing.Point(495, 505);
            LayoutControlItem2.MaxSize = new System.Drawing.Size(70, 27);
            LayoutControlItem2.MinSize = new System.Drawing.Size(70, 27);
            LayoutControlItem2.Name = "LayoutControlItem2";
            LayoutControlItem2.Size = new System.Drawing.Size(70, 27);
            LayoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            LayoutControlItem2.Text = "LayoutControlItem1";
            LayoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            LayoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            LayoutControlItem2.TextVisible = false;
            LayoutControlItem3.Control = SimpleButton2;
            LayoutControlItem3.CustomizationFormText = "LayoutControlItem2";
            LayoutControlItem3.Location = new System.Drawing.Point(575, 505);
            LayoutControlItem3.MaxSize = new System.Drawing.Size(70, 27);
            LayoutControlItem3.MinSize = new System.Drawing.Size(70, 27);
            LayoutControlItem3.Name = "LayoutControlItem3";
            LayoutControlItem3.Size = new System.Drawing.Size(70, 27);
            LayoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            LayoutControlItem3.Text = "LayoutControlItem2";
            LayoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            LayoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            LayoutControlItem3.TextVisible = false;
            EmptySpaceItem1.AllowHotTrack = false;
            EmptySpaceItem1.CustomizationFormText = "EmptySpaceItem1";
            EmptySpaceItem1.Location = new System.Drawing.Point(565, 505);
            EmptySpaceItem1.MaxSize = new System.Drawing.Size(10, 27);
            EmptySpaceItem1.MinSize = new System.Drawing.Size(10, 27);
            EmptySpaceItem1.Name = "EmptySpaceItem1";
            EmptySpaceItem1.Size = new System.Drawing.Size(10, 27);
            EmptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            EmptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            EmptySpaceItem2.AllowHotTrack = false;
            EmptySpaceItem2.CustomizationFormText = "EmptySpaceItem2";
            EmptySpaceItem2.Location = new System.Drawing.Point(0, 505);
            EmptySpaceItem2.Name = "EmptySpaceItem2";
            EmptySpaceItem2.Size = new System.Drawing.Size(495, 27);
            EmptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(665, 552);
            this.Controls.Add(LC);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditParameterForm";
            this.Text = "Редактировать параметр";
            this.Load += delegate(object sender, EventArgs e)
                                                      {
                                                          FontHelper.ApplyFont(this, this.Text);
                                                          StoreObjectInfo();
                                                      };
            ((System.ComponentModel.ISupportInitialize)LC).EndInit();
            LC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataLayoutControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root1).EndInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmptySpaceItem2).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl LC;
        private DevExpress.XtraDataLayout.DataLayoutControl dataLayoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SimpleButton SimpleButton1;
        private DevExpress.XtraEditors.SimpleButton SimpleButton2;
        private DevExpress.XtraLayout.LayoutControlGroup Root1;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpaceItem2;
    }
}
