/*
 * Shows a Revit parameter description in a DevExpress DataLayoutControl bound to it and lets the
 * user edit it in place. The constructor generates one editor per property; during that pass
 * RepositoryItemComboBox_Retrieving picks combo editors for shared family parameters, and the
 * designer's FieldRetrieved handler fills them from the shared parameter file and from Revit
 * parameter groups. Choosing a group refills the name list, and choosing a name writes the
 * matching ExternalDefinition and its GUID back into the data. On Load, StoreObjectInfo saves a
 * snapshot that the Cancel button restores and rebinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CalviRix.Class;
using CalviRix.Class.Extensions;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;

namespace CalviRix.Forms
{
    public partial class EditParameterForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Revit document whose Application opens the shared parameter file when the
        /// DefinitionGroup field is retrieved.
        /// </summary>
        private Document _document;
        private ParameterDataBase _parameterDataBase;
        /// <summary>
        /// Editor of the DefinitionName field, captured during field retrieval so that a group
        /// change can replace its items.
        /// </summary>
        private RepositoryItemComboBox _definitionNameRepositoryItemComboBox;
        /// <summary>
        /// Shared parameter file, null until the DefinitionGroup field is retrieved; while it is
        /// null, RepositoryItemComboBox_SelectedIndexChanged leaves the data unchanged.
        /// </summary>
        private DefinitionFile _sharedParameterFile;

        /// <summary>
        /// Форма задания параметров
        /// </summary>
        public EditParameterForm(Document doc, ParameterDataBase dataBase)
        {
            InitializeComponent();
            // Must be set before RetrieveFields, because the FieldRetrieving and FieldRetrieved
            // handlers it triggers read _document and ParameterDataBase.
            _document = doc;
            ParameterDataBase = dataBase;
            dataLayoutControl1.BeginUpdate();
            // Drops any existing layout items so that RetrieveFields rebuilds the editors only
            // from the newly bound object.
            dataLayoutControl1.Clear(true, true);
            dataLayoutControl1.DataSource = ParameterDataBase;
            dataLayoutControl1.RetrieveFields();
            dataLayoutControl1.EndUpdate();
            RemoveItemsFromDataLayout(dataLayoutControl1);
        }

        /// <summary>
        /// Plain storage; the Cancel handler swaps in a restored copy and rebinds the layout to it.
        /// </summary>
        public ParameterDataBase ParameterDataBase
        {
            get => _parameterDataBase;
            set => _parameterDataBase = value;
        }

        /// <summary>
        /// Removes the item with this name when it exists and does nothing otherwise.
        /// </summary>
        public static void RemoveItemsFromDataLayout(DataLayoutControl dlc)
        {
            var spacerItem = dlc.Items.FindByName("emptySpaceItem2");
            if (spacerItem != null)
            {
                dlc.Remove(spacerItem);
            }
        }

        /// <summary>
        /// Only SharedFamilyParameterData gets combo editors for its group, name and built-in group
        /// fields; other types keep the default editors. OnPropertyChanged pushes each selection
        /// into the bound object at once, so the combo handlers already see the new DefinitionGroup
        /// or DefinitionName.
        /// </summary>
        private void RepositoryItemComboBox_Retrieving(object sender, FieldRetrievingEventArgs e)
        {
            var writeDefinitionParameterData = ParameterDataBase is SharedFamilyParameterData;
            // свойства по умолчанию
            if (writeDefinitionParameterData)
            {
                if (e.FieldName == "DefinitionGroup")
                {
                    e.EditorType = typeof(ComboBoxEdit);
                }
                if (e.FieldName == "DefinitionName")
                {
                    e.EditorType = typeof(ComboBoxEdit);
                }
                if (e.FieldName == "BuiltInParameterGroup")
                {
                    e.EditorType = typeof(ImageComboBoxEdit);
                }
            }
            e.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            e.Handled = true;
        }

        private void RepositoryItemComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (sender is ComboBoxEdit comboBoxEdit)
            {
                // передаем выбранное значение в поле параметра определения
                RepositoryItemComboBox_SelectedIndexChanged();
            }
        }

        /// <summary>
        /// Resolves the chosen group name to a group in the file, then the chosen name to a
        /// definition in it. For example, DefinitionGroup "A" and DefinitionName "B", with group A
        /// holding B, stores B as FamilyDefinition and B.GUID as Guid. A missing file, group or
        /// name, or a definition that is not an ExternalDefinition, keeps the previous values.
        /// </summary>
        private void RepositoryItemComboBox_SelectedIndexChanged()
        {
            var sharedFamilyParameterData = ParameterDataBase as SharedFamilyParameterData;
            if (sharedFamilyParameterData == null)
            {
                return;
            }
            // если не загружен файл параметров - выходим
            if (_sharedParameterFile != null)
            {
                var group = _sharedParameterFile.Groups
                   .Where(item => item.Name == sharedFamilyParameterData.DefinitionGroup)
                   .FirstOrDefault();
                if (group != null)
                {
                    var foundDefinition = group.Definitions.Where(item => item.Name == sharedFamilyParameterData.DefinitionName).FirstOrDefault() as ExternalDefinition;
                    if (foundDefinition != null)
                    {
                        sharedFamilyParameterData.FamilyDefinition = foundDefinition;
                        sharedFamilyParameterData.Guid = foundDefinition.GUID;
                    }
                }
            }
        }

        /// <summary>
        /// Labels each built-in group item with Revit's display text, then removes every item whose
        /// group is not in the allowed list below.
        /// </summary>
        private void FillComboBox(RepositoryItemImageComboBox repositoryItemImageComboBox)
        {
            var categories = new List<BuiltInParameterGroup>();
            categories.Add((BuiltInParameterGroup)(-5000161));
            categories.Add((BuiltInParameterGroup)(-5000191));
            categories.Add((BuiltInParameterGroup)(-5000145));
            categories.Add((BuiltInParameterGroup)(-5000119));
            categories.Add((BuiltInParameterGroup)(-5000103));
            categories.Add((BuiltInParameterGroup)(-5000175));
            categories.Add((BuiltInParameterGroup)(-5000101));
            categories.Add((BuiltInParameterGroup)(-5000206));
            categories.Add((BuiltInParameterGroup)(-5000130));
            categories.Add((BuiltInParameterGroup)(-5000174));
            categories.Add((BuiltInParameterGroup)(-5000124));
            categories.Add((BuiltInParameterGroup)(-5000125));
            categories.Add((BuiltInParameterGroup)(-5000110));
            categories.Add((BuiltInParameterGroup)(-5000129));
            categories.Add((BuiltInParameterGroup)(-5000148));
            categories.Add((BuiltInParameterGroup)(-5000211));
            categories.Add((BuiltInParameterGroup)(-5000173));
            categories.Add((BuiltInParameterGroup)(-5000104));
            categories.Add((BuiltInParameterGroup)(-5000157));
            categories.Add((BuiltInParameterGroup)(-5000100));
            categories.Add((BuiltInParameterGroup)(-5000131));
            categories.Add((BuiltInParameterGroup)(-5000143));
            categories.Add((BuiltInParameterGroup)(-5000105));
            categories.Add((BuiltInParameterGroup)(-5000113));
            categories.Add((BuiltInParameterGroup)(-5000127));
            categories.Add((BuiltInParameterGroup)(-5000126));
            categories.Add((BuiltInParameterGroup)(-5000165));
            categories.Add((BuiltInParameterGroup)(-5000212));
            categories.Add(BuiltInParameterGroup.INVALID);
            categories.Add((BuiltInParameterGroup)(-5000187));
            categories.Add((BuiltInParameterGroup)(-5000114));
            categories.Add((BuiltInParameterGroup)(-5000159));
            categories.Add((BuiltInParameterGroup)(-5000111));
            categories.Add((BuiltInParameterGroup)(-5000213));
            categories.Add((BuiltInParameterGroup)(-5000144));
            categories.Add((BuiltInParameterGroup)(-5000216));
            categories.Add((BuiltInParameterGroup)(-5000214));
            categories.Add((BuiltInParameterGroup)(-5000214));
            categories.Add((BuiltInParameterGroup)(-5000205));
            categories.Add((BuiltInParameterGroup)(-5000160));
            categories.Add((BuiltInParameterGroup)(-5000112));
            categories.Add((BuiltInParameterGroup)(-5000128));
            categories.Add((BuiltInParameterGroup)(-5000123));
            categories.Add((BuiltInParameterGroup)(-5000149));
            categories.Add((BuiltInParameterGroup)(-5000186));
            // Walks backwards so that RemoveAt(i) shifts only items that have already been
            // visited.
            for (int i = repositoryItemImageComboBox.Items.Count - 1; i >= 0; i--)
            {
                ImageComboBoxItem item = repositoryItemImageComboBox.Items[i];
                if (item != null)
                {
                    // The item's text is taken as an enum member name; text that is not one makes
                    // Enum.Parse throw.
                    var builtInParameterGroup = (BuiltInParameterGroup)Enum.Parse(typeof(BuiltInParameterGroup), item.ToString());
                    item.Description = LabelUtils.GetLabelFor(builtInParameterGroup);
                    // выбираем данные
                    if (!categories.Contains(builtInParameterGroup))
                    {
                        repositoryItemImageComboBox.Items.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Сохранение параметров формы
        /// </summary>
        public void StoreObjectInfo()
        {
            // Saves under the type argument that matches the current object, the same one the
            // Cancel handler later passes to Restore.
            var familyParameterData = ParameterDataBase as SharedFamilyParameterData;
            if (familyParameterData != null)
            {
                DataStoreHelper.Save<SharedFamilyParameterData>(familyParameterData);
            }
            var derivedFamilyParameterData = ParameterDataBase as FamilyParameterData;
            if (derivedFamilyParameterData != null)
            {
                DataStoreHelper.Save<FamilyParameterData>(derivedFamilyParameterData);
            }
        }

        private void SimpleButton1_Click(object sender, EventArgs e)
        {
        }
    }
}
