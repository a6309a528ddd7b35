namespace PelteDex.ZalbeNo
{
    /// <summary>
    /// Texts of the update tool that FamilyUpdater reads: each entry gives its own key,
    /// as a resource set with a missing entry would show its name.
    /// </summary>
    internal static class Resources
    {
        internal static string TransactionUpdateName => nameof(TransactionUpdateName);
        internal static string Errors => nameof(Errors);
    }
}
