// Stand-in for Autodesk.Revit.DB.DocumentPreviewSettings: which view gives the saved file's preview.
namespace Autodesk.Revit.DB
{
    public class DocumentPreviewSettings
    {
        private readonly Document document;

        internal DocumentPreviewSettings(Document document) { this.document = document; }

        public ElementId PreviewViewId { get; set; } = ElementId.InvalidElementId;
        public bool ForceViewUpdate(bool forceViewUpdate) { return forceViewUpdate; }

        public bool IsViewIdValidForPreview(ElementId viewId)
        {
            return viewId == ElementId.InvalidElementId || (document.GetElement(viewId) is View v && !v.IsTemplate && v.CanBePrinted);
        }
    }
}
