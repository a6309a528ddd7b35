using Autodesk.Revit.DB;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
	public class JtBoundingBoxXyz
	{
		double minx;
		double miny;
		double minz;
		double maxx;
		double maxy;
		double maxz;

		public JtBoundingBoxXyz()
		{
			// Starts inverted so the first point sets both min and max. Until then Min exceeds
			// Max.
			minx = miny = minz = double.MaxValue;
			maxx = maxy = maxz  = double.MinValue;

		}

		/// <summary>
		/// Return the XYZ max property.
		/// </summary>
		public XYZ Max
		{
			get
			{
				return new XYZ(maxx, maxy, maxz);
			}
		}

		/// <summary>
		/// Return the XYZ mid point property.
		/// </summary>
		public XYZ MidPoint
		{
			get
			{
				return .5 * (Min + Max);
			}
		}

		/// <summary>
		/// Return the XYZ min property.
		/// </summary>
		public XYZ Min
		{
			get
			{
				return new XYZ(minx, miny, minz);
			}
		}

		/// <summary>
		/// The margin widens every side, so min 0 and max 10 with margin 1 give -1 and 11.
		/// </summary>
		public BoundingBoxXYZ BoundingBoxXYZ(double margin = 0)
		{
			var box=new BoundingBoxXYZ();
			box.Min = new XYZ(minx - margin, miny - margin,
				 minz - margin);
			box.Max = new XYZ(maxx + margin, maxy + margin,
				maxz + margin);
			return box;
		}

		/// <summary>
		/// Expand the bounding box to contain the given point.
		/// </summary>
		public void ExpandToContain(XYZ p)
		{
			if (p.X < minx) minx = p.X;
			if (p.Y < miny) miny = p.Y;
			if (p.Z < minz) minz = p.Z;
			if (maxx < p.X) maxx = p.X;
			if (maxy < p.Y) maxy = p.Y;
			if (maxz < p.Z) maxz = p.Z;
		}

		/// <summary>
		/// Expand the bounding box to contain the given
		/// other bounding box.
		/// </summary>
		public void ExpandToContain(BoundingBoxXYZ bb)
		{
			// Only the two corners are taken, in the other box's own coordinates. Its Transform is
			// not applied.
			ExpandToContain(bb.Min);
			ExpandToContain(bb.Max);
		}
	}
}
