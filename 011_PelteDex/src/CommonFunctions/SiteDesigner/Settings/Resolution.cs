/*
 * Holds horizontal and vertical pixel counts as integers.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings

{

    public class Resolution

    {

        public int horizontal { get; set; }

        public int vertical { get; set; }

    }

}
