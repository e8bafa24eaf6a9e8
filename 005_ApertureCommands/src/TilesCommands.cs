using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

using Material = Priteza.Datamodel.Materials.Material;
using Region = Priteza.Datamodel.Regions.Region;

namespace ApertureCommands
{
	/// <summary>
	/// Command to add borders to all free surfaces in the current room
	/// </summary>
	public sealed class ApplySkirtingCommand : Command
	{
		private readonly List<SkirtingCommand> surfacesWithBorders = new List<SkirtingCommand>();

		public ApplySkirtingCommand(string description)
			: base( description )
		{
		}

		protected override Command DoCommand()
		{
			if ( Get.CurRoom == null || Get.CurRoom.Floor == null )
				return DoNothing;

			Tile skirting = Get.ParquetSelector.CurrentSkirting;

			if ( skirting == null )
				throw new CommandException( "skirting is not selected" );

			UndoCumulativeCommand cmdBorders = new UndoCumulativeCommand( this );

			// On redo the same SkirtingCommand instances run again instead of rescanning the room,
			// so the borders come back on exactly the surfaces chosen the first time.
			if ( surfacesWithBorders.Count > 0 )
			{
				foreach ( SkirtingCommand addBordersCommand in surfacesWithBorders )
					cmdBorders.Insert( addBordersCommand.Perform() );
			}
			else
			{
				foreach ( Surface surface in Get.CurRoom.AllSurfaces )
				{
					// Vertical murals and non-planar surfaces never get skirting, nor do surfaces
					// whose lowest corner is not on the floor.
					if ( !( surface.Construction is VerticalMural ) && surface is PlaneSurface && IsCloseToFloor( surface ) )
					{
						SkirtingCommand addBordersCommand = new SkirtingCommand( "!", surface, skirting );
						surfacesWithBorders.Add( addBordersCommand );
						cmdBorders.Insert( addBordersCommand.Perform() );
					}
				}
			}

			return cmdBorders;
		}

		private bool IsCloseToFloor( Surface surface )
		{
			// These surface types never take skirting, whatever their height.
			if ( surface.Type == SurfaceType.CaissonBase || surface.Type == SurfaceType.Wall || surface.Type == SurfaceType.JobComputing || surface.Type == SurfaceType.Tortue || surface.Type == SurfaceType.Roof || surface.Type == SurfaceType.Mural || surface.Type == SurfaceType.WindowCeiling || surface.Type == SurfaceType.Stool )
				return false;

			// The minimum corner of the region bounds is projected onto the floor plane. Its
			// squared distance to that projection must be under 1.0, so a surface counts as close
			// only when that corner lies within 1 unit of the floor.
			Rectangle2D bounds = surface.MainRegion.Area.GetBounds();
			Point3D pt0 = surface.TransformTo3D( bounds.Min );
			Point2D projected = Get.CurRoom.Floor.Surface.Project( pt0 );
			Point3D floorPt0 = Get.CurRoom.Floor.Surface.TransformTo3D( projected );

			return floorPt0.DistanceSqr( pt0 ) < 1.0;
		}
	}

	/// <summary>
	/// Command for removing skirting regions
	/// </summary>
	sealed class RemoveSkirtingCommand : Command
	{
		private readonly SkirtingRegion m_skirting;

		public RemoveSkirtingCommand( string description, SkirtingRegion skirting )
			: base( description )
		{
			if ( skirting == null )
				throw new ArgumentNullException( "skirting" );

			m_skirting = skirting;
		}

		protected override Command DoCommand()
		{
			ContainerRegion parentRegion = m_skirting.ParentRegion;
			if ( parentRegion == null )
				return DoNothing;
			// The index is kept so that RestoreSkirtingCommand can put the skirting back at the
			// same position among the cosmetic regions. A skirting no longer in its parent leaves
			// nothing to undo.
			int index = parentRegion.CosmeticRegions.IndexOf( m_skirting );
			if ( index < 0 )
				return DoNothing;

			parentRegion.CosmeticRegions.RemoveAt( index );
			ChangeManager.Invalidate( parentRegion.Surface, ChangeAspect.REGIONS );
			return new RestoreSkirtingCommand( this, m_skirting, parentRegion, index );
		}

