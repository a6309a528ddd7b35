using CalviRix.Class.Enums;
using Autodesk.Revit.DB;
using System;

namespace CalviRix.Class.Extensions
{
    // Extension methods for extending enums

    public static class EnumExtensions
    {

        /// <summary>
        /// Gets an attribute on an enum field value
        /// </summary>
        /// <typeparam name="T">The type of the attribute you want to retrieve</typeparam>
        /// <param name="value">The enum value</param>
        /// <returns>The attribute of type T that exists on the enum value</returns>
        
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            // Looks up the enum field by its name, so a value that is not a named member, such as
            // a combination of flags, has no member to read.
            var type = value.GetType();
            var memberInfo = type.GetMember(value.ToString());
            var attributes = memberInfo[0]
                .GetCustomAttributes(typeof(T), false);
            // Returns null when the field has no attribute of type T.
            return attributes.Length > 0 ? (T)attributes[0] : null;
        }

        /// <summary>
        /// Falls back to ToString when the value has no EnumGuid attribute.
        /// </summary>
        public static string GetName(this Enum value)
        {

            var catAttr = value.GetAttribute<EnumGuid>();
            return catAttr == null ? value.ToString() : catAttr.Name;
        }

        public static Guid GetGuid(this Enum value)
        {
            var catAttr = value.GetAttribute<EnumGuid>();
            return catAttr.Guid;
        }

        /// <summary>
        /// Every accessor below needs an EnumGuid attribute on the value and throws when it is
        /// missing.
        /// </summary>
        public static BuiltInCategory[] GetCategories(this Enum value)
        {
            var catAttr = value.GetAttribute<EnumGuid>();
            return catAttr.Categories;
        }

        public static BindingType GetBidningType(this Enum value)
        {
            var catAttr = value.GetAttribute<EnumGuid>();
            return catAttr.Binding;
        }

        public static bool AllowVaryBetweenGroups(this Enum value)
        {
            var catAttr = value.GetAttribute<EnumGuid>();
            return catAttr.AllowVaryBetweenGroups;
        }

        public static bool isVisible(this Enum value)
        {
            var catAttr = value.GetAttribute<EnumGuid>();
            return catAttr.Visible;
        }
    }
}
