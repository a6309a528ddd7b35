/*
 * Groups recording settings into continuous, motion, live, storage, audio and zipstream parts;
 * live is typed only as object.
 */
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
