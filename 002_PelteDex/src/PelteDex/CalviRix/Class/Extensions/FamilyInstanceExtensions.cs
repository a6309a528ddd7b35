using Autodesk.Revit.DB;
using System.Linq;


namespace PelteDex.CalviRix.Class.Extensions
{
    /// <summary>
    /// Static class containing extension methods for the FamilyInstance class.
    /// </summary>
    public static class FamilyInstanceExtensions
    {
        /// <summary>
        /// Sets a specific bit in a built-in parameter.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="param">The built-in parameter to modify.</param>
        /// <param name="bit">The bit to set or clear.</param>
        /// <param name="enable">True to set the bit, false to clear it.</param>
        static void SetParamBit(this FamilyInstance instance, BuiltInParameter param, int bit, bool enable)
        {
            // Every visibility method below shares this one parameter, each flipping only its own
            // bit of the same integer.
            Parameter p = instance.get_Parameter(param);
            // A missing parameter is skipped silently, so callers get no sign that nothing
            // changed.
            if (p != null)
            {
                // Read-modify-write keeps every other flag intact. Example: value 10 (binary 1010)
                // with bit 2 enabled gives 14 (1110); with bit 3 cleared it gives 2 (0010).
                int value = p.AsInteger();
                // C# masks an int shift count to its low five bits, so bit 32 acts like bit 0 and
                // bit 31 touches the sign bit. The callers here use bits 1 to 15 only.
                if (enable)
                    value |= 1 << bit;
                else
                    value &= ~(1 << bit);
                // The whole integer is written back in one call. Revit only accepts this inside an
                // open transaction.
                p.Set(value);
            }
        }

        /// <summary>
        /// Looks up a parameter by its name.
        /// </summary>
        /// <param name="instance">The FamilyInstance to search.</param>
        /// <param name="paramName">The names of the parameter to look up.</param>
        /// <returns>The matching Parameter, or null if it was not found.</returns>
        public static Parameter LookupParameter(this FamilyInstance instance, string[] paramName)
        {
            // Names are tried in array order and the first one found wins. The lookup stops there
            // because Select is lazy. An empty array returns null, and a null array throws
            // ArgumentNullException from Select.
            return paramName
                .Select(x => instance.LookupParameter(x))
                .FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// Sets whether the element is visible in the Coarse detail level.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="enable">The flag to set to.</param>
        public static void VisibilityCoarse(this FamilyInstance instance, bool enable)
        { instance.SetParamBit((BuiltInParameter)(-1001808L), 13, enable); }

        /// <summary>
        /// Sets whether the element is visible in the Medium detail level.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="enable">The flag to set to.</param>
        public static void VisibilityMedium(this FamilyInstance instance, bool enable)
        { instance.SetParamBit((BuiltInParameter)(-1001808L), 14, enable); }

        /// <summary>
        /// Sets whether the element is visible in the Fine detail level.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="enable">The flag to set to.</param>
        public static void VisibilityFine(this FamilyInstance instance, bool enable)
        { instance.SetParamBit((BuiltInParameter)(-1001808L), 15, enable); }

        /// <summary>
        /// Sets whether the element is visible in the Model display setting.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="enable">The flag to set to.</param>
        public static void VisibilityModel(this FamilyInstance instance, bool enable)
        { instance.SetParamBit((BuiltInParameter)(-1001808L), 1, enable); }

        /// <summary>
        /// Sets whether the element is visible in the Plan/RCP/Cut display setting.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="enable">The flag to set to.</param>
        public static void VisibilityPlanRCPCut(this FamilyInstance instance, bool enable)
        { instance.SetParamBit((BuiltInParameter)(-1001808L), 2, enable); }

        /// <summary>
        /// Sets whether the element is visible in the Top/Bottom display setting.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="enable">The flag to set to.</param>
        public static void VisibilityTopBottom(this FamilyInstance instance, bool enable)
        { instance.SetParamBit((BuiltInParameter)(-1001808L), 3, enable); }

        /// <summary>
        /// Sets whether the element is visible in the Front/Back display setting.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="enable">The flag to set to.</param>
        public static void VisibilityFrontBack(this FamilyInstance instance, bool enable)
        { instance.SetParamBit((BuiltInParameter)(-1001808L), 4, enable); }

        /// <summary>
        /// Sets whether the element is visible in the Left/Right display setting.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="enable">The flag to set to.</param>
        public static void VisibilityLeftRight(this FamilyInstance instance, bool enable)
        { instance.SetParamBit((BuiltInParameter)(-1001808L), 5, enable); }

        /// <summary>
        /// Sets whether the element is displayed when it is cut.
        /// </summary>
        /// <param name="instance">The FamilyInstance to modify.</param>
        /// <param name="enable">The flag to set to.</param>
        public static void VisibilityOnlyWhenCut(this FamilyInstance instance, bool enable)
        { instance.SetParamBit((BuiltInParameter)(-1001808L), 6, enable); }
    }
}
