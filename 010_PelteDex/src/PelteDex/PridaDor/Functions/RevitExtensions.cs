/*
 * Sorts Revit elements, and AxisCamera wrappers through their FamilyInstance, by a parameter's
 * value, by level name or by level elevation, using LINQ ordering. Parameters are found either by
 * BuiltInParameter id or by name. Elements whose parameter is missing sort under an empty string
 * key, and elements without a resolvable Level get a null name or double.MinValue elevation. Level
 * names go through AlphanumericComparer, which compares only ASCII letters and digits, ignoring
 * case. Because OrderBy is deferred, parameter and level lookups run when the result is
 * enumerated, so the Document must still be open then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public static class RevitExtensions
    {
        // Extension method to Order by parameter

        public static IOrderedEnumerable<AxisCamera> OrderByParameter(this IEnumerable<AxisCamera> elements, BuiltInParameter param, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            // A missing parameter gives string.Empty instead of a valueSelector result, so the
            // comparer may be handed a string next to whatever type the selector returns.
            return elements.OrderBy(e => e.FamilyInstance.get_Parameter(param) is Parameter p ? valueSelector(p) : string.Empty, comparer);
        }
        public static IOrderedEnumerable<AxisCamera> ThenByParameter(this IOrderedEnumerable<AxisCamera> elements, BuiltInParameter param, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            // ThenBy keeps the earlier ordering as primary, and this key only breaks ties within
            // it; the same empty-string fallback applies.
            return elements.ThenBy(e => e.FamilyInstance.get_Parameter(param) is Parameter p ? valueSelector(p) : string.Empty, comparer);
        }

        public static IOrderedEnumerable<AxisCamera> OrderByParameter(this IEnumerable<AxisCamera> elements, string paramName, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            // Same as the id-based overload, but the parameter is found by its name through
            // LookupParameter.
            return elements.OrderBy(e => e.FamilyInstance.LookupParameter(paramName) is Parameter p ? valueSelector(p) : string.Empty, comparer);
        }

        public static IOrderedEnumerable<AxisCamera> ThenByParameter(this IOrderedEnumerable<AxisCamera> elements, string paramName, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            return elements.ThenBy(e => e.FamilyInstance.LookupParameter(paramName) is Parameter p ? valueSelector(p) : string.Empty, comparer);
        }

        public static IOrderedEnumerable<AxisCamera> OrderByParameter(this IEnumerable<AxisCamera> elements, BuiltInParameter param, IComparer<string> comparer)
        {
            // A missing parameter and a null AsString result both become string.Empty, so such
            // cameras sort together as the smallest key under most string comparers.
            return elements.OrderBy(e => e.FamilyInstance.get_Parameter(param) is Parameter p ? p.AsString() ?? string.Empty : string.Empty, comparer);
        }

        public static IOrderedEnumerable<AxisCamera> OrderByParameter(this IEnumerable<AxisCamera> elements, string paramName, IComparer<string> comparer)
        {
            return elements.OrderBy(e => e.FamilyInstance.LookupParameter(paramName) is Parameter p ? p.AsString() ?? string.Empty : string.Empty, comparer);
        }

        /// <summary>
        /// Sorts the elements based on the string representation of a specified parameter.
        /// </summary>
        /// <param name="elements">The elements to be sorted.</param>
        /// <param name="param">The parameter to be used for sorting.</param>
        /// <param name="comparer">The comparer used to compare the string representations of the parameter values.</param>
        /// <returns>An IOrderedEnumerable containing the sorted elements.</returns>
        public static IOrderedEnumerable<Element> OrderByParameter(this IEnumerable<Element> elements, BuiltInParameter param, IComparer<string> comparer)
        {
            return elements.OrderBy(e => e.get_Parameter(param) is Parameter p ? p.AsString() ?? string.Empty : string.Empty, comparer);
        }

        public static IOrderedEnumerable<Element> OrderByParameter(this IEnumerable<Element> elements, string paramName, IComparer<string> comparer)
        {
            // Name-based counterpart of the overload above, with the same empty-string fallback
            // for missing parameters and null values.
            return elements.OrderBy(e => e.LookupParameter(paramName) is Parameter p ? p.AsString() ?? string.Empty : string.Empty, comparer);
        }

        /// <summary>
        /// Wraps each element in a new AxisCamera in input order and returns a new list, leaving
        /// the input list unchanged.
        /// </summary>
        public static List<AxisCamera> ToAxisCameraList(this List<Element> elements)
        {
            List<AxisCamera> list = new List<AxisCamera>();
            foreach (var element in elements)
            {
                var cam = new AxisCamera(element);
                if (cam != null) list.Add(cam);
            }
            return list;
        }

        public class AlphanumericComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                // Example: "Level 1" and "level-1" both reduce to "level1" case-insensitively and
                // compare equal; "Level 10" reduces to "Level10", which sorts before "Level2"
                // because '1' < '2'.
                return StringComparer.OrdinalIgnoreCase.Compare(Alphanumeric(x), Alphanumeric(y));
            }

            private string Alphanumeric(string str)
            {
                // Null becomes empty; spaces, punctuation and any non-ASCII letters are removed.
                return Regex.Replace(str ?? string.Empty, @"[^a-zA-Z0-9]", String.Empty);
            }
        }

        public static IOrderedEnumerable<AxisCamera> OrderByLevelName(this IEnumerable<AxisCamera> cameras)
        {
            // A null level name reaches Compare as null, is treated as empty and so sorts before
            // every named level.
            return cameras.OrderBy(
                a => GetLevelName(a, a.FamilyInstance.Document),
                new AlphanumericComparer());
        }

        public static IEnumerable<Element> OrderByLevelName(this IEnumerable<Element> elements)
        {
            return elements.OrderBy(
                 a => GetLevelName(a, a.Document),
                 new AlphanumericComparer());
        }
        public static IEnumerable<AxisCamera> OrderByElevation(this IEnumerable<AxisCamera> elements)
        {
            // Cameras without a Level get double.MinValue and come first, ahead of any real
            // elevation.
            return elements.OrderBy(a => GetLevelElevation(a, a.FamilyInstance.Document));
        }

        public static IEnumerable<Element> OrderByElevation(this IEnumerable<Element> elements)
        {
            return elements.OrderBy(a => GetLevelElevation(a, a.Document));
        }


        private static string GetLevelName(AxisCamera item, Document doc)
        {
            // The as cast yields null when the id resolves to nothing or to an element that is not
            // a Level.
            var level = doc.GetElement(item.FamilyInstance.LevelId) as Level;
            return level is null ? null : level.Name;
        }

        private static string GetLevelName(Element elem, Document doc)
        {
            var level = doc.GetElement(elem.LevelId) as Level;
            return level is null ? null : level.Name;
        }

        private static double GetLevelElevation(AxisCamera item, Document doc)
        {
            var level = doc.GetElement(item.FamilyInstance.LevelId) as Level;
            // double.MinValue is the sort key for a missing level, so such items come before every
            // real elevation.
            return level is null ? double.MinValue : level.Elevation;
        }

        private static double GetLevelElevation(Element item, Document doc)
        {
            var level = doc.GetElement(item.LevelId) as Level;
            return level is null ? double.MinValue : level.Elevation;
        }
    }
}
