/*
 * Pairs a bottom-right and a top-left corner object.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Imagebounds
    {
        public Bottomright bottomRight { get; set; }
        public Topleft topLeft { get; set; }
    }
}
