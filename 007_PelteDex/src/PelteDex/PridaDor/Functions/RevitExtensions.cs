/*
 * Sorting extensions for AxisCamera wrappers and Revit elements, keyed by a parameter value, a
 * level name or a level elevation. Parameter keys are read either through a BuiltInParameter with
 * get_Parameter or by name with LookupParameter. A missing parameter, and a null AsString result,
 * both become string.Empty, so such items still get a key and take part in the sort.
 * ThenByParameter chains a further key onto the result of an OrderByParameter call. Level-name
 * sorts use the nested AlphanumericComparer.
 */
using ApplicationComponents.HelpfulTools;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions {
    public static class RevitExtensions {
        public static IOrderedEnumerable<AxisCamera> OrderByParameter(
        this IEnumerable<AxisCamera> elements,
        BuiltInParameter param,
        Func<Parameter, object> valueSelector,
        IComparer<object> comparer) {
            // Missing parameters give string.Empty, while found ones give whatever valueSelector
            // returns, so the object comparer must be able to compare a string with those values.
            return elements.OrderBy(a => {
                Parameter foundParam = a.FamilyInstance.get_Parameter(param);
                if (foundParam == null) return string.Empty;
                else return valueSelector(foundParam);
            }, comparer);
        }
        public static IOrderedEnumerable<AxisCamera> ThenByParameter(
        this IOrderedEnumerable<AxisCamera> elements,
        BuiltInParameter param,
        Func<Parameter, object> valueSelector,
        IComparer<object> comparer) {
            // Only breaks ties left by the earlier ordering; the same empty-string key is used for
            // a missing parameter.
            return elements.ThenBy(a => {
                Parameter foundParam = a.FamilyInstance.get_Parameter(param);
                if (foundParam == null) return string.Empty;
                else return valueSelector(foundParam);
            }, comparer);
        }
        public static IOrderedEnumerable<AxisCamera> OrderByParameter(
        this IEnumerable<AxisCamera> elements,
        string paramName,
        Func<Parameter, object> valueSelector,
        IComparer<object> comparer) {
            return elements.OrderBy(a => {
                // LookupParameter matches by name, so a misspelled name gives string.Empty for
                // every camera and leaves this key with no effect on the order.
                Parameter foundParam = a.FamilyInstance.LookupParameter(paramName);
                if (foundParam == null) return string.Empty;
                else return valueSelector(foundParam);
            }, comparer);
        }
        public static IOrderedEnumerable<AxisCamera> ThenByParameter(
        this IOrderedEnumerable<AxisCamera> elements,
        string paramName,
        Func<Parameter, object> valueSelector,
        IComparer<object> comparer) {
            return elements.ThenBy(a => {
                Parameter foundParam = a.FamilyInstance.LookupParameter(paramName);
                if (foundParam == null) return string.Empty;
                else return valueSelector(foundParam);
            }, comparer);
        }

        /// <summary>
        /// String-only variant: the key is AsString, with a null result turned into string.Empty,
        /// so the comparer never gets a null key from this lambda.
        /// </summary>
        public static IOrderedEnumerable<AxisCamera> OrderByParameter(
        this IEnumerable<AxisCamera> elements,
        BuiltInParameter param,
        IComparer<string> comparer) {
            return elements.OrderBy(a => {
                Parameter foundParam = a.FamilyInstance.get_Parameter(param);
                if(foundParam == null) return string.Empty;
                else return foundParam.AsString() ?? string.Empty;
            }, comparer);
        }
        public static IOrderedEnumerable<AxisCamera> OrderByParameter(
        this IEnumerable<AxisCamera> elements,
        string paramName,
        IComparer<string> comparer) {
            return elements.OrderBy(a => {
                Parameter foundParam = a.FamilyInstance.LookupParameter(paramName);
                if (foundParam == null) return string.Empty;
                else return foundParam.AsString() ?? string.Empty;
            }, comparer);
        }
        /// <summary>
        /// Same as the string overloads for AxisCamera, but reads the parameter straight from each
        /// Element.
        /// </summary>
        public static IOrderedEnumerable<Element> OrderByParameter(
        this IEnumerable<Element> elements,
        BuiltInParameter param,
        IComparer<string> comparer) {
            return elements.OrderBy(a => {
                Parameter foundParam = a.get_Parameter(param);
                if (foundParam == null) return string.Empty;
                else return foundParam.AsString() ?? string.Empty;
            }, comparer);
        }
        public static IOrderedEnumerable<Element> OrderByParameter(
        this IEnumerable<Element> elements,
        string paramName,
        IComparer<string> comparer) {
            return elements.OrderBy(a => {
                Parameter foundParam = a.LookupParameter(paramName);
                if (foundParam == null) return string.Empty;
                else return foundParam.AsString() ?? string.Empty;
            }, comparer);
        }
        /// <summary>
        /// Wraps each element in a new AxisCamera, giving one camera per element in input order.
        /// </summary>
        public static List<AxisCamera> ToAxisCameraList(this List<Element> elements) {
            AxisCamera newAxisCamera = null;
            List<AxisCamera> outputCams = new List<AxisCamera>();
            foreach(Element e in elements) {
                AxisCamera newCam = new AxisCamera(e);
                if (newCam == null)continue;
                newAxisCamera = newCam;

                outputCams.Add(newAxisCamera);
            }
            return outputCams;
        }
        /// <summary>
        /// Returns null when LevelId does not resolve to a Level, and that null is passed on to the
        /// comparer as the sort key.
        /// </summary>
        private static string LevelNameFromCam(AxisCamera a, Document b) {
            Level level = b.GetElement(a.FamilyInstance.LevelId) as Level;
            if (level == null) return null;
            return level.Name;
        }
        private static string LevelNameFromCam(Element a, Document b) {
            Level level = b.GetElement(a.LevelId) as Level;
            if (level == null) return null;
            return level.Name;
        }
        /// <summary>
        /// Each camera's own document is used to look up its level, so cameras from different
        /// documents can be sorted together.
        /// </summary>
        public static IOrderedEnumerable<AxisCamera> OrderByLevelName(this IEnumerable<AxisCamera> cameras) {
            return cameras.OrderBy(a => LevelNameFromCam(a, a.FamilyInstance.Document),
        new RevitExtensions.AlphanumericComparer());
        }
        /// <summary>
        /// double.MinValue puts items with no resolvable level first in the ascending sort.
        /// </summary>
        private static double LevelElevationFromCam(AxisCamera a, Document b) {
            Level level = b.GetElement(a.FamilyInstance.LevelId) as Level;
            if (level == null) return double.MinValue;
            return level.Elevation;
        }
        private static double LevelElevationFromCam(Element a, Document b) {
            Level level = b.GetElement(a.LevelId) as Level;
            if (level == null) return double.MinValue;
            return level.Elevation;
        }
        /// <summary>
        /// The return type is IEnumerable rather than IOrderedEnumerable, so ThenBy cannot be
        /// chained on it without a cast.
        /// </summary>
        public static IEnumerable<AxisCamera> OrderByElevation(this IEnumerable<AxisCamera> elements) {
            return elements.OrderBy(a => LevelElevationFromCam(a, a.FamilyInstance.Document));
        }
        /// <summary>
        /// Same level-name sort as for cameras, with the level read from each element's own
        /// Document.
        /// </summary>
        public static IEnumerable<Element> OrderByLevelName(this IEnumerable<Element> elements) {
            return elements.OrderBy(a => LevelNameFromCam(a, a.Document),
        new RevitExtensions.AlphanumericComparer());

        }
        public static IEnumerable<Element> OrderByElevation(this IEnumerable<Element> elements) {
            return elements.OrderBy(a => LevelElevationFromCam(a, a.Document));
        }

        /// <summary>
        /// Compares the Alphanumeric forms of both strings ordinally, ignoring case, so outputs
        /// "L10" and "l2" order "L10" first because '1' is less than '2'.
        /// </summary>
        public class AlphanumericComparer : IComparer<string>
        {
            public int Compare(string x, string y) {
                // Alphanumeric is called on both keys before comparing, so a null level name from
                // LevelNameFromCam is passed straight to it.
                var xAlphanumeric = x.Alphanumeric();
                var yAlphanumeric = y.Alphanumeric();

                return StringComparer.OrdinalIgnoreCase.Compare(xAlphanumeric, yAlphanumeric);
            }
        }
    }
}
