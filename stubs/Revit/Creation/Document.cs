// Stand-in for Autodesk.Revit.Creation.Document: creates elements in a project (Document.Create).
namespace Autodesk.Revit.Creation
{
    public class Document : ItemFactoryBase
    {
        internal Document(Autodesk.Revit.DB.Document document) : base(document) { }
    }
}
