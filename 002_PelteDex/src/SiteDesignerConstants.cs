/// <summary>
/// The accessory slots AccessoryPlacer sets on a camera type. Each slot is named by the type
/// parameter that holds it: the names are the ones
/// AxisCamera reads the same slots from (MountingTypePIA, HousingAccessoriesTypePIA,
/// MountingAccessoriesTypePIA, AccessoriesTypePIA) and Constants.FamilyPIAID_Housing, paired as
/// AccessoryPlacer.GetCurrentPIAID pairs them; so each slot name and its _VALUE are the same text.
/// </summary>
internal static class SiteDesignerConstants
{
    public const string PARAMETER_MOUNTING = "AXIS Mounting";
    public const string PARAMETER_MOUNTING_VALUE = PARAMETER_MOUNTING;
    public const string PARAMETER_HOUSING_MODIFICATIONHOUSING = "AXIS Housing Accessories";
    public const string PARAMETER_HOUSING_MODIFICATIONHOUSING_VALUE = PARAMETER_HOUSING_MODIFICATIONHOUSING;
    public const string PARAMETER_HOUSING_MODIFICATION2 = "AXIS Mounting Accessories";
    public const string PARAMETER_HOUSING_MODIFICATION2_VALUE = PARAMETER_HOUSING_MODIFICATION2;
    public const string PARAMETER_HOUSING_MODIFICATION1 = "AXIS Accessories";
    public const string PARAMETER_HOUSING_MODIFICATION1_VALUE = PARAMETER_HOUSING_MODIFICATION1;
    public const string PARAMETER_HOUSING_MODIFICATION3 = PelteDex.PridaDor.Functions.AllaZa.Functions.Constants.FamilyPIAID_Housing;
    public const string PARAMETER_HOUSING_MODIFICATION3_VALUE = PARAMETER_HOUSING_MODIFICATION3;

    /// <summary>
    /// The type a slot falls back to when nothing is chosen: the unmounted nested type, as
    /// AccessoryInfo.ParseParameterIndex recognises it.
    /// </summary>
    public const string DEFAULT_SYMBOL = PelteDex.PridaDor.Functions.AllaZa.Functions.Constants.UnmountedNestedCameraTypeName;
}
