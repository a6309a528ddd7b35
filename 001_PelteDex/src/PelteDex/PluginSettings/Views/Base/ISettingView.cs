using PelteDex.PluginSettings.Core.Models;
using System;
using System.Windows.Forms;

namespace PelteDex.PluginSettings.Views.Base
{
    /// <summary>
    /// Base interface for all setting views with lifecycle management and data binding support
    /// </summary>
    public interface ISettingView
    {
        /// <summary>
        /// View identifier for navigation
        /// </summary>
        string ViewName { get; }

        /// <summary>
        /// Display name shown in navigation
        /// </summary>
        string ViewDisplayName { get; }

        /// <summary>
        /// The WinForms control that implements the view UI
        /// </summary>
        UserControl ViewControl { get; }

        /// <summary>
        /// Indicates if the view has unsaved changes
        /// </summary>
        bool HasUnsavedChanges { get; }

        /// <summary>
        /// Loads and displays current settings data
        /// </summary>
        void LoadSettings();

        /// <summary>
        /// Saves current UI values to persistent storage
        /// </summary>
        void SaveSettings();

        /// <summary>
        /// Resets view to default values
        /// </summary>
        void ResetSettings();

        /// <summary>
        /// Validates current view state
        /// </summary>
        bool ValidateSettings();

        /// <summary>
        /// Validates current view state and returns detailed validation information
        /// </summary>
        bool ValidateSettings(out string validationMessage);

        /// <summary>
        /// Event raised when view changes require saving
        /// </summary>
        event EventHandler SettingsChanged;

        /// <summary>
        /// Event raised when view validation state changes
        /// </summary>
        event EventHandler ValidationStateChanged;
    }
}
