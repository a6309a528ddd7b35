/*
 * Revit external command that forwards its arguments to ClearCollisionDetection.Execute with false
 * as the extra argument and returns that result. It opens no transaction itself, even though it is
 * marked for manual transactions.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using PelteDex.TelvonexCameras.Functions;
using Application = Autodesk.Revit.ApplicationServices.Application;
using IWin32Window = Autodesk.Revit.UI.IWin32Window;
using PelteDex.Forms;
using System.Data.SqlTypes;
using PelteDex.Classes.RevitExtensions;

namespace PelteDex.Features.CollisionDetection
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ClearCollisionDetectionCommand : IExternalCommand
    {

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ClearCollisionDetection clearAllNew = new ClearCollisionDetection();

            var res = clearAllNew.Execute(commandData, ref message, elements, false);
            return res;
        }
    }
}
