/*
 * Applies imported camera parameter values to cameras the user picks. A dialog lists all cameras,
 * with the current selection passed in as well, and the cameras chosen there are read back after
 * OK. Parameters are then loaded by JaldeRo.FromJson and written by UpdateModel inside one
 * transaction, and the returned count is logged and shown in a message box. If the dialog is
 * cancelled, or the loaded set is null or holds no cameras, the command returns Cancelled before
 * any model change.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using PelteDex.CommonForms;
using log4net;

namespace PelteDex.PridaDor.Functions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class AxisImportParametersCommand : IExternalCommand
{
	public UIDocument _doc = null;
	public Autodesk.Revit.UI.Result Execute
		(Autodesk.Revit.UI.ExternalCommandData commandData,
			ref string message, Autodesk.Revit.DB.ElementSet elements)
	{
        HelperFunctions.SetDefaultAxisSkin();
        _doc = commandData.Application.ActiveUIDocument;
        var doc = commandData.Application.ActiveUIDocument.Document;
		var view = doc.ActiveView;
		// The empty list is only a starting value; it is replaced by the selection result inside
		// the try.
		var cameras = new List<Autodesk.Revit.DB.Element>();   
        var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		log.Info("Entering Import Parameters Command");
		ActivityLogger.log(
			"Entering Import Parameters Command",
			MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name
		);
		try
		{
			cameras = HelperFunctions.GetSelectedAxisCamerasNoPick(_doc);
			var allCameras = HelperFunctions.GetAllAxisCameras(_doc);
			var xtraForm = new XtraFormAxisExportImportParameters(allCameras, cameras);
			xtraForm.IconOptions.Image = Properties.Resources.Export_Parameters_32x32;
			xtraForm.Text = "Import Parameters";
			// Any result other than OK ends the command here, so the parameter load below is never
			// attempted.
			if (xtraForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return Result.Cancelled;
			cameras = xtraForm.SelectedCameras();
			var cameraParams = JaldeRo.FromJson(log);
			if (cameraParams == null || cameraParams.cameras.Count == 0)
				return Result.Cancelled;
			// count is passed to UpdateModel as its start value and replaced by the return value.
			// Starting at 0, the number shown is exactly what UpdateModel returns.
			int count = 0;
			// When SelectedCameras returns null, no transaction runs and no message box appears,
			// yet the command still reaches the success path.
			if (cameras != null)
			{
				using (var t = new Transaction(doc))
				{
					t.SetName("Import Camera Parameters");
					t.Start();
					// All camera updates share this one transaction. An exception here skips
					// Commit, so disposal rolls every change back and the catch returns Failed.
					count = cameraParams.UpdateModel(cameras, log, count);
					t.Commit();
				}
				log.Info($"Imported {count} camera parameters.");
				XtraMessageBox.Show($"Imported {count} camera parameters.", StringLookup.GetString(-242975395));
			}
		}
		catch (Exception e)
		{
			log.Error(e.Message ?? string.Empty);
			return Result.Failed;
		}
		log.Info("Exiting Import Parameters Command");
		return Result.Succeeded;
	}
}
