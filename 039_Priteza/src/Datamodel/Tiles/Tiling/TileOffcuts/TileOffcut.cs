using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
	/// <summary>
	/// Base class for tile offcut shapes.
	/// </summary>
	public abstract class TileOffcut
	{
		/// <summary>
		/// Tolerance used by GetLocationType when comparing sizes and positions.
		/// </summary>
		protected const double ACCURACY = .001;

		/// <summary>
		/// Clones an offcut.
		/// </summary>
		/// <returns></returns>
		public abstract TileOffcut Copy();

		/// <summary>
		/// Default constructor, initializes the tile offcut shape as a <see cref="Rectangle2D" /> type.
		/// </summary>
		protected TileOffcut(Shape shape,
			TileOffcutShapeTypes shapeType)
		{
			ShapeType = shapeType;
			Shape = shape;
			// A null shape is allowed here. It leaves Bounds null and ApproximateArea at 0.
			if (shape != null)
			{
				Bounds = shape.GetBounds();
				ApproximateArea = Bounds.Width * Bounds.Height;
			}
		}

		/// <summary>
		/// Specifies the surface rectangle.
		/// </summary>
		public Rectangle2D Bounds
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the shape of this tile (can be Path2D or Rectangle2D type).
		/// </summary>
		public Shape Shape
		{
			get;
			private set;
		}

		protected void SetShape(Shape shape)
		{
			if (shape == null)
			{
				throw new System.ArgumentNullException();
			}

			Shape = shape;
			Bounds = shape.GetBounds();
		}

		/// <summary>
		/// Gets the shape type (can be Path2D or Rectangle2D type).
		/// </summary>
		public TileOffcutShapeTypes ShapeType
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the approximate area of this TileOffcut. This value is approximate.
		/// Offcut with larger bounds area is always sorted before the offcut with a smaller area.
		/// </summary>
		public double ApproximateArea
		{
			get;
			protected set;
		}

		/// <summary>
		/// Specifies the location of the offcut within the placed tile.
		/// </summary>
		public TileOffcutLocationTypes Location
		{
			get;
			protected set;
		}

		/// <summary>
		/// Gets the Acceptor Region.
		/// </summary>
		public Shape AcceptorRegionShape
		{
			get;
			private set;
		}


		/// <summary>
		/// Sets the Tile Region acceptor to this offcut. usedShape is the shape of the offcut.
		/// If offcut is cutted off, it is a subshape of the acceptorRegion.BoundaryPath.
		/// </summary>
		/// <param name="tileRegion">region which accepted this offcut</param>
		/// <param name="usedShape">offcut shape. If offcut is cutted off, it is a subshape of the acceptorRegion.BoundaryPath</param>
		/// <param name="acceptorRegionShape">shape of the region acceptor</param>
		/// <param name="approximateArea">approximate area of offcut area for sorting purposes</param>
		public void SetAcceptorRegion(TileRegion tileRegion, Shape usedShape, Shape acceptorRegionShape, double approximateArea)
		{
			if (usedShape == null)
			{
				throw new System.ArgumentNullException();
			}
			AcceptorRegion = tileRegion;
			// Replaces the shape and bounds with the part actually used. ApproximateArea is set
			// from the argument, not from the new bounds.
			Shape = usedShape;
			AcceptorRegionShape = acceptorRegionShape;
			Bounds = usedShape.GetBounds();
			ApproximateArea = approximateArea;
		}

		/// <summary>
		/// Keeps the current shape and bounds and sets only the acceptor and the area.
		/// </summary>
		protected void SetAcceptorRegion(TileRegion tileRegion, Shape acceptorRegionShape, double approximateArea)
		{
			AcceptorRegion = tileRegion;
			AcceptorRegionShape = acceptorRegionShape;
			ApproximateArea = approximateArea;
		}


		/// <summary>
		/// Gets the Acceptor Region.
		/// </summary>
		public TileRegion AcceptorRegion
		{
			get;
			private set;
		}

		public int Index
		{
			get;
			set;
		}

		/// <summary>
		/// Calculates where exactly the the rectangle is located in a tile. Calculation is done 
		/// depending on rectangle size, not location.
		/// TileOffcutLocationTypes.Top = rectangle is wider than the tile
		/// TileOffcutLocationTypes.Bottom 
		/// TileOffcutLocationTypes.Left = rectangle is higher than the tile
		/// TileOffcutLocationTypes.Right
		/// TileOffcutLocationTypes.TopLeft = remaining types are the corners
		/// TileOffcutLocationTypes.TopRight
		/// TileOffcutLocationTypes.BottomLeft 
		/// TileOffcutLocationTypes.BottomRight
		/// </summary>
		/// <param name="rect">rectangle</param>
		/// <param name="tileWidth">width of a tile as determined by tiling parameters.
		/// Use tiling parameters, because if the tile is rotated, you don't know the correct width of a tile.</param>
		/// <param name="tileHeight">height of a tile as determined by tiling parameters.</param>
		/// <returns> location where the rectangle is located </returns>
		public static TileOffcutLocationTypes GetLocationType(Rectangle2D rect, double tileWidth, double tileHeight)
		{
			// Full width is tested first, so an offcut matching both width and height is counted
			// as Top or Bottom.
			if (System.Math.Abs(tileWidth - rect.Width) < ACCURACY)
			{
				// Any Y above 0 counts as Bottom here, with no ACCURACY tolerance, unlike the
				// other checks.
				return rect.Y > 0 ? TileOffcutLocationTypes.Bottom : TileOffcutLocationTypes.Top;
			}
			if (System.Math.Abs(tileHeight - rect.Height) < ACCURACY)
			{
				return rect.X > ACCURACY ? TileOffcutLocationTypes.Right : TileOffcutLocationTypes.Left;
			}

			if (rect.X > ACCURACY)
			{
				if (rect.Y <= ACCURACY)
					return TileOffcutLocationTypes.TopRight;
				else
					return TileOffcutLocationTypes.BottomRight;
			}
			else
			{
				if (rect.Y <= ACCURACY)
					return TileOffcutLocationTypes.TopLeft;
				else
					return TileOffcutLocationTypes.BottomLeft;
			}
		}

	}

}
