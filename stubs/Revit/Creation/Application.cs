// Stand-in for Autodesk.Revit.Creation.Application: creates API objects that are not elements.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        internal Application() { }

        public CategorySet NewCategorySet() { return new CategorySet(); }
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) { return new InstanceBinding(categorySet); }
        public InstanceBinding NewInstanceBinding() { return new InstanceBinding(); }
        public TypeBinding NewTypeBinding(CategorySet categorySet) { return new TypeBinding(categorySet); }
        public TypeBinding NewTypeBinding() { return new TypeBinding(); }
        public XYZ NewXYZ(double x, double y, double z) { return new XYZ(x, y, z); }
    }
}
