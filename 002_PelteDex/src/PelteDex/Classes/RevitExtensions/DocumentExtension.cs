using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;
using System;
using System.Collections.Generic;
using System.Linq;
using PelteDex.CommonFunctions;

namespace PelteDex.Classes.RevitExtensions
{
    /// <summary>
    /// Extension methods on a Revit Document that gather elements, styles, patterns, base point and
    /// parameter groups for camera placement.
    /// </summary>
    public static class DocumentExtension
    {

        #region "Extensions"

        /// <summary>
        /// The project's id: the UniqueId of its Project Information element, the same id the
        /// Site Designer export writes as project id. Empty when the document has none.
        /// </summary>
        public static string GetProjectGUID(Document doc)
        {
            return doc?.ProjectInformation?.UniqueId ?? string.Empty;
        }

        /// <summary>
        ///  Retrieves a list of elements of a specified class from the given Revit document.
        /// </summary>
        /// <typeparam name="T">The type of element to retrieve.</typeparam>
        /// <param name="doc">The Revit document containing the elements.</param>
        /// <returns>A list of elements of the specified type.</returns>
        public static List<T> GetElements<T>(this Document doc)
        {
            // The collector covers the whole document, so element types are returned along with
            // instances wherever T matches both.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            return collector.OfClass(typeof(T)).AsEnumerable().Cast<T>().ToList();
        }


        /// <summary>
        /// Retrieves a list of elements from a Revit document based on specified categories and 
        /// optional instance filtering.
        /// </summary>
        /// <param name="doc">The Revit document to query.</param>
        /// <param name="view">The Revit view to query.</param>
        /// <param name="instanceFilter">set true to get only instance elements.</param>
        /// <param name="bicList">A list of BuiltInCategory enumerations representing the 
        /// categories of elements to retrieve.</param>
        /// <returns>A list of Element objects that belong to the specified categories, optionally
        /// filtered to only instance elements.</returns>
        public static List<Element> GetElements(this Document doc, View view, List<BuiltInCategory> bicList, bool instanceFilter = true)
        {
            // Limiting the collector to the view returns only elements visible in that view.
            var collector = new FilteredElementCollector(doc, view.Id);
            IList<ElementFilter> logicalFilters = new List<ElementFilter>();

            foreach (BuiltInCategory bic in bicList)
            {
                // The class filter is built per category so each category is joined by AND to the
                // FamilyInstance test before being ORed with the others.
                if (instanceFilter)
                {
                    var classFilter = new ElementClassFilter(typeof(FamilyInstance));
                    var categoryFilter = new ElementCategoryFilter(bic);
                    var logicalAndFilter = new LogicalAndFilter(classFilter, categoryFilter);
                    logicalFilters.Add(logicalAndFilter);
                }
                else
                {
                    // The inverted class filter keeps every element of the category that is not a
                    // FamilyInstance, so false gives the non-instance elements rather than all of
                    // them.
                    var classFilter = new ElementClassFilter(typeof(FamilyInstance), true);
                    var categoryFilter = new ElementCategoryFilter(bic);
                    var logicalAndFilter = new LogicalAndFilter(classFilter, categoryFilter);
                    logicalFilters.Add(logicalAndFilter);
                }
            }

            // Every category filter is ORed together, so an element matching any listed category
            // is returned once.
            var logicalOrFilters = new LogicalOrFilter(logicalFilters);
            return collector.WherePasses(logicalOrFilters).ToElements().ToList();
        }


        /// <summary>
        /// Retrieves a list of elements from a Revit document based on specified categories and 
        /// optional instance filtering.
        /// </summary>
        /// <param name="doc">The Revit document to query.</param>
        /// <param name="instanceFilter">set true to get only instance elements.</param>
        /// <param name="bicList">A list of BuiltInCategory enumerations representing the 
        /// categories of elements to retrieve.</param>
        /// <returns>A list of Element objects that belong to the specified categories, optionally
        /// filtered to only instance elements.</returns>
        public static List<Element> GetElements(this Document doc, List<BuiltInCategory> bicList, bool instanceFilter = true)
        {
            // Same filtering as the view overload, but across the whole document.
            var collector = new FilteredElementCollector(doc);
            IList<ElementFilter> logicalFilters = new List<ElementFilter>();

            foreach (BuiltInCategory bic in bicList)
            {
                if (instanceFilter)
                {
                    var classFilter = new ElementClassFilter(typeof(FamilyInstance));
                    var categoryFilter = new ElementCategoryFilter(bic);
                    var logicalAndFilter = new LogicalAndFilter(classFilter, categoryFilter);
                    logicalFilters.Add(logicalAndFilter);
                }
                else
                {
                    var classFilter = new ElementClassFilter(typeof(FamilyInstance), true);
                    var categoryFilter = new ElementCategoryFilter(bic);
                    var logicalAndFilter = new LogicalAndFilter(classFilter, categoryFilter);
                    logicalFilters.Add(logicalAndFilter);
                }
            }

            var logicalOrFilters = new LogicalOrFilter(logicalFilters);
            return collector.WherePasses(logicalOrFilters).ToElements().ToList();
        }

