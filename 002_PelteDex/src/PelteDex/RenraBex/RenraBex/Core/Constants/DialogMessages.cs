namespace PelteDex.RenraBex.RenraBex.Core.Constants
{
    /// <summary>
    /// Texts shown or logged for values that are missing (written from its callers; no copy was in
    /// the repo).
    /// </summary>
    public static class DialogMessages
    {
        public const string NullValue = "null";
    }
}
