/*
 * Maps a project record from JSON: its naming, state, unit and power settings, its place in a tree
 * through the Children and Path id lists, and its timestamps and version counter. Every value-type
 * field is nullable and every property ignores nulls, so a key missing from the input stays null
 * and is dropped again on output rather than written as a default such as false or 0.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner;

public class Project
{
    [JsonProperty("archived", NullValueHandling = NullValueHandling.Ignore)]
    public bool? Archived { get; set; }

    [JsonProperty("defaultProfile", NullValueHandling = NullValueHandling.Ignore)]
    public string DefaultProfile { get; set; }

    [JsonProperty("installationPiaLocationId", NullValueHandling = NullValueHandling.Ignore)]
    public long? InstallationPiaLocationId { get; set; }

    [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
    public string State { get; set; }

    [JsonProperty("powerCalcMethod", NullValueHandling = NullValueHandling.Ignore)]
    public string PowerCalcMethod { get; set; }

    [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
    public string Notes { get; set; }

    [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    [JsonProperty("unitSystem", NullValueHandling = NullValueHandling.Ignore)]
    public string UnitSystem { get; set; }

    /// <summary>
    /// Stays null, not an empty list, when the key is absent from the input.
    /// </summary>
    [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> Children { get; set; }

    [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore)]
    public DateTimeOffset? CreationDate { get; set; }

    [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore)]
    public long? EntityVersion { get; set; }

    [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> Path { get; set; }

    [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
    public string Type { get; set; }

    [JsonProperty("updatedDate", NullValueHandling = NullValueHandling.Ignore)]
    public DateTimeOffset? UpdatedDate { get; set; }

    /// <summary>
    /// Bound to the underscore-prefixed key "_id", not "id".
    /// </summary>
    [JsonProperty("_id", NullValueHandling = NullValueHandling.Ignore)]
    public string Id { get; set; }

    [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
    public string UniqueSoftwareId { get; set; }
}