		internal Command Execute()
		{
			return DoCommand();
		}
	}

	/// <summary>
	/// Command for removing borders from selected panels
	/// </summary>
	sealed class RemoveAllSkirtingsCommand : Command
	{
		public RemoveAllSkirtingsCommand( string description )
			: base( description )
		{
		}

		protected override Command DoCommand()
		{
			if ( Get.CurRoom == null )
				return DoNothing;

			CumulativeCommand cmdRemove = new CumulativeCommand( base.Description );

			foreach ( Surface surface in Get.CurRoom.AllSurfaces )
			{
				SkirtingRegion skirting = null;
				// Only the first SkirtingRegion found on each surface is removed by this command.
				foreach ( Region region in surface.MainRegion.RegionsInHiererhy )
				{
					if ( ( skirting = region as SkirtingRegion ) != null )
						break;
				}

				if ( skirting != null )
				{
					RemoveSkirtingCommand removeBorderCommand = new RemoveSkirtingCommand( "!", skirting );
					cmdRemove.Insert( removeBorderCommand );
				}
			}

			// The removals run only here, together, and the combined undo is returned.
			return cmdRemove.InvokeWithUndo( true );
		}
	}

	/// <summary>
	/// Command for undoing removal of skirting
	/// </summary>
	sealed class RestoreSkirtingCommand : UndoCommand
	{
		private readonly SkirtingRegion m_skirting;
		private readonly ContainerRegion m_region;
		private readonly int m_indexInParent;

		public RestoreSkirtingCommand( Command command, SkirtingRegion skirting, ContainerRegion parent, int index )
			: base( command )
		{
			m_skirting = skirting;
			m_region = parent;
			m_indexInParent = index;
		}

		protected override Command DoCommand()
		{
			// This relies on the cosmetic region list being as it was right after the removal, so
			// the stored index is still valid.
			m_region.CosmeticRegions.Insert( m_indexInParent, m_skirting );
			ChangeManager.Invalidate( m_region.Surface, ChangeAspect.REGIONS );
			return base.DoCommand();
		}
	}

	/// <summary>
	/// Specialized render for tile surface - Used for tiles floors (when floor is TILING instead of parquets)
	/// </summary>
	sealed class FloorTileBoardStyle : SurfaceStyle
	{
		public FloorTileBoardStyle(FloorTileBoard board)
		{
			FloorTileBoard = board;
		}

		FloorTileBoard FloorTileBoard { get; set; }

		public override object GetStyleObject()
		{
			return FloorTileBoard;
		}

		public override LevelKind StyleKind
		{
			get { return LevelKind.FloorBoardDriven; }
		}
	}

	/// <summary>
	/// Fills a group with panelrenders for each surface having a fill region
	/// </summary>
	public sealed class MuralSurfaceStyles : SurfaceStyleMap
    {
		public MuralSurfaceStyles( Mural mural )
		{
			if ( mural == null )
				throw new ArgumentNullException( "mural" );

			foreach ( Surface surface in mural.AllSurfaces )
			{
				if ( surface.MainRegion == null )
					continue;
				// A surface is skipped only when both its full area and its area are empty.
				if ( Area.IsNullOrEmpty( surface.MainRegion.FullArea ) && Area.IsNullOrEmpty( surface.MainRegion.Area ) )
					continue;
				if ( surface.MainRegion.IsFullConnected() )
					continue;
				// Only the fill region decides the style. Type checks run from the most specific
				// board region down to a plain textured region. A fill region of another kind adds
				// no style.
				Region filledRegion = surface.MainRegion.FillRegion;
				if ( filledRegion == null )
					continue;

				WallTileBoardRegion wtb = filledRegion as WallTileBoardRegion;
				if ( wtb != null )
				{
					// Styles are keyed by surface type, so a later surface of the same type
					// replaces the style of an earlier one.
					SetStyle( surface.Type, new WallTileBoardStyle( wtb.WallTileBoard ) );
					continue;
				}

				FloorTileBoardRegion ftb = filledRegion as FloorTileBoardRegion;
				if ( ftb != null )
				{
					SetStyle( surface.Type, new FloorTileBoardStyle( ftb.FloorTileBoard ) );
					continue;
				}

				TiledRegion tiled = filledRegion as TiledRegion;
				if ( tiled != null )
				{
					SetStyle( surface.Type, new TiledSurfaceStyle( tiled.TilingSchema, tiled.StartingPoint ) );
					continue;
				}

				TexturedRegion textured = filledRegion as TexturedRegion;
				if ( textured != null )
				{
					SetStyle( surface.Type, new MaterialSurfaceStyle( textured.Material ) );
					continue;
				}
			}
		}
	}

