// Stand-in for Autodesk.Revit.DB.Binding: how a parameter definition is bound to categories.
namespace Autodesk.Revit.DB
{
    public abstract class Binding
    {
        internal Binding() { }
    }
}
