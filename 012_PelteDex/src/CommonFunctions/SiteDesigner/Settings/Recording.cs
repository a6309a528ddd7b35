/*
 * Groups a device's recording configuration: continuous and motion modes, storage, audio,
 * zipstream, and an untyped live member.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Recording
    {
        public Continuous continuous { get; set; }
        public Motion motion { get; set; }
        public object live { get; set; }
        public Storage storage { get; set; }
        public Audio audio { get; set; }
        public Zipstream zipstream { get; set; }
    }
}