	/// <summary>
	/// Holds the rendering data per surface type
	/// </summary>
	public class SurfaceStyleMap
	{
		public int Count()
		{
			return PanelRendersDictionary.Count;
		}

		protected void SetStyle( SurfaceType surfaceType, SurfaceStyle render )
		{
			// This adds or overwrites; one style per surface type.
			if ( PanelRendersDictionary.ContainsKey( surfaceType ) )
				PanelRendersDictionary[ surfaceType ] = render;
			else
				PanelRendersDictionary.Add( surfaceType, render );
		}

		public SurfaceStyle GetStyle( SurfaceType surfaceType )
		{
			// This returns null when no style was set for the type.
			return PanelRendersDictionary.ContainsKey( surfaceType ) ? PanelRendersDictionary[ surfaceType ] : null;
		}

		readonly Dictionary<SurfaceType, SurfaceStyle> PanelRendersDictionary = new Dictionary<SurfaceType, SurfaceStyle>();
	}

	/// <summary>
	/// Defines the base rendering data for a panel
	/// </summary>
	public abstract class SurfaceStyle
    {
		public abstract object GetStyleObject();
		public abstract LevelKind StyleKind { get; }
	}

	/// <summary>
	/// Material based renderer for panel, part of a panel cluster (panel - RoomElement)
	/// </summary>
	sealed class MaterialSurfaceStyle : SurfaceStyle
	{
		public MaterialSurfaceStyle( RegionMaterial material )
		{
			RegionMaterial = material;
		}

		private RegionMaterial RegionMaterial { get; set; }

		public override object GetStyleObject()
		{
			return RegionMaterial;
		}

		public override LevelKind StyleKind
		{
			get { return LevelKind.MaterialDriven; }
		}
	}

	/// <summary>
	/// Tiling based renderer for panel, part of a panel cluster (panel - RoomElement)
	/// </summary>
	sealed class TiledSurfaceStyle : SurfaceStyle
	{
		public TiledSurfaceStyle( TilingSchema schema, Point2D startingPoint )
		{
			TilingSchema = schema;
			StartingPoint = startingPoint;
		}

		private TilingSchema TilingSchema { get; set; }

		public Point2D StartingPoint { get; private set; }

		public override object GetStyleObject()
		{
			return TilingSchema;
		}

		public override LevelKind StyleKind
		{
			get { return LevelKind.TilingSchemaDriven; }
		}
	}

	/// <summary>
	/// Wall tile board based renderer for panel, part of a panel cluster (panel - RoomElement)
	/// </summary>
	sealed class WallTileBoardStyle : SurfaceStyle
	{
		public WallTileBoardStyle( WallTileBoard board )
		{
			WallTileBoard = board;
		}

		private WallTileBoard WallTileBoard { get; set; }

		public override object GetStyleObject()
		{
			return WallTileBoard;
		}

		public override LevelKind StyleKind
		{
			get { return LevelKind.TilingSchemaBoardDriven; }
		}
	}

	class TilingRecord
	{
		public TilingRecord( TilingSchema schema, JointSettings joint )
		{
			Schema = schema;
			JointSettings = joint;
		}

		public TilingSchema Schema { get; private set; }

		public JointSettings JointSettings { get; private set; }

		public void Update( TilingSchema schema, JointSettings joint )
		{
			Schema = schema;
			JointSettings = joint;
		}
	}

	/// <summary>
	/// Manages the material of room objects
	/// </summary>
	public sealed class RoomObjectMaterialManager
	{
		private static RoomObjectMaterialManager current = null;

		/// <summary>
		/// The instance is created lazily on first use and is then shared by every caller.
		/// </summary>
		public static RoomObjectMaterialManager Instance
		{
			get
			{
				if ( current == null )
					current = new RoomObjectMaterialManager();

				return current;
			}
		}

