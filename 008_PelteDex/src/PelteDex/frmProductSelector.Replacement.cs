using TelnoBex.Classes;

namespace PelteDex
{
    // The product and type picked as a replacement, read by the update tool (ZalbeNo) after the selector closes;
    // the two properties as part 001's copy of the selector declares them.
    public partial class frmProductSelector
    {
        public ProductNew ReplacementProduct { get; set; }

        public string ReplacementSymbol { get; set; }
    }
}
