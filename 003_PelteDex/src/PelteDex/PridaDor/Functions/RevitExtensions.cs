/*
 * Sorts Revit elements and AxisCamera wrappers by the elevation or name of their level, or by a
 * parameter value, and turns element lists into AxisCamera lists. AxisCamera overloads read
 * everything through the camera's FamilyInstance, while Element overloads read the element itself.
 * Level data comes from private helpers that look up LevelId in the item's own document and return
 * double.MinValue or null when no Level is found. Every ordering is a deferred LINQ query, and the
 * cameras' ThenByParameter overloads extend an ordering started by OrderByParameter or
 * OrderByLevelName.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Provides a collection of static methods for working with and organizing 
    /// Autodesk.Revit.DB.Element as well as AxisCamera objects.
    /// </summary>
    public static class RevitExtensions
    {
        /// <summary>
        /// Compares strings case-insensitively after removing punctuation and spaces, so "Level-01"
        /// and "level 01" both reduce to "Level01"/"level01" and compare as equal.
        /// </summary>
        public class AlphanumericComparer : IComparer<string>
        {
            private string NormalizeSymbols(string input)
            {
                if (input == null)
                {
                    return null;
                }
                // \w already covers letters, digits and underscore, so only other characters are
                // removed, e.g. "L-02 (East)" becomes "L02East"; a null input stays null.
                return Regex.Replace(input, @"[^\w\d]", string.Empty);
            }

            public int Compare(string x, string y)
            {
                // Comparison is ordinal, character by character, so "L10" sorts before "L2"
                // because '1' is less than '2'; a null name sorts before any non-null name.
                return StringComparer.OrdinalIgnoreCase.Compare(NormalizeSymbols(x), NormalizeSymbols(y));
            }
        }

        /// <summary>
        /// Resolves the family instance's LevelId in the document; if the result is not a Level,
        /// double.MinValue is returned so such cameras come first in an ascending sort.
        /// </summary>
        private static double GetLevelElevation(AxisCamera a, Document doc)
        {
            Level levelFound;

            // Try to cast as Level
            levelFound = doc.GetElement(a.FamilyInstance.LevelId) as Level;

            if (levelFound != null)
            {
                return levelFound.Elevation;
            }
            else
            {
                return double.MinValue;
            }
        }
        /// <summary>
        /// Same lookup as the camera overload but on the element's own LevelId, with the same
        /// double.MinValue fallback.
        /// </summary>
        private static double GetLevelElevation(Element a, Document doc)
        {
            Level levelFound;

            // Try to cast as Level
            levelFound = doc.GetElement(a.LevelId) as Level;

            if (levelFound != null)
            {
                return levelFound.Elevation;
            }
            else
            {
                return double.MinValue;
            }
        }
        /// <summary>
        /// Returns null when the LevelId does not resolve to a Level, which places the camera ahead
        /// of named levels under AlphanumericComparer.
        /// </summary>
        private static string GetLevelName(AxisCamera a, Document doc)
        {
            Level levelFound;

            // Try to cast as Level
            levelFound = doc.GetElement(a.FamilyInstance.LevelId) as Level;

            if (levelFound != null)
            {
                return levelFound.Name;
            }
            else
            {
                return null;
            }
        }
        private static string GetLevelName(Element a, Document doc)
        {
            Level levelFound;

            // Try to cast as Level
            levelFound = doc.GetElement(a.LevelId) as Level;

            if (levelFound != null)
            {
                return levelFound.Name;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Each element is resolved in its own Document; OrderBy is stable, so elements on the same
        /// level keep their input order.
        /// </summary>
        public static IEnumerable<Autodesk.Revit.DB.Element> OrderByElevation(this IEnumerable<Autodesk.Revit.DB.Element> elements)
        {
            return from a in elements
                                                             orderby GetLevelElevation(a, a.Document) ascending
                                                             select a;
        }
        public static IEnumerable<AxisCamera> OrderByElevation(this IEnumerable<AxisCamera> elements)
        {
            return from a in elements
                                              orderby GetLevelElevation(a, a.FamilyInstance.Document) ascending
                                              select a;
        }
        /// <summary>
        /// The declared return type is IEnumerable, so callers cannot chain ThenBy on it without a
        /// cast, unlike the camera overload.
        /// </summary>
        public static IEnumerable<Element> OrderByLevelName(this IEnumerable<Element> elements)
        {
            return elements.OrderBy(
                a => GetLevelName(a, a.Document),
                new AlphanumericComparer()
            );
        }
        public static IOrderedEnumerable<AxisCamera> OrderByLevelName(this IEnumerable<AxisCamera> cameras)
        {
            return cameras.OrderBy(a => GetLevelName(a, a.FamilyInstance.Document),new AlphanumericComparer());
        }
        /// <summary>
        /// A missing parameter or a null AsString result becomes an empty string, so all such
        /// cameras sort together at whatever place the comparer gives "".
        /// </summary>
        public static IOrderedEnumerable<AxisCamera> OrderByParameter(this IEnumerable<AxisCamera> elements, BuiltInParameter param, IComparer<string> comparer)
        {
            return elements.OrderBy(
                a => a.FamilyInstance.get_Parameter(param)?.AsString() ?? string.Empty,
                comparer);
        }
        /// <summary>
        /// Same as the built-in overload, but the parameter is found by its name through
        /// LookupParameter.
        /// </summary>
        public static IOrderedEnumerable<AxisCamera> OrderByParameter(this IEnumerable<AxisCamera> elements, string paramName, IComparer<string> comparer)
        {
            return elements.OrderBy(
                a => a.FamilyInstance.LookupParameter(paramName)?.AsString() ?? string.Empty,
                comparer);
        }
        public static IOrderedEnumerable<Element> OrderByParameter(this IEnumerable<Element> elements, BuiltInParameter param, IComparer<string> comparer)
        {
            return elements.OrderBy(
                a => a.get_Parameter(param)?.AsString() ?? string.Empty,
                comparer);
        }
        public static IOrderedEnumerable<Element> OrderByParameter(this IEnumerable<Element> elements, string paramName, IComparer<string> comparer)
        {
            return elements.OrderBy(
                a => a.LookupParameter(paramName)?.AsString() ?? string.Empty,
                comparer);
        }
        /// <summary>
        /// valueSelector lets non-text values such as doubles be sorted, but a missing parameter
        /// yields string.Empty, so the comparer must handle a string mixed with the selector's
        /// values.
        /// </summary>
        public static IOrderedEnumerable<AxisCamera> OrderByParameter(
            this IEnumerable<AxisCamera> elements,
            BuiltInParameter param,
            Func<Parameter, object> valueSelector,
            IComparer<object> comparer)
        {
            return elements.OrderBy(
                a =>
                {
                    var prm = a.FamilyInstance.get_Parameter(param);
                    return prm != null ? valueSelector(prm) : string.Empty;
                },
                comparer);
        }
        public static IOrderedEnumerable<AxisCamera> OrderByParameter(
            this IEnumerable<AxisCamera> elements,
            string paramName,
            Func<Parameter, object> valueSelector,
            IComparer<object> comparer)
        {
            return elements.OrderBy(
                a =>
                {
                    var prm = a.FamilyInstance.LookupParameter(paramName);
                    return prm != null ? valueSelector(prm) : string.Empty;
                },
                comparer);
        }
        /// <summary>
        /// Applies a secondary key only among cameras that are equal on the earlier keys, with the
        /// same empty-string fallback for a missing parameter.
        /// </summary>
        public static IOrderedEnumerable<AxisCamera> ThenByParameter(
    this IOrderedEnumerable<AxisCamera> elements,
    BuiltInParameter param,
    Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            return elements.ThenBy(
                a =>
                {
                    var prm = a.FamilyInstance.get_Parameter(param);
                    return prm != null ? valueSelector(prm) : string.Empty;
                }, comparer);
        }
        public static IOrderedEnumerable<AxisCamera> ThenByParameter(
            this IOrderedEnumerable<AxisCamera> elements,
            string paramName,
            Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            return elements.ThenBy(
                a =>
                {
                    var prm = a.FamilyInstance.LookupParameter(paramName);
                    return prm != null ? valueSelector(prm) : string.Empty;
                }, comparer);
        }

        /// <summary>
        /// Produces one AxisCamera per input element in the same order; the input list is read
        /// eagerly, unlike the deferred orderings above.
        /// </summary>
        public static List<AxisCamera> ToAxisCameraList(this List<Autodesk.Revit.DB.Element> elements)
        {
            List<AxisCamera> axisCameraList = new List<AxisCamera>();
            foreach (var element in elements)
            {
                var camera = new AxisCamera(element);
                if(camera != null)
                {
                    axisCameraList.Add(camera);
                }
            }
            return axisCameraList;
        }
    }
}
