/*
 * Holds one accessory entry as a number, a text, a unit and three indexes, read and written
 * through get and set pairs that store values as given.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache {
    sealed class FamilyTypeAccessoryInfo {

        #region Public methods

        public long GetValue() => this.value;
        public void SetValue(long value) { this.value = value; }

        public string GetText() => this.text;
        public void SetText(string value) { this.text = value; }

        public string GetUnit() => this.unit;
        public void SetUnit(string value) { this.unit = value; }

        public long GetStartIndex() => this.startIndex;
        public void SetStartIndex(long value) { this.startIndex = value; }

        public long GetEndIndex() => this.endIndex;
        public void SetEndIndex(long value) { this.endIndex = value; }

        public long GetLastIndex() => this.lastIndex;
        public void SetLastIndex(long value) { this.lastIndex = value; }

        #endregion

        #region Private members

        long value;

        /// <summary>
        /// Text and unit start empty rather than null, so an entry that was never set reads as an
        /// empty string.
        /// </summary>
        string text = string.Empty;

        string unit = string.Empty;

        /// <summary>
        /// The three indexes start at -1, not 0, so an entry whose indexes were never set reads -1.
        /// </summary>
        long startIndex = -1;

        long endIndex = -1;

        long lastIndex = -1;

        #endregion
    }
}
