/*
 * Declares a contract for keeping a set of ISettingView instances. Views are registered, and one
 * is shown by name as CurrentView. Save, load, validate, reload and dispose then act across all of
 * them. ViewChanged and SettingsChanged let callers react when the view switches or settings are
 * edited.
 */
using System;
using System.Collections.Generic;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;

namespace PelteDex.PluginSettings.Core.Managers
{
    /// <summary>
    /// Interface for managing multiple settings views
    /// </summary>
    public interface IViewManager
    {
        void RegisterView(ISettingView view);
        void ShowView(string viewName);
        ISettingView CurrentView { get; }
        IEnumerable<ISettingView> AllViews { get; }
        bool HasUnsavedChanges { get; }
        void SaveAllViews();
        void LoadAllViews();
        bool ValidateAllViews();
        bool ValidateAllViews(out string validationMessage);
        void ReloadView(string viewName);
        void DisposeAllViews();

        event EventHandler<ViewChangedEventArgs> ViewChanged;
        event EventHandler SettingsChanged;
    }
}
