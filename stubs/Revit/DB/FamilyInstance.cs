// Stand-in for Autodesk.Revit.DB.FamilyInstance: a placed instance of a family type.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FamilyInstance : Element
    {
        private ElementId symbolId = ElementId.InvalidElementId;

        protected internal FamilyInstance() { }

        public FamilySymbol Symbol
        {
            get { return Document?.GetElement(symbolId) as FamilySymbol; }
            set { symbolId = value?.Id ?? ElementId.InvalidElementId; TypeId = symbolId; Touch(true); }
        }

        internal ElementId SymbolId { get { return symbolId; } set { symbolId = value; TypeId = value; } }

        public override string Name { get { return Symbol?.Name ?? base.Name; } set { base.Name = value; } }

        public Element Host { get; internal set; }
        public MEPModel MEPModel { get { return Document == null ? null : new MEPModel(this); } }
        public WorksetId WorksetId { get { return new WorksetId(0); } }
        public bool Mirrored { get { return FacingFlipped != HandFlipped; } }
        public FamilyInstance SuperComponent { get { return Document?.GetElement(SuperComponentId) as FamilyInstance; } }
        internal ElementId SuperComponentId { get; set; } = ElementId.InvalidElementId;
        public bool FacingFlipped { get; internal set; }
        public bool HandFlipped { get; internal set; }

        public XYZ FacingOrientation
        {
            get { double r = (Location as LocationPoint)?.Rotation ?? 0; return new XYZ(-System.Math.Sin(r), System.Math.Cos(r), 0); }
        }

        public XYZ HandOrientation
        {
            get { double r = (Location as LocationPoint)?.Rotation ?? 0; return new XYZ(System.Math.Cos(r), System.Math.Sin(r), 0); }
        }

        public ICollection<ElementId> GetSubComponentIds()
        {
            if (Document == null) return new List<ElementId>();
            return Document.AllElements.OfType<FamilyInstance>().Where(f => f.SuperComponentId == Id).Select(f => f.Id).ToList();
        }

        // The instance's solid, as the model file gives it ("solid", in model coordinates).
        internal Solid solid;
        public override GeometryElement get_Geometry(Options options) { return solid == null ? null : new GeometryElement(new GeometryObject[] { solid }); }
        internal override void ReadExtra(Newtonsoft.Json.Linq.JObject item) { solid = Solid.FromJson(item["solid"] as Newtonsoft.Json.Linq.JObject); }
        internal override void WriteExtra(Newtonsoft.Json.Linq.JObject item) { if (solid != null) item["solid"] = solid.ToJson(); }

        public Transform GetTotalTransform() { return GetTransform(); }

        public Transform GetTransform() { return LocationTransform(); }

        internal override Parameter BuiltInParameterValue(BuiltInParameter parameterId)
        {
            switch (parameterId)
            {
                case BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS:
                    return AddParameter("Comments", StorageType.String, parameterId);
                case BuiltInParameter.ALL_MODEL_MARK:
                    return AddParameter("Mark", StorageType.String, parameterId);
                case BuiltInParameter.SYMBOL_NAME_PARAM:
                case BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM:
                    return Symbol?.get_Parameter(parameterId);
                case BuiltInParameter.ELEM_FAMILY_PARAM:
                    return new Parameter(this, new InternalDefinition("Family", StorageType.ElementId, parameterId)) { value = Symbol?.FamilyId ?? ElementId.InvalidElementId, IsReadOnly = true };
                case BuiltInParameter.ELEM_TYPE_PARAM:
                    return new Parameter(this, new InternalDefinition("Type", StorageType.ElementId, parameterId)) { value = symbolId, IsReadOnly = true };
                case BuiltInParameter.SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM:
                    return Symbol == null ? null : new Parameter(this, new InternalDefinition("Family and Type", StorageType.String, parameterId)) { value = Symbol.FamilyName + ": " + Symbol.Name, IsReadOnly = true };
                case BuiltInParameter.INSTANCE_ELEVATION_PARAM:
                case BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM:
                    var lp = Location as LocationPoint;
                    if (lp == null) return null;
                    double levelElevation = (Document?.GetElement(LevelId) as Level)?.Elevation ?? 0;
                    return new ElevationParameter(this, parameterId, levelElevation);
                default:
                    return null;
            }
        }

        // The offset of the instance above its level: reading and writing it moves the location point.
        private sealed class ElevationParameter : Parameter
        {
            private readonly double levelElevation;

            internal ElevationParameter(FamilyInstance owner, BuiltInParameter id, double levelElevation)
                : base(owner, new InternalDefinition(id == BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM ? "Offset from Host" : "Elevation from Level", StorageType.Double, id))
            {
                this.levelElevation = levelElevation;
                value = ((LocationPoint)owner.Location).Point.Z - levelElevation;
            }

            internal override void OnSet()
            {
                var lp = (LocationPoint)Element.Location;
                lp.Point = new XYZ(lp.Point.X, lp.Point.Y, levelElevation + AsDouble());
            }
        }
    }
}
