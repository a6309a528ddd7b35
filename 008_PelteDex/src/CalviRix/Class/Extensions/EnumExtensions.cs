/*
 * Reads the EnumGuid attribute attached to an enum member and exposes its fields as extension
 * methods, which is how a SharedParameters member supplies its name, GUID, categories, binding,
 * type, group and flags. GetName falls back to the member's own name when the attribute is absent;
 * each other accessor needs the attribute present.
 */
using Autodesk.Revit.DB;
using System;

namespace CalviRix.Class.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Reads the first attribute of type T on the enum member, or null when the member has no
        /// such attribute.
        /// </summary>
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            // value must be a named member: for an undefined numeric value GetMember returns an
            // empty array, and indexing [0] throws.
            var a = value.GetType().GetMember(value.ToString())[0].GetCustomAttributes(typeof(T), false);
            return a.Length > 0 ? (T)a[0] : null;
        }
        public static string GetName(this Enum value)
        {
            Enums.EnumGuid attr = value.GetAttribute<Enums.EnumGuid>();
            return attr != null ? attr.Name : value.ToString();
        }
        public static Guid GetGuid(this Enum value)
        {
            return value.GetAttribute<Enums.EnumGuid>().Guid;
        }
        public static BuiltInCategory[] GetCategories(this Enum value)
        {
            return value.GetAttribute<Enums.EnumGuid>().Categories;
        }
        public static Enums.BindingType GetBidningType(this Enum value)
        {
            return value.GetAttribute<Enums.EnumGuid>().Binding;
        }
        public static ParameterType GetParameterType(this Enum value)
        {
            return value.GetAttribute<Enums.EnumGuid>().ParameterType;
        }
        public static BuiltInParameterGroup GetBuiltInParameterGroup(this Enum value)
        {
            return value.GetAttribute<Enums.EnumGuid>().BuiltInParameterGroup;
        }
        public static bool AllowVaryBetweenGroups(this Enum value)
        {
            return value.GetAttribute<Enums.EnumGuid>().AllowVaryBetweenGroups;
        }
        public static bool isVisible(this Enum value)
        {
            return value.GetAttribute<Enums.EnumGuid>().Visible;
        }
    }
}
