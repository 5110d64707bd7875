/*
 * Converts WPF vectors between rectangular and polar form, with the angle in radians as Math.Atan2
 * returns it, and averages a sequence of points.
 */
using System;
using System.Linq;
using System.Windows;

namespace ChoreoMasterMobile.Helper
{
	
	public static class Coordinates
	{
		public static PolarCoordinates ToPolar(this Vector v)
		{
			return new PolarCoordinates
			{
				distance = v.Length,
				angle = Math.Atan2(v.Y, v.X)
			};
		}

		public static Point Average(this System.Collections.Generic.IEnumerable<Point> ps)
		{
			// Enumerates the sequence twice, once per axis; an empty sequence makes Average throw.
			return new Point(ps.Average(p => p.X), ps.Average(p => p.Y));
		}
	}

	public class PolarCoordinates
	{
		public double distance;
		public double angle;
		public PolarCoordinates()
		{
		}
		public PolarCoordinates(double distance, double angle)
		{
			this.distance = distance;
			this.angle = angle;
		}

		public Vector ToRectangular()
		{
			return new Vector
			{
				X = distance*Math.Cos(angle),
				Y = distance*Math.Sin(angle)
			};
		}
	}
}
