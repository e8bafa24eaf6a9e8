using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
	/// <summary>
	/// Offcut with a free shape. The constructor passes the Rectangle shape type even though the
	/// shape may be any Shape.
	/// </summary>
	public class FreeTileOffcut : TileOffcut
	{
		/// <summary>
		/// 3x3 transformation matrix to get from tile filled region into the new basket offcut described by this.Bounds.
		/// </summary>
		public AffineTransform Transform
		{
			get; set;
		} = new AffineTransform();

		public AffineTransform OriginTransform
		{
			get;
			set;
		} = new AffineTransform();

		/// <summary>
		/// Throws if shape is null, because SetShape rejects null while the base constructor would
		/// allow it.
		/// </summary>
		public FreeTileOffcut(Shape shape, bool isMain = true) :
			base(shape, TileOffcutShapeTypes.Rectangle)
		{
			SetShape(shape);
			IsMain = isMain;
		}
		public override TileOffcut Copy()
		{
			// The copy keeps only the shape. IsMain goes back to true, and the transforms, region
			// and angle are reset.
			return new FreeTileOffcut(Shape);
		}

		public bool IsMain
		{
			get;
			private set;
		}

		public TexturedRegion TexturedRegion {
			get;
			set;
		}

		private double m_tileAngle = double.NaN;

		public double TileAngle
		{
			get
			{
				// Worked out once from the acceptor tile and cached: 0 when the width is within
				// 0.1 of the larger side, otherwise pi/2. It stays NaN while there is no acceptor.
				if (double.IsNaN(m_tileAngle) && AcceptorRegion != null)
				{
					double maxSize = System.Math.Max(AcceptorRegion.Tile.Height, AcceptorRegion.Tile.Width);

					//The only two possible angles:
					m_tileAngle = System.Math.Abs(AcceptorRegion.Tile.Width - maxSize) < 0.1 ? 0 : System.Math.PI / 2;
				}
				return m_tileAngle;
			}
			set
			{
				m_tileAngle = value;
			}
		}
	}
}
