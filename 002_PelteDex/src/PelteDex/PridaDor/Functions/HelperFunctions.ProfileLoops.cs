// CreateProfileLoopsFromRegions, called by CreateProfileLoops (HelperFunctions.CameraRegions.cs); the same
// method as in the FenbeVos HelperFunctions.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
public static partial class HelperFunctions
{

    /// <summary>
    /// Same arc and line grouping as CreateFilledRegion, but with an upper turn limit of 0.024 rad.
    /// Returns the loop without creating an element.
    /// </summary>
    public static IList<CurveLoop> CreateProfileLoopsFromRegions(Document doc, List<XYZ> points,
        FilledRegionType regionType)
    {
        IList<CurveLoop> profileloops = new List<CurveLoop>();
        var profileloop = new CurveLoop();
        var arcPoints = new List<XYZ>();

        XYZ start = null;
        Line nextLine = null;
        for (var i = 0; i < points.Count; i++)
        {
            var point = points[i];
            var nextPoint = points[(i + 1) % points.Count];
            if (start == null)
            {
                start = point;
            }
            else
            {
                var curLine = Line.CreateBound(PushDown(start), PushDown(point));
                nextLine = Line.CreateBound(PushDown(point), PushDown(nextPoint));
                var lineDirection = curLine.Direction;
                var nextLineDirection = nextLine.Direction;

                var angle = lineDirection.AngleTo(nextLineDirection);
                if (angle < 0.024000 && angle > 0.01000)
                {
                    arcPoints.Add(start);
                    arcPoints.Add(point);
                    arcPoints.Add(nextPoint);
                    start = point;
                }
                else
                {
                    if (arcPoints.Count >= 3)
                    {
                        var midPointIndex = arcPoints.Count / 2; // Utractar halva längden på listan för att få plats
                        var arc = Arc.Create(PushDown(arcPoints.FirstOrDefault()), PushDown(arcPoints.LastOrDefault()),
                            PushDown(arcPoints[midPointIndex]));
                        profileloop.Append(arc);
                        arcPoints.Clear(); // Töm listan
                        start = point;
                    }
                    else
                    {
                        curLine = Line.CreateBound(PushDown(start), PushDown(point));
                        profileloop.Append(curLine);
                        start = point;
                    }
                }
            }
        }

        if (arcPoints.Count >= 3)
        {
            var midPointIndex = arcPoints.Count / 2;
            var arc = Arc.Create(PushDown(arcPoints.FirstOrDefault()), PushDown(arcPoints.LastOrDefault()),
                PushDown(arcPoints[midPointIndex]));
            profileloop.Append(arc);
        }
        else
        {
            var line = Line.CreateBound(PushDown(start), PushDown(points.First()));
            profileloop.Append(line);
        }

        profileloops.Add(profileloop);

        return profileloops;
    }
}
}
