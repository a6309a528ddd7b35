using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Models;
using System;
using System.Linq;

namespace PelteDex.PluginSettings.Core.Services
{
    #region Supporting Classes

    /// <summary>
    /// Information about project settings for a document
    /// </summary>
    public class ProjectSettingsInfo
    {
        public string DocumentTitle { get; set; }
        public string DocumentPath { get; set; }
        public bool HasActiveDocument { get; set; }
        public bool IsReadOnly { get; set; }
        public bool HasCustomSettings { get; set; }
        public DesignStandard DesignStandard { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Formats the information for display
        /// </summary>
        public override string ToString()
        {
            return $"Document: {DocumentTitle}, Standard: {DesignStandard}, " +
                   $"Custom: {HasCustomSettings}, Read-Only: {IsReadOnly}";
        }
    }

    /// <summary>
    /// Event arguments for ProjectSettingsSaved event
    /// </summary>
    public class ProjectSettingsSavedEventArgs : EventArgs
    {
        public string DocumentTitle { get; }
        public string DocumentPath { get; }
        public string SettingsJson { get; }
        public ProjectSettingsData SettingsData { get; }

        public ProjectSettingsSavedEventArgs(string documentTitle, string documentPath, string settingsJson, ProjectSettingsData settingsData)
        {
            // Only the title gets a fallback; path, JSON and data may stay null.
            DocumentTitle = documentTitle ?? "Unknown";
            DocumentPath = documentPath;
            SettingsJson = settingsJson;
            SettingsData = settingsData;
        }
    }

    /// <summary>
    /// Document change event arguments
    /// </summary>
    public class DocumentChangedEventArgs : EventArgs
    {
        public string PreviousDocumentId { get; set; }
        public Document CurrentDocument { get; set; }
        public string CurrentDocumentId { get; set; }
    }

    #endregion
    #region Main Service Class

    /// <summary>
    /// Service for managing document context and project settings.
    /// Raises an event when the active document changes.
    /// </summary>
    public static class DocumentContextService
    {
        #region State Management

        private static string _currentDocumentId = null;

        /// <summary>
        /// Event raised when the active document changes
        /// </summary>
        public static event EventHandler<DocumentChangedEventArgs> DocumentChanged;

        #endregion

        #region Project Settings Methods

        /// <summary>
        /// Gets the design standard for a specific document
        /// </summary>
        /// <param name="doc">The document to check (null returns default)</param>
        /// <returns>Design standard for the document</returns>
        public static DesignStandard GetDesignStandard(Document doc)
        {
            // Check for document change before processing
            CheckForDocumentChange(doc);

            // Handle null, invalid, or inaccessible documents
            if (doc == null || !doc.IsValidObject)
            {
                // A null or invalid document gets DoriLegacy, while a load failure below returns
                // Dori, so the two defaults differ.
                return DesignStandard.DoriLegacy; // Safe default for invalid documents
            }

            try
            {
                // Any exception from loading or converting the stored value is swallowed and
                // reported as Dori.
                var settings = ProjectSettingsStore.LoadProjectSettings(doc);
                return settings.GetDesignStandardEnum();
            }
            catch (Exception ex)
            {
                return DesignStandard.Dori; // Safe default on error
            }
        }

        /// <summary>
        /// Sets the design standard for a specific document
        /// </summary>
        /// <param name="commandData">Command execution context</param>
        /// <param name="standard">Design standard to set</param>
        public static void SetDesignStandard(ExternalCommandData commandData, DesignStandard standard)
        {
            var doc = GetActiveDocument(commandData);

            // Check for document change before processing
            CheckForDocumentChange(doc);

            if (doc == null)
            {
                return;
            }

            // Check document permissions
            if (doc.IsReadOnly)
            {
                return;
            }

            try
            {
                // Read before saving so the change notice carries the earlier value; this call can
                // also raise DocumentChanged.
                var oldStandard = GetDesignStandard(doc);
                var settings = ProjectSettingsStore.LoadProjectSettings(doc);
                settings.SetDesignStandardEnum(standard);
                ProjectSettingsStore.SaveProjectSettings(doc, settings);

                // Notify listeners that project settings changed (only if actually changed)
                if (oldStandard != standard)
                {
                    // Raised only after the save returns, and only when the value actually
                    // differs, so saving the same standard stays silent.
                    Settings.OnProjectSettingChanged("DesignStandard", oldStandard, standard, doc.Title, doc.PathName);
                }
            }
            catch (Exception ex)
            {
                // Unlike the getters, failures here propagate to the caller.
                throw; // Re-throw to let caller handle
            }
        }

