/*
 * Provides extension methods that sort Revit elements and FenbeVo wrappers by a parameter value,
 * by level name or by level elevation, plus a converter from elements to FenbeVo. The FenbeVo
 * overloads read each wrapper's FamilyInstance, while the Element overloads read the element
 * itself. A missing parameter or level still yields a fixed key (an empty string, a null name or
 * double.MinValue), so such items are sorted rather than skipped. Level names are compared through
 * the nested AlphanumericComparer, which ignores punctuation, spaces and case.
 */
using Autodesk.Revit.DB;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace PelteDex.FenbeVos.Functions
{
    public static class RevitExtensions
    {
        /// <summary>
        /// The key is valueSelector applied to the built-in parameter. An instance without that
        /// parameter gets string.Empty, so the supplied object comparer must handle strings mixed
        /// with whatever valueSelector returns.
        /// </summary>
        public static IOrderedEnumerable<FenbeVo> OrderByParameter(this IEnumerable<FenbeVo> elements, BuiltInParameter param, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            return elements.OrderBy(e =>
            {
                var p = e.FamilyInstance.get_Parameter(param);

                if (p == null)
                    return string.Empty;


                return (object)valueSelector(p);
            }
            , comparer);
        }

        /// <summary>
        /// Adds a secondary key to an existing ordering, using the same key rule as
        /// OrderByParameter, including string.Empty for a missing parameter.
        /// </summary>
        public static IOrderedEnumerable<FenbeVo> ThenByParameter(this IOrderedEnumerable<FenbeVo> elements, BuiltInParameter param, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            return elements.ThenBy(e =>
            {
                var p = e.FamilyInstance.get_Parameter(param);

                if (p == null)
                    return string.Empty;

                return (object)valueSelector(p);
            }, comparer);
        }


        /// <summary>
        /// Same as the built-in overload, but finds the parameter by name with LookupParameter.
        /// </summary>
        public static IOrderedEnumerable<FenbeVo> OrderByParameter(this IEnumerable<FenbeVo> elements, string paramName, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            return elements.OrderBy(e =>
            {
                var p = e.FamilyInstance.LookupParameter(paramName);

                if (p == null)
                    return string.Empty;


                return (object)valueSelector(p);
            }
            , comparer);
        }

        /// <summary>
        /// Secondary-key form of the name-based overload, chained after an existing ordering.
        /// </summary>
        public static IOrderedEnumerable<FenbeVo> ThenByParameter(this IOrderedEnumerable<FenbeVo> elements, string paramName, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            return elements.ThenBy(e =>
            {
                var p = e.FamilyInstance.LookupParameter(paramName);

                if (p == null)
                    return string.Empty;

                return (object)valueSelector(p);
            }, comparer);
        }


        /// <summary>
        /// The key is the parameter's string value. A missing parameter and a null AsString result
        /// both become string.Empty, so the string comparer never receives null from this method.
        /// </summary>
        public static IOrderedEnumerable<FenbeVo> OrderByParameter(this IEnumerable<FenbeVo> elements, BuiltInParameter param, IComparer<string> comparer)
        {
            return elements.OrderBy(e =>
            {
                var p = e.FamilyInstance.get_Parameter(param);
                string v;

                if (p == null)
                    v = string.Empty;
                else
                    v = p.AsString();

                return v ?? string.Empty;

            }, comparer);
        }

        public static IOrderedEnumerable<FenbeVo> OrderByParameter(this IEnumerable<FenbeVo> elements, string paramName, IComparer<string> comparer)
        {
            return elements.OrderBy(e =>
            {
                var p = e.FamilyInstance.LookupParameter(paramName);
                string v;

                if (p == null)
                    v = string.Empty;
                else
                    v = p.AsString();

                return v ?? string.Empty;

            }, comparer);
        }

        /// <summary>
        /// Element overloads follow the same key rules but read parameters directly from each
        /// element instead of a FamilyInstance.
        /// </summary>
        public static IOrderedEnumerable<Element> OrderByParameter(this IEnumerable<Element> elements, BuiltInParameter param, IComparer<string> comparer)
        {
            return elements.OrderBy(e =>
            {
                var p = e.get_Parameter(param);
                string v;

                if (p == null)
                    v = string.Empty;
                else
                    v = p.AsString();

                return v ?? string.Empty;

            }, comparer);
        }

        public static IOrderedEnumerable<Element> OrderByParameter(this IEnumerable<Element> elements, string paramName, IComparer<string> comparer)
        {
            return elements.OrderBy(e =>
            {
                var p = e.LookupParameter(paramName);
                string v;

                if (p == null)
                    v = string.Empty;
                else
                    v = p.AsString();

                return v ?? string.Empty;

            }, comparer);
        }



        /// <summary>
        /// Wraps each element in a new FenbeVo, keeping the input order.
        /// </summary>
        public static List<FenbeVo> ToFenbeVoList(this List<Element> elements)
        {
            List<FenbeVo> _FenbeVoList = new List<FenbeVo>();

            foreach (var a in elements)
            {
                var acam = new FenbeVo(a);

                if (acam != null)
                    _FenbeVoList.Add(acam);
            }

            return _FenbeVoList;
        }

        /// <summary>
        /// Orders by the name of the level referenced by each FamilyInstance's LevelId. An instance
        /// with no resolvable level gets a null name, which AlphanumericComparer treats as an empty
        /// string.
        /// </summary>
        public static IOrderedEnumerable<FenbeVo> OrderByLevelName(this IEnumerable<FenbeVo> cameras)
        {
            return cameras.OrderBy(a => a.GetLevelName(a.FamilyInstance.Document), new AlphanumericComparer());
        }

        /// <summary>
        /// Uses default double ordering. An item whose LevelId does not resolve to a Level gets
        /// double.MinValue and so sorts before every item that has a level.
        /// </summary>
        public static IEnumerable<FenbeVo> OrderByElevation(this IEnumerable<FenbeVo> elements)
        {
            return elements.OrderBy(a => a.GetLevelElevation(a.FamilyInstance.Document));
        }

        public static IEnumerable<Element> OrderByLevelName(this IEnumerable<Element> elements)
        {
            return elements.OrderBy(a => a.GetLevelName(a.Document), new AlphanumericComparer());
        }

        public static IEnumerable<Element> OrderByElevation(this IEnumerable<Element> elements)
        {
            return elements.OrderBy(a => a.GetLevelElevation(a.Document));
        }

        private static string GetLevelName(this FenbeVo a, Document doc)
        {
            // The LevelId is resolved through the passed document; anything that is not a Level
            // yields a null name.
            var level = doc.GetElement(a.FamilyInstance.LevelId) as Level;
            if (level == null)
            {
                return null;
            }

            return level.Name;
        }

        private static string GetLevelName(this Element a, Document doc)
        {
            var level = doc.GetElement(a.LevelId) as Level;
            if (level == null)
            {
                return null;
            }

            return level.Name;
        }

        private static double GetLevelElevation(this FenbeVo a, Document doc)
        {
            var level = doc.GetElement(a.FamilyInstance.LevelId) as Level;
            if (level == null)
            {
                return double.MinValue;
            }

            return level.Elevation;
        }

        private static double GetLevelElevation(this Element a, Document doc)
        {
            var level = doc.GetElement(a.LevelId) as Level;
            if (level == null)
            {
                return double.MinValue;
            }

            return level.Elevation;
        }


        /// <summary>
        /// Compares strings after stripping them down to letters and decimal digits, using an
        /// ordinal comparison that ignores case.
        /// </summary>
        public class AlphanumericComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                var cmp = StringComparer.OrdinalIgnoreCase;
                return cmp.Compare(Sanitize(x), Sanitize(y));
            }

            private string Sanitize(string a)
            {
                if (a == null)
                    return string.Empty;

                // Removes every run of characters that are neither letters nor decimal digits.
                // "Level-01" and "level 01" become "Level01" and "level01", which compare equal.
                // Digits are still compared as characters, so "L10" sorts before "L2".
                return Regex.Replace(a, @"[^\p{L}\p{Nd}]+", string.Empty);
            }
        }
    }
}
