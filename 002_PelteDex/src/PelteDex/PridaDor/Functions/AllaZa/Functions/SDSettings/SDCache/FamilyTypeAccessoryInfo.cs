namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache
{
    /// <summary>
    /// One accessory record. The id starts at 0, the text fields at empty, and the sizes at -1
    /// until set.
    /// </summary>
    internal sealed class FamilyTypeAccessoryInfo
    {
        private long accessoryId;

        private string accessoryLabel = string.Empty;

        private string accessoryCode = string.Empty;

        /// <summary>
        /// The -1 default marks a size that was never assigned. Check for it before using a
        /// dimension in any arithmetic.
        /// </summary>
        private long width = -1L;

        private long height = -1L;

        private long depth = -1L;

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

        public long GetWidth()
        {
            return this.width;
        }

        /// <summary>
        /// Any value is accepted, including zero or negative ones, so -1 cannot tell an unset size
        /// from one explicitly set to -1.
        /// </summary>
        public void SetWidth(long value)
        {
            this.width = value;
        }

        public long GetHeight()
        {
            return this.height;
        }

        public void SetHeight(long value)
        {
            this.height = value;
        }

        public long GetDepth()
        {
            return this.depth;
        }

        public void SetDepth(long value)
        {
            this.depth = value;
        }
    }
}
