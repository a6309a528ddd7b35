/*
 * Maps each shared parameter the add-in uses to a SharedParameters member whose EnumGuid attribute
 * holds the parameter's settings. Those settings are its name, an identifier string, instance or
 * type binding, value kind, property group, two flags and the Revit categories it attaches to.
 * SpecTypeEnum and BindingType supply the value-kind and binding arguments of those attributes.
 * The member name is not the parameter name: ALVOTIXHanging carries "ALVOTIX.DoorSwing", so the
 * text has to come from the attribute. The members cover door and window fields, wall fields,
 * structural position values, rebar fields, room and area classification, and one yes/no field on
 * security devices.
 */
using Autodesk.Revit.DB;
using System;

namespace CalviRix.Class.Enums
{
    /// <summary>
    /// Members take implicit values 0 to 31 in declaration order, so inserting or reordering
    /// members renumbers every later member, and any stored integer would then point at a different
    /// parameter. The seventh attribute argument is true on every member, and BindingType.Element
    /// appears on none.
    /// </summary>
    public enum SharedParameters
    {
        /// <summary>
        /// Reference
        /// </summary>
        [EnumGuid("ALVOTIX.Instances", "{000ALVOTIX-0000-0000-0000-000000000000}", BindingType.Type, SpecTypeEnum.Integer, BuiltInParameterGroup.PG_GEOMETRY, false, true,
        BuiltInCategory.OST_Windows, BuiltInCategory.OST_Doors, BuiltInCategory.OST_Walls)]
        ALVOTIXInstances,



