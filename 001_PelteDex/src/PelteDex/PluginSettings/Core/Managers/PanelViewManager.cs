using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PelteDex.PluginSettings.Views.Base;

namespace PelteDex.PluginSettings.Core.Managers
{
    /// <summary>
    /// Shows the settings form's pages one at a time in a content panel (written from its caller
    /// PluginSettingsForm; no copy was in the repo). Views are kept in registration order; the
    /// manager forwards their SettingsChanged and reports page switches with ViewChanged.
    /// </summary>
    public class PanelViewManager : IViewManager
    {
        private readonly Control _container;
        private readonly List<ISettingView> _views = new List<ISettingView>();

        public PanelViewManager(Control container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public event EventHandler<ViewChangedEventArgs> ViewChanged;

        public event EventHandler SettingsChanged;

        public ISettingView CurrentView { get; private set; }

        public IEnumerable<ISettingView> AllViews => _views.ToList();

        public bool HasUnsavedChanges => _views.Any(v => v.HasUnsavedChanges);

        /// <summary>
        /// Adds a view; a second view with the same name is ignored.
        /// </summary>
        public void RegisterView(ISettingView view)
        {
            if (view == null || _views.Any(v => v.ViewName == view.ViewName))
                return;

            _views.Add(view);
            view.SettingsChanged += OnViewSettingsChanged;

            var control = view.ViewControl;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                control.Visible = false;
                _container.Controls.Add(control);
            }
        }

        /// <summary>
        /// Hides the current view and shows the named one; an unknown name changes nothing.
        /// </summary>
        public void ShowView(string viewName)
        {
            var view = FindView(viewName);
            if (view == null || ReferenceEquals(view, CurrentView))
                return;

            var previous = CurrentView;
            if (previous?.ViewControl != null)
                previous.ViewControl.Visible = false;

            if (view.ViewControl != null)
            {
                if (!_container.Controls.Contains(view.ViewControl))
                    _container.Controls.Add(view.ViewControl);
                view.ViewControl.Visible = true;
                view.ViewControl.BringToFront();
            }

            CurrentView = view;
            ViewChanged?.Invoke(this, new ViewChangedEventArgs(previous, view));
        }

        /// <summary>
        /// Saves every view that has unsaved changes.
        /// </summary>
        public void SaveAllViews()
        {
            foreach (var view in _views.Where(v => v.HasUnsavedChanges).ToList())
                view.SaveSettings();
        }

        public void LoadAllViews()
        {
            foreach (var view in _views.ToList())
                view.LoadSettings();
        }

        public bool ValidateAllViews()
        {
            return ValidateAllViews(out _);
        }

        /// <summary>
        /// Validates every view; the message lists the invalid views by display name with their
        /// reasons.
        /// </summary>
        public bool ValidateAllViews(out string validationMessage)
        {
            var invalid = new List<string>();
            foreach (var view in _views)
            {
                if (!view.ValidateSettings(out string message))
                    invalid.Add(string.IsNullOrEmpty(message) ? view.ViewDisplayName : $"{view.ViewDisplayName} ({message})");
            }
            validationMessage = string.Join(", ", invalid);
            return invalid.Count == 0;
        }

        public void ReloadView(string viewName)
        {
            FindView(viewName)?.LoadSettings();
        }

        public void DisposeAllViews()
        {
            foreach (var view in _views)
            {
                view.SettingsChanged -= OnViewSettingsChanged;
                var control = view.ViewControl;
                if (control != null)
                {
                    _container.Controls.Remove(control);
                    control.Dispose();
                }
            }
            _views.Clear();
            CurrentView = null;
        }

        private ISettingView FindView(string viewName)
        {
            return _views.FirstOrDefault(v => v.ViewName == viewName);
        }

        private void OnViewSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
