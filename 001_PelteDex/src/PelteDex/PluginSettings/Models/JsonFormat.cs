using PelteDex.PluginSettings.Core.Attributes;
using PelteDex.PluginSettings.Core.Models;
using PelteDex.PluginSettings.Core.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelteDex.PluginSettings.Models
{
    /// <summary>
    /// Defines how JSON is formatted for storage and export.
    /// </summary>
    public enum JsonFormat
    {
        /// <summary>
        /// Writes JSON without whitespace.
        /// </summary>
        Compact,
        /// <summary>
        /// Writes indented JSON.
        /// </summary>
        PrettyTabbed
    }


}
