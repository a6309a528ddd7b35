/*
 * Shared Newtonsoft.Json settings that do not read metadata properties and leave date strings as
 * strings, unless a DateTime member goes through the ISO converter.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    internal static class Converter
    {
        /// <summary>
        /// An ISO date without a zone is read as UTC.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new()
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
            },
        };
    }
}
