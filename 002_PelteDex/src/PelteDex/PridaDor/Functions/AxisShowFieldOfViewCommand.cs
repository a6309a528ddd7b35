/*
 * Unhides the field-of-view elements of cameras in the active view, following the same steps as
 * AxisHideFieldOfViewCommand. Field-of-view ids and the lines for "IfcLineElement.AxisGroup" are
 * collected through HelperFunctions and merged into one list. GetHiddenElementIds narrows that
 * list, and what remains is restored with UnhideElements in one transaction named "Unhide FOV".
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
    /// show all Axis Field of View Cameras in the active view
    /// </summary>
    public class AxisShowFieldOfViewCommand : ExternalCommand
    {
        /// <summary>
        /// Public field, set on each Execute; the collectors below take it as their document
        /// argument.
        /// </summary>
        public UIDocument _doc = null;

        public AxisShowFieldOfViewCommand()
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

            // The view comes from the UI document, so only the view on screen is changed; hidden
            // elements in other views stay hidden.
            Autodesk.Revit.DB.View activeView = commandData.Application.ActiveUIDocument.ActiveView;

            //Turn on the field of view in all cameras in the document
            try
            {
                //Get the field of view elements
                List<ElementId> fovIds = HelperFunctions.CollectFOVids(_doc, activeView, null);
                // The group line ids are added to fovIds so both kinds are filtered and unhidden
                // together.
                List<ElementId> groupLineIds = HelperFunctions.CollectFOXids(_doc, activeView, null, "IfcLineElement.AxisGroup");
                fovIds.AddRange(groupLineIds);

                //check that the views can accomodate the unhides
                List<ElementId> acceptedIds = HelperFunctions.GetHiddenElementIds(activeView, fovIds);

                // When no id passes the filter, no transaction is started and the document is not
                // touched.
                if (acceptedIds.Count > 0)
                {
                    //Execute the edits
                    using (Transaction trans = new Transaction(_doc.Document, "Unhide FOV"))
                    {
                        // UnhideElements edits the document, so it must run between Start and
                        // Commit. If Commit is not reached, leaving the using block rolls the
                        // transaction back.
                        trans.Start();
                        activeView.UnhideElements(acceptedIds);
                        trans.Commit();
                    }
                }
            }

            catch (Exception e)
            {
                ErrorMessage = e.Message;
                // Failures are shown as a Revit error, stored in ErrorMessage and logged with the
                // exception.
                XtraMessageBox.Show("Something went wrong on " + MethodBase.GetCurrentMethod().DeclaringType.Name + ": " + e.Message, "Revit Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.Error(e.Message, e);
            }
        }
    }
    #endregion top level commands
}
