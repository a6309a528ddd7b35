using System.Globalization;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

/// <summary>
/// Root of a project file; Order pins the header fields ahead of project and children in the
/// written JSON.
/// </summary>
public class SiteDesignerData
{
    
    [JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
    public long? FileVersion { get; set; }

    [JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
    public string FileType { get; set; }

    [JsonProperty("application", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
    public string Application { get; set; }
    
    [JsonProperty("project", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
    public Project Project { get; set; }

    [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
    public List<Child> Children { get; set; } = new();
    
    /// <summary>
    /// Converts this object into json
    /// </summary>
    /// <param name="path">Path to save json</param>
    public bool ToJson(string path, JsonFormat jsonFormat)
    {
        // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
        // existing file as it was.
        var tmp = path + ".tmp";
         
        // Create a new formatting settings to set the DateTimeFormat from the origin
        // from the planner of "2023-06-01T14:18:49.900484+02:00"
        // to "yyyy-MM-ddTHH:mm:ss.fffffffK"
        
        var jsonSerializer = new JsonSerializer
        {
               Converters = { 
                   new IsoDateTimeConverter()
                   {
                        // Seven fractional digits, and values are shifted to UTC, so a +02:00
                        // input is written with a Z suffix, e.g. 14:18:49.900484+02:00 becomes
                        // 12:18:49.9004840Z.
                        DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffffffK",
                        DateTimeStyles = System.Globalization.DateTimeStyles.AdjustToUniversal
                   } 
               },
               NullValueHandling = NullValueHandling.Ignore,
        };
        
        try
        {
               using var streamWriter = new IO.StreamWriter(tmp);
               using var jsonTextWriter = new JsonTextWriter(streamWriter);
               // Any other format leaves the writer's default, unindented output.
               switch (jsonFormat)
               {
                  case JsonFormat.Pretty:
                   {
                         jsonTextWriter.Formatting = Formatting.Indented;
                         // Indented output otherwise uses the writer's default indentation; four
                         // spaces are set explicitly.
                         jsonTextWriter.Indentation = 4;
                         break;
                   }
                  case JsonFormat.PrettyTabbed:
                   {
                         // Indentation count is not changed, so the writer's default count of tab
                         // characters is used per level.
                         jsonTextWriter.IndentChar = '\t';
                         jsonTextWriter.Formatting = Formatting.Indented;
                         break;
                   }
               }
               jsonSerializer.Serialize(jsonTextWriter, this);
        }
        catch(Exception e)
        {
               // Serialization or write errors are reported only through the return value; a
               // partially written .tmp file may remain.
               return false;
        }
        // Only then is an existing file removed; a failure to delete propagates to the caller
        // instead of returning false.
        if (IO.File.Exists(path))
         {
               try
               {
                     IO.File.Delete(path);
               }
               catch
               {
                     throw;
               }
         }
        IO.File.Move(tmp, path);
        return true;
    }
    
    /// <summary>
    /// Loads a SiteDesignerData
    /// </summary>
    /// <param name="path">Path to SiteDesignerData</param>
    /// <returns>Nullable Site Designer Data</returns>
    public static SiteDesignerData Load(string path)
    {
        // The thread culture is forced to en-US during parsing and restored afterwards; an
        // exception while reading or deserializing skips the restore.
        var currentCulture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-US"); // Hvis datafilen er korrupt, så kræsjer denne tråd. Det kan vi leve med.
        
        var file = new IO.FileInfo(path);
        if (!file.Exists)
        {
               CultureInfo.CurrentCulture = currentCulture;
               // A missing file yields null rather than an exception.
               return null;
        }
        var text = IO.File.ReadAllText(path);
        var siteDesignerData = JsonConvert.DeserializeObject<SiteDesignerData>(text, SerializerConfig.JsonSettings);
        
        CultureInfo.CurrentCulture = currentCulture;
        
        return siteDesignerData;
    }
    
    /// <summary>
    /// Converts SiteDesignerData from json
    /// </summary>
    public static SiteDesignerData FromJson(string json) => JsonConvert.DeserializeObject<SiteDesignerData>(json, SerializerConfig.JsonSettings);
}
