/*
 * Models a catalogue item read from JSON, together with its parent and child links, relations,
 * properties and versions. Computed properties derive display values from that data: Discontinued
 * checks a dated property, Status ranks a fixed set of flags, and Series formats the first series
 * parent. Display attributes set grouping, ordering and filtering for columns bound to these
 * properties, while Path and Thumbnail are set by callers.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace TelnoBex.PIAAPI.Classes.DataSource
{

    public class Item
    {
        /// <summary>
        /// Starts empty, so Path reads as an empty string until a caller sets it.
        /// </summary>
        private string path = string.Empty;

        public Item() { }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateFilter = false)]
        [JsonProperty("id")]
        public long Id { get; set; }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Main Parameters", Order = 2)]
        [JsonProperty("name")]
        public string Name { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateFilter = false)]
        [JsonProperty("type")]
        public TypeEnum Type { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateFilter = false)]
        [JsonProperty("url")]
        public string Url { get; set; }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Main Parameters", Order = 1)]
        [JsonProperty("category")]
        public string Category { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateFilter = false)]
        [JsonProperty("categories")]
        public string Categories { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateFilter = false)]
        [JsonProperty("external")]
        public bool External { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateFilter = false)]
        [JsonProperty("state")]
        public long State { get; set; }

        /// <summary>
        /// Not nullable, unlike Child.ParentId, so an absent key leaves it at 0.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateFilter = false)]
        [JsonProperty("parentId")]
        public long ParentId { get; set; }

        [JsonProperty("parents")]
        public List<Child> Parents { get; set; }

        [JsonProperty("children")]
        public List<Child> Children { get; set; }

        [JsonProperty("relations")]
        public List<Relation> Relations { get; set; }

        [JsonProperty("properties")]
        public List<Property> Properties { get; set; }

        [JsonProperty("versions")]
        public List<Version> Versions { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateFilter = false)]
        [JsonProperty("handled")]
        public bool Handled { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateFilter = false)]
        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }

        /// <summary>
        /// Inverse of Discontinued, for bindings that need the positive flag.
        /// </summary>
        public bool ShowDiscontinued => !Discontinued;

        public bool Discontinued
        {
            get
            {
                // Only the first property keyed "Disc_Date" counts; a null Properties list or no
                // match gives false.
                var discontinuedData = Properties?.Where(a => a.PropertyKey == "Disc_Date")?.FirstOrDefault();
                if (discontinuedData != null)
                {
                    try
                    {
                        var now = DateTime.Now;
                        // Parses with the current culture; text that does not parse falls through
                        // to false.
                        if (DateTime.TryParse(discontinuedData.Value, out var discontinuedDate))
                        {
                            // True only when the date is strictly earlier than the current local
                            // time; a date equal to or later than now gives false.
                            if (DateTime.Compare(discontinuedDate, now) < 0) return true;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Fixed at false, so Status never returns UpdateAvailable.
        /// </summary>
        public bool UpdateAvailable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Fixed at false, so Status never returns Downloaded.
        /// </summary>
        public bool Downloaded
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Checks run in priority order and the first match wins; with the two flags above fixed,
        /// the result is Discontinued or Available.
        /// </summary>
        public StatusEnum Status
        {
            get
            {
                if (Discontinued)
                    return StatusEnum.Discontinued;
                if (UpdateAvailable)
                    return StatusEnum.UpdateAvailable;
                if (Downloaded)
                    return StatusEnum.Downloaded;
                return StatusEnum.Available;
            }
        }

        public string Series
        {
            get
            {
                // Takes the first parent whose Type is exactly "series"; a parent named X yields
                // "<X>", and no match gives an empty string.
                var series = Parents?.Where(c => c.Type == "series")?.FirstOrDefault();
                if (series != null)
                {
                    try
                    {
                        return "<" + series.Name + ">";
                    }
                    catch
                    {
                    }
                }

                return string.Empty;
            }
        }

        public string Path { get => path; set => path = value; }

        public Bitmap Thumbnail { get; set; }

        /// <summary>
        /// Returns Name, which can be null if the JSON lacked it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Uses JsonConfig.SerializerSettings, a different settings object from the one Category
        /// uses.
        /// </summary>
        public static Item FromJson(string json) => JsonConvert.DeserializeObject<Item>(json, JsonConfig.SerializerSettings);

        public static List<Item> ItemsFromJson(string json) => JsonConvert.DeserializeObject<List<Item>>(json, JsonConfig.SerializerSettings);
    }
}
