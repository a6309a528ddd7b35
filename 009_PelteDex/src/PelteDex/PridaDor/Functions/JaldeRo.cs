/*
 * Copies writable parameter values from a list of Revit elements into a serializable container of
 * cameras, saves it as JSON through a file dialog, loads it back, and writes the values onto
 * elements whose integer id matches. GetFromSelection builds the container and ToJson saves it;
 * FromJson loads a container and UpdateModel applies it. Each value is kept in whichever typed
 * field of AxisParameter matches the parameter's storage type. Renamed parameters are read under
 * their old name but stored under the new one, so a restore looks them up by the new name.
 */
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public class JaldeRo
    {
        /// <summary>
        /// Starts as an empty list, and JSON deserialization fills it when a file is loaded.
        /// </summary>
        public List<AxisBasicCamera> cameras { get; set; } = new List<AxisBasicCamera>();

        /// <summary>
        /// Builds one AxisBasicCamera per element, keyed by its integer element id, and records
        /// only parameters that exist, have a value and are writable. A name can be recorded twice
        /// if it appears in both parameter lists.
        /// </summary>
        public static JaldeRo GetFromSelection(List<Element> AXISCameras, ILog Log)
        {
            Element e = null;

            AxisBasicCamera cam = null;
            Parameter p;
            AxisParameter ap;

            var knowparams = HelperFunctions.GetKnownParameters();
            // Each entry pairs the name looked up on the element (Item1) with the name the value
            // is saved under (Item2).
            var renamedparams = HelperFunctions.GetUpdatedParameterNames();

            Log.Info($"Exporting {knowparams.Count} parameters.");
            foreach (var ps in knowparams)
            {
                Log.Info(ps ?? string.Empty);
            }

            JaldeRo jaldeRo = new JaldeRo();

            foreach (var ee in AXISCameras)
            {
                e = ee;
                Log.Info(string.Format("[{0}]; Element Id [{1}]", e?.Name, e.Id));
                cam = new AxisBasicCamera();
                cam.ElementId = e.Id.IntegerValue;
                cam.Name = e.Name;

                // The camera is added before its parameters are filled, so later additions to its
                // Parameters list still end up in the result.
                jaldeRo.cameras.Add(cam);
                // Counts values recorded from both lists together, and is used only for the log
                // line after them.
                int s = 0;
                foreach (string ekey in knowparams)
                {
                    p = e.LookupParameter(ekey);

                    if (p != null && p.HasValue && p.IsReadOnly == false)
                    {
                        s++;
                        ap = new AxisParameter()
                        {
                            Name = p.Definition?.Name ?? string.Empty
                        };
                        cam.Parameters.Add(ap);
                        // Only the field matching the storage type is set, and the other fields
                        // keep their defaults. StorageType.None and any other type fall back to
                        // the display string from AsValueString.
                        switch (p.StorageType)
                        {
                            case StorageType.Double:
                                ap.DValue = p.AsDouble();
                                break;
                            case StorageType.ElementId:
                                ap.EidValue = p.AsElementId().IntegerValue;
                                break;
                            case StorageType.Integer:
                                ap.IValue = p.AsInteger();
                                break;
                            case StorageType.String:
                                ap.SValue = p.AsString();
                                break;
                            case StorageType.None:
                                ap.SValue = p.AsValueString();
                                break;
                            default:
                                ap.SValue = p.AsValueString();
                                break;
                        }
                    }
                }

                foreach (var ekey in renamedparams)
                {
                    // For a pair ("A","B"), the value is read from parameter "A" but saved with
                    // the name "B", so UpdateModel will later look up "B" on the target element.
                    p = e.LookupParameter(ekey.Item1);

                    if (p != null && p.HasValue && p.IsReadOnly == false)
                    {
                        s++;
                        ap = new AxisParameter()
                        {
                            Name = ekey.Item2 ?? string.Empty
                        };
                        cam.Parameters.Add(ap);
                        switch (p.StorageType)
                        {
                            case StorageType.Double:
                                ap.DValue = p.AsDouble();
                                break;
                            case StorageType.ElementId:
                                ap.EidValue = p.AsElementId().IntegerValue;
                                break;
                            case StorageType.Integer:
                                ap.IValue = p.AsInteger();
                                break;
                            case StorageType.String:
                                ap.SValue = p.AsString();
                                break;
                            case StorageType.None:
                                ap.SValue = p.AsValueString();
                                break;
                            default:
                                ap.SValue = p.AsValueString();
                                break;
                        }
                    }
                }

                Log.Info($"Successfully exported {s} parameter values.");
            }
            return jaldeRo;
        }

        /// <summary>
        /// Serializes the whole container before showing the dialog. Returns false when the user
        /// cancels or any step throws, and returns true only after the file is written.
        /// </summary>
        public bool ToJson(ILog Log)
        {
            try
            {
                string save = JsonConvert.SerializeObject(this, Formatting.Indented);

                var saveDialog = new XtraSaveFileDialog();
                saveDialog.Title = "Save JaldeRo to a json file";
                saveDialog.Filter = "JSON file (*.json)|*.json";

                if (!(saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK))
                {
                    return false;
                }

                // StreamWriter overwrites any existing file at the chosen path.
                using (StreamWriter sw = new StreamWriter(saveDialog.FileName))
                {
                    Log.Info("Saving to: " + saveDialog.FileName);
                    sw.WriteLine(save);
                }

            }
            catch (System.Exception ax)
            {
                Log.Error("Could not save parameters. Error: " + ax.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, when the file yields no container or no
        /// cameras, or when reading or parsing throws. Exceptions are logged at Info level rather
        /// than Error.
        /// </summary>
        public static JaldeRo FromJson(ILog Log)
        {
            try
            {
                var dialog = new XtraOpenFileDialog();
                dialog.Title = "Select a file with JaldeRo";
                dialog.Filter = "JSON file (*.json)|*.json";
                if (!(dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK))
                {
                    Log.Info("Operation canceled");
                    return null;
                }
                Log.Info("Reading configuration from: " + dialog.FileName);
                var param = string.Empty;

                using (StreamReader sr = new StreamReader(dialog.FileName))
                {
                    param = sr.ReadToEnd();
                }

                var tmp = JsonConvert.DeserializeObject(param, typeof(JaldeRo));
                var parameters = tmp as JaldeRo;

                // A file with an empty camera list counts as a failure as well, and the user is
                // told through a message box.
                if (parameters == null || parameters.cameras.Count == 0)
                {

                    Log.Info($"JaldeRo are null or empty. Can not proceed. Cameras: {parameters?.cameras?.Count}");
                    XtraMessageBox.Show($"JaldeRo are null or empty. Can not proceed. Cameras: {parameters?.cameras?.Count}");
                    return null;
                }

                return parameters;
            }
            catch (System.Exception ex)
            {
                Log.Info("An error occurred while accessing JSON file. Error: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// The matchingcameras argument is a starting count that is raised once per camera found
        /// and then returned, so callers can add to a running total. For example, passing 2 when 3
        /// of the stored cameras exist in the list returns 5.
        /// </summary>
        public int UpdateModel(List<Element> AXISCameras, ILog Log, int matchingcameras)
        {
            foreach (var cam in this.cameras)
            {
                Log.Info($"Updating [{cam?.Name}]; element id: {cam?.ElementId}");

                // Matches on the stored integer id with a linear search of the list for each
                // stored camera. Cameras with no match are skipped.
                var element = AXISCameras.Where(z => z.Id.IntegerValue == cam.ElementId).FirstOrDefault();

                if (element == null)
                {
                    //not found
                    Log.Info($"Not found in model. Skipping.");
                    continue;
                }

                Log.Info($"Found camera in the model. Proceed.");
                matchingcameras++;
                int s = 0;
                Parameter p;
                foreach (AxisParameter ap in cam.Parameters)
                {
                    // Unlike the export, this check does not test HasValue. Only missing or
                    // read-only parameters are skipped.
                    p = element.LookupParameter(ap.Name);
                    if (p == null || p.IsReadOnly)
                    {
                        continue;
                    }
                    // Counted before Set runs, so parameters whose Set throws are still included
                    // in the logged total.
                    s++;
                    try
                    {
                        // Chooses the stored field by the target parameter's storage type, not by
                        // the field that was filled at export. If the two types differ, the
                        // unfilled field's default value is written. Revit only accepts Set inside
                        // an open transaction, so the caller must have one running.
                        switch (p.StorageType)
                        {
                            case StorageType.Double:
                                p.Set(ap.DValue);
                                break;
                            case StorageType.ElementId:
                                var eid = new ElementId(ap.EidValue);
                                p.Set(eid);
                                break;
                            case StorageType.Integer:
                                p.Set(ap.IValue);
                                break;
                            case StorageType.String:
                                p.Set(ap.SValue);
                                break;
                            case StorageType.None:
                                p.Set(ap.SValue);
                                break;
                            default:
                                p.Set(ap.SValue);
                                break;
                        }
                    }
                    catch (Exception ax)
                    {
                        Log.Error("Exporting [" + p?.Definition?.Name + "] failed, error: " + ax.Message);
                    }
                }
                Log.Info($"Successfuly updated {s} parameters.");
            }

            return matchingcameras;
        }
    }
}
