using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using System;
using System.Linq;

/// <summary>
/// Static service for managing per-project plugin settings stored in DataStorage.
/// </summary>
internal static class SettingsStorage
{
    /// <summary>
    /// Event raised when project settings are saved.
    /// </summary>
    private static event EventHandler<ProjectSettingsSavedEventArgs>? SettingsSaved;

    /// <summary>
    /// The GUID for the Project Settings Schema.
    /// </summary>
    private static readonly Guid SchemaGuid = new Guid("E5F6A7B8-C9D0-1234-ABCD-EF1234567890");

    #region Events and Handlers

    /// <summary>
    /// Subscribes a handler to the settings saved notification.
    /// </summary>
    public static void AddProjectSettingsSavedHandler(EventHandler<ProjectSettingsSavedEventArgs> handler)
    {
        SettingsSaved += handler;
    }

    /// <summary>
    /// Unsubscribes a handler from the settings saved notification.
    /// </summary>
    public static void RemoveProjectSettingsSavedHandler(EventHandler<ProjectSettingsSavedEventArgs> handler)
    {
        SettingsSaved -= handler;
    }

    /// <summary>
    /// Raises the SettingsSaved event.
    /// </summary>
    private static void OnSettingsSaved(Document doc, string settingsJson, ProjectSettingsData settings)
    {
        // Any exception thrown by a handler is swallowed here, so one failing listener does not
        // undo or fail a save that has already been committed.
        try
        {
            var args = new ProjectSettingsSavedEventArgs(
                doc?.Title ?? string.Empty,
                doc?.PathName,
                settingsJson,
                settings);
            // Raised with a null sender, so handlers must take the document identity from the
            // event args rather than the sender.
            SettingsSaved?.Invoke(null, args);
        }
        catch (Exception)
        {
            // Don't let event handler exceptions break the save operation
        }
    }
    #endregion

    #region Schema Management

    /// <summary>
    /// Gets or creates the Project Settings schema.
    /// </summary>
    public static Schema GetOrCreateSettingsSchema()
    {
        // Lookup runs first because a schema with a given GUID can only be built once per session;
        // calling Finish again with the same GUID would conflict with the registered one.
        var schema = Schema.Lookup(SchemaGuid);
        if (schema != null)
            return schema;

        var schemaBuilder = new SchemaBuilder(SchemaGuid);
        schemaBuilder.SetSchemaName("AXIS_ProjectSettings");
        schemaBuilder.SetVendorId("DXR");
        schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
        schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);

        // Define fields in the schema
        schemaBuilder.AddSimpleField("FormatVersion", typeof(int));
        // Settings are stored as one JSON string, so adding or removing settings keys never
        // changes the schema layout.
        schemaBuilder.AddSimpleField("ProjectSettings", typeof(string));
        schemaBuilder.AddSimpleField("LastModified", typeof(string));
        schemaBuilder.AddSimpleField("LastModifiedBy", typeof(string));
        schemaBuilder.AddSimpleField("StorageId", typeof(Guid));

