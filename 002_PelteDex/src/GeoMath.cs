using Autodesk.Revit.DB;
using System;
using System.Linq;

internal static class GeoMath
{
	public static double HaversineDistance(double latitude1, double longitude1, double latitude2, double longitude2)
	{

        // Convert latitude and longitude from degrees to radians
        double rlat1 = DegreesToRadians(latitude1);
		double rlon1 = DegreesToRadians(longitude1);
		double rlat2 = DegreesToRadians(latitude2);
		double rlon2 = DegreesToRadians(longitude2);

		// Haversine formula
		double dlat = rlat2 - rlat1;
		double dlon = rlon2 - rlon1;

		// The value a is kept in 0..1 for real coordinates; Atan2 of its root pair gives the
		// central angle in radians.
		double a = Math.Sin(dlat / 2) * Math.Sin(dlat / 2) +
				   Math.Cos(rlat1) * Math.Cos(rlat2) *
				   Math.Sin(dlon / 2) * Math.Sin(dlon / 2);

		double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));

		// Calculate the distance in meters (Earth's radius is 6,378,137 meters)
		double distance = 6378137 * c;

		return distance;
	}

	public static double DestinationLatitude(double latitude, double distance)
	{
		double theta = DegreesToRadians(latitude);
		// Metres over the radius give a latitude change in radians: 111,319 m adds about one
		// degree.
		double new_lat = theta + distance / 6378137;

		// Convert the latitude back to degrees
		double newLatitude = RadiansToDegrees(new_lat);

		return newLatitude;
	}

	public static double DestinationLongitude(double latitude, double longitude, double distance)
	{
		double theta = DegreesToRadians(longitude);
		double rlat = DegreesToRadians(latitude);

		// Calculate the new longitude (in radians)
		double newLongitude = rlat + distance / (6378137 * Math.Cos(theta));

		// Convert the longitude back to degrees
		return RadiansToDegrees(newLongitude);
	}

	public static double LatitudeDistance(double latitude1, double latitude2)
	{
        // Convert latitude and longitude from degrees to radians
        double rlat1 = DegreesToRadians(latitude1);
        double rlat2 = DegreesToRadians(latitude2);
	

        double dlat = rlat2 - rlat1;
		// Calculate the distance in meters (Earth's radius is 6,378,137 meters)
		double distance = 6378137 * dlat;

		return distance;
	}

	public static double EastWestDistance(double latitude1, double latitude2, double longitude)
	{
		double theta = DegreesToRadians(longitude);
		double lonDiff = DegreesToRadians(latitude2 - latitude1);
		// The degree gap is scaled by the cosine of the third argument; at 60 degrees the cosine
		// is 0.5, so one degree gives about 55,660 m.
		double distance = 6378137 * lonDiff * Math.Cos(theta);
		return distance;
	}

	public static double EastWestOffset(double latitude1, double latitude2, double longitude)
	{
		double rlat1 = DegreesToRadians(latitude1);
		double rlat2 = DegreesToRadians(latitude2);
		double theta = DegreesToRadians(longitude);

		double dlat = rlat2 - rlat1;
		// This gives the same result as EastWestDistance for the same arguments, apart from
		// floating-point rounding.
		double distance = dlat * (6378137 * Math.Cos(theta));

		return distance;
	}

    // Convert degrees to radians
    private static double DegreesToRadians(double degrees)
    {
        return degrees * Math.PI / 180;
    }

    // Convert radians to degrees
    private static double RadiansToDegrees(double radians)
    {
        return radians * 180 / Math.PI;
    }
}
