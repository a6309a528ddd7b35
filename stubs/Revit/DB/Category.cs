// Stand-in for Autodesk.Revit.DB.Category: a built-in category of the in-memory model; its name is
// the enum name made readable ("OST_SecurityDevices" -> "Security Devices").
using System;
using System.Text;

namespace Autodesk.Revit.DB
{
    public class Category : IDisposable
    {
        internal Category(BuiltInCategory builtInCategory)
        {
            BuiltInCategory = builtInCategory;
            Id = new ElementId(builtInCategory);
            Name = ReadableName(builtInCategory);
        }

        public ElementId Id { get; }
        public string Name { get; }
        public BuiltInCategory BuiltInCategory { get; }
        public Category Parent { get { return null; } }
        public bool AllowsBoundParameters { get { return true; } }
        public bool IsCuttable { get { return CuttableCategories.Contains(BuiltInCategory); } }
        public CategoryType CategoryType { get { return BuiltInCategory.ToString().EndsWith("Tags") || BuiltInCategory == BuiltInCategory.OST_Lines ? CategoryType.Annotation : CategoryType.Model; } }
        public CategoryNameMap SubCategories { get { return new CategoryNameMap(); } }
        public Color LineColor { get; set; } = new Color(0, 0, 0);

        public bool get_Visible(View view) { return view == null || !view.GetCategoryHidden(Id); }
        public void set_Visible(View view, bool visible) { view.SetCategoryHidden(Id, !visible); }

        private static readonly System.Collections.Generic.HashSet<BuiltInCategory> CuttableCategories = new System.Collections.Generic.HashSet<BuiltInCategory>
        {
            BuiltInCategory.OST_Walls, BuiltInCategory.OST_Floors, BuiltInCategory.OST_Roofs, BuiltInCategory.OST_Ceilings,
            BuiltInCategory.OST_Doors, BuiltInCategory.OST_Windows, BuiltInCategory.OST_Columns, BuiltInCategory.OST_StructuralColumns,
            BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_StructuralFoundation, BuiltInCategory.OST_Stairs, BuiltInCategory.OST_Ramps,
            BuiltInCategory.OST_GenericModel, BuiltInCategory.OST_CurtainWallPanels, BuiltInCategory.OST_CurtainWallMullions,
        };

        public static Category GetCategory(Document document, BuiltInCategory categoryId) { return new Category(categoryId); }

        public static Category GetCategory(Document document, ElementId categoryId)
        {
            return categoryId == null || !Enum.IsDefined(typeof(BuiltInCategory), (int)categoryId.Value) ? null : new Category((BuiltInCategory)(int)categoryId.Value);
        }

        internal static string ReadableName(BuiltInCategory category)
        {
            string raw = category.ToString();
            if (raw.StartsWith("OST_")) raw = raw.Substring(4);
            var sb = new StringBuilder();
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '_') { sb.Append(' '); continue; }
                if (i > 0 && char.IsUpper(c) && raw[i - 1] != '_' && !char.IsUpper(raw[i - 1])) sb.Append(' ');
                sb.Append(c);
            }
            return sb.ToString();
        }

        internal static bool TryParse(string text, out BuiltInCategory category)
        {
            category = BuiltInCategory.INVALID;
            if (string.IsNullOrEmpty(text)) return false;
            if (Enum.TryParse(text, out category)) return true;
            foreach (BuiltInCategory c in Enum.GetValues(typeof(BuiltInCategory)))
                if (string.Equals(ReadableName(c), text, StringComparison.OrdinalIgnoreCase)) { category = c; return true; }
            return false;
        }

        public override bool Equals(object obj) { return obj is Category c && c.BuiltInCategory == BuiltInCategory; }
        public override int GetHashCode() { return BuiltInCategory.GetHashCode(); }
        public void Dispose() { }
    }
}
