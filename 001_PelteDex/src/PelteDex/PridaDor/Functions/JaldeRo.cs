/*
 * Holds a list of camera records, each made of an element id, a name and parameter values, and
 * moves them between Revit elements and a JSON file. GetFromSelection reads the writable
 * parameters that have values from the given elements. ToJson writes the whole object as indented
 * JSON to a path the user picks, and FromJson reads such a file back. UpdateModel writes the
 * stored values into elements whose integer id matches a record. Revit allows Parameter.Set only
 * inside an open transaction, and UpdateModel opens none, so its caller must have one open.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using Formatting = Newtonsoft.Json.Formatting;

namespace PelteDex.PridaDor.Functions
{
    public class JaldeRo
    {
        /// <summary>
        /// Hidden from the debugger. JSON only sees the list through the public cameras property,
        /// whose name is the JSON key.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<AxisBasicCamera> _cameras = new List<AxisBasicCamera>();

		/// <summary>
		/// The parameterless constructor lets Newtonsoft create instances when deserializing.
		/// </summary>
		public JaldeRo() { }

        public List<AxisBasicCamera> cameras { get { return _cameras; } set { _cameras = value; } }

        public static JaldeRo GetFromSelection(List<Element> PridaDor, ILog Log)
        {
            Element element = null;

            // Known names are looked up and stored under their own definition name. Each
            // updated-name pair is looked up by Item1 and stored under Item2.
            List<string> parameterKnownNames = HelperFunctions.GetKnownParameters();
            List<Tuple<string, string>> parameterUpdatedNames = HelperFunctions.GetUpdatedParameterNames();
            Log.Info("Parameters count = " + parameterKnownNames.Count);

            string param = null;
            foreach (var item in parameterKnownNames)
            {
                param = item;
                Log.Info(param ?? string.Empty);
            }

            JaldeRo camparams = new JaldeRo();

            foreach (var e in PridaDor)
            {
                element = e;
                Log.Info("Element Name = " + element?.Name + " Id = " + element.Id);

                AxisBasicCamera cam = new AxisBasicCamera();
                // The integer id is the only key UpdateModel later matches on.
                cam.ElementId = element.Id.IntegerValue;
                cam.Name = element.Name;
                // The camera is added before its parameters are filled, and the same object is
                // then filled in place.
                camparams.cameras.Add(cam);
                int count = 0;
                foreach (string aname in parameterKnownNames)
                {
                    Parameter param1 = element.LookupParameter(aname);
                    // A parameter is captured only if it exists, has a value and is writable, so
                    // every captured value is one UpdateModel can try to set again.
                    bool ok1 = (param1 != null && param1.HasValue && !param1.IsReadOnly);
                    if (ok1)
                    {
                        count++;
                        AxisParameter apar = new AxisParameter();
                        apar.Name = param1.Definition?.Name ?? string.Empty;
                        cam.Parameters.Add(apar);

                        // Only one of the four value fields is set, chosen by storage type. None
                        // and unknown types store the display string.
                        switch (param1.StorageType)
                        {
                            case StorageType.Double:
                                apar.DValue = param1.AsDouble();
                                break;
                            case StorageType.ElementId:
                                // The ElementId is kept as its integer value, and UpdateModel
                                // rebuilds it from that value.
                                apar.EidValue = param1.AsElementId().IntegerValue;
                                break;
                            case StorageType.Integer:
                                apar.IValue = param1.AsInteger();
                                break;
                            case StorageType.String:
                                apar.SValue = param1.AsString();
                                break;
                            case StorageType.None:
                                apar.SValue = param1.AsValueString();
                                break;
                            default:
                                apar.SValue = param1.AsValueString();
                                break;
                        }
                    }
                }

                // Example: the pair ("Old", "New") reads the value of "Old" but stores it as
                // "New", so UpdateModel later writes it to a parameter named "New".
                foreach (Tuple<string, string> s in parameterUpdatedNames)
                {
                    Parameter param1 = element.LookupParameter(s.Item1);
                    bool ok1 = (param1 != null && param1.HasValue && !param1.IsReadOnly);
                    if (ok1)
                    {
                        // This counter is shared with the known-name loop, so the logged count
                        // covers both loops.
                        count++;
                        AxisParameter apar = new AxisParameter();
                        apar.Name = s.Item2 ?? string.Empty;
                        cam.Parameters.Add(apar);

                        switch (param1.StorageType)
                        {
                            case StorageType.Double:
                                apar.DValue = param1.AsDouble();
                                break;
                            case StorageType.ElementId:
                                apar.EidValue = param1.AsElementId().IntegerValue;
                                break;
                            case StorageType.Integer:
                                apar.IValue = param1.AsInteger();
                                break;
                            case StorageType.String:
                                apar.SValue = param1.AsString();
                                break;
                            case StorageType.None:
                                apar.SValue = param1.AsValueString();
                                break;
                            default:
                                apar.SValue = param1.AsValueString();
                                break;
                        }
                    }
                }

                Log.Info("Element parameters count = " + count);

            }

            return camparams;
        }

        public bool ToJson(ILog Log)
        {
            try
            {
                // Serializes the whole object, including every camera and its parameters.
                string json = JsonConvert.SerializeObject(this, Formatting.Indented);

                XtraSaveFileDialog saveFileDialog1 = new XtraSaveFileDialog();
                saveFileDialog1.Title = "Save Camera parameter data";
                saveFileDialog1.Filter = "JSON files (*.json)|*json";

                // On cancel it returns false and writes nothing.
                if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
                    

                // The StreamWriter overwrites any existing file at the path.
                using (StreamWriter streamWriter = new StreamWriter(saveFileDialog1.FileName))
                {
                    Log.Info("Writing data to: " + saveFileDialog1.FileName);
                    streamWriter.WriteLine(json);
                }
            }
            catch (Exception e)
            {
                // Any failure, in serialization or in writing, is logged and reported as false.
                Log.Error("Error serializing cameras to json file:" + e.Message);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Returns null when the user cancels, when the file has no cameras or cannot be parsed, or
        /// when any exception occurs, so callers must check for null.
        /// </summary>
        public static JaldeRo FromJson(ILog Log)
        {
            try
            {
                XtraOpenFileDialog openFileDialog1 = new XtraOpenFileDialog();
                openFileDialog1.Title = "Open Camera parameter data";
                openFileDialog1.Filter = "JSON files (*.json)|*json";

                if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    Log.Info("Opening camera parameter data cancelled");
                    return null;
                }
                    
                Log.Info("About to deserialize cameras: " + openFileDialog1.FileName);
                string payload = string.Empty;
                using (StreamReader sr = new StreamReader(openFileDialog1.FileName))
                {
                    payload = sr.ReadToEnd();
                }

                object o = JsonConvert.DeserializeObject(payload, typeof(JaldeRo));
                JaldeRo parameters = o as JaldeRo;

                // A file that parses but holds zero cameras is treated as a failure, and the
                // message shows that count.
                if (parameters == null || parameters.cameras.Count == 0)
                {
                    Log.Info("Error could not check model: " + parameters?.cameras?.Count);
                    XtraMessageBox.Show("Error could not check model: " + parameters?.cameras?.Count);
                    return null;
                }
                else
                    return parameters;

            }
            catch (Exception ex)
            {
                Log.Info("Error serializing cameras from json file: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The caller's running total comes in and goes out with one added per camera that finds
        /// its element. For example, passing 2 with three matches returns 5, so results can add up
        /// across calls.
        /// </summary>
        public int UpdateModel(List<Element> PridaDor, ILog Log, int matchingcameras)
        {
            foreach (AxisBasicCamera cam in cameras)
            {
                Log.Info("Model camera:" + cam?.Name + " Id = " + cam?.ElementId);
                // Cameras whose ElementId is not among the given elements are skipped without any
                // change.
                Element cselect = PridaDor.Where(e => e.Id.IntegerValue == cam.ElementId).FirstOrDefault();
                bool ok = cselect == null;
                if (ok)
                {
                    continue;
                }

                Log.Info("Begin comparison process");

                matchingcameras++;

                int count = 0;
                foreach (AxisParameter apar in cam.Parameters)
                {
                    Parameter param = cselect.LookupParameter(apar.Name);
                    // Only missing or read-only parameters are skipped. Unlike capture, HasValue
                    // is not checked here.
                    bool ok1 = (param == null || param.IsReadOnly);
                    if (ok1)
                    {
                        continue;
                    }

                    // Counts every attempted set, including any that later throws.
                    count++;
                    try
                    {
                        // The field to write is chosen by the element's current storage type. If
                        // that type differs from the one at capture time, the field that was never
                        // filled is written instead.
                        switch (param.StorageType)
                        {
                            case StorageType.Double:
                                param.Set(apar.DValue);
                                break;
                            case StorageType.ElementId:
                                ElementId eid = new ElementId(apar.EidValue);
                                param.Set(eid);
                                break;
                            case StorageType.Integer:
                                param.Set(apar.IValue);
                                break;
                            case StorageType.String:
                                param.Set(apar.SValue);
                                break;
                            case StorageType.None:
                                // For None and unknown types, SValue holds the display string read
                                // with AsValueString.
                                param.Set(apar.SValue);
                                break;
                            default:
                                param.Set(apar.SValue);
                                break;
                        }
                    }
                    catch(Exception ex)
                    {
                        // A failed set is logged, and the loop goes on with the camera's other
                        // parameters.
                        Log.Error("Error on " + param?.Definition?.Name + " Exception:" + ex.Message);
                    }
                }
                Log.Info("Model had " + count + " parameters");
            }
            // Returns the updated running total of matched cameras.
            return matchingcameras;
        }
    }
}
