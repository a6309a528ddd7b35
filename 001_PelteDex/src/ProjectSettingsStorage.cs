using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System.Linq;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Core.Services;

/// <summary>
/// Manages project-specific settings using Revit's Extensible Storage
/// </summary>
internal static class ProjectSettingsStorage
{
    /// <summary>
    /// Handlers are invoked with a null sender because the class is static.
    /// </summary>
    private static EventHandler<ProjectSettingsSavedEventArgs> _projectSettingsSaved;
    
    /// <summary>
    /// Subscribe to project settings saved events
    /// </summary>
    public static void AddProjectSettingsSaved(EventHandler<ProjectSettingsSavedEventArgs> eventHandler)
    {
        _projectSettingsSaved += eventHandler;
    }
    
    /// <summary>
    /// Unsubscribe from project settings saved events
    /// </summary>
    public static void RemoveProjectSettingsSaved(EventHandler<ProjectSettingsSavedEventArgs> eventHandler)
    {
        _projectSettingsSaved -= eventHandler;
    }
    
    /// <summary>
    /// Trigger the project settings saved event
    /// </summary>
    private static void TriggerProjectSettingsSaved(Document document, string jsonSettings, ProjectSettingsData settingsData)
    {
        try
        {
            var args = new ProjectSettingsSavedEventArgs(
                document?.Title ?? "Unknown", 
                document?.PathName, 
                jsonSettings, 
                settingsData);
            // An exception thrown by any handler is swallowed, and the remaining handlers in the
            // chain are skipped.
            _projectSettingsSaved?.Invoke(null, args);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Gets the project settings schema
    /// </summary>
    public static Schema GetOrCreateSchema()
    {
        // The schema GUID must stay stable across releases, because existing models find their
        // stored settings only by this id.
        var schemaId = new Guid("8F8E3A6C-2C6D-4B8E-9A1A-0A00040D2025");

        // Try to get existing schema
        var existingSchema = Schema.Lookup(schemaId);
        if (existingSchema != null)
        {
            return existingSchema;
        }

        // Create new schema
        var schemaBuilder = new SchemaBuilder(schemaId);
        schemaBuilder.SetSchemaName("AllaZaSettings");
        // Revit requires a vendor id when building a schema. Public access lets other add-ins read
        // and write these fields.
        schemaBuilder.SetVendorId("AXIS");
        schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
        schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);

        // Add fields to the schema
        schemaBuilder.AddSimpleField("SchemaVersion", typeof(int));
        // Only this field carries the settings. The other fields are bookkeeping written next to
        // it.
        schemaBuilder.AddSimpleField("SettingsJson", typeof(string));
        schemaBuilder.AddSimpleField("LastModified", typeof(string));
        schemaBuilder.AddSimpleField("ModifiedBy", typeof(string));
        schemaBuilder.AddSimpleField("ProjectId", typeof(Guid));

        return schemaBuilder.Finish();
    }

    /// <summary>
    /// Finds the existing data storage element for project settings
    /// </summary>
    public static DataStorage FindDataStorage(Document document, Schema schema)
    {
        if (document == null || !document.IsValidObject)
        {
            return null;
        }

        // Try to find existing data storage
        var collector = new FilteredElementCollector(document)
            .OfClass(typeof(DataStorage));

        // Returns the first DataStorage that holds an entity of this schema. If several exist, the
        // others are ignored.
        return collector.Cast<DataStorage>()
            .FirstOrDefault(ds => ds.GetEntity(schema).IsValid());
    }

    /// <summary>
    /// Gets or creates the data storage element for project settings
    /// </summary>
    public static DataStorage GetOrCreateDataStorage(Document document, Schema schema)
    {
        // Creating the element uses a transaction of its own, unless one is already open on the
        // document, in which case the element is created within that one.
        var existingStorage = FindDataStorage(document, schema);

        if (existingStorage != null)
        {
            return existingStorage;
        }

        // Create new data storage element
        using (var trans = document.IsModifiable ? null : new Transaction(document, "Create Project Settings Storage"))
        {
            trans?.Start();
            
            var dataStorage = DataStorage.Create(document);
            var entity = new Entity(schema);
            
            // Set initial values
            entity.Set("SchemaVersion", 1);
            entity.Set("SettingsJson", string.Empty);
            // The round-trip "O" format keeps the UTC marker and full precision, so the string
            // parses back exactly.
            entity.Set("LastModified", DateTime.UtcNow.ToString("O"));
            entity.Set("ModifiedBy", document.Application.Username);
            entity.Set("ProjectId", Guid.NewGuid());

            dataStorage.SetEntity(entity);
            
            trans?.Commit();
            
            return dataStorage;
        }
    }

    /// <summary>
    /// Gets project settings for the specified document
    /// </summary>
    public static string ReadProjectSettingsJson(Document document)
    {
        try
        {
            var schema = GetOrCreateSchema();
            // Reading never creates storage. A model without settings returns an empty string and
            // stays unmodified.
            var dataStorage = FindDataStorage(document, schema);
            
            if (dataStorage != null)
            {
                var entity = dataStorage.GetEntity(schema);
                return entity.Get<string>("SettingsJson");
            }
            
            return string.Empty;
        }
        catch (Exception ex)
        {
            return string.Empty;
        }
    }

    public static void WriteProjectSettingsJson(Document document, string jsonSettings)
    {
        // Get schema without transaction
        var schema = GetOrCreateSchema();
        // If the storage element does not exist yet, it is created before the settings are
        // written, in its own transaction unless an outer one is already open.
        var dataStorage = GetOrCreateDataStorage(document, schema);

        try
        {
            // An open outer transaction leaves the document modifiable. In that case a
            // SubTransaction is used, because starting a second Transaction would fail.
            bool inLargerTransaction = document.IsModifiable;
            if (inLargerTransaction)
            {
                // Use a sub-transaction if we're already in a transaction
                using (var trans = new SubTransaction(document))
                {
                    trans.Start();
                    var entity = dataStorage.GetEntity(schema);
                    entity.Set("SettingsJson", jsonSettings);
                    entity.Set("LastModified", DateTime.UtcNow.ToString("O"));
                    entity.Set("ModifiedBy", document.Application.Username);
                    dataStorage.SetEntity(entity);
                    trans.Commit();
                }
            }
            else
            {
                // Start our own transaction if we're not in one already
                using (var trans = new Transaction(document, "Save AllaZa Settings"))
                {
                    trans.Start();
                    var entity = dataStorage.GetEntity(schema);
                    entity.Set("SettingsJson", jsonSettings);
                    entity.Set("LastModified", DateTime.UtcNow.ToString("O"));
                    entity.Set("ModifiedBy", document.Application.Username);
                    dataStorage.SetEntity(entity);
                    trans.Commit();
                }
            }
            
            // The saved event fires only after the commit has succeeded. A parse error here
            // propagates to the caller even though the data is already saved.
            var settingsData = ProjectSettingsData.FromJson(jsonSettings);
            TriggerProjectSettingsSaved(document, jsonSettings, settingsData);
        }
        catch (Exception ex)
        {
            throw;
        }
    }
    
    public static void SaveProjectSettings(Document document, ProjectSettingsData settings)
    {
        try
        {
            // Null settings are stored as an empty string, the same value that
            // ResetProjectSettings writes.
            var jsonSettings = settings?.ToJsonString(JsonFormat.PrettyTabbed) ?? string.Empty;
            
            // Save project settings
            WriteProjectSettingsJson(document, jsonSettings);
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    public static ProjectSettingsData LoadProjectSettings(Document document)
    {
        try
        {
            var jsonSettings = ReadProjectSettingsJson(document);
            return ProjectSettingsData.FromJson(jsonSettings);
        }
        catch (Exception ex)
        {
            // Anything that cannot be parsed falls back to the defaults. Whether an empty string
            // reaches this point depends on what FromJson does with it.
            return ProjectSettingsData.GetDefault();
        }
    }
    
    /// <summary>
    /// Clears all project settings
    /// </summary>
    public static void ResetProjectSettings(Document document)
    {
        try
        {
            // Set an empty configuration to clear all settings. The storage element is kept and
            // only the settings field is emptied.
            WriteProjectSettingsJson(document, string.Empty);
        }
        catch (Exception ex)
        {
            throw; // Re-throw to let caller handle
        }
    }
}
