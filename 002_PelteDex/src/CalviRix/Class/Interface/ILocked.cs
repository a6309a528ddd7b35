/*
 * Declares one contract member, a settable IsCanceled flag that implementers expose.
 */
using CalviRix.Class.Enums;
using System.Windows.Forms;

namespace CalviRix.Class.Interface
{
    public interface ILocked
    {
        public bool IsCanceled { get; set; }
    }
}
