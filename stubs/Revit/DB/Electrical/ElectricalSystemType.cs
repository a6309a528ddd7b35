// Stand-in for Autodesk.Revit.DB.Electrical.ElectricalSystemType.
namespace Autodesk.Revit.DB.Electrical
{
    public enum ElectricalSystemType
    {
        UndefinedSystemType = 0,
        Data = 1,
        PowerCircuit = 2,
        Telephone = 3,
        Security = 4,
        FireAlarm = 5,
        NurseCall = 6,
        Controls = 7,
        Communication = 8,
    }
}
