/*
 * Declares one settable cancel flag for implementers to expose.
 */
namespace CalviRix.Class.Interface
{
    public interface ILocked
    {
        bool IsCanceled { set; get; }
    }
}
