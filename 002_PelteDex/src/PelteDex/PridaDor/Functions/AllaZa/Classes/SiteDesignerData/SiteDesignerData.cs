using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;




/// <summary>
/// Root of a site-plan file. The Order values fix the key order on save, with fileVersion first and
/// children last.
/// </summary>
public class SiteDesignerData
{
    [global::Newtonsoft.Json.JsonProperty("fileVersion", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore, Order = 1)]
    public long? FileVersion { get; set; }
    [global::Newtonsoft.Json.JsonProperty("fileType", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore, Order = 2)]
    public string FileType { get; set; }
    [global::Newtonsoft.Json.JsonProperty("application", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore, Order = 3)]
    public string Application { get; set; }
    [global::Newtonsoft.Json.JsonProperty("project", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore, Order = 4)]
    public Project Project { get; set; }
    [global::Newtonsoft.Json.JsonProperty("children", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore, Order = 5)]
    public List<Child> Children { get; set; } = new List<Child>() { };




    #region FILE FROM JSON METHODS

    /// <summary>
    /// Writes the JSON data to a file at the specified path.
    /// </summary>
    /// <param name="path">The path where the file should be written.</param>
    /// <returns>True if the file was successfully written, false otherwise.</returns>
    public bool ToJson(string path, JsonFormat jsonFormat)
    {
        // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
        // existing file as it was.
        string tmp = path + ".tmp";
        Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
        // Dates are shifted to UTC and written with millisecond precision, for example
        // 2024-05-01T08:30:00.000Z.
        serializer.Converters.Add(new IsoDateTimeConverter() { DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ", DateTimeStyles = DateTimeStyles.AdjustToUniversal });
        serializer.NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore;
        try
        {
            // StreamWriter creates the file or overwrites it and writes UTF-8.
            using (StreamWriter sw = new StreamWriter(tmp))
            using (Newtonsoft.Json.JsonTextWriter writer = new Newtonsoft.Json.JsonTextWriter(sw))
            {
                // Any other format value leaves the writer's default of no indentation, which
                // gives compact JSON.
                switch (jsonFormat)
                {
                    case JsonFormat.Pretty:
                        writer.Formatting = Newtonsoft.Json.Formatting.Indented;
                        writer.Indentation = 4;
                        break;
                    case JsonFormat.PrettyTabbed:
                        // With tab indentation, Newtonsoft's default of two indent characters per
                        // level still applies, so each level adds two tabs.
                        writer.IndentChar = '\t';
                        writer.Formatting = Newtonsoft.Json.Formatting.Indented;
                        break;
                }
                serializer.Serialize(writer, this);
            }
        }
        catch
        {
            return false;
        }
        // Only then is an existing file deleted; if the delete fails, the exception is rethrown to
        // the caller, not turned into false.
        if (File.Exists(path))
        {
            try
            {
                File.Delete(path);
            }
            catch
            {
                throw;
            }
        }
        File.Move(tmp, path);
        return true;
    }

    #endregion

    #region SERIALIZE METHODS

    /// <summary>
    /// Loads the site designer data from JSON file at the specified path.
    /// </summary>
    /// <param name="path">The path to the file to load.</param>
    /// <returns>The deserialized SiteDesignerData object, or null if the file does not exist.</returns>
    public static SiteDesignerData Load(string path)
    {
        // The current culture is switched to en-US while loading and restored on every path,
        // also when ReadAllText or deserialization throws.
        var originalCulture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        try
        {
            FileInfo fileInfo = new FileInfo(path);
            if (!fileInfo.Exists)
            {
                return null;
            }
            string json = System.IO.File.ReadAllText(path);
            // Deserializes with JsonConfig.SerializerSettings, not with the serializer settings used
            // by ToJson.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SiteDesignerData>(json, JsonConfig.SerializerSettings);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = originalCulture;
        }
    }

    /// <summary>
    /// Does not change the culture, unlike Load.
    /// </summary>
    public static SiteDesignerData FromJson(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<SiteDesignerData>(json, JsonConfig.SerializerSettings);
    #endregion
}
