/*
 * An attribute that carries four strings (text, tooltip, description and an availability class
 * name). Each is kept in a private field and exposed through a plain get/set property with no
 * checks, so any value left unset stays null.
 */
using System;
using System.Diagnostics;

namespace PelteDex.CalviRix.Class
{
    /// <summary>
    /// No AttributeUsage is declared, so the defaults apply: it may be placed on any target, once
    /// per target, and is inherited.
    /// </summary>
    public class AECCommandAttribute : Attribute
    {
        /// <summary>
        /// Hidden from the debugger so that only the matching properties appear when inspecting an
        /// instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string text;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string tooltip;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string availabilityClassName;
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public string Tooltip
        {
            get
            {
                return tooltip;
            }
            set
            {
                tooltip = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Only a name string is stored; nothing here resolves or checks that such a class exists.
        /// </summary>
        public string AvailabilityClassName
        {
            get
            {
                return availabilityClassName;
            }
            set
            {
                availabilityClassName = value;
            }
        }
    }
}
