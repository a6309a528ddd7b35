/*
 * Declares lookups of design-standard adoption results for a Revit document at three levels
 * (family, family symbol and element), plus all results keyed by ElementId, detection of the
 * document's DesignStandard, a summary and clearing of held results.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using PelteDex.ZalbeNo.Core.Services;
using PelteDex.PluginSettings.Core.Enums;

internal interface IDesignStandardAdoption
{
    Dictionary<ElementId, DesignStandardAdoptionResult> GetAllAdoptionResults(Document document);

    DesignStandardAdoptionResult GetFamilyAdoptionResult(Family family, Document document);

    DesignStandardAdoptionResult GetSymbolAdoptionResult(FamilySymbol symbol, Document document);

    DesignStandardAdoptionResult GetElementAdoptionResult(Element element);

    DesignStandard DetectDesignStandard(Document document);

    void ClearAdoptionCache();

    DesignStandardAdoptionSummary GetAdoptionSummary(Document document);
}
