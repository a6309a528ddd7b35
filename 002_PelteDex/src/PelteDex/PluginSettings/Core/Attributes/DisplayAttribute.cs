using System;
using System.Diagnostics;

namespace PelteDex.PluginSettings.Core.Attributes
{
    /// <summary>
    /// Attribute for specifying localized display names and descriptions for enum values.
    /// Provides clean separation between enum values and their UI representations.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DisplayAttribute : Attribute
    {
        /// <summary>
        /// Gets the localized display name for the enum value
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _name;

        /// <summary>
        /// Gets the localized description for the enum value
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description;

        /// <summary>
        /// Only the name is set here; Description stays null unless set through the named property
        /// in the attribute usage.
        /// </summary>
        public DisplayAttribute(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Gets the display name
        /// </summary>
        public string Name => _name;

        /// <summary>
        /// Gets the display description
        /// </summary>
        public string Description
        {
            get => _description;
            // Left unset, Description is null, so EnumDisplayHelper.GetDescription falls back to
            // the enum value's string.
            set => _description = value;
        }
    }
}