        /// <summary>
        /// Returns filled regions hidden in the view whose comment lists a camera; SelectedCameras
        /// limits which camera ids count, and null accepts all.
        /// </summary>
        public static List<ElementId> GetHiddenCollisionDetectionFilledRegionIds(this Document doc, View view, List<Element> SelectedCameras = null)
        {
            List<ElementId> FilledRegions = new List<ElementId>();
            List<ElementId> FilledRegionIds = doc.GetFilledRegionIds();
            // Only filled regions that the view hides are checked here, so visible ones are left
            // to the non-hidden variant.
            List<ElementId> HiddenFilledRegionIds = HelperFunctions.GetHiddenElementIds(view, FilledRegionIds);
            foreach (ElementId EId in HiddenFilledRegionIds)
            {
                Element element = doc.GetElement(EId);
                // Results are not deduplicated here; each region adds its id once at most because
                // GetCollisionIds removes duplicates.
                FilledRegions.AddRange(GetCollisionIds(doc, SelectedCameras, element));
            }
            return FilledRegions;
        }

        /// <summary>
        /// Same as the filled region variant but for direct shapes hidden in the view.
        /// </summary>
        public static List<ElementId> GetHiddenCollisionDetectionDirectShapesIds(this Document doc, View view, List<Element> SelectedCameras = null)
        {
            List<ElementId> DirectShapes = new List<ElementId>();
            List<ElementId> DirectShapeIds = doc.GetDirectShapesIds();
            List<ElementId> HiddenDirectShapeIds = HelperFunctions.GetHiddenElementIds(view, DirectShapeIds);
            foreach (ElementId EId in HiddenDirectShapeIds)
            {
                Element element = doc.GetElement(EId);
                DirectShapes.AddRange(GetCollisionIds(doc, SelectedCameras, element));
            }
            return DirectShapes;
        }

        /// <summary>
        /// Checks filled regions present in the view for camera links written in their comment.
        /// </summary>
        public static List<ElementId> GetCollisionDetectionFilledRegionIds(this Document doc, View view,
            List<Element> SelectedCameras = null)
        {
            List<Element> FilledRegions = doc.GetFilledRegionsAsElements(view);
            return doc.GetCollisionDetectionIds(FilledRegions, view, SelectedCameras);
        }

        public static List<ElementId> GetCollisionDetectionDirectShapesIds(this Document doc, View view, List<Element> SelectedCameras = null)
        {
            List<Element> DirectShapes = doc.GetDirectShapeAsElements(view);
            return doc.GetCollisionDetectionIds(DirectShapes, view, SelectedCameras);
        }


        /// <summary>
        /// Collects the ids of the given elements whose comment names at least one camera, without
        /// repeats.
        /// </summary>
        public static List<ElementId> GetCollisionDetectionIds(this Document doc, List<Element> elements, View view,
            List<Element> SelectedCameras = null)
        {
            List<ElementId> CollisionIds = new List<ElementId>();
            foreach (Element e in elements)
            {
                CollisionIds.AddRange(GetCollisionIds(doc, SelectedCameras, e));
            }
            CollisionIds = CollisionIds.Distinct().ToList();
            return CollisionIds;
        }


