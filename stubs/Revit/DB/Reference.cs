// Stand-in for Autodesk.Revit.DB.Reference: a reference to an element (or a part of it).
namespace Autodesk.Revit.DB
{
    public class Reference
    {
        public Reference(Element element)
        {
            ElementId = element.Id;
            ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_NONE;
            UniqueId = element.UniqueId;
        }

        internal Reference(ElementId id, XYZ point) { ElementId = id; GlobalPoint = point; }

        internal string UniqueId { get; }
        public ElementId ElementId { get; }
        public ElementId LinkedElementId { get { return ElementId.InvalidElementId; } }
        public ElementReferenceType ElementReferenceType { get; }
        public XYZ GlobalPoint { get; }

        public string ConvertToStableRepresentation(Document document)
        {
            return document.GetElement(ElementId)?.UniqueId ?? ElementId.ToString();
        }

        public static Reference ParseFromStableRepresentation(Document document, string representation)
        {
            var e = document.GetElement(representation);
            if (e == null) throw new Autodesk.Revit.Exceptions.ArgumentException("Not a reference of this document.");
            return new Reference(e);
        }
    }
}
