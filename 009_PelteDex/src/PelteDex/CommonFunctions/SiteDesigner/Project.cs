using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// Every member is nullable or a reference type with no initializer, so a new Project
    /// serializes as an empty object and only assigned fields reach the service.
    /// </summary>
    public class Project
    {
        /// <summary>
        /// Gets or Sets Archived
        /// </summary>
        [JsonProperty("archived", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Archived { get; set; }

        /// <summary>
        /// Gets or Sets DefaultProfile
        /// </summary>
        [JsonProperty("defaultProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultProfile { get; set; }

        /// <summary>
        /// Gets or Sets InstallationPiaLocationId
        /// </summary>
        [JsonProperty("installationPiaLocationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? InstallationPiaLocationId { get; set; }

        /// <summary>
        /// Gets or Sets State
        /// </summary>
        [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
        public string State { get; set; }

        /// <summary>
        /// Gets or Sets PowerCalcMethod
        /// </summary>
        [JsonProperty("powerCalcMethod", NullValueHandling = NullValueHandling.Ignore)]
        public string PowerCalcMethod { get; set; }

        /// <summary>
        /// Gets or Sets Notes
        /// </summary>
        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets UnitSystem
        /// </summary>
        [JsonProperty("unitSystem", NullValueHandling = NullValueHandling.Ignore)]
        public string UnitSystem { get; set; }

        /// <summary>
        /// Gets or Sets Children
        /// </summary>
        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Children { get; set; }

        /// <summary>
        /// Gets or Sets CreationDate
        /// </summary>
        [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? CreationDate { get; set; }

        /// <summary>
        /// Gets or Sets EntityVersion
        /// </summary>
        [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore)]
        public long? EntityVersion { get; set; }

        /// <summary>
        /// Gets or Sets Path
        /// </summary>
        [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Path { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets UpdatedDate
        /// </summary>
        [JsonProperty("updatedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? UpdatedDate { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty("_id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets UniqueSoftwareId
        /// </summary>
        [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
        public string UniqueSoftwareId { get; set; }
    }
}
