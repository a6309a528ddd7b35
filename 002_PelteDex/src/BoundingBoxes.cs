/*
 * Computes an axis-aligned box around a Revit model, including elements of loaded linked
 * documents, and returns it as a BoundingBoxXYZ built with a millimetre value.
 * GetCombinedBoundingBox walks every non-type, view-independent element directly.
 * GetWallBoundingBox first picks a candidate list through the three Collect methods, preferring
 * exterior walls, then any wall, then all elements, and only then measures it. Linked boxes are
 * moved into host coordinates before being merged, with TransformBox doing this on the wall path.
 * Both results come from a JtBoundingBoxXyz accumulator that grows with each ExpandToContain call.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;
using System.Linq;

internal static class BoundingBoxes
{
    /// <summary>
    /// Returns null when neither the host nor any loaded link yields an element with a model
    /// bounding box; uom is a length in millimetres, converted to internal units before the final
    /// box is built.
    /// </summary>
    public static BoundingBoxXYZ GetCombinedBoundingBox(Document doc,double uom)
    {
        Element firstEle = null;
        var combinedBox = new JtBoundingBoxXyz();

        // Set only after a box has been merged, so an accumulator that was never expanded is not
        // turned into a result.
        bool hasBoundingBox = false;

        //โมเดลไม่เป็น link
        foreach (Element ele in new FilteredElementCollector(doc)
            .WhereElementIsNotElementType()
            .WhereElementIsViewIndependent())
        {
            firstEle = ele;
            // Skips element types and views that the collector filters still let through; elements
            // without geometry fall out at the null check below.
            if (firstEle is ElementType || firstEle is View) continue;

            // Passing null asks for the model-space box rather than one tied to a view.
            var bb =firstEle.get_BoundingBox(null);
            if (bb == null) continue;

            combinedBox.ExpandToContain(bb);
            hasBoundingBox = true;
        }
        //เป็น link
        var instances =new FilteredElementCollector(doc)
                    .OfClass(typeof(RevitLinkInstance));
        // A link whose document is not loaded returns null from GetLinkDocument and adds nothing.
        foreach (var i in instances)
        {
            var link = (RevitLinkInstance)i;
            Document linkedDoc = link.GetLinkDocument();
            if (linkedDoc == null) continue;

            // transform ของ link (สำคัญมาก)
            Transform tf = link.GetTotalTransform();
            
            // loop ทุก element ใน linked doc
            foreach (Element ele in new FilteredElementCollector(linkedDoc)
                        .WhereElementIsNotElementType()
                        .WhereElementIsViewIndependent()
                    )
            {
                if (ele is ElementType || ele is View) continue;

                BoundingBoxXYZ bb = ele.get_BoundingBox(null);
                if (bb == null) continue;

                // ❗ แปลง bounding box → host coordinate
                BoundingBoxXYZ newBB = new BoundingBoxXYZ();
                // Only the two stored corners are mapped; with a pure translation by (10,0,0), Min
                // (0,0,0) and Max (1,1,1) become (10,0,0) and (11,1,1).
                newBB.Min = tf.OfPoint(bb.Min);
                newBB.Max = tf.OfPoint(bb.Max);

                combinedBox.ExpandToContain(newBB);
                hasBoundingBox = true;
            }
        }


        // Revit stores lengths in feet internally, so a uom of 300 mm becomes about 0.984 ft.
        double   uomSize=UnitUtils.ConvertToInternalUnits(uom, UnitTypeId.Millimeters);
        return hasBoundingBox ? combinedBox.BoundingBoxXYZ(uomSize) : null;
    }

    /// <summary>
    /// Tries exterior walls first, then any wall, then every element; returns null only when all
    /// three come back empty. Linked elements are moved into host coordinates through the transform
    /// of every loaded instance of their link.
    /// </summary>
    public static BoundingBoxXYZ GetWallBoundingBox(Document doc,double offset)
    {
        // offset is in millimetres; for example 1000 becomes about 3.281 internal feet.
        double   uomSize=UnitUtils.ConvertToInternalUnits(offset, UnitTypeId.Millimeters);
        // Each fallback runs only if the previous list is empty, so one exterior wall anywhere, in
        // the host or a link, stops the search at that tier.
        List<Element> sortedElements = CollectExteriorWallsWithLinks(doc).ToList();

        if (sortedElements.Count == 0)
        {
            sortedElements = CollectWallsWithLinks(doc).ToList();

            if (sortedElements.Count == 0)
            {
                //ไม่เจอ Wall เอา Elements ทั้งหมด
                sortedElements = CollectAllElementsWithLinks(doc).ToList();

                if (sortedElements.Count==0)
                {
                    return null;
                }
            }
        }


        JtBoundingBoxXyz combinedBox = new JtBoundingBoxXyz();
        // Collected once here so each linked element can be matched against every instance without
        // querying the document again.
        List<RevitLinkInstance> links = new FilteredElementCollector(doc)
            .OfClass(typeof(RevitLinkInstance))
            .Cast<RevitLinkInstance>()
            .ToList();
        foreach(Element ele in sortedElements)
        {
            BoundingBoxXYZ eleBb = ele.get_BoundingBox(null);
            // Elements with no model box add nothing to the accumulator.
            if (eleBb == null)
            {
                continue;
            }
            // Host elements already lie in host coordinates and are merged as they are.
            if (ele.Document.Equals(doc))
            {
                combinedBox.ExpandToContain(eleBb);
                continue;
            }
            foreach (RevitLinkInstance link in links)
            {
                Document linkedDoc = link.GetLinkDocument();
                // An unloaded instance has no document and is passed over.
                if (linkedDoc != null && linkedDoc.Equals(ele.Document))
                {
                    combinedBox.ExpandToContain(TransformBox(eleBb, link.GetTotalTransform()));
                }
            }
        }

        return combinedBox.BoundingBoxXYZ(uomSize);
    }

    /// <summary>
    /// Maps all eight corners of bb through tf and returns the smallest host-aligned box that holds
    /// them. Example: with a 90° turn about Z, the corners of Min (0,0,0) and Max (2,1,0) land at
    /// (0,0,0), (0,2,0), (-1,0,0) and (-1,2,0), giving Min (-1,0,0) and Max (0,2,0).
    /// </summary>
    private static BoundingBoxXYZ TransformBox(BoundingBoxXYZ bb, Transform tf)
    {
        double[] xs = { bb.Min.X, bb.Max.X };
        double[] ys = { bb.Min.Y, bb.Max.Y };
        double[] zs = { bb.Min.Z, bb.Max.Z };
        XYZ min = null;
        XYZ max = null;
        foreach (double x in xs)
            foreach (double y in ys)
                foreach (double z in zs)
                {
                    XYZ p = tf.OfPoint(new XYZ(x, y, z));
                    // min and max start null so the first transformed corner seeds both; each
                    // later corner only lowers or raises them per axis.
                    min = min == null ? p : new XYZ(System.Math.Min(min.X, p.X), System.Math.Min(min.Y, p.Y), System.Math.Min(min.Z, p.Z));
                    max = max == null ? p : new XYZ(System.Math.Max(max.X, p.X), System.Math.Max(max.Y, p.Y), System.Math.Max(max.Z, p.Z));
                }
        BoundingBoxXYZ result = new BoundingBoxXYZ();
        result.Min = min;
        result.Max = max;
        return result;
    }

    //Wall ที่เป็น Exterior Function = Exterior
    public static bool IsExteriorWallType(WallType wallType)
    {
        // Function is read from the wall type, then cast from its integer value and compared with
        // WallFunction.Exterior; the wall instance's own parameters are not looked at.
        Parameter funcParam = wallType.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
        WallFunction functionParam = (WallFunction)funcParam.AsInteger();
      
        return WallFunction.Exterior == functionParam;
    }


    /// <summary>
    /// Returns host exterior walls first, then those of each loaded link in collector order; the
    /// list mixes documents, so a caller must check Element.Document before using geometry, as
    /// GetWallBoundingBox does.
    /// </summary>
    public static List<Element> CollectExteriorWallsWithLinks(Document doc)
    {
        // กรองเฉพาะ Wall ที่มี FUNCTION_PARAM = Exterior
        List<Element> sortedElements =
            new FilteredElementCollector(doc)
                .OfClass(typeof(Wall))
                .WhereElementIsNotElementType()
                .Cast<Wall>()
                .Where(wall => IsExteriorWallType(wall.WallType))
                .Cast<Element>()
                .ToList();

        //หา Document ของ RevitlinkInstance Wall ที่เป็น Exterior
        var instances = new FilteredElementCollector(doc)
                    .OfClass(typeof(RevitLinkInstance));
        foreach (var i in instances)
        {
            RevitLinkInstance link = (RevitLinkInstance)i;
            Document linkedDoc = link.GetLinkDocument();
            if(linkedDoc == null) continue;

            // The test is on the type, so every wall instance sharing an exterior type qualifies.
            IEnumerable<Element> linkedElements  =
                new FilteredElementCollector(linkedDoc)
                .OfClass(typeof(Wall))
                .WhereElementIsNotElementType()
                .ToElements()
                .ToList()
                .Cast<Wall>()
                .Where(wall => IsExteriorWallType(wall.WallType));

            sortedElements.AddRange(linkedElements);
        }
        return sortedElements;
    }
    /// <summary>
    /// Same host-then-links order as the exterior collector, without the function test.
    /// </summary>
    public static List<Element> CollectWallsWithLinks(Document doc)
    {
        List<Element> sortedElements =
            new FilteredElementCollector(doc)
                .OfClass(typeof(Wall))
                .WhereElementIsNotElementType()
                .ToElements()
                .ToList();

        //หา Document ของ RevitlinkInstance
        var instances = new FilteredElementCollector(doc)
                    .OfClass(typeof(RevitLinkInstance));
        foreach (var i in instances)
        {
            RevitLinkInstance link = (RevitLinkInstance)i;
            Document linkedDoc = link.GetLinkDocument();
            if(linkedDoc == null) continue;

            List<Element> linkedElements  =
                new FilteredElementCollector(linkedDoc)
                .OfClass(typeof(Wall))
                .WhereElementIsNotElementType()
                .ToElements()
                .ToList();

            sortedElements.AddRange(linkedElements);
        }
        return sortedElements;
    }
    /// <summary>
    /// Same host-then-links order with no class filter, so any view-independent instance element is
    /// returned, with or without geometry.
    /// </summary>
    public static List<Element> CollectAllElementsWithLinks(Document doc)
    {
        List<Element> sortedElements =
            new FilteredElementCollector(doc)
                .WhereElementIsNotElementType()
                .WhereElementIsViewIndependent()
                .ToList();

        //หา Document ของ RevitlinkInstance
        var instances = new FilteredElementCollector(doc)
                    .OfClass(typeof(RevitLinkInstance));
        foreach (var i in instances)
        {
            RevitLinkInstance link = (RevitLinkInstance)i;
            Document linkedDoc = link.GetLinkDocument();
            if(linkedDoc == null) continue;

            List<Element> linkedElements =
                new FilteredElementCollector(linkedDoc)
                .WhereElementIsNotElementType()
                .WhereElementIsViewIndependent()
                .ToList();

            sortedElements.AddRange(linkedElements);
        }
        return sortedElements;
    }

}
