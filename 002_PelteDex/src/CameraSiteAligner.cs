/*
 * Pushes per-sensor installation settings onto the Revit family instances of a camera's fields of
 * view, one field of view (FOV) at a time. ApplyFovSettings pairs each FOV with an image sensor
 * from the installation settings by index. It then passes both to setters for tilt, horizontal
 * angle, mirror format, object distance and vertical angle, in that order. Each setter compares
 * the current value with the target and writes only when they differ by more than a tolerance, or
 * at all for the mirror flag. Exceptions from these writes are swallowed, so one failed write does
 * not stop the remaining setters or FOVs.
 */
using System;
using System.Dynamic;
using System.Linq;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using System.Threading.Tasks.Sources;


internal static class CameraSiteAligner
{
    public static void ApplyFovSettings(AxisCamera cam, Installationpoint settings)
    {
        // An FOV whose id matches none of the four known substrings keeps the running counter;
        // e.g. after a match gives index 2 and the increment makes it 3, an unrecognized FOV uses
        // index 3.
        int fovIndex = 1;
        foreach (FieldOfView fov in cam.FOV)
        {
            // Set index based on IDFov
            if (fov.IDFOV.Contains("06000005898b"))
            {
                fovIndex = 1;
            }
            else if (fov.IDFOV.Contains("060013f28034"))
            {
                fovIndex = 2;
            }
            else if (fov.IDFOV.Contains("060042189393"))
            {
                fovIndex = 3;
            }
            else if (fov.IDFOV.Contains("0600ec8eb999"))
            {
                fovIndex = 4;
            }

            //Get imagesensor based on index
            var imageSensor = settings.imageSensors.Where((a) => a.index == fovIndex).FirstOrDefault();
            // Skipping here also skips the increment at the loop's end, so the next unrecognized
            // FOV reuses this index.
            if (imageSensor == null)
            {
                continue;
            }

            // Names of the family parameters the setters look up; tilt and mirror are read from
            // the camera instance, the angle, distance and vertical parameters from the FOV
            // instance.
            string tiltName = "DC_Tilt Angle";
            string angleName = "DC_Horiz FOV Angle";
            string angleName2 = "DC_Horizontal FOV Angle";
            string angleName3 = "DC_FOV Angle";
            string formatName = "DC_Mirror";
            string distanceName = "DC_Distance To Object";
            string heightName = "DC_Vertical FOV Angle";

            // Set Tilt Angle
            SetTiltAngle(cam, fov, imageSensor, tiltName);

            // Set Horizontal FOV Angle
            SetHorizontalFOV(fov, imageSensor, angleName, angleName3, angleName2);

            // Set Image Format
            SetImageFormat(cam, imageSensor, formatName);

            // Set Object distance
            SetObjectDistance(fov, imageSensor, distanceName);

            // Set Object height
            SetObjectHeight(cam, fov, imageSensor, settings, heightName);

            fovIndex++;
        }
    }
    private static void SetTiltAngle(AxisCamera cam, FieldOfView fov, Imagesensor imageSensor, string tiltName)
    {
        double targetTilt = GetTargetTilt(fov, imageSensor);
        Parameter paramTilt;

        var delta = fov.Tilt - targetTilt;
        // The tolerance is one degree in radians (π/180 ≈ 0.01745), since fov.Tilt and the target
        // are both radians; an absent parameter leaves the tilt unchanged.
        if (Math.Abs(delta) > Math.PI / 180)
        {
            if (cam.FamilyInstance.ParametersMap.Contains(tiltName))
            {
                paramTilt = cam.FamilyInstance.LookupParameter(tiltName);
                try
                {
                    if (paramTilt != null)
                    {
                        paramTilt.Set(targetTilt);
                    }
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Returns the target tilt in radians. The sign convention depends on whether the family
    /// instance is mirrored and whether the view's Up vector points down. For a sensor tilt of 30,
    /// the result is either -30° or 210° in radians, the inverse of the export.
    /// </summary>
    private static double GetTargetTilt(FieldOfView fov, Imagesensor imageSensor)
    {
        double targetTilt = 0;
        // Mirroring swaps which sign of Up.Z gives the negated angle and which gives the angle
        // plus 180°.
        if (fov.FamilyInstance.Mirrored)
        {
            if (fov.Up.Z < 0)
            {
                targetTilt = (-imageSensor.tiltAngle) * Math.PI / 180;
            }
            else
            {
                targetTilt = ((imageSensor.tiltAngle + 180) / 180) * Math.PI;
            }
        }
        else
        {
            if (fov.Up.Z < 0)
            {
                targetTilt = (imageSensor.tiltAngle + 180) / 180 * Math.PI;
            }
            else
            {
                targetTilt = (-imageSensor.tiltAngle) * Math.PI / 180;
            }
        }

        return targetTilt;
    }

    /// <summary>
    /// Given the call site's argument order, the lookup tries "DC_Horiz FOV Angle", then "DC_FOV
    /// Angle", then "DC_Horizontal FOV Angle", using the first one found.
    /// </summary>
    private static void SetHorizontalFOV(FieldOfView fov, Imagesensor imageSensor, string angleName, string angleName2, string angleName3)
    {
        Parameter paramFovAngle = null;

        if (HelperFunctions.CheckForParameter(angleName, fov.FamilyInstance.ParametersMap))
        {
            paramFovAngle = fov.FamilyInstance.LookupParameter(angleName);
        }
        else if (HelperFunctions.CheckForParameter(angleName2, fov.FamilyInstance.ParametersMap))
        {
            paramFovAngle = fov.FamilyInstance.LookupParameter(angleName2);
        }
        else if (HelperFunctions.CheckForParameter(angleName3, fov.FamilyInstance.ParametersMap))
        {
            paramFovAngle = fov.FamilyInstance.LookupParameter(angleName3);
        }

        if (paramFovAngle != null)
        {
            var paramAsDouble = paramFovAngle.AsDouble();
            // The parameter holds half the horizontal angle in radians, so it is doubled and
            // converted to degrees before comparing with the sensor's full angle; a 90° sensor is
            // written as π/4 ≈ 0.785.
            var delta = imageSensor.horizontalFov - ((paramAsDouble * 180 / Math.PI) * 2);
            if (Math.Abs(delta) > 1)
            {
                try { paramFovAngle.Set((imageSensor.horizontalFov * Math.PI / 180) / 2); }
                catch { }
            }
        }
    }

    private static void SetImageFormat(AxisCamera cam, Imagesensor imageSensor, string formatName)
    {
        Parameter paramFormat = null;
        if (HelperFunctions.CheckForParameter(formatName, cam.FamilyInstance.ParametersMap))
        {
            paramFormat = cam.FamilyInstance.LookupParameter(formatName);
        }

        if (paramFormat != null)
        {
            // Any nonzero integer reads as true; the flag is written back as 1 or 0 to match
            // corridorFormat.
            if (Convert.ToBoolean(paramFormat.AsInteger()) != imageSensor.corridorFormat)
            {
                try
                {
                    if (imageSensor.corridorFormat)
                    {
                        paramFormat.Set(1);
                    }
                    else
                    {
                        paramFormat.Set(0);
                    }
                }
                catch { }
            }
        }
    }

    private static void SetObjectDistance(FieldOfView fov, Imagesensor imageSensor, string distanceName)
    {
        Parameter paramDistance = null;
        if (HelperFunctions.CheckForParameter(distanceName, fov.FamilyInstance.ParametersMap))
        {
            paramDistance = fov.FamilyInstance.LookupParameter(distanceName);
        }
        if (paramDistance != null)
        {
            // The stored distance runs along the tilted axis; multiplying by cos(tilt) gives the
            // horizontal distance, compared in meters with targetDistance within 0.10 m.
            var distanceConvert = UnitUtils.ConvertFromInternalUnits(paramDistance.AsDouble(), UnitTypeId.Meters);
            var tilt = fov.Tilt;
            var hoursBetweenAxis = (distanceConvert * Math.Cos(tilt));
            var delta = hoursBetweenAxis - imageSensor.targetDistance;
            if (Math.Abs(delta) > 0.10)
            {
                try
                {
                    // Dividing by cos(tilt) reverses the projection: a 10 m target at a 30° tilt
                    // becomes 10 / 0.866 ≈ 11.55 m before conversion to internal units. A
                    // near-zero cosine writes the target unprojected instead.
                    double targetDistance = Math.Abs(Math.Cos(tilt)) > 0.000000001 ? UnitUtils.ConvertToInternalUnits(imageSensor.targetDistance / Math.Cos(tilt), UnitTypeId.Meters) : UnitUtils.ConvertToInternalUnits(imageSensor.targetDistance, UnitTypeId.Meters);
                    paramDistance.Set(targetDistance);
                }
                catch { }
            }
        }
    }

    private static void SetObjectHeight(AxisCamera cam, FieldOfView fov, Imagesensor imageSensor, Installationpoint settings, string heightName)
    {
        Parameter paramHeight;

        // The current height is the camera offset plus the rise over DistanceToObject at
        // FOVVerticalAngle minus Tilt, in internal units, then converted to meters for a 0.1 m
        // comparison.
        var vertAngleInDegrees = fov.FOVVerticalAngle * 180 / Math.PI;
        var theta = (fov.FOVVerticalAngle - fov.Tilt);
        var heightOffset = fov.DistanceToObject * Math.Tan(theta);
        var targetHeight = cam.Offset + heightOffset;
        var targetHeightInMetric = UnitUtils.ConvertFromInternalUnits(targetHeight, UnitTypeId.Meters);

        if (Math.Abs(targetHeightInMetric - imageSensor.targetHeight) > 0.1)
        {
            paramHeight = null;
            if (HelperFunctions.CheckForParameter(heightName, fov.FamilyInstance.ParametersMap))
            {
                paramHeight = fov.FamilyInstance.LookupParameter(heightName);
            }

            var camHeight = settings.height;
            var targetTilt = GetTargetTilt(fov, imageSensor);

            // All three lengths go to the same internal units, so their ratio is unchanged. Target
            // 1.5 m, camera 3 m and distance 6 m give atan(-0.25) ≈ -0.245 rad; with a target tilt
            // of -30° (-0.524 rad) the new angle is ≈ -0.768 rad, about -44°.
            var angleToTarget = targetTilt + Math.Atan((UnitUtils.ConvertToInternalUnits(imageSensor.targetHeight, UnitTypeId.Meters) - UnitUtils.ConvertToInternalUnits(camHeight, UnitTypeId.Meters)) / (UnitUtils.ConvertToInternalUnits(imageSensor.targetDistance, UnitTypeId.Meters)));

            var angleInDegrees = angleToTarget * 180 / Math.PI;

            var delta = angleInDegrees - vertAngleInDegrees;
            // The new angle is written in radians only if it differs from the current vertical
            // angle by more than one degree and the parameter exists on the FOV instance.
            if (Math.Abs(delta) > 1)
            {
                try
                {
                    if (paramHeight != null)
                    {
                        paramHeight.Set(angleToTarget);
                    }
                }
                catch { }
            }
        }
    }
}
