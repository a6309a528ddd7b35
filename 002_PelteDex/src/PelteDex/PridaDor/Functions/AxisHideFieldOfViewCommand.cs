/*
 * Hides the field-of-view elements of cameras in the active view. Execute collects field-of-view
 * ids and the lines for "IfcLineElement.AxisGroup" through HelperFunctions and merges them into
 * one list. It filters that list with GetCanHideElementIds and hides what remains in a single
 * transaction named "Hide FOV". AxisShowFieldOfViewCommand runs the same steps with its own filter
 * and UnhideElements.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;


namespace PelteDex.PridaDor.Functions

{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]

    #region commands
    /// <summary>
    /// hide all Axis Field of View Cameras in the active view
    /// </summary>
    public class AxisHideFieldOfViewCommand : ExternalCommand
    {
        /// <summary>
        /// Public field, set on each Execute; the collectors below take it as their document
        /// argument.
        /// </summary>
        public UIDocument _doc = null;

        public AxisHideFieldOfViewCommand()
        {
        }

        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;

            HelperFunctions.SetDefaultAxisSkin();

            this._doc = commandData.Application.ActiveUIDocument;

            Document doc = commandData.Application.ActiveUIDocument.Document;

            ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            _logger.Info("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name);
            Telemetry.TrackEvent("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name, null, null);

            // The view comes from the UI document, so only the view the user is looking at is
            // changed; other views keep their state.
            Autodesk.Revit.DB.View activeView = commandData.Application.ActiveUIDocument.ActiveView;

            //Turn off the field of view in all cameras in the document

            try
            {
                //Get the field of view elements
                List<ElementId> fovIds = HelperFunctions.CollectFOVids(_doc, activeView, null);
                // The group line ids are added to fovIds so both kinds pass through one filter and
                // one transaction.
                List<ElementId> groupLineIds = HelperFunctions.CollectFOXids(_doc, activeView, null, "IfcLineElement.AxisGroup");
                fovIds.AddRange(groupLineIds);

                //check that the views can accomodate the hides
                List<ElementId> acceptedBatch = HelperFunctions.GetCanHideElementIds(activeView, fovIds);

                // When no id passes the filter, no transaction is started and the document is not
                // touched.
                if (acceptedBatch.Count > 0)
                {
                    //Execute the edits
                    using (Transaction trans = new Transaction(_doc.Document, "Hide FOV"))
                    {
                        // HideElements edits the document, so it must run between Start and
                        // Commit. If Commit is not reached, leaving the using block rolls the
                        // transaction back.
                        trans.Start();
                        activeView.HideElements(acceptedBatch);
                        trans.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                // Failures are shown to the user as a Revit error, stored in ErrorMessage and
                // logged with the exception.
                XtraMessageBox.Show("Something went wrong on " + MethodBase.GetCurrentMethod().DeclaringType.Name + ": " + e.Message, "Revit Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.Error(e.Message, e);
            }
        }
    }
    #endregion top level commands
}
