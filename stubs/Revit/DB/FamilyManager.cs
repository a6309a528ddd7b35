// Stand-in for Autodesk.Revit.DB.FamilyManager: the parameters and types of a family document.
// Set/SetFormula write the current type's value; parameters are kept in order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FamilyManager
    {
        private readonly Document document;
        internal readonly List<FamilyParameter> parameters = new List<FamilyParameter>();
        internal readonly List<FamilyType> types = new List<FamilyType>();
        private FamilyType currentType;

        internal FamilyManager(Document document) { this.document = document; }

        public FamilyParameterSet Parameters { get { return new FamilyParameterSet(parameters); } }
        public FamilyTypeSet Types { get { return new FamilyTypeSet(types); } }

        public FamilyType CurrentType
        {
            get { return currentType ?? types.FirstOrDefault(); }
            set
            {
                if (value != null && !types.Contains(value)) throw new Autodesk.Revit.Exceptions.ArgumentException("The type does not belong to this family.");
                currentType = value;
            }
        }

        public IList<FamilyParameter> GetParameters() { return parameters.ToList(); }
        public FamilyParameter get_Parameter(string name) { return parameters.FirstOrDefault(p => p.Definition.Name == name); }
        public FamilyParameter get_Parameter(Guid guid) { return parameters.FirstOrDefault(p => p.GUIDValue == guid); }
        public FamilyParameter get_Parameter(Definition definition) { return definition == null ? null : get_Parameter(definition.Name); }

        public FamilyType NewType(string typeName)
        {
            if (types.Any(t => t.Name == typeName)) throw new Autodesk.Revit.Exceptions.ArgumentException("A type with this name already exists: " + typeName);
            var t = new FamilyType(typeName);
            var from = CurrentType;
            if (from != null) foreach (var kv in from.values) t.values[kv.Key] = kv.Value;
            types.Add(t);
            currentType = t;
            Changed();
            return t;
        }

        public void RenameCurrentType(string typeName) { RequireType().Name = typeName; Changed(); }

        public void DeleteCurrentType()
        {
            var t = RequireType();
            types.Remove(t);
            currentType = types.FirstOrDefault();
            Changed();
        }

        public FamilyParameter AddParameter(ExternalDefinition familyDefinition, BuiltInParameterGroup parameterGroup, bool isInstance)
        {
            return Add(new InternalDefinition(familyDefinition.Name, familyDefinition.StorageType) { DataType = familyDefinition.GetDataType() }, isInstance, familyDefinition.GUID);
        }

        public FamilyParameter AddParameter(ExternalDefinition familyDefinition, ForgeTypeId groupTypeId, bool isInstance)
        {
            return Add(new InternalDefinition(familyDefinition.Name, familyDefinition.StorageType) { DataType = familyDefinition.GetDataType(), GroupTypeId = groupTypeId }, isInstance, familyDefinition.GUID);
        }

        public FamilyParameter AddParameter(string parameterName, ForgeTypeId groupTypeId, ForgeTypeId specTypeId, bool isInstance)
        {
            return Add(new InternalDefinition(parameterName, ExternalDefinition.StorageTypeOf(specTypeId)) { DataType = specTypeId, GroupTypeId = groupTypeId }, isInstance, null);
        }

        public FamilyParameter AddParameter(string parameterName, ForgeTypeId groupTypeId, Category familyCategory, bool isInstance)
        {
            return Add(new InternalDefinition(parameterName, StorageType.ElementId) { GroupTypeId = groupTypeId }, isInstance, null);
        }

        internal FamilyParameter Add(Definition definition, bool isInstance, Guid? guid)
        {
            if (get_Parameter(definition.Name) != null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A parameter with this name already exists: " + definition.Name);
            var p = new FamilyParameter(this, definition, isInstance, guid);
            parameters.Add(p);
            Changed();
            return p;
        }

        /// <summary>Replaces a family parameter by a shared one in the same place; the types keep their values.</summary>
        public FamilyParameter ReplaceParameter(FamilyParameter currentParameter, ExternalDefinition familyDefinition, ForgeTypeId groupTypeId, bool isInstance)
        {
            int index = parameters.IndexOf(currentParameter);
            if (index < 0) throw new Autodesk.Revit.Exceptions.ArgumentException("The parameter does not belong to this family.");
            if (parameters.Any(x => x != currentParameter && x.Definition.Name == familyDefinition.Name)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A parameter with this name already exists: " + familyDefinition.Name);
            var p = new FamilyParameter(this, new InternalDefinition(familyDefinition.Name, familyDefinition.StorageType) { DataType = familyDefinition.GetDataType(), GroupTypeId = groupTypeId }, isInstance, familyDefinition.GUID);
            parameters[index] = p;
            foreach (var t in types)
            {
                if (t.values.TryGetValue(currentParameter, out object value)) { t.values.Remove(currentParameter); t.values[p] = value; }
            }
            Changed();
            return p;
        }

        public void RemoveParameter(FamilyParameter familyParameter)
        {
            if (!parameters.Remove(familyParameter)) throw new Autodesk.Revit.Exceptions.ArgumentException("The parameter does not belong to this family.");
            foreach (var t in types) t.values.Remove(familyParameter);
            Changed();
        }

        public void RenameParameter(FamilyParameter familyParameter, string name)
        {
            familyParameter.Definition = new InternalDefinition(name, familyParameter.StorageType) { DataType = familyParameter.Definition.GetDataType() };
            Changed();
        }

        public void ReorderParameters(IList<FamilyParameter> parameters)
        {
            if (parameters.Count != this.parameters.Count || parameters.Except(this.parameters).Any())
                throw new Autodesk.Revit.Exceptions.ArgumentException("The list must hold exactly the family's parameters.");
            this.parameters.Clear();
            this.parameters.AddRange(parameters);
            Changed();
        }

        public void Set(FamilyParameter familyParameter, string value) { SetValue(familyParameter, StorageType.String, value); }
        public void Set(FamilyParameter familyParameter, double value) { SetValue(familyParameter, StorageType.Double, value); }
        public void Set(FamilyParameter familyParameter, int value) { SetValue(familyParameter, StorageType.Integer, value); }
        public void Set(FamilyParameter familyParameter, ElementId value) { SetValue(familyParameter, StorageType.ElementId, value); }

        public void SetValueString(FamilyParameter familyParameter, string value)
        {
            switch (familyParameter.StorageType)
            {
                case StorageType.Double: Set(familyParameter, double.Parse(value, System.Globalization.CultureInfo.CurrentCulture)); break;
                case StorageType.Integer: Set(familyParameter, int.Parse(value)); break;
                default: Set(familyParameter, value); break;
            }
        }

        public void SetFormula(FamilyParameter familyParameter, string formula)
        {
            if (!familyParameter.CanAssignFormula) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A formula cannot be assigned to this parameter.");
            familyParameter.Formula = string.IsNullOrEmpty(formula) ? null : formula;
            Changed();
        }

        public void SetDescription(FamilyParameter familyParameter, string description) { familyParameter.Description = description ?? string.Empty; Changed(); }

        public void MakeInstance(FamilyParameter familyParameter) { familyParameter.IsInstance = true; Changed(); }
        public void MakeType(FamilyParameter familyParameter) { familyParameter.IsInstance = false; Changed(); }

        // Element parameters of elements inside the family can follow a family parameter.
        public bool CanElementParameterBeAssociated(Parameter elementParameter)
        {
            return elementParameter != null && !elementParameter.IsReadOnly && elementParameter.StorageType != StorageType.None;
        }

        public void AssociateElementParameterToFamilyParameter(Parameter elementParameter, FamilyParameter familyParameter)
        {
            foreach (var p in parameters) p.associated.Remove(elementParameter);
            if (familyParameter != null)
            {
                if (familyParameter.StorageType != elementParameter.StorageType) throw new Autodesk.Revit.Exceptions.ArgumentException("The parameters store different kinds of values.");
                familyParameter.associated.Add(elementParameter);
            }
            Changed();
        }

        public FamilyParameter GetAssociatedFamilyParameter(Parameter elementParameter)
        {
            return parameters.FirstOrDefault(p => p.associated.Contains(elementParameter));
        }

        private FamilyType RequireType()
        {
            var t = CurrentType;
            if (t == null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The family has no current type.");
            return t;
        }

        private void SetValue(FamilyParameter familyParameter, StorageType type, object value)
        {
            if (familyParameter == null) throw new ArgumentNullException(nameof(familyParameter));
            if (familyParameter.StorageType != type) throw new Autodesk.Revit.Exceptions.ArgumentException("The value does not match the parameter's storage type.");
            var t = CurrentType;
            if (t == null) { t = new FamilyType(document.Title); types.Add(t); currentType = t; }
            t.values[familyParameter] = value;
            foreach (var p in familyParameter.associated) p.value = value;
            Changed();
        }

        private void Changed() { document.IsModified = true; }
    }
}
