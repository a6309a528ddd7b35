/*
 * Carries a project record to and from JSON as a flat set of nullable values and string lists,
 * with no logic or validation of its own. Every field starts null and no constructor sets one, so
 * a new Project serializes to an empty object and gains keys only as values are assigned. On
 * reading, a JSON null leaves the field null, so null means "not supplied" for every property.
 * Strings such as State, Type, PowerCalcMethod and UnitSystem accept any text, since nothing here
 * limits them to a set of values.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Project
    {
        /// <summary>
        /// Archived is a bool?, so null (not given) stays distinct from false. A plain if needs
        /// .Value or a comparison such as == true.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _archived;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _defaultProfile;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? _installationPiaLocationId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _powerCalcMethod;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _notes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _unitSystem;
        /// <summary>
        /// Children is null until it is set or read from JSON, so code must create the list before
        /// adding, for example with Children ??= new List&lt;string&gt;().
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _children;
        /// <summary>
        /// The dates are nullable, so a missing date stays null instead of becoming
        /// DateTimeOffset's minimum value, and it is not written back out.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTimeOffset? _creationDate;
        /// <summary>
        /// EntityVersion is passed through unchanged, since nothing in this class compares or
        /// increments it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? _entityVersion;
        /// <summary>
        /// Like Children, Path is null until assigned. An empty list is written as [], while null
        /// drops the key entirely.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _path;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTimeOffset? _updatedDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _uniqueSoftwareId;

        [JsonProperty("archived", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Archived
        {
            get => _archived;
            set => _archived = value;
        }

        [JsonProperty("defaultProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultProfile
        {
            get => _defaultProfile;
            set => _defaultProfile = value;
        }

        [JsonProperty("installationPiaLocationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? InstallationPiaLocationId
        {
            get => _installationPiaLocationId;
            set => _installationPiaLocationId = value;
        }

        [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
        public string State
        {
            get => _state;
            set => _state = value;
        }

        [JsonProperty("powerCalcMethod", NullValueHandling = NullValueHandling.Ignore)]
        public string PowerCalcMethod
        {
            get => _powerCalcMethod;
            set => _powerCalcMethod = value;
        }

        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes
        {
            get => _notes;
            set => _notes = value;
        }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        [JsonProperty("unitSystem", NullValueHandling = NullValueHandling.Ignore)]
        public string UnitSystem
        {
            get => _unitSystem;
            set => _unitSystem = value;
        }

        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Children
        {
            get => _children;
            set => _children = value;
        }

        [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? CreationDate
        {
            get => _creationDate;
            set => _creationDate = value;
        }

        [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore)]
        public long? EntityVersion
        {
            get => _entityVersion;
            set => _entityVersion = value;
        }

        [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Path
        {
            get => _path;
            set => _path = value;
        }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type
        {
            get => _type;
            set => _type = value;
        }

        [JsonProperty("updatedDate", NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? UpdatedDate
        {
            get => _updatedDate;
            set => _updatedDate = value;
        }

        /// <summary>
        /// Maps to the JSON key "_id" with a leading underscore, so input that uses "id" without
        /// the underscore does not fill this property.
        /// </summary>
        [JsonProperty("_id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// Unlike Id, this key has no underscore. Both are plain strings with no format check.
        /// </summary>
        [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
        public string UniqueSoftwareId
        {
            get => _uniqueSoftwareId;
            set => _uniqueSoftwareId = value;
        }
    }
}
