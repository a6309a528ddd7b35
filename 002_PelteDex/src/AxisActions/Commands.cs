namespace AxisActions
{
    /// <summary>
    /// Command keys of the Axis tab's ribbon buttons (RibbonButtons; RibbonButtonFactory3 holds the
    /// same buttons with hidden strings). A key is the button's internal name and the command class
    /// it runs, so it is the full name of the command class.
    /// </summary>
    public static class Commands
    {
        public const string btnGenerateWord = "PelteDex.PridaDor.Functions.AxisCameraInstallationReportCommand";
        public const string btnCameraReport = "PelteDex.PridaDor.Functions.AxisCameraReportCommand";
        public const string Detect = "PelteDex.PridaDor.Functions.AxisCollisionDomainCommand";
        public const string checker3d = "PelteDex.PridaDor.Functions.AxisCollisionDomain3dCommand";

        /// <summary>
        /// The 3D camera views group.
        /// </summary>
        public static class RadioGroup3DTakeOff7ord
        {
            /// <summary>
            /// Creates the cameras' 3D views.
            /// </summary>
            public const string Views3DCreateForFlatLand = "PelteDex.PridaDor.Functions.Command";
        }
    }
}
