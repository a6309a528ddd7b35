using Autodesk.Revit.DB;

namespace CalviRix.Class.Commands
{
    /// <summary>
    /// Family load options that always load the family again when it is already in the document,
    /// in use or not, with the file's parameter values; a shared nested family is taken from the
    /// loaded family too.
    /// </summary>
    public class AlwaysReloadFamilyOptions : IFamilyLoadOptions
    {
        public bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues)
        {
            overwriteParameterValues = true;
            return true;
        }

        public bool OnSharedFamilyFound(Family sharedFamily, bool familyInUse, out FamilySource source, out bool overwriteParameterValues)
        {
            source = FamilySource.Family;
            overwriteParameterValues = true;
            return true;
        }
    }
}
