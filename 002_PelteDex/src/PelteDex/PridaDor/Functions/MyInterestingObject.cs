/*
 * Turns a list of InterferanceXRay items into point lists: each item's lowest or highest Proximity
 * point of interest, or one outline of far points followed by near points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class MyInterestingObject
    {
        public MyInterestingObject() { }
        private List<InterferanceXRay> gfs= new List<InterferanceXRay>();
        public List<InterferanceXRay>Items{get { return this.gfs; }set { this.gfs = value; }}

        public List<XYZ> GetMainZone()
        {
            var BasePoints = this.Items.Select(a => a.GetMainZoneNear()).ToList();
            var FarPoints = this.Items.Select(a => a.GetMainZoneFar()).ToList();
            // Near points are appended in reverse, so the outline runs out along the far side and
            // comes back along the near side.
            BasePoints.Reverse();
            FarPoints.AddRange(BasePoints);
            return FarPoints;
        }

        public List<XYZ> GetAwayPoints()
        {
            // Each item needs at least one point of interest, or the null from FirstOrDefault
            // makes the GlobalPoint access throw.
            var BasePoints = this.Items.Select(a => a.PointsOfInterest.OrderByDescending(a => a.Proximity).FirstOrDefault().GlobalPoint).ToList();
            return BasePoints;
        }        
        public List<XYZ> GetNearPoints()
        {
            var BasePoints = this.Items.Select(a => a.PointsOfInterest.OrderBy(a => a.Proximity).FirstOrDefault().GlobalPoint).ToList();
            return BasePoints;
        }

    }
}
