// Stand-in for Autodesk.Revit.Creation.FamilyItemFactory: creates elements in a document (Document.FamilyCreate).
namespace Autodesk.Revit.Creation
{
    public class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(Autodesk.Revit.DB.Document document) : base(document) { }
    }
}
