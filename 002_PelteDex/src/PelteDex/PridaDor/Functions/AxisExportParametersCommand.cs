/*
 * Lets the user choose cameras and writes their parameters to a JSON file. Execute takes the
 * current selection and all PridaDor elements from HelperFunctions and loads both into
 * XtraFormAxisExportImportParameters. It then reads the final choice back from the form.
 * JaldeRo.GetFromSelection reads the parameters from those elements, and ToJson writes the file. A
 * false result ends the command without a message, while success reports the count. The model is
 * only read, so no transaction is opened.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.Properties;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit;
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
    ///Exports New/Updated Opacity Paramters to a Json file for all cameras
    /// </summary>
    public class AxisExportParametersCommand : ExternalCommand
    {
        /// <summary>
        /// Public field, set on each Execute; the HelperFunctions calls below take it rather than
        /// the document.
        /// </summary>
        public UIDocument _doc = null;

        public AxisExportParametersCommand()
        { }

        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;

            HelperFunctions.SetDefaultAxisSkin();

            this._doc = commandData.Application.ActiveUIDocument;

            Document doc = commandData.Application.ActiveUIDocument.Document;

            Autodesk.Revit.DB.View view = doc.ActiveView;

            List<Element> selectedCameras = new List<Element>();

            // The logger, log line and telemetry come before the try, so a failure in them is not
            // caught by the handler below.
            ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            _logger.Info("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name);
            Telemetry.TrackEvent("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name, null, null);

            try
            {
                selectedCameras = HelperFunctions.GetSelectedPridaDorNoPick(_doc);

                List<Element> allCameras = HelperFunctions.GetAllPridaDor(_doc);

                var form = new XtraFormAxisExportImportParameters(allCameras, selectedCameras);
                form.IconOptions.Image = Resources.Import_Parameters_32x32;
                form.Text = "Export Axis Parameters";

                DialogResult dr = form.ShowDialog();

                // Cancelling or closing the dialog returns before anything is read or written, and
                // the completion line is not logged.
                if (dr != DialogResult.OK)
                {
                    return;
                }
                selectedCameras = form.SelectedCameras(); //get cameras from the form - may be different that one used to load the form

                // An empty choice stops here, so GetFromSelection is never called with an empty
                // list.
                if (selectedCameras.Count == 0)
                {
                    XtraMessageBox.Show("You must at least one camera to export.", "Export Parameters");
                    return;
                }

                //read the parameters from the model into serialize-able class
                var jaldeRo = JaldeRo.GetFromSelection(selectedCameras, _logger);

                //save the json file locally
                var result = jaldeRo.ToJson(_logger);
                if (!result)
                {
                    return;
                }
                // ErrorMessage holds the success text, counted from jaldeRo.cameras; for three
                // entries it reads "Exported Axis Parameters for 3 Cameras."
                ErrorMessage = $"Exported Axis Parameters for {jaldeRo.cameras.Count} Cameras.";
                XtraMessageBox.Show(ErrorMessage, "Export Parameters");
            }
            catch (Exception e)
            {
                // Exceptions are logged by message only, with no dialog and no stack, and the
                // completion line below is skipped.
                _logger.Error(e.Message ?? string.Empty);
                return;
            }

            _logger.Info("Completed Command: " + MethodBase.GetCurrentMethod().DeclaringType.Name);
        }
    }
}
