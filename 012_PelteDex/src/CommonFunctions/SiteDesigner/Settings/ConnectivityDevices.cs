using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{

    public class ConnectivityDevices : SettingsItem // Inheriting from the base class
    {
        /// <summary>
        /// Same copy pattern as the other device records: the shared fields come from the generic
        /// item, and a null item returns early and leaves all defaults. Fields not listed here are
        /// not carried over.
        /// </summary>
        public ConnectivityDevices(SettingsItem baseItem)
        {
            if (baseItem == null) return;

            // Assign properties from the base class
            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings; // Get NetworkSettings from the base class
            this.modelName = baseItem.modelName; // Get model name from the base class
            this.modelShortName = baseItem.modelShortName; // Get short model name from the base class
            this.productVariantName = baseItem.productVariantName; // Get product variant name from the base class
            this.piaId = baseItem.piaId; // Get PIA ID from the base class
        }
    }

    public class Continuous
    {
        public double fps { get; set; }// Frames per second for continuous recording
        public Resolution resolution { get; set; }
        public double compression { get; set; } // Compression level for continuous recording
        public string scheduleId { get; set; } // Schedule ID for continuous recording
        public string videoEncoding { get; set; } // Video encoding format
        public double estimatedBandwidthKbit { get; set; } // Estimated bandwidth in Kbit
        public double estimatedStorageGB { get; set; } // Estimated storage in GB
        public bool averageBitrate { get; set; } // Whether to use average bitrate
    }

    /// <summary>
    /// Start and end are kept as strings, and no time format is checked here.
    /// </summary>
    public class Day
    {
        public string start { get; set; } // Start time for the day
        public string end { get; set; } // End time for the day
    }




    public class Decoder : SettingsItem // Inheriting from the base class
    {
        /// <summary>
        /// Copies the shared fields of a generic item. A null item leaves every field at its
        /// default.
        /// </summary>
        public Decoder(SettingsItem baseItem)
        {
            if (baseItem == null) return;

            // Assign properties from the base class
            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings; // Get NetworkSettings from the base class
            this.modelName = baseItem.modelName; // Get model name from the base class
            this.modelShortName = baseItem.modelShortName; // Get short model name from the base class
            this.productVariantName = baseItem.productVariantName; // Get product variant name from the base class
            this.piaId = baseItem.piaId; // Get PIA ID from the base class
        }
    }

    public class Door : SettingsItem // Inheriting from the base class
    {
        /// <summary>
        /// Copies the shared fields of a generic item. sideA and sideB are not set here and stay
        /// null until assigned.
        /// </summary>
        public Door(SettingsItem baseItem)
        {
            if (baseItem == null) return;

            // Assign properties from the base class
            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings; // Get NetworkSettings from the base class
            this.modelName = baseItem.modelName; // Get model name from the base class
            this.modelShortName = baseItem.modelShortName; // Get short model name from the base class
            this.productVariantName = baseItem.productVariantName; // Get product variant name from the base class
            this.piaId = baseItem.piaId; // Get PIA ID from the base class
        }

        /// <summary>
        /// Either side may be null, so check it before reading rex or readers.
        /// </summary>
        public DoorSide sideA { get; set; } // First side of the door
        public DoorSide sideB { get; set; } // Second side of the door

    }

    public class DoorSide
    {
        public bool rex { get; set; } // Indicates if the door is equipped with a request-to-exit device
        /// <summary>
        /// This list has no initializer, unlike the other lists here, so it is null until assigned.
        /// Check it before iterating.
        /// </summary>
        public List<SettingsItem> readers { get; set; } // List of readers associated with the door
    }

    public class DoorStation : SettingsItem // Inheriting from the base class
    {
        /// <summary>
        /// Same copy pattern. A null item returns early and leaves the defaults.
        /// </summary>
        public DoorStation(SettingsItem baseItem)
        {
            if (baseItem == null) return;

            // Assign properties from the base class
            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings; // Get NetworkSettings from the base class
            this.modelName = baseItem.modelName; // Get model name from the base class
            this.modelShortName = baseItem.modelShortName; // Get short model name from the base class
            this.productVariantName = baseItem.productVariantName; // Get product variant name from the base class
            this.piaId = baseItem.piaId; // Get PIA ID from the base class
        }
    }

    public class Encoder : SettingsItem // Inheriting from the base class
    {
        /// <summary>
        /// Same copy pattern. A null item returns early and leaves the defaults.
        /// </summary>
        public Encoder(SettingsItem baseItem)
        {
            if (baseItem == null) return;

            // Assign properties from the base class
            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings; // Get NetworkSettings from the base class
            this.modelName = baseItem.modelName; // Get model name from the base class
            this.modelShortName = baseItem.modelShortName; // Get short model name from the base class
            this.productVariantName = baseItem.productVariantName; // Get product variant name from the base class
            this.piaId = baseItem.piaId; // Get PIA ID from the base class
        }
    }

    /// <summary>
    /// Width, height and angle are doubles here, while Image keeps its own width and height as
    /// ints.
    /// </summary>
    public class Geolocation
    {
        public Position position { get; set; }
        public double width { get; set; }
        public double height { get; set; }
        public double angle { get; set; }
    }

    public class Image
    {
        public int height { get; set; }
        public Imagebounds imageBounds { get; set; }
        public int width { get; set; }
        public string key { get; set; } // Key for the image
        public Geolocation geoLocation { get; set; } // Geo location for the image
        public string image { get; set; }
    }

    /// <summary>
    /// Both corners are null until assigned.
    /// </summary>
    public class Imagebounds
    {
        public Bottomright bottomRight { get; set; }
        public Topleft topLeft { get; set; }
    }
}
