using Autodesk.Revit.DB;

namespace CalviRix.Class
{
    /// <summary>
    /// Answers the host when the family update loads its source family into the open family: an
    /// existing copy is overwritten with the loaded one and its parameter values, shared nested
    /// families come from the loaded family (written from its callers; no copy was in the repo).
    /// </summary>
    public class FamilyLoadHandler : IFamilyLoadOptions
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
