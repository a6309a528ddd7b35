namespace TelnoBex.Classes
{
    /// <summary>
    /// What the update tool does with a placed product: nothing, reload its family, or swap it for a
    /// replacement product; Fail marks a row that could not be matched. ReplacibleNoFamily (part 002's
    /// ProductRepository): replacements exist, but none has its family file.
    /// </summary>
    public enum UpdateType
    {
        NoUpdate,
        Update,
        UpdateAndReplace,
        Fail,
        ReplacibleNoFamily
    }
}
