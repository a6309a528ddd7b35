using TelnoBex.Classes;

namespace PelteDex
{
    // The product and type picked as a replacement, read by the update tool (ZalbeNo) after the selector closes.
    public partial class frmProductSelector
    {
        public ProductNew ReplacementProduct { get; set; }

        public string ReplacementSymbol { get; set; }
    }
}
