// Stand-in for Autodesk.Revit.DB.Element: an element of the in-memory model (id, name, category,
// location, pinned state, parameters, extensible-storage entities). Changes are reported to the
// owning Document so that transactions can run the registered updaters.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class Element : IDisposable
    {
        private string name = string.Empty;
        private bool pinned;
        private Location location;
        internal readonly List<Parameter> parameterList = new List<Parameter>();
        internal readonly Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();
        internal bool deleted;

        protected internal Element() { }

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; internal set; }
        public bool IsValidObject { get { return !deleted; } }

        public virtual string Name
        {
            get { return name; }
            set { name = value ?? string.Empty; Touch(false); }
        }

        public Category Category { get; internal set; }

        public virtual Location Location
        {
            get { return location; }
            internal set { location = value; if (value != null) value.Owner = this; }
        }

        public bool Pinned
        {
            get { return pinned; }
            set { pinned = value; Touch(false); }
        }

        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;
        internal ElementId TypeId { get; set; } = ElementId.InvalidElementId;

        public ElementId GetTypeId() { return TypeId; }

        /// <summary>Gives the element another type of this document (a family instance another family symbol); needs an open transaction.</summary>
        public ElementId ChangeTypeId(ElementId typeId)
        {
            if (Document == null || !Document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("ChangeTypeId needs an open transaction.");
            var type = Document.GetElement(typeId) as ElementType;
            if (type == null) throw new Autodesk.Revit.Exceptions.ArgumentException("typeId is not a type of this document.");
            if (this is FamilyInstance instance)
            {
                var symbol = type as FamilySymbol;
                if (symbol == null) throw new Autodesk.Revit.Exceptions.ArgumentException("A family instance takes a family symbol.");
                instance.Symbol = symbol;
            }
            else
            {
                TypeId = typeId;
                Touch(true);
            }
            return Id;
        }

        public ParameterSet Parameters
        {
            get { var set = new ParameterSet(); foreach (var p in parameterList) set.Insert(p); return set; }
        }

        public ParameterMap ParametersMap
        {
            get { var map = new ParameterMap(); foreach (var p in parameterList) if (!map.Contains(p.Definition.Name)) map.Insert(p.Definition.Name, p); return map; }
        }

        public IList<Parameter> GetOrderedParameters() { return parameterList.ToList(); }

        public IList<Parameter> GetParameters(string name)
        {
            return parameterList.Where(p => p.Definition.Name == name).ToList();
        }

        public Parameter LookupParameter(string name)
        {
            return parameterList.FirstOrDefault(p => p.Definition.Name == name);
        }

        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            var p = parameterList.FirstOrDefault(x => (x.Definition as InternalDefinition)?.BuiltInParameter == parameterId);
            if (p == null)
            {
                // A parameter of the built-in one's name added without the flag (e.g. "Comments").
                string name = ModelFile.BuiltInNames.FirstOrDefault(kv => kv.Value == parameterId).Key;
                if (name != null) p = LookupParameter(name);
            }
            return p ?? BuiltInParameterValue(parameterId);
        }

        public Parameter get_Parameter(Guid guid)
        {
            return parameterList.FirstOrDefault(x => x.IsShared && x.GUID == guid);
        }

        public Parameter get_Parameter(Definition definition)
        {
            return definition == null ? null : parameterList.FirstOrDefault(x => x.Definition.Name == definition.Name);
        }

        // Built-in parameters answered from the element's own state (read-only views).
        internal virtual Parameter BuiltInParameterValue(BuiltInParameter parameterId) { return null; }

        // Adds a parameter (or returns the existing one of that name).
        internal Parameter AddParameter(string name, StorageType storageType, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            var existing = LookupParameter(name);
            if (existing != null) return existing;
            var p = new Parameter(this, builtIn == BuiltInParameter.INVALID ? new InternalDefinition(name, storageType) : new InternalDefinition(name, storageType, builtIn));
            parameterList.Add(p);
            return p;
        }

        // Where a point-placed element stands: its location point, turned by its rotation about Z.
        internal Transform LocationTransform()
        {
            var lp = Location as LocationPoint;
            if (lp == null) return Transform.Identity;
            var t = Transform.CreateRotation(XYZ.BasisZ, lp.Rotation);
            t.Origin = lp.Point;
            return t;
        }

        public virtual BoundingBoxXYZ get_BoundingBox(View view)
        {
            var lp = Location as LocationPoint;
            if (lp == null) return null;
            return new BoundingBoxXYZ { Min = lp.Point, Max = lp.Point };
        }

        // The element's solids: none for a plain element (see FamilyInstance, DirectShape).
        public virtual GeometryElement get_Geometry(Options options) { return null; }

        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials)
        {
            var geometry = get_Geometry(new Options());
            if (geometry == null) return new List<ElementId>();
            return geometry.OfType<Solid>().Select(s => s.materialId).Where(m => m != ElementId.InvalidElementId).Distinct().ToList();
        }

        public bool IsHidden(View view) { return view != null && view.IsHidden(Id); }
        public bool CanBeHidden(View view) { return view != null && !(this is View) && !(this is ElementType); }

        public GeometryObject GetGeometryObjectFromReference(Reference reference)
        {
            if (reference == null || reference.ElementId != Id) return null;
            if (Location is LocationCurve lc) return lc.Curve;
            return null;
        }

        public Parameter GetParameter(ForgeTypeId parameterTypeId)
        {
            if (parameterTypeId == null) return null;
            if (parameterTypeId == ParameterTypeId.AllModelModel) return get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
            if (parameterTypeId == ParameterTypeId.AllModelInstanceComments) return get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            if (parameterTypeId == ParameterTypeId.AllModelMark) return get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
            return null;
        }

        public Entity GetEntity(Schema schema)
        {
            if (schema == null) throw new ArgumentNullException(nameof(schema));
            Entity e;
            return schema != null && entities.TryGetValue(schema.GUID, out e) ? new Entity(e) : new Entity();
        }

        public void SetEntity(Entity entity)
        {
            if (entity?.Schema == null) throw new ArgumentException("The entity is not valid.");
            entities[entity.Schema.GUID] = new Entity(entity);
            Touch(false);
        }

        public bool DeleteEntity(Schema schema)
        {
            bool removed = schema != null && entities.Remove(schema.GUID);
            if (removed) Touch(false);
            return removed;
        }

        public IList<Guid> GetEntitySchemaGuids() { return entities.Keys.ToList(); }

        // Model-file hooks for class-specific state (see ModelFile.cs).
        internal virtual void WriteExtra(Newtonsoft.Json.Linq.JObject item) { }
        internal virtual void ReadExtra(Newtonsoft.Json.Linq.JObject item) { }

        // Reports a change of this element to its document's open transaction.
        internal void Touch(bool geometry)
        {
            Document?.NoteModified(this, geometry);
        }

        public static ChangeType GetChangeTypeAny() { return new ChangeType(ChangeType.Kind.Any); }
        public static ChangeType GetChangeTypeGeometry() { return new ChangeType(ChangeType.Kind.Geometry); }
        public static ChangeType GetChangeTypeElementAddition() { return new ChangeType(ChangeType.Kind.Addition); }
        public static ChangeType GetChangeTypeElementDeletion() { return new ChangeType(ChangeType.Kind.Deletion); }
        public static ChangeType GetChangeTypeParameter(ElementId parameterId) { return new ChangeType(ChangeType.Kind.Parameter); }
        public static ChangeType GetChangeTypeParameter(Parameter parameter) { return new ChangeType(ChangeType.Kind.Parameter); }

        public void Dispose() { }
    }
}
