/*
 * Holds two flags saying whether audio is enabled for live view and for recording.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Audio
{
	public bool liveViewEnabled { get; set; }

	public bool recordingEnabled { get; set; }
}
