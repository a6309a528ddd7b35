using System;
using System.Reflection;

namespace PelteDex.PluginSettings.Core.Helpers
{
    /// <summary>
    /// Helper class for working with enum Display attributes.
    /// Provides methods to retrieve localized names and descriptions for enum values.
    /// </summary>
    public static class EnumDisplayHelper
    {
        /// <summary>
        /// Gets the display name for an enum value from its Display attribute.
        /// Falls back to the enum value string if no Display attribute is found.
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <param name="enumValue">The enum value</param>
        /// <returns>The display name or the enum string representation</returns>
        public static string GetDisplayName<T>(T enumValue) where T : Enum
        {
            // GetField looks the field up by the value's name, so a combined flags value or an
            // undefined numeric value finds no field and falls through to ToString.
            var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
            var displayAttribute = fieldInfo?.GetCustomAttribute<Attributes.DisplayAttribute>();
            return displayAttribute?.Name ?? enumValue.ToString();
        }

        /// <summary>
        /// Gets the description for an enum value from its Display attribute.
        /// Falls back to the enum value string if no Display attribute is found.
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <param name="enumValue">The enum value</param>
        /// <returns>The description or the enum string representation</returns>
        public static string GetDescription<T>(T enumValue) where T : Enum
        {
            var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
            var displayAttribute = fieldInfo?.GetCustomAttribute<Attributes.DisplayAttribute>();
            // A Display attribute without a Description also yields null here, so the enum string
            // is returned just as when the attribute is missing.
            return displayAttribute?.Description ?? enumValue.ToString();
        }
    }
}
