/*
 * Declares two enums for a Revit add-in: SpecTypeEnum names kinds of parameter value, and
 * SharedParameters lists parameter definitions. Each SharedParameters member carries an EnumGuid
 * attribute with a parameter name, a GUID string, a binding kind, a Revit ParameterType, a
 * BuiltInParameterGroup, two boolean flags and one or more BuiltInCategory values. A member
 * therefore stands for both a code-side identifier and the data that describes the parameter.
 */
using System;
using System.Windows;
using System.Windows.Forms;

using Autodesk.Revit.UI.Events;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using ARDB = Autodesk.Revit.DB;
using ARUI = Autodesk.Revit.UI;

using static CalviRix.AdInternalFunctions;

#region Enumerables
namespace CalviRix.Class.Enums
{
	/// <summary>
	/// Kinds of value, from text and numbers to measured quantities and references such as Material
	/// and Image; no explicit values are given, so members number from zero in order, and inserting
	/// one before an existing member shifts the numbers of all those after it.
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
	/// The member name is what code refers to, while the first attribute argument is the
	/// parameter's own name; for many entries the two differ (ALVOTIXHanging is named
	/// ALVOTIX.DoorSwing), so renaming one never renames the other.
	/// </summary>
	public enum SharedParameters
	{
		/// <summary>
		/// Bound by type rather than per instance, and the only Integer-typed entry; it applies to
		/// windows, doors and walls.
		/// </summary>
		[EnumGuid("ALVOTIX.Instances", "{000ALVOTIX-0000-0000-0000-000000000000}", BindingType.Type, ParameterType.Integer, BuiltInParameterGroup.PG_GENERAL, false, true, BuiltInCategory.OST_Windows, BuiltInCategory.OST_Doors, BuiltInCategory.OST_Walls)]
		ALVOTIXInstances,
		
