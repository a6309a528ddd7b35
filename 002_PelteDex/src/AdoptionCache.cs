using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.RenraBex.Functions;
using PelteDex.ZalbeNo.Core.Services;
using PelteDex.PluginSettings.Core.Enums;

/// <summary>
/// Service that handles design standard adoption logic and caches the results per document
/// </summary>
internal sealed class AdoptionCache : IDesignStandardAdoption
{
    // Cache for family analysis to avoid repeated document queries
    private readonly Dictionary<int, Dictionary<ElementId, DesignStandardAdoptionResult>> _familyCache = new();
    /// <summary>
    /// Keyed the same way as _familyCache, so ClearAdoptionCache must reset both or one document
    /// could pair fresh family results with a stale standard.
    /// </summary>
    private readonly Dictionary<int, DesignStandard> _documentDesignStandardCache = new();

    /// <summary>
    /// Analyzes all families in the document to determine adoption needs
    /// Uses caching to avoid repeated expensive operations
    /// </summary>
    /// <param name="document">The Revit document to analyze</param>
    /// <returns>Dictionary of Family id -> AdoptionResult</returns>
    public Dictionary<ElementId, DesignStandardAdoptionResult> GetAllAdoptionResults(Document document)
    {
        if (document == null) return new Dictionary<ElementId, DesignStandardAdoptionResult>();

        // Check cache first
        var documentHash = document.GetHashCode();
        // A hit returns the same dictionary instance that was stored, so callers share it and any
        // change they make shows up in later calls until ClearAdoptionCache runs.
        if (_familyCache.TryGetValue(documentHash, out var cachedResults))
        {
            return cachedResults;
        }

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        var results = new Dictionary<ElementId, DesignStandardAdoptionResult>();

        try
        {
            // Get document design standard once
            var documentDesignStandard = DetectDesignStandard(document);

            // Get all families with instances in the model
            var familiesWithInstances = FindFamiliesWithInstances(document);
            System.Diagnostics.Debug.WriteLine($"Found {familiesWithInstances.Count} families with placed instances");

            // Analyze families with instances
            foreach (var familyPair in familiesWithInstances)
            {
                var family = familyPair.Key;
                var instance = familyPair.Value;

                try
                {
                    var result = AnalyzePlacedFamily(family, instance, document, documentDesignStandard);
                    results[family.Id] = result;
                }
                catch (Exception ex)
                {
                    // A family that throws still gets an entry, so one bad family cannot drop the
                    // rest. Its NeedsAdoption is false and its FamilyDesignStandard stays at the
                    // type's default.
                    results[family.Id] = new DesignStandardAdoptionResult
                    {
                        InstancePlacedInModel = false,
                        NeedsAdoption = false,
                        FamilySymbolName = string.Empty,
                        FamilyName = family.Name,
                        DocumentDesignStandard = documentDesignStandard,
                        Reason = $"Analysis error: {ex.Message}"
                    };
                }
            }

            // Find all other matching families without instances
            var familiesWithoutInstances =
                FindRemainingFamiliesWithMatchingStandard(document, familiesWithInstances);
            System.Diagnostics.Debug.WriteLine($"Found {familiesWithoutInstances.Count} families without instances");

            // Analyze families without instances
            foreach (var familyPair in familiesWithoutInstances)
            {
                var family = familyPair.Key;
                var firstSymbol = familyPair.Value;

                try
                {
                    var result =
                        AnalyzeUnplacedFamily(family, firstSymbol, document, documentDesignStandard);
                    // Every id here comes from a family excluded as placed, so this write never
                    // overwrites a placed result.
                    results[family.Id] = result;
                }
                catch (Exception ex)
                {
                    // The error entry keeps the representative symbol's name, unlike the placed
                    // branch, which leaves it empty.
                    results[family.Id] = new DesignStandardAdoptionResult
                    {
                        InstancePlacedInModel = false,
                        NeedsAdoption = false,
                        FamilySymbolName = firstSymbol?.Name ?? string.Empty,
                        FamilyName = family.Name,
                        DocumentDesignStandard = documentDesignStandard,
                        Reason = $"Analysis error: {ex.Message}"
                    };
                }
            }

            // Cache the results
            _familyCache[documentHash] = results;

            stopwatch.Stop();
            System.Diagnostics.Debug.WriteLine($"‚úÖ [ADOPTION] Design standard adoption analysis completed in {stopwatch.ElapsedMilliseconds}ms for {results.Count} families");
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"‚ùå [ADOPTION] Error analyzing document families: {ex.Message}");
        }

