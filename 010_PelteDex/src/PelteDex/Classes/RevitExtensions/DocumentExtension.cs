/*
 * Extension methods on a Revit Document that collect elements, styles, fill patterns, the project
 * base point and parameter-group labels through FilteredElementCollector queries. The
 * collision-detection methods share one path: they gather filled regions or direct shapes, either
 * those visible in a view or those HelperFunctions.GetHiddenElementIds reports as hidden, then
 * GetConnections reads each element's instance comment as dash-separated element ids. An element's
 * own id is kept only when one of those ids resolves to an element that AxisCamera.IsZenneRia
 * accepts. The comment parameter comes from ElementExtension.GetCommentParameter, so elements
 * without that parameter contribute nothing.
 */
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;
using PelteDex.CommonFunctions;

using System;
using System.Collections.Generic;
using System.Linq;


namespace PelteDex.Classes.RevitExtensions
{
    public static class DocumentExtension
    {
        /// <summary>
        /// Returns every element in the document whose class is exactly T, found with OfClass, and
        /// cast to T.
        /// </summary>
        public static List<T> GetElements<T>(this Document doc )
        {
            FilteredElementCollector col = new FilteredElementCollector(doc);
            List<T> elements = col.OfClass(typeof(T)).AsEnumerable().Cast<T>().ToList();
            return elements;
        }
        /// <summary>
        /// The filter is an OR of one class-and-category filter per entry in bicList, so an element
        /// passes if it matches any listed category; the collector is limited to elements visible
        /// in the view.
        /// </summary>
        public static List<Element> GetElements(this Document doc, View view, List<BuiltInCategory> bicList, bool instanceFilter = true)
        {
            FilteredElementCollector col = new FilteredElementCollector(doc, view.Id);
            IList<ElementFilter> filterList = new List<ElementFilter>();
            foreach (BuiltInCategory bic in bicList)
            {
                // With instanceFilter true only FamilyInstance elements pass; otherwise the class
                // filter is inverted, so elements of the category that are not FamilyInstance
                // pass.
                if (instanceFilter)
                {
                    ElementClassFilter f1 = new ElementClassFilter(typeof(FamilyInstance));
                    ElementCategoryFilter f2 = new ElementCategoryFilter(bic);
                    LogicalAndFilter f3 = new LogicalAndFilter(f1, f2);
                    filterList.Add(f3);
                }
                else
                {
                    ElementClassFilter f1 = new ElementClassFilter(typeof(FamilyInstance),true);
                    ElementCategoryFilter f2 = new ElementCategoryFilter(bic);
                    LogicalAndFilter f3 = new LogicalAndFilter(f1, f2);
                    filterList.Add(f3);
                }
            }
            var filter = new LogicalOrFilter(filterList);
            var elements = col.WherePasses(filter).ToElements().ToList();
            return elements;
        }
        /// <summary>
        /// Same category OR-filter as the view overload, but the collector searches the whole
        /// document instead of one view.
        /// </summary>
        public static List<Element> GetElements(this Document doc, List<BuiltInCategory> bicList, bool instanceFilter = true)
        {
            FilteredElementCollector col = new FilteredElementCollector(doc);
            IList<ElementFilter> filterList = new List<ElementFilter>();
            foreach (BuiltInCategory bic in bicList)
            {
                if (instanceFilter)
                {
                    ElementClassFilter f1 = new ElementClassFilter(typeof(FamilyInstance));
                    ElementCategoryFilter f2 = new ElementCategoryFilter(bic);
                    LogicalAndFilter f3 = new LogicalAndFilter(f1, f2);
                    filterList.Add(f3);
                }
                else
                {
                    ElementClassFilter f1 = new ElementClassFilter(typeof(FamilyInstance),true);
                    ElementCategoryFilter f2 = new ElementCategoryFilter(bic);
                    LogicalAndFilter f3 = new LogicalAndFilter(f1, f2);
                    filterList.Add(f3);
                }
            }
            var filter = new LogicalOrFilter(filterList);
            var elements = col.WherePasses(filter).ToElements().ToList();
            return elements;
        }
        /// <summary>
        /// Starts from every filled region in the document, keeps the ids
        /// HelperFunctions.GetHiddenElementIds returns for the view, then keeps each one whose
        /// comment links to an accepted camera.
        /// </summary>
        public static List<ElementId> GetHiddenCollisionDetectionFilledRegionIds(this Document doc, View view, List<Element> SelectedCameras = null )
        {
            List<ElementId> Nodes = new List<ElementId>();
            var FilledRegionRids = GetFilledRegionIds(doc);
            var HiddenRids = HelperFunctions.GetHiddenElementIds(view, FilledRegionRids);
            foreach (ElementId rid in HiddenRids)
            {
                var el = doc.GetElement(rid);
                Nodes.AddRange(GetConnections(doc, SelectedCameras, el));
            }
            return Nodes;
        }
        /// <summary>
        /// Same as the hidden filled-region search, but over all DirectShape elements in the
        /// document.
        /// </summary>
        public static List<ElementId> GetHiddenCollisionDetectionDirectShapesIds(this Document doc, View view, List<Element> SelectedCameras = null)
        {
            List<ElementId> Nodes = new List<ElementId>();
            var RIds = GetDirectShapesIds(doc);
            var HiddenRids = HelperFunctions.GetHiddenElementIds(view, RIds);
            foreach (ElementId rid in HiddenRids)
            {
                var ele = doc.GetElement(rid);
                Nodes.AddRange(GetConnections(doc, SelectedCameras, ele));
            }
            return Nodes;
        }
        /// <summary>
        /// Visible-in-view counterpart: only filled regions the view's collector returns are
        /// checked.
        /// </summary>
        public static List<ElementId> GetCollisionDetectionFilledRegionIds(this Document doc, View view, List<Element> SelectedCameras = null)
        {
            List<Element> List = GetFilledRegionsAsElements(doc, view);
            List<ElementId> ids = GetCollisionDetectionIds(doc, List, view, SelectedCameras); 
            return ids;
        }
        public static List<ElementId> GetCollisionDetectionDirectShapesIds(this Document doc, View view, List<Element> SelectedCameras = null)
        {
            List<Element> List = GetDirectShapeAsElements(doc, view);
            List<ElementId> ids = GetCollisionDetectionIds(doc, List, view, SelectedCameras);
            return ids;
        }
        /// <summary>
        /// Collects the ids GetConnections keeps for each element, then removes duplicates. When
        /// SelectedCameras is null, any parsable id in a comment can match; otherwise only ids of
        /// the given cameras count.
        /// </summary>
        public static List<ElementId> GetCollisionDetectionIds(this Document doc, List<Element> elements, View view, List<Element> SelectedCameras = null)
        {
            Element element = null;
            List<ElementId> Nodes = new List<ElementId>();
            foreach (Element el in elements)
            {
                element = el;
                Nodes.AddRange(GetConnections(doc, SelectedCameras, element));
            }
            Nodes = Nodes.Distinct().ToList();
            return Nodes;
        }
        /// <summary>
        /// Returns either an empty list or a list holding only Fr.Id. Example: a comment "123-456"
        /// splits into "123" and "456"; if element 456 is an accepted FamilyInstance, Fr.Id is
        /// added once and the Distinct removes any second match.
        /// </summary>
        private static List<ElementId> GetConnections(Document doc, List<Element> SelectedCameras, Element Fr)
        {
            List<ElementId> Nodes = new List<ElementId>();
            var CommentParameter = Fr.GetCommentParameter();
            if (CommentParameter != null)
            {
                // A null comment becomes empty; splitting "" gives one empty token that fails to
                // parse, so nothing is added.
                string Comment = CommentParameter.AsString() ?? string.Empty;
                string[] Ids = Comment.Split('-');
                foreach (string Id in Ids)
                {
                    int i = -1;
                    var ok = int.TryParse(Id, out i);
                    if (ok)
                    {
                        // A non-null SelectedCameras limits matches to ids of those cameras; ids
                        // not in it are skipped before any lookup.
                        if (SelectedCameras != null && !SelectedCameras.Any(x => x.Id.IntegerValue == i)) continue;
                        var RevitCameraEle = doc.GetElement(new ElementId(i));
                        // The "as" cast yields null when the id names an element that is not a
                        // FamilyInstance or names no element at all.
                        if (AxisCamera.IsZenneRia(RevitCameraEle as FamilyInstance))
                        {
                            Nodes.Add(Fr.Id);
                        }
                    }
                }
            }
            Nodes = Nodes.Distinct().ToList();
            return Nodes;
        }
        public static List<FilledRegion> GetFilledRegions(this Document doc, View view)
        {
            List<FilledRegion> Nodes = new FilteredElementCollector(doc, view.Id).OfClass(typeof(FilledRegion)).Cast<FilledRegion>().ToList();
            return Nodes;
        }
        public static List<Element> GetFilledRegionsAsElements(this Document doc, View view)
        {
            List<Element> Nodes = new FilteredElementCollector(doc, view.Id).OfClass(typeof(FilledRegion)).ToList();
            return Nodes;
        }
        public static List<ElementId> GetFilledRegionIds(this Document doc)
        {
            List<ElementId> Rids = new FilteredElementCollector(doc).OfClass(typeof(FilledRegion)).Select(e=>e.Id).ToList();
            return Rids;
        }
        public static List<DirectShape> GetDirectShapes(this Document doc, View view)
        {
            List<DirectShape> Nodes = new FilteredElementCollector(doc, view.Id).OfClass(typeof(DirectShape)).Cast< DirectShape>().ToList();
            return Nodes;
        }
        public static List<Element> GetDirectShapeAsElements(this Document doc, View view)
        {
            List<Element> Nodes = new FilteredElementCollector(doc, view.Id).OfClass(typeof(DirectShape)).ToList();
            return Nodes;
        }
        public static List<ElementId> GetDirectShapesIds(this Document doc)
        {
            List<ElementId> Rids = new FilteredElementCollector(doc).OfClass(typeof(DirectShape)).Select(e => e.Id).ToList();
            return Rids;
        }
        /// <summary>
        /// Compares each GraphicsStyle name with the label of the invisible-lines category and
        /// returns the first match, or null when none matches.
        /// </summary>
        public static GraphicsStyle GetInvisibleLineStyle(this Document doc)
        {
            GraphicsStyle lineStyle = null;
            List<GraphicsStyle> Nodes = GetGraphicsStyles(doc);
            foreach (GraphicsStyle style in Nodes)
            {
                if (style.Name == LabelUtils.GetLabelFor(BuiltInCategory.OST_InvisibleLines))
                {
                    lineStyle = style;
                    break;
                }
            }
            return lineStyle;
        }
        /// <summary>
        /// Wraps each FillPatternElement in a Patterns object with its name and pattern, and builds
        /// its image before adding it.
        /// </summary>
        public static List<Patterns> GetFillPatterns(this Document doc)
        {
            var patternElements = doc.GetElements<FillPatternElement>();
            List<Patterns> Nodes  = new List<Patterns>();
            foreach (FillPatternElement element in patternElements)
            {
                var pm  = new Patterns () { Name = element.Name, FillPattern  = element.GetFillPattern() };
                pm.CreateFillPatternImage();
                Nodes.Add(pm);
                
            }
            return Nodes;
        }
        /// <summary>
        /// Same first-match search as GetInvisibleLineStyle, but against the label of the lines
        /// category.
        /// </summary>
        public static GraphicsStyle GetLineStyle(this Document doc)
        {
            GraphicsStyle lineStyle = null;
            List<GraphicsStyle> Nodes = GetGraphicsStyles(doc);
            foreach (GraphicsStyle style in Nodes)
            {
                if (style.Name == LabelUtils.GetLabelFor(BuiltInCategory.OST_Lines))
                {
                    lineStyle = style;
                    break;
                }
            }
            return lineStyle;
        }
        internal static List<GraphicsStyle> GetGraphicsStyles(Document doc)
        {
            List<GraphicsStyle> Nodes = new FilteredElementCollector(doc).OfClass(typeof(GraphicsStyle)).Cast<GraphicsStyle>().ToList();
            return Nodes;
        }
        /// <summary>
        /// Reads east-west, north-south and elevation from the first project base point element
        /// found, in Revit internal units; returns XYZ.Zero when the collector finds none.
        /// </summary>
        public static XYZ GetProjectBasePoint(this Document doc)
        {
            var cat = new ElementCategoryFilter(BuiltInCategory.OST_ProjectBasePoint);
            var FEC = new FilteredElementCollector(doc);
            var els = FEC.WherePasses(cat).ToElements();
            foreach( var v in els)
            {
                var x = v.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM);
                double xv = x.AsDouble();
                var y =v.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM);
                double yv = y.AsDouble();
                var z =v.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM);
                double zv = z.AsDouble();
                XYZ ve = new XYZ(xv, yv, zv);
                return ve;
            }

           return XYZ.Zero;
        }
        /// <summary>
        /// Scans all enum values for the first group whose label equals Name exactly; returns
        /// INVALID when none matches.
        /// </summary>
        public static BuiltInParameterGroup GetParameterGroupFromName(this Document doc, string Name)
        {
            BuiltInParameterGroup paramGroup = BuiltInParameterGroup.INVALID;

            List<BuiltInParameterGroup> Nodes = Enum.GetValues(typeof(BuiltInParameterGroup)).Cast<BuiltInParameterGroup>().ToList();
            foreach (BuiltInParameterGroup v in Nodes)
            {
                if (LabelUtils.GetLabelFor(v) == Name)
                {
                    paramGroup = v;
                    break;
                }
            }
            return paramGroup;
        }
        public static List<string> GetAllParameterGroups(this Document doc) 
        {
            List<string> Nodes = GetAllParameterLabels(doc);
            return Nodes; 

        }
        private static List<String> GetAllParameterLabels(Document doc)
        {
            List<string> nodes = new List<string>();

            // The try skips any group whose label lookup throws; the Contains check keeps one
            // entry per label in first-seen enum order.
            foreach(BuiltInParameterGroup bip in Enum.GetValues(typeof(BuiltInParameterGroup))) 
            {
                
                try
                {
                    string s = LabelUtils.GetLabelFor(bip);
                    if (!nodes.Contains(s))
                    {
                        nodes.Add(s); 
                    }
                }
                catch
                {

                }
            }
            return nodes;
        }
    }
}
