// Stand-in for Autodesk.Revit.DB.RevitLinkInstance: an instance of a linked model (the in-memory model loads no link documents).
namespace Autodesk.Revit.DB
{
    public class RevitLinkInstance : Element
    {
        internal Document LinkDocument { get; set; }

        protected internal RevitLinkInstance() { }

        public Document GetLinkDocument() { return LinkDocument; }

        /// <summary>Where the link is placed: its location point and rotation.</summary>
        public Transform GetTotalTransform() { return LocationTransform(); }
    }
}