        // Returns an empty dictionary when an early step fails, which callers cannot tell apart
        // from a document with no matching families.
        return results;
    }

    /// <summary>
    /// Finds families that have placed instances using a family instance filter
    /// </summary>
    /// <param name="document">The Revit document to search</param>
    /// <returns>Dictionary of Family -> FamilyInstance with placed instance</returns>
    private Dictionary<Family, FamilyInstance> FindFamiliesWithInstances(Document document)
    {
        var familiesWithInstances = new Dictionary<Family, FamilyInstance>();

        try
        {
            // Step 1: Get all family symbols that pass our multi-category filter
            var matchingFamilySymbols = GetMatchingFamilySymbols(document);

            // Step 2: Get unique families from the matching symbols
            var uniqueFamilies = matchingFamilySymbols
                .Select(fs => fs.Family)
                .Where(f => f != null)
                .Distinct()
                .ToList();

            // Distinct works on Family object equality. This loop then looks up instances through
            // each family's own symbol ids, so a placed instance of a symbol that failed the PCVS
            // parameter check still marks its family as placed.
            System.Diagnostics.Debug.WriteLine($"Checking {uniqueFamilies.Count} unique families for placed instances");

            // Step 3: For each family, try to find an instance (no need to check placement status)
            foreach (var family in uniqueFamilies)
            {
                FamilyInstance instance = null;
                var symbolIds = family.GetFamilySymbolIds();

                if (symbolIds != null && symbolIds.Count > 0)
                {
                    // Try to find an instance from any of the family's symbols (regardless of placement status)
                    foreach (var symbolId in symbolIds)
                    {
                        // One collector runs per symbol, but the loop stops at the first hit. A
                        // family with many types and no instances pays for a query on every
                        // symbol.
                        var collector = new FilteredElementCollector(document)
                            .OfClass(typeof(FamilyInstance))
                            .WherePasses(new FamilyInstanceFilter(document, symbolId));

                        // Take the first instance we find
                        instance = collector.FirstElement() as FamilyInstance;
                        if (instance != null)
                            break;
                    }
                }

                // Only add if we found an instance
                if (instance != null)
                {
                    // At most one instance is kept per family. It is only a sample for the
                    // analysis, not a count.
                    familiesWithInstances[family] = instance;
                    System.Diagnostics.Debug.WriteLine($"  Found instance for family: {family.Name} (ID: {instance.Id.Value})");
                }
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"Error finding families with instances: {ex.Message}");
            System.Diagnostics.Debug.WriteLine(ex.StackTrace);
        }

        return familiesWithInstances;
    }

    /// <summary>
    /// Gets all family symbols that match our multi-category filter
    /// </summary>
    /// <param name="document">The document to search</param>
    /// <returns>List of matching FamilySymbol objects</returns>
    private List<FamilySymbol> GetMatchingFamilySymbols(Document document)
    {
        var matchingSymbols = new List<FamilySymbol>();

        try
        {
            // Create ElementMulticategoryFilter (keep it as the specific type)
            var categoryIdValues = new List<BuiltInCategory>
            {
               BuiltInCategory.OST_SecurityDevices
            };

            // Create ElementMulticategoryFilter directly without intermediate conversion
            var multiCategoryFilter = new ElementMulticategoryFilter(categoryIdValues);

            // OfClass with FamilySymbol limits the query to types, so placed instances never reach
            // the parameter check.
            var allFamilySymbols = new FilteredElementCollector(document)
                .OfClass(typeof(FamilySymbol))
                .WherePasses(multiCategoryFilter)
                .Cast<FamilySymbol>()
                .ToList();

            // Keep only symbols that carry the PCVS parameters
            foreach (var familySymbol in allFamilySymbols)
            {
                // This is called once from FindFamiliesWithInstances and again from
                // FindRemainingFamiliesWithMatchingStandard, so each full analysis runs the symbol
                // query twice.
                if (IsSymbolPcvsCandidate(familySymbol))
                {
                    matchingSymbols.Add(familySymbol);
                }
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine(
                $"Error getting matching family symbols with multi-category filter: {ex.Message}");
        }

        return matchingSymbols;
    }

    /// <summary>
    /// Checks if a family symbol is a PCVS candidate (has PCVS parameters)
    /// Requires both "PCVS_DESCRIPTION" and "PCVS_ARTICLE_NUMBER" to qualify
    /// </summary>
    /// <param name="symbol">The FamilySymbol to check</param>
    /// <returns>True if it's a PCVS candidate</returns>
    private bool IsSymbolPcvsCandidate(FamilySymbol symbol)
    {
        try
        {
            // Both primary PCVS indicators must be present
            var descriptionParam = symbol.LookupParameter("PCVS_DESCRIPTION");
            // Both parameters must exist, but their values are never read. An empty description or
            // article number still qualifies.
            if (descriptionParam == null)
                return false;

            var articleParam = symbol.LookupParameter("PCVS_ARTICLE_NUMBER");

            return articleParam != null;
        }
        catch
        {
            // Any lookup failure counts as not a candidate, so one unreadable symbol does not stop
            // the whole scan.
            return false;
        }
    }

    /// <summary>
    /// Gets a design standard adoption result for an individual family
    /// </summary>
    /// <param name="family">The Family to analyze</param>
    /// <param name="document">The document containing the family</param>
    /// <returns>DesignStandardAdoptionResult or null if family or document is missing</returns>
    public DesignStandardAdoptionResult GetFamilyAdoptionResult(Family family, Document document)
    {
        if (family == null || document == null)
            return null;

        // Check cache first
        var documentHash = document.GetHashCode();
        // A cached document that lacks this family falls through to a fresh analysis. That result
        // is not added to the cache, so repeat calls for the same family redo the work.
        if (_familyCache.TryGetValue(documentHash, out var cachedResults) &&
            cachedResults.TryGetValue(family.Id, out var cachedResult))
        {
            return cachedResult;
        }

        // Find a placed instance of this family
        var instance = FindFamilyInstance(family, document);
        var documentDesignStandard = DetectDesignStandard(document);

        if (instance == null)
        {
            // Even if no instance is found/placed, check the family's design standard for display purposes
            var firstSymbol = family.GetFamilySymbolIds()?.Count > 0
                ? document.GetElement(family.GetFamilySymbolIds().First()) as FamilySymbol
                : null;

            return AnalyzeUnplacedFamily(family, firstSymbol, document, documentDesignStandard);
        }

        return AnalyzePlacedFamily(family, instance, document, documentDesignStandard);
    }

    /// <summary>
    /// Finds a family instance in the model
    /// </summary>
    /// <param name="family">The Family to find instances of</param>
    /// <param name="document">The document to search in</param>
    /// <returns>A FamilyInstance or null if none found</returns>
    private FamilyInstance FindFamilyInstance(Family family, Document document)
    {
        try
        {
            var symbolIds = family.GetFamilySymbolIds();
            if (symbolIds == null || symbolIds.Count == 0)
                return null;

            // Find an instance of any symbol in this family
            foreach (var symbolId in symbolIds)
            {
                // This scans every FamilyInstance in the document for each symbol id, unlike the
                // FamilyInstanceFilter query in FindFamiliesWithInstances. The cost grows with
                // model size times the number of types.
                var instances = new FilteredElementCollector(document)
                    .OfClass(typeof(FamilyInstance))
                    .Cast<FamilyInstance>()
                    .Where(fi => fi.Symbol.Id == symbolId)
                    .Take(1)
                    .ToList();

                if (instances.Count > 0)
                {
                    return instances.First();
                }
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"Error finding family instance: {ex.Message}");
        }

        return null;
    }

    /// <summary>
    /// Gets an adoption result for an element that is a family instance
    /// </summary>
    /// <param name="element">The element to analyze</param>
    /// <returns>DesignStandardAdoptionResult or null if the element is not a family instance</returns>
    public DesignStandardAdoptionResult GetElementAdoptionResult(Element element)
    {
        if (element == null)
            return null;

        var instance = element as FamilyInstance;
        if (instance == null)
            return null;

        // The symbol is used only to reach its family, so every instance of any type in one family
        // gets the same family-level result.
        return GetSymbolAdoptionResult(instance.Symbol, element.Document);
    }

    /// <summary>
    /// Gets an adoption result for a family type
    /// </summary>
    /// <param name="familySymbol">The FamilySymbol to analyze</param>
    /// <param name="document">The document containing the family symbol</param>
    /// <returns>DesignStandardAdoptionResult or null if family doesn't match criteria</returns>
    public DesignStandardAdoptionResult GetSymbolAdoptionResult(FamilySymbol familySymbol, Document document)
    {
        if (familySymbol == null || document == null)
            return null;

        var family = familySymbol.Family;
        if (family == null)
            return null;

        return GetFamilyAdoptionResult(family, document);
    }

    /// <summary>
    /// Gets the design standard setting from the document
    /// </summary>
    /// <param name="document">The document to check</param>
    /// <returns>DesignStandard setting for the document</returns>
    public DesignStandard DetectDesignStandard(Document document)
    {
        if (document == null)
            return DesignStandard.DoriLegacy;

        // Check cache first
        var documentHash = document.GetHashCode();
        if (_documentDesignStandardCache.TryGetValue(documentHash, out var cached))
        {
            return cached;
        }

        // This is computed once per hash and reused until ClearAdoptionCache, so a standard
        // changed in the open document is not seen until the cache is cleared.
        var designStandard = DesignStandardHelper.GetDesignStandard(document);
        _documentDesignStandardCache[documentHash] = designStandard;
        return designStandard;
    }

    /// <summary>
    /// Clears the cache - should be called when document changes
    /// </summary>
    public void ClearAdoptionCache()
    {
        _familyCache.Clear();
        _documentDesignStandardCache.Clear();
    }

    /// <summary>
    /// Gets summary statistics for a document
    /// </summary>
    /// <param name="document">The document to analyze</param>
    /// <returns>DesignStandardAdoptionSummary with statistics</returns>
    public DesignStandardAdoptionSummary GetAdoptionSummary(Document document)
    {
        var summary = new DesignStandardAdoptionSummary
        {
            DocumentDesignStandard = DetectDesignStandard(document)
        };

        var allResults = GetAllAdoptionResults(document);

        // Groups by name, not id. For example, two entries both named "Camera" count as 1 here but
        // as 2 in PlacedProducts plus UnplacedProducts.
        summary.TotalProductsChecked = allResults.GroupBy(r => r.Value.FamilyName).Count();
        summary.ProductsNeedingAdoption = allResults.Count(kvp => kvp.Value.NeedsAdoption);
        // IsLegacyFamily is set only when DEF_PDT_DESIGN_STANDARD is missing or is not
        // ElementId-typed.
        summary.LegacyProducts = allResults.Count(kvp => kvp.Value.IsLegacyFamily);

        // Count placed vs unplaced products
        summary.PlacedProducts = allResults.Count(kvp => kvp.Value.InstancePlacedInModel);
        // Error entries have InstancePlacedInModel false, so a placed family whose analysis threw
        // counts as unplaced.
        summary.UnplacedProducts = allResults.Count(kvp => !kvp.Value.InstancePlacedInModel);

        // Count by placement status
        summary.PlacedProductsNeedingAdoption =
            allResults.Count(kvp => kvp.Value.NeedsAdoption && kvp.Value.InstancePlacedInModel);
        summary.UnplacedProductsNeedingAdoption =
            allResults.Count(kvp => kvp.Value.NeedsAdoption && !kvp.Value.InstancePlacedInModel);

        // Count by design standard
        summary.FamilyStandardBreakdown = allResults.Values
            .GroupBy(r => r.FamilyDesignStandard)
            .ToDictionary(g => g.Key, g => g.Count());

        return summary;
    }

    /// <summary>
    /// Finds families that match our symbol criteria but don't have placed instances
    /// </summary>
    /// <param name="document">The Revit document to search</param>
    /// <param name="familiesWithInstances">Dictionary of families that already have placed instances (will be excluded)</param>
    /// <returns>Dictionary of Family -> FamilySymbol (one symbol per family) for families without instances</returns>
    private Dictionary<Family, FamilySymbol> FindRemainingFamiliesWithMatchingStandard(Document document,
        Dictionary<Family, FamilyInstance> familiesWithInstances)
    {
        var remainingFamilies = new Dictionary<Family, FamilySymbol>();

        try
        {
            // Step 1: Get all family symbols that pass our multi-category filter
            var matchingFamilySymbols = GetMatchingFamilySymbols(document);

            // Step 2: Exclude families we already found instances for and group the remaining symbols by family
            var placedFamilyIds = new HashSet<ElementId>(familiesWithInstances.Keys.Select(f => f.Id));
            // Families are excluded and grouped by id, not by object. Families found placed are
            // skipped even if they also have matching unplaced symbols.
            var symbolsByFamily = matchingFamilySymbols
                .Where(fs => fs.Family != null && !placedFamilyIds.Contains(fs.Family.Id))
                .GroupBy(fs => fs.Family.Id)
                .ToList();

            System.Diagnostics.Debug.WriteLine(
                $"Processing {symbolsByFamily.Count} families without placed instances using {matchingFamilySymbols.Count} matching symbols");

            // Step 3: For each family, pick the first matching symbol as representative
            foreach (var familyGroup in symbolsByFamily)
            {
                // The first symbol in collector order stands for the whole family, so its
                // DEF_PDT_DESIGN_STANDARD alone decides the family's standard.
                var representativeSymbol = familyGroup.First();
                remainingFamilies[representativeSymbol.Family] = representativeSymbol;
                System.Diagnostics.Debug.WriteLine(
                    $"  Family without instance: {representativeSymbol.Family.Name} (Symbol: {representativeSymbol.Name})");
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"Error finding remaining families: {ex.Message}");
            System.Diagnostics.Debug.WriteLine(ex.StackTrace);
        }

        return remainingFamilies;
    }

    /// <summary>
    /// Analyzes a family that has placed instances
    /// </summary>
    /// <param name="family">The Family containing the instance</param>
    /// <param name="instance">The FamilyInstance that is placed in the model</param>
    /// <param name="document">The document containing the instance</param>
    /// <param name="documentDesignStandard">Current document design standard</param>
    /// <returns>DesignStandardAdoptionResult with adoption analysis</returns>
    private DesignStandardAdoptionResult AnalyzePlacedFamily(Family family, FamilyInstance instance,
        Document document, DesignStandard documentDesignStandard)
    {
        var result = new DesignStandardAdoptionResult
        {
            FamilySymbolName = instance?.Symbol?.Name ?? string.Empty,
            FamilyName = family.Name,
            DocumentDesignStandard = documentDesignStandard,
            InstancePlacedInModel = true,
            NeedsAdoption = false,
            IsLegacyFamily = false,
            FamilyDesignStandard = DesignStandard.None
        };

        try
        {
            var instanceSymbol = instance.Symbol;
            if (instanceSymbol == null)
            {
                result.Reason = "No symbol found for instance";
                return result;
            }

            // Check for design standard parameter on the family symbol
            var designStandardParam = instanceSymbol.LookupParameter("DEF_PDT_DESIGN_STANDARD");

            // A parameter that exists but is not ElementId-typed is treated the same as a missing
            // one: the family counts as legacy.
            if (designStandardParam == null || designStandardParam.StorageType != StorageType.ElementId)
            {
                // No DEF_PDT_DESIGN_STANDARD parameter = legacy family
                result.IsLegacyFamily = true;
                result.FamilyDesignStandard = DesignStandard.DoriLegacy;

                // A legacy family in a legacy document returns with NeedsAdoption false and a null
                // Reason. The unplaced branch sets a text here instead.
                if (documentDesignStandard != DesignStandard.DoriLegacy)
                {
                    result.NeedsAdoption = true;
                    result.Reason = $"Legacy PCVS2 family needs adoption to {documentDesignStandard}";
                }

                return result;
            }

            // A PCVS parameter on the placed instance marks a PCVS family
            var pcvsParam = instance.LookupParameter("INSTANCE_PARAMETER_PRIMARY")
                            ?? instance.LookupParameter("INSTANCE_PARAMETER_SECONDARY");

            // Placed families are classed by instance parameters, but unplaced ones are classed by
            // the DEF_PDT_DESIGN_STANDARD value. The same family can get a different standard
            // depending on whether it is placed.
            bool isPcvsFamily = pcvsParam != null;
            // The two flags are always opposite, so exactly one is true once this point is
            // reached.
            bool isDoriFamily = !isPcvsFamily;

            if (isDoriFamily)
                result.FamilyDesignStandard = DesignStandard.Dori;
            else
                result.FamilyDesignStandard = DesignStandard.Iec62676Standard2025;

            // Determine adoption need from the document and family standards
            result.NeedsAdoption = NeedsAdoption(documentDesignStandard, result.FamilyDesignStandard, isDoriFamily, isPcvsFamily, out string reason);
            result.Reason = reason;
        }
        catch (Exception ex)
        {
            result.Reason = $"Error analyzing placed family: {ex.Message}";
        }

        return result;
    }

    // Helper method to determine if adoption is needed based on design standard comparison
    private bool NeedsAdoption(DesignStandard documentDesignStandard, DesignStandard familyDesignStandard, bool isDoriFamily, bool isPcvsFamily, out string reason)
    {
        // Null stays as the reason when no rule matches. Callers either keep null or supply their
        // own text.
        reason = null;
        // a legacy document adopts every non-legacy family
        if(documentDesignStandard == DesignStandard.DoriLegacy)
        {
            // Since exactly one flag is always true, every non-legacy family needs adoption in a
            // DoriLegacy document.
            if (isDoriFamily || isPcvsFamily)
            {
                var matchingStandard = isPcvsFamily ? "PCVS" : "DORI";
                reason = $"Family matches document standard '{matchingStandard}'";
                return true;
            }
        }
        else
        {
            // A Dori document flags only Pcvs families, and a Pcvs document flags only Dori ones.
            // A family already on the document's standard returns false.
            if (documentDesignStandard == DesignStandard.Dori)
            {
                if (isPcvsFamily)
                {
                    reason = $"Family matches document standard 'PCVS'";
                    return true;
                }
            }
            else
            {
                // Any other document standard, such as None, falls through to false for every
                // family.
                if(documentDesignStandard == DesignStandard.Iec62676Standard2025)
                {
                    if (isDoriFamily)
                    {
                        reason = $"Family matches document standard 'DORI'";
                        return true;
                    }
                }
            }
        }
       
        return false;
    }

    /// <summary>
    /// Analyzes a family that has no placed instances using a representative symbol
    /// </summary>
    /// <param name="family">The Family to analyze</param>
    /// <param name="firstSymbol">A representative FamilySymbol (may be null)</param>
    /// <param name="document">The document containing the family</param>
    /// <param name="documentDesignStandard">Current document design standard</param>
    /// <returns>DesignStandardAdoptionResult with adoption analysis</returns>
    private DesignStandardAdoptionResult AnalyzeUnplacedFamily(Family family, FamilySymbol firstSymbol,
        Document document, DesignStandard documentDesignStandard)
    {
        var result = new DesignStandardAdoptionResult
        {
            FamilySymbolName = firstSymbol?.Name ?? string.Empty,
            FamilyName = family.Name,
            DocumentDesignStandard = documentDesignStandard,
            InstancePlacedInModel = false,
            NeedsAdoption = false,
            IsLegacyFamily = false,
            FamilyDesignStandard = DesignStandard.None
        };

        try
        {
            if (firstSymbol == null)
            {
                result.Reason = "No family symbol found";
                return result;
            }

            // Check for design standard parameter on the family symbol
            var designStandardParam = firstSymbol.LookupParameter("DEF_PDT_DESIGN_STANDARD");

            if (designStandardParam == null || designStandardParam.StorageType != StorageType.ElementId)
            {
                // No DEF_PDT_DESIGN_STANDARD parameter = legacy family
                result.IsLegacyFamily = true;
                result.FamilyDesignStandard = DesignStandard.DoriLegacy;

                if (documentDesignStandard != DesignStandard.DoriLegacy)
                {
                    result.NeedsAdoption = true;
                    result.Reason = $"Legacy PCVS2 family needs adoption to {documentDesignStandard}";
                }
                else
                {
                    result.Reason = "Legacy PCVS2 family matches document design standard";
                }

                return result;
            }

            // Get the actual design standard value from the family symbol
            var familyDesignStandardValue = designStandardParam.AsValueString() ?? string.Empty;

            bool isPcvsFamily = false;

            // Check the value for the standard marker (case insensitive)
            if (familyDesignStandardValue.IndexOf("PCVS", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                isPcvsFamily = true;
            }

            bool isDoriFamily = !isPcvsFamily;

            if (isPcvsFamily)
                result.FamilyDesignStandard = DesignStandard.Iec62676Standard2025;
            else
                result.FamilyDesignStandard = DesignStandard.Dori;

            // Determine adoption need from the document and family standards
            result.NeedsAdoption = NeedsAdoption(documentDesignStandard, result.FamilyDesignStandard, isDoriFamily, isPcvsFamily, out string reason);
            // When NeedsAdoption gives no reason, a text naming the family standard is used, so
            // unplaced results always carry a Reason, unlike the placed ones.
            result.Reason = reason ?? $"Family design standard: {result.FamilyDesignStandard}";

        }
        catch (Exception ex)
        {
            result.Reason = $"Error analyzing unplaced family: {ex.Message}";
        }

        return result;
    }
}
