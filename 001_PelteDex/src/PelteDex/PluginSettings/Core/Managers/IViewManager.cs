using PelteDex.PluginSettings.Views.Base;
using System;
using System.Collections.Generic;

namespace PelteDex.PluginSettings.Core.Managers
{
    /// <summary>
    /// Manager for view operations
    /// </summary>
    public interface IViewManager
    {
        /// <summary>
        /// Registers a view with the manager
        /// </summary>
        void RegisterView(ISettingView view);

        /// <summary>
        /// Switches to the specified view
        /// </summary>
        void ShowView(string viewName);

        /// <summary>
        /// Gets the current active view
        /// </summary>
        ISettingView CurrentView { get; }

        /// <summary>
        /// Gets all registered views
        /// </summary>
        IEnumerable<ISettingView> AllViews { get; }

        /// <summary>
        /// Gets whether any view has unsaved changes
        /// </summary>
        bool HasUnsavedChanges { get; }

        /// <summary>
        /// Saves all views
        /// </summary>
        void SaveAllViews();

        /// <summary>
        /// Loads all views
        /// </summary>
        void LoadAllViews();

        /// <summary>
        /// Raised when the current view changes
        /// </summary>
        event EventHandler<ViewChangedEventArgs> ViewChanged;

        /// <summary>
        /// Raised when any setting changes
        /// </summary>
        event EventHandler SettingsChanged;

        /// <summary>
        /// Validates all registered views
        /// </summary>
        bool ValidateAllViews();

        /// <summary>
        /// Validates all registered views and returns detailed validation information
        /// </summary>
        bool ValidateAllViews(out string validationMessage);

        /// <summary>
        /// Reloads a specific view from storage, discarding unsaved changes
        /// </summary>
        void ReloadView(string viewName);

        /// <summary>
        /// Disposes all views and cleans up resources
        /// </summary>
        void DisposeAllViews();
    }
}
