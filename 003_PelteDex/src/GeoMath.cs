/// <summary>
/// Converts between latitude/longitude in degrees and distances in meters on a sphere of radius
/// 6,378,137 m. DistanceMeters gives the great-circle distance by the haversine formula. The other
/// methods use flat approximations: latitude angle times radius, and longitude angle times radius
/// times cos(latitude). The offset methods are the inverse of the difference methods.
/// </summary>
internal static class GeoMath
{
    public static double DistanceMeters(double lat1, double lon1, double lat2, double lon2)
    {
        double adu = ToRadians(lat1);
        double add = ToRadians(lon1);
        double adh = ToRadians(lat2);
        double adx = ToRadians(lon2);
        double add0 = adh - adu;
        double add1 = adx - add;
        double add2 = System.Math.Sin(add0 / 2d) * System.Math.Sin(add0 / 2d) + System.Math.Cos(adu) * System.Math.Cos(adh) * System.Math.Sin(add1 / 2d) * System.Math.Sin(add1 / 2d);
        // Central angle in radians. For points 1° of latitude apart on one meridian it is about
        // 0.017453, giving about 111,319 m.
        double add3 = 2d * System.Math.Atan2(System.Math.Sqrt(add2), System.Math.Sqrt(1d - add2));
        double add4 = 6.378137e+06 * add3;
        double add5 = add4;
        return add5;
    }
    public static double OffsetLatitude(double lat, double dist)
    {
        double adu = ToRadians(lat);
        // Adds dist/radius radians, so 111,319.5 m moves the latitude by about 1°.
        double add0 = adu + dist / 6.378137e+06;
        double add1 = ToDegrees(add0);
        double latt = add1;
        return latt;
    }
    public static double OffsetLongitude(double lon, double lat, double dist)
    {
        double ais = ToRadians(lat);
        double adu = ToRadians(lon);
        // At 60° latitude cos is 0.5, so the same distance moves twice as many degrees of
        // longitude. At ±90° the divisor is zero.
        double add = adu + dist / (6.378137e+06 * System.Math.Cos(ais));
        double add0 = ToDegrees(add);
        double adh = add0;
        return adh;
    }
    public static double LatitudeDifferenceMeters(double lat1, double lat2)
    {
        double adu = ToRadians(lat1);
        double add = ToRadians(lat2);
        double add0 = add - adu;
        double add1 = 6.378137e+06 * add0;
        double add2 = add1;
        return add2;
    }
    public static double LongitudeSpanMeters(double lon1, double lon2, double lat)
    {
        double add = ToRadians(lat);
        double adu = ToRadians(lon2 - lon1);
        double add0 = 6.378137e+06 * adu * System.Math.Cos(add);
        double add1 = add0;
        return add1;
    }
    /// <summary>
    /// Subtracts after conversion rather than before, giving the same value as LongitudeSpanMeters
    /// up to rounding.
    /// </summary>
    public static double LongitudeDifferenceMeters(double lon1, double lon2, double lat)
    {
        double add = ToRadians(lat);
        double adu = ToRadians(lon1);
        double add0 = ToRadians(lon2);
        double add1 = (add0 - adu) * (6.378137e+06 * System.Math.Cos(add));
        double add2 = add1;
        return add2;
    }
    static double ToRadians(double angle)
    {
        double ais = angle * 3.141592653589793d / 180d;
        return ais;
    }
    static double ToDegrees(double rad)
    {
        double ais = rad * 180d / 3.141592653589793d;
        return ais;
    }
}
