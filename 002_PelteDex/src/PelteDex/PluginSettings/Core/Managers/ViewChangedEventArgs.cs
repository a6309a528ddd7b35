using System;
using System.Diagnostics;
using System.Windows.Forms;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Nodes;

namespace PelteDex.PluginSettings.Core.Managers
{
    /// <summary>
    /// Event arguments for view changes
    /// </summary>
    public class ViewChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The previously displayed view
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISettingView _previousView;

        /// <summary>
        /// The newly displayed view
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISettingView _currentView;

        /// <summary>
        /// Either view may be null, for instance when nothing was shown before; the constructor
        /// does not check.
        /// </summary>
        public ViewChangedEventArgs(ISettingView previousView, ISettingView currentView)
        {
            _previousView = previousView;
            _currentView = currentView;
        }

        /// <summary>
        /// Gets the previously displayed view
        /// </summary>
        public ISettingView PreviousView => _previousView;

        /// <summary>
        /// Gets the newly displayed view
        /// </summary>
        public ISettingView CurrentView => _currentView;
    }
}
