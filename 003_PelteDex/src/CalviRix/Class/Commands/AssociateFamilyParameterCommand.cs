/*
 * A batch command that links an element parameter to a family parameter across many family files.
 * A dialog supplies a folder, a family parameter name and an element parameter name. Each family
 * file under that folder and its subfolders is opened in turn; its first family instance whose
 * family name starts with "3D - Viewing" is found, and that instance's named parameter is
 * associated with the named family parameter when Revit allows it. A file with no such family
 * parameter, instance or element parameter is closed and skipped, and an exception in one file
 * does not stop the rest. Backup files may then be removed, and the total run time is shown.
 */
using PelteDex.CalviRix.Class;
using CalviRix.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CalviRix.Class.Commands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
[AECCommand(Text = "Associate Family Parameter", Tooltip = "Associate Family Parameter",
	Description = "Associate Family Parameter")]
// ReSharper disable once UnusedType.Global
public class AssociateFamilyParameterCommand : ExternalCommand
{
	public override void Execute()
	{
		try
		{
			var app = ExternalCommandData.Application.Application;

			var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
			const string eventName = "<event name>";
			log.Info(eventName);
			Telemetry.TrackEvent(eventName, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);

			var form = new frmAssociateFamilyParameter();
			var res = form.ShowDialog();
			var isConfirmed = res == DialogResult.OK;
			// A cancelled dialog returns here, before any file is opened.
			if (!isConfirmed) return;

			var directoryInfo = new DirectoryInfo(form.Path.EditValue.ToString() ?? string.Empty);
			// The same search option is reused for backup cleanup, so the files scanned and the
			// backups removed come from the same folder tree.
			const SearchOption searchOption = SearchOption.AllDirectories;
			var modelPaths = Utils.GetFamilyFiles(directoryInfo, searchOption);
			var familyParameterName = form.FamilyParameter.EditValue.ToString() ?? string.Empty;
			var fovParameterName = form.FOVParameter.EditValue.ToString() ?? string.Empty;

			// Start timer
			var stopWatch = new Stopwatch();
			stopWatch.Start();
			foreach (var fileInfo in modelPaths)
			{
				// Any exception thrown while one file is handled is caught by the empty catch
				// below, and the loop moves on to the next file.
				try
				{
					// OpenDocumentFile opens the family without showing it in the Revit interface.
					var doc = app.OpenDocumentFile(fileInfo.FullName);
					var isReadOnlyFile = doc.IsReadOnlyFile;
					// The transaction is created up front but started only when association is
					// possible; the finally below disposes it on every path, including each
					// continue, because continue inside a try still runs the finally block.
					var transaction = new Transaction(doc, "Family Parameters");
					try
					{
						var familyParameter = doc.FamilyManager.get_Parameter(familyParameterName);
						if (familyParameter == null)
						{
							doc.Close();
							continue;
						}

						var filteredElementCollector = new FilteredElementCollector(doc);

						var familyInstanceList = filteredElementCollector.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();

						// Only the first matching instance is used, and StartsWith is
						// case-sensitive, so a family named "3d - viewing" would not match.
						var familyInstance =
							familyInstanceList.Where(a => a.Symbol.FamilyName.StartsWith("3D - Viewing"))
								.FirstOrDefault();
						if (familyInstance == null)
						{
							doc.Close();
							continue;
						}

						var fovParameter = familyInstance.LookupParameter(fovParameterName);
						if (fovParameter == null)
						{
							doc.Close();
							continue;
						}

						// Association is tried only when Revit reports that the parameter can be
						// associated; otherwise the file is closed with no transaction started.
						var canAssociate = doc.FamilyManager.CanElementParameterBeAssociated(fovParameter);
						if (canAssociate)
						{
							transaction.Start();
							doc.FamilyManager.AssociateElementParameterToFamilyParameter(fovParameter, familyParameter);
							// Regeneration happens before the preview update and the commit, so
							// the preview is refreshed after the association has been applied.
							doc.Regenerate();
							Utils.UpdatePreviewView(doc);
							transaction.Commit();
						}
					}
					finally
					{
						transaction.Dispose();
					}

					doc.Close();
				}
				catch
				{
				}
			}

			// The checkbox is read only after every file has been handled, so any cleanup runs
			// once for the whole tree.
			var cleanupBackups = form.CleanupBackupFiles.Checked;
			if (cleanupBackups) Utils.CleanupBackupFiles(directoryInfo, searchOption);

			stopWatch.Stop();
			// The format keeps only minutes, seconds and hundredths, so 75.5 seconds shows as
			// "01:15.50", and whole hours are left out of the text.
			XtraMessageBox.Show($"Total duration: {stopWatch.Elapsed:mm\\:ss\\.ff}");
		}
		catch (Exception ex)
		{
			// We should catch ALL exceptions, since this is the last frontier of this addin
			XtraMessageBox.Show(ex.Message);
		}
	}

	public new static PushButton AsPushButton(PulldownButton button, string name, Bitmap? image = null,
		Bitmap? largeImage = null, Bitmap? tooltipImage = null, bool isEnabled = true)
	{
		return AECCommandHelper.AsPushButton<AssociateFamilyParameterCommand>(button, name, image, largeImage,
			tooltipImage, isEnabled);
	}

	public new static PushButtonData AsPushButtonData(string name, Bitmap? image = null, Bitmap? largeImage = null,
		Bitmap? tooltipImage = null)
	{
		return AECCommandHelper.AsPushButtonData<AssociateFamilyParameterCommand>(name, image, largeImage,
			tooltipImage);
	}
}
