/*
 * Bundles continuous, motion, live, storage, audio and zipstream settings with a sensor type and a
 * scenario name; live has no specific type.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Recording
{
    public Continuous continuous { get; set; }

    public Motion motion { get; set; }

    public object live { get; set; }

    public Storage storage { get; set; }

    public Audio audio { get; set; }

    public Zipstream zipstream { get; set; }

    public string sensorType { get; set; }

    public string scenario { get; set; }
}
