using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex.RenraBex.Core.Utils;

/// <summary>
/// Resolves product RFA paths for PIA IDs against the families currently loaded in the model.
/// When the loaded family name differs from the stored file name, a renamed copy of the RFA is prepared.
/// </summary>
internal static class FamilyResolver
{
	private static readonly ILog Log = LogManager.GetLogger(typeof(FamilyResolver));

	/// <summary>
	/// Builds a PIA ID-to-family-name lookup for the active document.
	/// When duplicate loaded families exist for one PIA ID, the family with the most placed instances is selected.
	/// </summary>
	public static Dictionary<long, string> GetUniqueFamilyNames(Document document, IntegrityTracker tracker)
	{
		Dictionary<long, string> result;
		var piaIdToFamily = new Dictionary<long, string>();

		if (document == null)
		{
			result = piaIdToFamily;
		}
		else
		{
			try
			{
				var familiesByPiaId = new Dictionary<long, List<Family>>();
				var families = new FilteredElementCollector(document).OfClass(typeof(Family)).Cast<Family>();

				foreach (var family in families)
				{
					long piaId = GetPiaId(family);

					// A zero PIA ID means no type of the family carries one, so such families
					// never enter the lookup.
					if (piaId == 0)
					{
						continue;
					}

					if (!familiesByPiaId.TryGetValue(piaId, out var piaFamilies))
					{
						piaFamilies = new List<Family>();
						familiesByPiaId.Add(piaId, piaFamilies);
					}

					piaFamilies.Add(family);
				}

				foreach (var familyGroup in familiesByPiaId)
				{
					if (familyGroup.Value.Count == 1)
					{
						piaIdToFamily.Add(familyGroup.Key, familyGroup.Value[0].Name);
						continue;
					}

					// The usage scan runs only for PIA IDs with two or more families, so a model
					// without duplicates never walks its instances.
					var usageCounts = CountFamilyUsages(document);
					// Highest instance count wins and ties fall back to case-insensitive name
					// order, so the pick is repeatable: families with 3, 3 and 0 uses resolve to
					// whichever 3-use name sorts first.
					var orderedFamilies = familyGroup.Value
						.OrderByDescending(candidate => usageCounts.TryGetValue(candidate.Id, out int count) ? count : 0)
						.ThenBy(candidate => candidate.Name, StringComparer.OrdinalIgnoreCase)
						.ToList();
					var chosenFamily = orderedFamilies[0];
					string alternativeNames = string.Join(", ", familyGroup.Value.Select(candidate =>
						$"'{candidate.Name}' ({(usageCounts.TryGetValue(candidate.Id, out int count) ? count : 0)} uses)"));
					string warningMessage =
						$"Duplicate families found with PIA ID {familyGroup.Key}. ("
						+ $"Count: {familyGroup.Value.Count}, Names: [{alternativeNames}]). "
						+ $"Using latest used family '{chosenFamily.Name}'.";

					Log.Warn(warningMessage);
					tracker?.LogWarning(warningMessage);
					Track(
						"UniqueFamilyNames",
						"Duplicate_PIA_Families",
						new Dictionary<string, string>
						{
							{ "PiaId", familyGroup.Key.ToString() },
							{ "FamilyName", chosenFamily.Name },
							{ "AlternativeFamilies", alternativeNames },
							{ "DesignStandard", GetDesignStandardName(document) }
						});

					piaIdToFamily.Add(familyGroup.Key, chosenFamily.Name);
				}
			}
			catch (Exception ex)
			{
				// A failure midway keeps whatever entries were added before it, so callers may get
				// a partial map rather than an empty one.
				Log.Warn("Failed to scan for duplicate PIA ID families: " + ex.Message, ex);
				tracker?.LogWarning("Failed to scan for duplicate PIA ID families: " + ex.Message);
			}

			result = piaIdToFamily;
		}

		return result;
	}

	/// <summary>
	/// Resolves the current product RFA path for a PIA ID:
	/// when the lookup holds a loaded family name for the PIA ID, the path is resolved against that name;
	/// otherwise the stored path is returned as-is.
	/// </summary>
	public static string ResolveFamilyPath(
		string context,
		Dictionary<long, string> piaIdToLatestFamilyName,
		long pia,
		string fam,
		string rfa,
		Document doc,
		IntegrityTracker integrityTracker)
	{
		string result;

		// A null map, a non-positive PIA ID or an empty path leaves the stored path unchanged.
		if (piaIdToLatestFamilyName == null || pia <= 0L || string.IsNullOrEmpty(rfa))
		{
			result = rfa;
		}
		else if (!piaIdToLatestFamilyName.TryGetValue(pia, out var latestFamilyName))
		{
			result = rfa;
		}
		else
		{
			result = EnsureFamilyFile(context, latestFamilyName, pia, fam, rfa, doc, integrityTracker);
		}

		return result;
	}

