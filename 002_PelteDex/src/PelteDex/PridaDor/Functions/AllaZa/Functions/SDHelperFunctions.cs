/*
 * Converts field-of-view angles between horizontal and vertical. When lens or camera limits are
 * known, CalculateFov maps the angle linearly from one limit range to the other. Otherwise
 * CalculateAspectFov applies the aspect-ratio formula, with a conversion from degrees to radians
 * before it and back to degrees after it. GetVerticalFovOfCamera chooses which limits to use, and
 * CalculateHorizontalFov runs the linear mapping in the opposite direction.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Functions;

public static class SDHelperFunctions
{
    public static double CalculateVerticalFov(double horizontalFov, double? maxHorizontalFov = default, 
        double? minHorizontalFov = default, double? maxVerticalFov = default, 
        double? minVerticalFov = default)
    {
        // The linear mapping needs all four limits, so one null limit switches to the 16:9 aspect
        // formula.
        return maxHorizontalFov is null || minHorizontalFov is null || maxVerticalFov is null || minVerticalFov is null
            ? ConvertRadiansToDegrees(CalculateAspectFov(ConvertDegreesToRadians(horizontalFov)))
            : CalculateFov(horizontalFov, maxHorizontalFov.Value, minHorizontalFov.Value, maxVerticalFov.Value, minVerticalFov.Value);
    }

    public static double CalculateHorizontalFov(double verticalFov, double maxHorizontalFov, 
        double minHorizontalFov, double maxVerticalFov, double minVerticalFov)
    {
        return CalculateFov(verticalFov, maxHorizontalFov, minHorizontalFov, maxVerticalFov, minVerticalFov, 
            true);
    }

    public static double GetVerticalFovOfCamera(double horizontalFov, 
        IPiaCameraProperties? cameraProperties = null, IFOVLimits? lensFOVLimits = null, double? aspectRatio = default)
    {
        // Lens limits take priority over camera properties, and MaxLensCalcFOV and MinLensCalcFOV
        // take priority over the plain horizontal limits. aspectRatio is used only when neither
        // source is given.
        return lensFOVLimits is not null 
            ? CalculateVerticalFov(horizontalFov,
                lensFOVLimits.Horizontal.Item1,
                lensFOVLimits.Horizontal.Item2,
                lensFOVLimits.Vertical.Item1,
                lensFOVLimits.Vertical.Item2)
            : cameraProperties is not null
                ? CalculateVerticalFov(horizontalFov,
                    cameraProperties.MaxLensCalcFOV ?? cameraProperties.MaxHorizontalFOV,
                    cameraProperties.MinLensCalcFOV ?? cameraProperties.MinHorizontalFOV,
                    cameraProperties.MaxVerticalFOV,
                    cameraProperties.MinVerticalFOV)
                : ConvertRadiansToDegrees(CalculateAspectFov(ConvertDegreesToRadians(horizontalFov), aspectRatio));
    }
        
    static double CalculateAspectFov(double fov, double? aspectRatio = default)
    {
        // Example: a 90° horizontal view at 16:9 gives tan(45°)=1, then 1/1.778=0.5625,
        // atan≈29.36°, so about 58.7° vertical.
        double verticalFov = 2 * Math.Atan(Math.Tan(fov / 2) / (aspectRatio ?? 16.0 / 9.0));
        return verticalFov;
    }
        
    static double CalculateFov(double fov, double maxFov, double minFov, double maxLensFov, double minLensFov, 
        bool calcHorizontal = false)
    {
        ((double min, double max) sourceAngleLimitsDeg, (double min, double max) targetAngleLimitsRad) = calcHorizontal 
            ? ((minLensFov, maxLensFov) , (minFov, maxFov)) 
            : ((minFov, maxFov) , (minLensFov, maxLensFov));
        // Linear interpolation; a zero-width source range returns the target minimum instead of
        // dividing by zero. Example: fov 60 within 30..90, mapped onto 20..60, gives 20+40*30/60 =
        // 40.
        var radians = sourceAngleLimitsDeg.min == sourceAngleLimitsDeg.max 
            ? targetAngleLimitsRad.min 
            : targetAngleLimitsRad.min + (targetAngleLimitsRad.max - targetAngleLimitsRad.min)*(fov-sourceAngleLimitsDeg.min)/(sourceAngleLimitsDeg.max-sourceAngleLimitsDeg.min);
        return radians;
    }

    static double ConvertRadiansToDegrees(double angleInRadians)
    {
        var angleInDegrees = angleInRadians * (180 / Math.PI);
        return angleInDegrees;
    }
        
    static double ConvertDegreesToRadians(double angleInDegrees)
    {
        var angleInRadians = angleInDegrees * (Math.PI / 180);
        return angleInRadians;
    }
}
