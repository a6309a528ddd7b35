/*
 * Scans a chosen folder for family files and lists their family parameters in the grid, merging
 * the same parameter found in several types or files into one row. The constructor keeps the Revit
 * application and asks Revit to run its family types command. The ellipsis button fills the path
 * editor from a folder browser. The Get Info button, once the path names an existing directory,
 * runs the scan. For each file the scan opens the document, walks every type inside one
 * transaction, records parameters, clears an integer flag, refreshes a preview, commits and closes
 * the document, then binds the collected list to the grid.
 */
using System;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.IO;
using Autodesk.Revit.ApplicationServices;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.XtraEditors.Controls;
using System.Diagnostics;
using DevExpress.XtraEditors;
using DevExpress.Data.ExpressionEditor;
using DevExpress.XtraBars.Alerter;
using DevExpress.Utils;

namespace CalviRix.Forms
{
    public partial class frmUpdateParameter : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Revit application used by the scan to open each family file; assigned once in the
        /// constructor.
        /// </summary>
        public Autodesk.Revit.ApplicationServices.Application app;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ExternalCommandData _externalCommandData;
        public frmUpdateParameter(ExternalCommandData commandData)
        {
            InitializeComponent();
            FontHelper.ApplyFont(this, "Default");
            // Must be assigned before the next line, which reads the application through this
            // property.
            ExternalCommandData = commandData;
            app = ExternalCommandData.Application.Application;


            var commandId = RevitCommandId.LookupPostableCommandId(PostableCommand.FamilyTypes);

            // PostCommand only queues the command, which Revit runs after the current external
            // command returns; the CanPostCommand check skips posting when Revit reports it cannot
            // run now.
            if (ExternalCommandData.Application.CanPostCommand(commandId))
            {
                ExternalCommandData.Application.PostCommand(commandId);
            }
        }

        public ExternalCommandData ExternalCommandData
        {
            get
            {
                return _externalCommandData;
            }

            set
            {
                _externalCommandData = value;
            }
        }

        private void Path_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var buttonEdit = (DevExpress.XtraEditors.ButtonEdit)sender;
            var button = e.Button;
            if (button.Kind == ButtonPredefines.Ellipsis)
            {
                // Only an OK result replaces the path; cancelling keeps the previous value.
                if (FB_Path.ShowDialog(this) == DialogResult.OK)
                {
                    Path.EditValue = FB_Path.SelectedPath;
                }
            }
        }

        private void Path_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void FillViewByPath(string pathFamilies)
        {
            var dir = new DirectoryInfo(pathFamilies);
            // Family files in all subfolders are included, not just the top folder.
            var option = SearchOption.AllDirectories;
            option = SearchOption.AllDirectories;
            var parameters = new BindingList<FamilyParameterNew>();

            var fileList = Utils.GetFamilyFiles(dir, option);
            var totalFamilies = fileList.Count;
            var familyIndex = 0;
            foreach (var file in fileList)
            {
                familyIndex++;

                var doc = app.OpenDocumentFile(file.FullName);
                var familyManager = doc.FamilyManager;
                var types = familyManager.Types;
                var familyTypeIterator = types.ForwardIterator();
                // The iterator must be reset and then advanced with MoveNext before Current is
                // read.
                familyTypeIterator.Reset();

                // Changing the current type and setting values modify the document, so all types
                // of one file share a single transaction that is committed once.
                using (var trans = new Transaction(doc, "Update Shared Parameter"))
                {
                    trans.Start();

                    while (familyTypeIterator.MoveNext())
                    {
                        var familyType = familyTypeIterator.Current as FamilyType;
                        // FamilyManager.Set writes to the current type, so this assignment decides
                        // which type the flag reset below changes.
                        doc.FamilyManager.CurrentType = familyType;

                        // Parameters are read once per type, so the same parameter is met again
                        // for every type and file. With three types, Files.Add runs three times
                        // for one file.
                        foreach (FamilyParameter p in familyManager.GetParameters())
                        {
                            var parameter = new FamilyParameterNew();
                            parameter.IsShared = p.IsShared;
                            parameter.GUID = string.Empty;
                            parameter.Id = p.Id;
                            parameter.DefinitionName = p.Definition.Name;
                            parameter.DefinitionParameterGroup.TypeId = p.Definition.GetGroupTypeId().TypeId;
                            parameter.DefinitionUnitType = p.Definition.GetDataType();
                            if (p.IsShared)
                            {
                                parameter.GUID = p.GUID.ToString();
                                // Shared parameters match on GUID alone, so entries with different
                                // names but the same GUID collapse into one row.
                                var existingParameter = parameters.Where(item => item.IsShared && p.IsShared && p.GUID.ToString() == item.GUID).FirstOrDefault();
                                if (existingParameter == null)
                                {
                                    parameters.Add(parameter);
                                    existingParameter = parameter;
                                }
                                existingParameter.Files.Add(file.FullName);
                            }
                            else
                            {
                                // Non-shared parameters have no GUID, so a match needs the same
                                // name, group and data type. A Width parameter in two groups gives
                                // two rows.
                                var existingParameter = parameters.Where(item => !item.IsShared && item.DefinitionName == p.Definition.Name && item.DefinitionParameterGroup.TypeId == p.Definition.GetGroupTypeId().TypeId && item.DefinitionUnitType == p.Definition.GetDataType()).FirstOrDefault();
                                if (existingParameter == null)
                                {
                                    parameters.Add(parameter);
                                    existingParameter = parameter;
                                }
                                existingParameter.Files.Add(file.FullName);
                            }
                        }

                        var stateParameter = familyManager.get_Parameter("Dis_WhiteRoom");
                        if (stateParameter != null)
                        {
                            // Only an integer Dis_WhiteRoom equal to 1 on this type is changed, to
                            // 0. Other values and storage types are left as they are.
                            if (stateParameter.StorageType == StorageType.Integer && familyType.AsInteger(stateParameter) == 1)
                            {
                                familyManager.Set(stateParameter, 0);
                            }
                        }

                        var commandId = RevitCommandId.LookupPostableCommandId(PostableCommand.FamilyTypes);

                        Utils.UpdatePreviewView(doc);
                    }

                    trans.Commit();
                }

                doc.Close();
            }

            // The grid is bound only after every file is processed, so an exception in any file
            // leaves the grid unchanged.
            gridControl1.DataSource = parameters;
        }

        private void btnFill_Click(object sender, EventArgs e)
        {
            // The null-conditional call handles an empty editor. A path that does not exist does
            // nothing and shows no message.
            if (!string.IsNullOrEmpty(Path.EditValue?.ToString()) && Directory.Exists(Path.EditValue.ToString()))
            {
                FillViewByPath(Path.EditValue.ToString());
            }
        }
    }
}
