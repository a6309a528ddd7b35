/*
 * Lets an object carry a cancel flag that callers set and read.
 */
namespace CalviRix.Class.Interface
{
    public interface ILocked
    {
        bool IsCanceled { get; set; }
    }
}
