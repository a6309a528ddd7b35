/*
 * Defines plain data classes with public get/set properties that describe a site design's
 * settings, plus an extension method that turns a SiteDesignerSettings into JSON through
 * Newtonsoft.Json with the shared Converter.Settings. Settings is the root and holds the
 * schedules, items, zones and maps. Device classes such as Radar or Peoplecounter derive from
 * SettingsItem. Each is built from a generic SettingsItem by copying its shared fields, so a
 * generic item can be turned into a typed device.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Motion
    {
        public double fps { get; set; }
        public Resolution resolution { get; set; }
        public double compression { get; set; }
        public string scheduleId { get; set; }
        public string videoEncoding { get; set; }
        public double estimatedBandwidthKbit { get; set; }
        public double estimatedStorageGB { get; set; }
    }

    public class Networksetting
    {
        public bool dhcp { get; set; }
        public Ipv4 ipV4 { get; set; }
    }

    public class PagingConsoles : SettingsItem
    {
        #region Constructor
        /// <summary>
        /// Copies each shared field of baseItem onto the new device. A null baseItem returns early
        /// and leaves every property at its default, so the caller gets an empty object rather than
        /// an exception. networkSettings is a List, so the assignment shares the same list instance
        /// with baseItem instead of duplicating it.
        /// </summary>
        public PagingConsoles(SettingsItem baseItem)
        {
            if (baseItem == null)
            {
                return;
            }
            id = baseItem.id;
            linkedId = baseItem.linkedId;
            revision = baseItem.revision;
            description = baseItem.description;
            name = baseItem.name;
            notes = baseItem.notes;
            quantity = baseItem.quantity;
            networkSettings = baseItem.networkSettings;
            modelName = baseItem.modelName;
            modelShortName = baseItem.modelShortName;
            productVariantName = baseItem.productVariantName;
            piaId = baseItem.piaId; 
        }
        #endregion
    }

    public class Peoplecounter : SettingsItem
    {
        #region Constructor
        /// <summary>
        /// This is the same copy as the other device constructors: a null baseItem yields an
        /// all-default item, and networkSettings ends up as the very list baseItem holds.
        /// </summary>
        public Peoplecounter(SettingsItem baseItem)
        {
            if (baseItem == null)
            {
                return;
            }
            id = baseItem.id;
            linkedId = baseItem.linkedId;
            revision = baseItem.revision;
            description = baseItem.description;
            name = baseItem.name;
            notes = baseItem.notes;
            quantity = baseItem.quantity;
            networkSettings = baseItem.networkSettings;
            modelName = baseItem.modelName;
            modelShortName = baseItem.modelShortName;
            productVariantName = baseItem.productVariantName;
            piaId = baseItem.piaId; 
        }
        #endregion

    }

    public class Physicalaccesscontroller : SettingsItem
    {
        /// <summary>
        /// The list starts empty even when the constructor returns early on null, because the
        /// initializer runs before the constructor body. The constructor never fills it from
        /// baseItem, which has no doors.
        /// </summary>
        public List<Door> doors { get; set; } = new List<Door>();

        #region Constructor
        public Physicalaccesscontroller(SettingsItem baseItem)
        {
            if (baseItem == null)
            {
                return;
            }
            id = baseItem.id;
            linkedId = baseItem.linkedId;
            revision = baseItem.revision;
            description = baseItem.description;
            name = baseItem.name;
            notes = baseItem.notes;
            quantity = baseItem.quantity;
            networkSettings = baseItem.networkSettings;
            modelName = baseItem.modelName;
            modelShortName = baseItem.modelShortName;
            productVariantName = baseItem.productVariantName;
            piaId = baseItem.piaId;
        }
        #endregion
    }

    public class Position
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Radar : SettingsItem
    {
        #region Constructor
        /// <summary>
        /// A null baseItem gives an all-default Radar, and the network settings list is shared with
        /// baseItem rather than copied.
        /// </summary>
        public Radar(SettingsItem baseItem)
        {
            if ( baseItem == null )
            {
                return;
            }
            id = baseItem.id;
            linkedId = baseItem.linkedId;
            revision = baseItem.revision;
            description = baseItem.description;
            name = baseItem.name;
            notes = baseItem.notes;
            quantity = baseItem.quantity;
            networkSettings = baseItem.networkSettings;
            modelName = baseItem.modelName;
            modelShortName = baseItem.modelShortName;
            productVariantName = baseItem.productVariantName;
            piaId = baseItem.piaId;
        }
        #endregion
    }


    public class Recording
    {
        public Continuous continuous { get; set;}
        public Motion motion { get; set; }
        /// <summary>
        /// Because it is typed as object, Newtonsoft.Json fills it with a JToken such as a JObject,
        /// keeping whatever shape the JSON holds without a fixed class.
        /// </summary>
        public object? live { get; set; }
        public Storage storage { get; set; }
        public Audio audio { get; set; }
        
        public Zipstream? zipstream { get; set; }
    }

    public class Resolution
    {
        public int horizontal { get; set; }
        public int vertical { get; set; }
    }

    public class Schedule
    {
        public string id { get; set; }
        public string revision { get; set; }
        public string name { get; set; }
        /// <summary>
        /// The initializer means a newly constructed Schedule starts with a non-null timeData.
        /// </summary>
        public Timedata timeData { get; set; } = new Timedata();
    }

    public static class Serialize
    {
        /// <summary>
        /// This is an extension method, called as settings.ToJson(); formatting choices such as
        /// indentation or date handling are governed by Converter.Settings.
        /// </summary>
        public static string ToJson(this SiteDesignerSettings self) => JsonConvert.SerializeObject(self, Converter.Settings);
    }

    public class Settings
    {
        public string id { get; set; }
        public string revision { get; set; }
        public string name { get; set; }
        public string notes { get; set; }
        /// <summary>
        /// The collections and items start empty, so code can add to a freshly constructed Settings
        /// without null checks.
        /// </summary>
        public List<Schedule> schedules { get; set; } = new List<Schedule>();
        public Items items { get; set; } = new Items();
        public List<Zone> zones { get; set; } = new List<Zone>();
        /// <summary>
        /// DateTime is a value type, so when left unset this is DateTime.MinValue, not null.
        /// </summary>
        public DateTime exportDate { get; set; }
        public List<Map> maps { get; set; } = new List<Map>();
    }

    public class SettingsItem : BaseSettingsItem
    {
        /// <summary>
        /// Unlike the Settings collections, this list has no initializer, so it stays null until it
        /// is assigned or copied from another item.
        /// </summary>
        public List<Networksetting> networkSettings { get; set; }
    }
}
