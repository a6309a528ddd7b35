#nullable enable

using Autodesk.Revit.DB;
using System;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions;

/// <summary>
/// Common camera calculation functions (FOV conversion etc.).
/// </summary>
public static class SDHelperFunctions
{
    /// <summary>
    /// Calculates the vertical FOV.
    /// </summary>
    public static double CalculateVerticalFov(double horizontalFov, double? maxHorizontalFov = null, double? minHorizontalFov = null,
        double? maxVerticalFov = null, double? minVerticalFov = null)
    {
        // The interpolation path needs all four limits; if any one is null the result comes from
        // the 16:9 aspect ratio formula instead, with the degrees converted to radians and back.
        return maxHorizontalFov == null
               || minHorizontalFov == null
               || maxVerticalFov == null
               || minVerticalFov == null
            ? RadiansToDegrees(CalculateHorizontalVerticalFov(DegreesToRadians(horizontalFov)))
            : InterpolateFov(horizontalFov, maxHorizontalFov.Value, minHorizontalFov.Value, maxVerticalFov.Value, minVerticalFov.Value);
    }

    /// <summary>
    /// Calculates the horizontal FOV.
    /// </summary>
    public static double CalculateHorizontalFov(double verticalFov, double maxHorizontalFov, double minHorizontalFov, double maxVerticalFov,
        double minVerticalFov)
    {
        // When calculating the horizontal angle, we need to use the inverse interpolation.
        return InterpolateFov(verticalFov, maxHorizontalFov, minHorizontalFov, maxVerticalFov, minVerticalFov, true);
    }

    /// <summary>
    /// Calculates the vertical FOV of a camera (or its lens).
    /// </summary>
    public static double GetVerticalFovOfCamera(double horizontalFov, IPiaCameraProperties? cameraProperties = null, IFOVLimits? lensFOVLimits = null,
        double? aspectRatio = null)
    {
        // Lens limits take precedence over camera properties, and camera properties take
        // precedence over the aspect ratio fallback.
        if (lensFOVLimits != null)
        {
            return CalculateVerticalFov(horizontalFov, lensFOVLimits.Horizontal.Item1, lensFOVLimits.Horizontal.Item2, lensFOVLimits.Vertical.Item1,
                lensFOVLimits.Vertical.Item2);
        }

        if (cameraProperties != null)
        {
            // The lens-calculated horizontal limits override the camera's horizontal limits when
            // present, while the vertical limits always come from the camera.
            var maxHorizontal = cameraProperties.MaxLensCalcFOV ?? cameraProperties.MaxHorizontalFOV;
            var minHorizontal = cameraProperties.MinLensCalcFOV ?? cameraProperties.MinHorizontalFOV;
            return CalculateVerticalFov(horizontalFov, maxHorizontal, minHorizontal, cameraProperties.MaxVerticalFOV, cameraProperties.MinVerticalFOV);
        }

        // Fallback: Compute vertical FOV from horizontal FOV using aspect ratio (defaults to 16:9 when not provided)
        return RadiansToDegrees(CalculateHorizontalVerticalFov(DegreesToRadians(horizontalFov), aspectRatio));
    }

    //Compute vertical FOV from horizontal FOV using aspect ratio
    //aspectRatio is horizontal:vertical, e.g., 16/9, 4/3 (5/4, 1)
    private static double CalculateHorizontalVerticalFov(double horizontalFov, double? aspectRatio = null)
    {
        // For a 90 degree horizontal FOV at 16:9 this gives 2 * atan(1 / 1.778), which is about
        // 58.7 degrees, expressed in radians.
        return 2.0 * Math.Atan(Math.Tan(horizontalFov / 2.0) / (aspectRatio ?? (16.0 / 9.0)));
    }

    /// <summary>
    /// This maps fov linearly from one range into the other; reverse swaps the ranges so the same
    /// formula converts vertical back to horizontal.
    /// </summary>
    private static double InterpolateFov(double fov, double maxFromHorizontal, double minFromHorizontal, double maxVertical, double minVertical,
        bool reverse = false)
    {
        var fromRange = reverse
            ? (minVertical, maxVertical)
            : (minFromHorizontal, maxFromHorizontal);

        var toRange = reverse
            ? (minFromHorizontal, maxFromHorizontal)
            : (minVertical, maxVertical);

        // Linear interpolation from the source range into the target range
        var slope = fromRange.Item2 == fromRange.Item1
            ? toRange.Item1
            : toRange.Item1 + (toRange.Item2 - toRange.Item1) * (fov - fromRange.Item1) / (fromRange.Item2 - fromRange.Item1);

        return slope;
    }

    // Radians to degree
    private static double RadiansToDegrees(double radians)
    {
        return radians * (180.0 / Math.PI);
    }

    // Degree to radian
    private static double DegreesToRadians(double degrees)
    {
        return degrees * (Math.PI / 180.0);
    }
}
