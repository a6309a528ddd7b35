/*
 * Plain settings holders for a site designer: recording settings, day spans, devices, images with
 * their geolocation, installation points and IPv4 settings. Decoder, Door, DoorStation and Encoder
 * derive from SettingsItem and are built from an existing SettingsItem by copying its twelve
 * shared members into the new object. A null source gives an object with only default values.
 * Installationpoint groups the image sensors, radars and speakers at one location, and DoorSide
 * lists the readers on one side of a Door. The only logic here is in the constructors and list
 * initializers.
 */
using System.Collections.Generic;
using System.Text;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Continuous
    {
        public double fps { get; set; }
        public Resolution resolution { get; set; }
        public double compression { get; set; }
        public string scheduleId { get; set; }
        public string videoEncoding { get; set; }
        /// <summary>
        /// The estimated bandwidth and storage are stored values only; nothing in this class
        /// derives them from fps, resolution or compression.
        /// </summary>
        public double estimatedBandwidthKbit { get; set; }
        public double estimatedStorageGB { get; set; }
        public bool averageBitrate { get; set; }
    }
    public class Day
    {
        /// <summary>
        /// Start and end are kept as strings, with no parsing and no check that start comes before
        /// end.
        /// </summary>
        public string start { get; set; }
        public string end { get; set; }
    }

    public class Decoder : SettingsItem
    {
        /// <summary>
        /// Copies the twelve members shared with SettingsItem one by one, so any other member of
        /// baseItem is not carried over. A null baseItem throws no error and leaves every member at
        /// its default.
        /// </summary>
        public Decoder(SettingsItem baseItem)
        {
            if (baseItem is null)
            { 
            }
            else
            {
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
            }
        }
    }

    public class Door : SettingsItem
    {
        /// <summary>
        /// The constructor never sets sideA or sideB, so both stay null until assigned and code
        /// that reads a side's readers must allow for that.
        /// </summary>
        public DoorSide sideA { get; set; }
        public DoorSide sideB { get; set; }
        /// <summary>
        /// Takes the same twelve members from baseItem as the Decoder constructor; a null baseItem
        /// leaves everything at its default.
        /// </summary>
        public Door(SettingsItem baseItem)
        {
            if (baseItem is null)
            {
            }
            else
            {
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
            }
        }
    }

    public class DoorSide
    {
        public bool rex { get; set; }
        /// <summary>
        /// Unlike the lists in Installationpoint, readers has no initializer and is null until set.
        /// </summary>
        public List<SettingsItem> readers { get; set; }
    }
    public class DoorStation : SettingsItem
    {
        /// <summary>
        /// Same member-by-member copy as the other device constructors; a null baseItem yields
        /// defaults only.
        /// </summary>
        public DoorStation(SettingsItem baseItem)
        {
            if (baseItem is null)
            { 
            }
            else
            { 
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
            }
        }
    }

    public class Encoder : SettingsItem
    {
        /// <summary>
        /// Same member-by-member copy as the other device constructors; a null baseItem yields
        /// defaults only.
        /// </summary>
        public Encoder(SettingsItem baseItem)
        {
            if (baseItem is null)
            { 
            }
            else
            {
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
            }
        }
    }

    public class Geolocation
    {
        public Position position { get; set; }
        public double width { get; set; }
        public double height { get; set; }
        public double angle { get; set; }
    }
    public class Image
    {
        /// <summary>
        /// Height and width here are integers, separate from the double width and height on
        /// geoLocation; nothing keeps the two pairs in step.
        /// </summary>
        public int height { get; set; }
        public Imagebounds imageBounds { get; set; }
        public int width { get; set; }
        public string key { get; set; }
        public Geolocation geoLocation { get; set; }
        public string image { get; set; }
    }

    public class Imagebounds
    {
        public Bottomright bottomRight { get; set; }
        public Topleft topLeft { get; set; }
    }

    public class Imagesensor
    {
        public int index { get; set; }
        public double targetDistance { get; set; }
        public double targetHeight { get; set; }
        public double rotation { get; set; }
        public double horizontalFov { get; set; }
        /// <summary>
        /// A double like horizontalFov, so a fractional vertical value in the input is kept.
        /// </summary>
        public double verticalFov { get; set; }
        public bool corridorFormat { get; set; }
    }

    public class Installationpoint
    {
        public double height { get; set; }
        public string id { get; set; }
        public string revision { get; set; }
        public Location location { get; set; }
        public string color { get; set; }
        public string itemId { get; set; }
        /// <summary>
        /// Each of the three lists starts empty, so a new Installationpoint can be enumerated or
        /// added to without a null check, unless a caller sets a list to null.
        /// </summary>
        public List<Imagesensor> imageSensors { get; set; } = new List<Imagesensor>();
        public List<Radar> radars { get; set; } = new List<Radar>();
        public List<Speaker> speakers { get; set; } = new List<Speaker>();
    }

    public class Ipv4
    {
        /// <summary>
        /// Addresses has no initializer and is null until set; none of these values is checked for
        /// format here.
        /// </summary>
        public string[] addresses { get; set; }
        public string subnetMask { get; set; }
        public string defaultRouter { get; set; }
    }
}