        /// <summary>
        /// Returns the id of e, not of a camera, when its comment holds a camera id; the list holds
        /// at most one entry after deduplication.
        /// </summary>
        private static List<ElementId> GetCollisionIds(Document doc, List<Element> SelectedCameras, 
            Element e)
        {
            List<ElementId> CollisionIds = new List<ElementId>();
            Parameter p = e.GetCommentParameter();
            if (p != null)
            {
                string paramValue = p.AsString();
                if (paramValue != null)
                {
                    // The comment holds camera ids joined by hyphens, so "123-456" yields the ids
                    // 123 and 456.
                    string[] cameraIds = paramValue.Split('-');
                    foreach (string element in cameraIds)
                    {
                        long id;
                        // Parts that are not whole numbers, including empty ones from doubled
                        // hyphens, are skipped.
                        if (long.TryParse(element, out id))
                        {
                            // When a selection is given, ids of cameras outside it are ignored.
                            if (SelectedCameras != null && !SelectedCameras.Any(c => c.Id.Value == id))
                                continue;

                            ElementId camId = new ElementId(id);
                            // The id must resolve to a FamilyInstance that passes the axis check,
                            // so ids of deleted or other elements do not link the shape.
                            if (AxisCamera.IsZenneRia(doc.GetElement(camId) as FamilyInstance))
                            {
                                CollisionIds.Add(e.Id);
                            }
                        }
                    }
                }
            }
            CollisionIds = CollisionIds.Distinct().ToList();
            return CollisionIds;
        }

        public static List<FilledRegion> GetFilledRegions(this Document doc, View view)
        {
            return new FilteredElementCollector(doc, view.Id).OfClass(typeof(FilledRegion)).Cast<FilledRegion>().ToList();
        }


        public static List<Element> GetFilledRegionsAsElements(this Document doc, View view)
        {
            return new FilteredElementCollector(doc, view.Id).OfClass(typeof(FilledRegion)).ToList();
        }


