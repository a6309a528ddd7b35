/*
 * Holds a product's attribute set as read from JSON through Newtonsoft key mappings, with most
 * values kept as raw strings, lists or nullable flags exactly as they arrive. Read-only derived
 * properties, excluded from both JSON and XML serialization, turn those raw values into usable
 * forms: resolution text, the largest stated PoE power, a sensor count, category lists parsed from
 * JSON embedded in strings, and temperature bounds. Each derived getter recomputes on every read
 * and falls back to an empty string, an empty list or zero when its source is null or cannot be
 * parsed, instead of throwing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime;


namespace TelnoBex.Classes
{
    [Serializable]
    public class Properties 
        : Bindable
    {
        /// <summary>
        /// Nullable flags can record a missing key as null, while the plain bool properties below
        /// simply stay false when their key is absent from the JSON.
        /// </summary>
        [JsonProperty("dayNightFunc")]
        public bool? DayNightFunc { get; set; }

        [JsonProperty("afiZipstream")]
        public string AfiZipstream { get; set; }

        [JsonProperty("PIRSensor")]
        public bool? PIRSensor { get; set; }

        [JsonProperty("MaxFPS")]
        public List<string> MaxFPS { get; set; }

        [JsonProperty("IRLEDs")]
        public bool? IRLEDs { get; set; }

        [JsonProperty("ONVIFProfile")]
        public string ONVIFProfile { get; set; }

        [JsonProperty("WDRTechnology")]
        public string WDRTechnology { get; set; }

        [JsonProperty("PoEClass")]
        public string PoEClass { get; set; }

        [JsonProperty("WideDynamicRange")]
        public bool? WideDynamicRange { get; set; }

        [JsonProperty("builtInMicrophone")]
        public bool? BuiltInMicrophone { get; set; }

        [JsonProperty("aperture")]
        public string Aperture { get; set; }

        [JsonProperty("alarmInputsOutputs")]
        public string AlarmInputsOutputs { get; set; }

        [JsonProperty("audioSupport")]
        public bool AudioSupport { get; set; }

        [JsonProperty("businessCategory")]
        public string BusinessCategory { get; set; }

        [JsonProperty("builtInSpeaker")]
        public bool? BuiltInSpeaker { get; set; }

        [JsonProperty("casingMaterial")]
        public bool CasingMaterial { get; set; }

        [JsonProperty("maxDCPower")]
        public string MaxDCPower { get; set; }

        [JsonProperty("rotationAngles")]
        public List<string> RotationAngles { get; set; }

        [JsonProperty("lensChangeable")]
        public bool? LensChangeable { get; set; }

        [JsonProperty("horizontalFoV")]
        public string HorizontalFoV { get; set; }

        [JsonProperty("focalLength")]
        public string FocalLength { get; set; }

        [JsonProperty("intelligentVideoCapable")]
        public bool IntelligentVideoCapable { get; set; }

        [JsonProperty("lowLightTechnology")]
        public string LowLightTechnology { get; set; }

        /// <summary>
        /// With NullValueHandling.Ignore, a null value is left out when serializing, and an
        /// explicit JSON null is skipped when deserializing, so the property keeps whatever value
        /// it already had.
        /// </summary>
        [JsonProperty("localStorage", NullValueHandling = NullValueHandling.Ignore)]
        public bool? LocalStorage { get; set; }

        [JsonProperty("maxACPower")]
        public string MaxACPower { get; set; }

        [JsonProperty("outdoorReady")]
        public bool OutdoorReady { get; set; }

        /// <summary>
        /// Read as width then height; the derived resolution properties use it only when it holds
        /// exactly two numbers, so null, one or three entries all yield empty strings.
        /// </summary>
        [JsonProperty("maxVideoResolution")]
        public List<int> MaxVideoResolution { get; set; }

        /// <summary>
        /// Returns the first entry as text, for example "1920" from [1920, 1080].
        /// </summary>
        [JsonIgnore, System.Xml.Serialization.XmlIgnore] 
        public string FOVHorizontalResolution
        {
            get
            {
                string result = string.Empty;

                if (MaxVideoResolution != null)
                {
                    if (MaxVideoResolution.Count == 2)
                    {
                        result = string.Format("{0}", MaxVideoResolution[0]);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the second entry as text, for example "1080" from [1920, 1080].
        /// </summary>
        [JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public string FOVVerticalResolution
        {
            get
            {
                string result = string.Empty;

                if (MaxVideoResolution != null)
                {
                    if (MaxVideoResolution.Count == 2)
                    {
                        result = string.Format("{0}", MaxVideoResolution[1]);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Joins both entries, so [1920, 1080] gives "1920x1080".
        /// </summary>
        [JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public string MaxResolution
        {
            get
            {
                string result = string.Empty;

                if (MaxVideoResolution != null)
                {
                    if (MaxVideoResolution.Count == 2)
                    {
                        result = string.Format("{0}x{1}", MaxVideoResolution[0], MaxVideoResolution[1]);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Parses each of the four per-class power strings and returns the largest. The list starts
        /// with 0 so that Max always has an element even when nothing parses, and the result is
        /// never below 0. For example, "12.95" and "25.5" with the other two null give 25.5.
        /// Double.TryParse here follows the current culture, so a decimal point or comma is read
        /// according to that culture.
        /// </summary>
        [JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public double MaxPoEPowerWPSE
        {
            get
            {
                List<double> values = new List<double> { 0 };

                if(Double.TryParse(MaxPoEPower15WPSE, out double result15))
                {
                    values.Add(result15);
                }

                if (Double.TryParse(MaxPoEPower30WPSE, out double result30))
                {
                    values.Add(result30);
                }

                if (Double.TryParse(MaxPoEPower60WPSE, out double result60))
                {
                    values.Add(result60);
                }

                if (Double.TryParse(MaxPoEPower90WPSE, out double result90))
                {
                    values.Add(result90);
                }

                return values.Max();
            }
        }

        /// <summary>
        /// These four raw strings feed MaxPoEPowerWPSE; an unparseable value is simply left out of
        /// its maximum.
        /// </summary>
        [JsonProperty("maxPoEPower15WPSE")]
        public string MaxPoEPower15WPSE { get; set; }

        [JsonProperty("maxPoEPower30WPSE")]
        public string MaxPoEPower30WPSE { get; set; }

        [JsonProperty("maxPoEPower60WPSE")]
        public string MaxPoEPower60WPSE { get; set; }

        [JsonProperty("maxPoEPower90WPSE")]
        public string MaxPoEPower90WPSE { get; set; }

        /// <summary>
        /// Expected as minimum then maximum, possibly with a degree sign, and read by
        /// MinTemperatureC and MaxTemperatureC.
        /// </summary>
        [JsonProperty("operationalTemperatureC")]
        public List<string> OperationalTemperatureC { get; set; }

        [JsonProperty("powerOverEthernet")]
        public bool PowerOverEthernet { get; set; }

        [JsonProperty("powerConsumptionW")]
        public string PowerConsumptionW { get; set; }

        [JsonProperty("pvcFree")]
        public bool PvcFree { get; set; }

        [JsonProperty("typicalACPower")]
        public string TypicalACPower { get; set; }

        [JsonProperty("stainlessSteel")]
        public bool? StainlessSteel { get; set; }

        [JsonProperty("stdWarranty")]
        public string StdWarranty { get; set; }

        [JsonProperty("slotForMemoryCard")]
        public bool SlotForMemoryCard { get; set; }

        [JsonProperty("twoWayAudio")]
        public bool? TwoWayAudio { get; set; }

        [JsonProperty("TPM")]
        public bool? TPM { get; set; }

        [JsonProperty("PIADATA")]
        public string PIADATA { get; set; }

        /// <summary>
        /// Defaults to DateTime.MaxValue when the key is absent, so the value compares as later
        /// than any real date rather than as DateTime.MinValue.
        /// </summary>
        [JsonProperty("endOfLifeDate")]
        public DateTime EndOfLifeDate { get; set; } = DateTime.MaxValue;

        [JsonProperty("panCameraType")]
        public string PanCameraType { get; set; }

        [JsonProperty("numberOfImageSensors")]
        public string NumberOfImageSensorsRaw { get; set; }

        /// <summary>
        /// Returns the parsed count, or 0 when the raw value is null or not an integer; "3" gives 3
        /// and "dual" gives 0.
        /// </summary>
        [JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public int NumberOfImageSensors
        {
            get
            {
                int result = 1;
                if (int.TryParse(NumberOfImageSensorsRaw, out int value))
                {
                    result = value;
                }
                else
                {
                    return 0;
                }

                return result;
            }
        }

        /// <summary>
        /// Holds a JSON array encoded inside a string, such as ["A","B"] as text, which
        /// OfficialCategories parses.
        /// </summary>
        [JsonProperty("officialCategories")]
        public string OfficialCategoriesRaw { get; set; }

        /// <summary>
        /// Deserializes the raw text on every read and returns a new list each time, so changes
        /// made to the returned list are not stored. Null raw text, malformed JSON (whose exception
        /// is swallowed) and the literal text null (which deserializes to null) all yield an empty
        /// list.
        /// </summary>
        [JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public List<string> OfficialCategories
        {
            get
            {
                List<string> listResult = new List<string>();
                try
                {
                    if(OfficialCategoriesRaw == null)
                    {
                        return new List<string>();
                    }

                    listResult = JsonConvert.DeserializeObject<List<string>>(OfficialCategoriesRaw);
                }
                catch (Exception)
                {

                }

                if (listResult == null)
                {
                    return new List<string>();
                }

                return listResult;
            }
        }

        [JsonProperty("productCategories")]
        public string ProductCategoriesRaw { get; set; }

        /// <summary>
        /// Uses the same parse-on-read pattern as OfficialCategories, with the same empty-list
        /// fallbacks for null, malformed or null-valued text.
        /// </summary>
        [JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public List<string> ProductCategories
        {
            get
            {
                List<string> listResult = new List<string>();
                try
                {
                    if (ProductCategoriesRaw == null)
                    {
                        return new List<string>();
                    }

                    listResult = JsonConvert.DeserializeObject<List<string>>(ProductCategoriesRaw);
                }
                catch (Exception)
                {

                }

                if (listResult == null)
                {
                    return new List<string>();
                }

                return listResult;
            }
        }

        [JsonProperty("analyticsComputeCapability")]
        public string AnalyticsComputeCapabilityRaw { get; set; }

        /// <summary>
        /// Uses the same parse-on-read pattern as the category lists, turning the embedded JSON
        /// array into a fresh list or an empty one.
        /// </summary>
        [JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public List<string> AnalyticsComputeCapability
        {
            get
            {
                List<string> listResult = new List<string>();
                try
                {
                    if (AnalyticsComputeCapabilityRaw == null)
                    {
                        return new List<string>();
                    }

                    listResult = JsonConvert.DeserializeObject<List<string>>(AnalyticsComputeCapabilityRaw);
                }
                catch (Exception)
                {

                }

                if (listResult == null)
                {
                    return new List<string>();
                }

                return listResult;
            }
        }

        [JsonProperty("HDTVResolution")]
        public string HDTVResolution { get; set; }

        [JsonProperty("typicalPoEPower")]
        public string TypicalPoEPower { get; set; }

        [JsonProperty("vandalResistant")]
        public bool? VandalResistant { get; set; }

        [JsonProperty("typicalDCPower")]
        public string TypicalDCPower { get; set; }

        [JsonProperty("vandalRating")]
        public string VandalRating { get; set; }

        [JsonProperty("wireless")]
        public bool? Wireless { get; set; }

        [JsonProperty("zipStream")]
        public bool? ZipStream { get; set; }


        /// <summary>
        /// Requires at least two entries even though it reads only the first. It strips the degree
        /// sign before parsing, so ["-30°", "50°"] gives -30. A trailing unit such as "-30°C" does
        /// not parse, and TryParse then sets the result to 0. A null entry makes Replace throw,
        /// which the catch absorbs, so the result is also 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore, JsonIgnore]
        public int MinTemperatureC
        {
            get
            {
                if (OperationalTemperatureC == null || OperationalTemperatureC.Count < 2)
                {
                    return 0;
                }

                int result = 0;
                try
                {
                    int.TryParse(OperationalTemperatureC[0].Replace("°", string.Empty), out result);
                    return result;
                }
                catch
                { }

                return result;
            }
        }

        /// <summary>
        /// Mirrors MinTemperatureC but uses the second entry, so ["-30°", "50°"] gives 50. A list
        /// with more than two entries still reads only the first two.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore, JsonIgnore]
        public int MaxTemperatureC
        {
            get
            {
                if (OperationalTemperatureC == null || OperationalTemperatureC.Count < 2)
                {
                    return 0;
                }

                int result = 0;
                try
                {
                    int.TryParse(OperationalTemperatureC[1].Replace("°", string.Empty), out result);
                    return result;
                }
                catch
                { }

                return result;
            }
        }

        /// <summary>
        /// Passes MinTemperatureC through unchanged, so an unparseable or missing bound shows as 0
        /// and cannot be told apart from a real 0 °C.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore, JsonIgnore]
        public int DisplayTemperatureMin
        {
            get
            {
                return MinTemperatureC;
            }
        }

        /// <summary>
        /// Passes MaxTemperatureC through unchanged, with the same zero fallback for missing or
        /// unparseable data.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore, JsonIgnore]
        public int DisplayTemperatureMax
        {
            get
            {
                return MaxTemperatureC;
            }
        }
    }
}
