/*
 * Applies a user-chosen parameter order to each family file that Utils.GetFamilyFiles returns for
 * a folder and its subfolders. Execute logs the command, records a telemetry event and shows
 * frmReorderParameters. Only when that dialog closes with OK or Yes and holds at least one ordered
 * group does it collect the files and pass them one by one to ProcessFile. ProcessFile opens a
 * file, reorders its family parameters inside one transaction, saves it and closes it. The static
 * button helpers hand this command type to AECCommandHelper.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Class;
using CalviRix.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using log4net;
using Microsoft.VisualBasic;
using RevitToolkit.External;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;


namespace CalviRix.Class.Commands
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so ProcessFile
    /// starts its own on each family document it opens.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    [AECCommand(Text = "Reorder Parameters", Tooltip = "Reorder Parameters", Description = "Reorder Parameters")]
    public class ReorderFamilyParametersCommand : ExternalCommand
    {
        public override void Execute()
        {
            try
            {

                ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Info(CommandName.ReorderParameters);
                string commandName = CommandName.ReorderParameters;
                // Produces "Namespace.Type.Execute" for telemetry; a null from reflection leaves
                // only the "." and the method name.
                string className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                Telemetry.TrackEvent(commandName, className, null, null);


                frmReorderParameters frm = new frmReorderParameters(ExternalCommandData);
                DialogResult dialogResult = frm.ShowDialog();
                // Cancel, or closing the dialog any other way, skips all file work.
                if (dialogResult == DialogResult.OK ||
                    dialogResult == DialogResult.Yes)
                {
                    // A null or empty order list means no files are searched or opened.
                    if (frm.OrderedParameters != null && frm.OrderedParameters.Count > 0)
                    {
                        string path = frm.Path.EditValue.ToString();
                        List<FamParameterGroup> orderedParameters = frm.OrderedParameters.ToList();
                        DirectoryInfo directoryInfo = new DirectoryInfo(path);
                        SearchOption searchOption = SearchOption.AllDirectories;
                        List<FileInfo> fileInfos = Utils.GetFamilyFiles(directoryInfo, searchOption);
                        int total = fileInfos.Count;

                        int processingCount = 0;


                        foreach (FileInfo fileInfo in fileInfos)
                        {


                            processingCount++;

                            // Files are handled strictly in sequence, and an exception stops the
                            // loop at the catch below. Files processed before the failing one stay
                            // saved, and files after it are never opened.
                            ProcessFile(ExternalCommandData, orderedParameters, fileInfo);

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }


        private static void ProcessFile(ExternalCommandData commandData, List<FamParameterGroup> orderedParameters, FileInfo fileInfo)
        {
            // The family is opened through the application rather than the UI, so it is read and
            // changed without becoming the active view.
            Document doc = commandData.Application.Application.OpenDocumentFile(fileInfo.FullName);
            try
            {
                bool isReadOnly = doc.IsReadOnlyFile;
                using (Transaction transaction = new Transaction(doc, "Reorder Parameters"))
                {
                    transaction.Start();
                    FamilyManager manager = doc.FamilyManager;
                    List<FamilyParameter> parameters = new List<FamilyParameter>();
                    List<FamilyParameter> famParameters = doc.FamilyManager.GetParameters().ToList();
                    foreach (FamParameterGroup group in orderedParameters)
                    {
                        foreach (FamParameter newFamilyParameter in group.parameters)
                        {
                            // A parameter must match on both its group type id and its name, so
                            // the same name under a different group is not picked. FirstOrDefault
                            // takes the first hit. For example, if the family holds A, B, C and D,
                            // and the groups list C then A, the list becomes C, A.
                            FamilyParameter familyParameter = famParameters
                                .Where(x => x.Definition.GetGroupTypeId().TypeId == group.builtInParameterGroup.TypeId && x.Definition.Name == newFamilyParameter.Name).FirstOrDefault();
                            if (familyParameter != null)
                            {
                                parameters.Add(familyParameter);
                            }
                        }
                    }
                    // ReorderParameters receives the matched parameters first, then every
                    // remaining family parameter in its current order.
                    parameters.AddRange(famParameters.Where(x => !parameters.Contains(x)).ToList());
                    // Building the full list first (C, A, B, D in the example) lets Revit's
                    // ReorderParameters receive every family parameter, which it expects.
                    doc.FamilyManager.ReorderParameters(parameters);
                    transaction.Commit();
                    // Saving after Commit writes the new order to the file on disk before the
                    // finally block closes the document.
                    doc.Save();
                }
            }
            finally
            {
                // Runs whether or not the reorder succeeded, so a file that fails is not left open
                // in the session.
                doc.Close();
            }
        }
        /// <param name="name"> Pushbutton name.</param>
        /// <param name="isEnabled"> default is true</param>
        public static PushButton AsPushButton(PulldownButton button, string name, System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null, bool isEnabled = true)
            => AECCommandHelper.AsPushButton<ReorderFamilyParametersCommand>(button, name, image, largeImage, tooltipImage, isEnabled);

        /// <param name="name"> Pushbutton name.</param>
        public static PushButtonData AsPushButtonData(string name, System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null)
        => AECCommandHelper.AsPushButtonData<ReorderFamilyParametersCommand>(name, image, largeImage, tooltipImage);


    }
}
