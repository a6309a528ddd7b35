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
        var tempPoints = new List<XYZ>();

        XYZ start = null;
        Line curLine2 = null;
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
                curLine2 = Line.CreateBound(PushDown(point), PushDown(nextPoint));
                var direction1run = curLine.Direction;
                var direction2run = curLine2.Direction;

                var angle = direction1run.AngleTo(direction2run);
                if (angle < 0.024000 && angle > 0.01000)
                {
                    tempPoints.Add(start);
                    tempPoints.Add(point);
                    tempPoints.Add(nextPoint);
                    start = point;
                }
                else
                {
                    if (tempPoints.Count >= 3)
                    {
                        var midPointIndex = tempPoints.Count / 2; // Utractar halva längden på listan för att få plats
                        var arc = Arc.Create(PushDown(tempPoints.FirstOrDefault()), PushDown(tempPoints.LastOrDefault()),
                            PushDown(tempPoints[midPointIndex]));
                        profileloop.Append(arc);
                        tempPoints.Clear(); // Töm listan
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

        if (tempPoints.Count >= 3)
        {
            var midPointIndex = tempPoints.Count / 2;
            var arc = Arc.Create(PushDown(tempPoints.FirstOrDefault()), PushDown(tempPoints.LastOrDefault()),
                PushDown(tempPoints[midPointIndex]));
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
