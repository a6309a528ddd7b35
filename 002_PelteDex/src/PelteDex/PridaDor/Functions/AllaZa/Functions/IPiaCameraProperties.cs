/*
 * Field-of-view bounds of a camera: horizontal and vertical minimum and maximum, plus lens
 * calculation limits that may be null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Functions
{
    public interface IPiaCameraProperties
    {
        double? MaxLensCalcFOV { get; }
        double? MinLensCalcFOV { get; }
        double MaxHorizontalFOV { get; }
        double MinHorizontalFOV { get; }
        double MaxVerticalFOV { get; }
        double MinVerticalFOV { get; }
    }
}
