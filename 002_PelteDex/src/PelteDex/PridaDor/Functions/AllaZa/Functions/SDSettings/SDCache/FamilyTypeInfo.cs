/*
 * Holds one family type's name and up to five accessory records in fixed, named slots, each read
 * and written by its own get and set pair. Slots start null and stay null until set, so a caller
 * reading any slot must expect null. No method checks or orders the slots, so a later slot can be
 * filled while an earlier one is empty. Setting a slot replaces the previous record.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache
{
    internal sealed class FamilyTypeInfo
    {
        private string typeName;

        /// <summary>
        /// Setters store the reference as given, so one accessory object can sit in more than one
        /// slot.
        /// </summary>
        private FamilyTypeAccessoryInfo firstAccessory;

        private FamilyTypeAccessoryInfo secondAccessory;

        private FamilyTypeAccessoryInfo thirdAccessory;

        private FamilyTypeAccessoryInfo fourthAccessory;

        private FamilyTypeAccessoryInfo fifthAccessory;

        public string GetTypeName()
        {
            return this.typeName;
        }

        public void SetTypeName(string value)
        {
            this.typeName = value;
        }

        /// <summary>
        /// Returns the stored object itself, so edits made through it change what this type holds.
        /// </summary>
        public FamilyTypeAccessoryInfo GetFirstAccessory()
        {
            return this.firstAccessory;
        }

        public void SetFirstAccessory(FamilyTypeAccessoryInfo value)
        {
            this.firstAccessory = value;
        }

        public FamilyTypeAccessoryInfo GetSecondAccessory()
        {
            return this.secondAccessory;
        }

        public void SetSecondAccessory(FamilyTypeAccessoryInfo value)
        {
            this.secondAccessory = value;
        }

        public FamilyTypeAccessoryInfo GetThirdAccessory()
        {
            return this.thirdAccessory;
        }

        public void SetThirdAccessory(FamilyTypeAccessoryInfo value)
        {
            this.thirdAccessory = value;
        }

        public FamilyTypeAccessoryInfo GetFourthAccessory()
        {
            return this.fourthAccessory;
        }

        public void SetFourthAccessory(FamilyTypeAccessoryInfo value)
        {
            this.fourthAccessory = value;
        }

        public FamilyTypeAccessoryInfo GetFifthAccessory()
        {
            return this.fifthAccessory;
        }

        public void SetFifthAccessory(FamilyTypeAccessoryInfo value)
        {
            this.fifthAccessory = value;
        }
    }
}
