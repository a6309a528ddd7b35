namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache
{
    /// <summary>
    /// One accessory record. The accessory id starts at 0, the text fields at empty, and the element
    /// ids at -1 until set.
    /// </summary>
    internal sealed class FamilyTypeAccessoryInfo
    {
        private long accessoryId;

        private string accessoryLabel = string.Empty;

        private string accessoryCode = string.Empty;

        /// <summary>
        /// The -1 default marks an id that was never assigned. Check for it before using an id.
        /// </summary>
        private long familyId = -1L;

        private long typeId = -1L;

        private long nestedTypeId = -1L;

        public long GetAccessoryId()
        {
            return this.accessoryId;
        }

        public void SetAccessoryId(long value)
        {
            this.accessoryId = value;
        }

        public string GetAccessoryLabel()
        {
            return this.accessoryLabel;
        }

        public void SetAccessoryLabel(string value)
        {
            this.accessoryLabel = value;
        }

        public string GetAccessoryCode()
        {
            return this.accessoryCode;
        }

        public void SetAccessoryCode(string value)
        {
            this.accessoryCode = value;
        }

        public long GetFamilyId()
        {
            return this.familyId;
        }

        /// <summary>
        /// Any value is accepted, including zero or negative ones, so -1 cannot tell an unset id
        /// from one explicitly set to -1.
        /// </summary>
        public void SetFamilyId(long value)
        {
            this.familyId = value;
        }

        public long GetTypeId()
        {
            return this.typeId;
        }

        public void SetTypeId(long value)
        {
            this.typeId = value;
        }

        public long GetNestedTypeId()
        {
            return this.nestedTypeId;
        }

        public void SetNestedTypeId(long value)
        {
            this.nestedTypeId = value;
        }
    }
}
