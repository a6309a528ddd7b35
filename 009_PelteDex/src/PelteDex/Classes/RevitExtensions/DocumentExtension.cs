/*
 * Extension methods on a Revit Document that collect elements by class, category or view, and look
 * up graphics styles, fill patterns, the project base point and parameter-group labels. The four
 * collision-detection methods share one rule: a filled region or direct shape counts only if its
 * comment parameter parses as an integer element id of a camera, that camera is among
 * SelectedCameras when a list is given, and FenbeVo.CalveLio accepts it. The "Hidden" pair takes
 * document-wide ids and narrows them with HelperFunctions.GetHiddenElementIds. The other pair
 * relies on a view-scoped collector instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PelteDex.FenbeVos.Functions;
using PelteDex.CommonFunctions;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.Classes.RevitExtensions
{
    public static class DocumentExtension
    {
        /// <summary>
        /// Returns every element in the whole document whose class is exactly T. T must be a Revit
        /// class that OfClass accepts, and Cast&lt;T&gt; then only converts the type of each
        /// element.
        /// </summary>
        public static List<T> GetElements<T>(this Document doc)
        {
            var collector = new FilteredElementCollector(doc);
            var list = collector.OfClass(typeof(T)).AsEnumerable().Cast<T>().ToList();
            return list;
        }
        
        /// <summary>
        /// Searches only the given view and ORs together one AND filter per category. For example,
        /// with bicList {OST_Doors, OST_Windows} and instanceFilter true, an element passes if it
        /// is a FamilyInstance door or a FamilyInstance window.
        /// </summary>
        public static List<Element> GetElements(this Document doc, View view, List<BuiltInCategory> bicList, bool instanceFilter = true )
        {
            var collector = new FilteredElementCollector(doc, view.Id);;
            IList<ElementFilter> filterList = new List<ElementFilter>();
            foreach (BuiltInCategory bic in bicList)
            {
              
                // When instanceFilter is true, only FamilyInstance elements pass. When it is
                // false, the inverted class filter lets through everything in the category except
                // FamilyInstance elements.
                if (instanceFilter)
                {
                    var classFilter = new ElementClassFilter(typeof(FamilyInstance));
                    var categoryFilter = new ElementCategoryFilter(bic);
                    LogicalAndFilter addedFilter = new LogicalAndFilter(classFilter,categoryFilter );
                    filterList.Add(addedFilter); 
                }
                else
                {
                    var classFilter = new ElementClassFilter(typeof(FamilyInstance), inverted:true);
                    var categoryFilter = new ElementCategoryFilter(bic);
                    LogicalAndFilter addedFilter = new LogicalAndFilter(classFilter,categoryFilter );
                    filterList.Add(addedFilter); 
                }
                
            }
            // The Revit API does not accept an empty filter list for a LogicalOrFilter, so bicList
            // needs at least one category.
            var combinedFilter = new LogicalOrFilter(filterList);
            var list = collector.WherePasses(combinedFilter).ToElements().ToList();
            return list;
        }
        
        /// <summary>
        /// Works the same way as the view overload, but searches the whole document rather than one
        /// view.
        /// </summary>
        public static List<Element> GetElements(this Document doc,List<BuiltInCategory> bicList, bool instanceFilter = true )
        {
            var collector = new FilteredElementCollector(doc);
            IList<ElementFilter> filterList = new List<ElementFilter>();
            foreach (BuiltInCategory bic in bicList)
            {
              
                if (instanceFilter)
                {
                    var classFilter = new ElementClassFilter(typeof(FamilyInstance));
                    var categoryFilter = new ElementCategoryFilter(bic);
                    LogicalAndFilter addedFilter = new LogicalAndFilter(classFilter,categoryFilter );
                    filterList.Add(addedFilter); 
                }
                else
                {
                    var classFilter = new ElementClassFilter(typeof(FamilyInstance), inverted:true);
                    var categoryFilter = new ElementCategoryFilter(bic);
                    LogicalAndFilter addedFilter = new LogicalAndFilter(classFilter,categoryFilter );
                    filterList.Add(addedFilter); 
                }
                
            }
            var combinedFilter = new LogicalOrFilter(filterList);
            var list = collector.WherePasses(combinedFilter).ToElements().ToList();
            return list;
        }

        /// <summary>
        /// Starts from every filled region in the document, because a view-scoped collector would
        /// not return hidden ones. It then keeps the ids of hidden regions that are linked to a
        /// qualifying camera.
        /// </summary>
        public static List<ElementId> GetHiddenCollisionDetectionFilledRegionIds(this Document doc, View view, List<Element> SelectedCameras = null)
        {
            List<ElementId> filledRegionIds = new List<ElementId>();
            var allIds = doc.GetFilledRegionIds();
            var hiddenIds = HelperFunctions.GetHiddenElementIds(view, allIds);
            foreach (ElementId id in hiddenIds)
            {
                // Skips any id that does not resolve to a FilledRegion.
                if (!(doc.GetElement(id) is FilledRegion filledRegion)) continue;
                Parameter param = filledRegion.GetCommentParameter();
                if (param == null) continue;
                string paramString = param.AsString();
                int camId = -1;
                
                // The comment is read as the integer id of a camera. For example, "4711" gives
                // camId 4711 and then ElementId(4711). Null, empty or non-numeric text fails
                // TryParse, so that region is left out.
                if (int.TryParse(paramString, out camId))
                {
                    if (SelectedCameras != null)
                    {
                        // When a camera list is supplied, regions pointing at cameras outside it
                        // are skipped. When the list is null, every camera id may pass.
                        if (!SelectedCameras.Any(x => x.Id.IntegerValue == camId))
                        {   
                            continue;
                        }
                    }
                    ElementId elementId = new ElementId(camId);
                    // The as-cast gives null when the id is not a FamilyInstance, and that result
                    // is passed on unchanged to CalveLio.
                    var camera = doc.GetElement(elementId) as FamilyInstance;
                    var isValid = FenbeVo.CalveLio(camera);
                    if (isValid)
                    {
                        filledRegionIds.Add(filledRegion.Id);
                    }
                }
            }

            return filledRegionIds;
        }

        /// <summary>
        /// Works like the filled-region version but for DirectShape elements: it starts from all
        /// direct shapes in the document and keeps hidden ones tied to a qualifying camera.
        /// </summary>
        public static List<ElementId> GetHiddenCollisionDetectionDirectShapesIds(this Document doc, View view, List<Element> SelectedCameras = null)
        {
            List<ElementId> directShapesIds = new List<ElementId>();
            var allIds = doc.GetDirectShapesIds();;
            var hiddenIds = HelperFunctions.GetHiddenElementIds(view, allIds);
            foreach (ElementId id in hiddenIds)
            {
                if (!(doc.GetElement(id) is DirectShape directShape))  continue; 
                Parameter param = directShape.GetCommentParameter();
                if (param == null) continue;
                string paramString = param.AsString();
                int camId = -1;
                // Follows the same comment-to-camera-id rule as the filled regions: only text that
                // parses as an integer continues.
                if (int.TryParse(paramString, out camId))
                {
                    if (SelectedCameras != null)
                    {
                        if (!SelectedCameras.Any(x => x.Id.IntegerValue == camId))
                        {   
                            continue;
                        }
                    }
                    ElementId elementId = new ElementId(camId);
                    var camera = doc.GetElement(elementId) as FamilyInstance;
                    var isValid = FenbeVo.CalveLio(camera);
                    if (isValid)
                    {
                        directShapesIds.Add(directShape.Id);
                    }
                }
            }

            return directShapesIds;
        }
        
        /// <summary>
        /// Starts from the filled regions that the view-scoped collector returns for this view, and
        /// keeps those whose comment names a qualifying camera.
        /// </summary>
        public static List<ElementId> GetCollisionDetectionFilledRegionIds(this Document doc, View view, List<Element> SelectedCameras = null)
        {
            List<FilledRegion> filledRegions = doc.GetFilledRegions(view);
            List<ElementId> filledRegionIds = new List<ElementId>();

            foreach (FilledRegion filledRegion in filledRegions)
            {
                Parameter param = filledRegion.GetCommentParameter();
                if (param == null) continue;
                string paramString = param.AsString();
                int camId = -1;

                // A comment that does not parse as an integer drops the region, and camId's
                // starting value of -1 is never used in that case.
                if (int.TryParse(paramString, out camId))
                {
                    if (SelectedCameras != null)
                    {
                        if (!SelectedCameras.Any(x => x.Id.IntegerValue == camId))
                        {   
                            continue;
                        }
                    }
                    ElementId elementId = new ElementId(camId);
                    var camera = doc.GetElement(elementId) as FamilyInstance;
                    var isValid = FenbeVo.CalveLio(camera);
                    if (isValid)
                    {
                        filledRegionIds.Add(filledRegion.Id);
                    }
                }
            }

            return filledRegionIds;
        }

        /// <summary>
        /// Applies the same comment-to-camera rule as GetCollisionDetectionFilledRegionIds, here to
        /// the DirectShape elements collected for the view.
        /// </summary>
        public static List<ElementId> GetCollisionDetectionDirectShapesIds(this Document doc, View view,
            List<Element> SelectedCameras = null)
        {
            List<DirectShape> directShapes = doc.GetDirectShapes(view);
            List<ElementId> directShapesIds = new List<ElementId>();

            foreach (DirectShape directShape in directShapes)
            {
                Parameter param = directShape.GetCommentParameter();
                if (param == null) continue;
                string paramString = param.AsString();
                int camId = -1;

                if (int.TryParse(paramString, out camId))
                {
                    if (SelectedCameras != null)
                    {
                        if (!SelectedCameras.Any(x => x.Id.IntegerValue == camId))
                        {   
                            continue;
                        }
                    }
                    ElementId elementId = new ElementId(camId);
                    var camera = doc.GetElement(elementId) as FamilyInstance;
                    var isValid = FenbeVo.CalveLio(camera);
                    if (isValid)
                    {
                        directShapesIds.Add(directShape.Id);
                    }
                }
            }

            return directShapesIds;
        }

        /// <summary>
        /// Uses a collector bound to view.Id, which limits the results to elements the view
        /// collects.
        /// </summary>
        public static List<FilledRegion> GetFilledRegions(this Document doc, View view)
        {
            var list = new FilteredElementCollector(doc, view.Id)
                .OfClass(typeof(FilledRegion))
                .Cast<FilledRegion>()
                .ToList();
            return list;
        }

        /// <summary>
        /// Returns ids from the whole document and ignores visibility. The hidden-region method
        /// depends on this.
        /// </summary>
        public static List<ElementId> GetFilledRegionIds(this Document doc)
        {
            var list = new FilteredElementCollector(doc)
                .OfClass(typeof(FilledRegion))
                .Select(x => x.Id)
                .ToList();
            return list;
        }
        
        public static List<DirectShape> GetDirectShapes(this Document doc, View view)
        {
            var list = new FilteredElementCollector(doc, view.Id)
                .OfClass(typeof(DirectShape))
                .Cast<DirectShape>()
                .ToList();
            return list;
        }

        /// <summary>
        /// Returns direct-shape ids from the whole document, which the hidden direct-shape method
        /// then narrows to the ones hidden in the view.
        /// </summary>
        public static List<ElementId> GetDirectShapesIds(this Document doc)
        {
            var list = new FilteredElementCollector(doc)
                .OfClass(typeof(DirectShape))
                .Select(x => x.Id)
                .ToList();
            return list;
        }
        /// <summary>
        /// Matches graphics styles by name against the localized label of the Invisible Lines
        /// category, so the match follows the label text rather than an id. It returns the first
        /// match, or null if none is found.
        /// </summary>
        public static GraphicsStyle GetInvisibleLineStyle(this Document doc)
        {
            GraphicsStyle invisibleLineId = null;
            var graphicsElements = getGraphicsStyles(doc);

            foreach (var gs in graphicsElements)
            {
                // The label is fetched again for every style the loop checks.
                if (gs.Name == LabelUtils.GetLabelFor(BuiltInCategory.OST_InvisibleLines))
                {
                    invisibleLineId = gs;
                    break;
                }
            }

            return invisibleLineId;
        }

        /// <summary>
        /// Wraps each FillPatternElement in a Patterns object that holds its name and fill pattern,
        /// and calls CreateFillPatternImage before adding it to the list. The list follows the
        /// order of the collector.
        /// </summary>
        public static List<Patterns> GetFillPatterns(this Document doc)
        {
            List<FillPatternElement> fpElements = doc.GetElements<FillPatternElement>();
            List<Patterns> patterns = new List<Patterns>();

            foreach (var fp in fpElements)
            {
                Patterns pattern = new Patterns
                {
                    Name = fp.Name, FillPattern = fp.GetFillPattern()
                };
                pattern.CreateFillPatternImage();
                patterns.Add(pattern);
            }
            return patterns;
        }
        
        /// <summary>
        /// Works like GetInvisibleLineStyle but matches the label of the Lines category, and
        /// returns null if no style has that name.
        /// </summary>
        public static GraphicsStyle GetLineStyle(this Document doc)
        {
            GraphicsStyle LineId = null;
            var graphicsElements =getGraphicsStyles(doc );
            foreach (var gs in graphicsElements)
            {
                if ( gs.Name == LabelUtils.GetLabelFor(BuiltInCategory.OST_Lines))
                {
                    LineId = gs;
                    break;
                }
            }

            return LineId;
        }
        /// <summary>
        /// Collects every GraphicsStyle in the document. Both line-style lookups then search this
        /// list in a linear pass.
        /// </summary>
        internal static List<GraphicsStyle> getGraphicsStyles(Document doc )
        {
            var list = new FilteredElementCollector(doc)
                .OfClass(typeof(GraphicsStyle))
                .Cast<GraphicsStyle>()
                .ToList();
            return list;
        }
        
        /// <summary>
        /// Reads the east/west, north/south and elevation parameters of the first element in the
        /// Project Base Point category and returns them as X, Y and Z. These are Revit internal
        /// length values. It returns XYZ.Zero if the category has no elements.
        /// </summary>
        public static XYZ GetProjectBasePoint(this Document doc) //In Feet
        {
            ElementCategoryFilter ecfPBP = new ElementCategoryFilter(BuiltInCategory.OST_ProjectBasePoint);

            FilteredElementCollector fec = new FilteredElementCollector(doc);

            IList<Element> ilPBP = fec.WherePasses(ecfPBP).ToElements();
            // The return inside the loop means only the first element found is used.
            foreach (Element ePBP in ilPBP)
            {
                Parameter parEW = ePBP.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM);
                double dEW = parEW.AsDouble();
                Parameter parNS = ePBP.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM);
                double dNS = parNS.AsDouble();
                Parameter parE = ePBP.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM);
                double dE = parE.AsDouble();
                XYZ xyzPBP = new XYZ(dEW, dNS, dE);
                return xyzPBP;
            }
            
            return XYZ.Zero;
        }
        
        /// <summary>
        /// Does a linear search over every BuiltInParameterGroup value and compares each localized
        /// label with Name exactly. The first match wins, and INVALID is returned if nothing
        /// matches.
        /// </summary>
        public static BuiltInParameterGroup GetParameterGroupFromName(this Document doc, string Name)
        {
            BuiltInParameterGroup builtIn = BuiltInParameterGroup.INVALID;

            var list = Enum.GetValues(typeof(BuiltInParameterGroup)).Cast<BuiltInParameterGroup>().ToList();
            foreach (var bip in list)
            {
                if (LabelUtils.GetLabelFor(bip) == Name)
                {
                    builtIn = bip;
                    break;
                }
            }
            
            return builtIn;
        }
        /// <summary>
        /// Delegates to getAllParameterGroups, so callers get the same de-duplicated, enum-ordered
        /// label list.
        /// </summary>
        public static List<string> GetAllParameterGroups(this Document doc)
        {
            var list = getAllParameterGroups(doc);
            return list;
        }
        
        /// <summary>
        /// Builds a list of distinct labels taken from every BuiltInParameterGroup value, in enum order.
        /// </summary>
        private static List<string> getAllParameterGroups(Document doc)
        {
            var list = new List<string>();
            foreach (BuiltInParameterGroup bip in Enum.GetValues(typeof(BuiltInParameterGroup)))
            {
                // A value whose label lookup throws is skipped, so one bad enum value does not
                // stop the whole list from being built.
                try
                {
                    var name = LabelUtils.GetLabelFor(bip);
                    // Several enum values can share a label. Contains keeps only the first
                    // occurrence, so the position of that first value decides the label's place in
                    // the list.
                    if (!list.Contains(name))
                    {
                        list.Add(name);
                    }
                }
                catch
                {
                    // ignored
                }
            }

            return list;
        }
    }
}
