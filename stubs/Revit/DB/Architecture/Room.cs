// Stand-in for Autodesk.Revit.DB.Architecture.Room.
namespace Autodesk.Revit.DB.Architecture
{
    public class Room : Element
    {
        protected internal Room() { }

        public string Number { get; set; } = string.Empty;
    }
}
