/*
 * Models JSON settings objects for site devices. Speaker and SystemController are SettingsItem
 * subclasses, each built by copying the shared fields from an already loaded base SettingsItem,
 * and Speaker adds its own serialized members on top. Timedata, Zipstream, Storage and Zone are
 * plain property bags whose getters and setters only read and write private backing fields, so
 * every member starts at its type default until something assigns it. The seven weekday aliases at
 * the top all name the same Day type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using Monday = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Day;
using Tuesday = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Day;
using Wednesday = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Day;
using Thursday = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Day;
using Friday = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Day;
using Saturday = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Day;
using Sunday = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Day;

namespace PelteDex.TelvonexCameras.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// A speaker device built from a generic SettingsItem, keeping all its base data and adding
    /// installation height and zone membership.
    /// </summary>
    public class Speaker: SettingsItem
    {
        public Speaker(SettingsItem baseItem)
        {
            // With a null base item the constructor returns early, leaving every inherited member
            // at its default and zones as an empty list instead of throwing.
            if (baseItem == null)
                return;

            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            // networkSettings and accessories are List references, so the new object shares the
            // base item's lists, and adding or removing entries through either object shows up in
            // both.
            this.networkSettings = baseItem.networkSettings;
            this.modelName = baseItem.modelName;
            this.modelShortName = baseItem.modelShortName;
            this.productVariantName = baseItem.productVariantName;
            this.piaId = baseItem.piaId;
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
            this.recordingScenarioName = baseItem.recordingScenarioName;
            // ElementId is copied last so the converted item keeps its placement state; a
            // SiteDesignerSettingsItem wrapping it treats a null ElementId as unplaced.
            this.ElementId = baseItem.ElementId;
        }

        /// <summary>
        /// Newtonsoft writes members in ascending Order, so installationHeight (100) comes before
        /// zones (101), after any members given a lower Order.
        /// </summary>
        [JsonProperty(Order = 100)]
        public double installationHeight { get; set; }

        /// <summary>
        /// Starts as an empty list, so a Speaker created in code, or read from JSON that has no
        /// zones entry, can be iterated without a null check.
        /// </summary>
        [JsonProperty(Order = 101)]
        public List<string> zones { get; set; } = new List<string>();
    }

    /// <summary>
    /// Same field copy as Speaker but adds no members of its own, so it differs from its base item
    /// only in its runtime type.
    /// </summary>
    public class SystemController : SettingsItem
    {
        public SystemController(SettingsItem baseItem)
        {
            // A null base item leaves every copied field at its default, as in Speaker.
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
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
            this.recordingScenarioName = baseItem.recordingScenarioName;
            this.ElementId = baseItem.ElementId;
        }
    }

    /// <summary>
    /// Holds one Day array per weekday; each array stays null until it is assigned, so readers must
    /// handle a missing day.
    /// </summary>
    public class Timedata
    {

        /// <summary>
        /// Monday through Sunday are aliases of the same Day type, so the seven arrays are
        /// interchangeable in type and differ only in which property holds them.
        /// </summary>
        private Monday[] mondayField;

        private Tuesday[] tuesdayField;

        private Wednesday[] wednesdayField;

        private Thursday[] thursdayField;

        private Friday[] fridayField;

        private Saturday[] saturdayField;

        private Sunday[] sundayField;

        public Monday[] monday
        {
            get
            {
                return this.mondayField;
            }
            set
            {
                this.mondayField = value;
            }
        }

        public Tuesday[] tuesday
        {
            get
            {
                return this.tuesdayField;
            }
            set
            {
                this.tuesdayField = value;
            }
        }

        public Wednesday[] wednesday
        {
            get
            {
                return this.wednesdayField;
            }
            set
            {
                this.wednesdayField = value;
            }
        }

        public Thursday[] thursday
        {
            get
            {
                return this.thursdayField;
            }
            set
            {
                this.thursdayField = value;
            }
        }

        public Friday[] friday
        {
            get
            {
                return this.fridayField;
            }
            set
            {
                this.fridayField = value;
            }
        }

        public Saturday[] saturday
        {
            get
            {
                return this.saturdayField;
            }
            set
            {
                this.saturdayField = value;
            }
        }

        public Sunday[] sunday
        {
            get
            {
                return this.sundayField;
            }
            set
            {
                this.sundayField = value;
            }
        }
    }

    /// <summary>
    /// Carries four numeric, three string and one boolean setting, with no validation or derived
    /// values, so numbers are stored exactly as given and unset strings stay null.
    /// </summary>
    public class Zipstream
    {

        private double gopDefaultField;

        private double gopMaxField;

        private string gopModeField;

        private string fpsModeField;

        private double zipStrengthField;

        private string profileField;

        private bool useProjectSettingField;

        private double minDynamicFpsField;

        public double gopDefault
        {
            get
            {
                return this.gopDefaultField;
            }
            set
            {
                this.gopDefaultField = value;
            }
        }

        public double gopMax
        {
            get
            {
                return this.gopMaxField;
            }
            set
            {
                this.gopMaxField = value;
            }
        }

        public string gopMode
        {
            get
            {
                return this.gopModeField;
            }
            set
            {
                this.gopModeField = value;
            }
        }

        public string fpsMode
        {
            get
            {
                return this.fpsModeField;
            }
            set
            {
                this.fpsModeField = value;
            }
        }

        public double zipStrength
        {
            get
            {
                return this.zipStrengthField;
            }
            set
            {
                this.zipStrengthField = value;
            }
        }

        public string profile
        {
            get
            {
                return this.profileField;
            }
            set
            {
                this.profileField = value;
            }
        }

        public bool useProjectSetting
        {
            get
            {
                return this.useProjectSettingField;
            }
            set
            {
                this.useProjectSettingField = value;
            }
        }

        public double minDynamicFps
        {
            get
            {
                return this.minDynamicFpsField;
            }
            set
            {
                this.minDynamicFpsField = value;
            }
        }
    }

    /// <summary>
    /// Wraps a single retentionTime number; its unit is not fixed by this class and it stays 0
    /// until assigned.
    /// </summary>
    public class Storage
    {

        private double retentionTimeField;

        public double retentionTime
        {
            get
            {
                return this.retentionTimeField;
            }
            set
            {
                this.retentionTimeField = value;
            }
        }
    }

    /// <summary>
    /// Identifies a zone by id, revision and name, the same three identifying fields SettingsItem
    /// items carry.
    /// </summary>
    public class Zone
    {

        private string idField;

        private string revisionField;

        private string nameField;

        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public string revision
        {
            get
            {
                return this.revisionField;
            }
            set
            {
                this.revisionField = value;
            }
        }

        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }
}
