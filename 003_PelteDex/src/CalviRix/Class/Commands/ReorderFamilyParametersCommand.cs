/*
 * A batch command that reorders the parameters of every family file in a folder tree. A dialog
 * supplies the folder and an ordered list of parameter groups, each holding parameter names. When
 * the dialog returns OK or Yes and the list is not empty, each family file is opened, its matching
 * parameters are put first in the given order with all others after them, and the file is saved
 * and closed. An exception in any file stops the rest of the batch and is shown to the user, while
 * files already handled stay saved.
 */
using PelteDex.CalviRix.Class;
using CalviRix.Forms;
using CalviRix.Properties;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CalviRix.Class.Commands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
[AECCommand(Text = "Reorder Parameters", Tooltip = "Reorder Parameters", Description = "Reorder Parameters")]
// ReSharper disable once UnusedType.Global
public class ReorderFamilyParametersCommand : ExternalCommand
{
	public override void Execute()
	{
		try
		{
			var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
			const string eventName = "<event name>";
			log.Info(eventName);
			Telemetry.Show2(eventName, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + Strings.Dot + MethodBase.GetCurrentMethod()?.Name, null, null);

			var form = new frmReorderParameters(ExternalCommandData);
			var res = form.ShowDialog();

			// Both OK and Yes count as confirmation; any other result ends the command with
			// nothing changed.
			var isBool = res == DialogResult.OK || res == DialogResult.Yes;
			if (!isBool) return;

			// A null or empty list means no order was given, so no file is opened.
			var isBool2 = form.OrderedParameters != null && form.OrderedParameters.Count > 0;
			if (isBool2)
			{
				var path = form.Path.EditValue.ToString();
				// ToList yields the List that ProcessFile takes.
				var famParameterGroups = form.OrderedParameters.ToList();
				var directoryInfo = new DirectoryInfo(path);
				const SearchOption searchOption = SearchOption.AllDirectories;
				var number = 0;
				var familyFiles = Utils.GetFamilyFiles(directoryInfo, searchOption);
				var _ = familyFiles.Count;
				foreach (var fileInfo in familyFiles)
				{
					number += 1;
					// ProcessFile is not wrapped in its own try, so its first exception leaves the
					// loop and reaches the outer catch.
					ProcessFile(ExternalCommandData, famParameterGroups, fileInfo);
				}
			}
		}
		catch (Exception ex)
		{
			// We should catch ALL exceptions, since this is the last frontier of this addin
			XtraMessageBox.Show(ex.Message);
		}
	}

	/// <summary>
	/// Opens one family file, rebuilds its parameter order inside a transaction, commits and saves;
	/// the outer finally closes the document even when reordering or saving throws.
	/// </summary>
	private static void ProcessFile(ExternalCommandData commandData, List<FamParameterGroup> famParameterGroups,
		FileInfo fileInfo)
	{
		var doc = commandData.Application.Application.OpenDocumentFile(fileInfo.FullName);
		try
		{
			var isReadOnlyFile = doc.IsReadOnlyFile;
			var transaction = new Transaction(doc, "Order Parameters");
			try
			{
				// Manual transaction mode means Revit opens no transaction, so one must be running
				// before ReorderParameters can change the family.
				transaction.Start();
				var familyManager = doc.FamilyManager;
				// GetParameters gives the family's current parameter order, which the remaining
				// parameters keep.
				var parameter = familyManager.GetParameters();

				var parameterOrdered = new List<FamilyParameter>();
				foreach (var famParameterGroup in famParameterGroups)
					foreach (var famParameter in famParameterGroup.parameters)
					{
						// A match needs both the group's type id and the parameter name, so a name
						// listed under the wrong group is not found and that parameter simply
						// falls through to the remainder.
						var parameter2 =
							parameter.Where(a =>
								a.Definition.GetGroupTypeId().TypeId == famParameterGroup.builtInParameterGroup.TypeId &&
								a.Definition.Name == famParameter.Name).FirstOrDefault();

						var isBool = parameter2 != null;
						if (isBool)
							parameterOrdered.Add(parameter2);
					}

				// Parameters found above come first, in the order the groups and their
				// parameters were listed; the rest follow in their current order.
				foreach (var remaining in parameter)
					if (!parameterOrdered.Contains(remaining))
						parameterOrdered.Add(remaining);
				// For example, a group Dimensions listing Width then Height, applied to a family
				// whose parameters are Height, Material and Width with both dimensions in that
				// group, gives the order Width, Height, Material.
				doc.FamilyManager.ReorderParameters(parameterOrdered);
				transaction.Commit();
				// The save comes after the commit, so the new order written to the file is the
				// committed one.
				doc.Save();
			}
			finally
			{
				transaction.Dispose();
			}
		}
		finally
		{
			// Close runs last on every path, so a file that failed mid-way is not left open during
			// the rest of the batch.
			doc.Close();
		}
	}

	public new static PushButton AsPushButton(PulldownButton button, string name, System.Drawing.Bitmap? image = null,
		System.Drawing.Bitmap? largeImage = null, System.Drawing.Bitmap? tooltipImage = null, bool isEnabled = true)
	{
		return AECCommandHelper.AsPushButton<ReorderFamilyParametersCommand>(button, name, image, largeImage,
			tooltipImage, isEnabled);
	}

	public new static PushButtonData AsPushButtonData(string name, System.Drawing.Bitmap? image = null,
		System.Drawing.Bitmap? largeImage = null, System.Drawing.Bitmap? tooltipImage = null)
	{
		return AECCommandHelper.AsPushButtonData<ReorderFamilyParametersCommand>(name, image, largeImage,
			tooltipImage);
	}
}
