#define RELEASE_LT_2024
#define RVTAPP_GT_2021

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using PelteDex.Classes;
using RevitToolkit.External;
using System.Windows.Forms;
using Microsoft.ApplicationInsights;

#if RELEASE_LT_2024
using Autodesk.Revit.DB.ExtensibleStorage;
#else
using Autodesk.Revit.DB.Structure;
#endif

namespace PelteDex.Features.CollisionDetection
{
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class ClearCollisionDetectionCommand : ExternalCommand
    {
        public override void Execute()
        {
            new ClearCollisionDetection().Execute(this.ExternalCommandData, this.ErrorMessage, this.ElementSet, false);
        }
    }
}
