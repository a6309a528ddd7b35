/*
 * Writes diagnostic JSON snapshots of a Revit document: one for the Site Designer settings items
 * and one for the parameters of a given set of camera elements. Both export methods build the same
 * output folder under the user profile, home or temp directory and create it if needed. They name
 * the file with a local timestamp, serialize an anonymous object as indented JSON with
 * System.Text.Json, and return the written file's path. The private helpers turn parameter values
 * and point locations into strings, and drop path segments that carry wildcard, quote or pipe
 * characters from the base directory.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;


namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings
{
    public static class SDSettingsExporter
    {
        // Settings-only snapshot (ONE file containing ALL items)
        public static string ExportSettingsToJson(SiteDesignerSettings settings, Document doc)
        {
            // The timestamp has one-second resolution and uses only hyphens and an underscore, so
            // it stays valid inside a file name.
            var timestamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");

            // Use user profile or temp directory for export logs - NEVER Revit install directory
            var userProfile = Environment.GetEnvironmentVariable("USERPROFILE")
                           ?? Environment.GetEnvironmentVariable("HOME")
                           ?? Path.GetTempPath();
            // Passes the base directory through the segment filter below. A typical Windows
            // profile path comes back with the same segments, rejoined by the platform separator.
            userProfile = NormalizePathSeparators(userProfile);
            
            var exportDir = Path.Combine(userProfile, ".pelteDex", "sd-exports");
            // CreateDirectory does nothing when the folder already exists, so repeated exports
            // reuse it.
            Directory.CreateDirectory(exportDir);

            var outFile = Path.Combine(exportDir, $"SD_Settings_{timestamp}.json");

            // If settings, Settings, items or All is null, settingsCount becomes 0 and items is
            // serialized as null rather than as an empty array. Items are sorted by ElementId, so
            // two snapshots of the same model list them in the same order.
            var payload = new
            {
                timestamp = DateTime.Now,
                docTitle = doc.Title,
                docPath = doc.PathName,
                docElementId = doc.ProjectInformation?.UniqueId,
                settingsCount = settings?.Settings?.items?.All?.Count ?? 0,
                items = settings?.Settings?.items?.All?
                            .OrderBy(i => i.ElementId)
                            .Select(i => new
                            {
                                elementId = i.ElementId,
                                linkedId = i.linkedId,
                                name = i.name
                            })
                            .ToList()
            };

            var json = JsonSerializer.Serialize(payload, new JsonSerializerOptions { WriteIndented = true });
            // WriteAllText replaces any existing file of the same name, so two exports within the
            // same second keep only the later one.
            File.WriteAllText(outFile, json);
            return outFile;
        }

        // Camera parameters snapshot (ALL cameras, ALL instance+type params)
        public static string ExportCameraParametersToJson(List<Element> cameras, Document doc)
        {
            var timestamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");

            // Use user profile or temp directory for export logs - NEVER Revit install directory
            var userProfile = Environment.GetEnvironmentVariable("USERPROFILE")
                           ?? Environment.GetEnvironmentVariable("HOME")
                           ?? Path.GetTempPath();
            userProfile = NormalizePathSeparators(userProfile);

            var exportDir = Path.Combine(userProfile, ".pelteDex", "sd-exports");
            Directory.CreateDirectory(exportDir);

            var outFile = Path.Combine(exportDir, $"SD_AxisCameraParams_{timestamp}.json");


            // cameraCount is taken from the input list before filtering, so it also counts
            // elements that are not FamilyInstance objects, which the cameras array leaves out.
            var payload = new
            {
                timestamp = DateTime.Now,
                docTitle = doc.Title,
                docPath = doc.PathName,
                cameraCount = cameras.Count,
                cameras = cameras
                    .OrderBy(e => e.Id.GetValue())
                    .Select(e => e as FamilyInstance)
                    .Where(fi => fi != null)
                    .Select(fi =>
                    {
                        var instanceParams = new Dictionary<string, string>();
                        // A parameter whose conversion throws is skipped, and parameters with no
                        // value or an empty string are left out. When two parameters share a
                        // definition name, the later one overwrites the earlier.
                        foreach (Parameter p in fi.Parameters)
                        {
                            try
                            {
                                var value = ParamToString(p);
                                if (!string.IsNullOrEmpty(value))
                                    instanceParams[p.Definition.Name] = value;
                            }
                            catch { }
                        }

                        // Type/Symbol parameters
                        var typeParams = new Dictionary<string, string>();
                        // The same collection rule as the instance loop, applied to the family
                        // type's parameters.
                        foreach (Parameter p in fi.Symbol.Parameters)
                        {
                            try
                            {
                                var value = ParamToString(p);
                                if (!string.IsNullOrEmpty(value))
                                    typeParams[p.Definition.Name] = value;
                            }
                            catch { }
                        }

                        // levelId falls back to 0 when LevelId is null. Both dictionaries are
                        // re-sorted by parameter name before serialization.
                        return new
                        {
                            elementId = fi.Id.GetValue(),
                            uniqueId = fi.UniqueId,
                            name = fi.Name,
                            familyName = fi.Symbol?.Family?.Name,
                            typeName = fi.Symbol?.Name,
                            levelId = fi.LevelId?.GetValue() ?? 0,
                            location = CamLocToString(fi),
                            instanceParams = instanceParams.OrderBy(k => k.Key).ToDictionary(k => k.Key, v => v.Value),
                            typeParams = typeParams.OrderBy(k => k.Key).ToDictionary(k => k.Key, v => v.Value)
                        };
                    })
                    .ToList()
            };

            var json = JsonSerializer.Serialize(payload, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(outFile, json);
            return outFile;
        }

        /// <summary>
        /// Only point-based locations produce text, with each coordinate at six decimals as the API
        /// returns it. Curve-based or missing locations, and any exception, give null.
        /// </summary>
        private static string CamLocToString(FamilyInstance fi)
        {
            try
            {
                if (fi.Location is LocationPoint lp)
                    return $"XYZ({lp.Point.X:F6}, {lp.Point.Y:F6}, {lp.Point.Z:F6})";
            }
            catch { }

            return null;
        }

        private static string ParamToString(Parameter p)
        {
            // Returning null for parameters without a value makes the export loops omit them.
            if (p == null || !p.HasValue) return null;
            try
            {
                switch (p.StorageType)
                {
                    case StorageType.String: return p.AsString();
                    case StorageType.Integer: return p.AsInteger().ToString();
                    // Doubles are written as the raw stored number with six decimals, not as the
                    // unit-formatted display string; for example 1.5 becomes "1.500000".
                    case StorageType.Double: return p.AsDouble().ToString("F6");
                    case StorageType.ElementId: return p.AsElementId().GetValue().ToString();
                    // Any other storage type falls back to Revit's display string.
                    default: return p.AsValueString();
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// Drops the path segments that contain characters matched by the invalid-path pattern
        /// and joins the remaining segments with the platform directory separator.
        /// </summary>
        private static string NormalizePathSeparators(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            // Check if path has characters that need cleaning
            var invalidPathRegex = new Regex(@"[\\?\*""<>|]+", RegexOptions.IgnoreCase);
            // The pattern includes the backslash, so every Windows-style path matches. The path is
            // then split on both separator characters, segments containing ?, *, a double quote,
            // <, > or | are removed, and the rest are rejoined. For example C:\Users\name splits
            // into C:, Users and name, and comes back unchanged on Windows.
            if (invalidPathRegex.IsMatch(path))
            {
                string[] pathParts = path.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                var validatedSegments = pathParts
                    .Where(segment => !invalidPathRegex.IsMatch(segment))
                    .ToList();
                return string.Join(Path.DirectorySeparatorChar.ToString(), validatedSegments);
            }

            // Path is already valid - return as-is
            return path;
        }
    }
}
