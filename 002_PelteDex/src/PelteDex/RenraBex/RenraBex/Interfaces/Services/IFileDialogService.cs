using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for file dialog operations
    /// </summary>
    public interface IFileDialogService
    {
        /// <summary>
        /// Shows folder browser dialog and updates the control if a folder is selected
        /// </summary>
        /// <param name="currentPath">Current folder path to use as initial directory</param>
        /// <param name="control">ButtonEdit control to update with selected path</param>
        /// <returns>Tuple indicating success and selected path</returns>
        (bool success, string selectedPath) ShowFolderBrowserDialog(string currentPath, ButtonEdit control);
        
        /// <summary>
        /// Handles Site Designer file selection with confirmation prompts
        /// </summary>
        /// <param name="isCurrentlyChecked">Current state of the checkbox</param>
        /// <returns>Tuple indicating success and new device list</returns>
        (bool success, List<long?> newList) HandleSiteDesignerFileSelection(bool isCurrentlyChecked);
        
        /// <summary>
        /// Processes Site Designer settings JSON file and updates UI
        /// </summary>
        /// <param name="fileName">Selected file path</param>
        /// <returns>List of supported device IDs</returns>
        List<long?> ProcessSiteDesignerSettingsFile(string fileName);
        
        /// <summary>
        /// Processes Site Designer data wrapper JSON file and updates UI
        /// </summary>
        /// <param name="fileName">Selected file path</param>
        /// <returns>List of supported device IDs</returns>
        List<long?> ProcessSiteDesignerDataFile(string fileName);
        
        /// <summary>
        /// Updates the local folder setting with comparison and update logic
        /// </summary>
        /// <param name="newValue">New folder path value</param>
        /// <returns>True if setting was updated</returns>
        bool UpdateLocalFolderSetting(object newValue);
    }
}
