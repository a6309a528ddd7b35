// Stand-in for Autodesk.Revit.DB.LabelUtils: readable names of categories, groups and specs.
namespace Autodesk.Revit.DB
{
    public static class LabelUtils
    {
        public static string GetLabelFor(BuiltInCategory category) { return Category.ReadableName(category); }

        public static string GetLabelFor(BuiltInParameter parameter)
        {
            switch (parameter)
            {
                case BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS: return "Comments";
                case BuiltInParameter.ALL_MODEL_MARK: return "Mark";
                case BuiltInParameter.ALL_MODEL_MODEL: return "Model";
                default: return parameter.ToString();
            }
        }

        // PG_IDENTITY_DATA -> "Identity Data".
        public static string GetLabelFor(BuiltInParameterGroup group)
        {
            if (group == BuiltInParameterGroup.INVALID) return "Other";
            string s = group.ToString();
            if (s.StartsWith("PG_")) s = s.Substring(3);
            return System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(s.Replace('_', ' ').ToLowerInvariant());
        }

        public static string GetLabelForGroup(ForgeTypeId groupTypeId) { return Readable(groupTypeId); }
        public static string GetLabelForSpec(ForgeTypeId specTypeId) { return Readable(specTypeId); }
        public static string GetLabelForUnit(ForgeTypeId unitTypeId) { return Readable(unitTypeId); }

        // "autodesk.parameter.group:identityData-1.0.0" -> "Identity Data".
        private static string Readable(ForgeTypeId id)
        {
            if (id == null || id.Empty()) return string.Empty;
            string s = id.TypeId;
            int colon = s.LastIndexOf(':');
            if (colon >= 0) s = s.Substring(colon + 1);
            int dash = s.IndexOf('-');
            if (dash >= 0) s = s.Substring(0, dash);
            if (s.StartsWith("spec.")) s = s.Substring(5);
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (i == 0) sb.Append(char.ToUpperInvariant(c));
                else if (char.IsUpper(c)) sb.Append(' ').Append(c);
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
