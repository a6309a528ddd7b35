// Stand-in for Autodesk.Revit.DB.ExtensibleStorage.DataStorage: an invisible element that only carries entities.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class DataStorage : Element
    {
        protected internal DataStorage() { }

        public static DataStorage Create(Document document)
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
            return document.AddElement(new DataStorage());
        }
    }
}
