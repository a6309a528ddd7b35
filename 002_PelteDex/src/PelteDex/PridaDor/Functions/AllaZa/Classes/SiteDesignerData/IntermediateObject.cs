/*
 * Defines JSON data shapes for camera settings, read and written with Newtonsoft.Json: a Camera
 * holds a CameraFilter, a profile name and an optional override, while Accessory and Audio hold a
 * category or a pair of flags. Every property is left out of the JSON when null, so the nullable
 * value types let unset values disappear from the output instead of being written as false or
 * zero.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
public class Accessory
{
		[JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
		public string Category { get; set; }
	}

public class Audio
{
		[JsonProperty("liveViewEnabled", NullValueHandling = NullValueHandling.Ignore)]
		public bool? LiveViewEnabled { get; set; }
		
		[JsonProperty("recordingEnabled", NullValueHandling = NullValueHandling.Ignore)]
		public bool? RecordingEnabled { get; set; }
	}

public class Camera
{
	/// <summary>
	/// Starts as an empty filter, so a new Camera writes a filter object unless this is set to
	/// null; reading a JSON null keeps the empty filter because nulls are ignored.
	/// </summary>
	[JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
	public CameraFilter Filter { get; set; } = new CameraFilter();
	
		[JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
		public string AssociatedProfile { get; set; }
		
	[JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
	public ProfileOverride ProfileOverride { get; set; }
	}

	public class CameraFilter
	{
	/// <summary>
	/// Defaults to an empty list, so it is written as an empty array rather than omitted.
	/// </summary>
	[JsonProperty("lightConditions", NullValueHandling = NullValueHandling.Ignore)]
	public List<string> LightConditions { get; set; } = new List<string>();
	
		[JsonProperty("corridorFormat", NullValueHandling = NullValueHandling.Ignore)]
		public bool? CorridorFormat { get; set; }
	
		[JsonProperty("distanceToTarget", NullValueHandling = NullValueHandling.Ignore)]
		public long? DistanceToTarget { get; set; }
		
	[JsonProperty("cameraTypes", NullValueHandling = NullValueHandling.Ignore)]
	public List<object> CameraTypes { get; set; } = new List<object>();
	
		[JsonProperty("horizontalFov", NullValueHandling = NullValueHandling.Ignore)]
		public long? HorizontalFov { get; set; }
		
		[JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
		public double? InstallationHeight { get; set; }
		
		[JsonProperty("pixelDensity", NullValueHandling = NullValueHandling.Ignore)]
		public int? PixelDensity { get; set; }
		
		[JsonProperty("targetHeight", NullValueHandling = NullValueHandling.Ignore)]
		public double? TargetHeight { get; set; }
		
		[JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
		public bool? Outdoor { get; set; }
		}
}
