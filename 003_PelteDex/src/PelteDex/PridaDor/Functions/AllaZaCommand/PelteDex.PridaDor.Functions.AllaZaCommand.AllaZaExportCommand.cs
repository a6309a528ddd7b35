/*
 * Exports the Site Designer settings of the active Revit document to a JSON file, and only while
 * an internet connection exists and the plugin's offline mode is off. IsCommandAvailable applies
 * that gate to the ribbon button and updates the button's tooltip. Execute applies the same gate
 * again, then runs a sequence of steps. It collects the qualifying camera instances and reads any
 * settings already stored in the document. It lists family symbols it treats as custom brands and
 * warns about them. It reports camera errors, asks for a target path, and writes either the legacy
 * .siteDesigner format or the .asds format. The _doc field is assigned inside Execute and is read
 * by every later step. Each failure path logs the error, closes any progress splash and shows a
 * message box before returning.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using PelteDex.RenraBex.Functions;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Forms;
using PelteDex.PluginSettings;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using log4net;
using RevitToolkit.External;
using TelnoBex;
using SiteDesignerSettingsFile = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings;
using SiteDesignerData = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
	/// <summary>
	/// Manual transaction mode means Revit opens no transaction around this command, so any
	/// document change made during the export has to open its own.
	/// </summary>
	[Transaction(TransactionMode.Manual)]
	[Regeneration(RegenerationOption.Manual)]
	public class AllaZaExportCommand : ExternalCommand, IExternalCommandAvailability
	{
		/// <summary>
		/// Stays null until Execute assigns it, after the offline and design-standard checks pass.
		/// Code that reads it before that point sees null.
		/// </summary>
		public UIDocument _doc = null;
		#region Functions



		#endregion


		#region Public Methods

		/// <summary>
		/// Revit calls this to enable or disable the button. It returns true only when a connection
		/// exists and OfflineMode is false. As a side effect it rewrites the tooltip of the
		/// matching ribbon item so the user sees why the button is disabled.
		/// </summary>
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			// Reloads the settings so a change to OfflineMode takes effect without restarting
			// Revit.
			Settings.Load();

			bool isInternetConnected = TelnoBex.API.IsInternetConnected();
			bool res = isInternetConnected && Settings.OfflineMode == false;
			// A missing connection takes priority over offline mode. For example, connected and
			// offline gives the offline message, while disconnected gives "No Internet Connection"
			// whatever OfflineMode is.
			string tooltip = !isInternetConnected ? "No Internet Connection" : Settings.OfflineMode ? "SiteDesigner is unavialble while the plugin is in offline mode." : "Export Site Designer Settings.";
			
			// Any failure while finding or changing ribbon items is swallowed, so the availability
			// result is still returned.
			try
			{
				foreach(RibbonPanel rp in applicationData.GetRibbonPanels("AXIS"))
				{
					// Only the panel with this exact name is searched, and inside it only the item
					// with the exact export name gets the new tooltip.
					if (rp.Name != "Site Designer Settings") continue;
					foreach(RibbonItem ribbonItem in rp.GetItems())
					{
						if(ribbonItem.Name == "Site Designer Export")
						{
							ribbonItem.ToolTip = tooltip;
						}
					}
				}
			}
			catch { }

			return res;
		}

		/// <summary>
		/// Runs the whole export. Every early return leaves the document unwritten and the target
		/// file untouched, except a failure inside ToJson itself.
		/// </summary>
		public override void Execute()
		{
			ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


			try
			{
				log.Info("------------------------");
				log.Info("Site designer settings export");
				// The availability check may have run before the settings or the connection
				// changed, so both are checked again here before any work starts.
				Settings.Load();
				bool isInternetConnected = TelnoBex.API.IsInternetConnected();
				if(!isInternetConnected || Settings.OfflineMode)
				{
					string message = !isInternetConnected ? "No Internet Connection" : "The plugin is in offline mode.";
					log.Info($"The Site Designer is unavialble in offline mode.\n\nIsInternetConnected:{isInternetConnected}\n\nOfflineMode:{Settings.OfflineMode}");
					XtraMessageBox.Show(string.Concat("Cannot open Site Designer\n\n", message, "\n"), "Site Designer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				ExternalCommandData commandData = ExternalCommandData;

				log.Info("------------------------");
				
				// A false result stops the export before _doc is assigned. The message string is
				// passed to the helper for its own prompt.
				bool validated = AxisProductBrowser.Functions.DesignStandardHelper.CheckAndPromptForMixedDesignStandards(commandData, "Site Designer export cancelled.", true);
				if (!validated)
				{
					log.Info("Export cancelled");
					return;
				}
				
				log.Info("------------------------");
				// The second argument is the fully qualified method name, e.g.
				// "PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaExportCommand.Execute".
				Telemetry.Show2("------------------------", string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, ".", MethodBase.GetCurrentMethod()?.Name), null, null);

				// Must run before the element query below, which reads the document through _doc.
				_doc = commandData.Application.ActiveUIDocument;

				Document doc = commandData.Application.ActiveUIDocument.Document;
				Autodesk.Revit.DB.View activeView = doc.ActiveView;

				log.Info("Document: " + doc.Title);

				//Get Cameras Fom Document
				log.Info("Get Cameras from Document");
				var bics = new List<BuiltInCategory>() { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment };
				// Keeps elements from the two categories that pass IsZenneRia and have no
				// SuperComponent. This drops instances nested inside another family, so only
				// top-level cameras are exported. The list x is reused for the symbol check and
				// the error summaries.
				var x = _doc.Document.GetElements(bics, true).Where(a => AxisCamera.IsZenneRia(a as FamilyInstance))
				.Where(b => ((b as FamilyInstance).SuperComponent == null)).ToList();

				log.Info("All PridaDor In Document: " + x.Count + ". " + "Duplicates removed.");

				// Groups the cameras by category name, with "Unknown" when the category is null,
				// largest group first. The grouping is used only for the log summary.
				var link = x.GroupBy(c => c.Category?.BuiltInCategory.ToString() ?? "Unknown").OrderByDescending(d => d.Count());

				log.Info("Summary of camera categories:");
				foreach (var item in link)
				{
					Category category = item.First().Category;
					string categoryName = category?.BuiltInCategory.ToString() ?? "Unknown";
					log.Info($"	Key:{item.Key} Category:{categoryName} Count:{item.Count()}");
					// Logs up to three sample elements per group as "Id:Name".
					var instances = item.Take(3).Select(a => $"{a.Id.GetValue()}:{a.Name}");
					log.Info("		" + string.Join(" ----- ", instances));
				}

				log.Info("------------------------");

				//Get Settings From Document
				SiteDesignerSettingsFile settingsFile = null;
				try
				{
					// Sits in its own try so that a failure to read stored settings only logs. The
					// export then continues with settingsFile left null.
					settingsFile = SettingsLoader.GetSettingsFromDocument(_doc);
					log.Info("Get Settings from Document " + (settingsFile != null ? " - Success" : "- Fail"));

					if (settingsFile != null)
					{
						// Each null-conditional step falls back to a count of 0 when Settings,
						// items or All is missing.
						int settingsCount = settingsFile.Settings?.items?.All?.Count() ?? 0;
						log.Info($"Settings Count: {settingsCount}");

						if (settingsCount > 0)
						{
							var settingGroups = settingsFile.Settings.items.All.GroupBy(a => a.ItemType ?? "Unknown").OrderByDescending(a => a.Count());
							log.Info("Summary of settings for Document:");
							foreach (var item in settingGroups) log.Info($"	{item.Key} Count: {item.Count()}");



							// Items whose linkedId begins with the zero prefix tested here are
							// logged as missing settings. The total is logged, then at most five
							// entries.
							var missingSettings = settingsFile.Settings.items.All.Where(a => a.linkedId != null && a.linkedId.StartsWith("00000")).ToList();
							if(missingSettings.Any())
							{
								log.Warn($"Missing Settings Count: {missingSettings.Count()}");
								foreach (var settingsItem in missingSettings.Take(5))
								{
									log.Warn($"    Name: {settingsItem.name} Id: {settingsItem.linkedId} ElementId: {settingsItem.ElementId}");
								}
							}
						}
					}



				}
				catch (Exception e)
				{
					log.Error($"Get Settings for Document failed. {e.Message}", e);
				}

				//Does the document have cameras or settings?
				bool validSettings = x.Any();
				bool settigsInDocument = settingsFile?.Settings?.items?.All?.Any() ?? false;
				log.Info($"Settings Validation:    Legacy -> Cameras ={validSettings} Settings ={settigsInDocument}");
				if (!validSettings && !settigsInDocument)
				{
					log.Info("Cancelling: Site Designer does not have cameras or settings.");
					XtraMessageBox.Show("Site Designer does not have cameras or settings.", "No Cameras", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}		

				log.Info("------------------------");
				//Create sitedesigner settings from cameras
				SDProgressReporter splashProgress = new SDProgressReporter();
				// Forwards each progress report to the splash form as display text, detail text
				// and percentage. The null-conditional Default skips the calls when no splash is
				// open.
				splashProgress.ProgressChanged += (_, arg) =>
				{
					SplashScreenManager.Default?.SendCommand(
						SiteDesignerWaitForm.WaitFormCommand.SetDisplayText,
						arg.Message);
					SplashScreenManager.Default?.SendCommand(
						SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
						arg.DetailMessage);
					SplashScreenManager.Default?.SendCommand(
						SiteDesignerWaitForm.WaitFormCommand.SetProgress,
						arg.OverallPercentage);
				};

				log.Info("Showing Progress Form");
				// The splash is shown before the commands that initialise it. The maximum is set
				// to 100 and progress to 0, then the reporter is handed to the form.
				SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false);
				SplashScreenManager.Default?.SendCommand(
					SiteDesignerWaitForm.WaitFormCommand.SetDisplayText,
					"Generating settings from the cameras in this document...");
				SplashScreenManager.Default?.SendCommand(
					SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
					"");
				SplashScreenManager.Default?.SendCommand(
					SiteDesignerWaitForm.WaitFormCommand.SetMaxValue,
					100);
				SplashScreenManager.Default?.SendCommand(
					SiteDesignerWaitForm.WaitFormCommand.SetProgress,
					0);
				SplashScreenManager.Default?.SendCommand(
					SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter,
					splashProgress);

				var mapsList = new List<FamilySymbol>();

                try
                {
                    log.Info("Generating Maps List");
                    // Can end with OperationCanceledException, which is handled separately from
                    // other failures so the user gets a cancellation notice instead of an error.
                    mapsList = SiteDesignerImporter2.GetSupportedFamilySymbols(x,splashProgress);
					log.Info($"Maps	List Count: {mapsList.Count}");
				}
                catch (OperationCanceledException)
                {
                    log.Info("Maps list generation was cancelled by user");
                    SplashScreenManager.CloseForm();
                    XtraMessageBox.Show("Operation cancelled by user.", "Site Designer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                catch (Exception error)
                {
                    log.Error($"Generate Maps from Document failed. {error.Message}", error);
                    SplashScreenManager.CloseForm();
                    XtraMessageBox.Show($"Failed to generate maps brief.\n\n{error.Message}", "Site Designer Export failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                finally
                {
                    // Runs after the catch blocks too. Those have already closed the splash, so
                    // the close is guarded by the Default check and its own try.
                    if (SplashScreenManager.Default != null)
                    {
                        try { SplashScreenManager.CloseForm(); } catch { }
                    }
                }

                log.Info("Checking for Custom Camera Brands");
                // Builds one name per line, each prefixed with a newline. For example, symbols "A"
                // and "B" give "\nA\nB", which is appended to the dialog text.
                string maps = "";
				foreach (var item in mapsList)
				{
					maps += Environment.NewLine + item.Name;
				}

				// The warning appears only when at least one symbol was returned. Cancel aborts
				// the export, and OK continues with the same camera list.
				if (mapsList.Count > 0)
				{
					log.Warn($"Found	{mapsList.Count}	custom camera brands in project, without max support. Showing to user.");
					var args = new XtraMessageBoxArgs();
					args.Caption = "Custom Brands";
					
					args.Text = "Exporting the Site Designer Settings from this document may cause issues when importing it on other computers that don't have the required custom camera families present." + Environment.NewLine + Environment.NewLine +
						"Please notify the person who receives this Revit document to ensure there are no issues." + Environment.NewLine + Environment.NewLine +
                        "Custom camera brand families found in projet: " + Environment.NewLine + Environment.NewLine + maps;

					args.AllowHtmlText = DefaultBoolean.False;
					args.Icon = SystemIcons.Asterisk;
					args.Buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
					// SmartTextWrap is a static setting shared by every XtraMessageBox. It is
					// turned on only for this dialog and reset right after it is shown.
					XtraMessageBox.SmartTextWrap = true;
					args.DoNotShowAgainCheckBoxVisible = false;
					args.RegistryPath = Global.registryPath.Replace("CalleLix", "") ?? string.Empty;
					args.RegistryKey = "CustomCameraBrandsWarnings";
					// Asks for a Tahoma font at the dialog's current size and style.
					args.Appearance.Font = FontHelper.CreateAvailableFont("Tahoma", args.Appearance.Font.Size, args.Appearance.Font.Style);

					var dialogResult = XtraMessageBox.Show(args);
					
					XtraMessageBox.SmartTextWrap = false;

					if (dialogResult == DialogResult.Cancel)
					{
						log.Info("Export cancelled by user due to custom camera brands");
						return;
					}
					log.Info("User acknowledged custom camera brands");
				}

				// Timing starts after the custom-brand dialog, so the logged time still includes
				// the time the user spends on the error prompt and the save dialog.
				Stopwatch sw = new Stopwatch();
				sw.Start();

				// Update Logic
				log.Info("Update Logic");
				// Returns one message per camera problem. An empty list skips the prompt entirely.
				List<string> errors = SiteDesignerImporter2.BuildImportSummaries(x);
				bool plural = errors.Any();
				if (plural)
				{
					log.Warn(errors.Count + " camera errors found");
					foreach (var item in errors)
					{
						// Newlines inside a message are replaced with spaces so each error stays
						// on one log line.
						log.Warn("Camera Error: " + item.Replace('\n',' '));
					}

					string txt = "Camera errors found" + Environment.NewLine;
					foreach (var item in errors)
					{
						txt += item + Environment.NewLine;
					}
					txt += "Do you want to continue?";
					// OK continues the export despite the errors, and Cancel stops it.
					var dr = XtraMessageBox.Show(txt, "Export Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

					if(dr == DialogResult.Cancel)
					{
						log.Info("Export cancelled by user. Site Designer export");
						return;
					}
					log.Info("Camera Update Logic . Finished");
				}

				log.Info("Save file dialog");
				SaveFileDialog sfd = new SaveFileDialog();
				// When SDAsdsExportImport is set, only .asds can be chosen. Otherwise
				// .siteDesigner is listed first and is the default filter.
				if (Settings.SDAsdsExportImport)
				{
					sfd.Filter = "Site Designer|*.asds";
				}
				else
				{
					sfd.Filter = "Site Designer|*.siteDesigner|Site Designer|*.asds";
				}

				sfd.Title = "Export Site Designer";
				var res = sfd.ShowDialog();

				if (res == DialogResult.OK)
				{
					log.Info("Export File Path:	" + sfd.FileName);
					// The chosen extension decides the format. For example, "Site.SiteDesigner" is
					// lowercased and takes the legacy branch, while any other name goes to the
					// .asds branch.
					if(sfd.FileName.ToLower().EndsWith(".sitedesigner") || sfd.FileName.ToLower().EndsWith(".siteDesigner"))
					{
						log.Info("Exporting COMPLETE Site Designer Document (legacy export)");
						//Export Legacy Site Designer Text Document

						BindingList<ViewSheetSet> viewSets = new BindingList<ViewSheetSet>();
						log.Info("Get List of sheets from Document");
						FilteredElementCollector viewCollection = new FilteredElementCollector(_doc.Document);
						// The sheet sets are collected here only so their count can be logged.
						var viewSetsX = viewCollection.OfClass(typeof(ViewSheetSet)).Cast<ViewSheetSet>().ToList();
						log.Info($"Found {viewSetsX.Count} view set in Document");

						// Passed by ref into GetToSiteDesignerData, which fills logItems. The
						// warnings and errors in it are shown to the user after the export.
						ImportExportLog logger = new ImportExportLog();

						log.Info("Attatching to logger event");
						// The first splash is closed by now, so a new reporter and a new splash
						// with the same forwarding are set up for this longer step.
						SDProgressReporter progress = new SDProgressReporter();
						progress.ProgressChanged += (_, arg) =>
						{
							SplashScreenManager.Default?.SendCommand(
								SiteDesignerWaitForm.WaitFormCommand.SetDisplayText,
								arg.Message);
							SplashScreenManager.Default?.SendCommand(
								SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
								arg.DetailMessage);
							SplashScreenManager.Default?.SendCommand(
								SiteDesignerWaitForm.WaitFormCommand.SetProgress,
								arg.OverallPercentage);
						};

						log.Info("Showing progress dialog");
						SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false);
						SplashScreenManager.Default?.SendCommand(
							SiteDesignerWaitForm.WaitFormCommand.SetDisplayText,
							"Exporting site designer...");
						SplashScreenManager.Default?.SendCommand(
							SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
							"");
						SplashScreenManager.Default?.SendCommand(
							SiteDesignerWaitForm.WaitFormCommand.SetMaxValue,
							100);
						SplashScreenManager.Default?.SendCommand(
							SiteDesignerWaitForm.WaitFormCommand.SetProgress,
							0);
						SplashScreenManager.Default?.SendCommand(
							SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter,
							progress);
						
						SiteDesignerSettingsFile siteDesignerData = null;

                        try
                        {
							log.Info("Starting export...");
							// Receives the settingsFile read earlier, which may be null if that
							// read failed or found nothing.
							siteDesignerData = SettingsLoader.GetToSiteDesignerData(_doc, false, settingsFile, ref logger, progress);


							// A null result closes the splash and ends the command without showing
							// any message box.
							if(siteDesignerData == null)
							{
								log.Warn("Export returned null");
								SplashScreenManager.CloseForm();
								return;
							}
							log.Info($"Export completed - {siteDesignerData.Settings?.items?.All?.Count() ?? 0} items");
						}
                        catch (OperationCanceledException)
                        {
                            log.Info("Export was cancelled by user");
                            SplashScreenManager.CloseForm();
                            XtraMessageBox.Show("Operation cancelled by user.", "Site Designer Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        catch (Exception error)
                        {
                            log.Error($"Generate Settings from Document failed. {error.Message}", error);
                            SplashScreenManager.CloseForm();
                            XtraMessageBox.Show($"Failed to generate settings.\n\n{error.Message}", "Site Designer Export failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        finally
                        {
                            if (SplashScreenManager.Default != null)
                            {
                                try { SplashScreenManager.CloseForm(); } catch { }
                            }
                        }

                        // Only Warning and Error entries are kept. The count in the dialog text
                        // below covers both kinds.
                        var loggerItems = logger.logItems.Where(a => a.itemType == SDImportExportLogItemType.Warning || a.itemType == SDImportExportLogItemType.Error).ToList();
                        if (loggerItems.Any())
                        {
                            log.Warn("Export Logger Count: " + loggerItems.Count);
                            foreach (var item in loggerItems)
                            {
								if(item.itemType == SDImportExportLogItemType.Error)
								{
									log.Error($"  --- " + item.message);
								}
								else
								{
									log.Warn($"  --- " + item.message);
								}
                            }

                            string warningsTexts = $@"The log contains {loggerItems.Count} warnings.
The Site Designer settings in this exported document might not be able to work correctly on other systems that don't have the Axis camera brand in Revit.
Would you like to view the log file?";

                            // Either answer continues to the save. OK only adds a dialog listing
                            // the kept entries first.
                            var diagRes = MessageBox.Show(warningsTexts, "Data warnings", MessageBoxButtons.OKCancel);
                            if(diagRes == DialogResult.OK)
                            {
                                // The using declaration disposes the dialog when the enclosing if
                                // block ends.
                                using var SiteDesignerImportWarningsDialog = new frmSDImportWarnings("Data warnings", loggerItems);
                                SiteDesignerImportWarningsDialog.ShowDialog();
                            }
                        }
                        

						log.Info($"Trying to export");
						// Changes the object returned by the export before it is written, so the
						// saved file has an empty maps collection.
						siteDesignerData.Settings.maps.Clear(); //Maps blocks are out dated
						log.Info($"Exporting file to: {sfd.FileName}");
						try
						{
							// Writes indented JSON to the chosen path. A failure here returns
							// before the success message.
							siteDesignerData.ToJson(sfd.FileName, JsonFormat.Pretty);
							log.Info("Export completed successfully");
						}
						catch (Exception c)
						{
							log.Error($"Failed to save site designer - {c.Message}", c);
							XtraMessageBox.Show("Failed to save site designer" + Environment.NewLine + Environment.NewLine + c.Message, "Site Designer Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
					else
					{
                        log.Info($"Showing sveAsDailog");
                        try
                        {
                            // This branch builds its data fresh from _doc through
                            // SiteDesignerExporter. It does not use settingsFile, the camera error
                            // list or the export logger from the legacy branch.
                            SiteDesignerExporter exporter = new SiteDesignerExporter();
                            log.Info($"Loading settings from document");
                            SiteDesignerData settingsAsdsFile = exporter.LoadSettingsFromDocument(_doc);
                            log.Info($"Exporting file to: {sfd.FileName}");
                            settingsAsdsFile.ToJson(sfd.FileName, JsonFormat.Pretty);
                            log.Info("Export completed successfully");
                        }
                        catch (Exception d)
                        {
                            log.Error($"Failed to save site designer - {d.Message}", d);
                            XtraMessageBox.Show("Failed to save site designer" + Environment.NewLine + Environment.NewLine + d.Message, "Site Designer Export failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

					log.Info("Finished exporting site designer");
					// Reached only after one of the two branches has written the file without
					// throwing.
					var args = new XtraMessageBoxArgs();
					args.AllowHtmlText = DefaultBoolean.True;
					// Any hyperlink clicked in the message text is opened through the shell, and a
					// null link becomes an empty string.
					args.HyperlinkClick += (_, linkArgs) => Process.Start(new ProcessStartInfo(linkArgs.Link ?? string.Empty) { UseShellExecute = true });
					args.Text = $@"Export completed successfully!";
					args.Caption = "Site Designer Export";
					args.Buttons = new DialogResult[] { DialogResult.OK };
					XtraMessageBox.Show(args);
				}
				else
				{
					// Closing the save dialog without OK only logs. Execution then falls through
					// to the timing log.
					log.Info("Export Cancelled");
				}

				// Only runs after a successful save or a cancelled save dialog, so the time is not
				// logged on any early return.
				sw.Stop();
				log.Info("Export Time: " + sw.Elapsed);

				log.Info("Export the site designer settings command. Completed");
			}
			catch (Exception ex)
			{
				// Logs the message with the exception and then the stack trace as a separate
				// entry.
				log.Error("Export site designer Error: " + ex.Message, ex);
				log.Error("Export site designer Error: " + ex.StackTrace);
				// An unexpected exception may leave a splash open, so closing it is tried here. A
				// failure of that close is ignored so the error message is still shown.
				try
				{
					SplashScreenManager.CloseForm();
				}
				catch { }
				XtraMessageBox.Show($"Export site designer Error:{Environment.NewLine}{ex.Message}{Environment.NewLine}", "Export Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		} 
		#endregion
		/// <summary>
		/// Opens the clicked link through the shell, as the handler at the end of Execute does.
		/// </summary>
		void DialogHyperLinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			Process.Start(new ProcessStartInfo(e.Link ?? string.Empty) { UseShellExecute = true });
		}
		/// <summary>
		/// Writes the message box's stored state to the registry when it closes.
		/// </summary>
		void MessageBox_Closed(object sender, XtraMessageBoxClosedArgs e)
		{
			e.SaveToRegistry();
		}
		/// <summary>
		/// Restores the message box's stored state from the registry when it loads.
		/// </summary>
		void MessageBox_Load(object sender, XtraMessageBoxLoadArgs e)
		{	
			e.RestoreFromRegistry();
		}
	}
}
