using Autodesk.Revit.Attributes;
using RevitToolkit.External;

namespace PelteDex.Features.CollisionDetection
{
    /// <summary>
    /// The clear button of the 3D collision detection panel (RibbonButtons.ClearTreeD): clears the
    /// collision detection as ClearCollisionDetectionCommand does, asking for the 3D run (written
    /// from its caller; no part held it).
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ClearCollisionDetection3dCommand : ExternalCommand
    {
        public override void Execute()
        {
            new ClearCollisionDetection().Execute(this.ExternalCommandData, this.ErrorMessage, this.ElementSet, true);
        }
    }
}
