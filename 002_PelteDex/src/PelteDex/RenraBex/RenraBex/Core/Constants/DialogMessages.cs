namespace PelteDex.RenraBex.RenraBex.Core.Constants
{
    /// <summary>
    /// Texts shown or logged for values that are missing.
    /// </summary>
    public static class DialogMessages
    {
        public const string NullValue = "null";
    }
}
