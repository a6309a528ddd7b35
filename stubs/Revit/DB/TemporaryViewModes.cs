// Stand-in for Autodesk.Revit.DB.TemporaryViewModes: the temporary modes of one view; here the
// temporary view properties mode that View.EnableTemporaryViewPropertiesMode switches on.
namespace Autodesk.Revit.DB
{
    public class TemporaryViewModes
    {
        private readonly View view;

        internal TemporaryViewModes(View view) { this.view = view; }

        public void DeactivateAllModes() { view.temporaryViewPropertiesId = ElementId.InvalidElementId; }
    }
}
