/*
 * Wraps an ItemCompact array; with no JsonProperty attribute, its JSON name follows the
 * serializer's naming rules.
 */
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    public class Rootobject
    {
        public ItemCompact[] Items { get; set; }
    }
}
