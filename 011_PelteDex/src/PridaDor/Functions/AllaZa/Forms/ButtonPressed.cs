namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    /// <summary>
    /// Which action SiteDesignerSettingsForm's
    /// BrowseObject carries out. Left and Right are the indexes of the two buttons of the grid's
    /// button editor (place the row's product / link a camera picked in the model); Combo comes
    /// from the existing-camera lookup.
    /// </summary>
    public enum ButtonPressed
    {
        Left = 0,
        Right = 1,
        Combo = 2
    }
}
