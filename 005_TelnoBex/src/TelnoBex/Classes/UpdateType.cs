namespace TelnoBex.Classes
{
    /// <summary>
    /// What the update tool does with a placed product: nothing, reload its family, or swap it for a
    /// replacement product; Fail marks a row that could not be matched.
    /// </summary>
    public enum UpdateType
    {
        NoUpdate,
        Update,
        UpdateAndReplace,
        Fail
    }
}
