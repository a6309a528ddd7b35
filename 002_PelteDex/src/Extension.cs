/*
 * Collects Revit elements from a host document and from every linked document it can open. Each
 * method runs a FilteredElementCollector over the host, then walks each RevitLinkInstance and
 * appends the same query's results from that link's document. Links with no loaded document are
 * skipped. GetAllWalls keeps only walls whose type is exterior, as judged by isExterior, while
 * getAllWallsIncludingLinkedDocument keeps every wall. No state is shared between calls.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

internal static class Extension {
    // true when the wall type's function parameter is "Exterior"
    public static bool isExterior(WallType wt) {
        var functionElem = wt.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
        // The parameter stores the wall function as an integer, so it is cast to the WallFunction
        // enum before comparing.
        var function = (WallFunction)functionElem.AsInteger();
        if (function == WallFunction.Exterior)
            return true;
        else
            return false;

    }

    public static List<Element> getAllElementsExceptExpectedView(Document doc) {
        // Keeps only instances, not types, and drops view-specific elements such as annotations.
        List<Element> elements = new FilteredElementCollector(doc).WhereElementIsNotElementType().
            WhereElementIsViewIndependent().ToList();

        var linkInstances = new FilteredElementCollector(doc)
                           .OfClass(typeof(RevitLinkInstance))
                           .Cast<RevitLinkInstance>();

        // Each link instance is visited separately, so a file linked twice adds its elements
        // twice.
        foreach (var linkInstance in linkInstances) {
            var linkedDoc = linkInstance.GetLinkDocument();
            if (linkedDoc == null)
                continue;

            var linkedElements = new FilteredElementCollector(linkedDoc).WhereElementIsNotElementType().
                WhereElementIsViewIndependent().ToList();
            elements.AddRange(linkedElements);
        }
        return elements;
    }

    public static List<Element> GetAllWalls(Document doc) {
        var wallslist = new FilteredElementCollector(doc)
                            .OfClass(typeof(Wall))
                            .WhereElementIsNotElementType()
                            .Cast<Wall>()
                            .Where(wall => isExterior(wall.WallType))
                            .Cast<Element>()
                            .ToList();
        var linkInstances = new FilteredElementCollector(doc)
                           .OfClass(typeof(RevitLinkInstance))
                           .Cast<RevitLinkInstance>();

        foreach (var linkInstance in linkInstances) {
            var linkedDoc = linkInstance.GetLinkDocument();
            if (linkedDoc == null)
                continue;

            var linkedwalls = new FilteredElementCollector(linkedDoc)
                                  .OfClass(typeof(Wall))
                                  .WhereElementIsNotElementType()
                                  .ToElements()
                                  .ToList().Cast<Wall>().Where(wall => isExterior(wall.WallType));
            wallslist.AddRange(linkedwalls);
        }
        return wallslist;
    }

    public static List<Element> getAllWallsIncludingLinkedDocument(Document doc) {
        // Unlike GetAllWalls, no function filter is applied here.
        var wallslist = new FilteredElementCollector(doc)
                            .OfClass(typeof(Wall))
                            .WhereElementIsNotElementType().ToElements().ToList();

        var linkInstances = new FilteredElementCollector(doc)
                           .OfClass(typeof(RevitLinkInstance))
                           .Cast<RevitLinkInstance>();

        foreach (var linkInstance in linkInstances) {
            var linkedDoc = linkInstance.GetLinkDocument();
            if (linkedDoc == null)
                continue;

            var linkedwalls = new FilteredElementCollector(linkedDoc)
                                  .OfClass(typeof(Wall))
                                  .WhereElementIsNotElementType()
                                  .ToElements()
                                  .ToList();
            // Linked walls are appended after the host walls, so host elements come first in the
            // result.
            wallslist.AddRange(linkedwalls);
        }
        return wallslist;
    }



}
