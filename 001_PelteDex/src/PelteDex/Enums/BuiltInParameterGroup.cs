/*
 * Declares parameter property groups as named integer constants: INVALID = -1, then negative codes
 * starting at -5000100 and falling, with some codes skipped. The names match the groups passed in
 * the shared parameter attributes, such as PG_GEOMETRY, PG_IDENTITY_DATA, PG_TEXT and INVALID.
 * Each value is set explicitly, so reordering lines changes nothing, but editing a number changes
 * what a stored integer maps to.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using log4net.Repository.Hierarchy;
using Newtonsoft.Json;
using System.Diagnostics.Eventing.Reader;
using System.Dynamic;
using System.Security.Cryptography;

namespace PelteDex.Enums
{
    /// <summary>
    /// default(BuiltInParameterGroup) is 0, which no member has, so an unset field is neither
    /// INVALID nor any group, and ToString on it gives "0".
    /// </summary>
    public enum BuiltInParameterGroup
    {
        /// <summary>
        /// This is the only value outside the -5000xxx range.
        /// </summary>
        INVALID = -1,
        /// <summary>
        /// The codes fall by one per line from here, except at the gaps noted below.
        /// </summary>
        PG_IDENTITY_DATA = -5000100,
        PG_GEOMETRY = -5000101,
        /// <summary>
        /// -5000102 is skipped, so casting that integer gives an unnamed value for which
        /// Enum.IsDefined returns false.
        /// </summary>
        PG_CONSTRUCTION = -5000103,
        PG_GRAPHICS = -5000104,
        PG_MATERIALS = -5000105,
        PG_UNDERLAY = -5000106,
        PG_STAIR_TREADS = -5000107,
        PG_STAIR_RISERS = -5000108,
        PG_STAIR_STRINGERS = -5000109,
        PG_ELECTRICAL_ENGINEERING = -5000110,
        PG_PLUMBING = -5000111,
        PG_STRUCTURAL = -5000112,
        PG_MECHANICAL = -5000113,
        PG_PHASING = -5000114,
        /// <summary>
        /// Codes -5000115 to -5000118 are skipped between PG_PHASING and here.
        /// </summary>
        PG_CONSTRAINTS = -5000119,
        PG_PATTERN = -5000120,
        PG_VIEW_EXTENTS = -5000121,
        PG_VIEW_CAMERA = -5000122,
        PG_TEXT = -5000123,
        PG_ELECTRICAL_LIGHTING = -5000124,
        PG_ELECTRICAL_LOADS = -5000125,
        PG_MECHANICAL_LOADS = -5000126,
        PG_MECHANICAL_AIRFLOW = -5000127,
        PG_STRUCTURAL_ANALYSIS = -5000128,
        PG_ENERGY_ANALYSIS = -5000129,
        PG_ELECTRICAL = -5000130,
        PG_IFC = -5000131,
        /// <summary>
        /// -5000132 is skipped; the _VERT/_1 and _HORIZ/_2 names below are separate members with
        /// their own codes, not aliases.
        /// </summary>
        PG_CURTAIN_GRID_VERT = -5000133,
        PG_CURTAIN_GRID_1 = -5000134,
        PG_CURTAIN_GRID_HORIZ = -5000135,
        PG_CURTAIN_GRID_2 = -5000136,
        PG_CURTAIN_MULLION_VERT = -5000137,
        PG_CURTAIN_MULLION_1 = -5000138,
        PG_CURTAIN_MULLION_HORIZ = -5000139,
        PG_CURTAIN_MULLION_2 = -5000140,
        PG_CURTAIN_GRID = -5000141,
        /// <summary>
        /// -5000142 is skipped before this member.
        /// </summary>
        PG_REBAR_SYSTEM_LAYERS = -5000143,
        PG_REBAR_ARRAY = -5000144,
        PG_ANALYTICAL_MODEL = -5000145,
        PG_TRANSLATION_IN = -5000146,
        PG_ROTATION_ABOUT = -5000147,
        PG_FIRE_PROTECTION = -5000148,
        PG_TITLE = -5000149,
        PG_TRUSS_FAMILY_VERT_WEB = -5000150,
        PG_TRUSS_FAMILY_DIAG_WEB = -5000151,
        PG_TRUSS_FAMILY_TOP_CHORD = -5000152,
        PG_TRUSS_FAMILY_BOTTOM_CHORD = -5000153,
        PG_PROFILE = -5000154,
        PG_PROFILE_1 = -5000155,
        PG_PROFILE_2 = -5000156,
        PG_GREEN_BUILDING = -5000157,
        PG_PATTERN_APPLICATION = -5000158,
        PG_LIGHT_PHOTOMETRICS = -5000159,
        PG_SLAB_SHAPE_EDIT = -5000160,
        PG_ANALYSIS_RESULTS = -5000161,
        PG_DISPLAY = -5000162,
        PG_CURTAIN_GRID_U = -5000163,
        PG_CURTAIN_GRID_V = -5000164,
        PG_ADSK_MODEL_PROPERTIES = -5000165,
        PG_AREA = -5000166,
        PG_CONCEPTUAL_ENERGY_DATA = -5000167,
        PG_FITTING = -5000168,
        PG_ENERGY_ANALYSIS_DETAILED_AND_CONCEPTUAL_MODELS = -5000169,
        PG_ENERGY_ANALYSIS_DETAILED_MODEL = -5000170,
        PG_ENERGY_ANALYSIS_CONCEPTUAL_MODEL = -5000171,
        PG_FLEXIBLE = -5000172,
        PG_GENERAL = -5000173,
        PG_ELECTRICAL_CIRCUITING = -5000174,
        PG_DATA = -5000175,
        PG_CONCEPTUAL_ENERGY_DATA_BUILDING_SERVICES = -5000176,
        PG_RAILING_SYSTEM_FAMILY_TOP_RAIL = -5000177,
        PG_RAILING_SYSTEM_FAMILY_HANDRAILS = -5000178,
        PG_RAILING_SYSTEM_FAMILY_SEGMENT_PATTERN = -5000179,
        PG_RAILING_SYSTEM_SEGMENT_PATTERN_REPEAT = -5000180,
        PG_RAILING_SYSTEM_SEGMENT_PATTERN_REMAINDER = -5000181,
        PG_RAILING_SYSTEM_SEGMENT_POSTS = -5000182,
        PG_RAILING_SYSTEM_SEGMENT_U_GRID = -5000183,
        PG_RAILING_SYSTEM_SEGMENT_V_GRID = -5000184,
        PG_SUPPORT = -5000185,
        PG_VISIBILITY = -5000186,
        PG_OVERALL_LEGEND = -5000187,
        PG_INSULATION = -5000188,
        PG_LINING = -5000189,
        PG_SYSTEMTYPE_RISEDROP = -5000190,
        PG_ANALYTICAL_ALIGNMENT = -5000191,
        PG_ANALYTICAL_PROPERTIES = -5000192,
        PG_NODES = -5000193,
        PG_LENGTH = -5000194,
        PG_SPLIT_PROFILE_DIMENSIONS = -5000195,
        PG_STAIRS_CALCULATOR_RULES = -5000196,
        PG_STAIRS_TREADS_RISERS = -5000197,
        PG_TERMINATION = -5000198,
        PG_RAILING_SYSTEM_SECONDARY_FAMILY_HANDRAILS = -5000199,
        PG_STAIRS_OPEN_END_CONNECTION = -5000200,
        PG_STAIRS_SUPPORTS = -5000201,
        PG_STAIRS_WINDERS = -5000202,
        PG_CONTINUOUSRAIL_BEGIN_BOTTOM_EXTENSION = -5000203,
        PG_CONTINUOUSRAIL_END_TOP_EXTENSION = -5000204,
        PG_SEGMENTS_FITTINGS = -5000205,
        PG_DIVISION_GEOMETRY = -5000206,
        PG_GEOMETRY_POSITIONING = -5000207,
        PG_REFERENCE = -5000208,
        /// <summary>
        /// -5000209 is skipped.
        /// </summary>
        PG_FABRICATION_PRODUCT_DATA = -5000210,
        PG_FORCES = -5000211,
        PG_MOMENTS = -5000212,
        PG_PRIMARY_END = -5000213,
        PG_SECONDARY_END = -5000214,
        /// <summary>
        /// -5000215 is skipped.
        /// </summary>
        PG_RELEASES_MEMBER_FORCES = -5000216,
        PG_ENERGY_ANALYSIS_ADVANCED = -5000217,
        PG_COUPLER_ARRAY = -5000218,
        PG_ENERGY_ANALYSIS_BUILDING_DATA = -5000219,
        PG_ENERGY_ANALYSIS_ROOM_SPACE_DATA = -5000220,
        PG_ENERGY_ANALYSIS_BLDG_CONS_MTL_THERMAL_PROPS = -5000221,
        /// <summary>
        /// -5000222 to -5000224 are skipped.
        /// </summary>
        PG_STRUCTURAL_SECTION_GEOMETRY = -5000225,
        PG_GEO_LOCATION = -5000226,
        PG_ROUTE_ANALYSIS = -5000227,
        PG_WALL_CROSS_SECTION_DEFINITION = -5000228,
        PG_PRIMARY_UNITS = -5000229,
        PG_ALTERNATE_UNITS = -5000230,
        PG_ELECTRICAL_ANALYSIS = -5000231,
        PG_LIFE_SAFETY = -5000232,
        /// <summary>
        /// This is the lowest code. A member added after it without an explicit value would get
        /// -5000232, the same as PG_LIFE_SAFETY, and the two names would then be equal.
        /// </summary>
        PG_TOPOSOLID_SUBDIVISION = -5000233
    }
}
