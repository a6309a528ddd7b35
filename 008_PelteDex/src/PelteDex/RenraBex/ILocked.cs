/*
 * Contract for objects that expose a cancel flag callers can both read and set.
 */
namespace PelteDex.RenraBex
{
    public interface ILocked
    {
        bool IsCanceled { get; set; }
    }
}
