/*
 * Undo commands for moving half-apertures, removing or hiding draft elements, restoring a
 * selection and editing dimensions, plus helpers for tile layout. DimensionCommand and
 * DimensionValueCommand form a template: DoCommand calls ApplyToDimension, and the value variant
 * invalidates after each ApplyWithValue. TileReuseAligner takes worktop tile-reuse results and
 * rebuilds tiled regions or rotates mural material so that the tile grid follows each reused
 * piece. BiggerTilesStrategy is a face filter that shifts tiled regions so cuts are split between
 * both edges. TileStartingPointComparer ranks tiling start points by the criterion in the current
 * user settings.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.WorktopTileReuseCalculator;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Region = Priteza.Datamodel.Regions.Region;

namespace ApertureCommands
{
	/// <summary>
	/// Re-applies a half-aperture's position after its faces have been reattached, and also handles
	/// the opposite half when there is one.
	/// </summary>
	internal class HalfApertureMoveCommand : UndoCommand
	{
		private HalfAperture halfAperture;

		private HalfAperture oppositeHalfAperture;

		private LightConstruction construction;

		private LightConstruction oppositeConstruction;

		private Point2D originalLocation;

		/// <summary>
		/// originalLocation is the reference point that the translation is measured from;
		/// oppositeHalfAperture may be null, and oppositeConstruction is only used when it is not.
		/// </summary>
		public HalfApertureMoveCommand(Command undoCommand, HalfAperture halfAperture, LightConstruction construction, HalfAperture oppositeHalfAperture, LightConstruction oppositeConstruction, Point2D originalLocation)
			: base(undoCommand)
		{
			this.halfAperture = halfAperture;
			this.oppositeHalfAperture = oppositeHalfAperture;
			this.construction = construction;
			this.oppositeConstruction = oppositeConstruction;
			this.originalLocation = originalLocation;
		}

		protected override Command DoCommand()
		{
			// Faces are reattached before any geometry is read, because the front-half branch
			// reads Face.Length.
			LightApertureCommand.ReattachFaces(this.halfAperture, this.construction);
			if (this.oppositeHalfAperture != null)
			{
				LightApertureCommand.ReattachFaces(this.oppositeHalfAperture, this.oppositeConstruction);
			}
			Aperture aperture = this.halfAperture.Aperture;
			AffineTransform affineTransform = new AffineTransform();
			// Front halves measure from the far end of their face. For example, a face length of
			// 4000, width 900 and Location.X 1000 give an X offset of 2100. Back halves use the
			// construction's offset from originalLocation. A half that is neither front nor back
			// keeps the default-constructed transform.
			if (this.halfAperture.IsFrontHalf)
			{
				affineTransform = AffineTransform.GetTranslateInstance(this.halfAperture.Face.Length - this.halfAperture.Width - this.halfAperture.Location.X, this.halfAperture.Location.Y - this.originalLocation.Y);
			}
			else if (this.halfAperture.IsBackHalf)
			{
				affineTransform = AffineTransform.GetTranslateInstance(this.construction.Location.X - this.originalLocation.X, this.construction.Location.Y - this.originalLocation.Y);
			}
			aperture.Transform(affineTransform, true);
			// The aperture's size is taken from the construction: Width becomes the aperture width
			// and Thickness becomes its height.
			aperture._SetWidth(this.construction.Width);
			aperture._SetHeight(this.construction.Thickness);
			// Distance and mounting height are copied from the same translation offsets that were
			// just applied to the aperture.
			aperture._SetDistance(affineTransform.OffsetX);
			aperture._SetMountingHeight(affineTransform.OffsetY);
			ChangeManager.Invalidate(aperture, ChangeAspect.Appearance | ChangeAspect.Size);
			return base.DoCommand();
		}
	}

	/// <summary>
	/// Only undo is overridden: undoing takes the added draft element out of the document again.
	/// </summary>
	public class DraftElementRemoveCommand : UndoCommand
	{
		private DraftElement addedElement;

		private DraftElement previousElement;

		private DraftElement AddedElement
		{
			get
			{
				return this.addedElement;
			}
		}

		private DraftElement PreviousElement
		{
			get
			{
				return this.previousElement;
			}
		}

		public DraftElementRemoveCommand(Command undoCommand, DraftElement previousElement, DraftElement addedElement)
			: base(undoCommand)
		{
			this.previousElement = previousElement;
			this.addedElement = addedElement;
		}

		/// <summary>
		/// The element is deselected before it is removed from the collection. The current draft
		/// element is restored only when a previous one was recorded, so a null previous element
		/// leaves the current element unchanged.
		/// </summary>
		protected override void DoUndo()
		{
			this.AddedElement.Document.DraftElements.Deselect(this.AddedElement);
			Get.Document.DraftElements.Remove(this.AddedElement);
			ChangeManager.Invalidate(this.AddedElement, ChangeAspect.Visibility | ChangeAspect.Construction);
			if (this.PreviousElement != null)
			{
				Get.Document.CurrentDraftElement = this.PreviousElement;
			}
		}
	}

	/// <summary>
	/// Holds one draft element for an IndexedCommand; a null element is rejected at construction.
	/// </summary>
	public class DraftElementFlagCommand : IndexedCommand
	{
		private DraftElement draftElement;

		private bool changeDimensionType;

		private DraftElement DraftElement
		{
			get
			{
				return this.draftElement;
			}
		}

		private bool ChangeDimensionType
		{
			get
			{
				return this.changeDimensionType;
			}
			set
			{
				this.changeDimensionType = value;
			}
		}

		public DraftElementFlagCommand(Command undoCommand, DraftElement draftElement, int dimensionPointIndex, bool forceArrowsReorientationToNewDimensionPointPosition)
			: base(undoCommand, dimensionPointIndex, forceArrowsReorientationToNewDimensionPointPosition)
		{
			if (draftElement == null)
			{
				throw new ArgumentNullException("draftElement");
			}
			this.draftElement = draftElement;
		}

		public DraftElementFlagCommand(Command undoCommand, DraftElement draftElement, int dimensionPointIndex, bool forceArrowsReorientationToNewDimensionPointPosition, bool changeDimensionType)
			: this(undoCommand, draftElement, dimensionPointIndex, forceArrowsReorientationToNewDimensionPointPosition)
		{
			this.ChangeDimensionType = changeDimensionType;
		}
	}

	/// <summary>
	/// Stores a collection of elements and a draft element for the base UndoCommand; no behaviour
	/// of its own is added.
	/// </summary>
	public class DraftElementCollectionCommand : UndoCommand
	{
		private ICollection elements;

		private DraftElement draftElement;

		private ICollection Elements
		{
			get
			{
				return this.elements;
			}
		}

		private DraftElement DraftElement
		{
			get
			{
				return this.draftElement;
			}
		}

		public DraftElementCollectionCommand(Command undoCommand, ICollection elements, DraftElement draftElement)
			: base(undoCommand)
		{
			this.elements = elements;
			this.draftElement = draftElement;
		}
	}

	/// <summary>
	/// Restores a saved SelectionState when executed. It is marked not Considerable, so it only
	/// carries selection state alongside other commands.
	/// </summary>
	internal class ActionUndoCommand : UndoCommand
	{
		private SelectionState state;

		private SelectionState State
		{
			get
			{
				return this.state;
			}
			set
			{
				this.state = value;
			}
		}

		public ActionUndoCommand(Command undoCommand, SelectionState state)
			: base(undoCommand)
		{
			this.State = state;
			base.Considerable = false;
		}

		/// <summary>
		/// The selection is restored before the base command runs.
		/// </summary>
		protected override Command DoCommand()
		{
			this.State.Restore();
			return base.DoCommand();
		}
	}

	/// <summary>
	/// Sets the dimension's font colour and its extension line colour together in one command.
	/// </summary>
	internal class DimensionFontColorCommand : DimensionCommand
	{
		private Color fontColor;

		private Color FontColor
		{
			get
			{
				return this.fontColor;
			}
			set
			{
				this.fontColor = value;
			}
		}

		private Color ExtensionLineColor
		{
			get;
			set;
		}

		public DimensionFontColorCommand(Dimension dimension, Color fontColor, Color extensionLineColor)
			: base(dimension)
		{
			this.FontColor = fontColor;
			this.ExtensionLineColor = extensionLineColor;
		}

		protected override void ApplyToDimension(Dimension dimension)
		{
			dimension.FontData.Color = this.FontColor;
			dimension.ExtensionLineColor = this.ExtensionLineColor;
			ChangeManager.Invalidate(dimension, ChangeAspect.Size);
		}
	}

	internal class DimensionFontNameCommand : DimensionCommand
	{
		private string fontName;

		private string FontName
		{
			get
			{
				return this.fontName;
			}
			set
			{
				this.fontName = value;
			}
		}

		public DimensionFontNameCommand(Dimension dimension, string fontName)
			: base(dimension)
		{
			this.FontName = fontName;
		}

		protected override void ApplyToDimension(Dimension dimension)
		{
			dimension.FontData.Name = this.FontName;
			ChangeManager.Invalidate(dimension, ChangeAspect.Appearance | ChangeAspect.Size);
		}
	}

	/// <summary>
	/// Only assigns FontData.Size; the invalidation comes from
	/// DimensionValueCommand.ApplyToDimension.
	/// </summary>
	internal class DimensionFontSizeCommand : DimensionValueCommand
	{
		public DimensionFontSizeCommand(Dimension dimension, double fontSize)
			: base(dimension, fontSize)
		{
		}

		protected override void ApplyWithValue(Dimension dimension, double value)
		{
			dimension.FontData.Size = value;
		}
	}

	/// <summary>
	/// Base class for dimension edits that are not chained to an undo command (base receives null).
	/// Subclasses supply ApplyToDimension, and DoCommand runs it on the stored dimension.
	/// </summary>
	internal abstract class DimensionCommand : UndoCommand
	{
		private Dimension dimension;

		private Dimension TargetDimension
		{
			get
			{
				return this.dimension;
			}
			set
			{
				this.dimension = value;
			}
		}

		protected DimensionCommand(Dimension dimension)
			: base(null)
		{
			this.TargetDimension = dimension;
		}

		/// <summary>
		/// The change is applied directly, and Command.DoNothing is returned in place of the base
		/// result.
		/// </summary>
		protected override Command DoCommand()
		{
			this.ApplyToDimension(this.TargetDimension);
			return Command.DoNothing;
		}

		protected abstract void ApplyToDimension(Dimension dimension);
	}

	/// <summary>
	/// Adds a single double value to DimensionCommand. Subclasses apply it in ApplyWithValue, and
	/// this class then invalidates Appearance and Size, so subclasses need not invalidate.
	/// </summary>
	internal abstract class DimensionValueCommand : DimensionCommand
	{
		/// <summary>
		/// Starts as NaN but is always overwritten by the constructor.
		/// </summary>
		private double newValue = double.NaN;

		protected double Value
		{
			get
			{
				return this.newValue;
			}
			set
			{
				this.newValue = value;
			}
		}

		protected DimensionValueCommand(Dimension dimension, double value)
			: base(dimension)
		{
			this.Value = value;
		}

		protected override void ApplyToDimension(Dimension dimension)
		{
			this.ApplyWithValue(dimension, this.Value);
			ChangeManager.Invalidate(dimension, ChangeAspect.Appearance | ChangeAspect.Size);
		}

		protected abstract void ApplyWithValue(Dimension dimension, double value);
	}

	/// <summary>
	/// Moves a dimension's control point and changes its shift in one step.
	/// </summary>
	internal class DimensionControlPointCommand : DimensionValueCommand
	{
		private readonly Point2D controlPoint;

		private readonly bool shiftMode;

		public DimensionControlPointCommand(Dimension dimension, double shift, Point2D controlPoint, bool shiftMode)
			: base(dimension, shift)
		{
			this.controlPoint = controlPoint;
			this.shiftMode = shiftMode;
		}

		/// <summary>
		/// The control point is assigned before ModifyShift runs, so the shift is computed against
		/// the new point.
		/// </summary>
		protected override void ApplyWithValue(Dimension dimension, double value)
		{
			dimension.ControlPoint = this.controlPoint;
			dimension.ModifyShift(value, this.shiftMode);
		}
	}

	internal class DimensionTextCommand : DimensionCommand
	{
		/// <summary>
		/// -1 means no chain element was given, so the text goes to the dimension as a whole.
		/// </summary>
		private int chainElementIndex = -1;

		private string text;

		private string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}

		public DimensionTextCommand(Dimension dimension, string text)
			: base(dimension)
		{
			this.Text = text;
		}

		public DimensionTextCommand(Dimension dimension, string text, int chainElementIndex)
			: this(dimension, text)
		{
			this.chainElementIndex = chainElementIndex;
		}

		protected override void ApplyToDimension(Dimension dimension)
		{
			// A chain index is used only when the dimension really is a ChainDimension; in every
			// other case the dimension is cast to SimpleDimension.
			if (this.chainElementIndex != -1 && dimension is ChainDimension)
			{
				((ChainDimension)dimension).GetChainElement(this.chainElementIndex).Text = this.Text;
			}
			else
			{
				((SimpleDimension)dimension).Text = this.Text;
			}
			ChangeManager.Invalidate(dimension, ChangeAspect.Size);
		}
	}

	/// <summary>
	/// On undo, sets a draft element's visibility to the stored value and can reselect the element.
	/// </summary>
	internal class DraftElementVisibilityCommand : UndoCommand
	{
		private readonly bool selectOnUndo;

		private DraftElement DraftElement
		{
			get;
			set;
		}

		private bool Visibility
		{
			get;
			set;
		}

		public DraftElementVisibilityCommand(Command undoCommand, DraftElement draftElement, bool visibility, bool selectOnUndo)
			: base(undoCommand)
		{
			this.DraftElement = draftElement;
			this.Visibility = visibility;
			this.selectOnUndo = selectOnUndo;
		}

		protected override void DoUndo()
		{
			this.DraftElement.Visible = this.Visibility;
			// Selection happens after the visibility change, so that a newly shown element can be
			// selected.
			if (this.selectOnUndo)
			{
				this.DraftElement.Document.DraftElements.Select(this.DraftElement);
			}
			ChangeManager.Invalidate(this.DraftElement, ChangeAspect.Size);
		}
	}

	/// <summary>
	/// Base for commands that target one dimension point by index, together with a flag that forces
	/// arrows to reorient.
	/// </summary>
	public abstract class IndexedCommand : UndoCommand
	{
		private int index;

		private bool flag;

		protected int Index
		{
			get
			{
				return this.index;
			}
		}

		protected bool Flag
		{
			get
			{
				return this.flag;
			}
		}

		public IndexedCommand(Command undoCommand, int dimensionPointIndex, bool forceArrowsReorientationToNewDimensionPointPosition)
			: base(undoCommand)
		{
			// Only negative indexes are rejected; zero is accepted.
			if (dimensionPointIndex < 0)
			{
				throw new ArgumentOutOfRangeException("index must be > 0");
			}
			this.index = dimensionPointIndex;
			this.flag = forceArrowsReorientationToNewDimensionPointPosition;
		}
	}

	public class TileReuseAligner
	{
		/// <summary>
		/// Applies each reuse entry in turn. Main items rebuild their tiled region, or rotate and
		/// offset a mural's texture map; main free offcuts do the same for their acceptor region. A
		/// single ChangeManager.PerformUpdate runs at the end, after all invalidations.
		/// </summary>
		public static void ApplyReuseData(Priteza.Datamodel.Tiles.Tile tile, List<TileReuseDataHorizontal> reuseDataList)
		{
			// One schema is built here and shared by every entry; ReplaceTiledRegion clones it for
			// each new region.
			SimpleSchema simpleSchema = new SimpleSchema(tile);
			simpleSchema.TilesOrientation = TilesOrientationPattern.TilesAlongWidth;
			// The tile's long side is put on X to match TilesAlongWidth. For example, a 300x600
			// tile gives longSide 600, shortSide 300 and a centre of (300,150).
			bool isPortrait = tile.Width < tile.Height;
			double longSide = ((isPortrait ? tile.Height : tile.Width));
			double shortSide = ((isPortrait ? tile.Width : tile.Height));
			foreach (TileReuseDataHorizontal reuseData in reuseDataList)
			{
				double tileAngle = reuseData.TileAngle;
				if (reuseData.IsMainItem)
				{
					TiledRegion tiledRegion = reuseData.TileRegion.TiledRegion;
					// The tile centre is mapped from the tile's frame to surface coordinates with
					// the inverse of the reuse transform, and becomes the new grid's starting
					// point.
					Point2D tileCenter = new Point2D(longSide / 2.0, shortSide / 2.0);
					AffineTransform inverse = reuseData.Transform.Inverse;
					Point2D surfaceTileCenter = inverse.Transform(tileCenter);
					double gridAngle = GetTileGridAngle((VisibleRegion)tiledRegion, inverse, tileAngle);
					if (tiledRegion != null)
					{
						TiledRegion newTiledRegion = ReplaceTiledRegion(tiledRegion, gridAngle, surfaceTileCenter, simpleSchema);
						reuseData.TileRegion.TiledRegion = newTiledRegion;
					}
					else if (reuseData.TexturedRegion != null)
					{
						// When there is no tiled region, a textured countertop mural is used
						// instead: its material is rotated and the texture map is moved to the
						// surface origin of the tile.
						Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction.AdvancedCounterTopMural advancedCounterTopMural = reuseData.TexturedRegion.Surface.Construction as Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction.AdvancedCounterTopMural;
						if (advancedCounterTopMural != null)
						{
							Point2D surfaceOrigin = inverse.Transform(Point2D.Zero);
							gridAngle = GetTileGridAngle(reuseData.TexturedRegion, inverse, tileAngle);
							RotateMaterial(advancedCounterTopMural, gridAngle, tile);
							advancedCounterTopMural.MapTranslationX = surfaceOrigin.X;
							advancedCounterTopMural.MapTranslationY = surfaceOrigin.Y;
							ChangeManager.Invalidate(advancedCounterTopMural, ChangeAspect.Appearance | ChangeAspect.Size);
						}
					}
				}
				// Offcuts are handled for every entry, including non-main ones; only a main
				// FreeTileOffcut with an acceptor region changes anything.
				for (int index = 0; index < reuseData.Offcuts.Count; index++)
				{
					double offcutGridAngle = 0.0;
					TileOffcut tileOffcut = reuseData.Offcuts[index];
					if (tileOffcut.AcceptorRegion != null)
					{
						TiledRegion acceptorTiledRegion = tileOffcut.AcceptorRegion.TiledRegion;
						FreeTileOffcut freeTileOffcut = tileOffcut as FreeTileOffcut;
						if (freeTileOffcut != null && freeTileOffcut.IsMain)
						{
							// The offcut's own angle replaces the entry's angle for this offcut's
							// calculation.
							tileAngle = freeTileOffcut.TileAngle;
							Point2D offcutTileCenter = new Point2D(longSide / 2.0, shortSide / 2.0);
							AffineTransform offcutInverse = freeTileOffcut.Transform.Inverse;
							Point2D surfaceOffcutCenter = offcutInverse.Transform(offcutTileCenter);
							if (acceptorTiledRegion != null)
							{
								offcutGridAngle = GetTileGridAngle(acceptorTiledRegion, offcutInverse, tileAngle);
								TiledRegion newAcceptorTiledRegion = ReplaceTiledRegion(acceptorTiledRegion, offcutGridAngle, surfaceOffcutCenter, simpleSchema);
								tileOffcut.AcceptorRegion.TiledRegion = newAcceptorTiledRegion;
							}
							else if (freeTileOffcut.TexturedRegion != null)
							{
								offcutGridAngle = GetTileGridAngle(freeTileOffcut.TexturedRegion, offcutInverse, tileAngle);
								Point2D offcutSurfaceOrigin = offcutInverse.Transform(Point2D.Zero);
								Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction.AdvancedCounterTopMural advancedCounterTopMural2 = freeTileOffcut.TexturedRegion.Surface.Construction as Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction.AdvancedCounterTopMural;
								if (advancedCounterTopMural2 != null)
								{
									RotateMaterial(advancedCounterTopMural2, offcutGridAngle, tile);
									advancedCounterTopMural2.MapTranslationX = offcutSurfaceOrigin.X;
									advancedCounterTopMural2.MapTranslationY = offcutSurfaceOrigin.Y;
									ChangeManager.Invalidate(advancedCounterTopMural2, ChangeAspect.Appearance | ChangeAspect.Size);
								}
							}
						}
					}
				}
			}
			// All invalidations from the loop are flushed here in one update.
			ChangeManager.PerformUpdate();
		}

		private static void RotateMaterial(Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction.AdvancedCounterTopMural mural, double angle, Priteza.Datamodel.Tiles.Tile tile = null)
		{
			TransformHelperCalculator.RotateMaterial(mural, angle, tile);
		}

		/// <summary>
		/// Returns tileAngle when there is no region and 0 for non-planar surfaces. Horizontal
		/// planes, whose normal is within 0.001 of Z, use GetHorizontalTileGridAngle. Other planes
		/// subtract the rotation of the X axis under the transform: a transform rotating X by 30°
		/// with tileAngle 0 gives -30°.
		/// </summary>
		private static double GetTileGridAngle(VisibleRegion region, AffineTransform transform, double tileAngle)
		{
			double gridAngle = 0.0;
			if (region == null)
			{
				return tileAngle;
			}
			PlaneSurface planeSurface = region.Surface as PlaneSurface;
			if (planeSurface == null)
			{
				return gridAngle;
			}
			if (planeSurface.GlobalPlane.Normal.Equals(Vector3D.OrtZ, 0.001))
			{
				gridAngle = GetHorizontalTileGridAngle(region, transform, planeSurface, tileAngle);
			}
			else
			{
				Vector2D rotatedAxis = transform.Transform(Vector2D.OrtX);
				double angle = Vector2D.OrtX.GetAngle(rotatedAxis);
				gridAngle = 0.0 - angle + tileAngle;
			}

            return gridAngle;
		}

		/// <summary>
		/// Picks a reference X direction for the region, takes tileAngle minus the transform's
		/// rotation of X, and adds π when the reference points against world X.
		/// </summary>
		private static double GetHorizontalTileGridAngle(VisibleRegion region, AffineTransform transform, PlaneSurface surface, double tileAngle)
		{
			if (region == null)
			{
				return 0.0;
			}
			Vector2D vector2D = Vector2D.OrtX;
			// A cosmetic region with its own shape uses its construction's X axis. If that
			// construction's size differs from the region bounds by more than 1 in width or
			// height, the surface construction's axis is used instead.
			if (region.ConstructionShape != null && region != surface.MainRegion.FillRegion)
			{
				LightConstruction lightConstruction = RegionHelpers.BuildVisibleRegionConstruction(region);
				vector2D = lightConstruction.OrtX;
				Rectangle2D bounds = (region.FullArea ?? region.Area).GetBounds();
				if (Math.Abs(bounds.Width - lightConstruction.Width) > 1.0 || Math.Abs(bounds.Height - lightConstruction.Height) > 1.0)
				{
					vector2D = surface.Construction.GetMatrix2D().Transform(Vector2D.OrtX);
				}
			}
			else if (region == surface.MainRegion.FillRegion && Priteza.Geom2D.Shapes.Tools.AreaTools.SeparateArea(region.Area).Count > 1)
			{
				// A main fill region that splits into more than one separate area uses a reversed
				// reference axis.
				vector2D = -Vector2D.OrtX;
			}
			Vector2D vector2D2 = transform.Transform(Vector2D.OrtX);
			double angle = Vector2D.OrtX.GetAngle(vector2D2);
			angle = 0.0 - angle + tileAngle;
			// A negative dot product means the reference axis points against world X, so the grid
			// is turned half a turn.
			if (vector2D * Vector2D.OrtX < 0.0)
			{
				angle += Math.PI;
			}
			return angle;
		}

		/// <summary>
		/// Builds a new TiledRegion with a cloned schema, the old joint settings, region type,
		/// shape, angle and starting point, and puts it in the old one's place. Returns null when
		/// the parent is not a FilledRegion or the region is not found among the cosmetic regions.
		/// </summary>
		private static TiledRegion ReplaceTiledRegion(TiledRegion region, double tileGridAngle, Point2D startingPoint, TilingSchema schema)
		{
			FilledRegion filledRegion = region.ParentRegion as FilledRegion;
			if (filledRegion == null)
			{
				return null;
			}
			JointSettings jointSettings = region.JointSettings;
			TiledRegion tiledRegion = new TiledRegion(schema.Clone(), jointSettings);
			tiledRegion.RegionType = region.RegionType;
			LightConstruction lightConstruction = RegionHelpers.BuildVisibleRegionConstruction(region);
			tiledRegion.ConstructionShape = lightConstruction.GetConstruction();
			tiledRegion.AllocationType = RegionAllocationTypes.Auto | RegionAllocationTypes.Program | RegionAllocationTypes.Tiling;
			tiledRegion.TileGridAngle = tileGridAngle;
			// For the main fill region, each slave main region gets its own fresh tiled region
			// with cloned schema and joint settings, so no schema instance is shared between
			// regions.
			if (region == filledRegion.FillRegion)
			{
				filledRegion.FillRegion = tiledRegion;
				foreach (MainRegion slave in filledRegion.Surface.MainRegion.Slaves)
				{
					slave.FillRegion = new TiledRegion(schema.Clone(), tiledRegion.JointSettings.Clone());
				}
			}
			else
			{
				// A cosmetic region is inserted at the old index before the old one is removed, so
				// the order of cosmetic regions is kept.
				int index = filledRegion.CosmeticRegions.IndexOf(region);
				if (index == -1)
				{
					return null;
				}
				tiledRegion.FullArea = region.FullArea.Clone();
				filledRegion.CosmeticRegions.Insert(index, tiledRegion);
				filledRegion.CosmeticRegions.Remove(region);
			}
			// The starting point is set only after the region has been attached.
			tiledRegion.StartingPoint = startingPoint;
			ChangeManager.Invalidate(filledRegion.Surface, ChangeAspect.Construction);
			return tiledRegion;
		}
	}

	/// <summary>
	/// Face filter that shifts the tile grid of each tiled region so that leftover width is split
	/// between both edges.
	/// </summary>
	public sealed class BiggerTilesStrategy : IFaceFilter
	{
		private bool useLargeTiles;

		private const double Tolerance = 0.0001;

		/// <summary>
		/// A single list is reused and returned by both FilterFaces and SelectFaces, so each call
		/// clears what the previous call returned.
		/// </summary>
		private List<ConstructionFace> processedFaces = new List<ConstructionFace>();

		private readonly List<Region> excludedRegions = new List<Region>();

		private List<ConstructionFace> excludedFaces;

		/// <summary>
		/// Walks the room's wall faces. The given excluded-region list is copied, but excludedFaces
		/// keeps a reference to the caller's list. Returns null for a null room.
		/// </summary>
		public List<ConstructionFace> FilterFaces(Room room, List<ConstructionFace> excludedFaces, List<Region> excludedRegions = null)
		{
			this.excludedFaces = excludedFaces;
			this.processedFaces.Clear();
			if (room == null)
			{
				return null;
			}
			this.excludedRegions.Clear();
			if (excludedRegions != null)
			{
				this.excludedRegions.AddRange(excludedRegions);
			}
			this.CollectWallFaces(room);
			return this.processedFaces;
		}

		/// <summary>
		/// Walks the room's mural faces. excludedRegions is not reset here and keeps the contents
		/// from the last FilterFaces or Reset call.
		/// </summary>
		public List<ConstructionFace> SelectFaces(Room room, List<ConstructionFace> excludedFaces)
		{
			this.excludedFaces = excludedFaces;
			this.processedFaces.Clear();
			if (room == null)
			{
				return null;
			}
			this.CollectMuralFaces(room);
			return this.processedFaces;
		}

		private void CollectMuralFaces(Room room)
		{
			foreach (Priteza.Datamodel.Architect.Murals.Mural mural in room.Murals)
			{
				foreach (ConstructionFace face in mural.Faces)
				{
					this.ProcessFace(face);
				}
			}
		}

		private void CollectWallFaces(Room room)
		{
			foreach (ConstructionFace wallFace in room.WallFaces)
			{
				this.ProcessFace(wallFace);
			}
		}

		/// <summary>
		/// Regions are skipped when they are not tiled, when they are excluded directly or through
		/// their parent, or when they are empty and the face has already been processed. If the
		/// tile size cannot be read, the face's remaining regions are not processed.
		/// </summary>
		private void ProcessFace(ConstructionFace face)
		{
			if (this.excludedFaces.Contains(face))
			{
				return;
			}
			foreach (Region item in face.Surface.MainRegion.RegionsInHiererhy)
			{
				TiledRegion tiledRegion = item as TiledRegion;
				if (tiledRegion == null || (tiledRegion.Area.IsEmpty() && this.processedFaces.Contains(face)) || this.excludedRegions.Contains(item) || this.excludedRegions.Contains(item.ParentRegion))
				{
					continue;
				}
				if (!TiledRegionTools.TryGetTileSize(tiledRegion, out double tileWidth, out double tileHeight))
				{
					break;
				}
				Point2D point2D = Point2D.Zero;
				Rectangle2D bounds = tiledRegion.CalculateTilesArea().GetBounds();
				// A remainder within Tolerance of 0 or of a whole tile means the width fits
				// exactly, and the grid starts half a tile in.
				double widthRemainder = bounds.Width % tileWidth;
				if (widthRemainder < Tolerance || Math.Abs(widthRemainder - tileWidth) < Tolerance)
				{
					point2D.X = tileWidth / 2.0;
				}
				else
				{
					// Otherwise the remainder and one tile are split evenly. For example, width
					// 1000 with tile 300 gives remainder 100, so X = (100+300)/2 + 150 = 350,
					// relative to bounds.X.
					point2D.X = (bounds.Width % tileWidth + tileWidth) / 2.0 + tileWidth / 2.0;
				}
				point2D.X += bounds.X;
				// The computed X is passed as the alignment position for the region and its
				// neighbours, and excludedRegions is passed along with it.
				TiledRegionTools.AlignRegionsAndNeighbours(tiledRegion, tileWidth, point2D.X, true, true, this.excludedRegions);
				this.AddProcessedFace(face);
			}
		}

		/// <summary>
		/// Backed by useLargeTiles; nothing in this class reads it.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return this.useLargeTiles;
			}
			set
			{
				this.useLargeTiles = value;
			}
		}

		public override string ToString()
		{
			return CommandsStrings.BIGGER_TILES_ALGORITHM;
		}

		public int Priority
		{
			get
			{
				return 2;
			}
		}

		private void AddProcessedFace(ConstructionFace face)
		{
			if (!this.processedFaces.Contains(face))
			{
				this.processedFaces.Add(face);
			}
		}

		/// <summary>
		/// Always false.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// This also empties the caller's excludedFaces list, because the field holds that list
		/// itself, not a copy.
		/// </summary>
		public void Reset()
		{
			this.excludedFaces?.Clear();
			this.processedFaces?.Clear();
			this.excludedRegions?.Clear();
		}
	}

	/// <summary>
	/// Orders start points so that better ones sort first. The criterion is read from the current
	/// user settings on every call, so a change in settings affects later comparisons.
	/// </summary>
	public class TileStartingPointComparer : IComparer<TilingStartPoint>
	{
		public int Compare(TilingStartPoint x, TilingStartPoint y)
		{
			TileStartingPointsSortingCriterion tileStartingPointsSortingCriteria = Get.PritezaSettings.CurrentUserSettings.TileStartingPointsSortingCriteria;
			// CutLength and MinCut both compare only by cut coefficient.
			if (tileStartingPointsSortingCriteria == TileStartingPointsSortingCriterion.CutLength || tileStartingPointsSortingCriteria == TileStartingPointsSortingCriterion.MinCut)
			{
				return this.CompareByCut(x, y);
			}
			if (tileStartingPointsSortingCriteria == TileStartingPointsSortingCriterion.MinRed)
			{
				return this.CompareByMinRed(x, y);
			}
			if (tileStartingPointsSortingCriteria == TileStartingPointsSortingCriterion.MaxGreen)
			{
				return this.CompareByMaxGreen(x, y);
			}
			if (tileStartingPointsSortingCriteria == TileStartingPointsSortingCriterion.AbsRed)
			{
				return this.CompareByAbsRed(x, y);
			}
			if (tileStartingPointsSortingCriteria == TileStartingPointsSortingCriterion.AbsRedWithCut)
			{
				return this.CompareByAbsRedWithCut(x, y);
			}
			// A criterion with no branch here throws.
			throw new NotImplementedException();
		}

		/// <summary>
		/// Scores green plus yellow plus half the red, rounded up, and the lower score sorts first;
		/// ties fall through to MaxGreen, then to cut. For example, 3 green, 1 yellow and 5 red
		/// give 3+1+2 = 6, and the odd red count raises it to 7.
		/// </summary>
		private int CompareByMinRed(TilingStartPoint first, TilingStartPoint second)
		{
			int firstScore = first.GreenCount + first.YellowCount + first.RedCount / 2;
			if (first.RedCount % 2 == 1)
			{
				firstScore++;
			}
			int secondScore = second.GreenCount + second.YellowCount + second.RedCount / 2;
			if (second.RedCount % 2 == 1)
			{
				secondScore++;
			}
			if (firstScore > secondScore)
			{
				return 1;
			}
			if (firstScore < secondScore)
			{
				return -1;
			}
			return this.CompareByMaxGreen(first, second);
		}

		/// <summary>
		/// More green sorts first; on a tie, the lower cut coefficient wins.
		/// </summary>
		private int CompareByMaxGreen(TilingStartPoint first, TilingStartPoint second)
		{
			if (first.GreenCount > second.GreenCount)
			{
				return -1;
			}
			if (first.GreenCount < second.GreenCount)
			{
				return 1;
			}
			return this.CompareByCut(first, second);
		}

		/// <summary>
		/// The lower CutCoeff sorts first, and equal values compare as 0.
		/// </summary>
		private int CompareByCut(TilingStartPoint first, TilingStartPoint second)
		{
			if (first.CutCoeff > second.CutCoeff)
			{
				return 1;
			}
			if (first.CutCoeff < second.CutCoeff)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Fewer red tiles sort first; nothing else is compared.
		/// </summary>
		private int CompareByAbsRed(TilingStartPoint first, TilingStartPoint second)
		{
			if (first.RedCount < second.RedCount)
			{
				return -1;
			}
			if (first.RedCount > second.RedCount)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Fewer red tiles sort first, and ties are broken by cut coefficient.
		/// </summary>
		private int CompareByAbsRedWithCut(TilingStartPoint first, TilingStartPoint second)
		{
			if (first.RedCount < second.RedCount)
			{
				return -1;
			}
			if (first.RedCount > second.RedCount)
			{
				return 1;
			}
			return this.CompareByCut(first, second);
		}
	}
}
