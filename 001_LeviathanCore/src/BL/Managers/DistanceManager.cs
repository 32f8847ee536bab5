/*
 * Returns the great-circle distance between two points given in degrees, by the spherical law of
 * cosines, in statute miles unless unit is 'K' (kilometres) or 'N' (nautical miles).
 */
using System;

namespace Leviathan.Core.BL.Managers
{
	public class DistanceManager
	{
		public static double GetDistance(double lat1, double lon1, double lat2, double lon2, char unit)
		{
			double theta = lon1 - lon2;
			double dist = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) + Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(theta));
			// Clamping keeps rounding from pushing the cosine past ±1, where Acos would return
			// NaN, for example for two identical points.
			dist = Math.Acos(Math.Max(-1.0, Math.Min(1.0, dist)));
			dist = rad2deg(dist);
			dist = dist * 60 * 1.1515;
			if (unit == 'K')
			{
				dist = dist * 1.609344;
			}
			else if (unit == 'N')
			{
				 dist = dist * 0.8684;
			}
			return (dist);
		}

		private static double deg2rad(double deg)
		{
			return (deg * Math.PI / 180.0);
		}


		private static double rad2deg(double rad)
		{
			return (rad / Math.PI * 180.0);
		}
	}
}
