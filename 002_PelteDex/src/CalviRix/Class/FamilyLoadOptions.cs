using Autodesk.Revit.DB;

namespace CalviRix.Class
{
    /// <summary>
    /// Family load options of the family update: a family already in the document is replaced by
    /// the source file's version, parameter values included, and shared nested families come from
    /// the loaded family (written from its callers; no copy was in the repo).
    /// </summary>
    public class FamilyLoadOptions : IFamilyLoadOptions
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