		/// <summary>
		/// This keeps each object's last schema and joint so that ApplyGrout can retile every
		/// object with a new grout.
		/// </summary>
		private readonly Dictionary<RoomObject, TilingRecord> tilingData = new Dictionary<RoomObject, TilingRecord>();

		/// <summary>
		/// update of all LuxElement objects with new grout
		/// </summary>
		public void ApplyGrout( Grout myGrout )
		{
			// Records whose object has no Room are skipped but stay in the map. The grout is
			// written into the stored JointSettings object itself, so the record holds the new
			// grout before Retile runs.
			foreach ( var item in tilingData )
			{
				if ( item.Key.Room == null )
					continue;
				TilingSchema schema = item.Value.Schema;
				JointSettings joint = item.Value.JointSettings;
				joint.Grout = myGrout;
				Retile( item.Key, schema, joint );
			}
		}

		/// <summary>
		/// Applies the specified schema to all materials used by the given obejct
		/// </summary>
		public void Retile( RoomObject obj, TilingSchema schema, JointSettings joint )
		{
			// A single square tile (width and height within 0.00001) or a SimpleSchema is shown by
			// recolouring one tile texture over the grout colour; every other schema is drawn out
			// as a full tiled bitmap.
			if ( ( schema.Tiles.Count == 1 && Math.Abs( schema.MainTile.Width - schema.MainTile.Height ) < 0.00001 ) || schema is SimpleSchema )
				GenerateMaterialForRoomObject( obj, schema, joint );
			else
				GenerateTileForMultiTileSchema( obj, schema, joint );
		}

		private void GenerateMaterialForRoomObject( RoomObject obj, TilingSchema schema, JointSettings joint )
		{
			Material myMaterial = null;

			foreach ( Tile myTile in schema.Tiles )
			{
				var tileMaterial = myTile.AdvancedMaterial ?? Get.MaterialsManager.CreateDefaultMaterialForTile( myTile );
				if ( tileMaterial == null )
					continue;

				myMaterial = tileMaterial;
				break;
			}

			if ( myMaterial == null )
				return;

			var materials = obj.GetMaterials();

			//generate the preview material
			Material newMaterial = generateLuxElementsPreviewMaterial( joint.Grout.RGB, myMaterial );

			//assign to all materials of the model
			foreach ( var material in materials )
				material.Assign( newMaterial );

			//save new data for lux element : Properties will be restore later with this data like when selecting multiple grout (have grout same time)
			if ( tilingData.ContainsKey( obj ) )
				tilingData[ obj ].Update( schema, joint );
			else
				tilingData.Add( obj, new TilingRecord( schema, joint ) );

			//we need to invalidate the object to update tiles inside the lux elements (to avoid problems with internal lux element)
			ChangeManager.InvalidateImmediately( obj, ChangeAspect.REGIONS );
		}

