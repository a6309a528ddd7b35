/*
 * These methods turn ray hits from a camera's field of view into plan-view geometry.
 * ApplyReferencesToResolutionGuides first passes every hit through ProcessReference, which keeps
 * three distances shared through ref parameters: the nearest obstacle, the nearest sub-zone or
 * curtain wall, and the far edge of the camera's own dead zone. Those distances then set the near
 * and far points added to each visible resolution guide and to the behind-window zone. DrawTest
 * and DrawWedgeLines collect the point lists and turn them into pinned filled regions. Each
 * region's comment holds the camera instance id.
 */
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.FenbeVos.Functions
{
	public static partial class HelperFunctions
	{
    /// <summary>
    /// Along one camera ray, adds one near point and one far point to each visible resolution
    /// guide, or closes the guide's current region when the ray is blocked before the guide starts.
    /// Errors inside each guide are logged and do not stop the other guides.
    /// </summary>
    private static void ApplyReferencesToResolutionGuides(Document doc, FieldOfView fov, Line cameraLine, IList<ReferenceWithContext> references, bool forceClosest)
    {
      // The nearest obstacle starts at the maximum guide distance, so a ray that hits nothing runs
      // the full length.
      double closestDistance = fov.ResolutionGuideDistanceMax;
      // Far edge of the dead zone, or NaN if the camera's own dead-zone surface was not hit.
      double num = double.NaN;
      // Nearest sub-zone or curtain-wall hit, or NaN if there was none.
      double num2 = double.NaN;
      // Makes ProcessReference keep only the first dead-zone hit it sees in the references' order.
      bool foundCloserDeadZone = false;
      try
      {
        foreach (ReferenceWithContext current in references)
        {
          Reference reference = current.GetReference();
          Element element = doc.GetElement(reference.ElementId);
          if (element == null)
            continue;
          RevitLinkInstance revitLinkInstance = element as RevitLinkInstance;
          if (revitLinkInstance != null)
          {
            Document linkDocument = revitLinkInstance.GetLinkDocument();
            Element element1 = linkDocument.GetElement(reference.LinkedElementId);
            if (element1 != null)
              ProcessReference(fov, ref closestDistance, ref num2, ref num, ref foundCloserDeadZone, current, reference, element1, true);
          }
          else
            ProcessReference(fov, ref closestDistance, ref num2, ref num, ref foundCloserDeadZone, current, reference, element, false);
        }
        // Keeps the real obstacle distance so the behind-window band can run from the sub-zone hit
        // out to it.
        double num3 = closestDistance;
        // A closer sub-zone or curtain wall cuts the guides short. For example, with an obstacle
        // at 30 and a curtain wall at 20, the guides end at 20.
        bool flag1 = !double.IsNaN(num2) && num2 < closestDistance;
        if (flag1)
          closestDistance = num2;
        // A dead-zone hit moves the shared dead zone's far distance along this ray.
        bool flag2 = !double.IsNaN(num);
        if (flag2)
          fov.DeadZone.FarDistance = num;
        foreach (ResolutionGuide resolutionGuide in fov.VisibleResolutionGuidesInOrder)
        {
          try
          {
            double num4 = num;
            // Guides start at the dead zone's far edge, except the dead-zone guide itself, rays
            // with no dead-zone hit, and forced-closest calls, which start at the camera.
            bool useStart = double.IsNaN(num) || resolutionGuide.ZoneType == ResolutionGuideZoneType.DeadZone || forceClosest;
            if (useStart)
              num4 = 0.0;
            if (resolutionGuide.CurrentRegionFar == null)
              resolutionGuide.CurrentRegionFar = new List<XYZ>();
            if (resolutionGuide.CurrentRegionNear == null)
              resolutionGuide.CurrentRegionNear = new List<XYZ>();
            XYZ maxExtents = null;
            // A guide with zero or negative reach, or one that ends before its own start, adds
            // nothing on this ray.
            if (resolutionGuide.FarDistance == 0.0)
              continue;
            if (resolutionGuide.FarDistance <= num4)
              continue;
            // If the guide ends before the obstacle, its far point lies at its own far distance.
            // Lengths within the short-curve tolerance are skipped because a bound line that short
            // cannot be made.
            if (resolutionGuide.FarDistance <= closestDistance)
            {
              if (Math.Abs(resolutionGuide.FarDistance) > doc.Application.ShortCurveTolerance)
              {
                cameraLine.MakeBound(0.0, resolutionGuide.FarDistance);
                maxExtents = cameraLine.GetEndPoint(1);
                resolutionGuide.CurrentRegionFar.Add(maxExtents);
              }
            }
            // If the ray is blocked at or before the start, the region is closed instead.
            // Otherwise a guide that runs past the obstacle gets its far point at the obstacle.
            // For example, with a guide far distance of 40 and an obstacle at 20, the far point is
            // at 20.
            if (num4 < closestDistance)
            {
              if (maxExtents == null)
              {
                if (Math.Abs(closestDistance) > doc.Application.ShortCurveTolerance)
                {
                  cameraLine.MakeBound(0.0, closestDistance);
                  maxExtents = cameraLine.GetEndPoint(1);
                  resolutionGuide.CurrentRegionFar.Add(maxExtents);
                }
              }
              // The near point is the ray's start point unless the start lies beyond the camera.
              // The start of a bound line stays at parameter 0.
              XYZ endPoint = cameraLine.GetEndPoint(0);
              if (num4 > 0.0)
              {
                if (Math.Abs(num4) > doc.Application.ShortCurveTolerance)
                {
                  cameraLine.MakeBound(0.0, num4);
                  endPoint = cameraLine.GetEndPoint(1);
                }
              }
              bool flag3;
              // A near point equal to the previous one is not added again. This keeps repeated
              // start points out of the region outline.
              if (resolutionGuide.CurrentRegionNear?.Count == 0)
                flag3 = true;
              else
                flag3 = resolutionGuide.CurrentRegionNear?.Last()?.IsAlmostEqualTo(endPoint) == false;
              if (flag3)
                resolutionGuide.CurrentRegionNear.Add(endPoint);
            }
            else
              resolutionGuide.CloseCurrentRegion(doc);
          }
          catch (Exception ex)
          {
            // The log message is the exception text, or an empty string when that text is null.
            log4net.ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Error((object) (ex.Message ?? string.Empty));
          }
        }
        try
        {
          if (fov.BehindWindowZone.CurrentRegionFar == null)
            fov.BehindWindowZone.CurrentRegionFar = new List<XYZ>();
          if (fov.BehindWindowZone.CurrentRegionNear == null)
            fov.BehindWindowZone.CurrentRegionNear = new List<XYZ>();
          // The behind-window band exists only when a sub-zone was hit before both the maximum
          // distance and the obstacle. For example, a curtain wall at 20 and an obstacle at 30
          // give a band from 20 to 30.
          bool flag5 = !double.IsNaN(num2) && num2 < fov.ResolutionGuideDistanceMax && num2 < num3;
          if (flag5)
          {
            // A band shorter than the short-curve tolerance cannot become a line, so the region is
            // closed instead.
            if (Math.Abs(num3 - num2) <= doc.Application.ShortCurveTolerance)
              fov.BehindWindowZone.CloseCurrentRegion(doc);
            else
            {
              cameraLine.MakeBound(num2, num3);
              fov.BehindWindowZone.CurrentRegionNear.Add(cameraLine.GetEndPoint(0));
              fov.BehindWindowZone.CurrentRegionFar.Add(cameraLine.GetEndPoint(1));
            }
          }
          else
            fov.BehindWindowZone.CloseCurrentRegion(doc);
        }
        catch (Exception ex)
        {
          log4net.ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
          logger.Error((object) ("Error: " + ex.Message));
        }
      }
      catch (Exception ex)
      {
        log4net.ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        logger.Error((object) ("Error: " + ex.Message));
      }
    }

    /// <summary>
    /// Updates the shared distances from one hit. The dead-zone distance is taken only from
    /// surfaces of the camera's own family instance whose graphics style name starts with the
    /// dead-zone prefix. Obstacle and sub-zone distances keep the smallest proximity.
    /// </summary>
    private static void ProcessReference(
      FieldOfView fov,
      ref double closestDistance,
      ref double closestSubZoneDistance,
      ref double dzFar,
      ref bool foundCloserDeadZone,
      ReferenceWithContext referenceCont,
      Reference reference,
      Element element,
      bool fromLinkInstance)
    {
      // Linked elements are skipped for the dead-zone test, because their geometry belongs to the
      // link document.
      if (reference.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE && !fromLinkInstance)
      {
        GeometryObject geometryObjectFromReference = element.GetGeometryObjectFromReference(reference);
        GraphicsStyle graphicsStyle1 = element.Document.GetElement(geometryObjectFromReference.GraphicsStyleId) as GraphicsStyle;
        if (graphicsStyle1 != null && element.Id.IntegerValue == fov.FamilyInstance.Id.IntegerValue && graphicsStyle1.Name.StartsWith(PelteDex.FenbeVos.Uids.dz) && !foundCloserDeadZone)
        {
          dzFar = referenceCont.Proximity;
          foundCloserDeadZone = true;
        }
      }
      // A wall with a curtain grid counts as a sub-zone, not an obstacle. Other elements become
      // obstacles only when FindObstacle accepts them.
      Wall wall = element as Wall;
      if (wall == null)
      {
        if (PelteDex.FenbeVos.Functions.HelperFunctions.FindObstacle(fov, element, reference) && (double.IsNaN(closestDistance) || referenceCont.Proximity < closestDistance))
          closestDistance = referenceCont.Proximity;
      }
      else if (wall.CurtainGrid == null)
      {
        if (PelteDex.FenbeVos.Functions.HelperFunctions.FindObstacle(fov, element, reference) && (double.IsNaN(closestDistance) || referenceCont.Proximity < closestDistance))
          closestDistance = referenceCont.Proximity;
      }
      else if (double.IsNaN(closestSubZoneDistance) || referenceCont.Proximity < closestSubZoneDistance)
        closestSubZoneDistance = referenceCont.Proximity;
      // An element accepted by isSubZone can also lower the sub-zone distance, even when it was
      // already counted as an obstacle.
      if (element == null || !PelteDex.FenbeVos.Functions.HelperFunctions.isSubZone(fov, element, reference) || !double.IsNaN(closestSubZoneDistance) && referenceCont.Proximity >= closestSubZoneDistance)
        return;
      closestSubZoneDistance = referenceCont.Proximity;
    }

		/// <summary>
		/// Joins the points in order into detail lines. The closing line from the first point to
		/// the last is added only when there are at least three segments, that is, four or more
		/// points.
		/// </summary>
		public static DetailCurveArray CreateDetailCurveArray(Document doc, View planview, List<XYZ> points)
		{
			XYZ xyz = null;
			CurveArray curveArray = new CurveArray();
			XYZ xyz2 = null;
			foreach (XYZ xyz3 in points)
			{
				bool flag = xyz == null;
				if (flag)
				{
					xyz = xyz3;
				}
				bool flag2 = xyz2 == null;
				if (flag2)
				{
					xyz2 = xyz3;
				}
				else
				{
					Line line = Line.CreateBound(PushDown(xyz2), PushDown(xyz3));
					curveArray.Append(line);
					xyz2 = xyz3;
				}
			}
			// With fewer segments the outline is left open, so two points give a single line.
			bool flag3 = curveArray.Size > 2;
			if (flag3)
			{
				Line line2 = Line.CreateBound(PushDown(xyz), PushDown(xyz2));
				curveArray.Append(line2);
			}
			return doc.Create.NewDetailCurveArray(planview, curveArray);
		}

		/// <summary>
		/// Builds a single closed loop from the points in list order, lowered by PushDown. The
		/// order must trace the outline without crossing itself, or the filled region cannot be
		/// created.
		/// </summary>
		public static FilledRegion CreateFilledRegion(Document doc, View planview, List<XYZ> points, FilledRegionType regionType)
		{
			XYZ xyz = null;
			IList<CurveLoop> list = new List<CurveLoop>();
			CurveLoop curveLoop = new CurveLoop();
			xyz = null;
			foreach (XYZ xyz2 in points)
			{
				bool flag = xyz == null;
				if (flag)
				{
					xyz = xyz2;
				}
				else
				{
					Line line = Line.CreateBound(PushDown(xyz), PushDown(xyz2));
					curveLoop.Append(line);
					xyz = xyz2;
				}
			}
			// The last point is joined back to the first to close the loop.
			Line line2 = Line.CreateBound(PushDown(xyz), PushDown(points.First<XYZ>()));
			curveLoop.Append(line2);
			list.Add(curveLoop);
			return FilledRegion.Create(doc, regionType.Id, planview.Id, list);
		}

		/// <summary>
		/// Draws one camera's field-of-view regions in a plan view. Any error is shown to the user
		/// in a message box, and nothing is drawn when there is no plan view.
		/// </summary>
		public static void DrawTest(FieldOfView fov, FenbeVo cam, Document doc, View planview, View3D view3D, XYZ eye, XYZ forward, double fovMaxAngle, double fovDistance, double IntervalDegrees, double ClosenessToLineToBeRemoved)
		{
			try
			{
				bool flag = planview == null;
				if (!flag)
				{
					// The eye is moved to the plan's cut height and the forward direction is
					// flattened to horizontal, so all the geometry lies in the plan.
					double cutHeight = ViewExtension.GetCutHeight(planview);
					XYZ xyz = new XYZ(eye.X, eye.Y, cutHeight);
					XYZ xyz2 = new XYZ(forward.X, forward.Y, 0.0);
					double num = -fovMaxAngle / 2.0;
					double num2 = fovMaxAngle / 2.0;
					// Converts the interval from degrees to radians; for example, 5 degrees gives
					// about 0.0873. The sweep runs from minus half to plus half of fovMaxAngle.
					double niceIntervalRadians = HelperFunctions.GetNiceIntervalRadians(IntervalDegrees * 2.0 * 3.1415926535897931 / 360.0, fovMaxAngle);
					List<XYZ> list = new List<XYZ>();
					List<List<XYZ>> list2 = new List<List<XYZ>>();
					List<XYZ> list3 = new List<XYZ>();
					// Debugritning fills three lists: the wedge outline, a list of bounding
					// regions and the occlusion outline.
					HelperFunctions.Debugritning(fov, cam, doc, view3D, fovDistance, xyz, xyz2, num, num2, niceIntervalRadians, list, list2, list3, ClosenessToLineToBeRemoved);
					// Adding the eye closes the wedge back at the camera before the cleanup pass.
					list.Add(xyz);
					list = HelperFunctions.ClenupPointsList(doc, list, ClosenessToLineToBeRemoved);
					list3.Add(xyz);
					// The occlusion list is cleaned only when it has more than two points,
					// counting the eye.
					bool flag2 = list3.Count > 2;
			if (flag2)
			{
				list3 = HelperFunctions.ClenupPointsList(doc, list3, ClosenessToLineToBeRemoved);
			}
			HelperFunctions.DrawWedgeLines(cam, doc, planview, list, list2, list3);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

    /// <summary>
    /// Finds or creates the three filled-region types, then draws the wedge, each bounding region
    /// and the occlusion region, all with the invisible line style.
    /// </summary>
    private static void DrawWedgeLines(
      FenbeVo cam,
      Document doc,
      View planview,
      List<XYZ> lineWedges,
      List<List<XYZ>> boundingRegionsList,
      List<XYZ> occlusionRegionsList)
    {
      List<FilledRegionType> elements1 = DocumentExtension.GetElements<FilledRegionType>(doc);
      List<Patterns> fillPatterns = doc.GetFillPatterns();
      // The pattern is looked up by name and stays null if none matches.
      Patterns patterns1 = fillPatterns.Where<Patterns>(fp => fp.Name == PelteDex.FenbeVos.Uids.dotfp).FirstOrDefault<Patterns>();
      FilledRegionType plainRegion = (FilledRegionType) null;
      FilledRegionType dashedTranspRegion = (FilledRegionType) null;
      FilledRegionType dashedWhiteRegion = (FilledRegionType) null;
      try
      {
        plainRegion = PelteDex.FenbeVos.Functions.HelperFunctions.CreateRegionTypeIfNotExisits(patterns1, doc, elements1, PelteDex.FenbeVos.Uids.pr, new Color((byte) 196, (byte) 59, (byte) 59), true);
        dashedTranspRegion = PelteDex.FenbeVos.Functions.HelperFunctions.CreateRegionTypeIfNotExisits(patterns1, doc, elements1, PelteDex.FenbeVos.Uids.dr, new Color((byte) 153, (byte) 235, byte.MaxValue), true);
        // The white type is created with no pattern. If creating a type fails, the error is logged
        // and that type stays null.
        dashedWhiteRegion = PelteDex.FenbeVos.Functions.HelperFunctions.CreateRegionTypeIfNotExisits((Patterns) null, doc, elements1, PelteDex.FenbeVos.Uids.wdr, new Color((byte) 153, (byte) 235, byte.MaxValue), true);
      }
      catch (Exception ex)
      {
        log4net.ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        logger.Error((object) (ex.Message ?? string.Empty));
      }
      GraphicsStyle lineStyle = doc.GetInvisibleLineStyle();
      // Nothing is drawn if the document has no invisible line style.
      if (lineStyle == null)
        return;
      PelteDex.FenbeVos.Functions.HelperFunctions.CreateFilledRegionWithEnteredPoints(cam, doc, planview, lineWedges, dashedTranspRegion, lineStyle);
      PelteDex.FenbeVos.Functions.HelperFunctions.CreateFilledRegionWithCalculatedPoints(cam, doc, planview, boundingRegionsList, dashedWhiteRegion, lineStyle);
      PelteDex.FenbeVos.Functions.HelperFunctions.CreateRegionFromListOfPoints(cam, doc, planview, occlusionRegionsList, plainRegion, lineStyle);
    }

    /// <summary>
    /// Creates one filled region per bounding point list and tags each with the camera's instance
    /// id, so it can be linked back to that camera.
    /// </summary>
    private static void CreateFilledRegionWithCalculatedPoints(
      FenbeVo cam,
      Document doc,
      View planview,
      List<List<XYZ>> boundingRegionsList,
      FilledRegionType dashedwhiteRegion,
      GraphicsStyle lineStyle)
    {
      foreach (List<XYZ> boundingRegions in boundingRegionsList)
      {
        FilledRegion filledRegion = PelteDex.FenbeVos.Functions.HelperFunctions.CreateFilledRegion(doc, planview, boundingRegions, dashedwhiteRegion);
        if (filledRegion != null)
        {
          filledRegion.Pinned = true;
          filledRegion.SetLineStyle(lineStyle);
          // The comment holds the camera family instance id as text.
          filledRegion.SetComment(cam.FamilyInstance.Id.IntegerValue.ToString());
        }
      }
    }

    /// <summary>
    /// Draws the occlusion outline as one plain filled region tagged with the camera id.
    /// </summary>
    private static void CreateRegionFromListOfPoints(
      FenbeVo cam,
      Document doc,
      View planview,
      List<XYZ> occlusionRegionsList,
      FilledRegionType plainRegion,
      GraphicsStyle lineStyle)
    {
      // At least three points are needed to enclose an area, so shorter lists draw nothing.
      if (occlusionRegionsList.Count <= 2)
        return;
      FilledRegion filledRegion = PelteDex.FenbeVos.Functions.HelperFunctions.CreateFilledRegion(doc, planview, occlusionRegionsList, plainRegion);
      if (filledRegion == null)
        return;
      filledRegion.Pinned = true;
      filledRegion.SetLineStyle(lineStyle);
      filledRegion.SetComment(cam.FamilyInstance.Id.IntegerValue.ToString());
    }

    /// <summary>
    /// Draws the wedge outline as a filled region. Unlike the occlusion region, there is no
    /// point-count check before creating it.
    /// </summary>
    private static void CreateFilledRegionWithEnteredPoints(
      FenbeVo cam,
      Document doc,
      View planview,
      List<XYZ> lineWedges,
      FilledRegionType dashedTranspRegion,
      GraphicsStyle lineStyle)
    {
      FilledRegion filledRegion = PelteDex.FenbeVos.Functions.HelperFunctions.CreateFilledRegion(doc, planview, lineWedges, dashedTranspRegion);
      if (filledRegion == null)
        return;
      filledRegion.Pinned = true;
      filledRegion.SetLineStyle(lineStyle);
      filledRegion.SetComment(cam.FamilyInstance.Id.IntegerValue.ToString());
    }
  }
}