        /// <summary>
        /// The sixth attribute argument is true only here and on ALVOTIXInternaldoor,
        /// ALVOTIXOpening, the three wall text fields and BrasaTec; every other member passes
        /// false.
        /// </summary>
        [EnumGuid("ALVOTIX.DoorSwing", "{000ALVOTIX-0000-0000-0000-000000000001}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_GEOMETRY, true, true,
        BuiltInCategory.OST_Windows, BuiltInCategory.OST_Doors)]
        ALVOTIXHanging,
        /// <summary>
        /// The name text contains a non-ASCII letter, so anything that compares or stores it must
        /// keep the text encoding intact.
        /// </summary>
        [EnumGuid("ALVOTIX.Innerdörr", "{000ALVOTIX-0000-0000-0000-000000000002}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_GEOMETRY, true, true,
        BuiltInCategory.OST_Windows, BuiltInCategory.OST_Doors)]
        ALVOTIXInternaldoor,
        /// <summary>
        /// Binds per type, not per instance, like ALVOTIXInstances.
        /// </summary>
        [EnumGuid("ALVOTIX.Opening", "{000ALVOTIX-0000-0000-0000-000000000003}", BindingType.Type, SpecTypeEnum.Text, BuiltInParameterGroup.PG_GEOMETRY, true, true,
            BuiltInCategory.OST_Windows, BuiltInCategory.OST_Doors)]
        ALVOTIXOpening,
        // Wall parameters
        [EnumGuid("ALVOTIX.WallBaseLevel", "{000ALVOTIX-0000-0000-0000-000000000004}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, true, true,
        BuiltInCategory.OST_Walls)]
        WallBaseLevel, // Seina alustase text väärtus base + offset
        /// <summary>
        /// This is the only wall field with a numeric spec (Area); the other three wall fields use
        /// Text, so their values are strings rather than measured numbers.
        /// </summary>
        [EnumGuid("ALVOTIX.WallGrossArea", "{000ALVOTIX-0000-0000-0000-000000000005}", BindingType.Instance, SpecTypeEnum.Area, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Walls)]
        WallGrossArea, // Seina brutopind
        [EnumGuid("ALVOTIX.WallTopLevel", "{000ALVOTIX-0000-0000-0000-000000000006}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, true, true,
        BuiltInCategory.OST_Walls)]
        WallTopLevel, // Seina kõrguse text väärtus top + offset
        [EnumGuid("ALVOTIX.WallOrientation", "{000ALVOTIX-0000-0000-0000-000000000007}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, true, true,
        BuiltInCategory.OST_Walls)]
        WallOrientation, // Seina suund küni direction
        /// <summary>
        /// POS_X through Z2_GLOBAL share one layout: Length spec, INVALID as the group, sixth
        /// argument false, and only structural columns and foundations as categories; each plain
        /// name is paired with a _GLOBAL one.
        /// </summary>
        [EnumGuid("POS_X", "{000ALVOTIX-0000-0000-0000-000000000008}", BindingType.Instance, SpecTypeEnum.Length, BuiltInParameterGroup.INVALID, false, true,
        BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
        POS_X, // Element asukoht X-telje suunas
        [EnumGuid("POS_X_GLOBAL", "{000ALVOTIX-0000-0000-0000-000000000009}", BindingType.Instance, SpecTypeEnum.Length, BuiltInParameterGroup.INVALID, false, true,
        BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
        POS_X_GLOBAL, // Element asukoht X-telje suunas
        [EnumGuid("POS_Y", "{000ALVOTIX-0000-0000-0000-000000000010}", BindingType.Instance, SpecTypeEnum.Length, BuiltInParameterGroup.INVALID, false, true,
        BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
        POS_Y, // Element asukoht Y-telje suunas
        [EnumGuid("POS_Y_GLOBAL", "{000ALVOTIX-0000-0000-0000-000000000011}", BindingType.Instance, SpecTypeEnum.Length, BuiltInParameterGroup.INVALID, false, true,
        BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
        POS_Y_GLOBAL, // Element asukoht Y-telje suunas
        /// <summary>
        /// SLength is the only one of the nine fields in this block without a _GLOBAL partner.
        /// </summary>
        [EnumGuid("SLength", "{000ALVOTIX-0000-0000-0000-000000000012}", BindingType.Instance, SpecTypeEnum.Length, BuiltInParameterGroup.INVALID, false, true,
        BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
        SLength, // Elemendi pikkus
        [EnumGuid("Z1", "{000ALVOTIX-0000-0000-0000-000000000013}", BindingType.Instance, SpecTypeEnum.Length, BuiltInParameterGroup.INVALID, false, true,
        BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
        Z1, // Elemendi asetus Z-telje suunas
        [EnumGuid("Z1_GLOBAL", "{000ALVOTIX-0000-0000-0000-000000000014}", BindingType.Instance, SpecTypeEnum.Length, BuiltInParameterGroup.INVALID, false, true,
        BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
        Z1_GLOBAL, // Elemendi asetus Z-telje suunas
        [EnumGuid("Z2", "{000ALVOTIX-0000-0000-0000-000000000015}", BindingType.Instance, SpecTypeEnum.Length, BuiltInParameterGroup.INVALID, false, true,
        BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
        Z2, // Elemendi asetus Z-telje suunas
        [EnumGuid("Z2_GLOBAL", "{000ALVOTIX-0000-0000-0000-000000000016}", BindingType.Instance, SpecTypeEnum.Length, BuiltInParameterGroup.INVALID, false, true,
        BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
        Z2_GLOBAL, // Elemendi asetus Z-telje suunas
        /// <summary>
        /// The three rebar fields bind only to OST_Rebar and use the Text spec in the identity data
        /// group.
        /// </summary>
        [EnumGuid("ALVOTIX.DistributionSymbolIds", "{000ALVOTIX-0000-0000-0000-000000000017}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Rebar)]
        ALVOTIXDistributionSymbolIds,
        [EnumGuid("ALVOTIX.DetailGroupIds", "{000ALVOTIX-0000-0000-0000-000000000018}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Rebar)]
        ALVOTIXDetailGroupIds,
        [EnumGuid("ALVOTIX.RebarTagId", "{000ALVOTIX-0000-0000-0000-000000000019}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Rebar)]
        ALVOTIXRebarTagId, // Märgis
        /// <summary>
        /// Of the FI2 fields, Rumsfunktion, Utrymmesklass Beskrivning, Byggnadsbeskrivning and
        /// Byggnads ID attach to both areas and rooms; the rest attach to areas only.
        /// </summary>
        [EnumGuid("Rumsfunktion FI2", "{000ALVOTIX-0000-0000-0000-000000000020}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas, BuiltInCategory.OST_Rooms)]
        FI2Rumsfunktion,
        [EnumGuid("Utrymmesklass FI2 Beskrivning", "{000ALVOTIX-0000-0000-0000-000000000021}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas, BuiltInCategory.OST_Rooms)]
        FI2UtrymmesklassBeskrivning,
        [EnumGuid("Utrymmesklass FI2", "{000ALVOTIX-0000-0000-0000-000000000022}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas)]
        FI2Utrymmesklass,
        /// <summary>
        /// The parameter name is the bare word Department, without the FI2 suffix the neighbouring
        /// names carry, so it has to be matched exactly as written.
        /// </summary>
        [EnumGuid("Department", "{000ALVOTIX-0000-0000-0000-000000000023}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas)]
        FI2Department,
        [EnumGuid("Areatyp FI2", "{000ALVOTIX-0000-0000-0000-000000000024}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas)]
        FI2AreaType,
        [EnumGuid("Utrymmestyp SIS FI2", "{000ALVOTIX-0000-0000-0000-000000000025}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas)]
        FI2UtrymmestypSIS,
        [EnumGuid("Rums-GUID FI2", "{000ALVOTIX-0000-0000-0000-000000000026}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas)]
        FI2RoomGuid,
        /// <summary>
        /// Like ALVOTIX.Innerdörr, the name contains a non-ASCII letter.
        /// </summary>
        [EnumGuid("Rumshöjd", "{000ALVOTIX-0000-0000-0000-000000000027}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas)]
        FI2RoomHeight,
        [EnumGuid("Byggnadsbeteckning FI2", "{000ALVOTIX-0000-0000-0000-000000000028}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas)]
        FI2Byggnadsbeteckning,
        [EnumGuid("Byggnadsbeskrivning FI2", "{000ALVOTIX-0000-0000-0000-000000000029}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas, BuiltInCategory.OST_Rooms)]
        FI2Byggnadsbeskrivning,
        [EnumGuid("Byggnads ID FI2", "{000ALVOTIX-0000-0000-0000-000000000030}", BindingType.Instance, SpecTypeEnum.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true,
        BuiltInCategory.OST_Areas, BuiltInCategory.OST_Rooms)]
        FI2ByggnadsID,

        // 3D View parameter
        [EnumGuid("Auto Update 3d View Name", "{000ALVOTIX-D385-4608-8862-52FB33C4931F}", BindingType.Instance, SpecTypeEnum.YesNo, BuiltInParameterGroup.PG_TEXT, true, true,
        BuiltInCategory.OST_SecurityDevices)]
        BrasaTec, // Auto update view name toggle
    }

    /// <summary>
    /// Members are numbered by position from Text = 0 to Image = 11, so default(SpecTypeEnum) is
    /// Text and inserting a member renumbers all later ones. SharedParameters uses Text, Integer,
    /// Area, Length and YesNo.
    /// </summary>
    public enum SpecTypeEnum
    {
        Text,
        Number,
        Area,
        Integer,
        Length,
        YesNo,
        Volume,
        Currency,
        MassDensity,
        URL,
        Material,
        Image
    }

    /// <summary>
    /// Enum to determine how the shared parameter should be bound to the Revit document
    /// </summary>
    public enum BindingType
    {
        /// <summary>
        /// Checkbox to include the parameter in element binding
        /// </summary>
        Element = 0,

        /// <summary>
        /// Checkbox to include the parameter in instance binding
        /// </summary>
        Instance = 1,

        /// <summary>
        /// Checkbox to include the parameter in type binding
        /// </summary>
        Type = 2
    }
}
