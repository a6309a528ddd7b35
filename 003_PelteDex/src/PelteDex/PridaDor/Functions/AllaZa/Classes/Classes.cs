using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    /// <summary>
    /// Creates bounding boxes to encompass objects.
    /// </summary>
    public class JtBoundingBoxXyz
    {
        /// <summary>
        /// Each axis keeps its own running min and max, so one point can move a min on one axis and
        /// a max on another.
        /// </summary>
        private double _minX;
        private double _minY;
        private double _minZ;

        private double _maxX;
        private double _maxY;
        private double _maxZ;

        public JtBoundingBoxXyz()
        {
            // Starting at the extreme opposite values means the first point sets both min and max
            // on every axis.
            _minX = _minY = _minZ = Double.MaxValue;

            // Double.MinValue is the most negative double, so any real coordinate exceeds it on
            // the first expand.
            _maxX = _maxY = _maxZ = Double.MinValue;
        }

        /// <summary>
        /// Before any expand the box spans MaxValue to MinValue, so min exceeds max and a margin
        /// does not make it valid.
        /// </summary>
        public BoundingBoxXYZ BoundingBoxXYZ(double margin = 0.0)
        {
            // The margin widens each axis on both sides; a margin of 1.0 on a span 0..10 gives
            // -1..11.
            var bb = new BoundingBoxXYZ
            {
                Min = new XYZ(_minX - margin, _minY - margin, _minZ - margin),
                Max = new XYZ(_maxX + margin, _maxY + margin, _maxZ + margin)
            };
            return bb;
        }

        public XYZ Min
        {
            get
            {
                // A new XYZ is built on every read, so callers cannot change the stored bounds
                // through it.
                var result = new XYZ(_minX, _minY, _minZ);
                return result;
            }
        }

        public XYZ Max
        {
            get
            {
                var result = new XYZ(_maxX, _maxY, _maxZ);
                return result;
            }
        }

        public XYZ MidPoint
        {
            get
            {
                // Average of the corners; min (0,0,0) and max (10,4,2) give (5,2,1). Meaningless
                // while the box is still empty.
                var result = 0.5 * (this.Min + this.Max);
                return result;
            }
        }


        /// <summary>
        /// Each axis is tested on its own and a point can both lower a min and raise a max, so no
        /// else-if chain is used.
        /// </summary>
        public void ExpandToContain(XYZ p)
        {
            if (p.X < _minX)
                _minX = p.X;

            if (p.Y < _minY)
                _minY = p.Y;

            if (p.Z < _minZ)
                _minZ = p.Z;


            // Not an else branch of the min tests: the first point must set min and max alike.
            if (p.X > _maxX)
                _maxX = p.X;

            if (p.Y > _maxY)
                _maxY = p.Y;

            if (p.Z > _maxZ)
                _maxZ = p.Z;
        }

        /// <summary>
        /// Expand this bounding box to contain the
        /// given other bounding box.
        /// </summary>
        public void ExpandToContain(BoundingBoxXYZ bb)
        {
            // Only the two corners are added; Revit boxes carrying a Transform are taken in their
            // own coordinates, not transformed.
            ExpandToContain(bb.Min);
            ExpandToContain(bb.Max);
        }
    }

    /// <summary>
    /// Extension methods for PiaAccessoryCategory enum to handle API string conversion
    /// </summary>
    public static class PiaAccessoryCategoryExtensions
    {
        /// <summary>
        /// Dictionary mapping PiaAccessoryCategory enum values to their corresponding API strings.
        /// Used throughout export/import to determine if PIAs are accessories or cameras.
        /// </summary>
        private static readonly Dictionary<PiaAccessoryCategory, string> CategoryToApiString = new Dictionary<PiaAccessoryCategory, string>
        {
            { PiaAccessoryCategory.Amplifiers, "Amplifiers" },
            { PiaAccessoryCategory.Accessories, "Built-in Accessories" },
            { PiaAccessoryCategory.AudioAndIO, "Audio and I/O Devices" },
            { PiaAccessoryCategory.Bridges, "Bridges" },
            { PiaAccessoryCategory.Cabinets, "Cabinets" },
            { PiaAccessoryCategory.CablesCon, "Cables & Connect" },
            { PiaAccessoryCategory.CoversDomes, "Covers & Domes" },
            { PiaAccessoryCategory.Environmental, "Environmental Control" },
            { PiaAccessoryCategory.EthernetOverCoax, "Ethernet over Coax" },
            { PiaAccessoryCategory.Housings, "Housings & Enclosures" },
            { PiaAccessoryCategory.Illuminators, "Illuminators" },
            { PiaAccessoryCategory.InstallTools, "Installation Tools" },
            { PiaAccessoryCategory.JoysticksContr, "Joysticks & Controllers" },
            { PiaAccessoryCategory.Lenses, "Lens" },
            { PiaAccessoryCategory.MediaConverters, "Media Converters" },
            { PiaAccessoryCategory.Microphones, "Microphones" },
            { PiaAccessoryCategory.Miscellaneous, "Miscellaneous" },
            { PiaAccessoryCategory.Modules, "Module" },
            { PiaAccessoryCategory.Mounts, "Mounts" },
            { PiaAccessoryCategory.NetworkSwitches, "Network Switches" },
            { PiaAccessoryCategory.PoE, "Power over Ethernet" },
            { PiaAccessoryCategory.PoEExtenders, "Power over Ethernet Extenders" },
            { PiaAccessoryCategory.PowerSupplies, "Power Supplies" },
            { PiaAccessoryCategory.SurgeProtectors, "Surge Protectors" },
            { PiaAccessoryCategory.PTHeads, "PT-Heads" },
            { PiaAccessoryCategory.Readers, "Readers" },
            { PiaAccessoryCategory.Servers, "Servers" },
            { PiaAccessoryCategory.Storage, "Storage and Disks" },
            { PiaAccessoryCategory.Rex, "REX Devices" }
        };

        /// <summary>
        /// Reverse dictionary for API string to enum conversion
        /// </summary>
        private static readonly Dictionary<string, PiaAccessoryCategory> ApiStringToCategory =
            CategoryToApiString.ToDictionary(kvp => kvp.Value, kvp => kvp.Key);

        /// <summary>
        /// Converts PiaAccessoryCategory enum to API string
        /// </summary>
        /// <param name="category">The enum value</param>
        /// <returns>API string representation or empty string if not found</returns>
        public static string ToApiString(this PiaAccessoryCategory category)
        {
            // Categories missing from the map give an empty string instead of throwing.
            return CategoryToApiString.TryGetValue(category, out string apiString) ? apiString : string.Empty;
        }

        /// <summary>
        /// Converts API string to PiaAccessoryCategory enum
        /// </summary>
        /// <param name="apiString">The API string</param>
        /// <returns>PiaAccessoryCategory enum value or null if not found</returns>
        public static PiaAccessoryCategory? FromApiString(string apiString)
        {
            // A null apiString makes TryGetValue throw; lookups are case-sensitive and exact, so
            // "lens" or "Lenses" return null.
            return ApiStringToCategory.TryGetValue(apiString, out PiaAccessoryCategory category) ? category : (PiaAccessoryCategory?)null;
        }

        /// <summary>
        /// Gets all API strings for accessory categories
        /// </summary>
        /// <returns>Collection of all API strings</returns>
        public static IEnumerable<string> GetAllApiStrings()
        {
            // Values follow the map, so every listed category has exactly one string; no two may
            // share a string or the reverse map fails to build.
            return CategoryToApiString.Values;
        }

        /// <summary>
        /// Determines if a PiaAccessoryCategory represents a system accessory (should be excluded from camera export).
        /// </summary>
        /// <param name="category">The category to check</param>
        /// <returns>True if this is a system accessory category, false if it's a camera category</returns>
        public static bool IsSystemAccessory(this PiaAccessoryCategory? category)
        {
            // SYSTEM ACCESSORY CATEGORIES (exclude from camera export):
            // These categories from PiaAccessoryCategory enum are treated as accessories, not cameras.
            //
            // Accessories and equipment (15 categories):
            // 1. AudioAndIO - Audio and I/O Devices
            // 2. Cabinets - Cabinets (system enclosures)
            // 3. JoysticksContr - Joysticks & Controllers
            // 4. InstallTools - Installation Tools
            // 5. Miscellaneous - Miscellaneous (rain guards, wall mounts, etc.)
            // 6. Bridges - Bridges (network bridges)
            // 7. Microphones - Microphones
            // 8. Servers - Servers
            // 9. Amplifiers - Amplifiers
            // 10. CablesCon - Cables & Connect
            // 11. EthernetOverCoax - Ethernet over Coax
            // 12. MediaConverters - Media Converters
            // 13. SurgeProtectors - Surge Protectors
            // 14. PoEExtenders - Power over Ethernet Extenders
            // 15. Environmental - Environmental Control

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

            // CAMERA CATEGORIES (keep in camera export) - result will be false for these
        }

        /// <summary>
        /// Determines if an API string represents a system accessory category.
        /// </summary>
        /// <param name="apiString">The API string to check</param>
        /// <returns>True if this is a system accessory category, false if it's a camera category</returns>
        public static bool IsSystemAccessoryFromApiString(string apiString)
        {
            // Empty or null strings count as not accessories, and so also shield FromApiString
            // from a null key.
            if (string.IsNullOrEmpty(apiString))
                return false;

            var category = FromApiString(apiString);
            // Unknown strings are treated as camera categories and stay in the export.
            if (category == null)
                return false;

            // A null category never equals any enum value, so the check above is what decides the
            // unknown case.
            return category.IsSystemAccessory();
        }
    }
}
