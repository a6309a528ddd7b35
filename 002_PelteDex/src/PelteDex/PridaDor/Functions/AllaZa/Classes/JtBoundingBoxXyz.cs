using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;


namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    /// <summary>
    /// Axis-aligned box that grows to enclose every point or box added to it.
    /// </summary>
    public class JtBoundingBoxXyz
    {
        private double xmin, ymin, zmin, xmax, ymax, zmax;

        /// <summary>
        /// Extremes start inverted so that the first point added sets both min and max on every
        /// axis. Until then Min is greater than Max.
        /// </summary>
        public JtBoundingBoxXyz()
        {
            xmin = ymin = zmin = double.MaxValue;
            xmax = ymax = zmax = double.MinValue;
        }

        //convert to Revit BoundingBoxXYZ with optionally larger box by margin
        public BoundingBoxXYZ BoundingBoxXYZ(double margin = 0)
        {
            BoundingBoxXYZ box = new BoundingBoxXYZ();
            box.Min = new XYZ(xmin - margin, ymin - margin, zmin - margin);
            box.Max = new XYZ(xmax + margin, ymax + margin, zmax + margin);
            return box;
        }

        public XYZ Min => new XYZ(xmin, ymin, zmin);

        public XYZ Max => new XYZ(xmax, ymax, zmax);

        /// <summary>
        /// For Min (0,0,0) and Max (10,4,2), the midpoint is (5,2,1).
        /// </summary>
        public XYZ MidPoint => 0.5 * (Min + Max);

        /// <summary>
        /// Expand the box to contain a point at specified coordinates
        /// </summary>
        /// <param name="p"> Point </param>
        public void ExpandToContain(XYZ p)
        {
            // Each axis is checked separately, and only the first point can move both the min and
            // the max of an axis.
            if (p.X < xmin) xmin = p.X;
            if (p.Y < ymin) ymin = p.Y;
            if (p.Z < zmin) zmin = p.Z;
            if (p.X > xmax) xmax = p.X;
            if (p.Y > ymax) ymax = p.Y;
            if (p.Z > zmax) zmax = p.Z;
        }

        /// <summary>
        /// Only the two corners are added, and both are taken as they stand in the Min and Max
        /// properties.
        /// </summary>
        public void ExpandToContain(BoundingBoxXYZ bb)
        {
            ExpandToContain(bb.Min);
            ExpandToContain(bb.Max);
        }
    }

    /// <summary>
    /// Extension methods for PiaAccessoryCategory
    /// </summary>
    public static class PiaAccessoryCategoryExtensions
    {
        /// <summary>
        /// Mapping from PiaAccessoryCategory to API string
        /// </summary>
        private static readonly Dictionary<PiaAccessoryCategory, string> _categoryToApiString = new()
        {
            { PiaAccessoryCategory.Amplifiers, "AMPLIFIERS" },
            { PiaAccessoryCategory.Accessories, "ACCESSORIES" },
            { PiaAccessoryCategory.AudioAndIO, "AUDIO_AND_IO" },
            { PiaAccessoryCategory.Bridges, "BRIDGES" },
            { PiaAccessoryCategory.Cabinets, "CABINETS" },
            { PiaAccessoryCategory.CablesCon, "CABLES_CON" },
            { PiaAccessoryCategory.CoversDomes, "COVERS_DOMES" },
            { PiaAccessoryCategory.Environmental, "ENVIRONMENTAL" },
            { PiaAccessoryCategory.EthernetOverCoax, "ETHERNET_OVER_COAX" },
            { PiaAccessoryCategory.Housings, "HOUSINGS" },
            { PiaAccessoryCategory.Illuminators, "ILLUMINATORS" },
            { PiaAccessoryCategory.InstallTools, "INSTALL_TOOLS" },
            { PiaAccessoryCategory.JoysticksContr, "JOYSTICKS_CONTR" },
            { PiaAccessoryCategory.Lenses, "LENSES" },
            { PiaAccessoryCategory.MediaConverters, "MEDIA_CONVERTERS" },
            { PiaAccessoryCategory.Microphones, "MICROPHONES" },
            { PiaAccessoryCategory.Miscellaneous, "MISCELLANEOUS" },
            { PiaAccessoryCategory.Modules, "MODULES" },
            { PiaAccessoryCategory.Mounts, "MOUNTS" },
            { PiaAccessoryCategory.NetworkSwitches, "NETWORK_SWITCHES" },
            { PiaAccessoryCategory.PoE, "POE" },
            { PiaAccessoryCategory.PoEExtenders, "POE_EXTENDERS" },
            { PiaAccessoryCategory.PowerSupplies, "POWER_SUPPLIES" },
            { PiaAccessoryCategory.SurgeProtectors, "SURGE_PROTECTORS" },
            { PiaAccessoryCategory.PTHeads, "PT_HEADS" },
            { PiaAccessoryCategory.Readers, "READERS" },
            { PiaAccessoryCategory.Servers, "SERVERS" },
            { PiaAccessoryCategory.Storage, "STORAGE" },
            { PiaAccessoryCategory.Rex, "REX" }
        };

        /// <summary>
        /// Reverse mapping from API string to PiaAccessoryCategory
        /// </summary>
        private static readonly Dictionary<string, PiaAccessoryCategory> _apiStringToCategory = _categoryToApiString.ToDictionary(
            kvp => kvp.Value,
            kvp => kvp.Key);

        /// <summary>
        /// Converts the category to its API string representation
        /// </summary>
        /// <param name="category">The category to convert</param>
        /// <returns>The API string representation</returns>
        public static string ToApiString(this PiaAccessoryCategory category)
        {
            // A category without an entry gives an empty string instead of throwing.
            return _categoryToApiString.TryGetValue(category, out var apiString)
                ? apiString
                : string.Empty;
        }

        /// <summary>
        /// Converts an API string to its corresponding PiaAccessoryCategory
        /// </summary>
        /// <param name="apiString">The API string</param>
        /// <returns>The corresponding category, or null if not found</returns>
        public static PiaAccessoryCategory? FromApiString(string apiString)
        {
            // The match is exact and case-sensitive. A null argument makes the dictionary lookup
            // throw.
            return _apiStringToCategory.TryGetValue(apiString, out var category) ? category : null;
        }

        /// <summary>
        /// Gets all API strings for accessory categories
        /// </summary>
        /// <returns>Collection of all API strings</returns>
        public static IEnumerable<string> GetAllApiStrings()
        {
            return _categoryToApiString.Values;
        }

        /// <summary>
        /// Determines if a category represents a system accessory
        /// </summary>
        /// <param name="category">The category to check</param>
        /// <returns>True if the category is a system accessory, false otherwise</returns>
        public static bool IsSystemAccessory(this PiaAccessoryCategory? category)
        {
            // Null, and any category not listed here, gives false.
            return category == PiaAccessoryCategory.AudioAndIO ||
                   category == PiaAccessoryCategory.Cabinets ||
                   category == PiaAccessoryCategory.JoysticksContr ||
                   category == PiaAccessoryCategory.InstallTools ||
                   category == PiaAccessoryCategory.Miscellaneous ||
                   category == PiaAccessoryCategory.Bridges ||
                   category == PiaAccessoryCategory.Microphones ||
                   category == PiaAccessoryCategory.Servers ||
                   category == PiaAccessoryCategory.Amplifiers ||
                   category == PiaAccessoryCategory.CablesCon ||
                   category == PiaAccessoryCategory.EthernetOverCoax ||
                   category == PiaAccessoryCategory.MediaConverters ||
                   category == PiaAccessoryCategory.SurgeProtectors ||
                   category == PiaAccessoryCategory.PoEExtenders ||
                   category == PiaAccessoryCategory.Environmental;
        }

        /// <summary>
        /// Determines if an API string represents a system accessory category
        /// </summary>
        /// <param name="apiString">The API string to check</param>
        /// <returns>True if the API string represents a system accessory category, false otherwise</returns>
        public static bool IsSystemAccessoryFromApiString(string apiString)
        {
            // This guard keeps null away from the dictionary lookup in FromApiString. Unknown
            // strings reach IsSystemAccessory as null and give false.
            if (string.IsNullOrEmpty(apiString))
                return false;

            var category = FromApiString(apiString);
            return category.IsSystemAccessory();
        }

    }
}
