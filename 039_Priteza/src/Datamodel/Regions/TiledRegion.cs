/*
 * Fills a region with tiles laid out by a tiling schema and answers size, placement and thickness
 * questions about that layout. The tile list is built lazily: changing the starting point, grid
 * angle, schema or area only marks the tiles invalid, and the next read of TileRegions runs the
 * schema's DoTile, then the decoration map, then the surface's thickness update. The joint area is
 * cached the same way and dropped when the area changes. Cloning, deep cloning and deserialization
 * never carry the tile list over, so each copy re-tiles on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Regions
{
	/// <summary>
	/// Представляет регион, состоящий из заданного набора плиток
	/// </summary>
	[Serializable]
	public class TiledRegion : VisibleRegion
	{
		/// <summary>
		/// Grid rotation in radians; it is added to the schema or module tile angle wherever
		/// rotated tile sizes or grid directions are computed.
		/// </summary>
		private double m_tileGridAngle;

		private global::Priteza.Datamodel.Tiling.TilingSchema m_tilingSchema;

		/// <summary>
		/// Also set to null by OnFreeExtraMemory; ValidateTiles recreates it and marks it invalid,
		/// so it is rebuilt on the next read.
		/// </summary>
		[NonSerialized]
		private TileRegionCollection m_tileRegions;

		private global::Priteza.Datamodel.Tiling.JointSettings m_jointSettings;

		/// <summary>
		/// False after deserialization or cloning, which forces the tiles to be recomputed.
		/// </summary>
		[NonSerialized]
		private bool m_tileRegionsValid;

		private Point2D m_startingPoint = Point2D.Zero;

		private global::Priteza.Datamodel.Tiling.Decoration.DecorationMap m_decorationMap =
			new global::Priteza.Datamodel.Tiling.Decoration.DecorationMap();

		private TiledRegionGrid m_grid;

		/// <summary>
		/// Null means stale; the JointArea getter recomputes it.
		/// </summary>
		private global::Priteza.Geom2D.Shapes.Area m_jointArea;

		/// <summary>
		/// No tiles are built here; they are produced on the first read of TileRegions.
		/// </summary>
		public TiledRegion(global::Priteza.Datamodel.Tiling.TilingSchema schema, global::Priteza.Datamodel.Tiling.JointSettings jointSettings)
		{
			this.m_tilingSchema = schema;
			this.m_jointSettings = jointSettings;
			this.m_grid = new TiledRegionGrid(this);
			this.BuildingMaterial = BuildingMaterialConstructor.ConstructDefaultTileBuildingMaterial();
		}

		/// <summary>
		/// Adds the schema's materials, each used tile's advanced and variation materials, and the
		/// material set of every decoration tile. Expects TilingSchema to be set.
		/// </summary>
		public override void GetMaterials(HashSet<Material> result)
		{
			base.GetMaterials(result);
			foreach (Material m in TilingSchema.GetUsedMaterials())
			{
				result.Add(m);
			}
			foreach (var tile in TilingSchema.GetUsedTiles())
			{
				if (tile.AdvancedMaterial != null && !result.Contains(tile.AdvancedMaterial))
				{
					result.Add(tile.AdvancedMaterial);
				}
				if (tile.VariationMaterials != null)
				{
					foreach (var variationMaterial in tile.VariationMaterials)
					{
						if (!result.Contains(variationMaterial))
						{
							result.Add(variationMaterial);
						}
					}
				}
			}
			foreach (var dec in DecorationMap)
			{
				foreach (var dm in TilingSchema.GetMaterialsSetForTile(dec.DecoTile).GetMaterials())
				{
					result.Add(dm);
				}
			}
		}

		/// <summary>
		/// Задает или возвращает начальную точку расчета плиток.
		/// </summary>
		public Point2D StartingPoint
		{
			get { return this.m_startingPoint; }
			set
			{
				// Every assignment, even of the same point, invalidates the tiles;
				// SetStartingPointSilent skips this.
				this.m_startingPoint = value;
				this.InvalidateTiles();
			}
		}

		/// <summary>
		/// Moves a starting point that lies outside the area onto the center of the first tile with
		/// positive area whose center is inside the area. It writes the field directly, so the
		/// tiles are not invalidated, though reading TileRegions may itself re-tile.
		/// </summary>
		public void NormalizeStartingPoint()
		{
			if (this.Area.Contains(this.m_startingPoint))
			{
				return;
			}
			Point2D newPoint = Point2D.NaN;
			//точка внутри любой плитки
			foreach (TileRegion tr in this.TileRegions)
			{
				if (tr.Area.CalculateArea() <= 0)
				{
					continue;
				}
				newPoint = tr.TileCenter;
				if (this.Area.Contains(newPoint))
				{
					this.m_startingPoint = newPoint;
					return;
				}
			}
			// Here newPoint is the center of the last tile with positive area that was checked; if
			// no tile had positive area, the point stays as it was.
			if (!newPoint.IsNaN())
			{
				//стартовая точка НЕ внутри region, но внутри любой плитки облицовки
				this.m_startingPoint = newPoint;
			}
		}

		/// <summary>
		/// Used by Transform, where the grid angle change that follows invalidates the tiles
		/// anyway.
		/// </summary>
		public void SetStartingPointSilent(Point2D point)
		{
			this.m_startingPoint = point;
			//грид при этом не инвалитндется, региог не инвалидируется
		}

		/// <summary>
		/// Задает или возвращает угол наклона сетки
		/// </summary>
		public double TileGridAngle
		{
			get { return this.m_tileGridAngle; }
			set
			{
				this.m_tileGridAngle = value;
				InvalidateTiles();
			}
		}

		/// <summary>
		/// A new transform on each read: translation to StartingPoint combined with a rotation by
		/// TileGridAngle.
		/// </summary>
		public AffineTransform LocalTransform
		{
			get
			{
				AffineTransform result = AffineTransform.GetTranslateInstance(StartingPoint.X, StartingPoint.Y);
				result.Rotate(TileGridAngle);
				return result;
			}
		}

		/// <summary>
		/// Задает или возвращает схемы облицовки
		/// </summary>
		public global::Priteza.Datamodel.Tiling.TilingSchema TilingSchema
		{
			get { return this.m_tilingSchema; }
			set
			{
				this.m_tilingSchema = value;
				InvalidateTiles();
			}
		}

		public global::Priteza.Datamodel.Tiling.Decoration.DecorationMap DecorationMap
		{
			get { return this.m_decorationMap; }
		}

		/// <summary>
		/// Возвращает набор плиток
		/// </summary>
		public TileRegionCollection TileRegions
		{
			// Reading this can trigger a full re-tiling through ValidateTiles.
			get
			{
				ValidateTiles();
				return this.m_tileRegions;
			}
		}

		/// <summary>
		/// Задает или возвращает настройки швов.
		/// </summary>
		public global::Priteza.Datamodel.Tiling.JointSettings JointSettings
		{
			get { return this.m_jointSettings; }
		}

		/// <summary>
		/// Bounding size of one tile without joints, rotated by grid angle plus tile angle; an
		/// empty size when there is no schema or it has no tiles.
		/// </summary>
		public System.Drawing.SizeF SizeOfRotatedTileWithoutJoints
		{
			get
			{
				if (this.TilingSchema == null || this.TilingSchema.Tiles.Count == 0)
				{
					return default(System.Drawing.SizeF);
				}
				double angle = GetTileAngle();
				return this.TilingSchema.GetSizeOfRotatedTileWithoutJoints(this.TileGridAngle + angle);
			}
		}

		/// <summary>
		/// For a module schema, returns the angle of the first module element holding the main
		/// tile, converted from degrees, so 90 becomes π/2. When no element matches, or the schema
		/// is not a module schema, the schema's TileAngle is used.
		/// </summary>
		private double GetTileAngle()
		{
			Tiles.Tiling.ModuleSchema moduleSchema = this.TilingSchema as Tiles.Tiling.ModuleSchema;
			if (moduleSchema != null)
			{
				foreach (Tiles.Tiling.Modules.ModuleElement element in moduleSchema.TileModule.Elements)
				{
					if (element.Tile.TileID == moduleSchema.MainTile.TileID)
					{
						return element.Angle * Math.PI / 180;
					}
				}
			}
			return this.TilingSchema.TileAngle;
		}

		// полный размер с учетом швов
		// полный размер плитки с учетом швов - высота и ширина вдоль грани стен
		// изменерия изходя из модуля
		public System.Drawing.SizeF SizeOfRotatedTileWithJoints
		{
			get
			{
				if (this.TilingSchema == null)
				{
					return default(System.Drawing.SizeF);
				}
				return Rotate(TileSize);
			}
		}

		/// <summary>
		/// Axis-aligned bounding box of the rotated size. For 30×20 at π/2 the result is 20×30; at
		/// π/4 both sides are (30+20)·0.7071 ≈ 35.36.
		/// </summary>
		private System.Drawing.SizeF Rotate(System.Drawing.SizeF size)
		{
			double angle = this.TileGridAngle + this.GetTileAngle();
			double sourceWidth = size.Width;
			double sourceHeight = size.Height;
			double width = Math.Abs(sourceWidth * Math.Cos(angle)) + Math.Abs(sourceHeight * Math.Sin(angle));
			double height = Math.Abs(sourceHeight * Math.Cos(angle)) + Math.Abs(sourceWidth * Math.Sin(angle));
			return new System.Drawing.SizeF((float)width, (float)height);
		}

		/// <summary>
		/// Tile size including joints, as the schema computes it from JointSettings.
		/// </summary>
		public System.Drawing.SizeF TileSize
		{
			get
			{
				if (this.TilingSchema == null)
				{
					return new System.Drawing.SizeF(0, 0);
				}
				return this.TilingSchema.TileSize(this.JointSettings);
			}
		}

		public void MoveStartingPoint(StartingPointPosition pos, global::Priteza.Geom2D.Shapes.Area area)
		{
			// This overload keeps extra joints; the overload without an area uses the region's own
			// area and cuts them.
			MoveStartingPoint(pos, area, /*cutExtraJoints*/false);
		}

		public void MoveStartingPoint(StartingPointPosition pos, global::Priteza.Geom2D.Shapes.Area area, bool cutExtraJoints)
		{
			if (this.TilingSchema == null)
			{
				return;
			}
			// The starting point is placed relative to the bounds of the tiles the schema would
			// lay in the given area, not the bounds of the area itself.
			var area2 = this.TilingSchema.CalculateRegionTilesArea(this, area, cutExtraJoints);
			Rectangle2D rect = area2.GetBounds();
			MoveStartingPointInternal(pos, rect);
		}

		public void MoveStartingPoint(StartingPointPosition pos)
		{
			if (this.TilingSchema == null)
			{
				return;
			}
			Rectangle2D rect = this.TilingSchema.CalculateRegionTilesArea(this, this.Area, /*cutExtraJoints*/true).GetBounds();
			MoveStartingPointInternal(pos, rect);
		}

		private void MoveStartingPointInternal(StartingPointPosition pos, Rectangle2D rect)
		{
			if (this.TilingSchema == null)
			{
				return;
			}
			// Going through the property setter invalidates the tiles.
			this.StartingPoint = GetStartingPointLocation(pos, rect);
		}

		// напротив стыка плиток в середине облицовки
		public Point2D GetMiddleJointStartingPoint()
		{
			// NaN is returned when there is no schema to define a joint.
			if (this.TilingSchema == null)
			{
				return Point2D.NaN;
			}
			var area = this.TilingSchema.CalculateRegionTilesArea(this, Area, /*cutExtraJoints*/true);
			var rect = area.GetBounds();
			var tileSize = TileSize;
			var angle = this.TileGridAngle + this.GetTileAngle();
			var ortXrotated = Vector2D.OrtX.Rotate(angle);
			var normalToOrtXrotated = ortXrotated.Normal();
			// From the center of the tile-area bounds, moves half a tile width with joints along
			// the rotated X axis and half a height along its normal, which lands on a corner
			// shared by tiles.
			var middleJoint = rect.Center + tileSize.Width / 2 * ortXrotated + tileSize.Height / 2 * normalToOrtXrotated;
			return new Point2D(middleJoint.X, middleJoint.Y);
		}

		// локация стартовой точки
		public Point2D GetStartingPointLocation(StartingPointPosition pos, Rectangle2D rect)
		{
			// Uses the rotated size without joints, so a tile centered at the result touches the
			// chosen edge of the rectangle.
			var tileSize = SizeOfRotatedTileWithoutJoints;
			double x;
			// Left is tested before Right and Bottom before Top, so a value carrying both bits of
			// an axis acts as Left or Bottom. Flags with none of these four bits, including None
			// and JointCenter, give the rectangle center. Example: MinX 0 with a rotated tile
			// width 30 and Left gives x = 15.
			if ((pos & StartingPointPosition.Left) != 0)
			{
				x = rect.MinX + tileSize.Width / 2;
			}
			else if ((pos & StartingPointPosition.Right) != 0)
			{
				x = rect.MaxX - tileSize.Width / 2;
			}
			else
			{
				x = rect.CenterX;
			}
			double y;
			if ((pos & StartingPointPosition.Bottom) != 0)
			{
				y = rect.MinY + tileSize.Height / 2;
			}
			else if ((pos & StartingPointPosition.Top) != 0)
			{
				y = rect.MaxY - tileSize.Height / 2;
			}
			else
			{
				y = rect.CenterY;
			}
			return new Point2D(x, y);
		}

		/// <summary>
		/// A change of area makes both the tile layout and the cached joint area stale.
		/// </summary>
		protected override void OnInvalidateArea()
		{
			base.OnInvalidateArea();
			InvalidateTiles();
			InvalidateJointArea();
		}

		/// <summary>
		/// Аннулирует состояние всех плиток.
		/// </summary>
		public void InvalidateTiles()
		{
			this.TileRegionsValid = false;
			RegisterInvalidatedRegionInUpdator();
		}

		/// <summary>
		/// Creates the collection if needed, then rebuilds it unless it is already valid.
		/// </summary>
		private void ValidateTiles()
		{
			if (this.m_tileRegions == null)
			{
				this.m_tileRegions = new TileRegionCollection(this);
				this.TileRegionsValid = false;
			}
			if (this.TileRegionsValid)
			{
				return;
			}
			// The valid flag is still false while the area is obtained.
			GetArea();
			//to avoid cycle
			this.TileRegionsValid = true;

			if (this.m_tileRegions == null)
			{
				this.m_tileRegions = new TileRegionCollection(this);
			}
			// DoTile fills the collection first so the decoration map is applied to finished
			// tiles. Without a schema the collection is emptied; the flag is already true, so that
			// TileRegions read returns at once.
			if (this.TilingSchema != null)
			{
				this.TilingSchema.DoTile(this);
				this.DecorationMap.Apply(this);
			}
			else
			{
				this.TileRegions.Clear();
			}
			// Runs after every rebuild, so the surface sees the new tiles.
			global::Priteza.Datamodel.Architect.Surface surface = this.Surface;
			if (surface != null)
			{
				surface.CalculateFillRegionTilesThickness(false);
			}
		}

		private bool TileRegionsValid
		{
			get { return this.m_tileRegionsValid; }
			set { this.m_tileRegionsValid = value; }
		}

		/// <summary>
		/// Drops only the tile list; it is rebuilt when next read.
		/// </summary>
		protected override void OnFreeExtraMemory()
		{
			base.OnFreeExtraMemory();
			this.m_tileRegions = null;
		}

		/// <summary>
		/// GetStartingPointLocation reads only the Left, Right, Top and Bottom bits; Center is 0,
		/// so it is the absence of those bits.
		/// </summary>
		[Flags]
		public enum StartingPointPosition
		{
			None = 0x10,
			Center = 0,
			Left = 1,
			Right = 2,
			Top = 4,
			Bottom = 8,
			TopLeft = Top | Left,
			TopRight = Top | Right,
			BottomLeft = Bottom | Left,
			BottomRight = Bottom | Right,
			JointCenter = 32,
			FromTopLeft = 64,
			HiddenUnderTiles = 128,
			LeftTiles = 256,
			LOWER_LEFT = BottomLeft,
			NEXT_TO_UPPER_LEFT = 1024,
			NEXT_TO_UPPER_RIGHT = 2048,
			RightTile = 4096,
			RightTiles = 8192,
		}

		public TiledRegionGrid Grid
		{
			get { return this.m_grid; }
		}

		/// <summary>
		/// NaN when the point is outside the area, with a tolerance of 1. Otherwise the base
		/// material thickness plus the thickness of the first tile containing the point, or of the
		/// main tile if none does; a base of 5 and a tile of 8 give 13. Reading TileRegions may
		/// re-tile.
		/// </summary>
		public override double GetThickness(Point2D point)
		{
			if (this.Area == null || !this.Area.ApproximateContains(point, 1))
			{
				return double.NaN;
			}
			double baseThickness = BuildingMaterial == null ? 0 : BuildingMaterial.GetThickness();

			foreach (TileRegion tr in this.TileRegions)
			{
				if (tr.Area.Contains(point))
				{
					return baseThickness + tr.Tile.Thickness;
				}
			}
			return baseThickness + (this.TilingSchema == null ? 0 : this.TilingSchema.MainTile.Thickness);
		}

		/// <summary>
		/// The clone starts with no tiles and a grid bound to itself; decoration entries, joint
		/// settings and schema are copied so changes to the clone do not reach the source.
		/// </summary>
		public override Region Clone()
		{
			TiledRegion result = (TiledRegion)base.Clone();
			result.m_tileRegionsValid = false;
			result.m_tileRegions = null;
			result.m_decorationMap = new global::Priteza.Datamodel.Tiling.Decoration.DecorationMap();
			foreach (var src in this.DecorationMap)
			{
				var newDecoTile = src.Clone();
				// The copied entry refers to the same decoration tile object as the source.
				newDecoTile.DecoTile = src.DecoTile;
				result.m_decorationMap.Add(newDecoTile);
			}
			result.m_grid = new TiledRegionGrid(result);
			result.m_jointSettings = this.JointSettings.Clone();
			result.m_tilingSchema = this.TilingSchema == null ? null : this.TilingSchema.Clone();
			return result;
		}

		/// <summary>
		/// Without a schema, the whole region area counts as tiled.
		/// </summary>
		public global::Priteza.Geom2D.Shapes.Area CalculateTilesArea()
		{
			if (TilingSchema != null)
			{
				return TilingSchema.CalculateRegionTilesArea(this);
			}
			return this.Area;
		}

		/// <summary>
		/// Аннулирует расчет области швов. Слудующий вызов JointArea приверт к пересчету область швов.
		/// </summary>
		private void InvalidateJointArea()
		{
			this.m_jointArea = null;
		}

		/// <summary>
		/// Рассчитывает область швов для текущего региона.
		/// Область швов будет включать в себя область швов по краю region.Area и область швов по краям дополнительных областей. Область швов дополнительных областей зависит от глубины швов, поэтому данная область будет пересчитываться при каждом изменении глубины.
		/// </summary>
		private void ValidateJointArea()
		{
			//Рассчитываем основной шов - заполнение по краям основной области.
			m_jointArea = Area.Clone();
			Architect.Surface surface = Surface;
			// With no surface or no extra areas the joint area is just a copy of the area.
			if (surface == null || surface.MainRegion.ExtraAreas.Count == 0)
			{
				return;
			}
			//Вычиатем из заполнения область шва по основному региону.
			global::Priteza.Geom2D.Shapes.Area toSubtract = new Geom2D.Shapes.Area();
			foreach (ExtraArea ea in surface.MainRegion.ExtraAreas)
			{
				toSubtract.Add(ea.Area);
			}
			//Чтобы не вычесть лишник область - от области указанных шовных областей отнимаем основной регион.
			toSubtract.Subtract(surface.MainRegion.FullArea);

			//Отнимаем подчиненные регионы.
			foreach (MainRegion subRegion in surface.MainRegion.Slaves)
			{
				toSubtract.Subtract(subRegion.FullArea);
			}

			// Отнимаем дополнительный регион
			double jointDepth = JointSettings.JointDepth;
			foreach (ExtraArea ea in surface.MainRegion.ExtraAreas)
			{
				toSubtract.Subtract(ea.GetArea(jointDepth));
			}

			//Вычитаем из области.
			m_jointArea.Subtract(toSubtract);
		}

		public global::Priteza.Geom2D.Shapes.Area JointArea
		{
			get
			{
				if (m_jointArea == null)
				{
					ValidateJointArea();
				}
				return this.m_jointArea;
			}
		}

		/// <summary>
		/// Geometry is moved by the base class; the starting point is moved without invalidation,
		/// then the grid angle is corrected by the rotation the matrix applies to the X axis, and
		/// that setter invalidates the tiles once.
		/// </summary>
		public override void Transform(AffineTransform matrix)
		{
			base.Transform(matrix);

			var newStartingPoint = matrix.Transform(StartingPoint);
			this.SetStartingPointSilent(newStartingPoint);

			var transformedOrt = matrix.Transform(Vector2D.OrtX);
			TileGridAngle += transformedOrt.GetAngle(Vector2D.OrtX);
		}

		public bool IsReversedSurface()
		{
			return IsReversedSurface(this.Surface);
		}

		public bool IsReversedSurface(Architect.Surface surface)
		{
			// False when the region is not attached to a surface.
			return surface != null && surface.Reversed;
		}

		/// <summary>
		/// Tile list, valid flag and joint area are not restored, so they are rebuilt on first use.
		/// </summary>
		protected TiledRegion(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Получаем дополнительные объекты.
			this.m_decorationMap = (global::Priteza.Datamodel.Tiling.Decoration.DecorationMap)info.GetValue("m_decorationMap", typeof(global::Priteza.Datamodel.Tiling.Decoration.DecorationMap));
			this.m_grid = (TiledRegionGrid)info.GetValue("m_grid", typeof(TiledRegionGrid));
			this.m_jointSettings = (global::Priteza.Datamodel.Tiling.JointSettings)info.GetValue("m_jointSettings", typeof(global::Priteza.Datamodel.Tiling.JointSettings));
			this.m_startingPoint = (Point2D)info.GetValue("m_startingPoint", typeof(Point2D));
			this.m_tileGridAngle = info.GetDouble("m_tileGridAngle");
			this.m_tilingSchema = (global::Priteza.Datamodel.Tiling.TilingSchema)info.GetValue("m_tilingSchema", typeof(global::Priteza.Datamodel.Tiling.TilingSchema));
		}

		/// <summary>
		/// Keys must match those read by the serialization constructor.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_decorationMap", this.m_decorationMap);
			info.AddValue("m_grid", this.m_grid);
			info.AddValue("m_jointSettings", this.m_jointSettings);
			info.AddValue("m_startingPoint", this.m_startingPoint);
			info.AddValue("m_tileGridAngle", this.m_tileGridAngle);
			info.AddValue("m_tilingSchema", this.m_tilingSchema);
		}

		protected override global::Priteza.Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable, global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict)
		{
			return new TiledRegion(this, mapDict);
		}

		/// <summary>
		/// The grid is deep cloned through mapDict, while decoration map, joint settings and schema
		/// use their own Clone; the tile list is not copied.
		/// </summary>
		protected TiledRegion(TiledRegion srcObj, IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable, global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict)
		  : base(srcObj, mapDict)
		{
			this.m_decorationMap = srcObj.m_decorationMap.Clone();
			this.m_grid = (TiledRegionGrid)srcObj.m_grid.DeepClone(mapDict);
			this.m_jointSettings = srcObj.m_jointSettings.Clone();
			this.m_startingPoint = srcObj.m_startingPoint;
			this.m_tileGridAngle = srcObj.m_tileGridAngle;
			this.m_tilingSchema = srcObj.m_tilingSchema == null ? null : srcObj.m_tilingSchema.Clone();
		}
	}
}
