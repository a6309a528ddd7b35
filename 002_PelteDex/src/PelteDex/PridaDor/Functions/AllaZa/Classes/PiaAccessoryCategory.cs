/*
 * Accessory categories with explicit values 0 through 28, so each member's number is set by its
 * declaration rather than by its position in the list.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public enum PiaAccessoryCategory
    {
        /// <summary>
        /// Amplifiers is 0, so it is also what default(PiaAccessoryCategory) gives.
        /// </summary>
        Amplifiers = 0,
        Accessories = 1,
        AudioAndIO = 2,
        Bridges = 3,
        Cabinets = 4,
        CablesCon = 5,
        CoversDomes = 6,
        Environmental = 7,
        EthernetOverCoax = 8,
        Housings = 9,
        Illuminators = 10,
        InstallTools = 11,
        JoysticksContr = 12,
        Lenses = 13,
        MediaConverters = 14,
        Microphones = 15,
        Miscellaneous = 16,
        Modules = 17,
        Mounts = 18,
        NetworkSwitches = 19,
        PoE = 20,
        PoEExtenders = 21,
        PowerSupplies = 22,        
        SurgeProtectors = 23,
        PTHeads = 24,
        Readers = 25,
        Servers = 26,
        Storage = 27,
        Rex = 28,
    }
}
