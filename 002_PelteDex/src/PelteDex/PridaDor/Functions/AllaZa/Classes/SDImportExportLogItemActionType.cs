/*
 * Kinds of action a log entry can record, from parameter updates to loaded families and updated
 * types.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public enum SDImportExportLogItemActionType
    {
        ParameterUpdate,
        ParameterMissing,
        FloorPlanGenerated,
        ObjectMoved,
        ObjectDeleted,
        ObjectCreated,
        FamilyMissing,
        FamilyLoaded,
        TypeUpdated,
    }

}
