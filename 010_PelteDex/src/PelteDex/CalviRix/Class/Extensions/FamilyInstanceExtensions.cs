/*
 * Extension methods that turn single bits of a family instance's integer geometry visibility
 * parameter on or off, with one method per bit (13, 14, 15 and 1 through 6). Each method reads the
 * current value, changes only its own bit and writes the value back, so the other bits are kept.
 * Writing a parameter changes the document, so the calls need an open transaction.
 */
using Autodesk.Revit.DB;

namespace PelteDex.CalviRix.Class.Extensions;

public static class FamilyInstanceExtensions
{
  public static void VisibilityCoarse(this FamilyInstance instance, bool enable)
  {
    InstanceParamSetBit(instance, BuiltInParameter.GEOM_VISIBILITY_PARAM, 13, enable);
  }
  public static void VisibilityMedium(this FamilyInstance instance, bool enable)
  {
    InstanceParamSetBit(instance, BuiltInParameter.GEOM_VISIBILITY_PARAM, 14, enable);
  }
  public static void VisibilityFine(this FamilyInstance instance, bool enable)
  {
    InstanceParamSetBit(instance, BuiltInParameter.GEOM_VISIBILITY_PARAM, 15, enable);
  }
  public static void VisibilityModel(this FamilyInstance instance, bool enable)
  {
    InstanceParamSetBit(instance, BuiltInParameter.GEOM_VISIBILITY_PARAM, 1, enable);
  }
  public static void VisibilityPlanRCPCut(this FamilyInstance instance, bool enable)
  {
    InstanceParamSetBit(instance, BuiltInParameter.GEOM_VISIBILITY_PARAM, 2, enable);
  }
  public static void VisibilityTopBottom(this FamilyInstance instance, bool enable)
  {
    InstanceParamSetBit(instance, BuiltInParameter.GEOM_VISIBILITY_PARAM, 3, enable);
  }
  public static void VisibilityFrontBack(this FamilyInstance instance, bool enable)
  {
    InstanceParamSetBit(instance, BuiltInParameter.GEOM_VISIBILITY_PARAM, 4, enable);
  }
  public static void VisibilityLeftRight(this FamilyInstance instance, bool enable)
  {
    InstanceParamSetBit(instance, BuiltInParameter.GEOM_VISIBILITY_PARAM, 5, enable);
  }
  public static void VisibilityOnlyWhenCut(this FamilyInstance instance, bool enable)
  {
    InstanceParamSetBit(instance, BuiltInParameter.GEOM_VISIBILITY_PARAM, 6, enable);
  }

  /// <summary>
  /// Does nothing when the instance has no such parameter, and the result of Set is ignored.
  /// Example: a value of 3 with bit 13 enabled becomes 3 | 8192 = 8195, and disabling bit 1 on 3
  /// gives 3 &amp; ~2 = 1.
  /// </summary>
  private static void InstanceParamSetBit(this FamilyInstance instance, BuiltInParameter parameter, int bit, bool enable)
  {
    var elemParam = instance.get_Parameter(parameter);
    if (elemParam != null)
    {
      var intValue = elemParam.AsInteger();
      if (enable)
        intValue |= 1 << bit; // Set the bit
      else
        intValue &= ~(1 << bit); // Clear the bit

      elemParam.Set(intValue);
    }
  }
}
