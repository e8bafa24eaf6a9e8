namespace ApertureCommands {
	using Priteza.Framework.Command;
	using Priteza.Datamodel.Architect;
	using Priteza.Datamodel.Architect.Apertures;
	using Priteza.Datamodel.Tiling;
	using Priteza.Datamodel.Regions;
    using Priteza.Geom2D;

    internal partial class SurfaceTilingBase : Command
	{
		protected Surface surface;
		protected TilingSchema tilingSchema;
		/// <summary>
		/// Set only by the three-argument constructor; otherwise it keeps its default value.
		/// </summary>
		private Point2D toP0;
		public bool IsCumulative;
		public bool IsSilent;

		public SurfaceTilingBase(Surface surface, TilingSchema tilingSchema) {
			this.surface = surface;
			this.tilingSchema = tilingSchema;
		}

		public SurfaceTilingBase(Surface surface, TilingSchema tilingSchema, Point2D toP0)
			: this(surface, tilingSchema) {
			this.toP0 = toP0;
		}

		protected Surface Surface {
			get { return this.surface; }
			set { this.surface = value; }
		}

		protected TilingSchema TilingSchema {
			get { return this.tilingSchema; }
			set { this.tilingSchema = value; }
		}

		internal Command Execute() {
			return this.DoCommand();
		}

		/// <summary>
		/// Tiles the fill of the surface with the schema, the grid starting at the given point
		/// (a NaN point starts it at the lower left). Faces of a half aperture that creates no
		/// sides are left alone.
		/// </summary>
		protected override Command DoCommand() {
			if (this.surface == null || this.tilingSchema == null || !this.IsTileOnRoomFace(this.surface))
				return DoNothing;
			Region fillRegion = this.surface.MainRegion?.FillRegion;
			if (fillRegion == null)
				return DoNothing;
			TileRegionCommand command = new TileRegionCommand(this.Description, fillRegion, this.tilingSchema, double.NaN, this.toP0,
				TiledRegion.StartingPointPosition.BottomLeft, null) { AutoCreate = false };
			return command.ExecuteCommand();
		}

		/// <summary>
		/// Surfaces outside a half aperture always count as room faces; inside one, they count only
		/// when the aperture creates sides.
		/// </summary>
		private bool IsTileOnRoomFace(Surface surface) {
			if (!( surface.Construction is HalfAperture ))
				return true;
			var halfAperture = ( HalfAperture )surface.Construction;
			if (halfAperture.Aperture.CreateSides == false)
				return false;
			return true;
		}
	}
}
