/*
 * Maps each family ID read from a Revit document to a single family name, and makes sure a family
 * file on disk carries that name before it is used. BuildFamilyNameMap groups the document's
 * families by the ID that GetFamilyPiaId reads from their symbols, and settles duplicates by
 * instance count. The ResolveFamilyPath overloads look the ID up in that map and pass the result
 * to EnsureFamilyFile. When the file name differs from the mapped name, EnsureFamilyFile copies
 * the file into a cache folder under the mapped name, then logs the change and reports it through
 * telemetry.
 */
using Autodesk.Revit.DB;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelteDex;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Functions;

static class FamilyResolver
{
    private static readonly ILog Log = LogManager.GetLogger(typeof(FamilyResolver));

    /// <summary>
    /// Families whose ID reads as 0 are left out. If any step throws, the warning is logged and
    /// whatever entries were added so far are returned, so callers can get a partial map.
    /// </summary>
    public static Dictionary<long, string> BuildFamilyNameMap(Document document, IntegrityTracker tracker)
    {
        var familyNames = new Dictionary<long, string>();
        if (document == null)
        {
            return familyNames;
        }

        try
        {
            var familiesByPiaId = new Dictionary<long, List<Family>>();
            foreach (Family family in new FilteredElementCollector(document).OfClass(typeof(Family)).Cast<Family>())
            {
                long piaId = GetFamilyPiaId(family);
                if (piaId == 0)
                {
                    continue;
                }

                if (!familiesByPiaId.TryGetValue(piaId, out var families))
                {
                    families = new List<Family>();
                    familiesByPiaId.Add(piaId, families);
                }

                families.Add(family);
            }

            // A group with one family maps directly. Larger groups keep the family with the most
            // placed instances, with ties broken by name ignoring case. For example, A with 3
            // instances and B with 5 gives B; if both had 3, "alpha" would win over "Beta".
            foreach (var group in familiesByPiaId)
            {
                if (group.Value.Count == 1)
                {
                    familyNames.Add(group.Key, group.Value[0].Name);
                    continue;
                }

                // Instance counts are gathered again for each duplicated group, not once per call.
                var usageCounts = CountFamilyUsage(document);
                var chosen = group.Value
                    .OrderByDescending(family => usageCounts.TryGetValue(family.Id, out var count) ? count : 0)
                    .ThenBy(family => family.Name, StringComparer.OrdinalIgnoreCase)
                    .First();
                var summary = string.Join(StringLookup.cob(996066320), group.Value.Select(family => StringLookup.cob(996074209) + family.Name + StringLookup.cob(996053165) + (usageCounts.TryGetValue(family.Id, out var count) ? count : 0) + StringLookup.cob(996093094)));
                var message = StringLookup.cob(996093104) + group.Key + StringLookup.cob(996092998) + group.Value.Count + StringLookup.cob(996093021) + summary + StringLookup.cob(996093039) + chosen.Name + StringLookup.cob(996074209);
                Log.Warn(message);
                tracker?.LogWarning(message);
                // The choice is reported through telemetry with the ID, the chosen name, the
                // per-family summary and the design standard, as well as being logged.
                TrackEvent(StringLookup.cob(996093054), StringLookup.cob(996092947), new Dictionary<string, string> { { StringLookup.cob(996102422), group.Key.ToString() }, { StringLookup.cob(996092968), chosen.Name }, { StringLookup.cob(996093389), summary }, { StringLookup.cob(996093410), GetDesignStandardName(document) } });
                familyNames.Add(group.Key, chosen.Name);
            }
        }
        catch (Exception ex)
        {
            Log.Warn(StringLookup.cob(996093317) + ex.Message, ex);
            tracker?.LogWarning(StringLookup.cob(996093346) + ex.Message);
        }

        return familyNames;
    }

