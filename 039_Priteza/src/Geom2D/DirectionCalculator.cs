/*
 * Finds the winding direction of a closed ring of points and reverses a direction value.
 */
using System;


namespace Priteza.Geom2D
{
	public static class DirectionCalculator
	{
		/// <summary>
		/// Sums (x_i + x_prev)(y_i − y_prev) around the ring, starting from the last point. For
		/// (0,0),(1,0),(1,1),(0,1) the sum is 2, which gives Counterclockwise. Fewer than three
		/// points or a zero sum gives Unknown.
		/// </summary>
		public static Directions GetRingBypassDirection(this Point2DCollection points)
		{
			var nPoints = points.Count;
			if (nPoints < 3)
			{
				return Directions.Unknown;
			}

			var length = 0.0;
			var prevCoordinate = points[nPoints-1];
			for (var i = 0; i < nPoints; ++i)
			{
				var nextCoordinate = points[i];
				length += (nextCoordinate.X + prevCoordinate.X)*(nextCoordinate.Y - prevCoordinate.Y);
				prevCoordinate = nextCoordinate;
			}

			if (length > 0) return Directions.Counterclockwise;
			if (length < 0) return Directions.Clockwise;
			return Directions.Unknown;
            
        }

		/// <summary>
		/// Unknown is returned unchanged; any value outside the three known ones throws.
		/// </summary>
		public static Directions Flip(Directions dir)
        {
			switch (dir)
			{
				case Directions.Clockwise:
					return Directions.Counterclockwise;
				case Directions.Counterclockwise:
					return Directions.Clockwise;
				case Directions.Unknown:
					return dir;
				default:
					throw new ArgumentException($@"Unexpected value", nameof(dir));
			}
        }
    }
}