		/// <summary>
		/// Instance-bound Text parameter for windows and doors, with both boolean flags true.
		/// </summary>
		[EnumGuid("ALVOTIX.DoorSwing", "{000ALVOTIX-0000-0000-0000-000000000001}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_GENERAL, true, true, BuiltInCategory.OST_Windows, BuiltInCategory.OST_Doors)]
		ALVOTIXHanging,

		/// <summary>
		/// The parameter name contains a non-ASCII letter, so the source file's encoding must keep
		/// it or the name changes.
		/// </summary>
		[EnumGuid("ALVOTIX.Innerdörr", "{000ALVOTIX-0000-0000-0000-000000000002}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_GENERAL, true, true, BuiltInCategory.OST_Windows, BuiltInCategory.OST_Doors)]
		ALVOTIXInternaldoor,

		/// <summary>
		/// The only other type-bound entry besides ALVOTIXInstances; every remaining entry binds
		/// per instance.
		/// </summary>
		[EnumGuid("ALVOTIX.Opening", "{000ALVOTIX-0000-0000-0000-000000000003}", BindingType.Type, ParameterType.Text, BuiltInParameterGroup.PG_GENERAL, true, true, BuiltInCategory.OST_Windows, BuiltInCategory.OST_Doors)]
		ALVOTIXOpening,

		/// <summary>
		/// The wall entries from here on sit in PG_IDENTITY_DATA, not PG_GENERAL, and apply to
		/// walls only.
		/// </summary>
		[EnumGuid("ALVOTIX.WallBaseLevel", "{000ALVOTIX-0000-0000-0000-000000000004}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, true, true, BuiltInCategory.OST_Walls)]
		WallBaseLevel,

		/// <summary>
		/// The only Area-typed entry, and the only wall entry whose first boolean flag is false.
		/// </summary>
		[EnumGuid("ALVOTIX.WallGrossArea", "{000ALVOTIX-0000-0000-0000-000000000005}", BindingType.Instance, ParameterType.Area, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Walls)]
		WallGrossArea,

		[EnumGuid("ALVOTIX.WallTopLevel", "{000ALVOTIX-0000-0000-0000-000000000006}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, true, true, BuiltInCategory.OST_Walls)]
		WallTopLevel,

		[EnumGuid("ALVOTIX.WallOrientation", "{000ALVOTIX-0000-0000-0000-000000000007}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, true, true, BuiltInCategory.OST_Walls)]
		WallOrientation,

		/// <summary>
		/// The coordinate entries from here through Z2_GLOBAL are Length-typed, use
		/// BuiltInParameterGroup.INVALID as their group, apply to structural columns and
		/// foundations, and have names equal to their member names; each of POS_X, POS_Y, Z1 and Z2
		/// has a _GLOBAL twin.
		/// </summary>
		[EnumGuid("POS_X", "{000ALVOTIX-0000-0000-0000-000000000008}", BindingType.Instance, ParameterType.Length, BuiltInParameterGroup.INVALID, false, true, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
		POS_X,

		[EnumGuid("POS_X_GLOBAL", "{000ALVOTIX-0000-0000-0000-000000000009}", BindingType.Instance, ParameterType.Length, BuiltInParameterGroup.INVALID, false, true, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
		POS_X_GLOBAL,

		[EnumGuid("POS_Y", "{000ALVOTIX-0000-0000-0000-000000000010}", BindingType.Instance, ParameterType.Length, BuiltInParameterGroup.INVALID, false, true, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
		POS_Y,

		[EnumGuid("POS_Y_GLOBAL", "{000ALVOTIX-0000-0000-0000-000000000011}", BindingType.Instance, ParameterType.Length, BuiltInParameterGroup.INVALID, false, true, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
		POS_Y_GLOBAL,

		/// <summary>
		/// SLength shares the coordinate entries' type, group and categories but has no _GLOBAL
		/// twin.
		/// </summary>
		[EnumGuid("SLength", "{000ALVOTIX-0000-0000-0000-000000000012}", BindingType.Instance, ParameterType.Length, BuiltInParameterGroup.INVALID, false, true, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
		SLength,

		[EnumGuid("Z1", "{000ALVOTIX-0000-0000-0000-000000000013}", BindingType.Instance, ParameterType.Length, BuiltInParameterGroup.INVALID, false, true, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
		Z1,

		[EnumGuid("Z1_GLOBAL", "{000ALVOTIX-0000-0000-0000-000000000014}", BindingType.Instance, ParameterType.Length, BuiltInParameterGroup.INVALID, false, true, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
		Z1_GLOBAL,

		[EnumGuid("Z2", "{000ALVOTIX-0000-0000-0000-000000000015}", BindingType.Instance, ParameterType.Length, BuiltInParameterGroup.INVALID, false, true, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
		Z2,

		[EnumGuid("Z2_GLOBAL", "{000ALVOTIX-0000-0000-0000-000000000016}", BindingType.Instance, ParameterType.Length, BuiltInParameterGroup.INVALID, false, true, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation)]
		Z2_GLOBAL,

		/// <summary>
		/// The three rebar entries store their values as Text, even where the names suggest element
		/// ids.
		/// </summary>
		[EnumGuid("ALVOTIX.DistributionSymbolIds", "{000ALVOTIX-0000-0000-0000-000000000017}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Rebar)]
		ALVOTIXDistributionSymbolIds,
		
		[EnumGuid("ALVOTIX.DetailGroupIds", "{000ALVOTIX-0000-0000-0000-000000000018}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Rebar)]
		ALVOTIXDetailGroupIds,

		[EnumGuid("ALVOTIX.RebarTagId", "{000ALVOTIX-0000-0000-0000-000000000019}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Rebar)]
		ALVOTIXRebarTagId,

		/// <summary>
		/// The FI2 entries from here through FI2ByggnadsID apply to areas; four of them also apply
		/// to rooms: this one, FI2UtrymmesklassBeskrivning, FI2Byggnadsbeskrivning and
		/// FI2ByggnadsID.
		/// </summary>
		[EnumGuid("Rumsfunktion FI2", "{000ALVOTIX-0000-0000-0000-000000000020}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas, BuiltInCategory.OST_Rooms)]
		FI2Rumsfunktion,
		
		[EnumGuid("Utrymmesklass FI2 Beskrivning", "{000ALVOTIX-0000-0000-0000-000000000021}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas, BuiltInCategory.OST_Rooms)]
		FI2UtrymmesklassBeskrivning,
		
		[EnumGuid("Utrymmesklass FI2", "{000ALVOTIX-0000-0000-0000-000000000022}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas)]
		FI2Utrymmesklass,
		
		/// <summary>
		/// Unlike its FI2 neighbours, the parameter name here is plain Department, without the FI2
		/// suffix.
		/// </summary>
		[EnumGuid("Department", "{000ALVOTIX-0000-0000-0000-000000000023}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas)]
		FI2Department,
		
		[EnumGuid("Areatyp FI2", "{000ALVOTIX-0000-0000-0000-000000000024}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas)]
		FI2AreaType,
		
		[EnumGuid("Utrymmestyp SIS FI2", "{000ALVOTIX-0000-0000-0000-000000000025}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas)]
		FI2UtrymmestypSIS,
		
		[EnumGuid("Rums-GUID FI2", "{000ALVOTIX-0000-0000-0000-000000000026}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas)]
		FI2RoomGuid,
		
		/// <summary>
		/// A height held as Text rather than Length, and its name contains a non-ASCII letter.
		/// </summary>
		[EnumGuid("Rumshöjd", "{000ALVOTIX-0000-0000-0000-000000000027}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas)]
		FI2RoomHeight,
		
		[EnumGuid("Byggnadsbeteckning FI2", "{000ALVOTIX-0000-0000-0000-000000000028}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas)]
		FI2Byggnadsbeteckning,
		
		[EnumGuid("Byggnadsbeskrivning FI2", "{000ALVOTIX-0000-0000-0000-000000000029}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas, BuiltInCategory.OST_Rooms)]
		FI2Byggnadsbeskrivning,
		
		[EnumGuid("Byggnads ID FI2", "{000ALVOTIX-0000-0000-0000-000000000030}", BindingType.Instance, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, BuiltInCategory.OST_Areas, BuiltInCategory.OST_Rooms)]
		FI2ByggnadsID,

		/// <summary>
		/// The only YesNo entry, the only one in PG_ANALYTICAL_ALIGNMENT and the only one for the
		/// views category.
		/// </summary>
		[EnumGuid("Auto Update 3d View Name", "{000ALVOTIX-D385-4608-8862-52FB33C4931F}", BindingType.Instance, ParameterType.YesNo, BuiltInParameterGroup.PG_ANALYTICAL_ALIGNMENT, true, true, BuiltInCategory.OST_Views)]
		AxisAutoUpdateViewName,
	}

}




#endregion