        // The finished schema's fields are fixed. Adding a field later needs a new GUID, or
        // existing projects will not match it.
        return schemaBuilder.Finish();
    }

    /// <summary>
    /// Gets the DataStorage for project settings in the document.
    /// </summary>
    public static DataStorage? FindSettingsStorage(Document doc, Schema schema)
    {
        // A null or closed document yields null, so callers treat it the same as a project with no
        // settings yet.
        if (doc == null || !doc.IsValidObject)
            return null;

        // Try to find existing DataStorage with our schema
        return new FilteredElementCollector(doc)
            .OfClass(typeof(DataStorage))
            .Cast<DataStorage>()
            .FirstOrDefault(ds => ds.GetEntity(schema).IsValid());
    }

    /// <summary>
    /// Creates a new DataStorage for project settings.
    /// </summary>
    /// <param name="doc">The document to create storage in.</param>
    /// <param name="schema">The schema to use.</param>
    /// <returns>The created or existing DataStorage element.</returns>
    public static DataStorage GetOrCreateSettingsStorage(Document doc, Schema schema)
    {
        // Only the first DataStorage carrying a valid entity of this schema is used, so a second
        // such element in the project would be ignored.
        var existing = FindSettingsStorage(doc, schema);
        if (existing != null)
            return existing;

        // Starting a Transaction fails when one is already open, so when the caller already has one
        // open the storage is created inside it instead.
        using var trans = doc.IsModifiable ? null : new Transaction(doc, "Create AXIS Project Settings Storage");
        trans?.Start();

        var storage = DataStorage.Create(doc);
        
        // Create initial entity with default values
        var entity = new Entity(schema);
        entity.Set<int>(schema.GetField("FormatVersion"), 1);
        // New storage starts with an empty JSON object, so the first read parses to an empty
        // settings object rather than null.
        entity.Set<string>(schema.GetField("ProjectSettings"), "{}");
        entity.Set<string>(schema.GetField("LastModified"), DateTime.UtcNow.ToString("O"));
        entity.Set<string>(schema.GetField("LastModifiedBy"), doc.Application.Username);
        // StorageId is set only here at creation; later writes leave it unchanged.
        entity.Set<Guid>(schema.GetField("StorageId"), Guid.NewGuid());

        storage.SetEntity(entity);
        trans?.Commit();

        return storage;
    }

    #endregion

    #region Settings CRUD Operations

    /// <summary>
    /// Retrieves the project settings JSON from the document.
    /// </summary>
    /// <param name="doc">The document to read settings from.</param>
    /// <returns>The project settings JSON string, or empty JSON if not found.</returns>
    public static string ReadSettingsJson(Document doc)
    {
        try
        {
            var schema = GetOrCreateSettingsSchema();
            var storage = FindSettingsStorage(doc, schema);

            // A project with no storage reads as "{}" and is not created here, so reading never
            // modifies the document.
            if (storage == null)
                return "{}";

            var entity = storage.GetEntity(schema);
            return entity.Get<string>(schema.GetField("ProjectSettings"));
        }
        catch (Exception)
        {
            // Any read failure is reported as an empty object, so callers cannot tell a corrupt or
            // unreadable store from an empty one.
            return "{}";
        }
    }

    /// <summary>
    /// Saves project settings JSON to the document.
    /// </summary>
    /// <param name="doc">The document to save settings to.</param>
    /// <param name="settingsJson">The JSON string to save.</param>
    public static void WriteSettingsJson(Document doc, string settingsJson)
    {
        try
        {
            var schema = GetOrCreateSettingsSchema();
            // When no storage exists yet, this creates it, using the caller's open transaction if
            // there is one.
            var storage = GetOrCreateSettingsStorage(doc, schema);

            // If a transaction is already open, use a SubTransaction inside it
            if (doc.IsModifiable)
            {
                using var subTrans = new SubTransaction(doc);
                subTrans.Start();

                // The entity is fetched, changed and set back because changes made to it only
                // reach the element through SetEntity.
                var entity = storage.GetEntity(schema);
                entity.Set<string>(schema.GetField("ProjectSettings"), settingsJson);
                entity.Set<string>(schema.GetField("LastModified"), DateTime.UtcNow.ToString("O"));
                entity.Set<string>(schema.GetField("LastModifiedBy"), doc.Application.Username);

                storage.SetEntity(entity);
                subTrans.Commit();
            }
            else
            {
                // No transaction is open, use a regular transaction
                using var trans = new Transaction(doc, "Save AXIS Project Settings");
                trans.Start();

                var entity = storage.GetEntity(schema);
                entity.Set<string>(schema.GetField("ProjectSettings"), settingsJson);
                entity.Set<string>(schema.GetField("LastModified"), DateTime.UtcNow.ToString("O"));
                entity.Set<string>(schema.GetField("LastModifiedBy"), doc.Application.Username);

                storage.SetEntity(entity);
                trans.Commit();
            }

            // Raise event after successful save
            var settings = ProjectSettingsData.FromJson(settingsJson);
            OnSettingsSaved(doc, settingsJson, settings);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Saves project settings from a ProjectSettings object to the document.
    /// </summary>
    public static void SaveSettings(Document doc, ProjectSettingsData settings)
    {
        try
        {
            // A null settings object is saved as "{}", which makes it act the same as
            // ResetSettings.
            string json = settings?.ToJsonString(JsonFormat.PrettyTabbed) ?? "{}";
            WriteSettingsJson(doc, json);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Retrieves project settings as a ProjectSettings object.
    /// </summary>
    public static ProjectSettingsData LoadSettings(Document doc)
    {
        try
        {
            string json = ReadSettingsJson(doc);
            // ReadSettingsJson already hides read errors, so this fallback to defaults covers only
            // JSON that fails to parse.
            return ProjectSettingsData.FromJson(json);
        }
        catch (Exception)
        {
            return ProjectSettingsData.GetDefault();
        }
    }
    
    /// <summary>
    /// Clears all project settings from the document.
    /// </summary>
    /// <param name="doc">The document to clear settings from.</param>
    public static void ResetSettings(Document doc)
    {
        try
        {
            // Reset writes an empty object rather than deleting the storage element, and it raises
            // the saved event like any other write.
            WriteSettingsJson(doc, "{}");
        }
        catch (Exception)
        {
            throw;
        }
    }
    
    #endregion
}
