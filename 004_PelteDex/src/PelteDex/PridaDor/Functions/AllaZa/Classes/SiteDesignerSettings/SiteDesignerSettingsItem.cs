/*
 * Wraps a SettingsItem and an optional product record for display and editing in a list or
 * property grid. Most properties read straight through to the wrapped item, while Name, Number,
 * RecordingScenario, DetailInfo, placement status and the Revit-origin flag are derived from it.
 * The wrapper subscribes to the product's change events and re-raises image changes as "Photo"
 * notifications, bumping a version counter each time. Speaker and SystemController build subclass
 * instances by copying fields from a base SettingsItem, and the remaining classes are plain
 * property bags.
 */
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using Microsoft.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
	public class SiteDesignerSettingsItem : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Copying the event to a local before the null check means a subscriber that detaches
		/// between the check and the call cannot cause a null invocation.
		/// </summary>
		private void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if( handler != null )
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
		public event PropertyChangedEventHandler PropertyChanged;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SettingsItem _SettingsItem;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _Selected;
		private TelnoBex.Classes.ProductNew _ProductNew;
		private int _PhotoVersion;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ModelAvailability _ModelAvailability = ModelAvailability.Unknown;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _HasUnavailableLens = false;

		public SiteDesignerSettingsItem(SettingsItem item, TelnoBex.Classes.ProductNew productNew)
		{
			this.SettingsItem = item;
			this.ProductNew = productNew;
		}

		/// <summary>
		/// Members marked Browsable(false) are hidden from a PropertyGrid, while unmarked public
		/// members such as Selected, Name and Accessories are shown.
		/// </summary>
		[Browsable(false)]
		public SettingsItem SettingsItem
		{
			get {return _SettingsItem;}
			set {_SettingsItem = value;}
		}

		public bool Selected
		{
			get {return _Selected;}
			set {_Selected = value;}
		}

		[Browsable(false)]
		public List<Networksetting> NetworkSettings => SettingsItem.networkSettings;

		[Browsable(false)]
		public string Id => SettingsItem.id;

		/// <summary>
		/// The setter writes into the wrapped item, which flips IsUnplaced and PlacingStatus, but
		/// no change notification is raised for any of them.
		/// </summary>
		public long? ElementId
		{
			get {return SettingsItem.ElementId;}
			set {SettingsItem.ElementId = value;}
		}

		[Browsable(false)]
		public string Revision => this.SettingsItem.revision;

		public string Name => SiteDesignerSettings.GetCameraName(this.SettingsItem);

		public string Number => SiteDesignerSettings.GetCameraNumber(this.SettingsItem);

		public string Description => this.SettingsItem.description;

		public string Notes => this.SettingsItem.notes;

		[Browsable(false)]
		public int Quantity => SettingsItem.quantity;

		public List<Accessory> Accessories => this.SettingsItem.accessories;

		[Browsable(false)]
		public String LinkedId => SettingsItem.linkedId;

		public MountingEnvironment Environment => SettingsItem.environment;

		public String ModelName => SettingsItem.modelName;

		public String ModelShortName  => SettingsItem.modelShortName;

		public String ProductVariantName => SettingsItem.productVariantName;

		public long? PiaId => SettingsItem.piaId;

		public String RecordingScenarioName => SettingsItem.recordingScenarioName;

		/// <summary>
		/// Falls back to the placeholder text when the scenario name is null or empty.
		/// </summary>
		public String RecordingScenario
		{
			get
			{
				if (!string.IsNullOrEmpty(RecordingScenarioName))
				{
					return RecordingScenarioName;
				}
				else
				{
					return "No name defined";
				}
			}
		}

		/// <summary>
		/// Only the environment name feeds this at present. With no environment or an empty name
		/// the list stays empty and string.Join returns "".
		/// </summary>
		public string DetailInfo
		{
			get
			{
				var parts = new List<string>();
				if (Environment != null && !string.IsNullOrEmpty(Environment.name))
					parts.Add(FormatCameraName(Environment.name));

				return string.Join(" ", parts);
			}
		}

		/// <summary>
		/// Turns mixed-case or delimited text into space-separated words with only the first letter
		/// capitalised. For example, "indoor_CEILING-mount" gains a space before 'C' (previous char
		/// '_') and becomes "indoor_ CEILING-mount". It then splits into indoor, CEILING and mount,
		/// and the result is "Indoor Ceiling Mount". Runs of capitals are never split, so
		/// "HDCamera" becomes "Hdcamera".
		/// </summary>
		private string FormatCameraName(string name)
		{
			if (string.IsNullOrWhiteSpace(name))
				return string.Empty;

			// Step 1: Insert spaces between CamelCase words
			var spaced = new StringBuilder();
			for (int i = 0; i < name.Length; i++)
			{
				char c = name[i];

				// The i > 0 check keeps a leading capital from getting a space in front of it.
				if (char.IsUpper(c) && i > 0)
				{
					char prev = name[i - 1];
					bool splitBefore =
						char.IsLower(prev) ||
						prev == ' ' ||
						prev == '_' ||
						prev == '-';

					if (splitBefore)
						spaced.Append(' ');
				}

				spaced.Append(c);
			}

			// Step 2: Split on space/underscore/hyphen
			var parts = spaced.ToString()
				.Split(new[] { ' ', '_', '-' }, StringSplitOptions.RemoveEmptyEntries);

			// A name made only of separators, such as "__-", passes the whitespace check but
			// yields no parts here.
			if (parts.Length == 0)
				return string.Empty;

			// Step 3: Capitalize only first letter of each part, lowercase rest
			var result = new StringBuilder();

			for (int i = 0; i < parts.Length; i++)
			{
				if (i > 0)
					result.Append(' ');

				var part = parts[i];
				if (part.Length > 0)
				{
					result.Append(char.ToUpperInvariant(part[0]));
					if (part.Length > 1)
						result.Append(part.Substring(1).ToLowerInvariant());
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Detaching from the old product before attaching to the new one stops a replaced product
		/// from still raising photo changes here. Reassigning the same instance leaves exactly one
		/// subscription.
		/// </summary>
		public TelnoBex.Classes.ProductNew ProductNew
		{
			get { return _ProductNew; }
			set
			{
				if (_ProductNew != null)
					_ProductNew.PropertyChanged -= ProductNew_PropertyChanged;

				_ProductNew = value;

				if (_ProductNew != null)
					_ProductNew.PropertyChanged += ProductNew_PropertyChanged;

				// Only "Photo" is raised here, and PhotoVersion is not incremented.
				RaisePropertyChanged("Photo");
			}
		}

		public int PhotoVersion
		{
			get { return _PhotoVersion; }
			private set
			{
				_PhotoVersion = value;
				RaisePropertyChanged("PhotoVersion");
			}
		}

		/// <summary>
		/// PhotoVersion is incremented first, which raises its own notification, and then "Photo"
		/// is raised. Each product image change therefore produces two notifications, and bindings
		/// watching the version see a new value even if the image reference is unchanged.
		/// </summary>
		public void RaisePhotoChanged()
		{
			PhotoVersion += 1;
			RaisePropertyChanged("Photo");
		}

		private void ProductNew_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Every other product property change is ignored.
			if (e.PropertyName == "ImageInternal")
				RaisePhotoChanged();
		}

		public Image Photo
		{
			get { return ProductNew?.ImageInternal; }
		}

		public bool IsUnplaced
		{
			get { return !SettingsItem.ElementId.HasValue; }
		}

		public PlacementStatus PlacingStatus
		{
			get
			{
				return IsUnplaced
					? PlacementStatus.NotPlaced
					: PlacementStatus.Placed;
			}
		}

		public ModelAvailability ModelAvailability
		{
			get => _ModelAvailability;
			set { _ModelAvailability = value;}
		}

		public bool HasUnavailableLens
		{
			get => _HasUnavailableLens;
			set { _HasUnavailableLens = value; }
		}

		/// <summary>
		/// The test is an ordinal, case-sensitive prefix match on "(const)", and a null linkedId
		/// yields false.
		/// </summary>
		public bool IsRevitOrigin
		{
			get
			{
				var linkedId = SettingsItem.linkedId;

				return linkedId != null && linkedId.StartsWith("(const)", StringComparison.Ordinal);
			}
		}

		/// <summary>
		/// The message appears only when a product exists but has no image. With no product at all,
		/// or with an image present, the tooltip is empty.
		/// </summary>
		public string PhotoTooltip
		{
			get
			{
				if (Photo == null && ProductNew != null)
				{
					return "Failed to fetch image. Check internet connection.";
				}
				return string.Empty;
			}
		}

	}

	/// <summary>
	/// When baseItem is null the constructor returns early and every field keeps its default.
	/// Otherwise the list fields are assigned by reference, so networkSettings and accessories are
	/// the same list instances as the base item's.
	/// </summary>
	public class Speaker : SettingsItem
	{
		public Speaker(SettingsItem baseItem)
		{
			if (baseItem == null) return;

			this.id = baseItem.id;
			this.linkedId = baseItem.linkedId;
			this.revision = baseItem.revision;
			this.description = baseItem.description;
			this.name = baseItem.name;
			this.notes = baseItem.notes;
			this.quantity = baseItem.quantity;
			this.networkSettings = baseItem.networkSettings;
			this.modelName = baseItem.modelName;
			this.modelShortName = baseItem.modelShortName;
			this.productVariantName = baseItem.productVariantName;
			this.piaId = baseItem.piaId;
			this.accessories = baseItem.accessories;
			this.environment = baseItem.environment;
			this.recordingScenarioName = baseItem.recordingScenarioName;
			this.ElementId = baseItem.ElementId;
		}

		/// <summary>
		/// Newtonsoft serialises members in ascending Order, so these two are written after members
		/// with lower Order values.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(Order = 100)]
		public double installationHeight { get; set; }
		[Newtonsoft.Json.JsonProperty(Order = 101)]
		public List<string> zones { get; set; } = new List<string>();
	}

	public class Storage
	{
		public double retentionTime { get; set; }
	}

	/// <summary>
	/// Performs the same field copy as Speaker, with the same early return on null, and adds no
	/// extra members.
	/// </summary>
	public class SystemController : SettingsItem
	{
		public SystemController(SettingsItem baseItem)
		{
			if (baseItem == null) return;

			this.id = baseItem.id;
			this.linkedId = baseItem.linkedId;
			this.revision = baseItem.revision;
			this.description = baseItem.description;
			this.name = baseItem.name;
			this.notes = baseItem.notes;
			this.quantity = baseItem.quantity;
			this.networkSettings = baseItem.networkSettings;
			this.modelName = baseItem.modelName;
			this.modelShortName = baseItem.modelShortName;
			this.productVariantName = baseItem.productVariantName;
			this.piaId = baseItem.piaId;
			this.accessories = baseItem.accessories;
			this.environment = baseItem.environment;
			this.recordingScenarioName = baseItem.recordingScenarioName;
			this.ElementId = baseItem.ElementId;
		}
	}

	/// <summary>
	/// Each day holds its own array type, and any day left unset stays null rather than empty.
	/// </summary>
	public class Timedata
	{
		public Monday[] monday { get; set; }
		public Tuesday[] tuesday { get; set; }
		public Wednesday[] wednesday { get; set; }
		public Thursday[] thursday { get; set; }
		public Friday[] friday { get; set; }
		public Saturday[] saturday { get; set; }
		public Sunday[] sunday { get; set; }
	}

	public class Zipstream
	{
		public double gopDefault { get; set; }
		public double gopMax { get; set; }
		public string gopMode { get; set; }
		public string fpsMode { get; set; }
		public double zipStrength { get; set; }
		public string profile { get; set; }
		public bool useProjectSetting { get; set; }
		public double minDynamicFps { get; set; }
	}

	public class Zone
	{
		public string id { get; set; }
		public string revision { get; set; }
		public string name { get; set; }
	}

}
