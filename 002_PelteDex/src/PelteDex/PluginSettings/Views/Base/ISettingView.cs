/*
 * Declares the contract a settings page fulfils: a name, a display name and a hosting UserControl,
 * plus load, save, reset and validation. It raises SettingsChanged and ValidationStateChanged
 * events. One validation overload also returns a message through an out parameter.
 */
using System;
using System.Windows.Forms;
using PelteDex.PluginSettings.Core.Models;

namespace PelteDex.PluginSettings.Views.Base
{
    /// <summary>
    /// Interface for settings views
    /// </summary>
    public interface ISettingView
    {
        string ViewName { get; }
        string ViewDisplayName { get; }
        UserControl ViewControl { get; }
        bool HasUnsavedChanges { get; }
        void LoadSettings();
        void SaveSettings();
        void ResetSettings();
        bool ValidateSettings();
        bool ValidateSettings(out string validationMessage);

        event EventHandler SettingsChanged;
        event EventHandler ValidationStateChanged;
    }
}
