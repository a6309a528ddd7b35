/*
 * Reads a placed Revit camera family instance into a frustum model: eye position, tilt-based
 * forward and up vectors, view angles, resolution, distances and a list of resolution guide zones.
 * Most values load lazily on first read from the element's parameters and are cached in fields;
 * any parameter a getter can't find is appended to MissingParameters. The constructor sets
 * FamilyInstance first and then fills location, transform and IDFOV, and every lazy getter depends
 * on that instance. The ResolutionGuides getter picks a layout version from the parameters the
 * element carries and builds the guide list, which the ordering, near-distance and
 * maximum-distance members then derive from. Dispose releases the element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.Classes;
using System.Diagnostics;
using PelteDex.Classes.RevitExtensions;
using static PelteDex.CalviRix.Class.Extensions.FamilyInstanceExtensions;
namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// The geometry of a camera's field of view as represented by a rectangular frustum
    /// </summary>
    public class FieldOfView:IDisposable
    {

        /// <summary>
        /// Cached values below use 0 to mean "not read yet": their getters reread the element while
        /// the field is 0, so a parameter whose stored value really is 0 is looked up again on
        /// every access.
        /// </summary>
        double distance = 0;
        /// <summary>
        /// Getters that fail to find a parameter append a name here, and ParametersValidated reads
        /// its count.
        /// </summary>
        public List<string> MissingParameters=new List<string>();
        int verticalResolution = 0;
        int horizontalResolution = 0;
        double width = 0;
        double height = 0;
        double ofViewPlaneDistance = 0;
        double fOVHorizontalAngle= 0;
        double fOVVerticalAngle = 0;
        double fOVHorizontalAngleMax = 0;
        double fOVVerticalAngleMax= 0;
        /// <summary>
        /// Null means tilt has not been resolved; the Tilt getter fills it once, and the setter can
        /// override it at any time.
        /// </summary>
        double? tilt;

        /// <summary>
        /// Hidden from debugger variable windows; the same values show through X, Y and Z.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double x=0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double y=0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double z=0;
        /// <summary>
        /// While true, the lazy getters skip the element entirely and return whatever their fields
        /// already hold.
        /// </summary>
        bool elementParametersInvalidated = false;

        /// <summary>
        /// Because properties load lazily, this reflects only the properties read so far: it can be
        /// true before Width is read and false after, if the element lacks Width.
        /// </summary>
        public bool ParametersValidated { get { return MissingParameters.Count == 0; } }


        /// <summary>
        /// The ResolutionGuides getter picks the multi-guide layout when the element has either of
        /// these names, and copies both into MissingParameters when neither these nor the
        /// single-distance parameter exist.
        /// </summary>
        string[] defaultWarningResolutionGuideDistanceParameterNames = { "Axis Warning Distance", "ResolutionGuide Size" };
        string[] doriWarningResolutionGuideDistanceNames = { "Axis Warning Distance", "ResolutionGuide Size" };
        /// <summary>
        /// Each pair below is passed as a name array to LookupParameter when the matching zone
        /// guide is built.
        /// </summary>
        string[] doriObservationResolutionGuideDistanceNames = { "Axis Observation Distance", "Observation Size" };
        string[] doriRecognitionResolutionGuideDistanceNames = { "Axis Recognition Distance", "Recognition Size" };
        string[] doriIdentificationResolutionGuideDistanceNames = { "Axis Identification Distance", "Identification Size" };

        /// <summary>
        /// For these visibility pairs, a lookup result of 1, or no parameter found at all, makes
        /// the guide visible; any other integer hides it.
        /// </summary>
        string[] obsoleteWarningVisibilityParameterNames = { "Axis ResolutionGuide Distance Visible", "ResolutionGuide Display Size" };
        string[] dORIObservationVisibilityParameterNames = { "Axis Observation Distance Visible", "Observation Display Size" };
        string[] dORIRecognitionVisibilityParameterNames = { "Axis Recognition Distance Visible", "Recognition Display Size" };
        string[] dORIIdentificationVisibilityParameterNames = { "Axis Identification Distance Visible", "Identification Display Size" };
        string[] userDefinedVisibilityParameterNames = { "Axis User Defined ResolutionGuide Range Visible", "User Defined ResolutionGuide Range Display Size" };



        /// <summary>
        /// Backing fields for IDFOV and ViewName start empty rather than null.
        /// </summary>
        string idfov = string.Empty;
        string viewName = string.Empty;


        /// <summary>
        /// Current IDFOV
        /// </summary>
        public string IDFOV
        {
            get{return idfov;}
            set{idfov=value;}
        }

        /// <summary>
        /// The name of the View3D associated with this cameera, if any
        /// </summary>
        public string ViewName
        {
            get { return viewName; }
            set { viewName = value; }
        }

        /// <summary>
        /// Returns true if this field of view is a DORI FOV; DORI FOVs do not display warnings, but are colored differently by the DORI display functions
        /// </summary>
        public bool isDORI
        {
            get
            {
                // Reads through Owner's FamilyInstance, not this object's own instance;
                // null-conditional access makes the answer false when Owner or its instance is
                // null, and any single one of the five parameters is enough for true.
                return Owner?.FamilyInstance?.LookupParameter("Axis Recognition Distance") != null ||
                       Owner?.FamilyInstance?.LookupParameter("Axis Observation Distance") != null ||
                       Owner?.FamilyInstance?.LookupParameter("Axis Warning Distance") != null ||
                       Owner?.FamilyInstance?.LookupParameter("Axis GT Warning Distance") != null ||
                       Owner?.FamilyInstance?.LookupParameter("Axis Identification Distance") != null;
            }
        }

        /// <summary>
        /// The View3D associated with this camera, if any
        /// </summary>
        public View3D CurrentView3D { get;
            set; }


        /// <summary>
        /// Create a FieldOfView from an AxisCameara and Revit element id
        /// </summary>
        /// <param name="document"></param>
        /// <param name="elementId"></param>
        /// <param name="owner"></param>
        public FieldOfView(Document document, ElementId elementId, AxisCamera owner)
        {
            // FamilyInstance must be assigned before GetLocation and GetTransform, which both read
            // it; the as cast gives null for an element of any other type.
            FamilyInstance = document.GetElement(elementId) as FamilyInstance;

            Owner = owner;
            // Copies the location point into X, Y and Z once; a later move of the element shows up
            // only after GetLocation is called again.
            GetLocation();
 
            // The instance transform turns the local forward and up vectors into model
            // coordinates.
            Transform = FamilyInstance!.GetTransform();
            var parm = FamilyInstance.GetIDFOVParameter();
            // IDFOV keeps its empty default when the element has no such parameter.
            if (null != parm)
            {
                IDFOV = parm.AsString();
            }
        }


        /// <summary>
        /// The owner of the FOV
        /// </summary>
        public AxisCamera Owner { get; set; }

        /// <summary>
        /// FOV transform
        /// </summary>
        public Transform Transform { get; set; }

        /// <summary>
        /// FOV horizontal FamilyInstance
        /// </summary>
        public FamilyInstance FamilyInstance { get; set; }

        /// <summary>
        /// FOV tilt, radians
        /// </summary>
        public double Tilt 
        {
            get
            {
                // Resolved once: after the first read tilt is no longer null, so a missing
                // parameter is recorded a single time and 0 is cached as the tilt.
                if (null == tilt)
                {
                    if (HelperFunctions.CheckForParameter("FOV Tilt", FamilyInstance.ParametersMap))
                    {
                        // Contains is checked after CheckForParameter; if it reports false the
                        // tilt falls back to 0 without a missing entry.
                        if (FamilyInstance.ParametersMap.Contains("FOV Tilt"))
                        //if there is a value associated with tilt, get it
                            tilt = FamilyInstance.LookupParameter("FOV Tilt").AsDouble();
                        else
                            //if not set it zero
                            tilt = 0;
                    }
                    else //Module tilt parameter missing - add it to missing list and set to zero
                    {
                        MissingParameters.Add(String.Format("Missing: {0} Parameter: ", "FOV Tilt"));
                        tilt = 0;
                    }
                }
                return (double)tilt;
            }
            set
            {
                tilt = value;
            }

        }
        /// <summary>
        /// FOV X coordinate, feet
        /// </summary>
        public double X 
        {
            get
            {
                return x;
            }
            set
            {
                    x = value;
            }
            
        }
        /// <summary>
        /// FOV Y coordinate, feet
        /// </summary>
        public double Y 
        {
            get
            {
                return y;
            }
            set
            {
                   y = value;
            }
            
        }
        /// <summary>
        /// FOV Z coordinate, feet
        /// </summary>
        public double Z 
        {
            get
            {
                return z;
            }
            set
            {
                z = value;
            }
        }

        /// <summary>
        /// FOV eye point as XYZ, feet
        /// </summary>
        public XYZ Eye 
        {
            get
            {
                // Built fresh from X, Y and Z on each read, so it follows any later GetLocation or
                // setter call.
                return new XYZ(X,Y,Z);
            }
        }

        

        /// <summary>
        /// FOV forward unit vector
        /// </summary>
        public XYZ Forward 
        {
            get
            {
                // Locally this is (0, -sin t, cos t), the local Z axis turned about local X by
                // tilt t; at t = 0 it is (0, 0, 1). OfVector applies the rotation part of
                // Transform only, without its origin.
                return Transform.OfVector(new XYZ(0,Math.Sin(-Tilt) ,Math.Cos(-Tilt)));
            }
        }


        /// <summary>
        /// FOV up vector
        /// </summary>
        public XYZ Up 
        {
            // Locally (0, cos t, sin t); its dot product with Forward is -sin t cos t + cos t sin
            // t = 0, so the pair stays perpendicular for every tilt, and at t = 0 it is local Y.
            get
            {  return Transform.OfVector(new XYZ(0,Math.Cos(-Tilt) ,-Math.Sin(-Tilt)));}
        }

        /// <summary>
        /// FOV view orientation 3d
        /// </summary>
        public ViewOrientation3D ViewOrientation3D
        {
            get
            {
                // A mirrored instance reads Forward and Up with the tilt reversed; the stored tilt
                // is put back afterwards, so every read gives the same orientation.
                double storedTilt = Tilt;
                if (FamilyInstance.Mirrored)
                {
                    Tilt = -Tilt;//We have to reverse the tilt
                }
                // Up and Forward are read while Tilt holds the possibly negated value, so both use
                // the same tilt.
                XYZ up = Up;
                XYZ forward = Forward;
                Tilt = storedTilt;
                //Up vector must be valid, checking Z component
                if (up.Z < 0)
                {
                    // Negating up keeps it perpendicular to forward while making its Z component
                    // non-negative.
                    return new ViewOrientation3D(Eye, -up, forward);
                }
                else
                {
                    return new ViewOrientation3D(Eye, up, forward);
                }
            }
        }

        /// <summary>
        /// Null until the ResolutionGuides load runs, which sets it to 0, 1 or 2 through the
        /// FOVVersion setter.
        /// </summary>
        int? fOvVersion;
        public int FOVVersion
        {
            get
            {
                if (null == fOvVersion)
                {
                    // Reading ResolutionGuides runs the load that sets fOvVersion; the list itself
                    // is discarded here.
                    var temp = ResolutionGuides;
                }

                // Gives 0 when guides were assigned through the setter before any load, because
                // the load step then never runs.
                return fOvVersion.GetValueOrDefault();
            }
            set
            {
                fOvVersion = value;
            }
        }

        /// <summary>
        /// FOV render distance
        /// </summary>
        public double ResolutionGuideDistanceMax
        {
            get
            {

                // Reading Count triggers the lazy guide load; an element with no guides gives 0.
                if (ResolutionGuides.Count == 0)
                    return 0;
                // A Max guide's far distance wins even over larger far distances of other zones;
                // without one, the largest FarDistance of any guide is used. Example: guides at 10
                // and 25 plus a Max at 20 give 20; without the Max they give 25.
                var max = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.Max).FirstOrDefault();
                if (max == null)
                    return ResolutionGuides.Max(a => a.FarDistance);
                else
                    return max.FarDistance;
            }
        }


        /// <summary>
        /// FOV DeadZone
        /// </summary>
        public ResolutionGuide DeadZone
        {
            get
            {
                // When no DeadZone guide exists, a visible one is created and added to
                // ResolutionGuides, so reading this property changes the list and later reads
                // return that same object.
                var deadZone = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.DeadZone).FirstOrDefault();
                {
                    if (null == deadZone)
                    {
                        deadZone = new ResolutionGuide();
                        deadZone.ZoneType = ResolutionGuideZoneType.DeadZone;
                        deadZone.Visible = true;
                        ResolutionGuides.Add(deadZone);
                    };
                }

                return deadZone;
            }
        }

        /// <summary>
        /// FOV Behind Window Zone
        /// </summary>
        public ResolutionGuide BehindWindowZone
        {
            get
            {
                // Same create-on-read as DeadZone, but the new guide's far distance is copied from
                // DistanceToObject at creation and does not follow later changes to it.
                var behindWindow = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();
                {
                    if (null == behindWindow)
                    {
                        behindWindow = new ResolutionGuide();
                        behindWindow.ZoneType = ResolutionGuideZoneType.BehindWindow;
                        behindWindow.Visible = true;
                        behindWindow.FarDistance = DistanceToObject;
                        ResolutionGuides.Add(behindWindow);
                    }
                }

                return behindWindow;
            }
        }
        /// <summary>
        /// Get resolution guide near distance
        /// </summary>
        /// <param name="rg"></param>
        /// <returns></returns>
        public double GetResolutionGuideNearDistance(ResolutionGuide rg)
        {
            // Position in the visible list sorted by far distance: -1 when rg is hidden or has no
            // positive far distance, 0 when it is nearest, and both return 0. Example: visible far
            // distances 10, 25 and 40 give 25 as the near distance of the 40 guide.
            var index = VisibleResolutionGuidesInOrder.IndexOf(rg);
            if (index <= 0)
                return 0;
            // The visible list is built again here, so it matches the one indexed above only while
            // ResolutionGuides is unchanged in between.
            var previous = VisibleResolutionGuidesInOrder[index - 1];
            if (previous == null)
                return 0;
            return previous.FarDistance;
        }


        /// <summary>
        /// Filled on the first read of ResolutionGuides, or replaced wholesale through its setter.
        /// </summary>
        List<ResolutionGuide> resolutionGuides=new List<ResolutionGuide>();
    
        /// <summary>
        /// FOV resolutionGuide guides
        /// </summary>
        public List<ResolutionGuide> ResolutionGuides
        {
            get
            {
                // Loads at most once: after a load FOVVersion is non-null, so a version 0 element,
                // whose list stays empty, is not read again.
                if(0==resolutionGuides.Count && null==fOvVersion)
                {
                    // Version 1 layout: a single Max guide from one distance parameter.
                    if (HelperFunctions.CheckForParameter("Axis ResolutionGuide Distance", FamilyInstance.ParametersMap))
                    {
                        var range = new ResolutionGuide()
                        {
                            FarDistance = FamilyInstance.LookupParameter("Axis ResolutionGuide Distance").AsDouble(),
                            ZoneType = ResolutionGuideZoneType.Max
                        };
                        resolutionGuides.Add(range);
                        FOVVersion = 1;
                    }
                    else
                    {
                        // Version 2 layout: one guide per zone, each from its own pair of
                        // parameter names.
                        if (defaultWarningResolutionGuideDistanceParameterNames.Any(name => HelperFunctions.CheckForParameter(name, FamilyInstance.ParametersMap)))
                        {
                            var detection = new ResolutionGuide()
                            {
                                FarDistance = FamilyInstance.LookupParameter(
                                    doriWarningResolutionGuideDistanceNames)?.AsDouble()??0,
                                Visible = ((FamilyInstance.LookupParameter(
                                    obsoleteWarningVisibilityParameterNames)?.AsInteger() ?? 1) ==1),
                                ZoneType = ResolutionGuideZoneType.Detect
                            };
                            // A far distance of 0, including the ?? 0 result when no parameter is
                            // found, keeps the zone out of the list; the same holds for each zone
                            // below.
                            if (detection.FarDistance > 0)
                                resolutionGuides.Add(detection);

                            var observation = new ResolutionGuide()
                            {
                                FarDistance = FamilyInstance.LookupParameter(
                                    doriObservationResolutionGuideDistanceNames)?.AsDouble() ?? 0,
                                Visible = ((FamilyInstance.LookupParameter(
                                    dORIObservationVisibilityParameterNames)?.AsInteger() ?? 1) == 1),
                                ZoneType = ResolutionGuideZoneType.Observe
                            };
                            if (observation.FarDistance > 0)
                                resolutionGuides.Add(observation);

                            var recognition = new ResolutionGuide()
                            {
                                FarDistance = FamilyInstance.LookupParameter(
                                    doriRecognitionResolutionGuideDistanceNames)?.AsDouble() ?? 0,
                                Visible = ((FamilyInstance.LookupParameter(
                                    dORIRecognitionVisibilityParameterNames)?.AsInteger() ?? 1) == 1),
                                ZoneType = ResolutionGuideZoneType.Recognize
                            };
                            if (recognition.FarDistance > 0)
                                resolutionGuides.Add(recognition);

                            var identification = new ResolutionGuide()
                            {
                                FarDistance = FamilyInstance.LookupParameter(
                                    doriIdentificationResolutionGuideDistanceNames)?.AsDouble()??0,
                                Visible = ((FamilyInstance.LookupParameter(
                                    dORIIdentificationVisibilityParameterNames)?.AsInteger() ?? 1) == 1),
                                ZoneType = ResolutionGuideZoneType.Identify
                            };
                            if (identification.FarDistance > 0)
                                resolutionGuides.Add(identification);

                            var userDefined = new ResolutionGuide()
                            {
                                FarDistance = FamilyInstance.LookupParameter(
                                    "Axis User Defined ResolutionGuide Range")?.AsDouble() ?? 0,
                                Visible = ((FamilyInstance.LookupParameter(
                                    userDefinedVisibilityParameterNames)?.AsInteger() ?? 1) == 1),
                                ZoneType = ResolutionGuideZoneType.UserDefined
                            };
                            if (userDefined.FarDistance > 0)
                                resolutionGuides.Add(userDefined);
                            // The Max guide reads the Distance parameter, the same one
                            // DistanceToObject reads.
                            var range = new ResolutionGuide()
                            {
                                FarDistance = FamilyInstance.LookupParameter("Distance")?.AsDouble() ?? 0,
                                ZoneType = ResolutionGuideZoneType.Max
                            };
                            if (range.FarDistance > 0)
                                resolutionGuides.Add(range);

                            // Added in this layout with far distance 0, so BehindWindowZone finds
                            // it instead of creating one from DistanceToObject, and
                            // VisibleResolutionGuidesInOrder drops it for its zero distance.
                            var behindWindow = new ResolutionGuide()
                            {
                                FarDistance = 0,
                                ZoneType = ResolutionGuideZoneType.BehindWindow
                            };
                            resolutionGuides.Add(behindWindow);
                            FOVVersion = 2;
                        }
                        else
                        {
                            // Version 0: records the single-distance name and both multi-guide
                            // names as missing and leaves the list empty.
                            MissingParameters.Add("Axis ResolutionGuide Distance");
                            foreach (var parameterName in defaultWarningResolutionGuideDistanceParameterNames)
                            {
                                MissingParameters.Add(parameterName);
                            }
                            FOVVersion = 0;
                        }
                    }
                }
                return resolutionGuides;
            }
            set { resolutionGuides = value; }
        }



        public void CloseAllRsolutionGuideRegions(Document doc)
        {
            // Iterating ResolutionGuides loads the guides first if they have not been read yet.
            foreach (var resolutionGuide in ResolutionGuides)
            {
                resolutionGuide.CloseCurrentRegion(doc);
            }
        }

        /// <summary>
        /// ResolutionGuides in order
        /// </summary>
        public List<ResolutionGuide> VisibleResolutionGuidesInOrder
        {
            get
            {
                // Guides without a positive far distance are dropped, which keeps unset zones out
                // of near-distance lookups.
                return ResolutionGuides
                    .Where(a => a.Visible)
                    .Where(a => a.FarDistance > 0)
                    .OrderBy(a => a.FarDistance)
                    .ToList();
            }
        }

        /// <summary>
        /// ResolutionGuides in draw order
        /// </summary>
        public List<ResolutionGuide> VisibleResolutionGuidesInDrawOrder
        {
            get
            {
                // Ordered by the numeric value of the zone type rather than by distance, and
                // guides with zero far distance stay in.
                return ResolutionGuides
                    .Where(a => a.Visible).OrderBy(a => a.ZoneType)
                    .ToList();
            }
        }




        /// <summary>
        /// FOV Horizontal angle
        /// </summary>
        public double FOVHorisontalAngle
        {
            get
            {
                // Falls back through two further parameter names; only when all three are absent
                // is "FOV Horizontal Angle" recorded as missing, and that happens on each read
                // while the angle stays 0.
                if (fOVHorizontalAngle == 0 && !elementParametersInvalidated)//If the module has a FOV Horizontal value, we get that. The module FOV is preferred to the camera because the model must define it in order to project video at that size. The module FOV is also the most accurate.
                {
                    if (HelperFunctions.CheckForParameter("FOV Horizontal Angle", FamilyInstance.ParametersMap))//We have module value
                    {
                        fOVHorizontalAngle = FamilyInstance.LookupParameter("FOV Horizontal Angle").AsDouble();
                    }
                    else
                    {
                        if (HelperFunctions.CheckForParameter("FOV Horisontal Angle FD",FamilyInstance.ParametersMap))
                        {
                            fOVHorizontalAngle =FamilyInstance.LookupParameter("FOV Horisontal Angle FD").AsDouble();
                        }
                        else
                        {
                            if (HelperFunctions.CheckForParameter("Axis FOV Horisontal Angle FD", FamilyInstance.ParametersMap))
                            {
                                fOVHorizontalAngle = FamilyInstance.LookupParameter("Axis FOV Horisontal Angle FD").AsDouble();
                            }
                            else
                            {
                                MissingParameters.Add("FOV Horizontal Angle");
                            }

                        }
                    }
                  
                }
                return fOVHorizontalAngle ;
            }

            set
            {
                fOVHorizontalAngle = value;
            }
        }

        /// <summary>
        /// FOV Vertical angle
        /// </summary>
        public double FOVVerticalAngle
        {
            get
            {
                // Unlike the horizontal angle, an absent vertical parameter leaves 0 and adds
                // nothing to MissingParameters.
                if (fOVVerticalAngle == 0 && !elementParametersInvalidated)//If the module has a FOV Vertical value, we get that. The module FOV is preferred to the camera because the model must define it in order to project video at that size. The module FOV is also the most accurate.
                {
                    if (HelperFunctions.CheckForParameter("FOV Vertical Angle Horisontal", FamilyInstance.ParametersMap))//We have module value
                    {
                       fOVVerticalAngle = FamilyInstance.LookupParameter("FOV Vertical Angle Horisontal").AsDouble();
                    }
                }

                return fOVVerticalAngle;
            }

            set
            {
                fOVVerticalAngle = value;
            }
        }

        /// <summary>
        /// FOV Vertical angle max
        /// </summary>
        public double FOVVerticalAngleMax
        {
            // Plain stored values: neither maximum angle is read from the element, so both stay 0
            // until set.
            get
            {
                return fOVVerticalAngleMax;
            }

            set
            {
                fOVVerticalAngleMax = value;
            }
        }

        /// <summary>
        /// FOV Horizontal angle max
        /// </summary>
        public double FOVHorizontalAngleMax
        {
            get
            {
                return fOVHorizontalAngleMax;
            }

            set
            {
                fOVHorizontalAngleMax = value;
            }
        }

        /// <summary>
        /// FOV Render distance (AKA Pro Mundus, Distance on CAD drawing)
        /// </summary>
        public double Distance
        {
            get
            {
                if (distance == 0 && !elementParametersInvalidated)
                {
                    if (HelperFunctions.CheckForParameter("Axis Distance", FamilyInstance.ParametersMap))//We have module value
                    {
                        distance = FamilyInstance.LookupParameter("Axis Distance").AsDouble();
                    }
                    else
                    {
                        // The distance stays 0 when missing, so every later read repeats the check
                        // and appends another "Axis Distance" entry.
                        MissingParameters.Add("Axis Distance");
                    }
                }
                return distance;
            }

            set
            {
                distance = value;
            }
        }


        /// <summary>
        /// FOV Vertical resolution (pixels)
        /// </summary>
        public int VerticalResolution
        {
            get
            {
                if (verticalResolution == 0 && !elementParametersInvalidated)
                {
                    if (HelperFunctions.CheckForParameter("Axis Vertical Resolution", FamilyInstance.ParametersMap))
                    {
                        verticalResolution = FamilyInstance.LookupParameter("Axis Vertical Resolution").AsInteger();
                    }
                    else
                    {
                        // As with Distance, each read while missing adds one more entry to
                        // MissingParameters.
                        MissingParameters.Add("Axis Vertical Resolution");
                    }
                }
                return verticalResolution;
            }

            set
            {
                verticalResolution = value;
            }
        }

        /// <summary>
        /// FOV Horizontal resolution (pixels)
        /// </summary>
        public int HorizontalResolution
        {
            get
            {
                if (horizontalResolution == 0 && !elementParametersInvalidated)
                {
                    if (HelperFunctions.CheckForParameter("Horizontal Resolution", FamilyInstance.ParametersMap))
                    {
                        horizontalResolution = FamilyInstance.LookupParameter("Horizontal Resolution").AsInteger();
                    }
                    else
                    {
                        MissingParameters.Add("Horizontal Resolution");
                    }
                }
                return horizontalResolution;
            }

            set
            {
                horizontalResolution = value;
            }
        }

        /// <summary>
        /// FOV aspect ratio
        /// </summary>
        public double AspectRatio
        {
            get
            {
                // Example: 1920 by 1080 gives about 1.778. Both reads may trigger their lazy
                // loads; floating-point division means a zero vertical resolution yields infinity
                // or NaN rather than an exception.
                return (double)HorizontalResolution / (double)VerticalResolution;
            }
        }

        /// <summary>
        /// FOV distance to objects
        /// </summary>
        public double DistanceToObject
        {
            get
            {
                // Reads the same Distance parameter as the version 2 Max guide, and is the source
                // for a newly created BehindWindowZone.
                if (ofViewPlaneDistance==0 && !elementParametersInvalidated)
                {
                    if (HelperFunctions.CheckForParameter("Distance", FamilyInstance.ParametersMap))
                    {
                        ofViewPlaneDistance = FamilyInstance.LookupParameter("Distance").AsDouble();
                    }
                    else
                    {
                        MissingParameters.Add("Distance");
                    }
                }
              return ofViewPlaneDistance;
            }

            set
            {
                ofViewPlaneDistance = value;
            }
        }



        /// <summary>
        /// FOV image width
        /// </summary>
        public double Width
        {
            get
            {
                if (width == 0 && !elementParametersInvalidated)
                {
                    // Same lazy pattern: a missing Width is recorded on each read because the
                    // cached value stays 0.
                    if (HelperFunctions.CheckForParameter("Width", FamilyInstance.ParametersMap))
                    {
                        width = FamilyInstance.LookupParameter("Width").AsDouble();
                    }
                    
                    else
                    {
                        MissingParameters.Add("Width");
                    }
                }
                return width;
            }

            set
            {
                width = value;
            }
        }
        /// <summary>
        /// FOV image height
        /// </summary>
        public double Height
        {
            get
            {
                if (height == 0 && !elementParametersInvalidated)
                {
                    // Same lazy pattern as Width, recording "Height" on each read while the
                    // parameter is absent.
                    if (HelperFunctions.CheckForParameter("Height", FamilyInstance.ParametersMap))
                    {
                        height = FamilyInstance.LookupParameter("Height").AsDouble();
                    }
                    else
                    {
                        MissingParameters.Add("Height");
                    }
                }
                return height;
            }

            set
            {
                height = value;
            }
        }

        /// <summary>
        /// Is the camera in corridor format ?
        /// </summary>
        bool? corridorFormat;
        public bool CorridorFormat
        {
            get
            {
                if (null == corridorFormat)
                {
                    if (HelperFunctions.CheckForParameter("Axis Corridor Format", FamilyInstance.ParametersMap))
                    {
                        // Convert.ToBoolean on the integer gives true for any non-zero value.
                        corridorFormat = Convert.ToBoolean(FamilyInstance.LookupParameter("Axis Corridor Format").AsInteger());
                    }
                    else
                    {
                        Debug.WriteLine("Failed to get Axis Corridor Format parameter ");
                        MissingParameters.Add("Axis Corridor Format");
                        // Caching false makes later reads skip the lookup, so the failure is
                        // logged and recorded only once.
                        corridorFormat = false;
                    }
                }
                return (bool)corridorFormat;
            }

            set
            {
                corridorFormat = value;
            }
        }

        /// <summary>
        /// Sets the X, Y, and Z properties by getting the location currently associated with FamilyInstance and FovParameters
        /// </summary>
        public void GetLocation()
        {
            // The pattern match leaves X, Y and Z unchanged, 0 on construction, when the instance
            // has no point location.
            if (FamilyInstance.Location is LocationPoint location)
            {
                X = location.Point.X;
                Y = location.Point.Y;
                Z = location.Point.Z;
            }
            else
            {
                Debug.WriteLine("Failed to convert Location to LocationPoint");
            }
        }

        /// <summary>
        /// Return inverted state is so
        /// </summary>
        /// <returns>True if flipped state is odd</returns>
        public bool Inverted()
        {
            bool isInverted = false;
            // XOR: true when exactly one of facing and hand is flipped; both flipped cancel each
            // other out.
            if (FamilyInstance.FacingFlipped ^ FamilyInstance.HandFlipped)
                isInverted = true;
            return isInverted;
        }

        /// <summary>
        /// Disposes the family instance
        /// </summary>
        public void Dispose()
        {
            // Clearing the reference makes a second Dispose call do nothing.
            if (FamilyInstance != null)
            {
                FamilyInstance.Dispose();
                FamilyInstance = null;
            }
        }

    }
}
