/*
 * Converts camera fields of view, in degrees, between horizontal and vertical. Given lens limits,
 * it maps a value linearly between the horizontal and vertical ranges; the reverse mapping swaps
 * the two ranges. Without complete limits it uses the pinhole formula for an aspect ratio, 16:9
 * unless one is given. GetVerticalFovOfCamera picks lens limits first, then camera properties,
 * then the aspect ratio.
 */
using System;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions;

public static class SDHelperFunctions
{
    /// <summary>
    /// Without all four limits, falls back to a 16:9 aspect ratio, converting the degree input to
    /// radians and back; with limits, maps linearly between the horizontal and vertical
    /// ranges.
    /// </summary>
    public static double CalculateVerticalFov(double horizontalFov,
            double? maxHorizontalFov = null, double? minHorizontalFov = null,
            double? maxVerticalFov = null, double? minVerticalFov = null)
    {
        // Example: 90° horizontal gives tan 45° = 1, divided by 1.778 is 0.5625, atan is 29.36°,
        // doubled is about 58.7° vertical.
        if (maxHorizontalFov == null || minHorizontalFov == null ||
            maxVerticalFov == null || minVerticalFov == null)
            return RadianToDegree(CalculateVerticalFovFromAspectRatio(DegreeToRadian(horizontalFov), null));

        // Example: horizontal 100 to 30, vertical 55 to 17, input 65 lies halfway, so 55 + (17 −
        // 55) × 0.5 = 36.
        return Interpolate(horizontalFov, maxHorizontalFov.Value, minHorizontalFov.Value,
            maxVerticalFov.Value, minVerticalFov.Value);
    }

    public static double CalculateHorizontalFov(double verticalFov,
        double maxHorizontalFov, double minHorizontalFov,
        double maxVerticalFov, double minVerticalFov)
    {
        // Same example reversed: vertical 36 lies halfway from 55 to 17, so 100 + (30 − 100) × 0.5
        // = 65.
        return Interpolate(verticalFov, maxHorizontalFov, minHorizontalFov,
            maxVerticalFov, minVerticalFov, true);
    }

    public static double GetVerticalFovOfCamera(double horizontalFov,
        IPiaCameraProperties? cameraProperties = null, IFOVLimits? lensFOVLimits = null, double? aspectRatio = null)
    {
        // Lens limits win over camera properties; Item1 is passed as the maximum and Item2 as the
        // minimum.
        if (lensFOVLimits != null)
        {
            return CalculateVerticalFov(horizontalFov, lensFOVLimits.Horizontal.Item1, lensFOVLimits.Horizontal.Item2,
                lensFOVLimits.Vertical.Item1, lensFOVLimits.Vertical.Item2);
        }
        else
        {
            if (cameraProperties != null)
            {
                // The lens calculation limits, when set, replace the camera's own horizontal
                // limits.
                double maxHorizontalFov = cameraProperties.MaxLensCalcFOV != null ? (double)cameraProperties.MaxLensCalcFOV :
                                          cameraProperties.MaxHorizontalFOV;

                double minHorizontalFov = cameraProperties.MinLensCalcFOV != null ? (double)cameraProperties.MinLensCalcFOV :
                                          cameraProperties.MinHorizontalFOV;

                return CalculateVerticalFov(horizontalFov, maxHorizontalFov,
                    minHorizontalFov, cameraProperties.MaxVerticalFOV, cameraProperties.MinVerticalFOV);
            }
            else
            {
                // Converts degrees to radians around the aspect ratio formula.
                double horizontalFovInRadian = DegreeToRadian(horizontalFov);
                // A null aspectRatio falls back to 16:9 inside the formula.
                double val = CalculateVerticalFovFromAspectRatio(horizontalFovInRadian, aspectRatio);
                return RadianToDegree(val);
            }
        }
    }

    private static double CalculateVerticalFovFromAspectRatio(double horizontalFov, double? aspectRatio)
    {
        // Takes and returns radians: vertical = 2·atan(tan(h/2) / ratio).
        double radianVal = 2 * Math.Atan(Math.Tan(horizontalFov / 2) / (aspectRatio ?? 16.0 / 9.0));
        return radianVal;
    }

    private static double Interpolate(double value, double x1, double x2, double y1, double y2,
        bool reverse = false)
    {
        (double xx1, double xx2, double yy1, double yy2) = reverse ? (y1, y2, x1, x2) : (x1, x2, y1, y2);

        // Equal x bounds would divide by zero, so the far y bound is returned; inputs outside the
        // range extrapolate along the same line.
        double result = xx1 != xx2
                            ? yy1 + (yy2 - yy1) * (value - xx1) / (xx2 - xx1)
                            : yy2;
        return result;
    }

    private static double RadianToDegree(double radian)
    {
        double val = radian * (180 / Math.PI);
        return val;
    }
    private static double DegreeToRadian(double degree)
    {
        double val = degree * (Math.PI / 180);
        return val;
    }
}
