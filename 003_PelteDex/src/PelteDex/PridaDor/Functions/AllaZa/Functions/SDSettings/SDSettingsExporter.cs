/*
 * Writes diagnostic JSON snapshots into a fixed subfolder of the temp directory. One export lists
 * a document's Site Designer settings items, and the other dumps the instance and type parameters
 * of camera elements. Both public exports follow the same path: resolve the temp directory, pass
 * it through CleanFilePath, create the folder, build a timestamped file name, serialize an
 * anonymous object as indented System.Text.Json, write the file and return its full path.
 * GetParameterValue and GetLocation turn Revit values into strings and return null instead of
 * throwing, so an unreadable value is left out rather than failing the export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using Items = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Items;
using SettingsItem = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SettingsItem;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings
{
    public static class SDSettingsExporter
    {
        /// <summary>
        /// Null or empty input is returned unchanged. The regex is first tested against the whole
        /// path. Only on a match is the path split on both separator characters, segments matching
        /// the regex are filtered out, and the rest are rejoined with the primary separator, so a
        /// matched path always comes back with uniform separators.
        /// </summary>
        private static string CleanFilePath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return filePath;

            // Check for suspicious "RSA\" pattern (malformed AppData path)
            // Original should be: C:\Users\[user]\AppData\Roaming\
            // Malformed is: C:\Users\[user]\App\RSA\RSA\
            Regex problematicPattern = new Regex(@"\\App\\RSA\\RSA\\", RegexOptions.IgnoreCase);
            if (problematicPattern.IsMatch(filePath))
            {
                // Drop the path segments that match the problematic pattern
                string[] parts = filePath.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                List<string> cleanedParts = parts.Where(part => !problematicPattern.IsMatch(part)).ToList();
                return string.Join(Path.DirectorySeparatorChar.ToString(), cleanedParts);
            }

            return filePath;
        }

        public static string ExportSettingsToJson(SiteDesignerSettings settings, Document doc)
        {
            // The seven fractional-second digits make names differ down to 100-nanosecond ticks,
            // so two exports in the same second don't overwrite each other through
            // File.WriteAllText.
            string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss_fffffff");
            
            // Use a safer way to get the temp directory
            string tempPath = Environment.GetEnvironmentVariable("TEMP") ?? 
                             Environment.GetEnvironmentVariable("TMP") ?? 
                             Path.GetTempPath();
            
            // Clean the file path to resolve issues like RSA\RSA folders
            tempPath = CleanFilePath(tempPath);
            
            // Create the export directory structure
            string baseDir = Path.Combine(tempPath, "AXIS_Dialogs", "SDSettings");
            // CreateDirectory builds every missing level and does nothing if the folder already
            // exists, so repeated exports need no existence check.
            Directory.CreateDirectory(baseDir);
            
            string outputPath = Path.Combine(baseDir, $"SDSettings_{timestamp}.json");
            

            
            // doc must be non-null because Title is read directly. When settings or any link of
            // the Settings.items.All chain is null, SettingsCount falls back to 0 and Settings to
            // null, written as JSON null. Otherwise items are sorted by ElementId and reduced to
            // ElementId, linkedId and name. ExportedAt reads the clock again, so it can differ
            // slightly from the file-name timestamp.
            var exportData = new
            {
                ExportedAt = DateTime.Now,
                ModelTitle = doc.Title,
                ModelPath = doc.PathName,
                ProjectInfoUniqueId = doc.ProjectInformation?.UniqueId,
                SettingsCount = settings?.Settings?.items?.All?.Count ?? 0,
                Settings = settings?.Settings?.items?.All?.OrderBy(item => item.ElementId)
                           .Select(item => new {item.ElementId, item.linkedId, item.name})
                           .ToList()
            };

            string json = System.Text.Json.JsonSerializer.Serialize(exportData, new System.Text.Json.JsonSerializerOptions
            {
                WriteIndented = true
            });

            File.WriteAllText(outputPath, json);
            return outputPath;
        }

        /// <summary>
        /// CamerasCount is the size of the input list, while Cameras keeps only FamilyInstance
        /// elements, so the two differ when the list mixes element kinds.
        /// </summary>
        public static string ExportCameraParametersToJson(List<Element> cameras, Document doc)
        {
            string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss_fffffff");
            
            // Use a safer way to get the temp directory
            string tempPath = Environment.GetEnvironmentVariable("TEMP") ?? 
                             Environment.GetEnvironmentVariable("TMP") ?? 
                             Path.GetTempPath();
            
            // Clean the file path to resolve issues like RSA\RSA folders
            tempPath = CleanFilePath(tempPath);
            
            // Create the export directory structure
            string baseDir = Path.Combine(tempPath, "AXIS_Dialogs", "SDSettings");
            Directory.CreateDirectory(baseDir);
            
            string outputPath = Path.Combine(baseDir, $"CameraParams_{timestamp}.json");
            

            
            var exportData = new
            {
                ExportedAt = DateTime.Now,
                ModelTitle = doc.Title,
                ModelPath = doc.PathName,
                CamerasCount = cameras.Count,
                Cameras = cameras.OrderBy(camera => camera.Id.GetValue()).Select(camera =>
                {
                    // Elements that are not family instances yield null here and are removed by
                    // the Where after the Select.
                    if (!(camera is FamilyInstance fi)) return null;

                    var parameters = new Dictionary<string, string>();
                    var typeParameters = new Dictionary<string, string>();

                    // Values that are null, empty or throw are skipped. Parameters sharing a
                    // Definition.Name collapse to one entry, and the last one enumerated wins
                    // because the indexer overwrites instead of throwing as Add would.
                    foreach (Parameter p in fi.Parameters)
                    {
                        try
                        {
                            string value = GetParameterValue(p);
                            if (!string.IsNullOrEmpty(value))
                            {
                                parameters[p.Definition.Name] = value;
                            }
                        }
                        catch
                        {
                            // Skip parameters that can't be read
                        }
                    }

                    // Type parameters come from the instance's family symbol and go to their own
                    // dictionary, so a name present on both instance and type appears in each.
                    foreach (Parameter p in fi.Symbol.Parameters)
                    {
                        try
                        {
                            string value = GetParameterValue(p);
                            if (!string.IsNullOrEmpty(value))
                            {
                                typeParameters[p.Definition.Name] = value;
                            }
                        }
                        catch
                        {
                            // Skip parameters that can't be read
                        }
                    }

                    return new
                    {
                        ElementId = camera.Id.GetValue(),
                        camera.UniqueId,
                        CameraName = camera.Name,
                        FamilyName = fi.Symbol?.Family?.Name,
                        TypeName = fi.Symbol?.Name,
                        LevelId = camera.LevelId?.GetValue() ?? 0L,
                        Location = GetLocation(fi),
                        Parameters = parameters.OrderBy(entry => entry.Key).ToDictionary(entry => entry.Key, entry => entry.Value),
                        TypeParameters = typeParameters.OrderBy(entry => entry.Key).ToDictionary(entry => entry.Key, entry => entry.Value)
                    };
                }).Where(record => record is not null).ToList()
            };

            string json = System.Text.Json.JsonSerializer.Serialize(exportData, new System.Text.Json.JsonSerializerOptions
            {
                WriteIndented = true
            });

            File.WriteAllText(outputPath, json);
            return outputPath;
        }

        /// <summary>
        /// Only point-based instances produce text; a line-based or unplaced instance, a null
        /// instance or any exception yields null. Coordinates are internal-unit values rounded to
        /// three decimals with the current culture, e.g. X = 12.34567 becomes "X: 12.346".
        /// </summary>
        private static string GetLocation(FamilyInstance? instance)
        {
            try
            {
                if (instance?.Location is LocationPoint location)
                {
                    var point = location.Point;
                    return $"X: {point.X:F3}, Y: {point.Y:F3}, Z: {point.Z:F3}";
                }
            }
            catch
            {
                // Ignore errors when getting location
            }
            return null;
        }

        /// <summary>
        /// Returns null for a missing or valueless parameter and for any read error. Doubles are
        /// raw internal values, not display strings: 2.5 becomes "2.500". ElementId values go
        /// through GetValue, and any other storage type falls back to AsValueString. A String
        /// parameter may still return null or empty, which the caller discards.
        /// </summary>
        private static string GetParameterValue(Parameter? parameter)
        {
            if (parameter is null || !parameter.HasValue)
                return null;

            try
            {
                return parameter.StorageType switch
                {
                    StorageType.String => parameter.AsString(),
                    StorageType.Integer => parameter.AsInteger().ToString(),
                    StorageType.Double => parameter.AsDouble().ToString("F3"),
                    StorageType.ElementId => parameter.AsElementId().GetValue().ToString(),
                    _ => parameter.AsValueString()
                };
            }
            catch
            {
                return null;
            }
        }
    }
}
