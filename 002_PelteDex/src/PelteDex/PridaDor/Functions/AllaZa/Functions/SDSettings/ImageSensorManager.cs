/*
 * Turns a camera's Revit field-of-view objects into settings records. AddImageSensors builds one
 * image sensor per FOV on an installation point, and AddLensOptions adds lens entries to a
 * settings camera. Both walk cam.FOV and give each FOV a one-based slot from the lens marker in
 * its id: Lens-0, 1, 3 and 7 map to 1 to 4, and an unmarked FOV continues the running count.
 * Sensor angles come from FOV vectors and radians converted to degrees. Distances and heights come
 * from Revit internal units converted to meters, and the vertical FOV is capped by the per-lens
 * range text. Lens entries come either from the camera's lens id text or, when the option is -1,
 * from the stored settings camera.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Globalization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Net.Http;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings
{
    public static partial class ImageSensorManager
    {
        #region AddImageSensors

        public static void AddImageSensors(AxisCamera cam, Installationpoint ip, SiteDesignerSettings sett, SiteDesignerSettings storedsettings)
        {
            // Starts at 1 so an FOV without a lens marker in its id gets the number after the
            // previous one. For example, ids with Lens-3 and then no marker give 3 and then 4.
            int fovindex = 1;

            foreach (var fov in cam.FOV)
            {
                // The marker sets the slot directly, so FOV order doesn't decide it: ids with
                // Lens-1 and then Lens-0 get 2 and then 1.
                if (fov.IDFOV.Contains("lens-Lens-0 [V]")) fovindex = 1;
                else if (fov.IDFOV.Contains("lens-Lens-1 [V]")) fovindex = 2;
                else if (fov.IDFOV.Contains("lens-Lens-3 [V]")) fovindex = 3;
                else if (fov.IDFOV.Contains("lens-Lens-7 [V]")) fovindex = 4;

                var imgsensor = CreateImageSensor(cam, fov, fovindex);

                ip.imageSensors.Add(imgsensor);

                var camera = sett.Settings.items.cameras.FirstOrDefault(x => x.id == ip.itemId );

                // The increment only matters when the next FOV has no marker, because a marked FOV
                // overwrites it.
                fovindex++;
            }

            if (ip?.imageSensors != null)
            {
                // Sorting by index puts the sensors in slot order whatever the order of cam.FOV,
                // so the Lens-0 sensor comes first.
                ip.imageSensors = ip.imageSensors.OrderBy(a => a.index).ToList();
            }
        }

        #region Lens Options

        public static void AddLensOptions(AxisCamera cam, Camera settingsitemascamera, Camera storedsettingscamera)
        {
            int fovindex = 1;

            foreach (var fov in cam.FOV)
            {
                // A camera with a single FOV always uses slot 1, whatever marker its id carries,
                // which matches the single-FOV branch in CreateLensOptions.
                bool hasSingleFov = cam != null && cam.FOV?.Count == 1;

                if (hasSingleFov)
                {
                    fovindex = 1;
                }
                else if (fov.IDFOV.Contains("lens-Lens-0 [V]"))
                {
                    fovindex = 1;
                }
                else if (fov.IDFOV.Contains("lens-Lens-1 [V]"))
                {
                    fovindex = 2;
                }
                else if (fov.IDFOV.Contains("lens-Lens-3 [V]"))
                {
                    fovindex = 3;
                }
                else if (fov.IDFOV.Contains("lens-Lens-7 [V]"))
                {
                    fovindex = 4;
                }

                // CreateLensOptions stores fovindex - 1, so slots 1 to 4 become the zero-based
                // sensor indexes 0 to 3.
                CreateLensOptions(cam, fov, fovindex, settingsitemascamera, storedsettingscamera);

                fovindex++;
            }
        }

        #endregion

        #endregion AddImageSensors

        #region CreateImageSensor

        private static Imagesensor CreateImageSensor(AxisCamera cam, FieldOfView fov, int fovindex)
        {
            Imagesensor ims = new Imagesensor();

            ims.index = fovindex;

            // AngleOnPlaneTo gives the angle between Forward and the X axis projected onto the
            // plane normal to Z, from 0 to under 2π radians. Converted to degrees and shifted by
            // 90, the rotation lies from -90 up to under 270.
            ims.rotation = fov.Forward.AngleOnPlaneTo(XYZ.BasisX, XYZ.BasisZ) * (180 / Math.PI) - 90;

            // FOVHorisontalAngle is a half angle in radians, so it is doubled: 0.5236 rad (30°)
            // gives a 60° sensor FOV.
            ims.horizontalFov = fov.FOVHorisontalAngle * (180 / Math.PI) * 2;

            ims.corridorFormat = fov.CorridorFormat;

            // Multiplying by cos(Tilt) gives the horizontal distance to the target, and then
            // Revit's internal feet become meters. For example, 10 ft at tilt 0 gives 3.048 m.
            ims.targetDistance = UnitUtils.ConvertFromInternalUnits(fov.DistanceToObject * Math.Cos(fov.Tilt), UnitTypeId.Meters);

            CalculateImageSensorTiltAngle(fov, ims);

            CalculateImageSensorVerticalFov(cam, fov, ims);

            return ims;
        }

        #region CreateImageSensor Methodes

        /// <summary>
        /// Stores the tilt as a negative angle in degrees. The sign of Up.Z picks between the tilt
        /// and 180 minus the tilt, and a mirrored family instance swaps the two cases.
        /// </summary>
        private static void CalculateImageSensorTiltAngle(FieldOfView fov, Imagesensor ims)
        {
            var tilt = fov.Tilt;
            var mirrored = fov.FamilyInstance.Mirrored;

            if (mirrored)
            {
                ims.tiltAngle = fov.Up.Z < 0 ? -tilt * (180 / Math.PI) : -(180 - tilt * (180 / Math.PI));
            }
            else
            {
                // Example, not mirrored, with Up.Z at or above 0 and a tilt of 0.5236 rad: -30.
                // With Up.Z below 0 the result is -(180 - 30) = -150.
                ims.tiltAngle = fov.Up.Z < 0 ? -(180 - tilt * (180 / Math.PI)) : -tilt * (180 / Math.PI);
            }
        }

        /// <summary>
        /// Sets verticalFov in degrees and targetHeight in meters; both depend on the lens-specific
        /// vertical range text, the aspect ratio and the tilt.
        /// </summary>
        private static void CalculateImageSensorVerticalFov(AxisCamera cam, FieldOfView fov, Imagesensor ims)
        {
            var range = GetVerticalRangeString(cam, fov);
            // The range text is reduced to its upper bound in degrees, or to 0 when it is missing
            // or unreadable, and 0 turns off the cap below.
            var rangeLimit = ParseVerticalRange(range);

            var aspectRatio = fov.AspectRatio;
            // Example: a half horizontal angle of 45° (tan 1) with aspect 16/9 gives atan(0.5625)
            // ≈ 29.36°, so verticalLensAngle is about 58.7° after doubling and converting.
            var halfVerticalFovRad = CalculateVerticalFovFromHorizontal(fov.FOVHorisontalAngle, aspectRatio);
            var verticalLensAngle = halfVerticalFovRad * 2 / Math.PI * 180;

            if (verticalLensAngle <= 0)
            {
                // A result of zero or below falls back to the FOV's stored vertical angle, taken
                // as is with no conversion.
                verticalLensAngle = fov.FOVVerticalAngle;
            }

            ims.verticalFov = verticalLensAngle;

            // The FOV is capped only when a range was parsed and the computed angle exceeds it.
            // The cap is the camera's maximum vertical angle (radians, converted to degrees) when
            // that is positive, and otherwise the range's upper bound. With the range "20-50",
            // 58.7° becomes 50 unless FOVVerticalAngleMax is set.
            if (rangeLimit > 0 && verticalLensAngle > rangeLimit)
            {
                if (cam.FOVVerticalAngleMax > 0)
                {
                    ims.verticalFov = cam.FOVVerticalAngleMax * (180 / Math.PI);
                }
                else
                {
                    ims.verticalFov = rangeLimit;
                }
            }

            // The angle is half the final vertical FOV less the tilt: a 60° FOV with a tilt of
            // 0.1745 rad (10°) gives 20°.
            var angleTiltRad = ims.verticalFov / 2 / 180 * Math.PI - fov.Tilt;
            double distance = UnitUtils.ConvertFromInternalUnits(fov.DistanceToObject * Math.Cos(fov.Tilt), UnitTypeId.Meters);
            // The height is in internal units, equal to the horizontal distance times the tan of
            // that angle: 10 ft at 20° gives about 3.64 ft. cam.Offset is added before converting
            // to meters.
            double height = fov.DistanceToObject * Math.Cos(fov.Tilt) * Math.Tan(angleTiltRad);
            ims.targetHeight = UnitUtils.ConvertFromInternalUnits(cam.Offset + height, UnitTypeId.Meters);
        }

        /// <summary>
        /// Cameras with at most one FOV use the camera-wide range. Otherwise the lens marker picks
        /// the per-lens field, with Lens-0, 1, 3 and 7 mapping onto Lens1 to Lens4, and an unmarked
        /// id falls back to Lens1.
        /// </summary>
        private static string GetVerticalRangeString(AxisCamera cam, FieldOfView fov)
        {
            if (cam.FOV.Count <= 1)
            {
                return cam.FOVVerticalRange;
            }

            if (fov.IDFOV.Contains("lens-Lens-0 [V]"))
            {
                return cam.FOVVerticalRangeLens1;
            }

            if (fov.IDFOV.Contains("lens-Lens-1 [V]"))
            {
                return cam.FOVVerticalRangeLens2;
            }

            if (fov.IDFOV.Contains("lens-Lens-3 [V]"))
            {
                return cam.FOVVerticalRangeLens3;
            }

            if (fov.IDFOV.Contains("lens-Lens-7 [V]"))
            {
                return cam.FOVVerticalRangeLens4;
            }

            return cam.FOVVerticalRangeLens1;
        }

        /// <summary>
        /// Uses the same selection as GetVerticalRangeString, but for the horizontal range fields.
        /// </summary>
        private static string GetHorizontalRangeString(AxisCamera cam, FieldOfView fov)
        {
            if (cam.FOV.Count <= 1)
            {
                return cam.FOVHorizontalRange;
            }

            if (fov.IDFOV.Contains("lens-Lens-0 [V]"))
            {
                return cam.FOVHorizontalRangeLens1;
            }

            if (fov.IDFOV.Contains("lens-Lens-1 [V]"))
            {
                return cam.FOVHorizontalRangeLens2;
            }

            if (fov.IDFOV.Contains("lens-Lens-3 [V]"))
            {
                return cam.FOVHorizontalRangeLens3;
            }

            if (fov.IDFOV.Contains("lens-Lens-7 [V]"))
            {
                return cam.FOVHorizontalRangeLens4;
            }

            return cam.FOVHorizontalRangeLens1;
        }

        /// <summary>
        /// Returns the larger of the first and last numbers in a range such as "20-60" (60), or 0
        /// when the text is empty. A lone number is returned as is.
        /// </summary>
        private static double ParseVerticalRange(string verticalRange)
        {
            if (string.IsNullOrEmpty(verticalRange))
            {
                return 0;
            }

            // Splitting on '-' with empty entries removed drops a leading minus, so "-10" reads as
            // 10 and "-" alone leaves no parts.
            var parts = verticalRange.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts == null || parts.Length == 0)
            {
                return 0;
            }

            var first = 0.0;
            // Commas become dots so that "12,5" parses as 12.5 under the invariant culture. If
            // parsing fails, first stays 0.
            double.TryParse(parts.First().Trim().Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out first);

            if (parts.Length > 1)
            {
                var second = 0.0;
                // Only the first and last parts are compared, so a middle value in "a-b-c" is
                // ignored. If the last part doesn't parse, the first is returned.
                if (double.TryParse(parts.Last().Trim().Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out second))
                {
                    return Math.Max(first, second);
                }
            }

            return first;
        }

        #endregion
        #endregion CreateImageSensor

        #region CreateLensOptions

        /// <summary>
        /// Lens of the camera's lens slot (0 gives LensID, 1 to 4 give LensID1 to LensID4): the
        /// PIA id is the number after the last colon, as in SiteDesignerBuilder, and the name the
        /// text before it. A slot without a number gives -1.
        /// </summary>
        internal static long GetLensId(AxisCamera cam, int index, out string lensName)
        {
            string lensText;
            switch (index)
            {
                case 0: lensText = cam.LensID; break;
                case 1: lensText = cam.LensID1; break;
                case 2: lensText = cam.LensID2; break;
                case 3: lensText = cam.LensID3; break;
                case 4: lensText = cam.LensID4; break;
                default: lensText = null; break;
            }

            lensName = string.Empty;
            if (string.IsNullOrEmpty(lensText))
                return -1;

            // Example: "Lens A : 123" gives the name "Lens A" and the id 123. Without a colon,
            // both the name and the id text are the whole trimmed string, so a non-numeric text
            // keeps its name but yields -1.
            int colon = lensText.LastIndexOf(':');
            lensName = colon >= 0 ? lensText.Substring(0, colon).Trim() : lensText.Trim();
            string idText = colon >= 0 ? lensText.Substring(colon + 1).Trim() : lensText.Trim();

            long lensId;
            if (long.TryParse(idText, out lensId))
                return lensId;

            return -1;
        }

        /// <summary>
        /// Skapar linser för aktuell kamera och dess FOV.
        /// </summary>
        private static void CreateLensOptions(AxisCamera cam, FieldOfView fovAxis, int fovindex, Camera sitedesignersettingscamera, Camera storedsettingscamera)
        {
            // Without a settings camera nothing is recorded. Otherwise lenses is created on demand
            // so the later Adds always have a list.
            if (sitedesignersettingscamera == null) return;

            if (sitedesignersettingscamera.lenses == null)
                sitedesignersettingscamera.lenses = new List<Lens>();

            string lensName = string.Empty;
            long lensId = -1;

            // Single-FOV cameras read the camera-wide LensOption and LensID (slot 0). Multi-FOV
            // cameras use the option and id of the slot named by the FOV's lens marker.
            if (cam.FOV.Count <= 1)
            {
                // A positive option with lens text takes the lens from LensID, while -1 copies the
                // first stored lens instead. Any other option, such as 0 or null, adds nothing.
                if (cam.LensOption != null && cam.LensOption > 0 && !string.IsNullOrEmpty(cam.LensID) && cam.LensID.Contains("Lens"))
                {
                    lensId = GetLensId(cam, 0, out lensName);
                    sitedesignersettingscamera.lenses.Add(new Lens(lensId, lensName, fovindex - 1));
                }
                else if (cam.LensOption == -1)
                {
                    if (storedsettingscamera != null && storedsettingscamera?.lenses != null)
                    {
                        var storedLens = storedsettingscamera?.lenses?.FirstOrDefault();
                        if (storedLens != null)
                            sitedesignersettingscamera?.lenses?.Add(new Lens(storedLens.piaId, storedLens.name, fovindex - 1));
                    }
                }
            }
            else
            {
                // Lens-0 pairs with LensOption1, LensID1 and stored sensorIndex 0, and the next
                // branches shift the same way, so Lens-7 reaches slot 4 and sensorIndex 3. The id
                // must contain "Lens" for either the stored or the parsed path to run.
                if (fovAxis.IDFOV.Contains("lens-Lens-0 [V]") && cam.LensOption1 != null && !string.IsNullOrEmpty(cam.LensID1) && cam.LensID1.Contains("Lens"))
                {
                    if (cam.LensOption1 == -1)
                    {
                        if (storedsettingscamera != null && storedsettingscamera.lenses != null)
                        {
                            // Stored lenses carry the zero-based sensorIndex they were written with
                            // (fovindex - 1).
                            var storedLens = storedsettingscamera.lenses.FirstOrDefault(lens => lens.sensorIndex == 0);
                            if (storedLens != null)
                            {
                                sitedesignersettingscamera.lenses.Add(new Lens(storedLens.piaId, storedLens.name, fovindex - 1));
                                // Returning here skips the sort at the end. If no stored lens
                                // matches, nothing is added for this FOV.
                                return;
                            }
                        }
                    }
                    else if (cam.LensOption1 > 0)
                    {
                        lensId = GetLensId(cam, 1, out lensName);
                        sitedesignersettingscamera.lenses.Add(new Lens(lensId, lensName, fovindex - 1));
                    }
                }
                else if (fovAxis.IDFOV.Contains("lens-Lens-1 [V]") && cam.LensOption2 != null && !string.IsNullOrEmpty(cam.LensID2) && cam.LensID2.Contains("Lens"))
                {
                    if (cam.LensOption2 == -1)
                    {
                        if (storedsettingscamera != null && storedsettingscamera.lenses != null)
                        {
                            var storedLens = storedsettingscamera.lenses.FirstOrDefault(lens => lens.sensorIndex == 1);
                            if (storedLens != null)
                            {
                                sitedesignersettingscamera.lenses.Add(new Lens(storedLens.piaId, storedLens.name, fovindex - 1));
                                return;
                            }
                        }
                    }
                    else if (cam.LensOption2 > 0)
                    {
                        lensId = GetLensId(cam, 2, out lensName);
                        sitedesignersettingscamera.lenses.Add(new Lens(lensId, lensName, fovindex - 1));
                    }
                }
                else if (fovAxis.IDFOV.Contains("lens-Lens-3 [V]") && cam.LensOption3 != null && !string.IsNullOrEmpty(cam.LensID3) && cam.LensID3.Contains("Lens"))
                {
                    if (cam.LensOption3 == -1)
                    {
                        if (storedsettingscamera != null && storedsettingscamera.lenses != null)
                        {
                            var storedLens = storedsettingscamera?.lenses?.FirstOrDefault(lens => lens.sensorIndex == 2);
                            if (storedLens != null)
                            {
                                sitedesignersettingscamera.lenses.Add(new Lens(storedLens.piaId, storedLens.name, fovindex - 1));
                                return;
                            }
                        }
                    }
                    else if (cam.LensOption3 > 0)
                    {
                        lensId = GetLensId(cam, 3, out lensName);
                        sitedesignersettingscamera.lenses.Add(new Lens(lensId, lensName, fovindex - 1));
                    }
                }
                else if (fovAxis.IDFOV.Contains("lens-Lens-7 [V]") && cam.LensOption4 != null && !string.IsNullOrEmpty(cam.LensID4) && cam.LensID4.Contains("Lens"))
                {
                    if (cam.LensOption4 == -1)
                    {
                        if (storedsettingscamera != null && storedsettingscamera.lenses != null)
                        {
                            var storedLens = storedsettingscamera.lenses.FirstOrDefault(lens => lens.sensorIndex == 3);
                            if (storedLens != null)
                            {
                                sitedesignersettingscamera.lenses.Add(new Lens(storedLens.piaId, storedLens.name, fovindex - 1));
                                return;
                            }
                        }
                    }
                    else if (cam.LensOption4 > 0)
                    {
                        lensId = GetLensId(cam, 4, out lensName);
                        sitedesignersettingscamera.lenses.Add(new Lens(lensId, lensName, fovindex - 1));
                    }
                }

            }

            // Entries are appended without checking for an existing one at the same sensorIndex.
            // Sorting then keeps the list in sensor order.
            if (sitedesignersettingscamera.lenses != null)
            {
                sitedesignersettingscamera.lenses = sitedesignersettingscamera.lenses.OrderBy(lens => lens.sensorIndex).ToList();
            }
        }

        #endregion LensOptions

        #region Data Fetching

        /// <summary>
        /// Takes a half horizontal angle in radians and returns the matching half vertical angle in
        /// radians, with the tangent divided by the aspect ratio. An aspect ratio of 0 gives atan
        /// of infinity, which is π/2, for a positive angle.
        /// </summary>
        private static double CalculateVerticalFovFromHorizontal(double fovHorizontalAngle, double aspectRatio)
        {
            return Math.Atan(Math.Tan(fovHorizontalAngle) / aspectRatio);
        }

        #endregion Data Fetching
    }

}
