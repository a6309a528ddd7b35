// Part of the stand-in for Autodesk.Revit.DB (not a host type): moves a family between a family
// document and a project (Document.LoadFamily, Document.EditFamily). Type parameters become the
// parameters of the family's types (FamilySymbol), instance parameters are given to each new instance.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    internal static class FamilyTransfer
    {
        // Loads a family document into the project. Returns false when the family is already
        // loaded and the options (or their absence) say not to reload it.
        internal static bool Load(Document project, Document familyDoc, string familyName, IFamilyLoadOptions options, out Family family)
        {
            var found = project.AllElements.OfType<Family>().FirstOrDefault(f => f.Name == familyName);
            family = found;
            bool overwriteValues = true;
            if (family != null)
            {
                bool inUse = project.AllElements.OfType<FamilyInstance>().Any(i => i.Symbol?.FamilyId == found.Id);
                if (options == null || !options.OnFamilyFound(inUse, out overwriteValues)) return false;
            }
            else
            {
                family = new Family();
                family.Name = familyName;
                project.AddElement(family);
            }

            var owner = familyDoc.OwnerFamily;
            family.FamilyCategory = owner?.FamilyCategory;
            family.FamilyPlacementType = owner?.FamilyPlacementType ?? FamilyPlacementType.OneLevelBased;
            var manager = familyDoc.FamilyManager;

            family.instanceParameters.Clear();
            foreach (var fp in manager.parameters.Where(p => p.IsInstance))
            {
                var template = new Parameter(family, new InternalDefinition(fp.Definition.Name, fp.StorageType) { DataType = fp.Definition.GetDataType() }) { GUIDValue = fp.GUIDValue };
                var t = manager.CurrentType;
                object v;
                if (t != null && t.values.TryGetValue(fp, out v)) template.value = v;
                family.instanceParameters.Add(template);
            }

            var types = manager.types.Count > 0 ? manager.types.ToList() : new List<FamilyType> { new FamilyType(familyName) };
            var loaded = family;
            foreach (var type in types)
            {
                var symbol = project.AllElements.OfType<FamilySymbol>().FirstOrDefault(s => s.FamilyId == loaded.Id && s.Name == type.Name);
                bool isNew = symbol == null;
                if (isNew)
                {
                    symbol = new FamilySymbol { FamilyId = family.Id, Category = family.FamilyCategory };
                    symbol.Name = type.Name;
                    project.AddElement(symbol);
                }
                foreach (var fp in manager.parameters.Where(p => !p.IsInstance))
                {
                    var p = symbol.LookupParameter(fp.Definition.Name) ?? symbol.AddParameter(fp.Definition.Name, fp.StorageType);
                    p.GUIDValue = fp.GUIDValue;
                    object v;
                    if ((isNew || overwriteValues) && type.values.TryGetValue(fp, out v)) { p.value = v; symbol.Touch(false); }
                }
            }
            return true;
        }

        // Builds a family document from a family loaded in the project.
        internal static Document Edit(Document project, Family family)
        {
            var doc = new Document(project.Application, null) { IsFamilyDocument = true };
            doc.Title = family.Name;
            var owner = doc.OwnerFamily;
            owner.Name = family.Name;
            owner.FamilyCategory = family.FamilyCategory;
            owner.FamilyPlacementType = family.FamilyPlacementType;
            var manager = doc.FamilyManager;
            foreach (var template in family.instanceParameters)
                manager.Add(new InternalDefinition(template.Definition.Name, template.StorageType) { DataType = template.Definition.GetDataType() }, true, template.GUIDValue);
            var symbols = project.AllElements.OfType<FamilySymbol>().Where(s => s.FamilyId == family.Id).ToList();
            foreach (var symbol in symbols)
            {
                var type = new FamilyType(symbol.Name);
                foreach (var p in symbol.parameterList)
                {
                    var fp = manager.get_Parameter(p.Definition.Name) ?? manager.Add(new InternalDefinition(p.Definition.Name, p.StorageType) { DataType = p.Definition.GetDataType() }, false, p.GUIDValue);
                    type.values[fp] = p.value;
                }
                foreach (var template in family.instanceParameters)
                    type.values[manager.get_Parameter(template.Definition.Name)] = template.value;
                manager.types.Add(type);
            }
            doc.IsModified = false;
            return doc;
        }
    }
}
