/*
 * Declares the contract for one named setting. It raises PropertyChanged and SettingChanged,
 * reports HasChanges and IsValid, and supports Save, Load and Reset.
 */
using System;
using System.ComponentModel;

namespace PelteDex.PluginSettings.Core.Models
{
    /// <summary>
    /// Base interface for all setting models
    /// </summary>
    public interface ISettingModel : INotifyPropertyChanged
    {
        string SettingName { get; }
        bool HasChanges { get; }
        bool IsValid { get; }
        void Save();
        void Load();
        void Reset();
        event EventHandler SettingChanged;
    }
}
