using PelteDex.PridaDor.Functions.AllaZa.Functions;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions
{
    public static class Constants
    {
        /// <summary>
        /// Width-to-height ratio of the camera view, about 1.778; for example, a height of 9 gives
        /// a width of 16.
        /// </summary>
        public const double ASPECT_RATIO = 16.0 / 9.0;

        // Unit markers at the end of family names (AxisCamera.GetProductSystem, GetSuffix).
        public const string ImperialTag = "(imperial)";
        public const string MetricTag = "(m)";

        // Bracket markers put in front of family names; AxisCamera strips them to find the
        // catalogue file name.
        public const string BracketRemoveText = "# ";
        public const string BracketRemoveGen1Text = "* ";

        // Family type parameters holding the placement id and the nested mount, accessory,
        // enclosure and housing types (AxisCamera reads the same parameters).
        public const string FamilyPIAID_Placement = "AXIS Placement";
        public const string FamilyPIAID_Primary = "AXIS Mounting";
        public const string FamilyPIAID_Accessory = "AXIS Mounting Accessories";
        public const string FamilyPIAID_EnvironmentEnclosure = "AXIS Housing Accessories";
        public const string FamilyPIAID_Housing = "AXIS Housing";

        // Lowercase: AccessoryInfo.Match compares it with the lowercased family name; these
        // families also carry the housing id.
        public const string CameraBFamilyStartsWith = "window";

        // Nested family and type standing for "no mount" (AxisCamera.GetTypeNumber gives 0 for them).
        public const string UnmountedCameraFamilyName = "Generic";
        public const string UnmountedNestedCameraTypeName = "0";

    }
}
