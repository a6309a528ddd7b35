/*
 * Plain property bag for an item's identity, naming, notes, quantity and model data, with an
 * accessories list that starts empty instead of null.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    using System.ComponentModel.DataAnnotations;

    public class BaseSettingsItem
    {
        public BaseSettingsItem()
        {
        }

        public string id { get; set; }

        public string linkedId { get; set; }

        public string revision { get; set; }

        public string description { get; set; }

        public string name { get; set; }

        public string notes { get; set; }

        public int quantity { get; set; }

        public System.Collections.Generic.List<Accessory> accessories { get; set; } = new System.Collections.Generic.List<Accessory> { };

        public string modelName { get; set; }

        public string modelShortName { get; set; }

        public string productVariantName { get; set; }

        /// <summary>
        /// piaId is nullable, so an unset value stays null rather than becoming zero.
        /// </summary>
        public long? piaId { get; set; }
    }
}
