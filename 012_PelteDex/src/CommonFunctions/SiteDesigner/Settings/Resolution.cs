/*
 * Pixel dimensions as horizontal and vertical integer counts, used by Motion.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Resolution
    {
        public int horizontal { get; set; }
        public int vertical { get; set; }
    }
}
