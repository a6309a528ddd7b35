// Stand-in for Autodesk.Revit.Creation.ItemFactoryBase: creates elements in a document.
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public class ItemFactoryBase
    {
        internal readonly Autodesk.Revit.DB.Document document;

        internal ItemFactoryBase(Autodesk.Revit.DB.Document document) { this.document = document; }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType)
        {
            return Place(location, symbol, NearestLevel(location), null);
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            return Place(location, symbol, level, null);
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, StructuralType structuralType)
        {
            var fi = Place(location, symbol, NearestLevel(location), null);
            fi.Host = host;
            return fi;
        }

        public FamilyInstance NewFamilyInstance(XYZ origin, FamilySymbol symbol, Autodesk.Revit.DB.View specView)
        {
            return Place(origin, symbol, specView?.GenLevel, specView);
        }

        public DetailCurve NewDetailCurve(Autodesk.Revit.DB.View view, Curve geometryCurve)
        {
            RequireTransaction();
            var curve = new DetailCurve { Category = new Category(BuiltInCategory.OST_Lines), OwnerViewId = view.Id };
            curve.Location = new LocationCurve(geometryCurve);
            return document.AddElement(curve);
        }

        private Level NearestLevel(XYZ location)
        {
            return document.AllElements.OfType<Level>().OrderBy(l => System.Math.Abs(l.Elevation - location.Z)).FirstOrDefault();
        }

        private FamilyInstance Place(XYZ location, FamilySymbol symbol, Level level, Autodesk.Revit.DB.View ownerView)
        {
            RequireTransaction();
            if (symbol == null || symbol.Document != document) throw new Autodesk.Revit.Exceptions.ArgumentException("The symbol is not in this document.");
            if (!symbol.IsActive) throw new Autodesk.Revit.Exceptions.ArgumentException("The symbol is not active.");
            var fi = new FamilyInstance { Category = symbol.Category ?? symbol.Family?.FamilyCategory, SymbolId = symbol.Id };
            fi.Location = new LocationPoint(location, 0);
            if (level != null) fi.LevelId = level.Id;
            if (ownerView != null && symbol.Family?.FamilyPlacementType == FamilyPlacementType.ViewBased) fi.OwnerViewId = ownerView.Id;
            var family = symbol.Family;
            if (family != null)
                foreach (var template in family.instanceParameters)
                {
                    var p = fi.AddParameter(template.Definition.Name, template.StorageType);
                    p.value = template.value;
                    p.GUIDValue = template.GUIDValue;
                }
            return document.AddElement(fi);
        }

        private void RequireTransaction()
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
        }
    }
}
