using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.DraftElements
{
	/// <summary>
	/// Entry point for the draft elements (dimensions, labels, lines, symbols, elevation marks) of
	/// the document: which associated mode is current, which elements are visible and selected in
	/// it, hit tests, bounds and the auto-built dimensions of the work views. Changes of the
	/// document go through the Commander, which the level editor module hands in when it is created.
	/// </summary>
	public static class DraftElementManager
	{
		private static AssociatedMode currentAssociatedMode;
		private static OutputElevationData ceilingElevationData;
		private static readonly Dictionary<KeyValuePair<WorkModeCategory, ViewModes>, DimensionCollection> viewDimensions =
			new Dictionary<KeyValuePair<WorkModeCategory, ViewModes>, DimensionCollection>();

		/// <summary>
		/// Performs the changes of draft elements as undoable commands.
		/// </summary>
		public static IDraftElementCommander Commander { get; set; }

		/// <summary>
		/// Whether draft elements are edited in the draft (Standard) or as elements of the current
		/// custom page (Local).
		/// </summary>
		public static DraftElementsMode Mode { get; private set; }

		/// <summary>
		/// The label whose text is being edited; it is not drawn while the editor is open.
		/// </summary>
		public static Label CurrentEditedLabel { get; set; }

		public static void SetStandardMode()
		{
			Mode = DraftElementsMode.Standard;
		}

		#region Associated mode

		/// <summary>
		/// The mode the draft elements are created and shown in: one set explicitly by
		/// SetCurrentAssociatedMode, else the one of the current work mode, view mode and object.
		/// Null when there is nothing to associate with.
		/// </summary>
		public static AssociatedMode GetAssociatedMode()
		{
			return currentAssociatedMode ?? GetUIAssociatedMode();
		}

		/// <summary>
		/// Makes the mode current; setting back the mode of the user interface (or null) makes
		/// GetAssociatedMode follow the user interface again.
		/// </summary>
		public static void SetCurrentAssociatedMode(AssociatedMode associatedMode)
		{
			currentAssociatedMode = associatedMode == null || associatedMode.Equals(GetUIAssociatedMode()) ? null : associatedMode;
		}

		private static AssociatedMode GetUIAssociatedMode()
		{
			if (Get.Document == null || Get.UIManager == null)
			{
				return null;
			}

			WorkModeCategory category = Get.UIManager.GetCurrentWorkModeCategory();
			ViewModes viewMode = Get.UIManager.ViewMode;
			AbstractChild obj = null;
			switch (category)
			{
				case WorkModeCategory.Custom:
					obj = Get.CurrentCustomPage;
					break;

				case WorkModeCategory.Level:
					obj = Get.CurLevel;
					break;

				case WorkModeCategory.Room:
				case WorkModeCategory.Ceiling:
					if (viewMode == ViewModes.Wall)
						obj = Get.CurrentVisibleFace ?? Get.CurWallFace;
					else if (viewMode != ViewModes.SideElevation)
						obj = Get.CurRoom;
					break;

				case WorkModeCategory.Tile:
					switch (viewMode)
					{
						case ViewModes.Wall:
							obj = Get.CurWallFace;
							break;
						case ViewModes.Mural:
						case ViewModes.MuralCaps:
							obj = Get.CurMural;
							break;
						case ViewModes.ApertureSide:
							obj = Get.CurHalfAperture;
							break;
						case ViewModes.RoofDormer:
							obj = Get.CurRoofDormer;
							break;
						default:
							obj = Get.CurRoom;
							break;
					}
					break;
			}

			return obj == null ? null : new AssociatedMode(obj, (int)category, (int)viewMode);
		}

		/// <summary>
		/// The shell that builds the contour, auto dimensions and view name of a mode, chosen by
		/// the mode's object and view. A mode no shell fits gets an empty StubShell.
		/// </summary>
		public static AssociatedModeShell GetAssociatedModeShell(AssociatedMode associatedMode)
		{
			if (associatedMode == null || associatedMode.Object == null)
			{
				return new StubShell();
			}

			AbstractChild obj = associatedMode.Object;
			ViewModes viewMode = (ViewModes)associatedMode.ViewMode;

			if (obj is CustomOutputPage)
				return new CustomOutputPageShell(associatedMode);
			if (obj is OutputElevationData)
				return new RoomSideElevationShell(associatedMode);
			if (obj is Level)
				return new LevelFloorShell(associatedMode);

			if (associatedMode.WorkModeCategory == (int)WorkModeCategory.Tile)
			{
				if (obj is WallFace)
					return new TileFaceShell(associatedMode);
				if (obj is Datamodel.Architect.Murals.Mural)
					return viewMode == ViewModes.MuralCaps ? new TileMuralCapsShell(associatedMode) : new TileMuralShell(associatedMode);
				if (obj is Datamodel.Architect.Apertures.HalfAperture)
					return new TileHalfApertureShell(associatedMode);
				if (obj is Datamodel.Architect.RoofDormers.RoofDormer)
					return new TileRoofDormerShell(associatedMode);
				if (obj is Room)
					return viewMode == ViewModes.Ceiling ? new TileCeilingShell(associatedMode) : (AssociatedModeShell)new TileFloorShell(associatedMode);
				return new StubShell();
			}

			if (obj is ConstructionFace)
				return viewMode == ViewModes.Technical ? new RoomFaceTechnicalShell(associatedMode) : (AssociatedModeShell)new RoomFaceShell(associatedMode);

			if (obj is Room)
			{
				switch (viewMode)
				{
					case ViewModes.Ceiling:
						return new RoomCeilingShell(associatedMode);
					case ViewModes.Technical:
						return new RoomFloorTechnicalShell(associatedMode);
					case ViewModes.RoomInfo:
						return new RoomInfoShell(associatedMode);
					case ViewModes.TileReuse:
						return new TileReuseShell(associatedMode);
					default:
						return new RoomFloorShell(associatedMode);
				}
			}

			return new StubShell();
		}

		public static AssociatedModeShell GetCurrentAssociatedModeShell()
		{
			return GetAssociatedModeShell(GetAssociatedMode());
		}

		/// <summary>
		/// The elevation of the current mode, if the mode shows one.
		/// </summary>
		public static OutputElevationData GetCurrentOutputElevationData()
		{
			return GetAssociatedMode()?.Object as OutputElevationData;
		}

		/// <summary>
		/// The one projection line of the ceiling view: a horizontal segment at the document's
		/// ceiling projection height, as wide as the current room. The same object is returned
		/// every time, so callers can compare by reference.
		/// </summary>
		public static OutputElevationData GetCeilingElevationData()
		{
			if (ceilingElevationData == null)
			{
				ceilingElevationData = new OutputElevationData();
			}

			double height = Get.Document != null ? Get.Document.CeilingProjectionHeight : 0;
			double width = 0;
			Room room = Get.CurRoom;
			if (room != null)
			{
				Rectangle2D bounds = Contours.GetRoomContour(room).GetContourArea().GetBounds();
				if (bounds != null)
					width = bounds.Width;
			}

			ceilingElevationData.SetSegments(new List<Segment2D> { new Segment2D(0, height, width, height) });
			return ceilingElevationData;
		}

		#endregion

		#region Visible and selected elements

		/// <summary>
		/// The visible elements of the mode in drawing order. Dimensions and elevation marks always
		/// count; other auto-created elements (symbols) only when getAutoCreatedSymbols is true.
		/// </summary>
		public static DraftElementCollection GetVisibleDraftElements(Datamodel.Document.Document document, AssociatedMode associatedMode, bool getAutoCreatedSymbols)
		{
			DraftElementCollection result = new DraftElementCollection();
			if (document == null || associatedMode == null)
			{
				return result;
			}

			foreach (DraftElement draftElement in document.DraftElements)
			{
				if (!draftElement.Visible || !associatedMode.Equals(draftElement.AssociatedMode))
					continue;
				if (draftElement.AutoCreated && !getAutoCreatedSymbols && !(draftElement is Dimension) && !(draftElement is ElevationMark))
					continue;
				result.Add(draftElement);
			}

			return result;
		}

		public static DraftElementCollection GetVisibleDraftElements(Datamodel.Document.Document document, bool getAutoCreatedSymbols)
		{
			return GetVisibleDraftElements(document, GetAssociatedMode(), getAutoCreatedSymbols);
		}

		public static DraftElementCollection GetVisibleDraftElements(bool getAutoCreatedSymbols)
		{
			return GetVisibleDraftElements(Get.Document, getAutoCreatedSymbols);
		}

		public static DraftElementCollection GetVisibleDraftElements(AssociatedMode associatedMode)
		{
			return GetVisibleDraftElements(Get.Document, associatedMode, true);
		}

		public static bool IsVisibleDraftElement(DraftElement draftElement)
		{
			return draftElement != null && GetVisibleDraftElements(true).Contains(draftElement);
		}

		/// <summary>
		/// The user's own labels and symbols of the mode, without auto-created ones.
		/// </summary>
		public static DraftElementCollection GetVisibleCustomLabelsAndSymbols(Datamodel.Document.Document document, AssociatedMode associatedMode)
		{
			DraftElementCollection result = new DraftElementCollection();
			foreach (DraftElement draftElement in GetVisibleDraftElements(document, associatedMode, false))
			{
				if (draftElement is Label || draftElement is OutputSymbol)
					result.Add(draftElement);
			}

			return result;
		}

		public static bool HasVisibleCustomLabelsAndSymbols(Datamodel.Document.Document document, AssociatedMode associatedMode)
		{
			return GetVisibleCustomLabelsAndSymbols(document, associatedMode).Count > 0;
		}

		/// <summary>
		/// What a work (non output) view draws: the visible elements of the mode and the
		/// dimensions built automatically for the view, unless the view hides its dimensions.
		/// </summary>
		public static DraftElementCollection GetWorkViewDraftElements(AssociatedMode associatedMode, DataRepresentation data)
		{
			DraftElementCollection result = GetVisibleDraftElements(Get.Document, associatedMode, true);
			if (associatedMode == null)
			{
				return result;
			}

			PritezaView view = Get.UIManager.GetActiveView();
			if (view != null && view.ChangeableDrawingLayerTypes.Contains(DrawingLayersTypes.Dimension) &&
				!view.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Dimension))
			{
				return result;
			}

			WorkModeCategory category = (WorkModeCategory)associatedMode.WorkModeCategory;
			ViewModes viewMode = (ViewModes)associatedMode.ViewMode;
			DimensionCollection dimensions = GetViewDimensions(category, viewMode);
			if (dimensions == null)
			{
				AssociatedModeShell shell = GetAssociatedModeShell(associatedMode);
				dimensions = shell.BuildAutoDimensions(shell.EnabledCreateDimensionCategories(), data) ?? new DimensionCollection();
				SetViewDimensions(category, viewMode, dimensions);
			}

			result.AddRange(dimensions);
			return result;
		}

		public static DraftElementCollection GetSelectedVisibleDraftElements()
		{
			DraftElementCollection result = new DraftElementCollection();
			if (Get.Document == null)
			{
				return result;
			}

			foreach (DraftElement draftElement in GetVisibleDraftElements(true))
			{
				if (Get.Document.DraftElements.IsSelected(draftElement))
					result.Add(draftElement);
			}

			return result;
		}

		public static List<T> GetSelectedVisibleDraftElements<T>() where T : DraftElement
		{
			return GetSelectedVisibleDraftElements().OfType<T>().ToList();
		}

		public static List<Label> GetSelectedVisibleLabels()
		{
			return GetSelectedVisibleDraftElements<Label>();
		}

		public static List<Dimension> GetSelectedVisibleDimensions()
		{
			return GetSelectedVisibleDraftElements<Dimension>();
		}

		public static List<OutputLine> GetSelectedVisibleLines()
		{
			return GetSelectedVisibleDraftElements<OutputLine>();
		}

		public static List<OutputSymbol> GetSelectedVisibleOutputSymbols()
		{
			return GetSelectedVisibleDraftElements<OutputSymbol>();
		}

		/// <summary>
		/// The elevation marks that show the given elevation in plans of the work mode category.
		/// </summary>
		public static List<SegmentElevationMark> GetElevationMarks(int workModeCategory, OutputElevationData elevationData)
		{
			List<SegmentElevationMark> result = new List<SegmentElevationMark>();
			if (Get.Document == null)
			{
				return result;
			}

			foreach (SegmentElevationMark mark in Get.Document.DraftElements.OfType<SegmentElevationMark>())
			{
				if (mark.ElevationData == elevationData && mark.AssociatedMode.WorkModeCategory == workModeCategory)
					result.Add(mark);
			}

			return result;
		}

		#endregion

		#region Hit tests

		public static DraftElementShell GetShell(DraftElement draftElement)
		{
			if (draftElement is Dimension)
				return new DimensionShell((Dimension)draftElement);
			if (draftElement is Label)
				return new LabelShell((Label)draftElement);
			if (draftElement is OutputLine)
				return new OutputLineShell((OutputLine)draftElement);
			if (draftElement is OutputSymbol)
				return new OutputSymbolShell((OutputSymbol)draftElement);
			if (draftElement is ElevationMark)
				return new ElevationMarkShell((ElevationMark)draftElement);
			return null;
		}

		/// <summary>
		/// The topmost (last drawn) visible element whose shape holds the point, or null.
		/// </summary>
		public static DraftElement GetDraftElement(Point2D p, double scale, double innerScale, double unitScale, bool inverted)
		{
			DraftElementCollection elements = GetVisibleDraftElements(true);
			for (int i = elements.Count - 1; i >= 0; i--)
			{
				Shape shape = GetShell(elements[i])?.GetShape(scale, innerScale, unitScale, inverted);
				if (shape != null && shape.Contains(p))
					return elements[i];
			}

			return null;
		}

		/// <summary>
		/// In Local mode the topmost element of the current custom page under the point, else the
		/// draft element under it.
		/// </summary>
		public static IOutputableElement GetDraftElementComponent(Point2D p, double scale, double innerScale, double unitScale, bool inverted)
		{
			CustomOutputPage page = Get.CurrentCustomPage;
			if (Mode == DraftElementsMode.Local && page != null)
			{
				for (int i = page.Elements.Count - 1; i >= 0; i--)
				{
					OutputablePageElement element = page.Elements[i];
					if (element.Shape.Contains(element.GetTransformMartix().Inverse.Transform(p)))
						return element;
				}

				return null;
			}

			return GetDraftElement(p, scale, innerScale, unitScale, inverted);
		}

		/// <summary>
		/// The knot of a visible dimension under the point, or null.
		/// </summary>
		public static DimensionKnot GetDimensionKnot(Point2D p, double scale, double innerScale, double unitScale)
		{
			DraftElementCollection elements = GetVisibleDraftElements(true);
			for (int i = elements.Count - 1; i >= 0; i--)
			{
				Dimension dimension = elements[i] as Dimension;
				if (dimension == null)
					continue;

				List<DimensionKnot> knots = new List<DimensionKnot> { dimension.StartKnot };
				ChainDimension chain = dimension as ChainDimension;
				if (chain != null)
				{
					for (int j = 0; j < chain.SegmentsCount; j++)
						knots.Add(chain.GetChainElement(j).EndKnot);
				}
				else
				{
					knots.Add(dimension.EndKnot);
				}

				foreach (DimensionKnot knot in knots)
				{
					if (knot != null && DimensionShell.GetKnotShape(knot, scale, innerScale, unitScale).Contains(p))
						return knot;
				}
			}

			return null;
		}

		/// <summary>
		/// Where the control polyline of the dimension breaks when its line is moved by
		/// moveVector from the start point: the existing control point projected on that
		/// direction, kept while it lies on the side of the move and not beyond it. NaN when the
		/// dimension takes no control point or the move leaves none, so the shift covers all.
		/// </summary>
		public static Point2D GetDimensionControlPoint(Dimension dimension, Vector2D moveVector)
		{
			if (dimension == null || !dimension.EnabledControlPoint || dimension.ControlPoint.IsNaN())
			{
				return Point2D.NaN;
			}

			double moveLength = moveVector.Length();
			if (moveLength < 1e-9)
			{
				return Point2D.NaN;
			}

			Vector2D direction = moveVector * (1 / moveLength);
			double along = new Vector2D(dimension.StartPoint, dimension.ControlPoint) * direction;
			if (along <= 0 || along > moveLength)
			{
				return Point2D.NaN;
			}

			return dimension.StartPoint + direction * along;
		}

		#endregion

		#region Selection and editing (through the Commander)

		public static void Select(DraftElement draftElement)
		{
			Commander.Select(draftElement);
		}

		public static void Select(DraftPageElement element)
		{
			Commander.Select(element);
		}

		public static void Select(object obj, double scale, double innerScale, double unitScale, bool inverted)
		{
			Commander.Select(obj, scale, innerScale, unitScale, inverted);
		}

		public static void Deselect(Rectangle2D rec, double scale, double innerScale, double unitScale, bool inverted)
		{
			Commander.Deselect(rec, scale, innerScale, unitScale, inverted);
		}

		public static void DeselectAll()
		{
			Commander.DeselectAll();
		}

		public static void CreateDimension(AssociatedMode associatedMode, Point2D startPoint, Point2D endPoint)
		{
			Commander.CreateDimension(associatedMode, startPoint, endPoint);
		}

		public static void CreateChainDimension(ChainDimension dimension)
		{
			Commander.CreateChainDimension(dimension);
		}

		public static void CreateLabel(Rectangle2D bounds)
		{
			Commander.CreateLabel(bounds);
		}

		public static void CreateLabel(Rectangle2D bounds, string text, FontData fontData, double angle, System.Drawing.Color frameColor, Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches hatch, Priteza.Datamodel.Details.Common.HatchProperties hatchProperties)
		{
			Commander.CreateLabel(bounds, text, fontData, angle, frameColor, hatch, hatchProperties);
		}

		public static void CreateOutputLine(OutputLine line)
		{
			Commander.CreateOutputLine(line);
		}

		public static void CreateTileSizeDimension(Point2D tilePointer, Point2D position)
		{
			Commander.CreateTileSizeDimension(tilePointer, position);
		}

		public static void CreateGroutInfoDimension(Point2D pointer, Point2D position)
		{
			Commander.CreateGroutInfoDimension(pointer, position);
		}

		public static void UpdateInfoDimensions(AssociatedMode associatedMode)
		{
			Commander?.UpdateInfoDimensions(associatedMode);
		}

		public static void EditDimension(DimensionData data)
		{
			Commander.EditDimension(data);
		}

		public static void EditChainDimensionKnot(ChainDimension dimension, int knotIndex, Point2D point)
		{
			Commander.EditChainDimensionKnot(dimension, knotIndex, point);
		}

		public static void EditLabel(Label label, string text, Rectangle2D bounds)
		{
			Commander.EditLabel(label, text, bounds);
		}

		public static void EditOutputLine(OutputLine line, Point2D p1, Point2D p2)
		{
			Commander.EditOutputLine(line, p1, p2);
		}

		/// <summary>
		/// Appends a mark of the elevation to the floor plan of the current room (or level) in the
		/// given work mode category; it is the document's last draft element afterwards.
		/// </summary>
		public static void CreateElevationMark(OutputElevationData elevationData, int workModeCategory)
		{
			AbstractChild owner = (AbstractChild)Get.CurRoom ?? Get.CurLevel;
			if (owner == null)
			{
				throw new InvalidOperationException("No room or level to place the elevation mark in.");
			}

			SegmentElevationMark mark = new SegmentElevationMark(new AssociatedMode(owner, workModeCategory, (int)ViewModes.Floor), elevationData);
			Get.Document.DraftElements.Add(mark);
			ChangeManager.Invalidate(mark, ChangeAspect.Create);
		}

		#endregion

		#region Bounds and contours

		/// <summary>
		/// Bounds of the elements at the given scales; with oldVersion dimensions also cover where
		/// older documents placed their lines. Null when no element has bounds.
		/// </summary>
		public static Rectangle2D GetDraftElementsBounds(IEnumerable<DraftElement> draftElements, double scale, double innerScale, double unitScale, bool inverted, bool oldVersion)
		{
			Rectangle2D result = null;
			if (draftElements == null)
			{
				return null;
			}

			foreach (DraftElement draftElement in draftElements)
			{
				DraftElementShell shell = GetShell(draftElement);
				if (shell == null)
					continue;

				Rectangle2D bounds = shell.GetBounds(scale, innerScale, unitScale, inverted);
				if (oldVersion && shell is DimensionShell)
				{
					Rectangle2D oldBounds = ((DimensionShell)shell).GetBounds(inverted, true, scale, Graphic2D.ScreenDpi, innerScale);
					if (bounds == null)
						bounds = oldBounds;
					else if (oldBounds != null)
						bounds.Add(oldBounds);
				}

				if (bounds == null)
					continue;
				if (result == null)
					result = bounds.Clone();
				else
					result.Add(bounds);
			}

			return result;
		}

		public static Rectangle2D GetDraftElementsBounds(Datamodel.Document.Document document, AssociatedMode associatedMode, double scale, double innerScale, double unitScale, bool inverted)
		{
			return GetDraftElementsBounds(GetVisibleDraftElements(document, associatedMode, true), scale, innerScale, unitScale, inverted, false);
		}

		public static Rectangle2D GetDraftElementsBounds(Datamodel.Document.Document document, double scale, double innerScale, double unitScale, bool inverted)
		{
			return GetDraftElementsBounds(document, GetAssociatedMode(), scale, innerScale, unitScale, inverted);
		}

		/// <summary>
		/// Bounds with dimensions placed as in older documents.
		/// </summary>
		public static Rectangle2D GetOldDraftElementsBounds(IEnumerable<DraftElement> draftElements, bool inverted, double scale, double innerScale, double unitScale)
		{
			return GetDraftElementsBounds(draftElements, scale, innerScale, unitScale, inverted, true);
		}

		/// <summary>
		/// The snapping contour of the current mode plus the contours of its visible draft
		/// elements, snapping to the given grid.
		/// </summary>
		public static Contour GetContour(double gridDensity, Point2D gridOrigin)
		{
			Contour contour = GetCurrentAssociatedModeShell().GetContour(gridDensity > 0) ?? new Contour();
			foreach (DraftElement draftElement in GetVisibleDraftElements(true))
			{
				Contour elementContour = GetShell(draftElement)?.GetContour();
				if (elementContour != null)
					contour.Add(elementContour, null, true);
			}

			contour.GridDensity = gridDensity;
			contour.GridOrigin = gridOrigin;
			return contour;
		}

		public static LightsContour GetLightsContour(double gridDensity, Point2D gridOrigin, bool onlyRoomObjectLights)
		{
			LightsContour contour = Contours.GetLightsContour(Get.CurLevel, onlyRoomObjectLights);
			if (contour != null)
			{
				contour.GridDensity = gridDensity;
				contour.GridOrigin = gridOrigin;
			}

			return contour;
		}

		#endregion

		#region Dimension types and view dimensions

		/// <summary>
		/// The dimension types the mode's views can show; None where dimensions are not offered.
		/// </summary>
		public static GeneralDimensionTypes GetAvailableDimensionTypes(AssociatedMode associatedMode)
		{
			if (associatedMode == null)
			{
				return GeneralDimensionTypes.None;
			}

			switch ((WorkModeCategory)associatedMode.WorkModeCategory)
			{
				case WorkModeCategory.Level:
					return OutputPagesDimensionSettings.AvailableLevelDimensionTypes;
				case WorkModeCategory.Room:
					switch ((ViewModes)associatedMode.ViewMode)
					{
						case ViewModes.Ceiling:
							return OutputPagesDimensionSettings.AvailableCeilingDimensionTypes;
						case ViewModes.Wall:
						case ViewModes.SideElevation:
							return OutputPagesDimensionSettings.AvailableRoomElevationDimensionTypes;
						default:
							return OutputPagesDimensionSettings.AvailableRoomFloorDimensionTypes;
					}
				default:
					return GeneralDimensionTypes.None;
			}
		}

		public static GeneralDimensionTypes GetAvailableDimensionTypes()
		{
			return GetAvailableDimensionTypes(GetAssociatedMode());
		}

		/// <summary>
		/// The dimension types switched on for the mode's work mode category and view.
		/// </summary>
		public static GeneralDimensionTypes GetCurrentDimensionTypes(AssociatedMode associatedMode)
		{
			return associatedMode == null ? GeneralDimensionTypes.None : OutputPagesDimensionSettings.GetDimensionTypes(associatedMode.WorkModeCategory, associatedMode.ViewMode);
		}

		/// <summary>
		/// The dimensions last built for the work view, or null when they are to be built again.
		/// </summary>
		public static DimensionCollection GetViewDimensions(WorkModeCategory workModeCategory, ViewModes viewMode)
		{
			DimensionCollection dimensions;
			return viewDimensions.TryGetValue(new KeyValuePair<WorkModeCategory, ViewModes>(workModeCategory, viewMode), out dimensions) ? dimensions : null;
		}

		/// <summary>
		/// Stores the dimensions of the work view; null drops them so they are built again.
		/// </summary>
		public static void SetViewDimensions(WorkModeCategory workModeCategory, ViewModes viewMode, DimensionCollection dimensions)
		{
			KeyValuePair<WorkModeCategory, ViewModes> key = new KeyValuePair<WorkModeCategory, ViewModes>(workModeCategory, viewMode);
			if (dimensions == null)
				viewDimensions.Remove(key);
			else
				viewDimensions[key] = dimensions;
		}

		/// <summary>
		/// Builds the work view's dimensions again from the current mode, e.g. after the shown
		/// dimension types changed.
		/// </summary>
		public static void SetViewDimensions(WorkModeCategory workModeCategory, ViewModes viewMode)
		{
			SetViewDimensions(workModeCategory, viewMode, null);
			AssociatedMode associatedMode = GetAssociatedMode();
			if (associatedMode != null && associatedMode.WorkModeCategory == (int)workModeCategory && associatedMode.ViewMode == (int)viewMode)
			{
				AssociatedModeShell shell = GetAssociatedModeShell(associatedMode);
				SetViewDimensions(workModeCategory, viewMode, shell.BuildAutoDimensions(shell.EnabledCreateDimensionCategories()));
			}
		}

		/// <summary>
		/// Drops the built dimensions of every view of the category after the model changed.
		/// </summary>
		public static void ResetViewDimensions(WorkModeCategory workModeCategory)
		{
			foreach (KeyValuePair<WorkModeCategory, ViewModes> key in viewDimensions.Keys.Where(k => k.Key == workModeCategory).ToList())
			{
				viewDimensions.Remove(key);
			}
		}

		#endregion
	}
}
