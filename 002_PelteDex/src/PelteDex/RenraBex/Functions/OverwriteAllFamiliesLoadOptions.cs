using Autodesk.Revit.DB;

namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Family load options of the design standard migration: every family found in the document,
    /// shared nested ones included, is overwritten by the loaded file with its parameter values
    /// (written from its callers; no copy was in the repo).
    /// </summary>
    public class OverwriteAllFamiliesLoadOptions : IFamilyLoadOptions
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