		//all tile same size
		private void GenerateTileForMultiTileSchema( RoomObject obj, TilingSchema schema, JointSettings joint )
		{
			var materials = obj.GetMaterials();

			Bitmap b = new Bitmap( 300, 300 );//size don't matter
			var gr = System.Drawing.Graphics.FromImage( b );
			PritezaGraphic2D gr2d = new PritezaGraphic2D { Graphics = gr };

			// The brush origin is aligned with the drawing's zero point so that the textures line
			// up with the tile grid.
			gr.RenderingOrigin = gr2d.TransformPoint( Point2D.Zero );

			Area a = new Area( 0, 0, 300, 300 );
			TiledRegion r = new TiledRegion( schema, joint ) { FullArea = a };
			// The tiling is centred in the 300 x 300 area, so the preview is symmetric around its
			// middle.
			r.MoveStartingPoint( TiledRegion.StartingPointPosition.Center );
			gr2d.DrawTiledRegionWithTextures( r, a, new AffineTransform(), false );


			Bitmap bitmapBump = new Bitmap( 1500, 1500 );//size don't matter
			Bitmap bitmapReflection = new Bitmap( 1500, 1500 );//size don't matter

			//material of 1 tile
			using ( Graphics gr1 = Graphics.FromImage( bitmapBump ) )
			using ( Graphics gr2 = Graphics.FromImage( bitmapReflection ) )
			{
				foreach ( TileRegion tile in r.TileRegions )
				{
					// Tiles without a bump map are skipped entirely, even when they have a
					// reflection map.
					if ( tile.Material == null ) continue;
					if ( tile.Material.BumpMap == null ) continue;

					Image tileImageBump = this.GetSourceImage( tile.Material.BumpMap );
					Image tileImageReflection = tile.Material.ReflectionMap != null ? this.GetSourceImage( tile.Material.ReflectionMap ) : null;

					Area fullArea = tile.GetFullArea();
					Point2D startingPoint = tile.TileCenter;
					Rectangle2D bounds = fullArea.GetBounds();

					if ( tileImageBump != null )
					{
						gr2d.Graphics = gr1;

						// Each map image is stretched over the tile's bounds, centred on the tile
						// centre. For example, a 100 x 50 tile centred at (150, 150) fills the
						// rectangle (100, 125, 100, 50).
						gr1.DrawImage( tileImageBump, new System.Drawing.Rectangle( (int)( startingPoint.X - bounds.Width / 2.0 ),
							(int)( startingPoint.Y - bounds.Height / 2.0 ), (int)bounds.Width, (int)bounds.Height ) );

					}

					if ( tileImageReflection != null )
					{
						gr2d.Graphics = gr2;

						gr2.DrawImage( tileImageReflection, new System.Drawing.Rectangle( (int)( startingPoint.X - bounds.Width / 2.0 ),
							(int)( startingPoint.Y - bounds.Height / 2.0 ), (int)bounds.Width, (int)bounds.Height ) );
					}
				}
			}
			Material materialTiles = new Material();
			// The copied properties come from the first used material. The drawn bitmap then
			// replaces its diffuse map.
			Material m = schema.GetUsedMaterials().FirstOrDefault();
			if ( m != null )
				materialTiles.Assign( m ); //patch patch grey texture
			materialTiles.DiffuseMap = new MemoryTextureSource( ImageUtil.GetMemoryStreamFromImage( b, ImageFormat.Bmp ) );

			//assign to all materials of the model because some models have multiple materials (ex: floor will have 2 (one for floor + one for skirting)
			foreach ( var material in materials )
				material.Assign( materialTiles );

			//save new data for lux element : Properties will be restore later with this data like when selecting multiple grout (have grout same time)
			if ( tilingData.ContainsKey( obj ) )
				tilingData[ obj ].Update( schema, joint );
			else
				tilingData.Add( obj, new TilingRecord( schema, joint ) );

			//we need to invalidate the object to update tiles inside the lux elements (to avoid problems with internal lux element)
			ChangeManager.InvalidateImmediately( obj, ChangeAspect.REGIONS );
		}

		//method to generate a material for lux element combining diffuse map from the stock and supplied color for joint
		private Material generateLuxElementsPreviewMaterial( Color jointColor, Material baseMaterial )
		{
			//check if material exists
			Image sourceImage = baseMaterial.DiffuseMap != null ? this.GetSourceImage( baseMaterial.DiffuseMap ) : null;
			// Without a readable diffuse image, a plain copy of the base material is used and the
			// grout colour is not applied.
			if ( sourceImage == null )
				return baseMaterial.Copy();

			//create and fill destination Bitmap
			int width = sourceImage.Width;
			int height = sourceImage.Height;
			Bitmap destinationImage = new Bitmap( width, height );
			using ( Graphics destinationGraphics = Graphics.FromImage( destinationImage ) )
			{
				// The grout colour fills the whole bitmap first, so it shows wherever the tile
				// texture is transparent.
				SolidBrush brush = new SolidBrush( jointColor );
				destinationGraphics.FillRectangle( brush, new System.Drawing.Rectangle( 0, 0, width, height ) );
				// The texture is drawn unscaled at the origin and clipped to its own size.
				destinationGraphics.DrawImageUnscaledAndClipped( sourceImage, new System.Drawing.Rectangle( 0, 0, width, height ) );
			}

			//generate a preview material from the just completed bitmap
			Material previewMaterial = new Material();
			previewMaterial.Assign( baseMaterial );
			previewMaterial.DiffuseMap = new MemoryTextureSource( ImageUtil.GetMemoryStreamFromImage( destinationImage, ImageFormat.Png ) );
			return previewMaterial;
		}

