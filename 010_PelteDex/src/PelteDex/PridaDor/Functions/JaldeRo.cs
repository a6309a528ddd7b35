/*
 * Snapshots writable parameter values of Revit elements into a list of camera records, saves or
 * loads that list as JSON through file dialogs, and writes the values back onto elements.
 * GetFromSelection builds the records from elements, ToJson and FromJson move them to and from
 * disk, and UpdateModel applies them to elements whose integer id matches. The cameras list is the
 * only state the methods share. Each value is kept in one typed field chosen by the parameter's
 * storage type, and UpdateModel reads the field that matches the target parameter's storage type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using log4net;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions
{
    public class JaldeRo
    {
        /// <summary>
        /// Starts as an empty list, so a new instance has cameras to add to, but the setter can
        /// replace it with any list, null included.
        /// </summary>
        List<AxisBasicCamera> aca = new List<AxisBasicCamera>();
        public JaldeRo()
        {

        }
        public List<AxisBasicCamera> cameras // A list of all cameras
        {
            get { return aca; }
            set { aca = value; }
        }
        /// <summary>
        /// Adds one record per element, before its parameters are scanned, so an element with no
        /// matching parameters still appears with an empty list. A parameter is recorded only when
        /// the name lookup finds it, it has a value and it is writable.
        /// </summary>
        public static JaldeRo GetFromSelection(List<Element> PridaDor, ILog Log)
        {
            Element camera = null;
            AxisBasicCamera bcamera = null;
            Parameter param_object;
            Parameter updated;
            AxisParameter pObject;
            AxisParameter upObject;
            int numCam = 0;
            List<string> pList = HelperFunctions.GetKnownParameters();
            JaldeRo cpArray;
            List<Tuple<string, string>> updatedlist = HelperFunctions.GetUpdatedParameterNames();
            Log.Info($"{pList.Count} known parameters");
            foreach (string param1 in pList) { Log.Info(param1 ?? string.Empty); }
            cpArray = new JaldeRo();
            foreach (Element AXISCamera in PridaDor)
            {
                camera = AXISCamera;
                // log the camera's name and id
                Log.Info($"Camera {(camera?.Name ?? null)} with id {camera.Id} parameters:");
                bcamera = new AxisBasicCamera();
                bcamera.ElementId = camera.Id.IntegerValue;
                bcamera.Name = camera.Name;
                cpArray.cameras.Add(bcamera);
                // Reset for each element, so the logged count covers only this element's captured
                // parameters, from both the known-name list and the pair list.
                numCam = 0;
                foreach (string param1 in pList)
                {
                    param_object = camera.LookupParameter(param1);
                    if (param_object != null && param_object.HasValue && !param_object.IsReadOnly )
                    {
                        numCam++;
                        pObject = new AxisParameter();
                        pObject.Name = param_object.Definition?.Name ?? string.Empty;
                        // The record is added before its value is filled in; it is the same
                        // object, so the value set below still ends up in the list.
                        bcamera.Parameters.Add(pObject);
                        // Only one typed field gets a value and the others keep their defaults.
                        // StorageType.None and any other type fall back to the display string from
                        // AsValueString.
                        switch (param_object.StorageType)
                        {
                            case StorageType.Integer:
                                pObject.IValue = param_object.AsInteger();
                                break;
                            case StorageType.Double:
                                pObject.DValue = param_object.AsDouble();
                                break;
                            case StorageType.ElementId:
                                // Only the integer form of the id is kept; UpdateModel rebuilds an
                                // ElementId from it.
                                pObject.EidValue = param_object.AsElementId().IntegerValue;
                                break;
                            case StorageType.None:
                                pObject.SValue = param_object.AsValueString();
                                break;
                            case StorageType.String:
                                pObject.SValue = param_object.AsString();
                                break;
                            default:
                                pObject.SValue = param_object.AsValueString();
                                break;
                        }
                    }
                }
                foreach (Tuple<string, string> param_pairs in updatedlist)
                {
                    // Item1 is the name read from the element, but Item2 is the name the value is
                    // stored under. With the pair ("A", "B"), the value of A is saved as "B", so
                    // UpdateModel later writes it to parameter B.
                    updated = camera.LookupParameter(param_pairs.Item1);
                    if (updated != null && updated.HasValue && !updated.IsReadOnly)
                    {
                        numCam++;
                        upObject = new AxisParameter();
                        upObject.Name = param_pairs.Item2 ?? string.Empty;
                        bcamera.Parameters.Add(upObject);
                        switch (updated.StorageType)
                        {
                            case StorageType.Integer:
                                upObject.IValue = updated.AsInteger();
                                break;
                            case StorageType.Double:
                                upObject.DValue = updated.AsDouble();
                                break;
                            case StorageType.ElementId:
                                upObject.EidValue = updated.AsElementId().IntegerValue;
                                break;
                            case StorageType.None:
                                upObject.SValue = updated.AsValueString();
                                break;
                            case StorageType.String:
                                upObject.SValue = updated.AsString();
                                break;
                            default:
                                upObject.SValue = updated.AsValueString();
                                break;
                        }
                    }
                }
                Log.Info($"{numCam} renamed parameters");
            }
            return cpArray;

        }

        /// <summary>
        /// Returns null in every unsuccessful case: dialog cancelled, unreadable file, no cameras,
        /// or any exception. A caller cannot tell these cases apart from the return value.
        /// </summary>
        public static JaldeRo FromJson(ILog Log)
        {
            XtraOpenFileDialog savefile = null;
            JaldeRo content = null;
            try
            {
                savefile = new XtraOpenFileDialog();
                savefile.Title = "Open Parameters";
                savefile.Filter = "Json|*.json";
                if (savefile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    Log.Info("Read Json file");
                    return null;
                }
                else
                {
                    JaldeRo results;
                    Log.Info($"Reading " + savefile.FileName);
                    string jsonstring = string.Empty;
                    using (StreamReader sw = new StreamReader(savefile.FileName))
                    {
                        jsonstring = sw.ReadToEnd();
                    }
                    var restored = JsonConvert.DeserializeObject(jsonstring, typeof(JaldeRo));
                    results = restored as JaldeRo;
                    // The null check comes first, so Count is never read on a null result. A file
                    // whose cameras value is null makes Count throw here, and the outer catch then
                    // returns null.
                    if (results == null || results.cameras.Count == 0)
                    { 
                        Log.Info($"No cameras found in {results?.cameras?.Count}");
                        XtraMessageBox.Show($"No cameras found in {results?.cameras?.Count}");
                        return null;
                    } 
                    content = results;
                }
            }
            catch (Exception ex) { Log.Info($"Error reading saved file: " + ex.Message); return null; }
            return content;
        }
        /// <summary>
        /// Serializes before the dialog opens, so a serialization failure returns false without
        /// prompting the user. Returns false on cancel or error and true only after the write.
        /// Newtonsoft writes the public cameras property, so the JSON key is "cameras".
        /// </summary>
        public bool ToJson(ILog Log)
        {
            XtraSaveFileDialog savefile = null;
            try
            {
                string output = JsonConvert.SerializeObject(this, Formatting.Indented);
                savefile = new XtraSaveFileDialog();
                savefile.Title = "Save Parameters";
                savefile.Filter = "Json|*.json";
                if (savefile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
                else
                {
                    // By default StreamWriter replaces an existing file rather than appending to
                    // it.
                    using (StreamWriter sw = new StreamWriter(savefile.FileName))
                    {
                        Log.Info($"Writing " + savefile.FileName);
                        sw.WriteLine(output);
                    }
                }
            }
            catch (Exception ex) { Log.Error("Error writing parameters to json: " + ex.Message); return false; }
            return true;
        }

        /// <summary>
        /// Takes a running count of matched cameras and returns it increased by the number found
        /// here. For example, passing 2 with three records matching returns 5, so callers can add
        /// up over several calls. This method starts no transaction, and Revit allows Set only
        /// inside an open one.
        /// </summary>
        public int UpdateModel(List<Element> PridaDor, ILog Log, int matchingcameras)
        {
            Element entry = null;
            int updatedcount = 0;
            Parameter p;

            foreach (AxisBasicCamera acb in this.cameras) // camera object
            {
                Log.Info($"Searching for camera {acb?.Name} with id {acb?.ElementId}");
                // Matches on the saved integer id, so the records apply only to elements whose ids
                // equal the ones captured. The element list is searched in full for each record.
                entry = PridaDor.Where(a => a.Id.IntegerValue == acb.ElementId).FirstOrDefault();
                if (entry == null)
                    continue;
                Log.Info("Camera found in current document");
                matchingcameras++;
                // Reset for each camera and counts attempted writes. It goes up before the try
                // block, so failed sets are counted as well.
                updatedcount = 0;
                foreach (AxisParameter pa in acb.Parameters)
                {
                    p = entry.LookupParameter(pa.Name);
                    if (p == null)
                        continue;
                    if (p.IsReadOnly)
                        continue;
                    updatedcount++;
                    // Failures are caught for each parameter, so one bad value is logged and the
                    // remaining parameters are still written.
                    try
                    {
                        // The value source is chosen by the target's storage type, not by the type
                        // it was saved with. A Double saved into a target that is now Integer
                        // writes IValue, which still holds its default of 0.
                        switch (p.StorageType)
                        {
                            case StorageType.Double:
                                p.Set(pa.DValue);
                                break;
                            case StorageType.ElementId:
                                // Rebuilds the id from the integer saved in EidValue.
                                ElementId eid = new ElementId(pa.EidValue);
                                p.Set(eid);
                                break;
                            case StorageType.Integer:
                                p.Set(pa.IValue);
                                break;
                            case StorageType.String:
                                p.Set(pa.SValue);
                                break;
                            case StorageType.None:
                                p.Set(pa.SValue);
                                break;
                            default:
                                p.Set(pa.SValue);
                                break;
                        }
                    }
                    catch (Exception e) { Log.Error($"Couldn't update parameter " + p?.Definition?.Name + " to " + e.Message); }
                    
                }
                // Logged once per matched camera; records with no matching element were skipped
                // above and log only the search line.
                Log.Info($"Updated {updatedcount} parameters");
            }
            return matchingcameras;


        }
    }


}
