/*
 * Reads camera parameters from a JSON file and writes them into chosen PridaDor elements. Execute
 * loads the current selection and all PridaDor elements into XtraFormAxisExportImportParameters
 * and takes the user's final choice back from it. It then loads JaldeRo.FromJson. A null result,
 * or one listing no cameras, ends the command. Otherwise UpdateModel runs inside one transaction
 * named after the executing assembly, and the count it returns is logged and shown.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.Properties;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]

    /// <summary>
    /// Reads an Axis Json file and updates the parameters in the selected or all Revit Pridador
    /// </summary>
    public class AxisImportParametersCommand : ExternalCommand
    {
        /// <summary>
        /// Public field, set on each Execute; the HelperFunctions calls below take it rather than
        /// the document.
        /// </summary>
        public UIDocument _doc = null;

        public AxisImportParametersCommand()
        { }

        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;

            HelperFunctions.SetDefaultAxisSkin();

            this._doc = commandData.Application.ActiveUIDocument;

            Document doc = commandData.Application.ActiveUIDocument.Document;

            Autodesk.Revit.DB.View view = doc.ActiveView;

            List<Element> selectedCameras = new List<Element>();

            ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            _logger.Info("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name);
            Telemetry.TrackEvent("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name, null, null);

            try
            {
                selectedCameras = HelperFunctions.GetSelectedPridaDorNoPick(_doc);

                //get the cameras

                List<Element> allCameras = HelperFunctions.GetAllPridaDor(_doc);


                //load the form showing the cameras in the project and the ones we will export to
                var form = new XtraFormAxisExportImportParameters(allCameras, selectedCameras);
                form.IconOptions.Image = Resources.Export_Parameters_32x32;
                // This title is what marks the shared selection form as the import dialog; the
                // export command sets its own title on the same class.
                form.Text = "Axis Import Parameters";
                DialogResult dr = form.ShowDialog();

                // Cancelling returns before the JSON file is read.
                if (dr != DialogResult.OK)
                {
                    return;
                }

                selectedCameras = form.SelectedCameras(); //get cameras from the form - may be different that one used to load the form

                //deserialize the json object
                var jaldeRo = JaldeRo.FromJson(_logger);
                // An unreadable file or an empty camera list ends the command here, with no
                // transaction and no message from this method.
                if (jaldeRo == null || jaldeRo.cameras.Count == 0)
                {
                    return;
                }

                // The count is passed into UpdateModel and replaced by its return value; starting
                // at zero means the message counts only this run.
                int cameraUpdateCount = 0;

                // An empty choice is not rejected here, as it is in export; UpdateModel then gets
                // an empty list inside the transaction.
                if (selectedCameras != null)
                {
                    //create the parameters in the cameras
                    using (Transaction tranParam = new Transaction(doc))
                    {
                        // The transaction name is what the host's undo list shows for this change,
                        // here the plugin assembly's name.
                        tranParam.SetName(Assembly.GetExecutingAssembly().GetName().Name);
                        tranParam.Start();
                        cameraUpdateCount = jaldeRo.UpdateModel(selectedCameras, _logger, cameraUpdateCount);
                        tranParam.Commit();
                    }
                    _logger.Info($"Checked {cameraUpdateCount} Cameras for Axis Parameters.");
                    XtraMessageBox.Show($"Found {cameraUpdateCount} Cameras with Axis Paramaters to Update", "Import Parameters");
                }
            }
            catch (Exception e)
            {
                // Errors are logged by message only. If the transaction was open, the using block
                // has already rolled it back, and the completion line is skipped.
                _logger.Error(e.Message ?? string.Empty);
                return;
            }

            _logger.Info("Completed Command: " + MethodBase.GetCurrentMethod().DeclaringType.Name);
        }
    }
}
