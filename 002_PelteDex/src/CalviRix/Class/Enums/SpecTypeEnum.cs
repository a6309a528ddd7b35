/*
 * Enumerates twelve spec value kinds, from text and numbers to measures, links, materials and
 * images.
 */
namespace CalviRix.Class.Enums
{
    public enum SpecTypeEnum
    {
        Text,
        Number,
        Area,
        Integer,
        Length,
        YesNo,
        Volume,
        Currency,
        MassDensity,
        URL,
        Material,
        Image
    }
}
