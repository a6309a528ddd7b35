using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// API Endpoint /responses.json
    /// get a specific project by id.
    /// </summary>
    public class Project
    {
        /// <summary>
        /// Gets or sets the Archived message property.
        /// </summary>
        [JsonProperty("archived", NullValueHandling = NullValueHandling.Ignore)]
        public Boolean? Archived { get; set; }

        /// <summary>
        /// Gets or sets the DefaultProfile message property.
        /// </summary>
        [JsonProperty("defaultProfile", NullValueHandling = NullValueHandling.Ignore)]
        public String DefaultProfile { get; set; }

        /// <summary>
        /// Gets or sets the InstallationPiaLocationId message property.
        /// </summary>
        [JsonProperty("installationPiaLocationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? InstallationPiaLocationId { get; set; }

        /// <summary>
        /// Gets or sets the State message property.
        /// </summary>
        [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
        public String State { get; set; }

        /// <summary>
        /// Gets or sets the PowerCalcMethod message property.
        /// </summary>
        [JsonProperty("powerCalcMethod", NullValueHandling = NullValueHandling.Ignore)]
        public String PowerCalcMethod { get; set; }

        /// <summary>
        /// Gets or sets the Notes message property.
        /// </summary>
        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public String Notes { get; set; }

        /// <summary>
        /// Gets or sets the Name message property.
        /// </summary>
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the UnitSystem message property.
        /// </summary>
        [JsonProperty("unitSystem", NullValueHandling = NullValueHandling.Ignore)]
        public String UnitSystem { get; set; }

        /// <summary>
        /// Gets or sets the Children message property.
        /// </summary>
        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Children { get; set; }

        /// <summary>
        /// Gets or sets the CreationDate message property.
        /// </summary>
        [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the EntityVersion message property.
        /// </summary>
        [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore)]
        public long? EntityVersion { get; set; }

        /// <summary>
        /// Gets or sets the Path message property.
        /// </summary>
        [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Path { get; set; }

        /// <summary>
        /// Gets or sets the Type message property.
        /// </summary>
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public String Type { get; set; }

        /// <summary>
        /// Gets or sets the UpdatedDate message property.
        /// </summary>
        [JsonProperty("updatedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? UpdatedDate { get; set; }

        /// <summary>
        /// Gets or sets the Id message property.
        /// </summary>
        [JsonProperty("_id", NullValueHandling = NullValueHandling.Ignore)]
        public String Id { get; set; }

        /// <summary>
        /// Gets or sets the UniqueSoftwareId message property.
        /// </summary>
        [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
        public String UniqueSoftwareId { get; set; }
    }
}
