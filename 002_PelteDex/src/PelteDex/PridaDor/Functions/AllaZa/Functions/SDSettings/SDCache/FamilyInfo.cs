/*
 * Holds data for one family: its id and name, a list of type records, a list of Revit FamilySymbol
 * objects and a list of accessory records, each read and replaced through its own get and set
 * pair. Nothing is filled at construction, so the id reads 0 and every list reads null until it is
 * set.
 */
using System;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache
{
    [Serializable]
    internal sealed class FamilyInfo
    {
        private long familyId;

        private string familyName;

        /// <summary>
        /// Getters return this list reference itself, not a copy, so a caller adding to the
        /// returned list changes what this object holds.
        /// </summary>
        private List<FamilyTypeInfo> familyTypes;

        private List<Autodesk.Revit.DB.FamilySymbol> familySymbols;

        private List<FamilyTypeAccessoryInfo> familyAccessories;

        public long GetFamilyId()
        {
            return this.familyId;
        }

        public void SetFamilyId(long value)
        {
            this.familyId = value;
        }

        public string GetFamilyName()
        {
            return this.familyName;
        }

        public void SetFamilyName(string value)
        {
            this.familyName = value;
        }

        public List<FamilyTypeInfo> GetFamilyTypes()
        {
            return this.familyTypes;
        }

        public void SetFamilyTypes(List<FamilyTypeInfo> value)
        {
            this.familyTypes = value;
        }

        public List<Autodesk.Revit.DB.FamilySymbol> GetFamilySymbols()
        {
            return this.familySymbols;
        }

        public void SetFamilySymbols(List<Autodesk.Revit.DB.FamilySymbol> value)
        {
            this.familySymbols = value;
        }

        public List<FamilyTypeAccessoryInfo> GetFamilyAccessories()
        {
            return this.familyAccessories;
        }

        public void SetFamilyAccessories(List<FamilyTypeAccessoryInfo> value)
        {
            this.familyAccessories = value;
        }
    }
}
