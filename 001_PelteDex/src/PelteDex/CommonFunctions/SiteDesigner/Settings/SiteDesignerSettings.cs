using System;
using System.Collections.Generic;
using Newtonsoft.Json;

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
        /// <summary>
        /// A null baseItem returns early and leaves every field at its default. networkSettings is
        /// assigned by reference, so this item and baseItem share one list.
        /// </summary>
        public PagingConsoles(SettingsItem baseItem)
        {
            if (baseItem == null)
                return;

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

    public class Peoplecounter : SettingsItem
    {
        /// <summary>
        /// Copies the same members as PagingConsoles. A null baseItem leaves defaults, and
        /// networkSettings is shared with baseItem rather than copied.
        /// </summary>
        public Peoplecounter(SettingsItem baseItem)
        {
            if (baseItem == null)
                return;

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

    public class Physicalaccesscontroller : SettingsItem
    {
        /// <summary>
        /// Copies the same members as the other item types. doors is never taken from baseItem.
        /// </summary>
        public Physicalaccesscontroller(SettingsItem baseItem)
        {
            if (baseItem == null)
                return;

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

        /// <summary>
        /// Starts empty for every new instance, including one built from a null baseItem, so doors
        /// can be added without a null check.
        /// </summary>
        public List<Door> doors { get; set; } = new List<Door>();
    }

    public class Position
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Radar : SettingsItem
    {
        /// <summary>
        /// Copies the same members as the other item types. A null baseItem leaves defaults, and
        /// the networkSettings list is shared with baseItem.
        /// </summary>
        public Radar(SettingsItem baseItem)
        {
            if (baseItem == null)
                return;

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

    public class Recording
    {
        public Continuous continuous { get; set; }
        public Motion motion { get; set; }
        public object live { get; set; }
        public Storage storage { get; set; }
        public Audio audio { get; set; }
        public Zipstream zipstream { get; set; }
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
        /// Starts as a new Timedata, so a fresh schedule never has a null timeData.
        /// </summary>
        public Timedata timeData { get; set; } = new Timedata();
    }

#if false // extends SiteDesignerSettings (part 010), which is not built: its UpdateParents stands in no part
    public static class Serialize
    {
        /// <summary>
        /// Every export goes through the shared Converter.Settings.
        /// </summary>
        public static string ToJson(this SiteDesignerSettings self)
        {
            return JsonConvert.SerializeObject(self, Converter.Settings);
        }
    }
#endif

    public class Settings
    {
        public string id { get; set; }
        public string revision { get; set; }
        public string name { get; set; }
        public string notes { get; set; }
        /// <summary>
        /// These collections start empty so callers can add to them without a null check.
        /// </summary>
        public List<Schedule> schedules { get; set; } = new List<Schedule>();
        public Items items { get; set; } = new Items();
        public List<Zone> zones { get; set; } = new List<Zone>();
        /// <summary>
        /// If this is never set, it stays DateTime.MinValue and is serialized as that value.
        /// </summary>
        public DateTime exportDate { get; set; }
        public List<Map> maps { get; set; } = new List<Map>();
    }

    public class SettingsItem :BaseSettingsItem
    {
        /// <summary>
        /// This has no initializer, so it is null until assigned.
        /// </summary>
        public List<Networksetting> networkSettings { get; set; }
    }
}
