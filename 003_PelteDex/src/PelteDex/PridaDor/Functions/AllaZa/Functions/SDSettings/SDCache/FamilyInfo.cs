/*
 * Holds cached data for one Revit family: an id, a name, its type entries, the matching
 * FamilySymbol elements and a list of accessory entries. Each getter returns the stored reference
 * and each setter replaces it, with no copy or check, so changing a returned list changes this
 * cache.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache {

    [Serializable()]
    sealed class FamilyInfo {
        public long GetId() => this.id;
        public void SetId(long value) { this.id = value; }

        public string GetName() => this.name;
        public void SetName(string value) { this.name = value; }

        public List<FamilyTypeInfo> GetTypes() => this.types;
        public void SetTypes(List<FamilyTypeInfo> value) { this.types = value; }

        public List<FamilySymbol> GetSymbols() => this.symbols;
        public void SetSymbols(List<FamilySymbol> value) { this.symbols = value; }

        public List<FamilyTypeAccessoryInfo> GetAccessories() => this.accessories;
        public void SetAccessories(List<FamilyTypeAccessoryInfo> value) { this.accessories = value; }

        #region Private members

        long id;

        string name;

        List<FamilyTypeInfo> types;

        /// <summary>
        /// Hidden from the debugger's variable view; like the other reference fields it stays null
        /// until its setter is called.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        List<FamilySymbol> symbols;

        List<FamilyTypeAccessoryInfo> accessories;
        #endregion
    }
}
