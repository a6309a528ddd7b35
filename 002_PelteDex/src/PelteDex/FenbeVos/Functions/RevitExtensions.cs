using Autodesk.Revit.DB;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace PelteDex.FenbeVos.Functions
{
    /// <summary>
    /// Sorting helpers for FenbeVo and Element sequences. The key lambdas run lazily, so each level
    /// or parameter lookup happens when the result is enumerated, against the element's own
    /// document.
    /// </summary>
    public static class RevitExtensions
    {

        public static global::System.Collections.Generic.IEnumerable<FenbeVo> OrderByElevation(this global::System.Collections.Generic.IEnumerable<FenbeVo> elements)
        {
            // Elements whose LevelId does not resolve to a Level get double.MinValue, so they sort
            // before every real level, including levels below zero. OrderBy is stable, so equal
            // elevations keep their input order.
            return elements.OrderBy(a => a.GetElevation(a.FamilyInstance.Document));
        }

        public static global::System.Collections.Generic.IEnumerable<Element> OrderByElevation(this global::System.Collections.Generic.IEnumerable<Element> elements)
        {
            return elements.OrderBy(a => a.GetElevation(a.Document));
        }

        /// <summary>
        /// Orders the input camera collection based on the level name.
        /// </summary>
        /// <param name="cameras">The input camera collection.</param>
        /// <returns>The ordered camera collection ordered based on the level name.</returns>
        public static global::System.Linq.IOrderedEnumerable<FenbeVo> OrderByLevelName(this global::System.Collections.Generic.IEnumerable<FenbeVo> cameras)
        {
            // Elements without a level yield a null name, which AlphanumericComparer places before
            // every named level.
            return cameras.OrderBy(a => a.GetLevelName(a.FamilyInstance.Document), new AlphanumericComparer());
        }

        public static global::System.Collections.Generic.IEnumerable<Element> OrderByLevelName(this global::System.Collections.Generic.IEnumerable<Element> elements)
        {
            return elements.OrderBy(a => a.GetLevelName(a.Document), new AlphanumericComparer());
        }

        /// <summary>
        /// Orders the given<see cref="FenbeVo"/>s collection by a parameter with the provided comparer.
        /// </summary>
        /// <returns>An IOrderedEnumerable of <see cref="FenbeVo"/>.</returns>
        public static IOrderedEnumerable<FenbeVo> OrderByParameter(this IEnumerable<FenbeVo> elements, BuiltInParameter param, IComparer<string> comparer)
        {
            // A missing parameter and one whose AsString gives null both become an empty string,
            // so they sort together with values that really are empty.
            return elements.OrderBy(a => a.FamilyInstance.get_Parameter(param) is Parameter parameter ? parameter.AsString() ?? string.Empty : string.Empty, comparer);
        }

        /// <summary>
        /// Orders the given<see cref="FenbeVo"/>s collection by a parameter with the provided comparer.
        /// </summary>
        /// <returns>An IOrderedEnumerable of <see cref="FenbeVo"/>.</returns>
        public static IOrderedEnumerable<FenbeVo> OrderByParameter(this IEnumerable<FenbeVo> elements, string paramName, IComparer<string> comparer)
        {
            // Lookup is by parameter name. An element with no parameter of that name is keyed as
            // an empty string.
            return elements.OrderBy(a => a.FamilyInstance.LookupParameter(paramName) is Parameter parameter ? parameter.AsString() ?? string.Empty : string.Empty, comparer);
        }

        /// <summary>
        /// Orders the given<see cref="Element"/>s collection by a parameter with the provided comparer.
        /// </summary>
        /// <returns>An IOrderedEnumerable of <see cref="Element"/>.</returns>
        public static IOrderedEnumerable<Element> OrderByParameter(this IEnumerable<Element> elements, BuiltInParameter param, IComparer<string> comparer)
        {
            return elements.OrderBy(a => a.get_Parameter(param) is Parameter parameter ? parameter.AsString() ?? string.Empty : string.Empty, comparer);
        }

        /// <summary>
        /// Orders the given<see cref="Element"/>s collection by a parameter with the provided comparer.
        /// </summary>
        /// <returns>An IOrderedEnumerable of <see cref="Element"/>.</returns>
        public static IOrderedEnumerable<Element> OrderByParameter(this IEnumerable<Element> elements, string paramName, IComparer<string> comparer)
        {
            return elements.OrderBy(a => a.LookupParameter(paramName) is Parameter parameter ? parameter.AsString() ?? string.Empty : string.Empty, comparer);
        }

        /// <summary>
        /// Orders the given<see cref="FenbeVo"/>s collection by a parameter value with the provided comparer.
        /// </summary>
        /// <param name="elements">Input elements.</param>
        /// <param name="param">The parameter Id.</param>
        /// <param name="valueSelector">The function to use to select the value from the parameter.</param>
        /// <param name="comparer">The comparer to use to compare the paramater value.</param>
        /// <returns>An IOrderedEnumerable of <see cref="FenbeVo"/>.</returns>
        public static IOrderedEnumerable<FenbeVo> OrderByParameter(this IEnumerable<FenbeVo> elements, BuiltInParameter param, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            // When the parameter is missing, the key is string.Empty rather than a valueSelector
            // result. The comparer must therefore handle keys of mixed types, such as a double
            // from one element and a string from another.
            return elements.OrderBy(a => a.FamilyInstance.get_Parameter(param) is Parameter parameter ? valueSelector(parameter) : string.Empty, comparer);
        }

        /// <summary>
        /// Orders the given<see cref="FenbeVo"/>s collection by a parameter value with the provided comparer.
        /// </summary>
        /// <param name="elements">Input elements.</param>
        /// <param name="paramName">The parameter name.</param>
        /// <param name="valueSelector">The function to use to select the value from the parameter.</param>
        /// <param name="comparer">The comparer to use to compare the paramater value.</param>
        /// <returns>An IOrderedEnumerable of <see cref="FenbeVo"/>.</returns>
        public static IOrderedEnumerable<FenbeVo> OrderByParameter(this IEnumerable<FenbeVo> elements, string paramName, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            return elements.OrderBy(a => a.FamilyInstance.LookupParameter(paramName) is Parameter parameter ? valueSelector(parameter) : string.Empty, comparer);
        }

        /// <summary>
        /// Orders the given<see cref="FenbeVo"/>s collection by a parameter value with the provided comparer.
        /// </summary>
        /// <param name="elements">Input elements.</param>
        /// <param name="param">The parameter Id.</param>
        /// <param name="valueSelector">The function to use to select the value from the parameter.</param>
        /// <param name="comparer">The comparer to use to compare the paramater value.</param>
        /// <returns>An IOrderedEnumerable of <see cref="FenbeVo"/>.</returns>
        public static IOrderedEnumerable<FenbeVo> ThenByParameter(this IOrderedEnumerable<FenbeVo> elements, BuiltInParameter param, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            // ThenBy only reorders elements that the earlier ordering left tied. The same
            // empty-string fallback applies.
            return elements.ThenBy(a => a.FamilyInstance.get_Parameter(param) is Parameter parameter ? valueSelector(parameter) : string.Empty, comparer);
        }

        /// <summary>
        /// Orders the given<see cref="FenbeVo"/>s collection by a parameter value with the provided comparer.
        /// </summary>
        /// <param name="elements">Input elements.</param>
        /// <param name="paramName">The parameter name.</param>
        /// <param name="valueSelector">The function to use to select the value from the parameter.</param>
        /// <param name="comparer">The comparer to use to compare the paramater value.</param>
        /// <returns>An IOrderedEnumerable of <see cref="FenbeVo"/>.</returns>
        public static IOrderedEnumerable<FenbeVo> ThenByParameter(this IOrderedEnumerable<FenbeVo> elements, string paramName, Func<Parameter, object> valueSelector, IComparer<object> comparer)
        {
            return elements.ThenBy(a => a.FamilyInstance.LookupParameter(paramName) is Parameter parameter ? valueSelector(parameter) : string.Empty, comparer);
        }


        /// <summary>
        /// Creates a new list of <see cref="FenbeVo"/>s from Revit elements.
        /// </summary>
        /// <param name="elements">List of Revit elements.</param>
        /// <returns>A new list of <see cref="FenbeVo"/>s from the Revit elements.</returns>
        public static List<FenbeVo> ToFenbeVoList(this List<Element> elements)
        {
            // Builds one FenbeVo per input element, in input order. If a constructor throws, the
            // conversion ends and no partial list is returned.
            List<FenbeVo> fenbeVos = new List<FenbeVo>();
            foreach (Element element in elements)
            {
                var el = new FenbeVo(element);
                if (el != null)
                    fenbeVos.Add(el);
            } 
            return fenbeVos;
        }
        
        #region Private

        /// <summary>
        /// Elevation is the Level's value in the document's internal units. double.MinValue marks
        /// elements without a resolvable level.
        /// </summary>
        private static double GetElevation(this FenbeVo a, Document b)
        {
            Level level = b.GetElement(a.FamilyInstance.LevelId) as Level;

            return level?.Elevation ?? double.MinValue;
        }

        private static double GetElevation(this Element a, Document b)
        {
            Level level = b.GetElement(a.LevelId) as Level;

            return level?.Elevation ?? double.MinValue;
        }

        /// <summary>
        /// Returns null rather than an empty string when there is no level. This keeps unleveled
        /// elements apart from a level whose name is only punctuation, which normalizes to an empty
        /// string.
        /// </summary>
        private static string GetLevelName(this FenbeVo a, Document b)
        {
            Level level = b.GetElement(a.FamilyInstance.LevelId) as Level;

            return level?.Name;
        }

        private static string GetLevelName(this Element a, Document b)
        {
            Level level = b.GetElement(a.LevelId) as Level;

            return level?.Name;
        }

        /// <summary>
        /// Compares only ASCII letters and digits, case-insensitively and ordinally. "Level-02" and
        /// "level 02" become "Level02" and "level02" and compare equal. Digits are compared
        /// character by character, so "Level 10" sorts before "Level 2". Letters outside a-z, such
        /// as accented ones, are dropped as well.
        /// </summary>
        public class AlphanumericComparer : IComparer<string>
        {
            private string NormalizeString(string input)
            {
                // Null stays null so that OrdinalIgnoreCase sorts it before any string, and two
                // nulls compare equal.
                if (input == null)
                    return null;
                // The pattern is applied again on every comparison; nothing is cached between
                // calls.
                string normalized = Regex.Replace(input, @"[^a-zA-Z0-9]", string.Empty);
                return normalized;
            }

            public int Compare(string x, string y)
            {
                int result = StringComparer.OrdinalIgnoreCase.Compare(NormalizeString(x), NormalizeString(y));
                return result;
            }
        }

        #endregion

    }
}
