namespace TelnoBex.PIAAPI.Classes.DataSource
{
    /// <summary>
    /// The product categories of the PIA items (Item.Category) the add-in tells apart.
    /// ToApiString gives the text the PIA data uses.
    /// </summary>
    public enum PIACategory
    {
        MainUnit
    }

    /// <summary>
    /// Category texts of the PIA data. The repo's category readers (GetUnityTypeFromCategory) know
    /// the main unit category as "mainunit".
    /// </summary>
    public static class PIACategoryExtensions
    {
        public static string ToApiString(this PIACategory category)
        {
            switch (category)
            {
                case PIACategory.MainUnit:
                    return "mainunit";
                default:
                    return category.ToString().ToLowerInvariant();
            }
        }
    }
}
