namespace TelnoBex.Classes
{
    /// <summary>
    /// What the update tool does with a placed product: nothing, reload its family, or swap it for a
    /// replacement product; Fail marks a row that could not be matched. Part 002's ProductRepository
    /// names the same states CurrentStatus, NoReplacement (no Product parameter: reload the family) and
    /// Replacible, and tells apart ReplacibleNoFamily: replacements exist, but none has its family file.
    /// </summary>
    public enum UpdateType
    {
        NoUpdate,
        Update,
        UpdateAndReplace,
        Fail,
        ReplacibleNoFamily,
        CurrentStatus = NoUpdate,
        NoReplacement = Update,
        Replacible = UpdateAndReplace
    }
}
