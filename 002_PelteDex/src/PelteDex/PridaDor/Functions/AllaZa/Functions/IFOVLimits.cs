/*
 * Minimum and maximum horizontal and vertical field-of-view limits, each as a named tuple.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Functions
{
    public interface IFOVLimits
    {
        (double Min, double Max) Horizontal { get; }
        (double Min, double Max) Vertical { get; }
    }
}
