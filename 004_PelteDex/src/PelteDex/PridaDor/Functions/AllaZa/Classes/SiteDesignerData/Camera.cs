/*
 * Describes a camera by its filter settings, an optional profile name and an optional override;
 * null members are omitted from JSON.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
public class Camera
{
    public Camera()
    {
    }

    /// <summary>
    /// A JSON null for filter is skipped, so the preset empty filter stays.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("filter", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public CameraFilter Filter { get; set; } = new CameraFilter();

    [Newtonsoft.Json.JsonProperty("associatedProfile", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string AssociatedProfile { get; set; }

    [Newtonsoft.Json.JsonProperty("profileOverride", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public ProfileOverride ProfileOverride { get; set; }
}
