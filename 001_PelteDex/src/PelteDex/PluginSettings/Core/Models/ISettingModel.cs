using System;
using System.ComponentModel;

namespace PelteDex.PluginSettings.Core.Models
{
    /// <summary>
    /// Base interface for all setting models with change tracking and data binding support
    /// </summary>
    public interface ISettingModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Name of the setting for identification
        /// </summary>
        string SettingName { get; }

        /// <summary>
        /// Indicates if the model has unsaved changes
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        /// Indicates if the current values are valid
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Saves the current values to persistent storage
        /// </summary>
        void Save();

        /// <summary>
        /// Loads values from persistent storage
        /// </summary>
        void Load();

        /// <summary>
        /// Resets to default values
        /// </summary>
        void Reset();

        /// <summary>
        /// Raised when any property value changes
        /// </summary>
        event EventHandler SettingChanged;
    }
}
