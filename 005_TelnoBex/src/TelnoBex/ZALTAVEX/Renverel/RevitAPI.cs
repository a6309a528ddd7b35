/*
 * Maps category names onto another set of category names and builds file names from a category and
 * an item name. Filename first passes the category through Category, then replaces characters that
 * are not allowed in file paths.
 */
namespace TelnoBex.ZALTAVEX.Renverel
{
    using System;

    public static class RevitAPI
    {
        /// <summary>
        /// Matching is exact and case-sensitive; any unlisted name, such as "stairs" in lower case,
        /// or null falls to GenericModel.
        /// </summary>
        public static string Category(string category)
        {
            switch (category)
            {
                case "RoofSlab":
                    return "Slab";
                case "Stairs":
                    return "StairsRun";
                case "StructuralColumns":
                case "StructuralFoundation":
                    return "StructuralFraming";
                case "MechanicalEquipment":
                    return "Mechanical_Equipment";
                case "PipeCurves":
                    return "Pipes";
                case "AreaLoads":
                case "ModelHatch":
                case "IsolatedFooting":
                    return "PipeCurves";
                case "LineLoad":
                    return "StructuralLoadLine";
                default:
                    return "GenericModel";
            }
        }

        public static string Filename(string category, string name)
        {
            string result = Category(category) + "-" + name;
            // Example: category "Stairs" with name "A/B:1" gives "StairsRun-A/B:1", which this
            // loop turns into "StairsRun-A$B$1"; a null name just leaves "StairsRun-".
            foreach (string c in new[] { "\\", "/", "<", ">", ":", "\"" })
            {
                result = result.Replace(c, "$");
            }
            result = result.Replace("'", "$");
            result = result.Replace("'", "-");
            // Ampersands become the word with no spaces added, so "R&D" becomes "RandD".
            result = result.Replace("&", "and");
            return result;

        }

    }
}