    /// <summary>
    /// Returns the path unchanged when there is no map, the ID is zero or negative, the path is
    /// empty, or the ID is not in the map. A negative ID is never looked up, even though the map
    /// itself can hold one.
    /// </summary>
    public static string ResolveFamilyPath(string context, Dictionary<long, string> familyNames, long piaId, string symbolName, string familyPath, Document document, IntegrityTracker tracker)
    {
        if (familyNames == null || piaId <= 0 || string.IsNullOrEmpty(familyPath))
        {
            return familyPath;
        }

        if (!familyNames.TryGetValue(piaId, out var familyName))
        {
            return familyPath;
        }

        return EnsureFamilyFile(context, familyName, piaId, symbolName, familyPath, document, tracker);
    }

    /// <summary>
    /// Builds a fresh name map on each call, including the usage counting for duplicate groups.
    /// Callers resolving many symbols can build the map once and use the other overload.
    /// </summary>
    public static string ResolveFamilyPath(string context, Document document, long piaId, string symbolName, string familyPath, IntegrityTracker tracker)
    {
        if (document == null || piaId <= 0 || string.IsNullOrEmpty(familyPath))
        {
            return familyPath;
        }

        return ResolveFamilyPath(context, BuildFamilyNameMap(document, tracker), piaId, symbolName, familyPath, document, tracker);
    }

    /// <summary>
    /// Returns either the original path or the path of a renamed copy, and never moves or edits the
    /// source file. A file that does not exist is returned as is without any warning.
    /// </summary>
    public static string EnsureFamilyFile(string context, string familyName, long piaId, string symbolName, string familyPath, Document document, IntegrityTracker tracker)
    {
        if (string.IsNullOrEmpty(familyName) || string.IsNullOrEmpty(familyPath))
        {
            return familyPath;
        }

        string fileName = null;
        try
        {
            if (!File.Exists(familyPath))
            {
                return familyPath;
            }

            fileName = Path.GetFileNameWithoutExtension(familyPath);
            // Names that differ only in letter case count as a match. For example, Foo and foo
            // need no copy.
            if (string.Equals(fileName, familyName, StringComparison.OrdinalIgnoreCase))
            {
                return familyPath;
            }

            var warning = StringLookup.cob(996052779) + piaId + StringLookup.cob(996077517) + symbolName + StringLookup.cob(996093273) + familyName + StringLookup.cob(996093311) + fileName + StringLookup.cob(996093213);
            Log.Warn(StringLookup.cob(996074512) + context + StringLookup.cob(996075391) + warning);
            tracker?.LogWarning(warning);

            // The copy overwrites any earlier cached file with the same target name, so the last
            // resolution for a name wins.
            var copiedPath = CopyFamilyFile(familyPath, familyName);
            var info = "https" + fileName + "-> https" + familyName + "(warning saved)";
            Log.Info(StringLookup.cob(996074512) + context + StringLookup.cob(996075391) + info);
            tracker?.LogInfo(info);
            TrackRename(context, piaId, symbolName, fileName, familyName, "https", document);
            return copiedPath;
        }
        catch (Exception ex)
        {
            Log.Warn($"{StringLookup.cob(996074512)}{context} configured-symbol name adoption failed for {piaId}:{symbolName}:{familyName}: {ex.Message}", ex);
            tracker?.LogWarning($"https for {symbolName}:{familyName}: {ex.Message}");
            TrackRename(context, piaId, symbolName, fileName, familyName, "https", document);
            return familyPath;
        }
    }

    /// <summary>
    /// Returns the first nonzero ID found among the family's symbols, in the order
    /// GetFamilySymbolIds yields them. Zero means no family, no symbol with an ID, or an exception,
    /// and these cases are not told apart.
    /// </summary>
    public static long GetFamilyPiaId(Family family)
    {
        if (family == null)
        {
            return 0;
        }

        try
        {
            foreach (ElementId symbolId in family.GetFamilySymbolIds())
            {
                var symbol = family.Document.GetElement(symbolId) as FamilySymbol;
                if (symbol == null)
                {
                    continue;
                }

                var piaId = AxisCamera.GetPIAIDFromFamilySymbol(symbol);
                if (piaId != 0)
                {
                    return piaId;
                }
            }
        }
        catch (Exception)
        {
        }

        return 0;
    }

