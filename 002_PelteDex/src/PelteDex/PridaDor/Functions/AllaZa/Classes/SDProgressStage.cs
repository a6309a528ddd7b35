/*
 * Progress stages of a run, starting at Initializing and ending with Completed, Cancelled or
 * Error.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public enum SDProgressStage
    {
        Initializing,
        ProcessingCameras,
        GeneratingFloorPlans,
        StoringSettings,
        Completed,
        Cancelled,
        Error
    }
}