		//Returns the image data of the texture source, or null.
		private Image GetSourceImage( ITextureSource source )
		{
			// Any decoding failure is reported and turned into null, so callers only have to check
			// for null.
			Stream stream = source.GetStream();
			if ( stream != null )
			{
				try
				{
					Image image = ImageUtil.LoadFromEncodedStream( stream );
					return image;
				}
				catch ( Exception ex )
				{
					ErrorManager.Report( "RoomObjectMaterialManager::GetSourceImage", ex );
					return null;
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Apply custom tile scheme to all materials of the group element
	/// </summary>
	sealed class TileGroupCommand : Command
	{

		public TileGroupCommand( GroupObject group, TilingSchema schema, JointSettings joint )
			: base( CommandsStrings.TILE_ELEMENT )
		{
			Group = group;
			TilingSchema = schema;
			JointSettings = joint;
		}

		private GroupObject Group { get; set; }


		private TilingSchema TilingSchema { get; set; }


		private JointSettings JointSettings { get; set; }

		protected override Command DoCommand()
		{
			if ( Group.RoomObjects.Count == 0 )
				return DoNothing;

			var luxElement = Group.RoomObjects.First();
			// Only groups whose first object has the brand "Lux Elements" are retiled, and only
			// that first object. The change goes straight to the material manager and returns
			// DoNothing, so it adds no undo step.
			if ( luxElement.Brand != "Lux Elements" )
				return DoNothing;

			RoomObjectMaterialManager.Instance.Retile( luxElement, TilingSchema, JointSettings );

			return DoNothing;
		}
	}

	sealed class ApplyWallBoardStyleCommand : Command
	{

		public ApplyWallBoardStyleCommand( WallTileBoardRegion wtbRegion )
			: base( CommandsStrings.APPLY_WALLBOARD_STYLE_TO_ALL )
		{
			WTBRegion = wtbRegion;
		}

		private WallTileBoardRegion WTBRegion { get; }

		protected override Command DoCommand()
		{
			Room myRoom = WTBRegion.Surface.Room;
			if ( myRoom == null )
				return DoNothing;

			// The source board is synchronised before it is cloned, so every copy starts from its
			// current layout.
			WTBRegion.EnsureBoardSynchronized();

			bool isFillRegion = WTBRegion.IsFillRegion;

			var boardRegions = new List<WallTileBoardRegion>();

			foreach ( Surface surface in myRoom.AllSurfaces )
			{
				// A fill region is copied only to the fill regions of other surfaces. A non-fill
				// region is copied to every other board region in the room, fill regions included.
				if ( isFillRegion )
				{
					// If currently being selected region is a fill region, then
					// we want to apply the styles on all fill regions.
					if ( WTBRegion.Surface != surface )
					{
						if ( surface.MainRegion.FillRegion is WallTileBoardRegion wtb )
							boardRegions.Add( wtb );
					}
				}
				else
				{
					// Every non-fill tiled board region is a candidate for new styles
					boardRegions.AddRange( surface.MainRegion.RegionsInHiererhy.OfType<WallTileBoardRegion>().Where( boardRegion => boardRegion != WTBRegion ) );
				}
			}

			var oldBoards = new Dictionary<WallTileBoardRegion, WallTileBoard>();

			WallTileBoard fromBoard = WTBRegion.WallTileBoard;

			//replace each board by a clone of the source board
			foreach ( WallTileBoardRegion boardRegion in boardRegions )
			{
				// Each region's previous board is stored so the undo can put it back. Every region
				// receives its own clone, so editing one board later does not change the others.
				oldBoards.Add( boardRegion, boardRegion.WallTileBoard );

				boardRegion.WallTileBoard = fromBoard.Clone();
				boardRegion.CreateRegionsForced();

				ChangeManager.Invalidate( boardRegion.Surface, ChangeAspect.REGIONS );
			}

			// When no other board matched, nothing changes and no undo is recorded.
			return oldBoards.Any() ? new ChangedBoardsUndoCommand( this, oldBoards ) : DoNothing;
		}
	}
}