	/// <summary>
	/// Overload that builds a one-shot PIA ID-to-family-name map first.
	/// </summary>
	public static string ResolveFamilyPath(string context, Document doc, long pia, string fam, string rfa, IntegrityTracker integrityTracker)
	{
		string result;

		if (doc == null || pia <= 0L || string.IsNullOrEmpty(rfa))
		{
			result = rfa;
		}
		else
		{
			result = ResolveFamilyPath(context, GetUniqueFamilyNames(doc, integrityTracker), pia, fam, rfa, doc, integrityTracker);
		}

		return result;
	}

	/// <summary>
	/// Makes sure the product RFA carries the family name that is currently loaded in the model.
	/// When the stored file name differs from that name, a renamed copy is created and its path returned;
	/// otherwise, or when copying fails, the stored path is returned.
	/// </summary>
	public static string EnsureFamilyFile(
		string context,
		string currentFamilyName,
		long pia,
		string storedFamilyName,
		string originalRfaPath,
		Document doc,
		IntegrityTracker integrityTracker)
	{
		string stored;
		string fileFamilyName = null;
		string tempPath, log1, log2;

		if (string.IsNullOrEmpty(currentFamilyName) || string.IsNullOrEmpty(originalRfaPath))
		{
			stored = originalRfaPath;
		}
		else
		{
			try
			{
				if (!File.Exists(originalRfaPath))
				{
					stored = originalRfaPath;
				}
				else
				{
					fileFamilyName = Path.GetFileNameWithoutExtension(originalRfaPath);

					// Original stored RFA still exists, so just confirm its name matches the live family
					if (string.Equals(fileFamilyName, currentFamilyName, StringComparison.OrdinalIgnoreCase))
					{
						stored = originalRfaPath;
					}
					else
					{
						log1 = $"PIA: {pia}, Stored Name: {storedFamilyName}, Current Name: {currentFamilyName}, File Name: {fileFamilyName}.";

						Log.Warn("[BuildSafeRFA] Context: " + context + ", " + log1);

						if (integrityTracker == null) { }
						else
						{
							integrityTracker.LogWarning(log1);
						}

						// The copy goes to the temp update folder, so the returned path points
						// away from the stored RFA from here on.
						tempPath = CopyToRenamedFile(originalRfaPath, currentFamilyName);

						log2 = $"[Resolving new rfa] Old Name: {fileFamilyName}, New Name: {currentFamilyName}.";

						Log.Info("[BuildSafeRFA] Context: " + context + ", " + log2);

						if (integrityTracker == null) { }
						else
						{
							integrityTracker.LogInfo(log2);
						}

						TrackRename(context, pia, storedFamilyName, fileFamilyName, currentFamilyName, "originalRfaPath", doc);

						// tempPath is already derived from currentFamilyName + extension, so return it directly
						stored = tempPath;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warn($"[BuildSafeRFA] Context: {context}, PIA: {pia}, Stored Name: {storedFamilyName}, Current Name: {currentFamilyName}, Error: {ex.Message}", ex);

				if (integrityTracker == null) { }
				else
				{
					integrityTracker.LogWarning($"Failed to prepare RFA for '{storedFamilyName}' as '{currentFamilyName}': {ex.Message}");
				}

				// Here the file name may still be null if the failure came before it was read; the
				// tracker call turns null into an empty string.
				TrackRename(context, pia, storedFamilyName, fileFamilyName, currentFamilyName, "copyFailed", doc);
				stored = originalRfaPath;
			}
		}

		return stored;
	}

	/// <summary>
	/// Returns the PIA ID of the first type of the family that carries one,
	/// or 0 when none does.
	/// </summary>
	public static long GetPiaId(Family family)
	{
		if (family == null)
		{
			return 0L;
		}

		try
		{
			// The first type with a nonzero PIA ID decides, so types later in the order are never
			// looked at.
			foreach (var symbolId in family.GetFamilySymbolIds())
			{
				var fs = family.Document.GetElement(symbolId) as FamilySymbol;

				if (fs == null)
				{
					continue;
				}

				long piaId = AxisCamera.GetPIAIDFromFamilySymbol(fs);

				if (piaId != 0)
				{
					return piaId;
				}
			}
		}
		catch (Exception)
		{
		}

		return 0L;
	}

	/// <summary>
	/// Copies the RFA and its sibling JSON (if present) to the temp update folder,
	/// renamed to <paramref name="newFileNameStem"/>, and returns the new RFA path.
	/// The original RFA in the Library is never modified.
	/// </summary>
	private static string CopyToRenamedFile(string originalRfaPath, string newFileNameStem)
	{
		string tempDir = GetUpdatedRfaFolder();
		Directory.CreateDirectory(tempDir);

		// Note: Keep as .rfa extension, 
		// replace \<OLD-STD>\<Category>\<NAME1>.RFA with \<OLD-STD>\<Category>\<NAME2>.RFA
		string targetRfaPath = Path.Combine(tempDir, newFileNameStem + ".rfa");

		// Overwrite lets a later rename to the same name replace the earlier copy in the shared
		// folder.
		File.Copy(originalRfaPath, targetRfaPath, overwrite: true);

		// Copy associated metadata file, name must match <NAME2>.json
		// .rfa is replaced by .json
		var originalJson = originalRfaPath.ToLower().Replace(".rfa", ".json");

		if (File.Exists(originalJson))
		{
			File.Copy(originalJson, Path.Combine(tempDir, newFileNameStem + ".json"), overwrite: true);
		}

		return targetRfaPath;
	}

	private static string GetUpdatedRfaFolder()
	{
		string baseTemp = Environment.GetEnvironmentVariable("TEMP");
		// TEMP comes first, then TMP, then the framework temp path; an empty TEMP string is not
		// null and is used as it is.
		if (baseTemp == null)
		{
			baseTemp = Environment.GetEnvironmentVariable("TMP") ?? Path.GetTempPath();
		}

		var fullPath = Path.Combine(
			IntegrityTracker.CleanEnvironmentVariablePath(baseTemp),
			"PelteDex",
			"UpdatedRFA");

		return fullPath;
	}

	/// <summary>
	/// Scans the document once and returns a map of Family.Id → usage count,
	/// covering all FamilyInstance usages. Returns empty on any failure.
	/// </summary>
	private static Dictionary<ElementId, int> CountFamilyUsages(Document doc)
	{
		var result = new Dictionary<ElementId, int>();

		try
		{
			foreach (FamilyInstance fi in new FilteredElementCollector(doc)
				.OfClass(typeof(FamilyInstance))
				.WhereElementIsNotElementType()
				.Cast<FamilyInstance>())
			{
				var fId = fi.Symbol?.Family?.Id;
				if (fId == null || fId == ElementId.InvalidElementId) continue;
				// Counts are keyed by the family, not the type, so instances of all types of one
				// family add up together.
				result[fId] = result.TryGetValue(fId, out int c) ? c + 1 : 1;
			}
		}
		catch (Exception) { }

		return result;
	}

	private static void TrackRename(string context, long pia, string oldName, string newName, string newPath, string reason, Document doc)
	{
		Track(
			context,
			"Family_Renamed",
			new Dictionary<string, string>
			{
				{ "FileName", newName ?? string.Empty },
				{ "FamilyName", newPath ?? string.Empty },
				{ "PiaId", pia.ToString() },
				{ "StoredFamilyName", oldName ?? string.Empty },
				{ "DesignStandard", GetDesignStandardName(doc) },
				{ "Reason", reason }
			});
	}

	private static void Track(string context, string eventName, Dictionary<string, string> properties)
	{
		try
		{
			string fullEventName = context + " " + eventName;
			// Underscores are dropped only from the operation name: "Family_Renamed" gives
			// "FamilyRenamed", while the event name keeps the underscore.
			string operationName = typeof(FamilyResolver).FullName + " " + eventName.Replace("_", string.Empty);

			Telemetry.TrackEvent(fullEventName, operationName, properties, null);
		}
		catch (Exception) { }
	}

	private static string GetDesignStandardName(Document? doc)
	{
		string result;

		try
		{
			// With no document given, the global current document is used; any failure yields an
			// empty name so tracking never throws.
			Document? document = doc ?? PelteDex.Global.CurrentDocument;

			if (document != null)
			{
				result = PelteDex.RenraBex.Functions.DesignStandardHelper.GetDesignStandard(document).ToString();
			}
			else
			{
				result = string.Empty;
			}
		}
		catch (Exception)
		{
			result = string.Empty;
		}

		return result;
	}
}
