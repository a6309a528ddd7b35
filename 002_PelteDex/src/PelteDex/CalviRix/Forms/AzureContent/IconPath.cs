namespace PelteDex.CalviRix.Forms.AzureContent
{
    /// <summary>
    /// Paths of the content manager's icons, relative to the add-in's folder (loaded with
    /// SvgImageHelper.LoadSvgFromFile, which gives null when the file is absent).
    /// </summary>
    internal static class IconPath
    {
        public const string findreplace = @"Resources/findreplace.svg";
    }
}
