/*
 * Collects writable parameter values from Revit elements into a list of camera records, saves that
 * list as a JSON file and reads it back. It then applies the loaded values to the elements whose
 * ids match. GetFromSelection builds an instance from elements, ToJson saves it through a save
 * dialog, and FromJson returns a new instance from a chosen file. UpdateModel writes each record's
 * values onto the element with the same id. Values are keyed by parameter name, and each record
 * keeps one value slot per Revit storage type, filled according to the parameter's storage type.
 */
using Autodesk.Revit.DB;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Linq;
using PelteDex;

namespace PelteDex.PridaDor.Functions
{
    public class JaldeRo
    {

        /// <summary>
        /// Backing list behind the cameras property; Newtonsoft.Json writes and reads the public
        /// property, so its name is the JSON key.
        /// </summary>
        private List<AxisBasicCamera> _cameras = new List<AxisBasicCamera>();


        public List<AxisBasicCamera> cameras { get {  return _cameras; } set { _cameras = value; } }

        public JaldeRo()
        {
        }

        /// <summary>
        /// Builds one camera record per element, in input order, from two passes. The known
        /// parameter names are stored under their own names; the renamed pairs are looked up by the
        /// first name and stored under the second. A parameter is kept only if the element has it,
        /// it has a value and it is writable.
        /// </summary>
        public static JaldeRo GetFromSelection(List<Element> PridaDor, ILog Log)
        {
            Parameter param;
            int paramCount = 0;
            List<string> parameterNames = HelperFunctions.GetKnownParameters();
            List<System.Tuple<string, string>> updatedParameterNames = HelperFunctions.GetUpdatedParameterNames();

            Log.Info($"Selection contains {parameterNames.Count} parameters:");
            foreach (string parname in parameterNames)
                Log.Info(parname ?? string.Empty);

            JaldeRo cameraParameters = new JaldeRo();

            foreach (Element e in PridaDor)
            {
                Log.Info($"Retrieving parameters for {e?.Name} - {e.Id}");
                AxisBasicCamera camera = new AxisBasicCamera
                {
                    ElementId = e.Id.Value,
                    Name = e.Name
                };
                // The record is added to the list before its parameters are filled; the parameters
                // added later go into the same object, so they still appear in the list.
                cameraParameters.cameras.Add(camera);
                // Reset for each element, so the log line gives that element's count across both
                // passes.
                paramCount = 0;
                foreach (string parameterName in parameterNames)
                {
                    param = e.LookupParameter(parameterName);
                    if (param != null && param.HasValue && !param.IsReadOnly)
                    {
                        paramCount++;
                        AxisParameter axisparam = new AxisParameter { Name = param.Definition?.Name ?? String.Empty };
                        camera.Parameters.Add(axisparam);
                        // Only one value slot is set, chosen by storage type; None and any other
                        // type fall back to the display text from AsValueString, stored as a
                        // string.
                        switch (param.StorageType)
                        {
                            case StorageType.Double:
                                axisparam.DValue = param.AsDouble();
                                break;
                            case StorageType.ElementId:
                                // The id is kept as its numeric value so that UpdateModel can
                                // rebuild it with new ElementId.
                                axisparam.EidValue = param.AsElementId().Value;
                                break;
                            case StorageType.Integer:
                                axisparam.IValue = param.AsInteger();
                                break;
                            case StorageType.String:
                                axisparam.SValue = param.AsString();
                                break;
                            case StorageType.None:
                                axisparam.SValue = param.AsValueString();
                                break;
                            default:
                                axisparam.SValue = param.AsValueString();
                                break;
                        }
                    }
                }
                foreach (System.Tuple<string, string> renamedParameter in updatedParameterNames)
                {
                    // Lookup uses the first name of the pair while the record stores the second,
                    // so UpdateModel later looks the parameter up under the second name.
                    param = e.LookupParameter(renamedParameter.Item1);
                    if (param != null && param.HasValue && !param.IsReadOnly)
                    {
                        paramCount++;
                        AxisParameter axisparam = new AxisParameter { Name = renamedParameter.Item2 ?? String.Empty };
                        camera.Parameters.Add(axisparam);
                        switch (param.StorageType)
                        {
                            case StorageType.Double:
                                axisparam.DValue = param.AsDouble();
                                break;
                            case StorageType.ElementId:
                                axisparam.EidValue = param.AsElementId().Value;
                                break;
                            case StorageType.Integer:
                                axisparam.IValue = param.AsInteger();
                                break;
                            case StorageType.String:
                                axisparam.SValue = param.AsString();
                                break;
                            case StorageType.None:
                                axisparam.SValue = param.AsValueString();
                                break;
                            default:
                                axisparam.SValue = param.AsValueString();
                                break;
                        }
                    }
                }
                Log.Info($"Retrieved {paramCount} parameters from camera.");
            }
            return cameraParameters;
        }
        /// <summary>
        /// Serializes the whole instance as indented JSON before asking for a path, then writes it
        /// with a single WriteLine. Returns false when the dialog is not confirmed or any step
        /// throws; the exception is logged, not shown.
        /// </summary>
        public bool ToJson(ILog Log)
        {
            try
            {
                string jsonparams = JsonConvert.SerializeObject(this, Formatting.Indented);

                XtraSaveFileDialog saveFileDialog = new XtraSaveFileDialog()
                {
                    Title = "Save File Camera Parameters As",
                    Filter = "JSON Files|*.json"
                };
                DialogResult result = saveFileDialog.ShowDialog();
                if(result != DialogResult.OK) 
                {
                    return false;
                }
                using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                {
                    Log.Info($"Saving Camera Parameters JSON to: {saveFileDialog.FileName}");
                    sw.WriteLine(jsonparams);
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Error for export revit camera parameters - Message: {ex.Message}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null in three cases: the dialog is not confirmed, the file yields no object or
        /// no cameras, or reading or parsing throws. Only the no-cameras case shows a message box;
        /// the other two are only logged.
        /// </summary>
        public static JaldeRo FromJson(ILog Log)
        {
            try
            {
                XtraOpenFileDialog openFileDialog = new XtraOpenFileDialog()
                {
                    Title = "Select Camera Parameters File",
                    Filter = "JSON Files|*.json"
                };

                DialogResult result = openFileDialog.ShowDialog();
                if (result != DialogResult.OK)
                {
                    Log.Info("no file selected");
                    return null;
                }
                Log.Info($"Loading Camera Parameters from: {openFileDialog.FileName}");

                string rawJson = String.Empty;
                using (StreamReader sr = new StreamReader(openFileDialog.FileName))
                {
                    rawJson = sr.ReadToEnd();
                }

                // Deserialize
                var deserializedObject = JsonConvert.DeserializeObject(rawJson, typeof(JaldeRo));
                JaldeRo aCameraParams = deserializedObject as JaldeRo;

                // A file whose cameras list comes out empty is treated as a failed load, the same
                // as one that deserializes to null.
                if (aCameraParams == null || aCameraParams.cameras.Count == 0)
                {
                    Log.Info($"Camera Parameters load failed: parsed camera count: {aCameraParams?.cameras?.Count}.");
                    XtraMessageBox.Show($"Camera Parameters load failed: parsed camera count: {aCameraParams?.cameras?.Count}.");
                    return null;
                }
                else
                    return aCameraParams;
            }
            catch (Exception ex)
            {
                Log.Info($"Camera Parameters load failed: parsed camera count: {ex.Message}");
                return null;
            }

        }
        /// <summary>
        /// Writes saved values onto the elements whose id matches a record's ElementId.
        /// Parameter.Set changes the model, so the caller must already have a transaction open; a
        /// Set that throws is logged and the next parameter is tried. The return value is
        /// matchingcameras plus one per matched record. Passing 0 with five records, three of whose
        /// ids are in PridaDor, returns 3. Records without a match are skipped silently.
        /// </summary>
        public int UpdateModel(List<Element> PridaDor, ILog Log, int matchingcameras)
        {
            // populate known camera parameters to all cameras in selection

            foreach (AxisBasicCamera aCamera in this.cameras) //from json
            {
                Log.Info($"Processing camera from JSON: {aCamera?.Name} - {aCamera?.ElementId}");

                // Only the first element with the same id is used; records are matched by id
                // alone, not by name.
                Element? matchingAxisCamera = PridaDor.Where(a => a.Id.Value == aCamera.ElementId).FirstOrDefault();
                if (matchingAxisCamera == null)
                    continue;

                Log.Info($"Matching Camera found in selection - saving parameters to: {matchingAxisCamera?.Name} - {matchingAxisCamera?.Id.Value}");
                matchingcameras++;

                int pCount = 0;
                foreach (AxisParameter aParam in aCamera.Parameters)
                {
                    Parameter param = matchingAxisCamera.LookupParameter(aParam.Name);
                    // Missing and read-only parameters are skipped and not counted; pCount still
                    // includes parameters whose Set then throws.
                    if (param == null || param.IsReadOnly)
                        continue;

                    pCount++;
                    try
                    {
                        // The branch follows the model parameter's current storage type, not how
                        // the value was saved, so the slot read is the one for the current type.
                        switch (param.StorageType)
                        {
                            case StorageType.Double:
                                param.Set(aParam.DValue);
                                break;
                            case StorageType.ElementId:

                                // Rebuilds the id from the stored numeric value written by
                                // GetFromSelection.
                                ElementId eid = new ElementId(aParam.EidValue);
                                param.Set(eid);
                                break;
                            case StorageType.Integer:
                                param.Set(aParam.IValue);
                                break;
                            case StorageType.String:

                                param.Set(aParam.SValue);
                                break;
                            case StorageType.None:
                                param.Set(aParam.SValue);
                                break;
                            default:
                                param.Set(aParam.SValue);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error($"Error setting parameter - {param?.Definition?.Name} - {ex.Message}");
                    }
                }
                Log.Info($"{pCount} parameters set from JSON to current model.");
            }
            return matchingcameras;

        }

    }
}
