namespace PelteDex.RenraBex.RenraBex.Core.Constants
{
    /// <summary>
    /// Texts the product download writes into the integrity log in place of a hash it has not got.
    /// </summary>
    public static class OperationMessages
    {
        public const string Unknown = "Unknown";
        public const string NO_ORIGINAL = "No original file";
        public const string SKIPPED_HASHCHECK = "Hash check skipped";
        public const string HASH_CHECK_FAILED = "Hash check failed";
        public const string HASH_CALCULATION_FAILED = "Hash calculation failed";
    }
}
