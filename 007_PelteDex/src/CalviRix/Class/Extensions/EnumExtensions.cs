using Autodesk.Revit.DB;
using CalviRix.Class.Enums;
using System;
using System.Linq;

namespace CalviRix.Class.Extensions
{
    /// <summary>
    /// Reads the shared-parameter settings declared by the EnumGuid attribute on an enum value.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Retrieves the attribute with the type specified by T on 'value', which must be an enum
        /// value. If there are multiple of the same type, only the first is returned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            // GetCustomAttributes returns an empty array when the attribute is absent, so null is
            // returned in that case.
            return (T)value.GetType().GetMember(value.ToString())[0].GetCustomAttributes(typeof(T), false).FirstOrDefault();
        }

        /// <summary>
        /// Gets the name from the EnumGuid attribute, or the enum value's own name.
        /// </summary>
        public static string GetName(this Enum value)
        {
            var attribute = value.GetAttribute<EnumGuid>();

            if (attribute != null)
                return attribute.Name;

            return value.ToString();
        }

        /// <summary>
        /// This getter and those below all require the EnumGuid attribute on the value.
        /// </summary>
        public static Guid GetGuid(this Enum value)
        {
            return value.GetAttribute<EnumGuid>().Guid;
        }

        public static BuiltInCategory[] GetCategories(this Enum value)
        {
            return value.GetAttribute<EnumGuid>().Categories;
        }

        public static BindingType GetBidningType(this Enum value)
        {
            return value.GetAttribute<EnumGuid>().Binding;
        }

        public static ParameterType GetParameterType(this Enum value)
        {
            return value.GetAttribute<EnumGuid>().ParameterType;
        }
        public static BuiltInParameterGroup GetBuiltInParameterGroup(this Enum value)
        {
            return value.GetAttribute<EnumGuid>().BuiltInParameterGroup;
        }

        public static bool AllowVaryBetweenGroups(this Enum value)
        {
            return value.GetAttribute<EnumGuid>().AllowVaryBetweenGroups;
        }

        public static bool isVisible(this Enum value)
        {
            return value.GetAttribute<EnumGuid>().Visible;
        }
    }
}
