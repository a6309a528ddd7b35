namespace AxisActions
{
    /// <summary>
    /// Keys and tooltips of the Axis tab's settings, backup and field-of-view buttons
    /// (RibbonButtons). A key is the button's internal name and the command class it runs: the
    /// full class name where the add-in has the command; settings information has no command
    /// class, so its key is a plain name.
    /// </summary>
    public static class CommandKeys
    {
        public const string VerifyVaultAddinSettingTableAction_btnName = "PelteDex.PridaDor.Functions.AxisSettingsCommand";
        public const string VerifyVaultAddinSettingAutodeskAction_btnName = "SettingsInformation";

        public const string btnNameBackup = "PelteDex.PridaDor.Functions.AxisExportParametersCommand";
        public const string btnNameBackupTooltip = "Back up the Axis data of the model.";
        public const string btnNameRevert = "PelteDex.PridaDor.Functions.AxisImportParametersCommand";
        public const string btnNameRevertTooltip = "Restore the Axis data of the model from a backup.";

        public const string btnShow = "PelteDex.PridaDor.Functions.AxisShowFieldOfViewCommand";
        public const string TooltipShow = "Show the cameras' fields of view.";
        public const string btnHide = "PelteDex.PridaDor.Functions.AxisHideFieldOfViewCommand";
        public const string TooltipHide = "Hide the cameras' fields of view.";
    }
}