        public static List<ElementId> GetFilledRegionIds(this Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FilledRegion)).Select(a => a.Id).ToList();
        }


        public static List<DirectShape> GetDirectShapes(this Document doc, View view)
        {
            return new FilteredElementCollector(doc, view.Id).OfClass(typeof(DirectShape)).Cast<DirectShape>().ToList();
        }


        public static List<Element> GetDirectShapeAsElements(this Document doc, View view)
        {
            return new FilteredElementCollector(doc, view.Id).OfClass(typeof(DirectShape)).ToList();
        }


        public static List<ElementId> GetDirectShapesIds(this Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(DirectShape)).Select(d => d.Id).ToList();
        }


        /// <summary>
        /// Retrieves the invisible line graphics style from the specified Revit document.
        /// </summary>
        /// <param name="doc">The Revit document from which to retrieve the invisible line graphics style.</param>
        /// <returns>The graphics style representing the invisible line, or null if not found.</returns>
        public static GraphicsStyle GetInvisibleLineStyle(this Document doc)
        {
            // Stays null when no style name matches, so callers must handle null.
            GraphicsStyle InvisibleLinestyle = null;
            List<GraphicsStyle> graphicsStyles = GetGraphicsStyles(doc);
            foreach (GraphicsStyle graphicsStyle in graphicsStyles)
            {
                // Matching by the localized category label lets the lookup work in any Revit
                // language.
                if (graphicsStyle.Name == LabelUtils.GetLabelFor(BuiltInCategory.OST_InvisibleLines))
                {
                    InvisibleLinestyle = graphicsStyle;
                    break;
                }
            }
            return InvisibleLinestyle;
        }


        /// <summary>
        /// Retrieves a list of fill patterns from the specified Revit document.
        /// </summary>
        /// <param name="doc">The Revit document from which to retrieve the fill patterns.</param>
        /// <returns>A list of Patterns, where each Pattern contains the fill pattern name and its associated fill pattern.</returns>
        public static List<Patterns> GetFillPatterns(this Document doc)
        {
            List<Patterns> patterns = new List<Patterns>();
            List<FillPatternElement> fillPatternElements = DocumentExtension.GetElements<FillPatternElement>(doc);
            foreach (FillPatternElement fillPatternElement in fillPatternElements)
            {
                Patterns pattern = new Patterns
                {
                    Name = fillPatternElement.Name,
                    FillPattern = fillPatternElement.GetFillPattern()
                };
                // Each pattern gets its preview image built before it is added to the list.
                pattern.CreateFillPatternImage();
                patterns.Add(pattern);
            }
            return patterns;
        }


        /// <summary>
        /// Retrieves the graphics style associated with lines for the specified Revit document.
        /// </summary>
        /// <param name="doc">The Revit document from which to retrieve the line graphics style.</param>
        /// <returns>The graphics style for lines in the specified document, or null if not found.</returns>
        public static GraphicsStyle GetLineStyle(this Document doc)
        {
            GraphicsStyle Linestyle = null;
            List<GraphicsStyle> graphicsStyles = GetGraphicsStyles(doc);
            foreach (GraphicsStyle graphicsStyle in graphicsStyles)
            {
                // Matches the built-in Lines category by its localized label; the first matching
                // style wins.
                if (graphicsStyle.Name == LabelUtils.GetLabelFor(BuiltInCategory.OST_Lines))
                {
                    Linestyle = graphicsStyle;
                    break;
                }
            }
            return Linestyle;
        }


        /// <summary>
        /// Retrieves a collection of graphics styles from the specified 
        /// Revit document.
        /// </summary>
        /// <param name="doc">The document from which to retrieve the graphics styles.</param>
        /// <returns>A list containing the graphics styles found in the 
        /// document. If no graphics styles are found, 
        /// the list will be empty.</returns>
        internal static List<GraphicsStyle> GetGraphicsStyles(Document doc)
        {
            // All GraphicsStyle elements are returned, including those of non-line categories.
            return new FilteredElementCollector(doc).OfClass(typeof(GraphicsStyle)).Cast<GraphicsStyle>().ToList();
        }


        /// <summary>
        /// Retrieves the project base point from the specified Revit document.
        /// </summary>
        /// <param name="doc">The Revit document from which to retrieve the project base point.</param>
        /// <returns>The <see cref="XYZ"/> coordinates of the project base point, or
        /// <see cref="XYZ.Zero"/> if the project base point is not found.</returns>
        public static XYZ GetProjectBasePoint(this Document doc)
        {
            ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_ProjectBasePoint);
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            IList<Element> projectBasePoints = collector.WherePasses(filter).ToElements();
            // Only the first project base point is read; the loop returns on its first pass.
            foreach (Element pbp in projectBasePoints)
            {
                // East/west is stored as X and north/south as Y, in Revit internal units.
                Parameter bpX = pbp.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM);
                double nX = bpX.AsDouble();

                Parameter bpY = pbp.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM);
                double nY = bpY.AsDouble();

                Parameter bpZ = pbp.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM);
                double nZ = bpZ.AsDouble();

                return new XYZ(nX, nY, nZ);
            }
            // A document with no project base point yields the origin.
            return XYZ.Zero;
        }


        /// <summary>
        /// Retrieves the parameter group BuiltInParameterGroup based on the specified name.
        /// </summary>
        /// <param name="doc">The Revit document.</param>
        /// <param name="Name">Parameter Group name.</param>
        /// <returns></returns>
        public static ForgeTypeId GetParameterGroupFromName(this Document doc, string Name)
        {
            ForgeTypeId builtInParameterGroup = null;
            foreach (var eParamGroup in ParameterUtils.GetAllBuiltInGroups())
            {
                // Comparison uses the localized group label, so the name must match the current
                // Revit language exactly.
                if (LabelUtils.GetLabelForGroup(eParamGroup) != Name) 
                    continue;
                builtInParameterGroup = eParamGroup;
                break;
            }
            // Null when no group label equals Name.
            return builtInParameterGroup;
        }


        /// <summary>
        /// Retrieves a list of all parameter groups from the specified Revit document.
        /// </summary>
        /// <param name="doc">The Revit document from which to retrieve the parameter groups.</param>
        /// <returns>A list of strings, each representing a parameter group in the document.</returns>
        public static List<string> GetAllParameterGroups(this Document doc)
        {
            return GetParameterGroupNames(doc);
        }

        /// <summary>
        /// Retrieves all parameter group names from the specified Revit document.
        /// </summary>
        /// <param name="doc">The Revit document from which to retrieve the parameter group names.</param>
        /// <returns>A list of parameter group names.</returns>
        private static List<string> GetParameterGroupNames(Document doc)
        {
            List<string> parameterGroupNames = new List<string>();
            foreach (ForgeTypeId BC in ParameterUtils.GetAllBuiltInGroups())
            {
                string paramGroup = LabelUtils.GetLabelForGroup(BC);
                // Labels that repeat across groups are kept once, in the order first seen.
                if (parameterGroupNames.Contains(paramGroup)) 
                    continue;
                parameterGroupNames.Add(paramGroup);
            }
            return parameterGroupNames;
        }
        #endregion "Extensions"

    }
}
