/*
 * Snapshots camera parameter values to a JSON file and writes them back onto model elements.
 * GetFromSelection reads, for each element, the known parameters and the renamed ones from the
 * helper lists, and stores each value in the slot matching its Revit storage type. ToJson
 * serializes the whole object through a save dialog, and FromJson restores it through an open
 * dialog. UpdateModel then matches stored cameras to elements by integer element id and sets each
 * writable parameter of the same name. Because Parameter.Set changes the document, the caller of
 * UpdateModel needs an open transaction.
 */
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraEditors;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PelteDex.PridaDor.Functions
{
    public class JaldeRo
    {
        private List<AxisBasicCamera> _cameras = [];

        /// <summary>
        /// The public property, not the private field, is what Newtonsoft.Json writes and reads, so
        /// the JSON holds a "cameras" array.
        /// </summary>
        public List<AxisBasicCamera> cameras
        {
            get
            {
                return _cameras;
            }
            set
            {
                _cameras = value;
            }
        }

        /// <summary>
        /// Builds a new snapshot from the given elements. Only parameters that exist, have a value
        /// and are writable are recorded, since UpdateModel can only set writable ones.
        /// </summary>
        public static JaldeRo GetFromSelection(
            List<Element> AXISCameras,
            ILog Log)
        {
            List<string> knownParameters = HelperFunctions.GetKnownParameters();
            JaldeRo cameraParameters;
            List<Tuple<string, string>> updatedParameterNames = HelperFunctions.GetUpdatedParameterNames();
            Log.Info($"{knownParameters.Count} parameters are known.");
            foreach (string item in knownParameters)
            {
                string text = item;
                // A null name is logged as an empty line.
                if (item == null)
                {
                    text = string.Empty;
                }
                Log.Info(text);
            }
            cameraParameters = new JaldeRo();
            foreach (Element element in AXISCameras)
            {
                string text2 = element != null ? element.Name : null;
                Log.Info($"AXIS Camera: {text2}, {element.Id}");
                AxisBasicCamera camera = new AxisBasicCamera();
                camera.ElementId = element.Id.IntegerValue;
                camera.Name = element.Name;
                // The camera is added before its parameters are filled; later additions go into
                // the same object already in the list.
                cameraParameters.cameras.Add(camera);
                int num = 0;
                foreach (string knownParameter in knownParameters)
                {
                    Autodesk.Revit.DB.Parameter parameter = element.LookupParameter(knownParameter);
                    // A parameter is skipped when it is missing, has no value or is read-only, and
                    // it is then not counted in num.
                    if (parameter == null || !parameter.HasValue || parameter.IsReadOnly)
                    {
                        continue;
                    }
                    num++;
                    AxisParameter axisParameter = new AxisParameter
                    {
                        Name = parameter.Definition?.Name ?? string.Empty
                    };
                    camera.Parameters.Add(axisParameter);
                    // Exactly one value field is filled per parameter: DValue, EidValue (the id as
                    // an int), IValue or SValue. UpdateModel reads back the field matching the
                    // target parameter's storage type.
                    switch (parameter.StorageType)
                    {
                        case StorageType.Double:
                            axisParameter.DValue = parameter.AsDouble();
                            continue;
                        case StorageType.ElementId:
                            axisParameter.EidValue = parameter.AsElementId().IntegerValue;
                            continue;
                        case StorageType.Integer:
                            axisParameter.IValue = parameter.AsInteger();
                            continue;
                        case StorageType.String:
                            axisParameter.SValue = parameter.AsString();
                            continue;
                        case StorageType.None:
                            axisParameter.SValue = parameter.AsValueString();
                            continue;
                    }
                    // The switch covers all five StorageType members, so this line only runs for a
                    // value outside them.
                    axisParameter.SValue = parameter.AsValueString();
                }
                // Each tuple is read from the element under Item1 but stored under Item2. For a
                // tuple (A, B), the value of A is saved as B, and UpdateModel later writes it into
                // a parameter named B.
                foreach (Tuple<string, string> updatedParameterName in updatedParameterNames)
                {
                    Autodesk.Revit.DB.Parameter parameter2 = element.LookupParameter(updatedParameterName.Item1);
                    if (parameter2 == null || !parameter2.HasValue || parameter2.IsReadOnly)
                    {
                        continue;
                    }
                    num++;
                    AxisParameter updatedParameter = new AxisParameter
                    {
                        Name = updatedParameterName.Item2 ?? string.Empty
                    };
                    camera.Parameters.Add(updatedParameter);
                    switch (parameter2.StorageType)
                    {
                        case StorageType.Double:
                            updatedParameter.DValue = parameter2.AsDouble();
                            continue;
                        case StorageType.ElementId:
                            updatedParameter.EidValue = parameter2.AsElementId().IntegerValue;
                            continue;
                        case StorageType.Integer:
                            updatedParameter.IValue = parameter2.AsInteger();
                            continue;
                        case StorageType.String:
                            updatedParameter.SValue = parameter2.AsString();
                            continue;
                        case StorageType.None:
                            updatedParameter.SValue = parameter2.AsValueString();
                            continue;
                    }
                    updatedParameter.SValue = parameter2.AsValueString();
                }

                // num is the count of parameters recorded for this camera, known and renamed
                // together.
                Log.Info($"{num} parameters readed.");
            }
            return cameraParameters;
        }

        /// <summary>
        /// Returns false when the dialog is cancelled or any step throws, in which case the message
        /// is logged as an error. Returns true after the indented JSON is written, followed by a
        /// line break, to the chosen file.
        /// </summary>
        public bool ToJson(ILog Log)
        {
            try
            {
                string text = JsonConvert.SerializeObject(this, Formatting.Indented);
                XtraSaveFileDialog xtraSaveFileDialog = new XtraSaveFileDialog();
                xtraSaveFileDialog.Title = "Json Save";
                xtraSaveFileDialog.Filter = "JSON Files(*.json)|*.json";
                if (xtraSaveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                StreamWriter streamWriter = new StreamWriter(xtraSaveFileDialog.FileName);
                try
                {
                    Log.Info("writing " + xtraSaveFileDialog.FileName);
                    streamWriter.WriteLine(text);
                }
                finally
                {
                    streamWriter.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log.Error("ToJson\n" + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, the file cannot be read or parsed, or the
        /// result has no cameras. Only the empty or unparsed case shows a message box.
        /// </summary>
        public static JaldeRo FromJson(ILog Log)
        {
            try
            {
                XtraOpenFileDialog xtraOpenFileDialog = new XtraOpenFileDialog();
                xtraOpenFileDialog.Title = "Json Load";
                xtraOpenFileDialog.Filter = "JSON Files(*.json)|*.json";
                if (xtraOpenFileDialog.ShowDialog() != DialogResult.OK)
                {
                    Log.Info("json load cancelled");
                    return null;
                }
                Log.Info("Open: " + xtraOpenFileDialog.FileName);
                string text = string.Empty;
                StreamReader streamReader = new StreamReader(xtraOpenFileDialog.FileName);
                try
                {
                    text = streamReader.ReadToEnd();
                }
                finally
                {
                    streamReader.Dispose();
                }
                JaldeRo jaldeRo = JsonConvert.DeserializeObject(text, typeof(JaldeRo)) as JaldeRo;
                // When deserialization yields null, the interpolated count is null and prints as
                // nothing in both messages.
                if (jaldeRo == null || jaldeRo.cameras.Count == 0)
                {
                    Log.Info($"deserialize JSON config file failed or contained {jaldeRo?.cameras?.Count} cameras");
                    XtraMessageBox.Show($"deserialize JSON config file failed or contained {jaldeRo?.cameras?.Count} cameras");

                    return null;
                }
                return jaldeRo;
            }
            catch (Exception ex)
            {
                // Read or parse exceptions are logged at Info level and fall through to return
                // null.
                Log.Info("FromJson " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// matchingcameras is a running total: it comes in, is raised by one per stored camera
        /// found among the elements, and is returned. Passing 2 with three stored cameras of which
        /// two match returns 4.
        /// </summary>
        public int UpdateModel(
            List<Element> AXISCameras,
            ILog Log,
            int matchingcameras)
        {
            foreach (AxisBasicCamera camera in cameras)
            {
                Log.Info($"Camera: {camera?.Name}, ElementId: {camera?.ElementId}");
                // Matching uses only the integer id, so a JSON file from another model applies
                // values to whatever element has the same id. The first match is taken.
                Element element = AXISCameras.Where((Element e) => e.Id.IntegerValue == camera.ElementId).FirstOrDefault();
                if (element == null)
                {
                    continue;
                }
                Log.Info("Found matching camera in the model");
                matchingcameras++;
                int num = 0;
                foreach (AxisParameter parameter in camera.Parameters)
                {
                    Autodesk.Revit.DB.Parameter parameter2 = element.LookupParameter(parameter.Name);
                    // Unlike reading, a parameter without a value is not skipped here. Only
                    // missing and read-only ones are.
                    if (parameter2 == null || parameter2.IsReadOnly)
                    {
                        continue;
                    }
                    // num counts attempted sets, incremented before Set, so a failing Set is still
                    // counted.
                    num++;
                    try
                    {
                        switch (parameter2.StorageType)
                        {
                            case StorageType.Double:
                                parameter2.Set(parameter.DValue);
                                break;
                            case StorageType.ElementId:
                                {
                                    ElementId value = new ElementId(parameter.EidValue);
                                    parameter2.Set(value);
                                    break;
                                }
                            case StorageType.Integer:
                                parameter2.Set(parameter.IValue);
                                break;
                            case StorageType.String:
                                parameter2.Set(parameter.SValue);
                                break;
                            case StorageType.None:
                                parameter2.Set(parameter.SValue);
                                break;
                            // None and any undefined storage type both fall back to setting the
                            // stored string value.
                            default:
                                parameter2.Set(parameter.SValue);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing Set is logged and the loop moves on to the next parameter.
                        Log.Error("Failed for " + parameter2?.Definition?.Name + " with " + ex.Message);
                    }
                }
                Log.Info($"{num} parameters updated.");
            }
            // Cameras with no matching element add nothing to the count.
            return matchingcameras;
        }
    }
}
