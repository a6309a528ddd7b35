/*
 * The image's bounds, given by a top-left and a bottom-right value.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

    public class Imagebounds
    {
        public Bottomright bottomRight { get; set; }

        public Topleft topLeft { get; set; }
    }
}
