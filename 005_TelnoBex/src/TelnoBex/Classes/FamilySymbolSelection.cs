namespace TelnoBex.Classes
{
    /// <summary>
    /// Family Symbol selection is used as a final choice whem family is downloaded.
    /// </summary>
    public class FamilySymbolSelection
    {

        /// <summary>
        /// Properties wrap explicit private fields that the constructor writes directly, bypassing
        /// these setters.
        /// </summary>
        public string Name { get => name; set => name = value; }
        public string SymbolName { get => symbolName; set => symbolName = value; }
        public string Path { get => path; set => path = value; }
        public ProductNew ProductNew { get => productNew; set => productNew = value; }
        /// <summary>
        /// Edit distance between names, used when ranking candidates; lower means a closer match.
        /// </summary>
        public int LevDistance { get => levDistance; set => levDistance = value; }

        private string name;
        private string symbolName;
        private string path;
        private ProductNew productNew;
        private int levDistance;

        /// <summary>
        /// Initializes a new instance of the <see cref="FamilySymbolSelection"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="symbolName">Name of the symbol.</param>
        /// <param name="path">The path.</param>
        /// <param name="productNew">The product new.</param>
        public FamilySymbolSelection(string name, string symbolName, string path, ProductNew productNew)
        {
            this.name = name;
            this.symbolName = symbolName;
            this.path = path;
            this.productNew = productNew;
            // Starts at int.MaxValue as "not yet measured", so an unscored entry ranks below every
            // scored one when sorting ascending.
            this.levDistance = int.MaxValue;
        }

        
        /// <summary>
        /// Returns a <see cref="string" /> that represents the current object.
        /// </summary>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public override string ToString()
        {
            // Reading the SymbolName property cannot throw, so the catch branch is never reached.
            try
            {
                // May return null when no symbol name was given; binding controls then show an
                // empty entry.
                return SymbolName;
            }
            catch { return base.ToString(); }
        }
    }
}
