// Piece of WordDocumentHelper with InsertRow, which the report calls for each field of view. The table comes with two rows of three cells (the first two cells of the first row are
// merged afterwards): the first row names the camera and its field of view and gives the camera's model; the second holds
// the 3D view's image (when one was exported) and the field of view's view name; a row is added for each of the camera's
// mark and comments that is set.
using System.Drawing;
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraRichEdit.API.Native;
using Document = DevExpress.XtraRichEdit.API.Native.Document;

namespace PelteDex.PridaDor.Functions
{
    public partial class WordDocumentHelper
    {
        private void InsertRow(Bitmap img, Document document, Table table, AxisCamera camera, FieldOfView fov, int fovCount)
        {
            string cameraName = camera.FamilyInstance.GetCameraNameParameter()?.AsString() ?? string.Empty;
            string fovId = fov.FamilyInstance.GetIDFOVParameter()?.AsString() ?? string.Empty;
            document.InsertText(table[0, 0].Range.Start, fovCount > 1 || fovId.Length > 0 ? cameraName + " - " + fovId : cameraName);
            document.InsertText(table[0, 2].Range.Start, camera.ModelName ?? string.Empty);
            if (img != null) document.Images.Insert(table[1, 0].Range.Start, DocumentImageSource.FromImage(img));
            document.InsertText(table[1, 1].Range.Start, HelperFunctions.GetViewName(camera, 1, cameraName, fovId) ?? string.Empty);
            foreach (Parameter parameter in new[] { camera.FamilyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_MARK), camera.FamilyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS) })
            {
                string value = parameter?.AsString();
                if (string.IsNullOrEmpty(value)) continue;
                TableRow row = table.Rows.InsertAfter(table.Rows.Count - 1);
                document.InsertText(row.Cells[1].Range.Start, parameter.Definition.Name);
                document.InsertText(row.Cells[2].Range.Start, value);
            }
        }
    }
}
