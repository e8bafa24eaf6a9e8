/*
 * Defines the base shell that ties an associated mode to the drawing logic of its view, and an
 * output page shell that adds nothing of its own. Subclasses supply the contour, the auto
 * dimensions, the view name and the object ID. The base class holds the mode and a category switch
 * that BuildAutoDimensions(bool, ...) stores before calling the subclass build, and it offers
 * static category lists for the builders to choose from. Electric symbols are created lazily
 * through CreateElectricSymbols and cached in ElectricLayerSymbols. The GetElectricSymbols helpers
 * turn a room object's sanitary type into output symbols, either from a configured symbol path or
 * from the object's connection points. Static helpers scan the document's draft elements to gate
 * category dimensions, and they map a work mode category and view mode to a view name and main
 * view path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Output;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
	/// <summary>
	/// Output Page, in this page Dimensions, Tables, Annotations, ... will display
	/// </summary>
	public class CustomOutputPageShell : AssociatedModeShell
	{
		/// <summary>
		/// The base constructor throws on a null mode, so this shell always has one.
		/// </summary>
		public CustomOutputPageShell(AssociatedMode associatedMode)
			: base(associatedMode) { }

		#region Overrides

		/// <summary>
		/// An empty contour means the output page reports no bounds, and the inherited
		/// GetBoundingContour returns the same empty contour.
		/// </summary>
		public override Contour GetContour(bool dinamicGrid)
		{
			return new Contour();
		}

		/// <summary>
		/// The caller gets an empty collection rather than null, so it can iterate the result
		/// without a check.
		/// </summary>
		public override DimensionCollection BuildAutoDimensions()
		{
			return new DimensionCollection();
		}

		public override bool IsInterestinObject(object obj)
		{
			return false;
		}

		public override string GetViewName()
		{
			return "OUTPUT_PLAN";
		}

		/// <summary>
		/// The room ceiling shell reports 0, but the output page reports the ID of the object its
		/// mode is attached to.
		/// </summary>
		public override int GetAssociatedObjectID()
		{
			return this.AssociatedMode.Object.ID;
		}

		#endregion
	}

	/// <summary>
	/// Base of the view shells: it holds one associated mode for its lifetime and leaves contour,
	/// dimensions, interest test, view name and object ID to subclasses.
	/// </summary>
	public abstract class AssociatedModeShell
	{
		/// <summary>
		/// Set once in the constructor and never null after that.
		/// </summary>
		private readonly AssociatedMode _associatedMode;
		/// <summary>
		/// Dimension text size used while the view is in output mode; see DefaultDimensionTextSize.
		/// </summary>
		protected const double Text110mm = 50;
		protected const double Text110mm2 = 50;
		/// <summary>
		/// Dimension text size used when the view is not in output mode.
		/// </summary>
		protected const double TextViewWidth = 100;
		/// <summary>
		/// Successive offset steps, 1 through 6, for wall dimensions; they are available to
		/// subclasses.
		/// </summary>
		protected const int offsetDimensionWall = 1;
		protected const int offsetDimensionWallP2 = 2;
		protected const int offsetDimensionWallP3 = 3;
		protected const int offsetDimensionWallP4 = 4;
		protected const int offsetDimensionWallP5 = 5;
		protected const int offsetDimensionWallP6 = 6;
		/// <summary>
		/// Cache behind ElectricLayerSymbols: null until a read gets a non-null result, or an empty
		/// list after ResetElectricLayerSymbols.
		/// </summary>
		private List<SimpleOutputSymbol> _electricLayerSymbols;

		protected AssociatedModeShell(AssociatedMode associatedMode)
		{
			// Rejecting null here means the members below can dereference AssociatedMode without
			// checking it.
			if (associatedMode == null)
				throw new ArgumentNullException("associatedMode");
			_associatedMode = associatedMode;
		}

		/// <summary>
		/// Objekat u uze dodijeljenog asociranog mode-a
		/// </summary>
		public AssociatedMode AssociatedMode
		{
			get { return _associatedMode; }
		}

		/// <summary>
		/// Enabled to distance from neara objects (walls, rooms, connectors and soon)
		/// </summary>
		protected bool EnabledCategories { get; set; } = true;

		/// <summary>
		/// Chooses between the two text sizes by the global output flag: Text110mm in output mode,
		/// TextViewWidth otherwise.
		/// </summary>
		protected double DefaultDimensionTextSize
		{
			get { return PritezaView.OutputMode ? Text110mm : TextViewWidth; }
		}

		/// <summary>
		/// Instance form of the static check below, applied to this shell's own mode.
		/// </summary>
		public bool EnabledCreateDimensionCategories()
		{
			return EnabledCreateDimensionCategories(AssociatedMode);
		}

		/// <summary>
		/// Returns true only when a document is open and none of its dimensions in this mode has
		/// the Default or UserDefinedSurfaceDimension category. Elements of other modes and
		/// elements that are not dimensions are skipped. With no document the result is false, and
		/// with no matching dimensions it is true. For example, a mode holding one WallToWall
		/// dimension gives true, and adding a single Default dimension turns the result to false.
		/// </summary>
		public static bool EnabledCreateDimensionCategories(AssociatedMode associatedMode)
		{
			var document = Get.Document;
			if (document == null)
				return false;
			foreach (var de in document.DraftElements)
			{
				// Membership in the view is decided by Equals on the mode, not by reference
				// identity.
				if (!de.AssociatedMode.Equals(associatedMode))
					continue;
				var dim = de as Dimension;

				if (dim == null)
					continue;
				if (dim.Category == DimensionCategories.Default)
					return false;
				if (dim.Category == DimensionCategories.UserDefinedSurfaceDimension)
					return false;
			}
			return true;
		}


		/// <summary>
		/// Only auto-created dimensions of this mode that are vertical, meaning their start and end
		/// X differ by at most 0.01, are checked. Such a dimension counts if its start X lies
		/// strictly between insideLine's P1.X and P2.X. Any counted dimension whose category is not
		/// FacingToFacing, WallToFace or FaceToFace makes the result false. With no document the
		/// result is false. Example: with P1.X 0 and P2.X 200, a vertical auto WallToWall dimension
		/// at X 50 gives false, while the same dimension at X 0 or X 250 is ignored.
		/// </summary>
		public static bool EnabledShiftDimensionsOutsideOnFaceView(AssociatedMode associatedMode, StreightLine2D insideLine)
		{
			var document = Get.Document;
			if (document == null)
				return false;
			foreach (var de in document.DraftElements)
			{
				if (!de.AssociatedMode.Equals(associatedMode))
					continue;
				var dim = de as Dimension;
				if (dim == null || !dim.AutoCreated)
					continue;

				if (Math.Abs(dim.StartPoint.X - dim.EndPoint.X) > 0.01)
					continue;

				// The comparisons are strict, so a dimension exactly at P1.X or P2.X is not
				// inside.
				if (dim.StartPoint.X > insideLine.P1.X && dim.StartPoint.X < insideLine.P2.X) {
					if (dim.Category != DimensionCategories.FacingToFacing &&
						dim.Category != DimensionCategories.WallToFace &&
						dim.Category != DimensionCategories.FaceToFace)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Distanca izmedju lijevog zida i zelenog platna
		/// </summary>
		/// <param name="face"></param>
		/// <param name="controlPoint"></param>
		/// <returns></returns>
		protected virtual double GetStartShift(ConstructionFace face, out Point2D controlPoint)
		{
			// The base shell has no control point, so it reports NaN for it and uses the default
			// text size as the shift.
			controlPoint = Point2D.NaN;
			return DefaultDimensionTextSize;
		}

		/// <summary>
		/// Represents contour of draft information for current asociated mode ==> include ALL items
		/// </summary>
		/// <returns>Contour of all associated mode (i.e. Room Floor View contour)</returns>
		public virtual Contour GetBoundingContour()
		{
			// Uses the contour without a dynamic grid; a shell whose bounds cover more items can
			// override this.
			return GetContour(false);
		}

		public abstract Contour GetContour(bool dinamicGrid);

		/// <summary>
		/// Create auto dimensions
		/// </summary>
		/// <returns>Auto generated dimensions</returns>
		public abstract DimensionCollection BuildAutoDimensions();

		/// <summary>
		/// Subclasses answer whether an object matters to their view: the output page answers false
		/// for every object, and the room ceiling answers true for murals and room objects.
		/// </summary>
		public abstract bool IsInterestinObject(object obj);

		/// <summary>
		/// GetMainViewPath falls back to this name when the static mapping for the mode's category
		/// and view mode gives none.
		/// </summary>
		public abstract string GetViewName();

		public abstract int GetAssociatedObjectID();

		/// <summary>
		/// Returning null here means the lazy getter stores null, so every read of
		/// ElectricLayerSymbols calls this again until a subclass returns a list.
		/// </summary>
		public virtual List<SimpleOutputSymbol> CreateElectricSymbols()
		{
			return null;
		}

		public List<SimpleOutputSymbol> ElectricLayerSymbols
		{
			// The first read without a reset keeps the symbols it creates. After a reset it returns
			// the list the shell fills.
			get { return _electricLayerSymbols ?? (_electricLayerSymbols = CreateElectricSymbols()); }
		}

		/// <summary>
		/// An empty list rather than null is stored, so the lazy getter treats the cache as filled
		/// and no longer calls CreateElectricSymbols.
		/// </summary>
		protected void ResetElectricLayerSymbols()
		{
			_electricLayerSymbols = new List<SimpleOutputSymbol>();
		}

		/// <summary>
		/// Builds the symbols for one room object in a floor, ceiling or technical view. It returns
		/// null when the object has no sanitary type, when a floor view hides that type, or when a
		/// ceiling view meets the OtherConnections subcategory that has a symbol path. In every
		/// other case it returns a list, which may be empty. With a symbol path, one symbol is
		/// placed at the object's user location; without one, the technical view places one symbol
		/// per supported connection point.
		/// </summary>
		protected List<SimpleOutputSymbol> GetElectricSymbols(RoomObject musicRoomObject)
		{
			List<SimpleOutputSymbol> symbols = new List<SimpleOutputSymbol>();
			// Ceiling views skip the show-on-floor setting below.
			bool isCeilingView = this.AssociatedMode != null && this.AssociatedMode.ViewMode == (int)ViewModes.Ceiling;

			SanitaryObjectType so = musicRoomObject.SanitaryObject?.GetObjectType();
			if (so == null)
				return null;

			// Floor views, meaning neither ceiling nor technical, show only types whose
			// show-on-floor setting is on.
			if (!isCeilingView && this.AssociatedMode.ViewMode != (int)ViewModes.Technical
				&& !TechnicalSymbolsSettingsHelper.Instance.GetSymbolShowOnFloor(so.ObjectTypeID))
				return null;

			string symbolPath = TechnicalSymbolsSettingsHelper.Instance.GetSymbolPath(so.ObjectTypeID);
			// With no symbol path, the technical view falls back to the connection points, and
			// other views end with the empty list.
			if (string.IsNullOrEmpty(symbolPath) && this.AssociatedMode.ViewMode == (int)ViewModes.Technical)
			{
				var points = RoomFaceShell.BuildConnectionPoints(musicRoomObject, null);
				if(points != null && points.Count > 0)
				{
					foreach(var cp in points)
					{
						// Connection types other than the three below keep 0 and are skipped.
						uint symbolType = 0;
						if (cp.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.PowerSocket)
							symbolType = 105003; //Power Supply
						else if (cp.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.ElectricalBox)
							symbolType = 105002; //Electrical Box
						else if (cp.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.Light)
							symbolType = 105004; //Point for Lightning

						if(symbolType > 0)
						{
							// The connection location is flattened to XY and moved into view space
							// with the object's 2D matrix.
							Point2D p = musicRoomObject.GetMatrix2D().Transform(cp.Location.ToPointXY());
							var electricInstallationSymbol = CreateElectricPointSymbol(this.AssociatedMode, symbolType, p);
							if (electricInstallationSymbol != null)
							{
								electricInstallationSymbol.LocationType = OutputSymbol.OutputSymbolLocationType.Center;
								// CreateElectricPointSymbol sets the angle to 0; it is replaced
								// here with the object connector's Z rotation.
								electricInstallationSymbol.Angle = musicRoomObject.GlobalConnector.RotationZ;
								Color color = TechnicalSymbolsSettingsHelper.Instance.GetSymbolColor(symbolType);
								electricInstallationSymbol.Color = color.IsEmpty ?
									Get.PritezaSettings.CurrentUserSettings.ElectricalSymbolsColor : color;
								double scale = TechnicalSymbolsSettingsHelper.Instance.GetSymbolScale(symbolType);
								electricInstallationSymbol.Width *= scale;
								electricInstallationSymbol.Height *= scale;
								symbols.Add(electricInstallationSymbol);
							}
						}

					}
				}
			}

			// This branch and the connection point branch above exclude each other, since one
			// needs an empty path and the other a set path.
			if (!string.IsNullOrEmpty(symbolPath))
			{
				var ot = so.SubCategory?.Type;
				// On ceilings the OtherConnections subcategory is dropped entirely, and null is
				// returned instead of an empty list.
				if (isCeilingView && ot == SanitarySubCategoryTypes.OtherConnections)
					return null;

				var electricInstallationSymbol = OutputSymbolConstructor.Construct(this.AssociatedMode, symbolPath);


				// Of the user's choice only BottomLeft is kept; every other location type is read
				// as Center.
				RoomElement.UserLocationTypes locationType = RoomElement.UserLocationTypes.Center;
				if (musicRoomObject.UserLocationType == RoomElement.UserLocationTypes.BottomLeft)
					locationType = RoomElement.UserLocationTypes.BottomLeft;

				// The object point and the symbol anchor are paired crosswise: a BottomLeft point
				// anchors the symbol at its centre, and a Center point anchors it at its bottom
				// centre.
				OutputSymbol.OutputSymbolLocationType symbolLocationType = locationType == RoomElement.UserLocationTypes.BottomLeft
					? OutputSymbol.OutputSymbolLocationType.Center
					: OutputSymbol.OutputSymbolLocationType.BottomCenter;

				double angle = 0;
					// Switches, sockets and their combinations always use the object's centre and
					// its Z rotation. A path containing "socket" in any case hangs the symbol
					// below the point. Any other path sets it above the point and turns it a
					// further 180 degrees, so a rotation of 90 gives 270. Light subcategories and
					// the wall light connection only take the rotation, and all other types keep
					// angle 0.
					if (ot == SanitarySubCategoryTypes.Switches || ot == SanitarySubCategoryTypes.Sockets || ot == SanitarySubCategoryTypes.SwitchSocketCombinations)
					{
						bool isSocket = symbolPath.ToLowerInvariant().Contains("socket");
						symbolLocationType = isSocket ? OutputSymbol.OutputSymbolLocationType.BottomCenter : OutputSymbol.OutputSymbolLocationType.TopCenter;
						locationType = RoomElement.UserLocationTypes.Center;
						angle += musicRoomObject.GlobalConnector.RotationZ;
						if (!isSocket)
							angle += 180;
					}
					else if (ot == SanitarySubCategoryTypes.Light || so.Description == FrameworkStrings.WALL_LIGHT_CONNECTION || ot == SanitarySubCategoryTypes.Lights)
						angle += musicRoomObject.GlobalConnector.RotationZ;

				electricInstallationSymbol.LocationType = symbolLocationType;
				// The chosen user location point is moved into view space with the object's 2D
				// matrix.
				electricInstallationSymbol.Location = musicRoomObject.GetMatrix2D().Transform(musicRoomObject.GetUserLocationPoint(locationType));
				electricInstallationSymbol.Angle = angle;
				// An empty colour from the settings means none is configured, so the user's
				// electrical symbol colour is used instead.
				Color symbolColor = TechnicalSymbolsSettingsHelper.Instance.GetSymbolColor(so.ObjectTypeID);
				electricInstallationSymbol.Color = symbolColor.IsEmpty ?
					Get.PritezaSettings.CurrentUserSettings.ElectricalSymbolsColor : symbolColor;
				// Width and height are multiplied by the scale configured for the object type.
				double symbolScale = TechnicalSymbolsSettingsHelper.Instance.GetSymbolScale(so.ObjectTypeID);
				electricInstallationSymbol.Width *= symbolScale;
				electricInstallationSymbol.Height *= symbolScale;
				symbols.Add(electricInstallationSymbol);
			}
			return symbols;
		}

		/// <summary>
		/// Collects the symbols of all given objects in their order. Null or empty input, and
		/// objects that give null, leave the result empty, but the list itself is never null.
		/// </summary>
		protected List<SimpleOutputSymbol> GetElectricSymbols(List<RoomObject> musicRoomObjects)
		{
			List<SimpleOutputSymbol> symbols = new List<SimpleOutputSymbol>();
			if (musicRoomObjects != null && musicRoomObjects.Count > 0)
			{


				foreach (var myRoomObject in musicRoomObjects)
				{
					var symbol = GetElectricSymbols(myRoomObject);
					if (symbol != null)
						symbols.AddRange(symbol);
				}
			}
			return symbols;
		}

		/// <summary>
		/// Wall view variant that places symbols on the face onto which the object is projected. It
		/// returns null when the chain from face object to sanitary type breaks, when the type is
		/// not shown on walls, when there are no connection points, or when the single symbol
		/// cannot be built. It returns an empty list when points exist but none of them maps to a
		/// buildable symbol.
		/// </summary>
		protected static List<SimpleOutputSymbol> GetElectricSymbols(Priteza.Framework.UI.Auxiliary.RoomObjectOnFace myRoomObject, AssociatedMode associatedMode)
		{
			var so = myRoomObject?.RoomObject?.SanitaryObject?.GetObjectType();
			if (so == null)
				return null;

			if (!TechnicalSymbolsSettingsHelper.Instance.GetSymbolShowOnWall(so.ObjectTypeID))
				return null;

			string symbolPath = TechnicalSymbolsSettingsHelper.Instance.GetSymbolPath(so.ObjectTypeID);
			if (string.IsNullOrEmpty(symbolPath))
			{
				var points = RoomFaceShell.BuildConnectionPoints(myRoomObject.RoomObject, null);
				if (points != null && points.Count > 0)
				{
					List<SimpleOutputSymbol> symbols = new List<SimpleOutputSymbol>();
					foreach (var cp in points)
					{
						uint symbolType = 0;
						if (cp.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.PowerSocket)
							symbolType = 105003; //Power Supply
						else if (cp.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.ElectricalBox)
							symbolType = 105002; //Electrical Box
						else if (cp.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.Light)
							symbolType = 105004; //Point for Lightning

						// Connection points need the object's face plane to be projected; without
						// a plane they are skipped.
						if (symbolType > 0 && myRoomObject.Plane != null)
						{
							// The connection point is first scaled by the object's width,
							// thickness and height factors and then projected onto the face plane.
							Matrix4D scaleMatrix = Matrix4D.BuildScale(myRoomObject.RoomObject.ScaleWidth, myRoomObject.RoomObject.ScaleThickness, myRoomObject.RoomObject.ScaleHeight);
							Point2D p = myRoomObject.Plane.Project(scaleMatrix.Transform(cp.Location));

							var electricInstallationSymbol = CreateElectricPointSymbol(associatedMode, symbolType, p);
							if (electricInstallationSymbol != null)
							{
								// Unlike the floor path, these symbols keep the centre anchor and
								// the angle 0 set by CreateElectricPointSymbol.
								symbols.Add(electricInstallationSymbol);
							}
						}

					}
					return symbols;
				}

			}
			else
			{
				// With a symbol path, the object type itself serves as the symbol type, and the
				// symbol is placed at the centre of the bounds of the object's shape on the face.
				var electricInstallationSymbol = CreateElectricPointSymbol(associatedMode, so.ObjectTypeID, myRoomObject.ShapeOnFace.GetBounds().Center);

				if (electricInstallationSymbol != null)
				{
					return new List<SimpleOutputSymbol> { electricInstallationSymbol };
				}
			}

			return null;
		}

		/// <summary>
		/// Shared builder for the helpers above. It looks up the path for the symbol type and
		/// returns null if none is set. Otherwise it builds a symbol centred on the location at
		/// angle 0, gives it the configured colour or, if that is empty, the user's electrical
		/// colour, and multiplies its width and height by the configured scale.
		/// </summary>
		private static SimpleOutputSymbol CreateElectricPointSymbol(AssociatedMode associatedMode, uint symbolType, Point2D location)
		{
			string symbolPath = TechnicalSymbolsSettingsHelper.Instance.GetSymbolPath(symbolType);
			if (string.IsNullOrEmpty(symbolPath))
				return null;
			var eli = OutputSymbolConstructor.Construct(associatedMode, symbolPath);

			eli.LocationType = OutputSymbol.OutputSymbolLocationType.Center;
			eli.Location = location;
			eli.Angle = 0;
			Color color = TechnicalSymbolsSettingsHelper.Instance.GetSymbolColor(symbolType);
			if (!color.IsEmpty)
			{
				eli.Color = color;
			}
			else
			{
				eli.Color = Get.PritezaSettings.CurrentUserSettings.ElectricalSymbolsColor;
			}

			double scale = TechnicalSymbolsSettingsHelper.Instance.GetSymbolScale(symbolType);

			eli.Width *= scale;
			eli.Height *= scale;

			return eli;
		}



		/// <summary>
		/// Stores the category switch, which the builders hand to GetActualCategories or
		/// GetAvailableCategories, before building the dimensions. The data argument is not used
		/// here.
		/// </summary>
		public virtual DimensionCollection BuildAutoDimensions(bool enabledDimensionCategories, DataRepresentation data = null)
		{
			// The value stays stored after the call, so a later parameterless BuildAutoDimensions
			// sees the same setting.
			EnabledCategories = enabledDimensionCategories;
			return BuildAutoDimensions();
		}

		/// <summary>
		/// When categories are on, the current view's dimensions may use the wall, room, floor
		/// marking, block and connector pair categories; otherwise only
		/// UserDefinedSurfaceDimension. Each call builds a new list, so callers may change it
		/// freely.
		/// </summary>
		protected static List<DimensionCategories> GetСurrentViewCategory(bool EnabledCategories)
		{
			var dimensionCategory = new List<DimensionCategories>();
			if (EnabledCategories)
			{
				dimensionCategory.Add(DimensionCategories.WallToWall);
				dimensionCategory.Add(DimensionCategories.WallToRoom);
				dimensionCategory.Add(DimensionCategories.RoomToRoom);
				dimensionCategory.Add(DimensionCategories.WallToFloorMarking);
				dimensionCategory.Add(DimensionCategories.FloorMarkingToFloorMarking);
				dimensionCategory.Add(DimensionCategories.FloorMarkingToRoom);
				dimensionCategory.Add(DimensionCategories.WallToBlock);
				dimensionCategory.Add(DimensionCategories.WallToConnector);
				dimensionCategory.Add(DimensionCategories.RoomToConnector);
				dimensionCategory.Add(DimensionCategories.RoomWallToConnector);
				dimensionCategory.Add(DimensionCategories.ConnectorToConnector);
				dimensionCategory.Add(DimensionCategories.ConnectorToWallEndToWallEnd);
				dimensionCategory.Add(DimensionCategories.BlockToBlock);
			}
			else
			{
				dimensionCategory.Add(DimensionCategories.UserDefinedSurfaceDimension);
			}
			return dimensionCategory;
		}

		/// <summary>
		/// The room object categories of the floor views, in the order their dimension rows stack:
		/// the floor plan's and then the technical floor plan's. Without categories every object
		/// goes to Room.
		/// </summary>
		protected static List<DimensionCategories> GetActualCategories(bool EnabledCategories)
		{
			// Each call builds a new list, so one caller's changes never reach another.
			var dimensionCategory = new List<DimensionCategories>();
			if (EnabledCategories)
			{
				dimensionCategory.Add(DimensionCategories.SeparatorHoodSelvesListLamp);
				dimensionCategory.Add(DimensionCategories.Mixer);
				dimensionCategory.Add(DimensionCategories.InstallationObject);
				dimensionCategory.Add(DimensionCategories.Furniture);
				dimensionCategory.Add(DimensionCategories.Worktop);
				dimensionCategory.Add(DimensionCategories.Bathtub);
				dimensionCategory.Add(DimensionCategories.TapBowl);
				dimensionCategory.Add(DimensionCategories.OtherObject);
				dimensionCategory.Add(DimensionCategories.BaseNavDimension);
				dimensionCategory.Add(DimensionCategories.BaseToColumnNavDimension);
				dimensionCategory.Add(DimensionCategories.ColumnNavDimension);
				dimensionCategory.Add(DimensionCategories.WorkTopNavDimension_WithDeformationAndRibbon);
				dimensionCategory.Add(DimensionCategories.WorkTopNavDimension_WithRibbon);
				dimensionCategory.Add(DimensionCategories.PanNavDimension);
				dimensionCategory.Add(DimensionCategories.TopNavDimension);
				dimensionCategory.Add(DimensionCategories.RoomObjectNavDimension);
				dimensionCategory.Add(DimensionCategories.BaseAndColumnDimension);
				dimensionCategory.Add(DimensionCategories.InstallationObjectDistance);
			}
			else
			{
				dimensionCategory.Add(DimensionCategories.Room);
			}
			return dimensionCategory;
		}

		/// <summary>
		/// The room object categories of the wall views, in the order their dimension rows stack.
		/// Without categories every object goes to SYMBOLS.
		/// </summary>
		protected static List<DimensionCategories> GetAvailableCategories(bool allowed)
		{
			var dimensionCategory = new List<DimensionCategories>();
			if (allowed)
			{
				dimensionCategory.Add(DimensionCategories.OTHER_SYMBOLS);
				dimensionCategory.Add(DimensionCategories.SINKS);
				dimensionCategory.Add(DimensionCategories.PIPING);
				dimensionCategory.Add(DimensionCategories.BASE_CABINETS);
				dimensionCategory.Add(DimensionCategories.WORKTOP);
				dimensionCategory.Add(DimensionCategories.TALL_CABINET);
				dimensionCategory.Add(DimensionCategories.WALL_CABINET_GAP);
				dimensionCategory.Add(DimensionCategories.WALL_CABINET);
				dimensionCategory.Add(DimensionCategories.ADAPTERS);
				dimensionCategory.Add(DimensionCategories.RADIATOR);
				dimensionCategory.Add(DimensionCategories.SANITARY_OBJECTS);
				dimensionCategory.Add(DimensionCategories.AGAGGREGATE);
			}
			else
			{
				dimensionCategory.Add(DimensionCategories.SYMBOLS);
			}
			return dimensionCategory;
		}

		/// <summary>
		/// The property is virtual so subclasses can change its behaviour; the base only stores the
		/// flag, which defaults to true.
		/// </summary>
		public virtual bool EnabledRoomObjectDimensions
		{
			get { return EnableRoomObjectDimensions; }
			set { EnableRoomObjectDimensions = value; }
		}
		private bool EnableRoomObjectDimensions = true;

		#region Private functions

		/// <summary>
		/// On when the current view's drawing layers draw sanitary objects or have the default
		/// points layer enabled.
		/// </summary>
		protected bool EnabledElectricLayer
		{
			get
			{
				var drawingLayers = GetCurrentViewDrawingLayers();
				return drawingLayers.DrawSaniObjects || drawingLayers.IsEnabled(DrawingLayersTypes.Defaults_Points_Layer);
			}
		}

		/// <summary>
		/// Maps the view mode to a drawing layer set. Floor gives room floor layers, ceiling gives
		/// level ceiling layers, and wall, mural and mural caps give level face layers. Technical
		/// gives room floor layers for a Room and level face layers otherwise, and any other mode
		/// gives level layers. The final return covers a null mode.
		/// </summary>
		protected DrawingLayers GetCurrentViewDrawingLayers()
		{
			if (AssociatedMode != null)
			{
				switch (AssociatedMode.ViewMode)
				{
					case (int)ViewModes.Floor:
						return ViewDrawingConfiguration.RoomFloorDrawingLayers;

					case (int)ViewModes.Ceiling:
						return ViewDrawingConfiguration.LevelCeilingDrawingLayers;

					case (int)ViewModes.Wall:
					case (int)ViewModes.Mural:
					case (int)ViewModes.MuralCaps:
						return ViewDrawingConfiguration.LevelFaceDrawingLayers;

					case (int)ViewModes.Technical:
						{
							if (AssociatedMode.Object is Priteza.Datamodel.Architect.Room)
								return ViewDrawingConfiguration.RoomFloorDrawingLayers;
							else
								return ViewDrawingConfiguration.LevelFaceDrawingLayers;
						}
					default:
						return ViewDrawingConfiguration.LevelDrawingLayers;
				}
			}
			return ViewDrawingConfiguration.RoomFloorDrawingLayers;
		}

		/// <summary>
		/// Level floor and technical share the level floor name, room wall and technical share the
		/// room face name, and Tile delegates to TileModeShell. Any other combination gives an
		/// empty string.
		/// </summary>
		public static string GetViewName(WorkModeCategory workModeCategory, ViewModes viewMode)
		{
			switch (workModeCategory)
			{
				case WorkModeCategory.Level:
					switch (viewMode)
					{
						case ViewModes.Floor:
						case ViewModes.Technical:
							return LevelFloorShell.ViewName;

						case ViewModes.Wall:
							return "LEVEL_WALL";
					}
					break;

				case WorkModeCategory.Room:
					switch (viewMode)
					{
						case ViewModes.Floor:
							return RoomFloorShell.ViewName;

						case ViewModes.Wall:
						case ViewModes.Technical:
							return RoomFaceShell.ViewName;
					}
					break;

				case WorkModeCategory.Tile:
					return TileModeShell.GetViewName(viewMode);

			}
			
			return String.Empty;
		}

		/// <summary>
		/// The path of the main view's panel that shows the mode: "MAINVIEW/" and the view name of its category and view
		/// mode, else of its shell.
		/// </summary>
		public static string GetMainViewPath(AssociatedMode mode)
		{
			// The integers stored on the mode are cast directly to the enums. A Room mode with a
			// Floor view gives "MAINVIEW/" plus RoomFloorShell.ViewName. A Level mode with a
			// Ceiling view has no mapping, so the shell from DraftElementManager supplies the
			// name.
			string viewName = GetViewName((WorkModeCategory)mode.WorkModeCategory, (ViewModes)mode.ViewMode);
			return "MAINVIEW/" + (viewName.Length > 0 ? viewName : DraftElementManager.GetAssociatedModeShell(mode).GetViewName());
		}

		#endregion

	}
}
