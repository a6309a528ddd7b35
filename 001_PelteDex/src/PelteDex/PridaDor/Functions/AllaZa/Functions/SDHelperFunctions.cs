/*
 * Converts camera fields of view between horizontal and vertical, in degrees. When a full set of
 * min and max limits is known, it maps linearly between the two ranges. Otherwise it uses the
 * pinhole relation through an aspect ratio, 16:9 by default. GetVerticalFovOfCamera picks the
 * source: lens limits first, then camera properties, then the aspect ratio.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Functions;

public static class SDHelperFunctions
{
    private const double DEFAULT_ASPECT_RATIO = 16d / 9d;
    private const double ToDegrees = 180d / System.Math.PI;
    private const double ToRadians = System.Math.PI / 180d;

    /// <summary>
    /// Optionally considers camera min and max properties in calculation.
    /// </summary>
    public static double CalculateVerticalFov(double horizontalFov, double? maxHorizontalFov = null,
        double? minHorizontalFov = null, double? maxVerticalFov = null, double? minVerticalFov = null)
    {
        // All four limits are needed; if any is null, the default 16:9 ratio is used. Example: 90°
        // horizontal gives 2·atan(tan 45° / 1.778) ≈ 58.7° vertical.
        if (maxHorizontalFov == null || minHorizontalFov == null || maxVerticalFov == null || minVerticalFov == null)
            return RadiansToDegrees(CalculateVerticalFovFromAspectRatio(DegreesToRadians(horizontalFov)));

        return InterpolateFov(horizontalFov, maxHorizontalFov.Value,
            minHorizontalFov.Value, maxVerticalFov.Value,
            minVerticalFov.Value, false);
    }

    public static double CalculateHorizontalFov(double verticalFov, double maxHorizontalFov, double minHorizontalFov, double maxVerticalFov, double minVerticalFov)
    {
        return InterpolateFov(verticalFov, maxHorizontalFov, minHorizontalFov, maxVerticalFov, minVerticalFov, true);
    }

    public static double GetVerticalFovOfCamera(double horizontalFov, IPiaCameraProperties cameraProperties = null,
        IFOVLimits lensFOVLimits = null, double? aspectRatio = null)
    {
        double verticalFov;
        if (lensFOVLimits != null)
        {
            // Each limit tuple is read as (max, min): Item1 goes to the max parameter and Item2 to
            // the min.
            verticalFov = SDHelperFunctions.CalculateVerticalFov(horizontalFov,
                lensFOVLimits.Horizontal.Item1, lensFOVLimits.Horizontal.Item2, lensFOVLimits.Vertical.Item1, lensFOVLimits.Vertical.Item2);
        }
        else if (cameraProperties != null)
        {
            // The lens-calculation limits replace the horizontal ones when set. If any of the four
            // values passed is null, the aspect-ratio path runs with the default ratio, not with
            // aspectRatio.
            verticalFov = SDHelperFunctions.CalculateVerticalFov(horizontalFov, cameraProperties.MaxLensCalcFOV ?? cameraProperties.MaxHorizontalFOV, cameraProperties.MinLensCalcFOV ?? cameraProperties.MinHorizontalFOV,
                cameraProperties.MaxVerticalFOV, cameraProperties.MinVerticalFOV);
        }
        else
        {
            // Degrees are converted to radians and back because CalculateVerticalFovFromAspectRatio
            // works in radians.
            verticalFov = SDHelperFunctions.RadiansToDegrees(SDHelperFunctions.CalculateVerticalFovFromAspectRatio(SDHelperFunctions.DegreesToRadians(horizontalFov), aspectRatio));
        }

        return verticalFov;
    }

    /// <summary>
    /// Works in radians: vertical = 2·atan(tan(horizontal/2) / ratio).
    /// </summary>
    private static double CalculateVerticalFovFromAspectRatio(double horizontalFov, double? aspectRatio = null)
    {
        return 2.0 * System.Math.Atan(System.Math.Tan(horizontalFov / 2) / (aspectRatio ?? DEFAULT_ASPECT_RATIO));
    }

    /// <summary>
    /// Linearly maps a field of view from one range onto the other.
    /// </summary>
    private static double InterpolateFov(double fov, double maxHorizontalFov, double minHorizontalFov, double maxVerticalFov, double minVerticalFov, bool calcHorizontal)
    {
        var (inputMin, inputMax) = calcHorizontal
            ? (minVerticalFov, maxVerticalFov)
            : (minHorizontalFov, maxHorizontalFov);
        var (outputMin, outputMax) = calcHorizontal
            ? (minHorizontalFov, maxHorizontalFov)
            : (minVerticalFov, maxVerticalFov);

        // The output is not clamped, so inputs outside the range extrapolate, and an empty input
        // range returns outputMin instead of dividing by zero. Example: with horizontal 30–90° and
        // vertical 17–51°, 60° horizontal maps to 17 + 34·30/60 = 34° vertical.
        return inputMax == inputMin
            ? outputMin
            : outputMin + (outputMax - outputMin) * (fov - inputMin) / (inputMax - inputMin);
    }

    private static double RadiansToDegrees(double radians) => radians * ToDegrees;
    private static double DegreesToRadians(double degrees) => degrees * ToRadians;
}
