/*
 * Holds the bottom-right and top-left corners that bound an Image.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Imagebounds
    {
        public Bottomright bottomRight { get; set; }
        public Topleft topLeft { get; set; }
    }
}
