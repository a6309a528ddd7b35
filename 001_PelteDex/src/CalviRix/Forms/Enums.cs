/*
 * Names action and post-action kinds, numbered from zero by position.
 */
namespace CalviRix.Forms
{
    public enum PostActionType
    {
        Cleanup
    }
    public enum ActionType
    {
        Update,
        Parameter,
        SetHostParameterLabel,
        SetHostParameterSymbol,
        LoadFamily,
        RemoveFamily
    }
}
