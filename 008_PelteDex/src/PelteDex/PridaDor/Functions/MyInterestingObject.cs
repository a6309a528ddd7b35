/*
 * Holds a list of InterferanceXRay items and builds point sequences from them. GetMainZone lists
 * every item's far point in item order, then every near point in reverse order, so the sequence
 * goes out along the far side and comes back along the near side. The other two methods take each
 * item's highest or lowest Proximity point.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class MyInterestingObject
    {
        private List<InterferanceXRay> _items = new List<InterferanceXRay>();

        public List<InterferanceXRay> Items { get => _items; set => _items = value; }


        public MyInterestingObject(){}


        public List<XYZ> GetMainZone()
        {
            var res = Items.Select(a => a.GetMainZoneNear()).ToList();
            var awayPoints = Items.Select(a => a.GetMainZoneFar()).ToList();
            res.Reverse();
            awayPoints.AddRange(res);

            return awayPoints;
        }

        /// <summary>
        /// Each item must have at least one point of interest, or FirstOrDefault yields null before
        /// GlobalPoint is read.
        /// </summary>
        public List<XYZ> GetAwayPoints()
        {
            var maxPoints = Items.Select(a => a.PointsOfInterest.OrderByDescending(h => h.Proximity).FirstOrDefault().GlobalPoint).ToList();
            return maxPoints;
        }

        public List<XYZ> GetNearPoints()
        {
            var res = Items.Select(a => 
            a.PointsOfInterest.OrderBy(h => h.Proximity).FirstOrDefault().GlobalPoint).ToList();
            return res;
        }
    }
}
