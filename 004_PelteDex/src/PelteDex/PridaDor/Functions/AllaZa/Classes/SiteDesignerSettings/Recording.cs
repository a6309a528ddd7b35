/*
 * Recording settings grouping continuous, motion, live, storage, audio and zipstream parts with a
 * sensor type and scenario.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Recording
{
    public Continuous continuous { get; set; }

    public Motion motion { get; set; }

    /// <summary>
    /// Typed object, so any JSON value shape can be held here.
    /// </summary>
    public object live { get; set; }

    public Storage storage { get; set; }

    public Audio audio { get; set; }

    public Zipstream zipstream { get; set; }

    public string sensorType { get; set; }

    public string scenario { get; set; }
}
