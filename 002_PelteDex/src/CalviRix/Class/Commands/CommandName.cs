namespace CalviRix.Class.Commands
{
    /// <summary>
    /// Names the family commands log and report to telemetry: each command's own ribbon text, as in
    /// its AECCommand attribute.
    /// </summary>
    public static class CommandName
    {
        public const string ReorderParameters = "Reorder Parameters";
        public const string UpdateFamily = "Update Family";
        public const string UpdateFamilyParameters = "Update Family Parameters";
        public const string UpgradeFamily = "Upgrade Family";
    }
}