        /// <summary>
        /// Checks if a document has custom project settings (not just defaults)
        /// </summary>
        /// <param name="commandData">Command execution context</param>
        /// <returns>True if document has custom settings, false if using defaults or no document</returns>
        public static bool HasProjectSettings(ExternalCommandData commandData)
        {
            var doc = GetActiveDocument(commandData);

            if (doc == null)
            {
                return false;
            }

            try
            {
                var settingsJson = ProjectSettingsStore.ReadProjectSettingsJson(doc);
                // An empty object "{}" counts as no custom settings, the same as a missing or
                // empty string.
                return !string.IsNullOrEmpty(settingsJson) && settingsJson != "{}";
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets comprehensive information about the current document's project settings
        /// </summary>
        /// <param name="commandData">Command execution context</param>
        /// <returns>Project settings information</returns>
        public static ProjectSettingsInfo GetProjectSettingsInfo(ExternalCommandData commandData)
        {
            var doc = GetActiveDocument(commandData);

            var info = new ProjectSettingsInfo
            {
                DocumentTitle = GetDocumentDisplayName(doc),
                HasActiveDocument = doc != null,
                IsReadOnly = IsDocumentReadOnly(doc),
                HasCustomSettings = false,
                DesignStandard = DesignStandard.Dori
            };

            if (doc != null)
            {
                try
                {
                    info.HasCustomSettings = HasProjectSettings(commandData);
                    // Looks the document up again from commandData rather than using doc; both
                    // come from the same path, so they match.
                    info.DesignStandard = GetDesignStandard(commandData?.Application?.ActiveUIDocument?.Document);
                    // PathName is null-coalesced only; an unsaved document whose path is an empty
                    // string keeps that empty string.
                    info.DocumentPath = doc.PathName ?? "Not saved";
                }
                catch (Exception ex)
                {
                    // Fields set before the failure keep their values, and the rest stay at the
                    // defaults from the initializer.
                    info.ErrorMessage = ex.Message;
                }
            }

            return info;
        }

        #endregion
        #region Document Access Methods

        /// <summary>
        /// Gets the active document from command data
        /// </summary>
        /// <param name="commandData">Command execution context</param>
        /// <returns>Active document or null</returns>
        public static Document GetActiveDocument(ExternalCommandData commandData)
        {
            return commandData?.Application?.ActiveUIDocument?.Document;
        }

        /// <summary>
        /// Checks if a document context is available
        /// </summary>
        /// <param name="commandData">Command execution context</param>
        /// <returns>True if document context is available</returns>
        public static bool HasActiveDocument(ExternalCommandData commandData)
        {
            return GetActiveDocument(commandData) != null;
        }

        /// <summary>
        /// Checks if a document is read-only
        /// </summary>
        /// <param name="document">Document to check</param>
        /// <returns>True if document is read-only</returns>
        public static bool IsDocumentReadOnly(Document document)
        {
            // A null document reads as not read-only.
            return document?.IsReadOnly ?? false;
        }

        /// <summary>
        /// Gets a safe display name for a document
        /// </summary>
        /// <param name="document">Source document</param>
        /// <returns>Safe display name string</returns>
        public static string GetDocumentDisplayName(Document document)
        {
            if (document == null)
            {
                return "No Document";
            }

            return string.IsNullOrEmpty(document.Title) ? "Untitled" : document.Title;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Checks for document changes and fires the DocumentChanged event if needed
        /// </summary>
        /// <param name="currentDoc">Current document to check</param>
        private static void CheckForDocumentChange(Document currentDoc)
        {
            // Handle null or invalid documents
            if (currentDoc == null || !currentDoc.IsValidObject)
            {
                // Invalid documents leave the stored id unchanged, so the next valid document is
                // compared with the last valid one.
                return; // Invalid documents don't trigger events
            }

            // The id is the object hash code, so it only tracks object identity within the
            // session; two different documents with the same hash would not raise a change.
            string newDocumentId = currentDoc?.GetHashCode().ToString() ?? "NoDocument";

            // The first valid document always fires, with a null PreviousDocumentId.
            if (_currentDocumentId != newDocumentId)
            {
                string previousDocumentId = _currentDocumentId;
                _currentDocumentId = newDocumentId;

                // Only fire event for valid, accessible documents
                DocumentChanged?.Invoke(null, new DocumentChangedEventArgs
                {
                    PreviousDocumentId = previousDocumentId,
                    CurrentDocument = currentDoc,
                    CurrentDocumentId = newDocumentId
                });
            }
        }

        #endregion

    }

    #endregion
}
