/*
 * Describes one family type as a label plus five accessory slots, one each for front, back, left,
 * right and top, each holding a FamilyTypeAccessoryInfo. Setters store the given reference, so one
 * accessory object can sit in several slots or types, and a change to it shows in each of them.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache {
    sealed class FamilyTypeInfo {
        public string GetLabel() => this.label;
        public void SetLabel(string value) { this.label = value; }

        public FamilyTypeAccessoryInfo GetFrontAccessory() => this.frontAccessory;
        public void SetFrontAccessory(FamilyTypeAccessoryInfo value) { this.frontAccessory = value; }

        public FamilyTypeAccessoryInfo GetBackAccessory() => this.backAccessory;
        public void SetBackAccessory(FamilyTypeAccessoryInfo value) { this.backAccessory = value; }

        public FamilyTypeAccessoryInfo GetLeftAccessory() => this.leftAccessory;
        public void SetLeftAccessory(FamilyTypeAccessoryInfo value) { this.leftAccessory = value; }

        public FamilyTypeAccessoryInfo GetRightAccessory() => this.rightAccessory;
        public void SetRightAccessory(FamilyTypeAccessoryInfo value) { this.rightAccessory = value; }

        public FamilyTypeAccessoryInfo GetTopAccessory() => this.topAccessory;
        public void SetTopAccessory(FamilyTypeAccessoryInfo value) { this.topAccessory = value; }

        #region Private members

        /// <summary>
        /// The label and every accessory slot stay null until set, so callers must check a slot
        /// before reading its value or indexes.
        /// </summary>
        string label;

        FamilyTypeAccessoryInfo frontAccessory;

        FamilyTypeAccessoryInfo backAccessory;

        FamilyTypeAccessoryInfo leftAccessory;

        FamilyTypeAccessoryInfo rightAccessory;

        FamilyTypeAccessoryInfo topAccessory;
        #endregion
    }
}
