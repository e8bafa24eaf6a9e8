using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.BorderSnapping
{
	/// <summary>
	/// A straight line of a region (its outline or a tile joint) where a border can be laid, in the
	/// coordinates of the region's surface.
	/// </summary>
	public sealed class StraightBorderPlace
	{
		/// <param name="region">The main region the border is laid in.</param>
		/// <param name="matrix">Transformation of the region into the view it was found in; the place keeps
		/// the line in surface coordinates, so it is not needed afterwards.</param>
		/// <param name="line">The line the border follows.</param>
		/// <param name="mousePosition">The point that tells on which side of the line the border lies; NaN when unknown.</param>
		/// <param name="isCentered">Whether the border is laid centred on the line instead of beside it.</param>
		public StraightBorderPlace(MainRegion region, AffineTransform matrix, Line2D line, Point2D mousePosition, bool isCentered)
		{
			Region = region;
			Line = line;
			MousePosition = mousePosition;
			IsCentered = isCentered;
		}

		public StraightBorderPlace(MainRegion region, AffineTransform matrix, Line2D line, bool isCentered)
			: this(region, matrix, line, Point2D.NaN, isCentered)
		{
		}

		public MainRegion Region { get; private set; }

		/// <summary>
		/// The tiled region whose joint the line is, if it is one.
		/// </summary>
		public Region ChildRegion { get; set; }

		public Line2D Line { get; private set; }

		public Point2D MousePosition { get; private set; }

		public bool IsCentered { get; set; }

		/// <summary>
		/// The middle line of the border strip, set by the command that places the border; null
		/// until then.
		/// </summary>
		public Line2D CenteredLine { get; set; }

		public void SetLine(Line2D line)
		{
			Line = line;
		}
	}
}
