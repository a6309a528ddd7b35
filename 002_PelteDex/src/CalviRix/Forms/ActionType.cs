/*
 * Lists six action kinds, from updates and parameters to loading and removing families.
 */
namespace CalviRix.Forms
{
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