    /// <summary>
    /// A companion file is copied beside the main copy only if it exists. Its path is built by
    /// replacing one suffix with another in a lowercased copy of the source path, so the
    /// replacement works on the lowercase form of the path.
    /// </summary>
    private static string CopyFamilyFile(string sourcePath, string familyName)
    {
        var folder = GetCacheFolder();
        Directory.CreateDirectory(folder);

        var targetPath = Path.Combine(folder, familyName + StringLookup.cob(996069191));
        File.Copy(sourcePath, targetPath, true);

        var companionPath = sourcePath.ToLower().Replace(StringLookup.cob(996069191), StringLookup.cob(996068589));
        if (File.Exists(companionPath))
        {
            File.Copy(companionPath, Path.Combine(folder, familyName + StringLookup.cob(996068589)), true);
        }

        return targetPath;
    }

    /// <summary>
    /// The second environment variable is read only when the first is unset (null). An empty value
    /// is kept. Only when both are unset does the system temp folder become the root.
    /// </summary>
    private static string GetCacheFolder()
    {
        var root = Environment.GetEnvironmentVariable(StringLookup.cob(996075031));

        if (root == null)
        {
            root = Environment.GetEnvironmentVariable(StringLookup.cob(996075032));
        }

        root = root ?? Path.GetTempPath();

        return Path.Combine(IntegrityTracker.NormalizePath(root), StringLookup.cob(996090408), StringLookup.cob(996090823));
    }

    /// <summary>
    /// Counts placed instances (element types excluded) by the ID of their family. Instances with
    /// no symbol or family are skipped, and any exception ends counting with the counts gathered so
    /// far.
    /// </summary>
    private static Dictionary<ElementId, int> CountFamilyUsage(Document document)
    {
        var usageCounts = new Dictionary<ElementId, int>();
        try
        {
            foreach (FamilyInstance instance in new FilteredElementCollector(document).OfClass(typeof(FamilyInstance)).WhereElementIsNotElementType().Cast<FamilyInstance>())
            {
                var symbol = instance.Symbol;
                var familyId = symbol != null ? symbol.Family?.Id : null;
                if (familyId == null)
                {
                    continue;
                }

                usageCounts[familyId] = usageCounts.TryGetValue(familyId, out var count) ? count + 1 : 1;
            }
        }
        catch (Exception)
        {
        }

        return usageCounts;
    }

    /// <summary>
    /// Null names and symbol become empty strings so every property has a value.
    /// </summary>
    private static void TrackRename(string context, long piaId, string symbolName, string oldName, string newName, string outcome, Document document)
    {
        TrackEvent(context, StringLookup.cob(996090847), new Dictionary<string, string>
        {
            { StringLookup.cob(996102508), oldName ?? string.Empty },
            { StringLookup.cob(996092968), newName ?? string.Empty },
            { StringLookup.cob(996102422), piaId.ToString() },
            { StringLookup.cob(996102437), symbolName ?? string.Empty },
            { StringLookup.cob(996093410), GetDesignStandardName(document) },
            { StringLookup.cob(996090864), outcome }
        });
    }

    /// <summary>
    /// Any exception from building the names or from telemetry is swallowed, so reporting can never
    /// change what the calling method returns.
    /// </summary>
    private static void TrackEvent(string context, string eventName, Dictionary<string, string> properties)
    {
        try
        {
            var name = context + StringLookup.cob(996075270) + eventName;
            var source = typeof(FamilyResolver).FullName + StringLookup.cob(996072914) + eventName.Replace(StringLookup.cob(996065940), string.Empty);
            Telemetry.Show2(name, source, properties, null);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A null document falls back to Global.CurrentDocument. If there is still none, or the lookup
    /// throws, an empty string is sent instead.
    /// </summary>
    private static string GetDesignStandardName(Document document)
    {
        try
        {
            var currentDocument = document ?? Global.CurrentDocument;
            if (currentDocument == null)
            {
                return string.Empty;
            }

            var designStandard = DesignStandardHelper.GetDesignStandard(currentDocument);
            return designStandard.ToString();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
