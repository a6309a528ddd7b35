using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;


namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Writes one comma-separated row per exported device to a chosen file, with no header row.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CoordinateTaxonomy : IExternalCommand
    {

        public UIDocument _doc = null;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            #region MessageBoxXtra - CheckBox with Registry
            HelperFunctions.SetDefaultAxisSkin();

            #endregion

            #region Set member values
            _doc = commandData.Application.ActiveUIDocument;

            var doc = commandData.Application.ActiveUIDocument.Document;
            var view = doc.ActiveView;
            #endregion

            var timer = new Stopwatch();
            timer.Start();

            #region Define file path
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "CSV Files|*.csv";
            saveFileDialog1.Title = "Save Coordinates CSV File";

            // Show the Dialog and wait for user input
            DialogResult result = saveFileDialog1.ShowDialog();

            // Process input if the user clicked OK
            if (result == DialogResult.OK)
            {
                CoordinateTaxonomyData testData = Execution(_doc);
                // The chosen file starts empty, so a file used before keeps none of its earlier rows.
                System.IO.File.WriteAllText(saveFileDialog1.FileName, string.Empty);
            foreach (var zenneRia in testData.zenneRias)
            {
                // Column order: category, name, product id, EasX, EasY, EasZ, phase.
                string[] output = new string[7] { $"{zenneRia.Category}", $"{zenneRia.Name}", $"{zenneRia.StepCode}", $"{zenneRia.EasX}", $"{zenneRia.EasY}", $"{zenneRia.EasZ}",
            
                    $"{zenneRia.Phase}"
                };

                // Each row is appended to the file emptied above. Fields are joined without
                // quoting, so each value must be free of commas to keep seven columns.
                System.IO.File.AppendAllText(saveFileDialog1.FileName, string.Join(",", output) + Environment.NewLine);
            }

            }
            #endregion

            timer.Stop();
            return Result.Succeeded;
        }

        #region Declare Class Variables for Data Export
        public class CoordinateTaxonomyData
        {
            public CoordinateTaxonomyData()
            {
                zenneRias = new List<ZenneRia>(); 

            }

            public List<ZenneRia> zenneRias { get; set; }
        }

        public class ZenneRia
        {
            public string Category { get; set; }

            public string Name { get; set; }

            public string StepCode { get; set; }

            public string EasX { get; set; }

            public string EasY { get; set; }

            public string EasZ { get; set; }

            public string Phase { get; set; }
        }
        #endregion

        /// <summary> Main execution of the standalone Coordination Taxonomy method.
        /// Using Revit Document method "GetElements" to filter axis model elements.
        /// These axis elements are gathered and added to an external list.
        /// All parameter properties are listed and called by existing method names (ex, housing, mounting, placement, etc.)
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private CoordinateTaxonomyData Execution(UIDocument doc)
        {
            var initTime = DateTime.Now;

            #region Zenneria Filter
            // These categories differ from the JSON export, which reads security devices and
            // electrical equipment.
            var ids = new List<BuiltInCategory> { BuiltInCategory.OST_GenericModel, BuiltInCategory.OST_ElectricalFixtures };

            // 1. Get all objects in the doc that are Axis branded.
            var zenneRias = doc.Document.GetElements(ids, true).Where(e => AxisCamera.IsZenneRia(e as FamilyInstance)).ToList();

            #endregion

            #region Create Site Designer Data

            var zenneRiaData = new CoordinateTaxonomyData();

            #endregion

            // 2. For each zenneria, create an AxisCamera reference, and use as a flexible data collector right away - refer to AxisCameraObject class to see all params
            foreach (var zenneRia in zenneRias)
            {
                var axisCamera = new AxisCamera(zenneRia);

                var axisGuid = FindFamilyParameter(zenneRia);


                // Devices without a product id produce no row.
                if (axisCamera.PIAID == 0)
                {
                    continue;
                }
                else
                {
                    // 3. Populate the csv file's columns per zenneria
                    var outputData = new ZenneRia();

                    outputData.Name = axisCamera.FormattedID;
                    // Generic products are reported as "camera"; others use their category name.
                    outputData.Category = axisCamera.GenericProductCategory == true ? "camera" : axisCamera.CategoryName;
                    outputData.StepCode = axisCamera.PIAID.ToString();
                    outputData.EasX = ParameterText(zenneRia.LookupParameter("_AX_DeviceGUID"));
                    outputData.EasY = ParameterText(zenneRia.LookupParameter("_Shaircooler_ICON"));
                    outputData.EasZ = ParameterText(zenneRia.LookupParameter("_AX_DeviceGUID"));
                    outputData.Phase = axisCamera.Phase;

                    zenneRiaData.zenneRias.Add(outputData);

                    }

                }

                return zenneRiaData;

            }

        private static string ParameterText(Parameter parameter)
        {
            return parameter.StorageType == StorageType.String ? parameter.AsString() : parameter.AsValueString();
        }

        #region Families Parameter filter that matches our pattern name

        /// <summary>
        /// Unlike the JSON export's version, the fallback is a new urn on every call, so two
        /// elements lacking the value never share one.
        /// </summary>
        private string FindFamilyParameter(Element element)
        {
            string extractedValue;
            string defaultValue = $"urn:uuid:{Guid.NewGuid()}";                           

            Parameter parameter = element.LookupParameter("ETP_LIVINGLAB_GUID"); //Defined as project parameter

            if (parameter != null)
            {
                // Get the string value of the parameter
                extractedValue = parameter.AsString();

                if(String.IsNullOrEmpty(extractedValue))
                {
                    extractedValue = defaultValue;
                }

                return extractedValue;
            }

            return defaultValue;

        }

        #endregion

    }
}
