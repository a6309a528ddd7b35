// Stand-in for Simplifynet.Point: a 2D/3D point of a polyline to simplify.
namespace Simplifynet
{
    public class Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public Point(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}
