using System;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Regions
{
	/// <summary>
	/// One placed tile or a cut piece of it. Area is the visible part, while TileCenter and Angle
	/// describe the whole tile.
	/// </summary>
	public class TileRegion
	{
		#region TilePosition properties

		/// <summary>
		/// Null unless set by the positional constructor or SetTilePosition. Material lookup
		/// receives them as given.
		/// </summary>
		public int? TilePositionX
		{
			get;
			private set;
		}

		public int? TilePositionY
		{
			get;
			private set;
		}

		#endregion

		/// <summary>
		/// Си-стема координат в облицовки отностиельно плитки. Не является трансформацией относительно мировых координат.
		/// </summary>
		private AffineTransform m_uvTransform;

		/// <summary>
		/// Возвращает и задает матрицу коорддинат плитки относительно плитки, в соответствии с которой происходит накладывания текстуры.
		/// </summary>
		public AffineTransform UVTransform
		{
			get { return m_uvTransform ?? (m_uvTransform = AffineTransform.BuildDefaultUVTransform()); }
			set { m_uvTransform = value; }
		}

		/// <summary>
		/// Задает или возвращает тип плитки.
		/// </summary>
		public Tiles.Tile Tile
		{
			get;
			internal set;
		}

		/// <summary>
		/// Угол поворота региона относительно его центра. Угол указывается в радианах.
		/// </summary>
		private double m_angle;

		public Point2D TileCenter { get; set; }

		/// <summary>
		/// Задает или устанавливает угол поворота региона. Угол задается в радианах и указывает
		/// на грани, относительно которой производится поворот плиток.
		/// Угол отсчитывается парадоксально - от нормали. При этом плитка вращается по часовой стрелке.
		/// </summary>
		public double Angle
		{
			get { return m_angle; }
			set
			{
				// Changes under 1e-5 rad are ignored. Otherwise the UV transform is rotated by the
				// difference about TileCenter.
				if (Math.Abs(value - m_angle) > 0.00001)
				{
					Rotate(value - m_angle);
					m_angle = value;
				}
			}
		}

		/// <summary>
		/// Задает или получает ссылку на объект TiledRegion, которому принадлежит данная плитка.
		/// </summary>
		public TiledRegion TiledRegion { get; set; }

		/// <summary>
		/// Задает или возвращает область плитки или ее части.
		/// </summary>
		public Area Area { get; set; }

		public Surface Surface
		{
			get { return TiledRegion?.Surface; }
		}

		private Material m_material;

		public Material Material
		{
			// Resolved once and cached. The tile must already be in a collection, since
			// TiledRegion is dereferenced.
			get { return this.m_material ?? (this.m_material = this.TiledRegion.TilingSchema.GetMaterialsSetForTile(Tile).GetMaterial(TilePositionX, TilePositionY)); }
			set { this.m_material = value; }
		}

		/// <summary>
		/// Инициализирует новый объект типа TileRegion.
		/// </summary>
		/// <param name="tile">Задает или возвращает используемый шаблон плитки.</param>
		/// <param name="center"></param>
		/// <param name="angle">Задает или устанавливает угол поворота региона. Угол задается в радианах и указывает на грани, относительно которой производится поворот плиток. Угол отсчитывается парадоксально - от нормали. При этом плитка вращается по часовой стрелке.</param>
		public TileRegion(Tiles.Tile tile, Point2D center, double angle)
		{
			Tile = tile;
			this.TileCenter = center;
			// UV origin is the lower-left corner of the uncut tile at its original size around the
			// centre.
			double tileWidth = tile.OriginalWidth;
			double tileHeight = tile.OriginalHeight;
			// устанавливает систему координат текстуры в соответствии с центром плитки 
			UVTransform = AffineTransform.BuildUVTransform(center.X - tileWidth / 2, center.Y - tileHeight / 2,
														   tileWidth, tileHeight);
			// Set last. The setter rotates the UV transform built above about TileCenter.
			Angle = angle;
		}

		public TileRegion(Tiles.Tile tile, Point2D center)
			: this(tile, center, 0)
		{
		}

		public TileRegion(Tiles.Tile tile, Point2D center, int xPosition, int yPosition)
			: this(tile, center, 0)
		{
			this.TilePositionX = xPosition;
			this.TilePositionY = yPosition;
		}

		/// <summary>
		/// TileCenter stays default and the angle stays 0.
		/// </summary>
		public TileRegion(Tiles.Tile tile, AffineTransform transform)
		{
			Tile = tile;
			UVTransform = transform;
		}

		/// <summary>
		/// Acts only on square tiles (side difference under 1e-5); otherwise it does nothing.
		/// m_angle is not updated.
		/// </summary>
		public void Rotate(int n)
		{
			if (Math.Abs(Tile.Width - Tile.Height) < 0.00001)
			{
				UVTransform.Rotate(Math.PI / 2 * n, TileCenter.X, TileCenter.Y);
			}
		}

		internal void SetAngleNoRotation(double angle)
		{
			m_angle = angle;
		}

		private void Rotate(double angle)
		{
			UVTransform.Rotate(angle, TileCenter.X, TileCenter.Y);
		}

		public void RotateFor90DegreeCounterclocwise(int n)
		{
			Rotate(n * Math.PI / 2);
		}

		/// <summary>
		/// Compares the original tile area with the visible area, with a tolerance of 1 square
		/// unit.
		/// </summary>
		public bool IsCut()
		{
			return Math.Abs(Tile.OriginalWidth * Tile.OriginalHeight - Area.CalculateArea()) >= 1;
		}

		/// <summary>
		/// For a full area of 900, a missing area below 0.9 is Green, below 451 is Yellow, and 451
		/// or more is Red.
		/// </summary>
		public TileCutPart GetCutPart()
		{
			double ar = Area.CalculateArea();
			double tr = Tile.GetFullArea();
			double distance = Math.Abs(tr - ar);
			if (distance < tr / 1000)
			{
				return TileCutPart.Green;
			}
			if (distance < tr / 2 + 1)
			{
				return TileCutPart.Yellow;
			}
			if (distance >= tr / 2)
			{
				return TileCutPart.Red;
			}
			return TileCutPart.Green;
		}

		/// <summary>
		/// Whole uncut rectangle, rotated about TileCenter by the schema TileAngle plus Angle.
		/// Requires TiledRegion to be set.
		/// </summary>
		public Area GetFullArea()
		{
			Point2D tc = this.TileCenter;
			double w = Tile.Width;
			double h = Tile.Height;
			double angle = TiledRegion.TilingSchema.TileAngle + Angle;

			AffineTransform transform = new AffineTransform();
			transform.Translate(tc.X, tc.Y);
			transform.Rotate(angle);
			transform.Translate(-tc.X, -tc.Y);

			Area result = new Area(tc.X - w / 2, tc.Y - h / 2, w, h);
			result.Transform(transform);
			return result;
		}

		public void SetArea(Area area)
		{
			Area = area;
		}

		internal void SetTilePosition(int? positionX, int? positionY)
		{
			this.TilePositionX = positionX;
			this.TilePositionY = positionY;
		}

		public bool IsReversedSurface()
		{
			return TiledRegion?.IsReversedSurface() ?? false;
		}
	}
}
