/*
 * Keeps one JSON settings payload per Revit project on a DataStorage element through Extensible
 * Storage. The schema is found by its fixed GUID, or built once if missing. Reads fall back to
 * "{}" and never create the element. Writes create the element if needed, set the payload inside
 * the caller's open transaction or a new one, and then notify subscribers. Subscribers are added
 * and removed through the Add/Remove methods.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.Linq;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;

internal static class ProjectSettingsStore
{
    /// <summary>
    /// Private so that callers can only subscribe or unsubscribe through the two methods below; it
    /// is raised with a null sender because the class is static.
    /// </summary>
    private static event EventHandler<ProjectSettingsSavedEventArgs>? ProjectSettingsSaved;

    public static void AddProjectSettingsSaved(EventHandler<ProjectSettingsSavedEventArgs> handler)
    {
        ProjectSettingsSaved += handler;
    }

    public static void RemoveProjectSettingsSaved(EventHandler<ProjectSettingsSavedEventArgs> handler)
    {
        ProjectSettingsSaved -= handler;
    }

    /// <summary>
    /// Axis Extensible Storage delilinin tanitimi icin benzersiz guild
    /// </summary>
    public static Schema GetOrCreateSchema()
    {
        var schemaGuid = new Guid("687b7823-6ce8-47fd-9781-f6616db91066");
        // Schema.Lookup finds a schema already registered in the session, so the builder below
        // runs only the first time; the field names and types must stay the same as the stored
        // data.
        var existing = Schema.Lookup(schemaGuid);
        if (existing != null) return existing;

        var sb = new SchemaBuilder(schemaGuid);
        sb.SetSchemaName("AxisProjectSettings");
        sb.SetVendorId("BriviLio");
        sb.SetReadAccessLevel(AccessLevel.Public); //veri belgesindeki ProjectSchet yapisinin kurulum adimlari
        sb.SetWriteAccessLevel(AccessLevel.Public);
        sb.AddSimpleField("Version", typeof(int));
        sb.AddSimpleField("JsonPayload", typeof(string));
        sb.AddSimpleField("LastUpdated", typeof(string));
        sb.AddSimpleField("LastUpdatedBy", typeof(string));
        sb.AddSimpleField("CorrelationId", typeof(Guid));

        return sb.Finish();
    }
    /// <summary>
    /// DataStorage elemanini bulur
    /// </summary>
    public static DataStorage? FindDataStorage(Document doc, Schema schema)
    {
        // A null or closed document gives null, not an exception; if several elements carry this
        // schema, the first one the collector yields is used.
        if (doc == null || !doc.IsValidObject) return null;
        return new FilteredElementCollector(doc)
            .OfClass(typeof(DataStorage))
            .Cast<DataStorage>()
            .FirstOrDefault(ds => ds.GetEntity(schema).IsValid());
    }

    /// <summary>
    /// DataStorage elemani bulunamadıginda, transaction ile olusturma
    /// </summary>

    public static DataStorage GetOrCreateDataStorage(Document doc, Schema schema)
    {
        var existing = FindDataStorage(doc, schema);
        if (existing != null) return existing;

        // If IsModifiable is true, an outer transaction is already open, so t stays null and the
        // element is created inside the caller's transaction; `using` and `?.` both accept the
        // null.
        using var t = doc.IsModifiable ? null : new Transaction(doc, "AxisProjectSettings - OlusturmaIslemi");
        t?.Start();
        var ds = DataStorage.Create(doc);
        var entity = new Entity(schema);
        // A new entity starts at Version 1 with an empty JSON object, so a read straight after
        // creation returns "{}".
        entity.Set("Version", 1);
        entity.Set("JsonPayload", "{}");
        entity.Set("LastUpdated", DateTime.UtcNow.ToString(ProjectSettingsData.DATE_FORMAT));
        entity.Set("LastUpdatedBy", doc.Application.Username);
        entity.Set("CorrelationId", Guid.NewGuid());
        ds.SetEntity(entity);
        t?.Commit();
        return ds;
    }
    public static string ReadProjectSettingsJson(Document doc)
    {
        try
        {
            var schema = GetOrCreateSchema();
            var ds = FindDataStorage(doc, schema);
            // A missing storage element, or any exception during the read, gives "{}", so loading
            // never changes the document.
            if (ds == null) return "{}";
            var entity = ds.GetEntity(schema);
            return entity.Get<string>("JsonPayload");
        }
        catch (Exception)
        {
            return "{}";
        }
    }

    public static void WriteProjectSettingsJson(Document doc, string json)
    {
        var schema = GetOrCreateSchema();
        // When no transaction is open, this may commit its own creation transaction before the
        // write transaction below starts.
        var ds = GetOrCreateDataStorage(doc, schema);
        try
        {
            bool insideTripleTransactionGroup = doc.IsModifiable;
            if (insideTripleTransactionGroup)
            {
                // A SubTransaction needs an open transaction; its changes commit or roll back
                // together with the caller's outer transaction.
                using var subTx = new SubTransaction(doc);
                subTx.Start();
                var entity = ds.GetEntity(schema);
                // Only the payload and the audit fields change here; Version and CorrelationId
                // keep the values set at creation.
                entity.Set<string>(schema.GetField("JsonPayload"), json);
                entity.Set<string>(schema.GetField("LastUpdated"), DateTime.UtcNow.ToString(ProjectSettingsData.DATE_FORMAT));
                entity.Set<string>(schema.GetField("LastUpdatedBy"), doc.Application.Username);
                ds.SetEntity(entity);
                subTx.Commit();
            }
            else
            {
                using var t = new Transaction(doc, "WriteProjectSettings");
                t.Start();
                var entity = ds.GetEntity(schema);
                entity.Set<string>(schema.GetField("JsonPayload"), json);
                entity.Set<string>(schema.GetField("LastUpdated"), DateTime.UtcNow.ToString(ProjectSettingsData.DATE_FORMAT));
                entity.Set<string>(schema.GetField("LastUpdatedBy"), doc.Application.Username);
                ds.SetEntity(entity);
                t.Commit();
            }

            // Subscribers are notified only after the change is committed, and they get both the
            // raw JSON and the parsed object.
            var settings = ProjectSettingsData.FromJson(json);
            FireSettingsSaved(doc, json, settings);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>Settings saved event'ini fırlatır — tüm hatalar sessizce yutulur.</summary>
    private static void FireSettingsSaved(Document doc, string json, ProjectSettingsData settings)
    {
        try
        {
            // An unsaved document can have an empty PathName; Title falls back to "" only when doc
            // is null.
            var args = new ProjectSettingsSavedEventArgs(
                doc?.Title ?? "", doc?.PathName, json, settings);
            // If a handler throws, the handlers after it in the invocation list do not run, and
            // the catch below discards the exception.
            ProjectSettingsSaved?.Invoke(null, args);
        }
        catch (Exception)
        {
            //event handlerı bagli degilse veya hatayla fırlatıldıysa kullaniciyi etkilemesin.   
        }
    }

    public static void SaveProjectSettings(Document doc, ProjectSettingsData settings)
    {
        try
        {
            // A null settings object writes "{}", which gives the same result as
            // ClearProjectSettings.
            string json = settings?.ToJsonString(JsonFormat.PrettyTabbed) ?? "{}";
            WriteProjectSettingsJson(doc, json);
        }
        catch (Exception)
        {
            throw;
        }
    }

    public static ProjectSettingsData LoadProjectSettings(Document doc)
    {
        try
        {
            string json = ReadProjectSettingsJson(doc);
            // A parse failure returns the defaults, so callers always get a usable object.
            return ProjectSettingsData.FromJson(json);
        }
        catch (Exception)
        {
            return ProjectSettingsData.GetDefault();
        }
    }

    public static void ClearProjectSettings(Document doc)
    {
        try
        {
            // Clearing overwrites the payload and keeps the storage element; subscribers are still
            // notified with "{}".
            string json = "{}";
            WriteProjectSettingsJson(doc, json);
        }
        catch (Exception)
        {
            throw;
        }
    }
}
