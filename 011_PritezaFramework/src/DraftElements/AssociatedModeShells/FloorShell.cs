/*
 * Produces the automatic plan dimensions of one room: distances from sanitary objects, murals and
 * groups to the walls, plus wall, covering-layer and aperture chains. Each builder collects points
 * per construction face in a FaceDimensionsDataDictionary. DimensionsBuilder turns those points
 * into dimensions, and MergeFaceDimensions drops repeats by checking them against a per-face
 * cache. That cache holds each face's start shift, control point and ordered category list, and a
 * category's position in the list decides how far out, in steps of 50, its chain is drawn.
 * StartShift reads the room's bounding lines, which BuildAutoDimensions recomputes, so a build
 * starts there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media.Media3D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom3D;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    /// <summary>
    /// Derived shells supply the visible objects and murals and the wall and additional dimension
    /// sets. This base class owns the face lookup, the shift stacking and the merging that all of
    /// them share. Its caches live across calls on the same instance, so _wallFaces, once built
    /// from the room, is reused by later builds.
    /// </summary>
    public abstract class FloorShell : AssociatedModeShell
    {
        private Room _room;
        /// <summary>
        /// The four bounding lines are set by CalculateRoomLines from the box around the straight
        /// wall faces, each face pushed out by its wall's thickness. Their vectors pair with face
        /// directions: the line with vector -Y lies at the box's minimum X, +X at minimum Y, +Y at
        /// maximum X and -X at maximum Y. StartShift compares a face's direction with these vectors
        /// to find its control point.
        /// </summary>
        protected StreightLine2D _minYLine;
        protected StreightLine2D _minXLine;
        protected StreightLine2D _maxYLine;
        protected StreightLine2D _maxXLine;
        /// <summary>
        /// Faces that object and mural dimensions attach to: the room's wall faces and, in output
        /// mode, mural faces. It is filled lazily by the first builder that needs it and is never
        /// reset, so later builds reuse it. In output mode the mural helpers take a mural's own
        /// faces out and put them back, so those faces cannot match themselves.
        /// </summary>
        private FaceCollection _wallFaces;
        /// <summary>
        /// Faces that received an object dimension in CreateObjectDimension during the current
        /// build. Once a mural face is in this set, ProcessLineOfFreeMural no longer dimensions it
        /// against itself. The set is cleared at the start of BuildAutoDimensions.
        /// </summary>
        private readonly FaceCollection _horizontalFaces = new FaceCollection();
        /// <summary>
        /// Грани стен, параллельные граничным линиям помещения.
        /// </summary>
        private Dictionary<StreightLine2D, List<WallFace>> _paralelFaces = new Dictionary<StreightLine2D, List<WallFace>>();
        /// <summary>
        /// Сдвиги и категории размерностей для граней.
        /// </summary>
        private Dictionary<ConstructionFace, FaceData> _facesData = new Dictionary<ConstructionFace, FaceData>();
        /// <summary>
        /// NaN marks the setting as not yet read. MaxWallDimensionDistance loads it once, so a
        /// later change to the user setting is not seen by this instance.
        /// </summary>
        private double _wallDistance = double.NaN;
        /// <summary>Сдвиг для размерности этажа (КОНСТАНТА)</summary>
        private const double FloorDimensionShift = 40.0;
        /// <summary>Сдвиг для размерности размер от оси (КИП)</summary>
        private const double HeightDimensionShift = -50.0;
        /// <summary>Отступ второго размера от стен (КОНСТАНТА)</summary>
        protected const double SecondWallDimensionShift = 100.0;
        /// <summary>Отступ первого размера от стен (КОНСТАНТА)</summary>
        private const double FirstWallDimensionShift = 0;
        /// <summary>Отступ положения второго размера от дополнительных отступов (КОНСТАНТА)</summary>
        protected const double SecondPositionWallDimensionShift = 50.0;
        /// <summary>Максимальное расстояние от грани мурала до стены.</summary>
        private const double MuralFaceMaxDistance = 15;
        /// <summary>
        /// Пороговый интервал от внешней стороны стены д.б. - 5мм
        /// </summary>
        private const double GlobalFaceMinDistancePosition = 5;

        /// <summary>
        /// room may be null; CalculateRoomLines and BuildAutoDimensions then return early, and the
        /// build yields no dimensions.
        /// </summary>
        public FloorShell(AssociatedMode associatedMode, Room room)
            : base(associatedMode)
        {
            this._room = room;
        }

        /// <summary>
        /// Помещение.
        /// </summary>
        public Room Room
        {
            get { return _room; }
            protected set { _room = value; }
        }

        /// <summary>
        /// Максимальная дистанция для
        /// определения стены для размерности.
        /// </summary>
        protected double MaxWallDimensionDistance
        {
            get
            {
                if(double.IsNaN(_wallDistance))
                    _wallDistance = Get.PritezaSettings.CurrentUserSettings.OutputObjectsMaxWallDistance;

                return _wallDistance;
            }
        }

        /// <summary>
        /// Минимальный размер мурала.
        /// </summary>
        protected double MuralMinSize
        {
            // Read from the user settings on every access, unlike MaxWallDimensionDistance, which
            // is cached after the first read.
            get { return Get.PritezaSettings.CurrentUserSettings.OutputMuralMinSize; }
        }

        /// <summary>
        /// Exposes the live collection, not a copy. It stays null until GetRoomObjectDimensions,
        /// GetGroupsDimensions or GetMuralsDimensions fills it, so the mural helpers that call
        /// RemoveRange and AddRange on it rely on one of those having run first.
        /// </summary>
        protected FaceCollection WallFaces => _wallFaces;

        /// <summary>
        /// Строить ли размерности до ближайшей стены.
        /// </summary>
        protected virtual bool EnabledDimensionsToNearestWall { get; set; } = false;

        /// <summary>
        /// Static and view-wide. In output mode murals join the room faces, mural faces are taken
        /// out of WallFaces while a mural is processed, and the build, arc and pipe-shaft side
        /// dimensions are produced. Outside output mode, object dimensions are still built but are
        /// hidden.
        /// </summary>
        protected static bool IsParticipatedInOutput => PritezaView.OutputMode;

        protected Dictionary<ConstructionFace, FaceData> FacesData => _facesData;

        protected FaceCollection HorizontalFaces => _horizontalFaces;

        /// <summary>
        /// GetFilteredRoomObjects removes entries from the returned list in place, so an
        /// implementation should return a list of its own rather than a shared one.
        /// </summary>
        protected abstract List<RoomObject> GetVisibleRoomObjects();

        /// <summary>
        /// Feeds GetMuralsDimensions; only murals with ShowDimensionsInOutput set produce anything
        /// there.
        /// </summary>
        protected abstract List<Mural> GetVisibleMurals();

        /// <summary>
        /// Called last by BuildAutoDimensions when wall dimensions are enabled for the view.
        /// BuildWallDimensions(Level) below builds such a set from a level.
        /// </summary>
        protected abstract DimensionCollection BuildWallDimensions();

        /// <summary>
        /// Called by BuildAutoDimensions after the group dimensions and before the wall dimensions,
        /// so the categories it uses take face slots in that order.
        /// </summary>
        protected abstract DimensionCollection BuildAdditionalDimensions();

        /// <summary>
        /// Rebuilds the four bounding lines and the map from each line to the straight wall faces
        /// running in its direction. BuildWallDimensions and BuildFloorSpecifiedLines use that map
        /// to chain several parallel faces into one dimension.
        /// </summary>
        private void CalculateRoomLines()
        {
            // Cleared before the null-room check, so a null room leaves the map empty. The four
            // lines then keep their values from any earlier call, or stay null before the first
            // one.
            _paralelFaces.Clear();

            // Tolerance for matching a unit face direction against an axis vector; only faces
            // parallel to an axis within it land in one of the four lists.
            const double epsilon = 0.001;
            double minXCoord = double.MaxValue, minYCoord = double.MaxValue, maxXCoord = double.MinValue, maxYCoord = double.MinValue;
            List<WallFace> minYFaces = new List<WallFace>();
            List<WallFace> maxYFaces = new List<WallFace>();
            List<WallFace> minXFaces = new List<WallFace>();
            List<WallFace> maxXFaces = new List<WallFace>();
            Vector2D minYDirection = -Vector2D.OrtY;
            Vector2D maxYDirection = Vector2D.OrtY;
            Vector2D maxXDirection = Vector2D.OrtX;
            Vector2D minXDirection = -Vector2D.OrtX;

            if(_room == null)
                return;

            foreach(WallFace wallFace in _room.WallFaces)
            {
                // Arc walls neither widen the box nor join a list; BuildWallDimensions gives them
                // arc dimensions instead.
                if(double.IsNaN(wallFace.Wall.Radius) == false)
                    continue;

                Vector2D faceGlobalDirection = wallFace.GlobalDirection;
                // Points are moved by the wall normal times the wall thickness, so the box is
                // measured across the wall body. Example: a face from (0,0) to (4000,0) on a wall
                // with normal (0,-1) and thickness 200 contributes (0,-200) and (4000,-200).
                Vector2D faceDisplacement = wallFace.Wall.Normal * wallFace.Wall.Thickness;
                Point2D startPoint2D = wallFace.GlobalStartPoint + faceDisplacement;
                Point2D endPoint2D = wallFace.GlobalEndPoint + faceDisplacement;

                // Keeps a running min and max over both ends of every straight face. With no
                // straight faces the coordinates stay at double.MaxValue and double.MinValue, and
                // the lines are built through those extremes.
                if(minXCoord > startPoint2D.X)
                    minXCoord = startPoint2D.X;
                if(minXCoord > endPoint2D.X)
                    minXCoord = endPoint2D.X;

                if(maxXCoord < startPoint2D.X)
                    maxXCoord = startPoint2D.X;
                if(maxXCoord < endPoint2D.X)
                    maxXCoord = endPoint2D.X;

                if(minYCoord > startPoint2D.Y)
                    minYCoord = startPoint2D.Y;
                if(minYCoord > endPoint2D.Y)
                    minYCoord = endPoint2D.Y;

                if(maxYCoord < startPoint2D.Y)
                    maxYCoord = startPoint2D.Y;
                if(maxYCoord < endPoint2D.Y)
                    maxYCoord = endPoint2D.Y;

                // A diagonal face matches none of the four directions: it widens the box but no
                // line chains it. Each face matches at most one direction, because the four
                // vectors differ.
                if(faceGlobalDirection.Equals(minYDirection, epsilon))
                    minYFaces.Add(wallFace);
                if(faceGlobalDirection.Equals(maxYDirection, epsilon))
                    maxYFaces.Add(wallFace);
                if(faceGlobalDirection.Equals(minXDirection, epsilon))
                    minXFaces.Add(wallFace);
                if(faceGlobalDirection.Equals(maxXDirection, epsilon))
                    maxXFaces.Add(wallFace);
            }

            // Each line passes through a box corner: the -Y and +X lines through (minX, minY), and
            // the +Y and -X lines through (maxX, maxY).
            _minYLine = new StreightLine2D(new Point2D(minXCoord, minYCoord), minYDirection);
            _maxYLine = new StreightLine2D(new Point2D(maxXCoord, maxYCoord), maxYDirection);
            _minXLine = new StreightLine2D(new Point2D(minXCoord, minYCoord), maxXDirection);
            _maxXLine = new StreightLine2D(new Point2D(maxXCoord, maxYCoord), minXDirection);
            // Each key's vector equals the direction of the faces in its list. StartShift and
            // BuildWallDimensions rely on that pairing when they match a face to a line by vector.
            _paralelFaces.Add(_minYLine, minYFaces);
            _paralelFaces.Add(_minXLine, maxXFaces);
            _paralelFaces.Add(_maxYLine, maxYFaces);
            _paralelFaces.Add(_maxXLine, minXFaces);
        }

        /// <summary>
        /// Returns the derived class's visible objects, minus those without a sanitary object and
        /// those whose type the current view's drawing layers hide for this view mode.
        /// </summary>
        protected List<RoomObject> GetFilteredRoomObjects()
        {
            List<RoomObject> roomObjects = GetVisibleRoomObjects();

            // Walks backwards so that RemoveAt does not shift entries that are still to be
            // checked.
            for(int i = roomObjects.Count - 1; i >= 0; i--)
            {
                RoomObject roomObject = roomObjects[i];

                if(roomObject.SanitaryObject == null)
                {
                    roomObjects.RemoveAt(i);
                    continue;
                }

                SanitaryObjectType type = roomObject.SanitaryObject.GetObjectType();
                if(GetCurrentViewDrawingLayers().IsVisibleRoomObjectType(type, this.AssociatedMode.ViewMode) == false)
                {
                    roomObjects.RemoveAt(i);
                    continue;
                }
            }

            return roomObjects;
        }

        /// <summary>
        /// A null type, as for an object without a sanitary object, counts as disabled. Derived
        /// shells can override the rule for their view.
        /// </summary>
        protected virtual bool EnabledDimensions(SanitaryObjectType type)
        {
            if(type == null)
                return false;

            return type.EnabledDimensionsOnFloor;
        }

        /// <summary>
        /// Computes the start shift of every wall face of the room up front, so the object
        /// dimensions are stacked outward from the same shifts on each face.
        /// </summary>
        private void CalculateGlobalFaceStartShifts()
        {
            // Called only for its side effect. It seeds _facesData with each face's start shift
            // and control point before any category is registered, so later GetMultiplier calls on
            // these faces find an entry. It needs _wallFaces to be set.
            foreach(ConstructionFace face in _wallFaces)
            {
                GetStartShift(face, out Point2D controlPoint);
            }
        }

        /// <summary>
        /// Returns a face's start shift and control point. They are computed with StartShift on
        /// first use and every later call is served from _facesData, so all categories on a face
        /// stack from the same base. BuildAutoDimensions empties the cache at each build.
        /// </summary>
        protected override double GetStartShift(ConstructionFace face, out Point2D controlPoint)
        {
            if(_facesData.ContainsKey(face) == false)
            {
                double shift = StartShift(face, out Point2D controlPointForCalc);
                _facesData.Add(face, new FaceData(shift, controlPointForCalc));
            }

            controlPoint = _facesData[face].ControlPoint;
            return _facesData[face].StartShift;
        }

        /// <summary>
        /// Все доступные плоские фейсы помещения.
        /// </summary>
        /// <param name="room">Помещение.</param>
        /// <returns>Коллекция фейсов.</returns>
        protected static FaceCollection GetRoomFaces(Room room)
        {
            FaceCollection roomFaces = new FaceCollection();
            roomFaces.AddRange(room.WallFaces);

            // Murals are added only in output mode. Vertical and column murals, and murals grouped
            // under a shower drain, stay out, so lookups against this collection do not find their
            // faces.
            if(IsParticipatedInOutput)
            {
                foreach(Mural mural in room.Murals)
                {
                    if((mural is VerticalMural) == false
                        && (mural is ColumnMural) == false
                        && (mural.Group is ShowerDrainGroup) == false)
                        roomFaces.AddRange(mural.Faces);
                }
            }

            return roomFaces;
        }

        /// <summary>
        /// Entry point of a build, and the order of the blocks below matters. GetMultiplier gives
        /// each category the next slot on a face the first time it is asked, so object dimensions
        /// claim inner slots before murals, groups, additional and wall dimensions. Example with
        /// categories enabled: a face that first serves a Mixer chain and then a FreeMural chain
        /// gives them slots 0 and 1, at shifts 40 and 90.
        /// </summary>
        public override DimensionCollection BuildAutoDimensions(bool enabledCategories, DataRepresentation data = null)
        {
            this.EnabledCategories = enabledCategories;
            // Runs before the caches are cleared and before the null check, because StartShift
            // reads these lines as soon as a face shift is requested.
            CalculateRoomLines();

            // These caches are per build; _wallFaces is kept between builds.
            _horizontalFaces.Clear();
            _facesData.Clear();

            DimensionCollection result = new DimensionCollection();
            // A null room returns here with nothing. Otherwise mural and group dimensions are
            // skipped in the ceiling view. Object dimensions follow EnabledRoomObjectDimensions,
            // and the others follow their output-page settings.
            if(_room == null)
                return result;

            //============================================================================
            if(EnabledRoomObjectDimensions)
                result.AddRange(GetRoomObjectDimensions());

            //============================================================================
            if(AssociatedMode.ViewMode != (int)ViewModes.Ceiling
                && OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.Mural))
                result.AddRange(GetMuralsDimensions());

            //============================================================================
            if(AssociatedMode.ViewMode != (int)ViewModes.Ceiling
                && OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.GroupObject))
                result.AddRange(GetGroupsDimensions());

            //============================================================================
            if(OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.FloorAdditional))
                result.AddRange(BuildAdditionalDimensions());
            //============================================================================

            if(OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.Wall))
                result.AddRange(BuildWallDimensions());

            return result;
        }

        /// <summary>
        /// Sorts the visible room objects into dimension categories and builds one dimension set
        /// per category. It then builds a shared set of connection-point distances, and each set is
        /// merged against the per-face cache. Electric symbols are gathered again and moved apart
        /// along the way. Outside output mode the results are returned hidden but are still
        /// recorded in _facesData.
        /// </summary>
        protected DimensionCollection GetRoomObjectDimensions()
        {
            if(_wallFaces == null)
                _wallFaces = GetRoomFaces(Room);

            // Must follow the _wallFaces initialisation above, since it iterates that collection.
            this.CalculateGlobalFaceStartShifts();
            List<DimensionCategories> actualCategories = AssociatedModeShell.GetActualCategories(EnabledCategories);
            // Without categories the separator category is absent (IndexOf returns -1), and the
            // two categories are inserted at position 0.
            int separatorCategoryIndex = actualCategories.IndexOf(DimensionCategories.SeparatorHoodSelvesListLamp);

            // Places the two separator categories right after SeparatorHoodSelvesListLamp.
            // Example: [Room, SeparatorHoodSelvesListLamp, Mixer] becomes [Room,
            // SeparatorHoodSelvesListLamp, SeparatorTool, SeparatorLamp, Mixer].
            actualCategories.InsertRange(separatorCategoryIndex + 1, new List<DimensionCategories>()
            {
                DimensionCategories.SeparatorTool,
                DimensionCategories.SeparatorLamp
            });

            // Creates one list per category. The separator branches and FillObjectsData index this
            // dictionary directly, so any category they use must be in actualCategories, or the
            // lookup throws KeyNotFoundException.
            Dictionary<DimensionCategories, List<RoomObject>> objectsData = new Dictionary<DimensionCategories, List<RoomObject>>();
            foreach(DimensionCategories category in actualCategories)
            {
                objectsData.Add(category, new List<RoomObject>());
            }

            // The objects' electrical symbols are gathered afresh into the electric layer.
            ResetElectricLayerSymbols();
            List<RoomObject> visibleObjects = this.GetFilteredRoomObjects();
            foreach(RoomObject roomObject in visibleObjects)
            {
                // type can be null; EnabledDimensions then returns false, and that guards the
                // dereferences of type in the branches below.
                SanitaryObjectType type = roomObject.SanitaryObject?.GetObjectType();
                // Не показывать размеры для устройств с установленным признаком "Не показывать размеры"
                bool enabledDimensions = EnabledDimensions(type);
                var electricSymbols = this.GetElectricSymbols(roomObject);
                // An object with electric symbols always adds its symbols to the electric layer,
                // even when its dimensions are off. In categories mode, when the first symbol is
                // electrical, the object is filed under a separator category and skips the
                // ordinary category sorting below.
                if(electricSymbols != null && electricSymbols.Count > 0)
                {
                    this.ElectricLayerSymbols.AddRange(electricSymbols);

                    if(enabledDimensions == false)
                        continue;

                    if(this.EnabledCategories == true && OutputSymbolConstructor.IsElectricalSymbol(electricSymbols[0].Filepath) == true)
                    {
                        // Point-mounted objects are split by where their centre lies. A centre
                        // inside a window or door whose height span includes the object's mounting
                        // height goes to SeparatorTool; anything else goes to SeparatorLamp.
                        if(type.MountingType == MountingTypes.PointMounting)
                        {
                            // Centre of the object's footprint in global coordinates; for an
                            // object 600 wide and 100 thick this is the transform of local (300,
                            // 50).
                            Point2D point2D = roomObject.GetMatrix2D().Transform(new Point2D(roomObject.Width / 2, roomObject.Thickness / 2));

                            if(IsOnWall(point2D, roomObject.GlobalMountingHeight) != null)
                                objectsData[DimensionCategories.SeparatorTool].Add(roomObject);
                            else
                                objectsData[DimensionCategories.SeparatorLamp].Add(roomObject);
                        }
                        else
                        {
                            objectsData[DimensionCategories.SeparatorHoodSelvesListLamp].Add(roomObject);
                        }

                        continue;
                    }
                }
                if(enabledDimensions == true)
                {
                    // Добавление объектов в созданные категории размерностей.
                    if(type?.SubCategory?.Category != null)
                    {
                        // Without categories, every dimensioned object goes to the single Room
                        // category; only objects whose type has a category get this far.
                        if(this.EnabledCategories == false)
                        {
                            objectsData[DimensionCategories.Room].Add(roomObject);
                        }
                        else
                        {
                            FillObjectsData(objectsData, roomObject, type);
                        }
                    }
                }
            }

            // Runs after the loop, so every gathered symbol is known before overlaps are resolved.
            MoveElectricSymbols();

            DimensionCollection wallDimensions = new DimensionCollection();
            // With categories on, objects filed under InstallationObjectDistance are dropped from
            // the per-category pass. That category's dimensions come from
            // commonFaceDimensionsData, which GetObjectsDimensions fills for point-and-elevation
            // types.
            if(EnabledCategories && objectsData[DimensionCategories.InstallationObjectDistance].Count > 0)
            {
                objectsData[DimensionCategories.InstallationObjectDistance].Clear();
            }
            // Shared across all categories, so connection-point segments from objects of different
            // categories on one face end up in the same chain.
            FaceDimensionsDataDictionary commonFaceDimensionsData = new FaceDimensionsDataDictionary();
            foreach(KeyValuePair<DimensionCategories, List<RoomObject>> keyValuePair in objectsData)
            {
                if(keyValuePair.Value.Count != 0)
                {
                    wallDimensions.AddRange(GetObjectsDimensions(keyValuePair.Value, keyValuePair.Key, commonFaceDimensionsData));
                }
            }

            // Built once after all categories. Its InstallationObjectDistance slot on each face
            // was reserved by GetObjectsDimensions when that face was first seen.
            if(commonFaceDimensionsData.Count > 0)
            {
                var result = DimensionsBuilder.BuildDimensions(commonFaceDimensionsData, AssociatedMode, 3);

                wallDimensions.AddRange(MergeFaceDimensions(result));
            }

            // Outside output mode the dimensions are still returned and recorded in _facesData,
            // but they are hidden.
            if(!PritezaView.OutputMode)
            {
                foreach(Dimension dimension in wallDimensions)
                {
                    dimension.Visible = false;
                }
            }
            return wallDimensions;
        }

        /// <summary>
        /// Pushes overlapping electric symbols apart along each anchor symbol's rotated Y axis.
        /// Symbol sizes are divided by 10 times the tool scale to get plan lengths. For each
        /// anchor, later symbols within its reach are stacked. Symbols at nearly the same spot
        /// advance both running offsets, symbols on the anchor's +X side advance the width offset,
        /// and the rest advance the height offset. A symbol moves at most once.
        /// </summary>
        private void MoveElectricSymbols()
        {
            List<SimpleOutputSymbol> movedSymbols = new List<SimpleOutputSymbol>();
            for(int i = 0; i < this.ElectricLayerSymbols.Count; i++)
            {
                var symbol1 = this.ElectricLayerSymbols[i];
                // Reach of the anchor, taken from its width. Example: a width of 100 at scale 1
                // gives 10.
                double movingDistHeight = symbol1.Width / (10 * UI.Tools.BaseDraftElementTool.Scale);
                double symbolAngle = symbol1.Angle * Math.PI / 180;

                Vector2D globalOx = Vector2D.OrtX.Rotate(symbolAngle);
                Vector2D globalOy = Vector2D.OrtY.Rotate(symbolAngle);
                double symbolWidth = symbol1.Height / (10 * UI.Tools.BaseDraftElementTool.Scale);
                double currentSymbolCurrentWidth = symbolWidth;
                // Segment along the anchor's rotated X axis. Projecting a candidate onto it tells
                // how far along that axis the candidate sits from the anchor.
                StreightLine2D heightLine2 = new Segment2D(symbol1.Location - movingDistHeight * globalOx, symbol1.Location + movingDistHeight * globalOx);
                double currentShiftHeight = 0;
                double currentShiftWidth = 0;
                // Symbols anchored TopLeft step by half a size; all others step by the full size.
                double factor = (symbol1.LocationType == OutputSymbol.OutputSymbolLocationType.TopLeft) ? 0.5 : 1;
                for(int j = i + 1; j < this.ElectricLayerSymbols.Count; j++)
                {
                    if(movedSymbols.Contains(this.ElectricLayerSymbols[j]))
                        continue;

                    // Cheap radius filter, applied before the projection test.
                    if(symbol1.Location.Distance(this.ElectricLayerSymbols[j].Location) > movingDistHeight)
                        continue;

                    Point2D projH = heightLine2.Project(this.ElectricLayerSymbols[j].Location);
                    double distH = projH.Distance(symbol1.Location);

                    if(distH > movingDistHeight)
                        continue;

                    double symbolsOffsetH = new Vector2D(symbol1.Location, projH) * globalOx;
                    double shift = currentShiftHeight;
                    double symbol2Height = this.ElectricLayerSymbols[j].Height / (10 * UI.Tools.BaseDraftElementTool.Scale);
                    // Worked case with scale 1, factor 1 and anchor height 60. A symbol 40 high at
                    // the same spot (distH 0) raises both offsets to 6 and moves by 6. A second
                    // symbol 30 high at the same spot raises both offsets to 10 and moves by 10.
                    if(distH < 3)
                    {
                        currentShiftWidth += factor * symbolWidth;
                        currentShiftHeight += factor * currentSymbolCurrentWidth;
                        shift = currentShiftHeight;
                        symbolWidth = symbol2Height;
                        currentSymbolCurrentWidth = symbol2Height;
                    }
                    else if(symbolsOffsetH > 0)
                    {
                        // A symbol on the anchor's +X side is stacked by the width offset, which
                        // grows by the size of the previous such symbol.
                        currentShiftWidth += factor * symbolWidth;
                        shift = currentShiftWidth;
                        symbolWidth = symbol2Height;
                    }
                    else
                    {
                        // A symbol on the -X side, or exactly abreast, is stacked by the height
                        // offset.
                        currentShiftHeight += factor * currentSymbolCurrentWidth;
                        shift = currentShiftHeight;
                        currentSymbolCurrentWidth = symbol2Height;
                    }

                    // Moves the symbol along rotated Y by the chosen offset and marks it, so later
                    // anchors leave it in place. The anchor itself may have been moved earlier and
                    // still acts as an anchor.
                    this.ElectricLayerSymbols[j].Location = this.ElectricLayerSymbols[j].Location + globalOy * shift;
                    movedSymbols.Add(this.ElectricLayerSymbols[j]);
                }
            }
        }

        /// <summary>
        /// Добавляет каждой категории размерностей свой список. Наполняет этот список объектами.
        /// </summary>
        protected virtual void FillObjectsData(Dictionary<DimensionCategories, List<RoomObject>> objectsData, RoomObject roomObject, SanitaryObjectType type)
        {
            // Sorts by the type's sanitary category, and types not listed fall to OtherObject.
            // Kitchen sink sub-types go to Furniture, and the second one also goes to Worktop. The
            // third is skipped when its IDM object connects to a worktop. Worktop and wall-mounted
            // sinks go to Worktop, a sink described as FrameworkStrings.SINK goes to Bathtub, and
            // other sinks go to InstallationObject.
            switch(type.SubCategory.Category.Type)
            {
                // Смеситель
                case SanitaryCategoryTypes.Mixer:
                    objectsData[DimensionCategories.Mixer].Add(roomObject);
                    break;
                // Кухонные тумбы.
                case SanitaryCategoryTypes.KitchenFurniture:
                    objectsData[DimensionCategories.SeparatorHoodSelvesListLamp].Add(roomObject);
                    break;
                case SanitaryCategoryTypes.Installation:
                    objectsData[DimensionCategories.InstallationObject].Add(roomObject);
                    break;
                // Раковины.
                case SanitaryCategoryTypes.Sink:
                    if(type.SubCategory.Type == SanitarySubCategoryTypes.KitchenSinkTypes1)
                    {
                        objectsData[DimensionCategories.Furniture].Add(roomObject);
                    }
                    else if(type.SubCategory.Type == SanitarySubCategoryTypes.KitchenSinkTypes3)
                    {
                        if(!IDMWorktopObject.IsWorktopConnection(roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject))
                            objectsData[DimensionCategories.Furniture].Add(roomObject);
                    }
                    // Кухонная мойка
                    else if(type.SubCategory.Type == SanitarySubCategoryTypes.KitchenSinkTypes2)
                    {
                        objectsData[DimensionCategories.Furniture].Add(roomObject);

                        // А так же в обрезках для мебели.
                        objectsData[DimensionCategories.Worktop].Add(roomObject);
                    }
                    // Столешницы для раковин.
                    else if(type.SubCategory.Type == SanitarySubCategoryTypes.WorktopSink
                        || type.SubCategory.Type == SanitarySubCategoryTypes.WallmountedSink)
                    {
                        objectsData[DimensionCategories.Worktop].Add(roomObject);
                    }
                    else if(type.Description == FrameworkStrings.SINK)
                    {
                        objectsData[DimensionCategories.Bathtub].Add(roomObject);
                    }
                    else
                    {
                        objectsData[DimensionCategories.InstallationObject].Add(roomObject);
                    }
                    break;
                // Унитаз.
                case SanitaryCategoryTypes.Toilet:
                    objectsData[DimensionCategories.TapBowl].Add(roomObject);
                    break;
                // Ванна.
                case SanitaryCategoryTypes.Bathtub:
                    objectsData[DimensionCategories.Bathtub].Add(roomObject);
                    break;
                default:
                    objectsData[DimensionCategories.OtherObject].Add(roomObject);
                    break;
            }
        }

        /// <summary>
        /// Builds one category's dimensions. Objects with a snap point or a centre dimension go
        /// through CreateObjectDimension, and the others go through CalculateObjectDimension. All
        /// of them feed a local face dictionary that is built and merged at the end.
        /// EnabledDimensionsToNearestWall is forced on per object for the two separator categories
        /// and for shower-drain objects, then restored. GetConstructionFace falls back to the
        /// nearest room wall only while that flag is set.
        /// </summary>
        private DimensionCollection GetObjectsDimensions(List<RoomObject> objects, DimensionCategories category, FaceDimensionsDataDictionary commonFaceDimensionsData)
        {
            FaceDimensionsDataDictionary _faceDimensionsDataLocal = new FaceDimensionsDataDictionary();

            bool originalEnabledDimensionsToNearestWall = EnabledDimensionsToNearestWall;

            foreach(RoomObject roomObject in objects)
            {
                var type = roomObject.SanitaryObject.GetObjectType();

                if(category == DimensionCategories.SeparatorTool || category == DimensionCategories.SeparatorLamp)
                {
                    // Всегда от стены
                    EnabledDimensionsToNearestWall = true;
                }
                else if(SanitaryObjectTypeManager.Instance.IsShowerDrainObject(roomObject.SanitaryObject))
                {
                    // Размерности для душа, слива д.б. всегда
                    EnabledDimensionsToNearestWall = true;
                }
                Point2D snapPoint = SanitaryObjectTypeManager.Instance.GetSnapPoint(roomObject, type);
                if(snapPoint.IsNaN() == false)
                {
                    // Keeps only the snap point's local X and drops it onto the object's inner
                    // edge at local Y 0, so the dimension measures along that edge. Example: a
                    // snap point (250, 80) becomes (250, 0).
                    snapPoint = new Point2D(snapPoint.X, 0);
                }
                if(type.HasDimensionToCenter == true || snapPoint.IsNaN() == false)
                {
                    // The last argument asks for point-and-elevation data. Only then can
                    // CreateObjectDimension return a face with points for the shared
                    // connection-point chain.
                    var faceAndPoints = CreateObjectDimension(roomObject, _faceDimensionsDataLocal, snapPoint, category, type.DimensioningType == SanitaryDimensioningTypes.PointAndElevation);
                    if(faceAndPoints != null)
                    {
                        // Отдельный блок с дополнительным заполнением данных с размерностью точки подключения от стены
                        ConstructionFace face = faceAndPoints.Item1;

                        // The first time a face appears in the shared dictionary, GetFaceShift
                        // reserves the InstallationObjectDistance slot on it and supplies its
                        // control point.
                        if(commonFaceDimensionsData[face] == null)
                        {
                            commonFaceDimensionsData[face] = new DimensionsData();
                            commonFaceDimensionsData[face].Shift = GetFaceShift(face, DimensionCategories.InstallationObjectDistance, out Point2D controlPointForCalc);
                            commonFaceDimensionsData[face].DimensionCategory = DimensionCategories.InstallationObjectDistance;
                            commonFaceDimensionsData[face].ControlPoint = controlPointForCalc;
                        }

                        commonFaceDimensionsData[face].Points.AddRange(faceAndPoints.Item2);
                    }
                }
                else
                {
                    CalculateObjectDimension(roomObject, _faceDimensionsDataLocal, category);
                }

                // Restored after every object, so the override for one object does not carry over
                // to the next.
                EnabledDimensionsToNearestWall = originalEnabledDimensionsToNearestWall;
            }

            EnabledDimensionsToNearestWall = originalEnabledDimensionsToNearestWall;

            // Built and merged against _facesData before returning, so later categories see these
            // dimensions as already present on their faces.
            return MergeFaceDimensions(DimensionsBuilder.BuildDimensions(_faceDimensionsDataLocal, AssociatedMode, 3));
        }

        /// <summary>
        /// Создает размерности для объекта с центром отверстия на/внутри объекта/стены.
        /// </summary>
        /// <param name="roomObject">Объект.</param>
        /// <param name="faceDimensionsData">Прототипы размерностей.</param>
        private Tuple<ConstructionFace, List<Point2D>> CreateObjectDimension(RoomObject roomObject, FaceDimensionsDataDictionary faceDimensionsData, Point2D ps1, DimensionCategories dimensionCategory, bool isDimensionFromPointAndElevation)
        {
            // Picks reference lines on the object and finds, for each line, a wall face to
            // dimension against. It adds the line's midpoint, or the transformed snap point ps1,
            // to that face's data, along with aperture and drain points. When
            // isDimensionFromPointAndElevation is set, it returns the face and line ends of the
            // last matched line that took the plain-point branch; otherwise it returns null.
            Tuple<ConstructionFace, List<Point2D>> result = null;

            StreightLine2DCollection lines = new StreightLine2DCollection();

            double width = roomObject.Width;
            double thickness = roomObject.Thickness;
            AffineTransform objectMatrix = roomObject.GetMatrix2D();

            Point2D objectInternalStartPoint = objectMatrix.Transform(Point2D.Zero);
            Point2D objectInernalEndPoint = objectMatrix.Transform(new Point2D(width, 0));
            Point2D objectExternalStartPoint = objectMatrix.Transform(new Point2D(0, thickness));
            Point2D objectExternalEndPoint = objectMatrix.Transform(new Point2D(width, thickness));

            // Centred objects use two lines through the footprint centre. The lines are built from
            // global X and Y, so they are axis-aligned in plan even for a rotated object. Example:
            // an unrotated object 600 by 400 at the origin gives (0,200)-(600,200) and
            // (300,0)-(300,400).
            if(roomObject.UserLocationType == RoomElement.UserLocationTypes.Center)
            {
                Point2D middlePoint = objectMatrix.Transform(new Point2D(width / 2, thickness / 2));
                lines.Add(new StreightLine2D(new Point2D(objectInternalStartPoint.X, middlePoint.Y), new Point2D(objectInernalEndPoint.X, middlePoint.Y)));
                lines.Add(new StreightLine2D(new Point2D(middlePoint.X, objectInternalStartPoint.Y), new Point2D(middlePoint.X, objectExternalStartPoint.Y)));
            }
            else
            {
                // Otherwise the inner and outer long edges are used, with the outer edge reversed.
                // The two short edges are added only when nearest-wall dimensions are on and the
                // object stands farther from its wall than MaxWallDimensionDistance.
                lines.Add(new StreightLine2D(objectInternalStartPoint, objectInernalEndPoint));
                lines.Add(new StreightLine2D(objectExternalEndPoint, objectExternalStartPoint));

                // Дополнительная размерность к ближайшей стене.
                if(EnabledDimensionsToNearestWall && roomObject.DistanceY > MaxWallDimensionDistance)
                {
                    lines.Add(new StreightLine2D(objectExternalStartPoint, objectInternalStartPoint));
                    lines.Add(new StreightLine2D(objectInernalEndPoint, objectExternalEndPoint));
                }
            }

            List<Point2D> additionalPoints = new List<Point2D>();
            // Считаем точки первого сегмента ниши.
            if(roomObject.Group is ShowerDrainGroup group)
            {
                // For a shower drain group, the drain span is measured back from the object's
                // local origin by DrainDistanceX, using the user width when a cut object exists,
                // plus the object's own inner ends. Example: DrainDistanceX 300 and width 800 give
                // local points (-300,0) and (500,0).
                additionalPoints.Add(objectMatrix.Transform(new Point2D(-group.DrainDistanceX, 0)));

                double drainWidth = group.CutObject != null ? group.UserWidth : group.Width;
                additionalPoints.Add(objectMatrix.Transform(new Point2D((-group.DrainDistanceX) + drainWidth, 0)));
                additionalPoints.Add(objectInternalStartPoint);
                additionalPoints.Add(objectInernalEndPoint);
            }

            ConstructionFace face = null;

            foreach(var line in lines)
            {
                var points = new List<Point2D>();
                // _wallFaces must be set by the caller; GetRoomObjectDimensions sets it before any
                // category is processed.
                face = GetConstructionFace(line, this._wallFaces);

                if(face == null)
                {
                    // Проверяем объекты которые могут висеть на стене.
                    if((dimensionCategory == DimensionCategories.SeparatorLamp || dimensionCategory == DimensionCategories.SeparatorTool)
                        && this.EnabledDimensionsToNearestWall == false)
                    {
                        // A separator object with no matching face and no nearest-wall fallback
                        // may hang inside a window or door opening. The aperture found at the line
                        // midpoint and the object's mounting height supplies the face, back side
                        // first, and its outer ends become extra points.
                        var verticalGroupObject = roomObject.GetRoomObjectLight();
                        if(verticalGroupObject != null)
                        {
                            // Определение грани, на которой висит объект.
                            Aperture aperture = IsOnWall(Point2D.GetMiddlePoint(line.P1, line.P2), roomObject.GlobalMountingHeight);
                            if(aperture != null)
                            {
                                face = aperture.BackAperturableFace ?? aperture.FrontAperturableFace;
                                points.Add(aperture.OuterStartPoint);
                                points.Add(aperture.OuterEndPoint);
                            }

                            if(face == null)
                            {
                                continue;
                            }
                        }
                    }

                    if(face == null)
                        continue;
                }

                // Recorded so that ProcessLineOfFreeMural does not dimension this face against
                // itself later in the build.
                _horizontalFaces.Add(face);

                // Генерация данных для добавления размерности.
                if(faceDimensionsData[face] == null)
                {
                    faceDimensionsData[face] = new DimensionsData();
                }

                List<string> ignoreTypes = new List<string>();

                // Collects the special-group types whose dimensions are off for this shell; they
                // are passed on as the types to ignore when collecting visible connection points.
                // The list is rebuilt for every matched line.
                foreach(SanitaryObjectType sanitaryObjectType in SanitaryObjectTypeManager.Instance.GetSubcategory(SanitarySubCategoryTypes.SpecialGroup).ObjectTypes)
                {
                    if(!EnabledDimensionByType(sanitaryObjectType))
                        ignoreTypes.Add(sanitaryObjectType.Description);
                }

                // Connection points are used only for the SeparatorConnectionPoints category. In
                // that case each visible point, transformed to global, is added instead of the
                // midpoint, aperture and drain points.
                List<SanitaryConnectionPoint> filteredSymbols = dimensionCategory == DimensionCategories.SeparatorConnectionPoints ? RoomFaceShell.GetVisibleSanitaryObjectConnectionPoints(roomObject, ignoreTypes) : null;

                if(filteredSymbols != null && filteredSymbols.Count > 0)
                {
                    // Добавление разделителей.
                    foreach(SanitaryConnectionPoint connectionPoint in filteredSymbols)
                    {
                        faceDimensionsData[face].Points.Add(objectMatrix.Transform(connectionPoint.Location.ToPointXY()));
                    }
                }
                else
                {
                    // Midpoint of the reference line, or the snap point when one was given; the
                    // same snap point is used for every line of the object.
                    Point2D linePs1 = new Point2D((line.P1.X + line.P2.X) / 2, (line.P1.Y + line.P2.Y) / 2);
                    if(ps1.IsNaN() == false)
                        linePs1 = objectMatrix.Transform(ps1);

                    faceDimensionsData[face].Points.Add(linePs1);

                    // Дополнительные точки
                    faceDimensionsData[face].Points.AddRange(points);

                    // Keeps the full line for the shared connection-point chain; a later matched
                    // line replaces it.
                    if(isDimensionFromPointAndElevation)
                    {
                        List<Point2D> p1 = new List<Point2D>() { line.P1, line.P2 };
                        result = new Tuple<ConstructionFace, List<Point2D>>(face, p1);
                    }

                    faceDimensionsData[face].Points.AddRange(additionalPoints);
                }

                // Добавление высоты элемента
                faceDimensionsData[face].Shift = GetFaceShift(face, dimensionCategory, out Point2D controlPointForCalc);
                // Shift, control point and category are rewritten for each line that hits the
                // face. They come from the same face cache and category, so the repeated writes
                // agree.
                faceDimensionsData[face].ControlPoint = controlPointForCalc;
                faceDimensionsData[face].DimensionCategory = dimensionCategory;
            }

            return result;
        }

        /// <summary>
        /// Filter for the special-group connection points; derived shells can change it, as they
        /// can with EnabledDimensions.
        /// </summary>
        protected virtual bool EnabledDimensionByType(SanitaryObjectType type)
        {
            return type.EnabledDimensionsOnFloor;
        }

        /// <summary>
        /// Определяет проем (окно, дверь и пр.), к которому относится точка.
        /// </summary>
        /// <param name="point">Точка.</param>
        /// <returns>Проем.</returns>
        private Aperture IsOnWall(Point2D point, double globalMountingHeight)
        {
            // Returns the first window or door on the room's level whose vertical span, bounds
            // included, holds the height and whose ground shape contains the point. Example: a
            // mounting height of 900 and a height of 1200 accept heights from 900 to 2100.
            foreach(Aperture aperture in _room.Level.Apertures)
            {
                if(!Util.ApertureTypeHelper.IsWindow(aperture.Type) && !Util.ApertureTypeHelper.IsDoor(aperture.Type))
                    continue;

                if(aperture.MountingHeight > globalMountingHeight)
                    continue;

                if(aperture.MountingHeight + aperture.Height < globalMountingHeight)
                    continue;

                if(aperture.ShapeOnGround.Contains(point) == false)
                    continue;

                return aperture;
            }

            return null;
        }

        /// <summary>
        /// Рассчитывает размерности контура объекта до ближайших граней.
        /// </summary>
        /// <param name="roomObject">Объект.</param>
        private void CalculateObjectDimension(RoomObject roomObject, FaceDimensionsDataDictionary faceDimensionsData, DimensionCategories dimensionCategories)
        {
            // Adds the object's outline points to whichever wall faces its four edges lie along,
            // and does the same for a shower drain's span, so chains run from the walls to the
            // object's corners. Edges with no face within MaxWallDimensionDistance add nothing
            // unless the nearest-wall fallback is on.
            StreightLine2DCollection lines = new StreightLine2DCollection();

            double width = roomObject.Width;
            double thickness = roomObject.Thickness;
            AffineTransform objectMatrix = roomObject.GetMatrix2D();
            Point2D objectStartPoint = Point2D.Zero;
            // IDM cabinets are measured from a shifted origin: the cabinet shift, with each
            // coordinate below 0.1 replaced by the virtual width or depth. That offset is turned
            // into a global vector and added to every point. For other objects the offset starts
            // from Zero.
            if(roomObject.SanitaryObject is IDMObjectData idmObjectData)
            {
                IDMObject idmObject = idmObjectData.IDMObject;
                Vector2D ddd = IDMGeometryBuilder.Instance.GetCabinetShift(idmObject);
                double width2 = ddd.X;
                if(width2 < 0.1)
                {
                    width2 = IDMGeometryBuilder.Instance.GetVirtualWidth(idmObject);
                }
                double height2 = ddd.Y;
                if(height2 < 0.1)
                {
                    height2 = IDMGeometryBuilder.Instance.GetVirtualDepth(idmObject);
                }
                objectStartPoint = new Point2D(width2, height2);
            }

            Point2D innerStartPoint = objectMatrix.Transform(Point2D.Zero);
            Point2D innerEndPoint = objectMatrix.Transform(new Point2D(width, 0));
            Point2D outerEndPoint = objectMatrix.Transform(new Point2D(width, thickness));
            Point2D outerStartPoint = objectMatrix.Transform(new Point2D(0, thickness));

            Vector2D directionPoint = objectMatrix.Transform(new Vector2D(Point2D.Zero, objectStartPoint));

            lines.Add(new StreightLine2D(innerStartPoint, innerEndPoint));
            lines.Add(new StreightLine2D(innerEndPoint, outerEndPoint));
            lines.Add(new StreightLine2D(outerEndPoint, outerStartPoint));
            lines.Add(new StreightLine2D(innerStartPoint, outerStartPoint));

            if(roomObject.Group is ShowerDrainGroup group)
            {
                double drainWidth = group.CutObject != null ? group.UserWidth : group.Width;
                lines.Add(new StreightLine2D(objectMatrix.Transform(new Point2D(-group.DrainDistanceX, 0)), objectMatrix.Transform(new Point2D((-group.DrainDistanceX) + drainWidth, 0))));
            }

            ConstructionFace face = null;

            // Minimum length an edge needs to add its second end; shorter or degenerate edges,
            // whose ends lie within 1 of each other, add only their first point.
            double lengthLimit = DimensionShell.MIN_CHAIN_DIMENSION_SEGMENT_LENGTH;

            foreach(StreightLine2D line in lines)
            {
                face = GetConstructionFace(line, this._wallFaces);

                if(face != null)
                {
                    // Генерация данных для добавления размерности.
                    if(faceDimensionsData[face] == null)
                    {
                        faceDimensionsData[face] = new DimensionsData();
                    }

                    faceDimensionsData[face].Points.Add(line.P1 + directionPoint);
                    if(!line.P1.Equals(line.P2, 1d) && line.SegmentLength() >= lengthLimit)
                        faceDimensionsData[face].Points.Add(line.P2 + directionPoint);

                    // Добавление высоты элемента
                    faceDimensionsData[face].Shift = GetFaceShift(face, dimensionCategories, out Point2D controlPointForCalc);
                    faceDimensionsData[face].ControlPoint = controlPointForCalc;
                    faceDimensionsData[face].DimensionCategory = dimensionCategories;
                }
            }
        }

        /// <summary>
        /// Builds dimensions for visible group objects, and shower drains go through
        /// GetShowerDrainDimension. A group closer to its wall than MaxWallDimensionDistance and
        /// turned by less than 5 is dimensioned along the face its side connector points at. A
        /// farther group gets standalone width and depth chains in output mode when it has
        /// children. Near groups that are rotated, or not attached by a side connector, get nothing
        /// here.
        /// </summary>
        protected IEnumerable<Dimension> GetGroupsDimensions()
        {
            if(_wallFaces == null)
                _wallFaces = GetRoomFaces(Room);

            FaceDimensionsDataDictionary faceDimensionsData = new FaceDimensionsDataDictionary();

            DimensionCollection result = new DimensionCollection();

            List<GroupObject> groups = GetVisibleGroups();

            // Groups without details are always dimensioned; groups with details need both
            // ShowDimensionsInOutput and ShowWholeGroupDimensions set.
            foreach(GroupObject groupObject in groups)
            {
                // Если не определена конфигурация, размерности показываются для всех объектов.
                if(groupObject.Details == null || (groupObject.Details.ShowDimensionsInOutput && groupObject.Details.ShowWholeGroupDimensions))
                {
                    AffineTransform objectMatrix = groupObject.GetMatrix2D();

                    if(groupObject is ShowerDrainGroup group)
                    {
                        GetShowerDrainDimension(group, faceDimensionsData, result);
                    }
                    else if(IsSizeToWallExpected(groupObject) == false)
                    {
                        if(IsRotated(groupObject) == false)
                        {
                            objectMatrix = groupObject.GetMatrix2D();

                            if(groupObject.Connector is SideFaceConnector faceConnector)
                            {
                                ConstructionFace targetFace = faceConnector.Face;

                                // A new entry is tagged OutsideDimension; its shift depends on the
                                // mode below.
                                if(faceDimensionsData[targetFace] == null)
                                {
                                    faceDimensionsData[targetFace] = new DimensionsData(DimensionCategories.OutsideDimension);
                                }

                                faceDimensionsData[targetFace].Points.Add(objectMatrix.Transform(Point2D.Zero));
                                faceDimensionsData[targetFace].Points.Add(objectMatrix.Transform(new Point2D(groupObject.Width, 0)));

                                // With categories, the shift comes from the face's stack. Without
                                // categories, mural parents use a fixed -100 and wall parents use
                                // 150 (FirstWallDimensionShift is 0). The wall value is set only
                                // while the entry's shift is still NaN.
                                if(EnabledCategories)
                                {
                                    faceDimensionsData[targetFace].Shift = GetCategoryFaceShift(targetFace, DimensionCategories.OutsideDimension, out Point2D controlPointForCalc);
                                    faceDimensionsData[targetFace].ControlPoint = controlPointForCalc;
                                }
                                else if(groupObject.Connector.Parent is Mural)
                                {
                                    faceDimensionsData[targetFace].Shift = -100;
                                }
                                else if(groupObject.Connector.Parent is Wall &&
                                    double.IsNaN(faceDimensionsData[targetFace].Shift))
                                {
                                    faceDimensionsData[targetFace].Shift = 150 - FirstWallDimensionShift;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Дополнительная размерность для объектов, удаленных от стены.
                        if(groupObject.Children.Count > 0 && IsParticipatedInOutput)
                        {
                            // Far from any wall, the group gets two free chains from its local
                            // origin, one along its width and one along its depth. The depth
                            // chain's shift is negated to put it on the other side.
                            Dimension dimension = new ChainDimension(AssociatedMode, objectMatrix.Transform(Point2D.Zero), objectMatrix.Transform(new Point2D(groupObject.Width, 0)));
                            dimension.Category = DimensionCategories.OutsideDimension;
                            result.Add(dimension);

                            dimension = new ChainDimension(AssociatedMode, objectMatrix.Transform(Point2D.Zero), objectMatrix.Transform(new Point2D(0, groupObject.Thickness)));
                            dimension.Category = DimensionCategories.OutsideDimension;
                            dimension.Shift = -dimension.Shift;
                            result.Add(dimension);
                        }
                    }
                }
            }

            result.AddRange(MergeFaceDimensions(DimensionsBuilder.BuildDimensions(faceDimensionsData, AssociatedMode, 4)));
            return result;
        }

        /// <summary>
        /// Dimensions the cut object of a shower drain group: first its front edge, then one side
        /// edge (left, else right). Each edge is dimensioned against a matching wall face or,
        /// failing that, as a standalone chain. Groups without a cut object get nothing.
        /// </summary>
        protected void GetShowerDrainDimension(ShowerDrainGroup group, FaceDimensionsDataDictionary faceDimensionsData, DimensionCollection result)
        {
            if(group == null || group.CutObject == null)
            {
                return;
            }
            AffineTransform objectMatrix = group.CutObject.GetMatrix2D();

            Point2D front = objectMatrix.Transform(Point2D.Zero);
            Point2D back = objectMatrix.Transform(new Point2D(group.CutObject.Width, 0));

            // Uses the same wall-face lookup as object dimensions, including the nearest-wall
            // fallback when that flag is on.
            ConstructionFace targetFace = GetConstructionFace(new StreightLine2D(front, back), this._wallFaces);
            if(targetFace != null)
            {
                if(faceDimensionsData[targetFace] == null)
                {
                    faceDimensionsData[targetFace] = new DimensionsData();
                }
                faceDimensionsData[targetFace].Points.Add(front);
                faceDimensionsData[targetFace].Points.Add(back);

                faceDimensionsData[targetFace].Shift = GetFaceShift(targetFace, DimensionCategories.OutsideDimension, out Point2D controlPointForCalc);
                faceDimensionsData[targetFace].ControlPoint = controlPointForCalc;
                faceDimensionsData[targetFace].DimensionCategory = DimensionCategories.OutsideDimension;
            }
            else
            {
                Dimension dimension = new ChainDimension(AssociatedMode, front, back);
                dimension.Category = DimensionCategories.OutsideDimension;
                result.Add(dimension);
            }

            Point2D sideFront = objectMatrix.Transform(new Point2D(0, group.CutObject.Thickness));
            Point2D sideBack = objectMatrix.Transform(new Point2D(group.CutObject.Width, group.CutObject.Thickness));

            StreightLine2D firstLine = new StreightLine2D(front, sideFront);
            targetFace = GetConstructionFace(firstLine, this._wallFaces);
            // Tries the left side first; the right side is tried only when the left side matched
            // no face.
            if(targetFace == null)
            {
                firstLine = new StreightLine2D(back, sideBack);
                targetFace = GetConstructionFace(new StreightLine2D(back, sideBack), this._wallFaces);
            }

            if(targetFace != null)
            {
                if(faceDimensionsData[targetFace] == null)
                {
                    faceDimensionsData[targetFace] = new DimensionsData();
                }
                faceDimensionsData[targetFace].Points.Add(firstLine.P1);
                faceDimensionsData[targetFace].Points.Add(firstLine.P2);

                faceDimensionsData[targetFace].Shift = GetFaceShift(targetFace, DimensionCategories.OutsideDimension, out Point2D controlPointForCalc);
                faceDimensionsData[targetFace].ControlPoint = controlPointForCalc;
                faceDimensionsData[targetFace].DimensionCategory = DimensionCategories.OutsideDimension;
            }
            else
            {
                // In this branch the standalone chain runs along the left side, even when the
                // right side was the one tried last.
                Dimension dimension = new ChainDimension(AssociatedMode, front, sideFront);
                dimension.Category = DimensionCategories.OutsideDimension;
                result.Add(dimension);
            }
        }

        /// <summary>
        /// Возвращает отображаемые групповые объекты.
        /// </summary>
        protected virtual List<GroupObject> GetVisibleGroups()
        {
            // Derived shells can replace the set of groups that are dimensioned on the plan.
            return OutputShell.GetVisibleGroupsOnFloor(Room, AssociatedMode);
        }

        /// <summary>
        /// Возвращает размерности для всех объектов на гранях.
        /// </summary>
        protected DimensionCollection GetMuralsDimensions()
        {
            // Fills the shared face collection lazily, like the other builders; the mural helpers
            // below edit it.
            if(_wallFaces == null)
                _wallFaces = GetRoomFaces(Room);

            FaceDimensionsDataDictionary faceDimensionsData = new FaceDimensionsDataDictionary();

            DimensionCollection result = new DimensionCollection();

            foreach(Mural mural in GetVisibleMurals())
            {
                if(mural.ShowDimensionsInOutput)
                {
                    if(IsParticipatedInOutput)
                    {
                        // In output mode, free and free-outlined murals also get arc dimensions
                        // for their curved faces, whatever their connector.
                        if(mural is FreeMural || mural is FreeOutlinedMural)
                        {
                            result.AddRange(DimensionsBuilder.BuildArcDimensions(mural.GetArcFaces(), AssociatedMode, DimensionCategories.FreeMural));
                        }
                    }

                    // Only murals attached by side-face or group connectors are dimensioned here.
                    // Because && binds tighter than ||, the group test reads: no group details (or
                    // no group), or details that show dimensions without showing the whole group.
                    if(mural.Connector is SideFaceConnector || mural.Connector is GroupConnector)
                    {
                        // Поскольку объекты расставлены внутри группы, то группа все обсчитает уже внутри себя.
                        if(mural.Group?.Details == null || !mural.Group.Details.ShowWholeGroupDimensions && mural.Group.Details.ShowDimensionsInOutput)
                        {
                            if(mural is PipeShaftMural pipeMural)
                            {
                                GetPipeMuralDimension(pipeMural, faceDimensionsData);
                            }

                            if(mural is StandardMural standardMural)
                            {
                                GetStandardMuralDimension(standardMural, faceDimensionsData);
                            }
                            else if(mural is CornerMural cornerMural)
                            {
                                GetCornerMuralDimension(cornerMural, faceDimensionsData);
                            }
                            else if(mural is ColumnMural columnMural)
                            {
                                GetColumnMuralDimension(columnMural, result);
                            }
                            else if(mural is WindowSillMural)
                            {
                                GetMuralBuildDimension(mural, result);
                            }
                            else if(mural is FreeMural)
                            {
                                GetFreeMuralDimension(mural, faceDimensionsData);
                            }
                            else if(mural is FreeOutlinedMural)
                            {
                                GetFreeMuralDimension(mural, faceDimensionsData);
                            }
                            else if(mural is VerticalMural verticalMural)
                            {
                                GetVerticalMuralDimension(verticalMural, faceDimensionsData);
                            }
                            else if(!(mural is RoofCornerMural) && mural is GeometryMural)
                            {
                                // вывод размерности для объединенного объекта
                                GetMuralBuildDimension(mural, result);
                            }
                        }
                    }
                }
            }

            // Builds the murals collected on faces together and merges them against _facesData.
            result.AddRange(MergeFaceDimensions(DimensionsBuilder.BuildDimensions(faceDimensionsData, AssociatedMode, 2)));
            return result;
        }

        /// <summary>
        /// Стандартный набор размерность для колонны.
        /// </summary>
        /// <param name="mural">Колонна.</param>
        /// <param name="result">размерности.</param>
        private void GetColumnMuralDimension(ColumnMural mural, DimensionCollection result)
        {
            // Column murals get standalone chains from the local origin, with shift 0. One chain
            // along the width is always added, and one along the depth only when the depth
            // differs, so a square column shows one dimension.
            AffineTransform matrix = mural.GetMatrix2D();

            Dimension dimension = new ChainDimension(AssociatedMode, matrix.Transform(Point2D.Zero), matrix.Transform(new Point2D(mural.Width, 0)));
            dimension.Shift = FirstWallDimensionShift;
            result.Add(dimension);

            if(mural.Thickness != mural.Width)
            {
                dimension = new ChainDimension(AssociatedMode, matrix.Transform(Point2D.Zero), matrix.Transform(new Point2D(0, mural.Thickness)));
                dimension.Shift = -FirstWallDimensionShift;
                result.Add(dimension);
            }
        }

        /// <summary>
        /// Размерности для вертикального мурала.
        /// </summary>
        private void GetVerticalMuralDimension(VerticalMural mural, FaceDimensionsDataDictionary faceData)
        {
            // Dimensions each of the four outline edges against a wall face it lies along, if
            // there is one.
            AffineTransform matrix = mural.GetMatrix2D();
            Point2D vertexOne = matrix.Transform(new Point2D(Point2D.Zero));
            Point2D vertexTwo = matrix.Transform(new Point2D(mural.Width, 0));
            Point2D vertexThree = matrix.Transform(new Point2D(mural.Width, mural.Thickness));
            Point2D vertexFour = matrix.Transform(new Point2D(0, mural.Thickness));

            List<StreightLine2D> lines = new StreightLine2DCollection();
            lines.Add(new StreightLine2D(vertexOne, vertexTwo));
            lines.Add(new StreightLine2D(vertexTwo, vertexThree));
            lines.Add(new StreightLine2D(vertexThree, vertexFour));
            lines.Add(new StreightLine2D(vertexFour, vertexOne));

            foreach(StreightLine2D line in lines)
            {
                MuralDimensionWithWall(line, faceData);
            }
        }

        /// <summary>
        /// Размерности для пилона трубопровода.
        /// </summary>
        private void GetPipeMuralDimension(PipeShaftMural mural, FaceDimensionsDataDictionary faceData)
        {
            // Adds the standard pair dimensions first. Then, in output mode and with the mural's
            // own faces out of WallFaces, each side face that has no data yet and lies on no wall
            // within 15 gets the inner span between the cladding layers.
            GetStandardMuralDimension(mural, faceData);

            if(!IsParticipatedInOutput)
                return;

            // Removed so that GetConstructionFace cannot return one of the mural's own faces; they
            // are put back at the end.
            WallFaces.RemoveRange(mural.Faces);

            List<ConstructionFace> sideFaces = new List<ConstructionFace>();
            sideFaces.Add(mural.LeftSide);
            sideFaces.Add(mural.RightSide);

            foreach(ConstructionFace face in sideFaces)
            {
                if(faceData[face] == null && GetConstructionFace(face) == null)
                {
                    CalculateForPipeMuralSide(mural, face, faceData);
                }
            }

            //===============================================
            List<ConstructionFace> frontBackFaces = new List<ConstructionFace>();
            frontBackFaces.Add(mural.BackSide);
            frontBackFaces.Add(mural.FrontSide);

            foreach(ConstructionFace face in frontBackFaces)
            {
                if(faceData[face] == null && GetConstructionFace(face) == null)
                {
                    CalculateForPipeMuralSide2(mural, face, faceData);
                }
            }

            // Re-added after the side checks, so later lookups see the mural's faces again.
            WallFaces.AddRange(mural.Faces);
        }

        /// <summary>
        /// Стены обкладки пилона трубопровода показывают правильные размерности с учетом смещения пилона.
        /// </summary>
        private void CalculateForPipeMuralSide(PipeShaftMural mural, ConstructionFace face, FaceDimensionsDataDictionary faceData)
        {
            if(faceData[face] == null)
            {
                faceData[face] = new DimensionsData(DimensionCategories.FreeMural);
            }

            faceData[face].Shift = GetMuralFaceShift(face, out Point2D controlPointForCalc);
            faceData[face].ControlPoint = controlPointForCalc;

            Point2D startPoint = mural.LeftSide.GlobalStartPoint;
            Vector2D direction = mural.LeftSide.GlobalDirection;

            // Inner span along LeftSide between the back and front cladding. Example: a depth of
            // 400 with 50 back and 60 front gives points 50 and 340 from LeftSide's start. The
            // same geometry is used for whichever side face is passed.
            faceData[face].Points.Add(startPoint + mural.BackSideThickness * direction);
            faceData[face].Points.Add(startPoint + (mural.Thickness - mural.FrontSideThickness) * direction);
        }

        /// <summary>
        /// Стены обкладки пилона трубопровода показывают правильные размерности с учетом смещения пилона.
        /// </summary>
        private void CalculateForPipeMuralSide2(PipeShaftMural mural, ConstructionFace face, FaceDimensionsDataDictionary faceData)
        {
            if(faceData[face] == null)
            {
                faceData[face] = new DimensionsData(DimensionCategories.FreeMural);
            }

            faceData[face].Shift = GetMuralFaceShift(face, out Point2D controlPointForCalc);
            faceData[face].ControlPoint = controlPointForCalc;

            Point2D startPoint = mural.FrontSide.GlobalStartPoint;
            Vector2D direction = mural.FrontSide.GlobalDirection;

            // Inner span along FrontSide between the side claddings. Example: a width of 900 with
            // 40 left and 40 right gives points 40 and 860 from FrontSide's start.
            faceData[face].Points.Add(startPoint + mural.LeftSideThickness * direction);
            faceData[face].Points.Add(startPoint + (mural.Width - mural.RightSideThickness) * direction);
        }

        /// <summary>
        /// Dimensions the left/right pair through CalculateForSide, and the back/front pair as well
        /// when the mural has at least four faces. In output mode the mural's faces are out of
        /// WallFaces during this, so they cannot serve as their own walls.
        /// </summary>
        private void GetStandardMuralDimension(StandardMural mural, FaceDimensionsDataDictionary faceData)
        {
            if(IsParticipatedInOutput)
                WallFaces.RemoveRange(mural.Faces);

            CalculateForSide(mural.LeftSide, mural.RightSide, faceData);

            if(mural.Faces.Count >= 4)
            {
                CalculateForSide(mural.BackSide, mural.FrontSide, faceData);
            }

            if(IsParticipatedInOutput)
                WallFaces.AddRange(mural.Faces);
        }

        /// <summary>
        /// Adds the line to the wall face it lies along, but only when the line is no longer than
        /// that face; longer lines are skipped.
        /// </summary>
        protected void MuralDimensionWithWall(StreightLine2D line, FaceDimensionsDataDictionary faceDimensionsData)
        {
            ConstructionFace face = GetConstructionFace(line, this._wallFaces);

            if(face != null)
            {
                if(line.SegmentLength() <= LineLength(face))
                {
                    if(faceDimensionsData[face] == null)
                    {
                        faceDimensionsData[face] = new DimensionsData(DimensionCategories.FreeMural);
                    }

                    faceDimensionsData[face].Points.Add(line.P1);
                    faceDimensionsData[face].Points.Add(line.P2);
                    // Добавление высоты элемента
                    faceDimensionsData[face].Shift = GetMuralFaceShift(face, out Point2D controlPointForCalc);
                    faceDimensionsData[face].ControlPoint = controlPointForCalc;
                }
            }
        }

        /// <summary>
        /// Размерности для свободного и свободного окаймления.
        /// </summary>
        /// <param name="mural">Мурал.</param>
        private void GetFreeMuralDimension(Mural mural, FaceDimensionsDataDictionary faceData)
        {
            // Processes only straight faces; arc faces get arc dimensions in GetMuralsDimensions.
            if(IsParticipatedInOutput)
                WallFaces.RemoveRange(mural.Faces);

            foreach(ConstructionFace face in mural.Faces)
            {
                if(face.Shape is Line2D)
                    ProcessLineOfFreeMural(face, faceData);
            }

            if(IsParticipatedInOutput)
                WallFaces.AddRange(mural.Faces);
        }

        /// <summary>
        /// Размерности для стен мурала.
        /// </summary>
        private void ProcessLineOfFreeMural(ConstructionFace face, FaceDimensionsDataDictionary faceDimensionsData)
        {
            // Ignores a face shorter than MuralMinSize. A face lying within MuralFaceMaxDistance
            // of a wall face at least as long is dimensioned on that wall. A face with no wall, no
            // connected objects and no object dimension in this build gets, in output mode only,
            // an entry of its own with a shift but no points.
            double maxDisplacement = LineLength(face);

            if(maxDisplacement < MuralMinSize)
                return;

            ConstructionFace wallFace = null;

            wallFace = GetConstructionFace(face);
            if(wallFace != null)
            {
                if(maxDisplacement <= LineLength(wallFace))
                {
                    ProcessChainDimensionWithWall(face, wallFace, faceDimensionsData);
                }
            }
            else if(face.hasConnectedObjects() == false && this._horizontalFaces.Contains(face) == false)
            {
                // Не определена грань для размерности.
                if(IsParticipatedInOutput)
                    ProcessChainDimensionWithWall(face, face, faceDimensionsData);
            }
        }

        /// <summary>
        /// Output-only standalone chains along a mural's width and depth. Each is kept only when
        /// both the size and the transformed length reach MuralMinSize. Example: with a
        /// MuralMinSize of 50, a mural 30 thick gets only its width chain.
        /// </summary>
        private void GetMuralBuildDimension(Mural mural, DimensionCollection result)
        {
            if(!IsParticipatedInOutput)
                return;

            AffineTransform matrix = mural.GetMatrix2D();

            Point2D startPoint = matrix.Transform(Point2D.Zero);

            if(mural.Width >= MuralMinSize)
            {
                Point2D endPoint = matrix.Transform(new Point2D(mural.Width, 0));
                if(startPoint.Distance(endPoint) >= MuralMinSize)
                {
                    Dimension dimension = new ChainDimension(AssociatedMode, startPoint, endPoint);
                    dimension.Category = DimensionCategories.FreeMural;
                    dimension.Shift = FirstWallDimensionShift;
                    result.Add(dimension);
                }
            }

            if(mural.Thickness >= MuralMinSize)
            {
                Point2D stopPoint = matrix.Transform(new Point2D(0, mural.Thickness));

                if(startPoint.Distance(stopPoint) >= MuralMinSize)
                {
                    ChainDimension dimension = new ChainDimension(AssociatedMode, startPoint, stopPoint);
                    dimension.Category = DimensionCategories.FreeMural;
                    dimension.Shift = FirstWallDimensionShift;
                    result.Add(dimension);
                }
            }
        }

        /// <summary>
        /// Размерности для пары противоположных граней мурала.
        /// </summary>
        private void CalculateForSide(ConstructionFace firstFace, ConstructionFace secondFace, FaceDimensionsDataDictionary faceData)
        {
            // Decides which of two opposite faces to dimension. Pairs where both faces are below
            // MuralMinSize are skipped. If both faces fit a wall, both are dimensioned. Otherwise,
            // if neither face has connected objects, the one that fits is used, or the first when
            // none fits. If either face has connected objects, both are tried. Example: a 600 face
            // on a 3000 wall, whose opposite face has no wall and neither face has connected
            // objects, gives only the first.
            double firstLength = LineLength(firstFace);
            double secondLength = LineLength(secondFace);

            if(firstLength < MuralMinSize && secondLength < MuralMinSize)
                return;

            double tolerance = 2;
            ConstructionFace wallFace = null;

            wallFace = GetConstructionFace(firstFace);
            // Tolerance 2 lets a face slightly longer than its wall still fit; for example, 3001
            // on a 3000 wall fits.
            bool firstFits = wallFace != null && firstLength <= LineLength(wallFace) + tolerance;

            wallFace = GetConstructionFace(secondFace);
            bool secondFits = wallFace != null && secondLength <= LineLength(wallFace) + tolerance;

            if(firstFits && secondFits)
            {
                ProcessLineOfFreeMural(firstFace, faceData);
                ProcessLineOfFreeMural(secondFace, faceData);
                return;
            }

            if(!firstFace.hasConnectedObjects() && !secondFace.hasConnectedObjects())
            {
                if(firstFits)
                {
                    ProcessLineOfFreeMural(firstFace, faceData);
                    return;
                }

                if(secondFits)
                {
                    ProcessLineOfFreeMural(secondFace, faceData);
                    return;
                }

                ProcessLineOfFreeMural(firstFace, faceData);
                return;
            }

            ProcessLineOfFreeMural(firstFace, faceData);
            ProcessLineOfFreeMural(secondFace, faceData);
        }

        /// <summary>
        /// Длина грани.
        /// </summary>
        private double LineLength(ConstructionFace face)
        {
            // Straight distance between the face's global ends, which is the chord for an arc
            // face.
            return face.GlobalStartPoint.Distance(face.GlobalEndPoint);
        }

        /// <summary>
        /// Возвращает объекты помещения, примыкающие к грани.
        /// </summary>
        public RoomObjectCollection GetAgglutinateRoomObjects(ConstructionFace face, double remoteEpsilon)
        {
            // Finds room objects touching a side face. Each object's four outline edges are tested
            // against this one face, with remoteEpsilon as the distance limit, and the first edge
            // that finds any face decides. The identity test matters because the lookup can fall
            // back to the nearest room wall when nearest-wall dimensions are on.
            RoomObjectCollection result = new RoomObjectCollection();
            if((face.Type & ConstructionFaceType.Side) != ConstructionFaceType.Side)
                return result;

            StreightLine2DCollection lines = new StreightLine2DCollection();
            FaceCollection faces = new FaceCollection() { face };

            foreach(RoomObject roomObject in face.Room.RoomObjects)
            {
                lines.Clear();

                double width = roomObject.Width;
                double thickness = roomObject.Thickness;
                AffineTransform objectMatrix = roomObject.GetMatrix2D();

                Point2D innerStartPoint = objectMatrix.Transform(Point2D.Zero);
                Point2D innerEndPoint = objectMatrix.Transform(new Point2D(width, 0));
                Point2D outerStartPoint = objectMatrix.Transform(new Point2D(0, thickness));
                Point2D outerEndPoint = objectMatrix.Transform(new Point2D(width, thickness));

                lines.Add(new StreightLine2D(innerStartPoint, innerEndPoint));
                lines.Add(new StreightLine2D(innerEndPoint, outerEndPoint));
                lines.Add(new StreightLine2D(outerEndPoint, outerStartPoint));
                lines.Add(new StreightLine2D(outerStartPoint, innerStartPoint));

                foreach(StreightLine2D line in lines)
                {
                    ConstructionFace foundFace = GetConstructionFace(line, faces, remoteEpsilon);
                    if(foundFace != null)
                    {
                        if(foundFace == face)
                            result.Add(roomObject);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Возвращает муралы, примыкающие к грани.
        /// </summary>
        public MuralCollection GetAgglutinateMurals(ConstructionFace face, double remoteEpsilon)
        {
            // Finds murals touching a straight face, testing against all room faces, so a mural
            // counts only when this face is the first match among them. Each other mural's faces
            // are taken out while its own faces are tested, except for vertical and column murals,
            // and are then appended back. The mural that owns the face is skipped.
            if(!(face.Shape is Line2D))
                return new MuralCollection();

            MuralCollection result = new MuralCollection();
            FaceCollection roomFaces = GetRoomFaces(face.Room);

            foreach(Mural mural in face.Room.Murals)
            {
                if(mural.Faces.Contains(face))
                    continue;

                if(!(mural is VerticalMural) && !(mural is ColumnMural))
                    roomFaces.RemoveRange(mural.Faces);

                foreach(ConstructionFace muralFace in mural.Faces)
                {
                    StreightLine2D line = new StreightLine2D(muralFace.GlobalStartPoint, muralFace.GlobalEndPoint);
                    if(GetConstructionFace(line, roomFaces, remoteEpsilon) == face)
                    {
                        result.Add(mural);
                        break;
                    }
                }

                roomFaces.AddRange(mural.Faces);
            }

            return result;
        }

        /// <summary>
        /// Добавляет размерность грани мурала к грани стены.
        /// </summary>
        private void ProcessChainDimensionWithWall(ConstructionFace face, ConstructionFace wallFace, FaceDimensionsDataDictionary faceDimensionsData)
        {
            // When face equals wallFace no points are added; the call only makes sure the entry
            // and its shift exist.
            if(faceDimensionsData[wallFace] == null)
            {
                faceDimensionsData[wallFace] = new DimensionsData(DimensionCategories.FreeMural);
            }

            if(face != wallFace)
            {
                faceDimensionsData[wallFace].Points.Add(face.GlobalStartPoint);
                faceDimensionsData[wallFace].Points.Add(face.GlobalEndPoint);
            }

            faceDimensionsData[wallFace].Shift = GetMuralFaceShift(wallFace, out Point2D controlPointForCalc);
            faceDimensionsData[wallFace].ControlPoint = controlPointForCalc;
        }

        /// <summary>
        /// Размерности для угловых муралов.
        /// </summary>
        private void GetCornerMuralDimension(CornerMural mural, FaceDimensionsDataDictionary faceData)
        {
            // A corner connector gives two chains: the width from the local origin on the main
            // face, and the depth on the additional face. A side-face connector gives only the
            // width chain on its face, and any other connector gives nothing.
            AffineTransform matrix = mural.GetMatrix2D();

            CornerConnector cornerConnector = mural.Connector as CornerConnector;
            ConstructionFace face = null;
            Point2D controlPointForCalc;
            if(cornerConnector == null) // Если коннектор не угловой, значит это боковой.
            {
                // Боковая грань.
                if(!(mural.Connector is SideFaceConnector sideFaceConnector))
                {
                    return;
                }

                face = sideFaceConnector.Face;
            }
            else
            {
                // Основная грань.
                face = cornerConnector.Face;
            }

            if(faceData[face] == null)
            {
                faceData[face] = new DimensionsData(DimensionCategories.FreeMural);
            }

            faceData[face].Points.Add(matrix.Transform(Point2D.Zero));
            faceData[face].Points.Add(matrix.Transform(new Point2D(mural.Width, 0)));

            faceData[face].Shift = GetMuralFaceShift(face, out controlPointForCalc);
            faceData[face].ControlPoint = controlPointForCalc;

            if(cornerConnector == null)
                return;

            // Дополнительная грань.
            face = cornerConnector.AdditionalFace;

            if(faceData[face] == null)
            {
                faceData[face] = new DimensionsData(DimensionCategories.FreeMural);
            }

            faceData[face].Points.Add(matrix.Transform(Point2D.Zero));
            faceData[face].Points.Add(matrix.Transform(new Point2D(0, mural.Thickness)));

            faceData[face].Shift = GetMuralFaceShift(face, out controlPointForCalc);
            faceData[face].ControlPoint = controlPointForCalc;
        }

        /// <summary>
        /// Размерности стен этажа.
        /// </summary>
        /// <returns>Размерности.</returns>
        protected DimensionCollection BuildWallDimensions(Level level)
        {
            // Dimensions every wall on the level, using the back face when it belongs to a room
            // and the front face otherwise. Straight walls are dimensioned one by one, unless
            // their face belongs to a parallel group of two or more faces, which
            // BuildFloorSpecifiedLines chains as one. Arc walls are collected for arc dimensions.
            DimensionCollection result = new DimensionCollection();
            if(level == null)
                return result;

            FaceCollection faces = new FaceCollection();
            foreach(var wall in level.Walls)
            {
                WallFace wallFace = wall.BackFace.Room != null ? wall.BackFace : wall.FrontFace;
                if(double.IsNaN(wall.Radius))
                {
                    Vector2D direction = wallFace.GlobalDirection;
                    bool isFirst = true;
                    foreach(var paralelFace in _paralelFaces)
                    {
                        // Only the first key with the face's direction is checked. Faces of other
                        // rooms find no match in the lists and are dimensioned singly.
                        if(paralelFace.Key.Vector.Equals(direction, 0.001))
                        {
                            // A face counts as part of a chained group only when that group has
                            // two or more faces; a lone face is dimensioned here.
                            if(paralelFace.Value.Count > 1 && paralelFace.Value.Contains(wallFace))
                                isFirst = false;
                            break;
                        }
                    }
                    if(isFirst)
                    {
                        BuildWallDimension(wallFace, result);
                    }
                }
                else
                {
                    faces.Add(wallFace);
                }
            }

            // Parallel groups are added after the single walls, so the duplicate check in
            // BuildWallDimension sees only single-wall chains.
            result.AddRange(BuildFloorSpecifiedLines());

            if(faces.Count > 0)
                result.AddRange(DimensionsBuilder.BuildArcDimensions(faces, AssociatedMode, DimensionCategories.Wall));

            return result;
        }

        /// <summary>
        /// Размерность стены и ее облицовочного слоя.
        /// </summary>
        /// <param name="wallFace"></param>
        /// <param name="dimensions"></param>
        private void BuildWallDimension(WallFace wallFace, DimensionCollection dimensions)
        {
            // Adds a wall-length chain and, beyond it, a covering-layer chain. The wall chain
            // starts at the face's start shift plus 50 per Wall slot: a start of 40 with Wall in
            // slot 1 gives 90. The covering layer goes 50 further out when the wall chain is
            // added.
            DimensionCollection tmp = new DimensionCollection();

            Wall wall = wallFace.Wall;

            double startShift = GetStartShift(wallFace, out Point2D controlPointForCalc) + 50.0 * GetMultiplier(wallFace, DimensionCategories.Wall);
            Point2D startPoint = wall.StartPoint;
            Point2D endPoint = wall.EndPoint;

            // Skips the wall chain when an existing Wall dimension runs opposite to this face, is
            // not a chain or has at most one segment, and has ends projecting within 1 onto this
            // wall's end and start. A wall met from both of its faces is therefore dimensioned
            // once.
            bool necessary = true;
            Line2D wallLine = new Line2D(startPoint, endPoint);
            foreach(Dimension dimenstion in dimensions)
            {
                if(dimenstion.Category == DimensionCategories.Wall)
                {
                    Vector2D direction = new Vector2D(dimenstion.StartPoint, dimenstion.EndPoint);
                    direction.Normalize();

                    if(!(Math.Abs(direction * wallFace.Direction + 1d) > 0.001))
                    {
                        Point2D projectionOnWall = wallLine.GetProjection(dimenstion.StartPoint);
                        Point2D projectionOnWall2 = wallLine.GetProjection(dimenstion.EndPoint);

                        if(projectionOnWall.Equals(endPoint, 1d) && projectionOnWall2.Equals(startPoint, 1d))
                        {
                            if(!(dimenstion is ChainDimension chainDimenstion) || chainDimenstion.SegmentsCount <= 1)
                            {
                                necessary = false;
                                break;
                            }
                        }
                    }
                }
            }

            // Falls back to a point one wall thickness along the normal from the wall start when
            // the face has no control point, as happens for diagonal faces.
            Point2D controlPoint;
            if(!controlPointForCalc.IsNaN())
                controlPoint = controlPointForCalc;
            else
                controlPoint = wall.StartPoint + wall.Normal * wall.Thickness;

            if(necessary)
            {
                Dimension dimension = new ChainDimension(AssociatedMode, startPoint, endPoint, startShift, 1);
                dimension.Category = DimensionCategories.Wall;
                dimension.ControlPoint = controlPoint;
                tmp.Add(dimension);

                startShift += 50.0;
            }

            Dimension dimension2 = CreateCoveringLayerDimension(wallFace, startShift, controlPoint);

            if(dimension2 != null)
            {
                tmp.Add(dimension2);
            }

            dimensions.AddRange(tmp);
        }

        /// <summary>
        /// Returns a covering-layer chain for a straight face, or null. A layer line about as long
        /// as the wall (within 1), whose ends sit one layer thickness (within 0.1) from the face
        /// ends, gets no chain. Registering the CoveringLayer category needs the face to be in
        /// _facesData already; its callers ensure that through GetStartShift.
        /// </summary>
        private ChainDimension CreateCoveringLayerDimension(WallFace wallFace, double dimensionShift, Point2D controlPoint)
        {
            Wall wall = wallFace.Wall;

            Shape coveringLayerShape = GetFaceCoveringLayerShape(wall, wallFace);
            if(coveringLayerShape == null)
                return null;

            if((coveringLayerShape is Line2D) == true)
            {
                Line2D coveringLayerLine = coveringLayerShape as Line2D;

                if(Math.Abs(coveringLayerLine.Length - wall.Length) < 1d)
                {
                    double layerThickness = (wall.BuildingMaterial == null || wall.BuildingMaterial.CoveringLayerProperties == null)
                        ? 0
                        : wall.BuildingMaterial.CoveringLayerProperties.Thickness;
                    if(Math.Abs(wallFace.GlobalStartPoint.Distance(coveringLayerLine.GetP1()) - layerThickness) < 0.1)
                    {
                        if(Math.Abs(wallFace.GlobalEndPoint.Distance(coveringLayerLine.GetP2()) - layerThickness) < 0.1)
                            return null;
                    }
                }

                if(!this._facesData[wallFace].Categories.Contains(DimensionCategories.CoveringLayer))
                    this._facesData[wallFace].Categories.Add(DimensionCategories.CoveringLayer);

                ChainDimension coveringLayerDimension = new ChainDimension(AssociatedMode, coveringLayerLine.GetP1(), coveringLayerLine.GetP2(), dimensionShift, 1);
                coveringLayerDimension.Category = DimensionCategories.CoveringLayer;

                // Colour order: the wall's own layer colour; else the next wall's, then the
                // previous wall's, each only when its layer is thicker than 0.1; else red.
                if(wall.BuildingMaterial?.CoveringLayerProperties != null)
                {
                    coveringLayerDimension.FontData.Color = wall.BuildingMaterial.CoveringLayerProperties.LineColor;
                }
                else
                {
                    var layerProperties = wallFace.NextInRoom?.Wall?.BuildingMaterial?.CoveringLayerProperties;
                    if(layerProperties != null && layerProperties.Thickness > 0.1)
                    {
                        coveringLayerDimension.FontData.Color = layerProperties.LineColor;
                    }
                    else
                    {
                        layerProperties = wallFace.PrevInRoom?.Wall?.BuildingMaterial?.CoveringLayerProperties;

                        if(layerProperties != null && layerProperties.Thickness > 0.1)
                        {
                            coveringLayerDimension.FontData.Color = layerProperties.LineColor;
                        }
                        else
                        {
                            coveringLayerDimension.FontData.Color = System.Drawing.Color.Red;
                        }
                    }
                }
                // Moves the control point onto the normal through the layer line's start, so the
                // chain's control point lies on that line's perpendicular.
                if(!controlPoint.IsNaN())
                {
                    StreightLine2D sVec = new StreightLine2D(coveringLayerLine.GetP1(), coveringLayerLine.GetNormal(false));
                    controlPoint = sVec.Project(controlPoint);
                }
                coveringLayerDimension.ControlPoint = controlPoint.IsNaN() ? coveringLayerLine.GetP1() + wall.Normal * wall.Thickness : controlPoint;
                return coveringLayerDimension;
            }
            return null;
        }

        /// <summary>
        /// For each parallel group of at least two faces, builds one Wall chain over all their
        /// walls. The chain is placed at the largest Wall shift among the group's faces and has a
        /// knot at every wall end between the extremes. A covering-layer chain is then added per
        /// face, 50 further out.
        /// </summary>
        private DimensionCollection BuildFloorSpecifiedLines()
        {
            DimensionCollection result = new DimensionCollection();
            foreach(var pair in _paralelFaces)
            {
                if(pair.Value.Count >= 2)
                {
                    var topProperty = pair.Value[0];
                    double startShift = GetStartShift(topProperty, out Point2D controlPointForCalc) + 50.0 * GetMultiplier(topProperty, DimensionCategories.Wall);
                    foreach(var faceProperty in pair.Value)
                    {
                        double tmp = GetStartShift(faceProperty, out controlPointForCalc) + 50.0 * GetMultiplier(faceProperty, DimensionCategories.Wall);
                        if(tmp > startShift)
                            startShift = tmp;
                    }
                    StreightLine2D key = pair.Key;
                    Vector2D direction = key.Vector;
                    Point2D min = Point2D.NaN;
                    Point2D max = Point2D.NaN;
                    List<ProjCache> cache = new List<ProjCache>();
                    // Smallest distance from a wall start to the key line; the chain ends are
                    // moved that far along the key's normal.
                    double epsilon = double.MaxValue;
                    foreach(var faceProperty in pair.Value)
                    {
                        Point2D p1 = faceProperty.Wall.StartPoint;
                        Point2D pr1 = key.Project(p1);
                        double dist1 = p1.Distance(pr1);
                        if(epsilon > dist1)
                        {
                            epsilon = dist1;
                        }
                        Point2D p2 = faceProperty.Wall.EndPoint;
                        Point2D pr2 = key.Project(p2);
                        // min and max track the extreme projections of the wall starts and ends
                        // along the key direction.
                        if(min.IsNaN() || direction * new Vector2D(min, pr1) < 0)
                            min = pr1;
                        if(max.IsNaN() || direction * new Vector2D(max, pr2) > 0)
                            max = pr2;

                        // The cache keeps one entry per projected position, within 0.1, with the
                        // wall end nearest the key; an end is recorded with its wall start's
                        // distance. Example on a key along +X at y=-200: walls (0,0)-(2000,0) and
                        // (2000,100)-(4000,100) give min (0,-200), max (4000,-200), epsilon 200
                        // and one knot at (2000,0).
                        if(cache.Count == 0)
                        {
                            cache.Add(new ProjCache(pr1, p1, dist1));
                            cache.Add(new ProjCache(pr2, p2, dist1));
                        }
                        else
                        {
                            bool point1 = true, point2 = true;
                            foreach(ProjCache cach in cache)
                            {
                                if(!point1 && !point2)
                                    break;
                                if(point1)
                                    if(cach.Projection.Equals(pr1, 0.1))
                                    {
                                        if(dist1 < cach.Distance)
                                        {
                                            cach.Origin = p1;
                                            cach.Distance = dist1;
                                        }
                                        point1 = false;
                                    }
                                if(point2)
                                    if(cach.Projection.Equals(pr2, 0.1))
                                    {
                                        if(dist1 < cach.Distance)
                                        {
                                            cach.Origin = p2;
                                            cach.Distance = dist1;
                                        }
                                        point2 = false;
                                    }
                            }
                            if(point1)
                                cache.Add(new ProjCache(pr1, p1, dist1));
                            if(point2)
                                cache.Add(new ProjCache(pr2, p2, dist1));
                        }
                    }
                    Point2D fp1 = min - epsilon * direction.Normal(), fp2 = max - epsilon * direction.Normal();
                    Dimension dimension = new ChainDimension(AssociatedMode, fp1, fp2, startShift, 1);
                    dimension.Category = DimensionCategories.Wall;
                    dimension.ControlPoint = min;
                    foreach(ProjCache cach in cache)
                    {
                        if(cach.Projection.Equals(min, 0.1))
                            continue;
                        if(cach.Projection.Equals(max, 0.1))
                            continue;
                        ((ChainDimension)dimension).AddKnot(cach.Origin);
                    }
                    result.Add(dimension);
                    foreach(var faceProperty in pair.Value)
                    {
                        // The covering-layer chains of every face in the group share the control
                        // point min and sit 50 beyond the wall chain.
                        Dimension dimension2 = CreateCoveringLayerDimension(faceProperty, startShift + 50, min);
                        if(dimension2 != null)
                        {
                            result.Add(dimension2);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Covering-layer outline on a room face. Curved walls whose layer is above 0.9 get an arc.
        /// Otherwise the result is the face line offset by the layer thickness and cut where it
        /// crosses the offset lines of the previous and next straight faces. Returns null without a
        /// room, or when this wall's own layer is under 0.9 and neither neighbour allows a
        /// covering-layer dimension.
        /// </summary>
        public static Shape GetFaceCoveringLayerShape(Wall wall, WallFace face)
        {
            if(wall == null || face?.Room == null)
                return null;

            double coveringLayerThickness = DimensionsBuilder.AllowedCoveringLayerDimension(wall) ? wall.BuildingMaterial.CoveringLayerProperties.Thickness : 0;

            WallFace nextFace = face.Room == null ? null : face.NextInRoom;
            WallFace prevFace = face.Room == null ? null : face.PrevInRoom;

            double delta = 0.1;
            double covering = 0.9;

            if(coveringLayerThickness < covering)
            {
                if(!DimensionsBuilder.AllowedCoveringLayerDimension(nextFace?.Wall))
                {
                    if(!DimensionsBuilder.AllowedCoveringLayerDimension(prevFace?.Wall))
                    {
                        return null;
                    }
                }
            }

            // An arc wall whose own layer is 0.9 or less continues on the straight-line path
            // below.
            if(!double.IsNaN(wall.Radius) && coveringLayerThickness > covering)
            {
                return GetCoveringLayerArc(face, coveringLayerThickness);
            }

            Point2D startPoint = face.GlobalStartPoint;
            Line2D layerShape = GetCoveringLayerLine(face, coveringLayerThickness);
            layerShape.GetVector(true);

            if(DimensionsBuilder.AllowedCoveringLayerDimension(prevFace?.Wall))
            {
                double thickness = prevFace.Wall.BuildingMaterial.CoveringLayerProperties.Thickness;
                // toStart tells whether the neighbour touches this face's start, within 0.1; the
                // crossing then replaces the start point, otherwise the end.
                bool toStart = ((ConstructionFace)prevFace).GlobalStartPoint.Equals(startPoint, delta) || ((ConstructionFace)prevFace).GlobalEndPoint.Equals(startPoint, delta);

                if(double.IsNaN(prevFace.Wall.Radius))
                {
                    Line2D coveringLayer = GetCoveringLayerLine(prevFace, thickness);
                    Point2D crossPoint = layerShape.CalculateCrossPoint(coveringLayer);
                    if(!crossPoint.IsNaN())
                    {
                        if(toStart)
                            layerShape.SetP1(crossPoint);
                        else
                            layerShape.SetP2(crossPoint);
                    }
                }
            }

            if(DimensionsBuilder.AllowedCoveringLayerDimension(nextFace?.Wall))
            {
                double thickness = nextFace.Wall.BuildingMaterial.CoveringLayerProperties.Thickness;
                bool toStart = ((ConstructionFace)nextFace).GlobalStartPoint.Equals(startPoint, delta) || ((ConstructionFace)nextFace).GlobalEndPoint.Equals(startPoint, delta);

                if(double.IsNaN(nextFace.Wall.Radius))
                {
                    Line2D coveringLayer = GetCoveringLayerLine(nextFace, thickness);
                    Point2D crossPoint = layerShape.CalculateCrossPoint(coveringLayer);
                    if(!crossPoint.IsNaN())
                    {
                        if(toStart)
                            layerShape.SetP1(crossPoint);
                        else
                            layerShape.SetP2(crossPoint);
                    }
                }
            }
            return layerShape;
        }

        /// <summary>
        /// Covering layer of a generic face with explicit neighbours. Arc faces are first copied
        /// into global coordinates. Straight faces shorter than twice the thickness plus 1 give
        /// null; with a thickness of 20 the face must be at least 41.
        /// </summary>
        public static Shape GetFaceCoveringLayerShape(ConstructionFace face, ConstructionFace prev, ConstructionFace next, double thickness)
        {
            if(face.Shape is Arc2D arc2D)
            {
                Arc2D arc2 = (Arc2D)arc2D.Copy();
                arc2.ApplyTransformation(face.Construction.GetMatrix2D());
                return arc2 != null ? GetCoveringLayerArc(arc2, thickness) : null;
            }

            Point2D start = face.GlobalStartPoint;
            Line2D line = new Line2D(start, face.GlobalEndPoint);
            double length = line.Length;
            if(length < 2d * thickness + 1)
                return null;
            Vector2D direction = face.GlobalDirection;

            double begin = 0;
            double end = length;
            // Only faces whose main region has no slaves are trimmed by connections. A connection
            // counts unless its opposite construction is more than 10 lower than this face's
            // construction. A connection spanning nearly the whole face (width plus 10 above the
            // length) gives null. One reaching within 10 of the face end cuts the end back to the
            // connection's start. Example: length 3000 and bounds from 2800 to 3000 make the end
            // 2800.
            if(face.Surface.MainRegion.Slaves.Count == 0)
            {
                foreach(Region region in face.Surface.MainRegion.Connections)
                {
                    ConnectionRegion connectionRegion = region as ConnectionRegion;
                    if(connectionRegion == null)
                        continue;

                    Construction hystoryWall = connectionRegion.Opposite?.Surface?.Construction;
                    if(hystoryWall == null)
                        continue;
                    if(hystoryWall.Height + 10 < face.Construction.Height)
                        continue;

                    Rectangle2D bounds = connectionRegion.Area.GetBounds();
                    if(bounds.Width + 10 > length)
                        return null;
                    double maxLimit = Math.Max(bounds.MinX, 0);
                    double minLimit = Math.Min(bounds.MaxX, length);
                    if(maxLimit + 1 < begin)
                    {
                        begin = minLimit;
                    }
                    if(minLimit + 10 > end)
                    {
                        end = maxLimit;
                    }
                    if(end < begin)
                        return null;
                }
            }

            if(begin > 0)
                line.SetP1(start + begin * direction);
            if(end < length)
                line.SetP2(start + end * direction);

            Line2D coveringLayerShape = GetCoveringLayerLine(line.GetP1(), line.GetP2(), direction, thickness);
            coveringLayerShape.GetVector(true);

            SetReplacingPoints(prev, coveringLayerShape, thickness, true);
            SetReplacingPoints(next, coveringLayerShape, thickness, false);
            return coveringLayerShape;
        }

        /// <summary>
        /// Cuts the shape at the neighbour's offset line. When a connection that counts covers
        /// nearly the whole neighbour, the offset switches to minus that opposite construction's
        /// layer thickness if its dimension is allowed, else to 0. A null or arc neighbour leaves
        /// the shape unchanged.
        /// </summary>
        private static void SetReplacingPoints(ConstructionFace face, Line2D shape, double thickness, bool isStart)
        {
            if(face == null)
                return;
            if(face.Shape is Arc2D)
                return;

            double maxLength = face.Length;

            foreach(Region region in face.Surface.MainRegion.Connections)
            {
                ConnectionRegion connectionRegion = region as ConnectionRegion;
                if(connectionRegion == null)
                    continue;

                Construction hystoryWall = connectionRegion.Opposite?.Surface?.Construction;
                if(hystoryWall == null)
                    continue;
                if(hystoryWall.Height + 10 < face.Construction.Height)
                    continue;

                Rectangle2D bounds = connectionRegion.Area.GetBounds();
                if(bounds.Width + 10 > maxLength)
                {
                    thickness = DimensionsBuilder.AllowedCoveringLayerDimension(hystoryWall) ? -hystoryWall.BuildingMaterial.CoveringLayerProperties.Thickness : 0;
                    break;
                }
            }

            Line2D replacingShape = GetCoveringLayerLine(face, thickness);
            Point2D crossPoint = shape.CalculateCrossPoint(replacingShape);
            if(!crossPoint.IsNaN())
            {
                if(isStart)
                    shape.SetP1(crossPoint);
                else
                    shape.SetP2(crossPoint);
            }
        }

        private static Line2D GetCoveringLayerLine(ConstructionFace face, double thickness)
        {
            return GetCoveringLayerLine(face.GlobalStartPoint, face.GlobalEndPoint, face.GlobalDirection, thickness);
        }

        /// <summary>
        /// Offsets along direction.Normal() by thickness. The side depends on that normal's
        /// orientation and on the sign of thickness, which SetReplacingPoints can make negative.
        /// </summary>
        private static Line2D GetCoveringLayerLine(Point2D start, Point2D end, Vector2D direction, double thickness)
        {
            Vector2D normal = thickness * direction.Normal();
            return new Line2D(start + normal, end + normal);
        }

        /// <summary>
        /// Concentric arc for a curved wall face, with radius |wall radius + thickness| and the
        /// same start angle and extent. Example: radius 1000 and thickness 20 give 1020, with a
        /// bounding square at the centre minus 1020 and side 2040. Returns null for non-arc shapes.
        /// </summary>
        private static Arc2D GetCoveringLayerArc(WallFace face, double thickness)
        {
            if(!(face.Shape is Arc2D faceShape))
                return null;

            double radius = Math.Abs(face.Wall.Radius + thickness);

            var shape = new Arc2D(faceShape.Center.X - radius, faceShape.Center.Y - radius, radius * 2, radius * 2, 0, 0, Arc2DType.Open);
            shape.SetAngleStart(faceShape.GetAngleStart());
            shape.SetAngleExtent(faceShape.GetAngleExtent());

            return shape;
        }

        /// <summary>
        /// The thickness is subtracted for a positive extent and added otherwise. Example: radius
        /// 1000 and thickness 20 give 980 with extent 90 and 1020 with extent -90.
        /// </summary>
        private static Arc2D GetCoveringLayerArc(Arc2D faceShape, double thickness)
        {
            if(faceShape is null)
                return null;

            int v = faceShape.Extent > 0 ? -1 : 1;
            double radius = Math.Abs(faceShape.Radius + v * thickness);

            var shape = new Arc2D(faceShape.Center.X - radius, faceShape.Center.Y - radius, radius * 2, radius * 2, 0, 0, Arc2DType.Open);
            shape.SetAngleStart(faceShape.GetAngleStart());
            shape.SetAngleExtent(faceShape.GetAngleExtent());

            return shape;
        }

        /// <summary>
        /// Gathers aperture points per face for the whole level, skipping construction elements and
        /// hand cutouts. Horizontal apertures are handled only in output mode, through
        /// CalculateApertureHorizontalDimension. Vertical apertures on walls, murals, roof bevels
        /// and dormers add their inner ends to the face they open, with mural faces included only
        /// in output mode.
        /// </summary>
        private FaceDimensionsDataDictionary GetApertureDimensionsData(Level level)
        {
            FaceDimensionsDataDictionary res = new FaceDimensionsDataDictionary();

            foreach(Aperture aperture in level.Apertures)
            {
                if(aperture.Type == ApertureTypes.ConstructionElement || aperture.Type == ApertureTypes.HandCutout)
                    continue;

                bool isFloor = aperture.Owner is RoomFloor;
                bool isCeil = aperture.Owner is RoomCeil;

                if(aperture.IsHorizontal())
                {
                    if(IsParticipatedInOutput && AssociatedMode != null)
                    {
                        // break leaves the switch and goes on to the dimension, while continue
                        // skips the aperture. Level mode keeps only floor and ceiling openings.
                        // Room mode keeps floor openings only in the floor view and ceiling
                        // openings only in the ceiling view, and keeps openings of other owners.
                        // Other work modes keep none.
                        switch((WorkModeCategory)AssociatedMode.WorkModeCategory)
                        {
                            case WorkModeCategory.Level:
                                if(isFloor || isCeil)
                                    break;
                                else
                                    continue;
                            case WorkModeCategory.Room:
                                if(isFloor && AssociatedMode.ViewMode != (int)ViewModes.Floor)
                                    continue;
                                if(isCeil && AssociatedMode.ViewMode != (int)ViewModes.Ceiling)
                                    continue;
                                break;
                            default:
                                continue;
                        }

                        CalculateApertureHorizontalDimension(res, aperture);
                    }
                }
                else
                {
                    bool isBevel = aperture.Owner is RoofBevel;
                    bool isDormer = aperture.Owner is Priteza.Datamodel.Architect.RoofDormers.RoofDormer;

                    if(aperture.Owner is Wall || aperture.Owner is Mural || isBevel || isDormer)
                    {
                        ConstructionFace face;
                        // Roof openings use the bevel's room face; other openings use the face of
                        // the aperture's back half.
                        if(isBevel)
                            face = (aperture.Owner as RoofBevel).RoomFace;
                        else if(isDormer)
                            face = (aperture.Owner as Priteza.Datamodel.Architect.RoofDormers.RoofDormer).RoofBevel.RoomFace;
                        else
                            face = aperture.BackHalf.Face;

                        if(face.Construction != null)
                        {
                            if(IsParticipatedInOutput || (face.Construction is Mural) == false)
                            {
                                // Размерность обыкновенного отверстия
                                if(res[face] == null)
                                {
                                    res[face] = new DimensionsData(DimensionCategories.Aperture);

                                    Point2D controlPointForCalc;
                                    double shift = GetStartShift(face, out controlPointForCalc);

                                    // Wall and mural faces stack the aperture chain on the face's
                                    // start shift, keeping its sign. With aperture heights not
                                    // shown, a start of 40 with Aperture in slot 2 gives 140, and
                                    // a start of -50 in slot 1 gives -100. Other faces sit at -50.
                                    if(face.Construction is Mural || face.Construction is Wall)
                                    {
                                        res[face].Shift = Math.Sign(shift) * (Math.Abs(shift) + 50.0 * GetMultiplier(face, DimensionCategories.Aperture));
                                        res[face].ControlPoint = controlPointForCalc;
                                    }
                                    else
                                    {
                                        // С наружной стороны поверхности на уровне колонны или свеса крыши: на 50мм
                                        res[face].Shift = HeightDimensionShift;
                                    }
                                }

                                if(aperture.InnerStartPoint.IsNaN() == false)
                                {
                                    // With aperture heights shown on the plan, a labelled segment
                                    // spans the inner ends, ordered along the face and clamped to
                                    // the face ends; an end beyond the face stays as a plain
                                    // point. Example: on a face from 0 to 3000 along +X, inner
                                    // ends 2800 and 3200 give the segment 2800–3000 and a point at
                                    // 3200.
                                    if(Get.PritezaSettings.CurrentUserSettings.ShowApertureHeightOnFloorPlan)
                                    {
                                        if(!aperture.OuterEndPoint.IsNaN())
                                        {
                                            // The label is the aperture height in feet for
                                            // imperial units; otherwise it is converted from
                                            // millimetres and formatted with the invariant
                                            // culture.
                                            string textH = Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial
                                                        ? Unit.ConvertMillimetersToFeet(aperture.Height).ToString()
                                                        : NumericFormatter.FromMillimetre(aperture.Height).ToString(CultureInfo.InvariantCulture);

                                            Point2D p1 = aperture.InnerStartPoint;
                                            Point2D p2 = aperture.InnerEndPoint;
                                            Point2D p3 = Point2D.NaN;
                                            Point2D p4 = Point2D.NaN;
                                            Vector2D direction2D = face.GlobalDirection;
                                            Vector2D apVec = new Vector2D(p1, p2);
                                            // Orders the inner ends along the face direction, so
                                            // p1 comes first.
                                            if(apVec * direction2D < 0)
                                            {
                                                p1 = aperture.InnerEndPoint;
                                                p2 = aperture.InnerStartPoint;
                                            }

                                            var faceP1 = face.GlobalStartPoint;
                                            apVec = new Vector2D(faceP1, p1);
                                            // An inner start before the face start is clamped to
                                            // the face start and kept as a plain point.
                                            if(apVec * direction2D < 0)
                                            {
                                                p3 = p1;
                                                p1 = faceP1;
                                            }

                                            var faceP2 = face.GlobalEndPoint;
                                            apVec = new Vector2D(faceP2, p2);
                                            if(apVec * direction2D > 0)
                                            {
                                                p4 = p2;
                                                p2 = faceP2;
                                            }
                                            var segment = new Segment2D(p1, p2);
                                            res[face].Segments.Add(new Tuple<Segment2D, string>(segment, textH));
                                            if(!p3.IsNaN())
                                                res[face].Points.Add(p3);
                                            if(!p4.IsNaN())
                                                res[face].Points.Add(p4);
                                        }
                                        else
                                        {
                                            res[face].Points.Add(aperture.InnerStartPoint);
                                        }
                                    }
                                    else
                                    {
                                        // Without height labels, the inner start is added, plus
                                        // the inner end when the outer end is known.
                                        res[face].Points.Add(aperture.InnerStartPoint);
                                        if(!aperture.OuterEndPoint.IsNaN())
                                        {
                                            res[face].Points.Add(aperture.InnerEndPoint);
                                        }
                                    }
                                }
                                else if(!aperture.OuterEndPoint.IsNaN())
                                {
                                    // With no inner start, only the inner end is added, and only
                                    // when the outer end is known.
                                    res[face].Points.Add(aperture.InnerEndPoint);
                                }
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Dimensions a floor or ceiling opening to the nearest walls. Along the owner's Y axis,
        /// the nearer of the walls behind the near edge and beyond the far edge gets a width chain
        /// starting at that edge. Along X, the same search gives a height chain.
        /// </summary>
        private void CalculateApertureHorizontalDimension(FaceDimensionsDataDictionary dimensionsData, Aperture aperture)
        {
            Point2D offsetTarget = new Point2D(aperture.Distance, aperture.MountingHeight);

            Construction ownerConstruction = aperture.Owner as Construction;
            if(ownerConstruction == null)
                return;

            Vector2D ver = Vector2D.OrtY;
            Vector2D hor = Vector2D.OrtX;

            // Distance and MountingHeight give the opening's local corner. With a connector, the
            // owner's matrix moves that corner into global coordinates and turns the axes used
            // below.
            if(ownerConstruction.Connector != null)
            {
                Priteza.Geom2D.Shapes.AffineTransform matrix = ownerConstruction.GetMatrix2D();

                hor = matrix.Transform(Priteza.Geom2D.Vector2D.OrtX);
                ver = matrix.Transform(Priteza.Geom2D.Vector2D.OrtY);
                offsetTarget = ownerConstruction.GetMatrix2D().Transform(offsetTarget);
            }

            (ConstructionFace closestVertical1, double distanceVertical1) = GetClosestWallFace(offsetTarget, -ver, Room);
            (ConstructionFace closestVertical2, double distanceVertical2) = GetClosestWallFace(offsetTarget + aperture.Height * ver, ver, Room);
            ConstructionFace closestVertical = null;

            if(closestVertical1 != null)
            {
                if(closestVertical2 == null)
                {
                    closestVertical = closestVertical1;
                }
                else
                {
                    // The comparison is strict, so equal distances keep the near-edge face.
                    closestVertical = distanceVertical2 < distanceVertical1 ? closestVertical2 : closestVertical1;
                }
            }
            else
            {
                closestVertical = closestVertical2;
            }

            if(closestVertical?.Construction != null)
            {
                FillWithDimensionData(dimensionsData, closestVertical);

                // The chain starts at the edge nearer the chosen face. Example: with Height 800, a
                // far edge 300 from one wall and a near edge 900 from another, the far face wins
                // and the chain starts at offsetTarget plus 800 along Y.
                Point2D insertionPointVertical = closestVertical == closestVertical1 ? offsetTarget : offsetTarget + aperture.Height * ver;
                dimensionsData[closestVertical].Points.Add(insertionPointVertical);
                dimensionsData[closestVertical].Points.Add(insertionPointVertical + aperture.Width * hor);
            }

            (ConstructionFace closestHorizontal1, double distanceHorizontal1) = GetClosestWallFace(offsetTarget, -hor, Room);
            (ConstructionFace closestHorizontal2, double distanceHorizontal2) = GetClosestWallFace(offsetTarget + aperture.Width * hor, hor, Room);
            ConstructionFace closestHorizontal = null;

            if(closestHorizontal1 != null)
            {
                if(closestHorizontal2 == null)
                {
                    closestHorizontal = closestHorizontal1;
                }
                else
                {
                    closestHorizontal = distanceHorizontal2 < distanceHorizontal1 ? closestHorizontal2 : closestHorizontal1;
                }
            }
            else
            {
                closestHorizontal = closestHorizontal2;
            }

            if(closestHorizontal?.Construction != null)
            {
                FillWithDimensionData(dimensionsData, closestHorizontal);

                Point2D insertionPointHorizontal = closestHorizontal == closestHorizontal1 ? offsetTarget : offsetTarget + aperture.Width * hor;

                dimensionsData[closestHorizontal].Points.Add(insertionPointHorizontal);
                dimensionsData[closestHorizontal].Points.Add(insertionPointHorizontal + aperture.Height * ver);
            }
        }

        /// <summary>
        /// Creates the Aperture entry for a face the first time it is needed, using the same shift
        /// rule as GetApertureDimensionsData.
        /// </summary>
        private void FillWithDimensionData(FaceDimensionsDataDictionary dimensionsData, ConstructionFace face)
        {
            if(dimensionsData[face] == null)
            {
                dimensionsData[face] = new DimensionsData(DimensionCategories.Aperture);

                Point2D controlPointForCalc;
                double shift = GetStartShift(face, out controlPointForCalc);

                if(face.Construction is Mural || face.Construction is Wall)
                {
                    dimensionsData[face].Shift = Math.Sign(shift) * (Math.Abs(shift) + 50.0 * GetMultiplier(face, DimensionCategories.Aperture));
                    dimensionsData[face].ControlPoint = controlPointForCalc;
                }
                else
                {
                    // С наружной стороны поверхности на уровне колонны или свеса крыши: на 50мм
                    dimensionsData[face].Shift = HeightDimensionShift;
                }
            }
        }

        /// <summary>
        /// Возвращение размерностей для проемов.
        /// </summary>
        /// <param name="level">Этаж.</param>
        protected DimensionCollection GetApertureDimensions(Level level)
        {
            // Combines the aperture data of the whole level with the roof corner mural points,
            // then builds them and merges them against _facesData.
            FaceDimensionsDataDictionary datas = GetApertureDimensionsData(level);

            GetRooftopOpeningDimension(level, datas);

            return MergeFaceDimensions(DimensionsBuilder.BuildDimensions(datas, AssociatedMode, 5));
        }

        /// <summary>
        /// Размерности для проемов кровельного окна.
        /// </summary>
        /// <param name="level">Этаж.</param>
        /// <param name="data">Данные для построения размерностей проема на грани.</param>
        private void GetRooftopOpeningDimension(Level level, FaceDimensionsDataDictionary data)
        {
            // Runs in output mode only, and walks every room of the level, not just this shell's
            // room.
            if(IsParticipatedInOutput == false)
                return;

            foreach(Room room in level.Rooms)
            {
                GetRooftopOpeningDimension(data, room);
            }
        }

        /// <summary>
        /// Размерности для проема кровельного окна.
        /// </summary>
        /// <param name="room">Помещение.</param>
        /// <param name="faceDimensionsData">Данные для построения размерностей проема на грани.</param>
        private void GetRooftopOpeningDimension(FaceDimensionsDataDictionary faceDimensionsData, Room room)
        {
            // Each roof corner mural with a corner connector adds one point on its main face,
            // Width from the face start, and one on its additional face, Thickness back from the
            // face end. New entries sit at -50.
            foreach(Mural mural in room.Murals)
            {
                RoofCornerMural roofCornerMural = mural as RoofCornerMural;
                if(roofCornerMural == null)
                    continue;
                CornerConnector connector = roofCornerMural.Connector as CornerConnector;
                if(connector == null)
                    continue;

                ConstructionFace face = connector.Face;

                if(faceDimensionsData[face] == null)
                {
                    faceDimensionsData[face] = new DimensionsData();
                    faceDimensionsData[face].Shift = HeightDimensionShift;
                }
                faceDimensionsData[face].Points.Add(face.GlobalStartPoint + roofCornerMural.Width * face.GlobalDirection);

                face = connector.AdditionalFace;

                if(face != null)
                {
                    if(faceDimensionsData[face] == null)
                    {
                        faceDimensionsData[face] = new DimensionsData();
                        faceDimensionsData[face].Shift = HeightDimensionShift;
                    }
                    faceDimensionsData[face].Points.Add(face.GlobalEndPoint - roofCornerMural.Thickness * face.GlobalDirection);
                }
            }
        }

        /// <summary>
        /// True when the element stands at least MaxWallDimensionDistance from its wall on either
        /// side; with a distance of 300, DistanceY -350 gives true and 120 gives false.
        /// </summary>
        private bool IsSizeToWallExpected(RoomElement element)
        {
            return Math.Abs(element.DistanceY) >= MaxWallDimensionDistance;
        }

        /// <summary>
        /// True when the element is turned by an absolute Angle of 5 or more.
        /// </summary>
        private bool IsRotated(RoomElement element)
        {
            return Math.Abs(element.Angle) >= 5;
        }

        /// <summary>
        /// Возвращает сдвиг для грани, выбранной для размерности.
        /// </summary>
        /// <returns>Сдвиг для размерности.</returns>
        private double StartShift(ConstructionFace face, out Point2D controlPoint)
        {
            // Base shift of a face: 40 for wall faces and for faces of constructions other than
            // murals, and -50 for other mural faces. A wall face whose direction matches a
            // bounding-line vector also gets a control point: that line's point projected onto the
            // face normal through the face start. Example: a +X face from (0,0) and the +X line
            // through (-200,-200) give (0,-200). Faces matching no vector keep NaN.
            controlPoint = Point2D.NaN;

            if(face is WallFace)
            {
                Vector2D direction2D = face.GlobalDirection;
                Point2D p1 = face.GlobalStartPoint;

                StreightLine2D concurrentLine = null;
                double epsilon = 0.001;
                if(direction2D.Equals(_maxXLine.Vector, epsilon))
                {
                    concurrentLine = _maxXLine;
                }
                else if(direction2D.Equals(_maxYLine.Vector, epsilon))
                {
                    concurrentLine = _maxYLine;
                }
                else if(direction2D.Equals(_minXLine.Vector, epsilon))
                {
                    concurrentLine = _minXLine;
                }
                else if(direction2D.Equals(_minYLine.Vector, epsilon))
                {
                    concurrentLine = _minYLine;
                }

                if(concurrentLine != null)
                {
                    StreightLine2D normalToWall = new StreightLine2D(p1, face.Normal);
                    controlPoint = normalToWall.Project(concurrentLine.P1);
                }

                return FloorDimensionShift;
            }
            else if(face.Construction is Mural)
            {
                return HeightDimensionShift;
            }

            return FloorDimensionShift;
        }

        /// <summary>
        /// Возвращает множитель отступа для категории размерности на грани.
        /// </summary>
        /// <param name="face"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        private float GetMultiplier(ConstructionFace face, DimensionCategories category)
        {
            // The slot of a category on a face is its index in the face's category list, appended
            // on first request. With aperture heights shown, an Aperture chain past slot 0 moves
            // half a slot further on faces running -Y or with a positive X direction. Categories
            // after Aperture move half a slot when Aperture is past slot 0, or when it is slot 0
            // and the face runs +Y or has a negative X direction. Example: [Mixer, Aperture] on a
            // +X face gives Aperture 1.5, a shift of 115.
            if(!_facesData.ContainsKey(face))
            {
                Point2D controlPointForCalc;
                double shift = StartShift(face, out controlPointForCalc);
                _facesData.Add(face, new FaceData(shift, controlPointForCalc));
            }
            int index = _facesData[face].Categories.IndexOf(category);
            if(index < 0)
            {
                _facesData[face].Categories.Add(category);
                index = _facesData[face].Categories.Count - 1;
            }
            float mul = index;
            if(Get.PritezaSettings.CurrentUserSettings.ShowApertureHeightOnFloorPlan)
            {
                if(category == DimensionCategories.Aperture)
                {
                    if(mul > 0)
                    {
                        Vector2D dir = face.GlobalDirection;
                        if(Math.Abs(dir * Vector2D.OrtY + 1) < 1e-6 || dir * Vector2D.OrtX > 0)
                            mul += 0.5f;
                    }
                }
                else
                {
                    int hight = _facesData[face].Categories.IndexOf(DimensionCategories.Aperture);
                    if(hight >= 0 && hight < mul)
                    {
                        if(hight > 0)
                        {
                            mul += 0.5f;
                        }
                        else
                        {
                            Vector2D dir = face.GlobalDirection;
                            if(Math.Abs(dir * Vector2D.OrtY - 1) < 1e-6 || dir * Vector2D.OrtX < 0)
                                mul += 0.5f;
                        }
                    }
                }
            }
            return mul;
        }

        /// <summary>
        /// Сдвиг размерности категории на грани с учетом включенных категорий.
        /// </summary>
        private double GetCategoryFaceShift(ConstructionFace face, DimensionCategories category, out Point2D controlPoint)
        {
            // Mural faces: with categories, the signed start shift plus 50 per slot; without, -50.
            // Wall faces: with categories, the start shift plus 50 per slot, unsigned; without,
            // 100. Other constructions get 0 and a NaN control point. Only the paths with
            // categories on register the category on the face.
            controlPoint = Point2D.NaN;

            if(face.Construction is Mural)
            {
                if(EnabledCategories)
                {
                    controlPoint = Point2D.NaN;
                    double shift = GetStartShift(face, out controlPoint);
                    return Math.Sign(shift) * (Math.Abs(shift) + 50.0 * GetMultiplier(face, category));
                }

                return HeightDimensionShift;
            }

            if(face.Construction is Wall)
            {
                if(!EnabledCategories)
                    return SecondWallDimensionShift;

                return GetStartShift(face, out controlPoint) + 50.0 * GetMultiplier(face, category);
            }

            return 0;
        }

        /// <summary>
        /// Сдвиг размерности мурала на грани.
        /// </summary>
        private double GetMuralFaceShift(ConstructionFace face, out Point2D controlPoint)
        {
            // Murals are stacked as FreeMural, so every mural chain on a face shares that one
            // slot.
            controlPoint = Point2D.NaN;
            return GetCategoryFaceShift(face, DimensionCategories.FreeMural, out controlPoint);
        }

        /// <summary>
        /// Сдвиг размерности категории на грани.
        /// </summary>
        private double GetFaceShift(ConstructionFace face, DimensionCategories category, out Point2D controlPoint)
        {
            // Unlike GetCategoryFaceShift, this always uses the face's stack, whatever
            // EnabledCategories is, and keeps the sign of the start shift: a mural face (-50) in
            // slot 1 gets -100. Faces of constructions that are neither walls nor murals get 0.
            controlPoint = Point2D.NaN;
            double shift = GetStartShift(face, out controlPoint);

            if(face.Construction is Mural || face.Construction is Wall)
                return Math.Sign(shift) * (Math.Abs(shift) + 50.0 * GetMultiplier(face, category));

            return 0;
        }

        /// <summary>
        /// Объединяет построенные размерности с уже имеющимися на гранях, убирая повторы.
        /// </summary>
        private DimensionCollection MergeFaceDimensions(Dictionary<ConstructionFace, DimensionCollection> faceDimensions)
        {
            // Faces absent from _facesData pass through unchanged. On known faces, each new chain
            // equal to a stored one (points within 0.5, same category) is dropped. Its category
            // leaves the face's list unless it holds slot 0. When that category sat between the
            // first and last slot, stored chains of the later categories with the same shift sign
            // and end points are pulled 50 toward the face. The remaining chains are stored and
            // returned.
            DimensionCollection result = new DimensionCollection();
            if(faceDimensions == null)
                return result;

            double epsilon = 0.1;
            foreach(KeyValuePair<ConstructionFace, DimensionCollection> pair in faceDimensions)
            {
                if(!_facesData.ContainsKey(pair.Key))
                {
                    result.AddRange(pair.Value);
                    continue;
                }

                for(int i = pair.Value.Count - 1; i >= 0; i--)
                {
                    ChainDimension chainDimension = pair.Value[i] as ChainDimension;
                    if(chainDimension == null || !ContainsDimension(_facesData[pair.Key].Dimensions, chainDimension))
                        continue;

                    pair.Value.RemoveAt(i);

                    List<DimensionCategories> categories = _facesData[pair.Key].Categories;
                    int index = categories.IndexOf(chainDimension.Category);
                    // Example: categories [A, B, C, D] with a repeated B. B is removed, leaving
                    // [A, C, D], and stored C and D chains over the same ends move in by 50.
                    bool isInner = index > 0 && index != categories.Count - 1;
                    if(index > 0)
                        categories.RemoveAt(index);

                    if(isInner)
                    {
                        int sign = chainDimension.Shift == 0 ? 0 : Math.Sign(chainDimension.Shift);
                        List<DimensionCategories> shiftedCategories = new List<DimensionCategories>();
                        for(int j = index; j < categories.Count; j++)
                        {
                            shiftedCategories.Add(categories[j]);
                        }

                        foreach(Dimension dimension in _facesData[pair.Key].Dimensions)
                        {
                            if(!shiftedCategories.Contains(dimension.Category))
                                continue;

                            int dimensionSign = dimension.Shift == 0 ? 0 : Math.Sign(dimension.Shift);
                            if(sign == dimensionSign
                                && dimension.StartPoint.Equals(chainDimension.StartPoint, epsilon)
                                && dimension.EndPoint.Equals(chainDimension.EndPoint, epsilon))
                            {
                                dimension.Shift -= sign * 50.0;
                            }
                        }
                    }
                }

                _facesData[pair.Key].Dimensions.AddRange(pair.Value);
                result.AddRange(pair.Value);
            }

            return result;
        }

        /// <summary>
        /// Matches by points within 0.5 and by category; dimensions that are not chains never
        /// match.
        /// </summary>
        private static bool ContainsDimension(DimensionCollection dimensions, ChainDimension chainDimension)
        {
            foreach(Dimension dimension in dimensions)
            {
                ChainDimension existing = dimension as ChainDimension;
                if(existing != null && chainDimension.EqualsByPoints(existing, 0.5) && chainDimension.Category == existing.Category)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Looks for a wall face in WallFaces along a whole face, within maxDistance.
        /// </summary>
        private ConstructionFace GetConstructionFace(ConstructionFace face, double maxDistance)
        {
            StreightLine2D line = new StreightLine2D(face.GlobalStartPoint, face.GlobalEndPoint);
            return GetConstructionFace(line, WallFaces, maxDistance);
        }

        /// <summary>
        /// Mural faces look for walls within MuralFaceMaxDistance, which is 15.
        /// </summary>
        private ConstructionFace GetConstructionFace(ConstructionFace face)
        {
            return GetConstructionFace(face, MuralFaceMaxDistance);
        }

        /// <summary>
        /// Object and group lines use MaxWallDimensionDistance from the user settings.
        /// </summary>
        private ConstructionFace GetConstructionFace(StreightLine2D line, FaceCollection faces)
        {
            return GetConstructionFace(line, faces, MaxWallDimensionDistance);
        }

        /// <summary>
        /// Ищет параллельную грань, на которую проецируется линия, в пределах расстояния.
        /// </summary>
        private ConstructionFace GetConstructionFace(StreightLine2D line, FaceCollection faces, double maxDistance)
        {
            // Returns the first face in collection order that meets three tests: it is parallel to
            // the line within tolerance 5, it overlaps the line when the shorter one is projected
            // onto the longer, and it lies within maxDistance. When none qualifies and
            // nearest-wall dimensions are on, the nearest parallel room wall face is used at any
            // distance, even one not in faces.
            ConstructionFace result = null;

            for(int i = 0; i < faces.Count; i++)
            {
                StreightLine2D faceLine = new StreightLine2D(faces[i].GlobalStartPoint, faces[i].GlobalEndPoint);
                StreightLine2D shorter = line;
                StreightLine2D longer = faceLine;
                if(line.SegmentLength() > faceLine.SegmentLength())
                {
                    shorter = faceLine;
                    longer = line;
                }

                if(line.IsParallel(faceLine, 5d) && longer.Project(shorter) != null && longer.Distance(shorter) <= maxDistance)
                {
                    result = faces[i];
                    break;
                }
            }

            if(result == null && EnabledDimensionsToNearestWall)
                result = GetNearestWallFace(line, Room);

            return result;
        }

        /// <summary>
        /// Ближайшая параллельная грань стены помещения.
        /// </summary>
        private static ConstructionFace GetNearestWallFace(StreightLine2D line, Room room)
        {
            // Picks the nearest room wall face by distance from the line's midpoint, among faces
            // parallel within 5 that overlap the line. Faces with a NaN distance are skipped, and
            // on a tie the later face wins.
            if(room == null)
                return null;

            Point2D middlePoint = Point2D.GetMiddlePoint(line.P1, line.P2);
            ConstructionFace result = null;
            double minDistance = double.MaxValue;

            foreach(ConstructionFace face in room.WallFaces)
            {
                StreightLine2D faceLine = new StreightLine2D(face.GlobalStartPoint, face.GlobalEndPoint);
                double distance = faceLine.Distance(middlePoint);
                if(double.IsNaN(distance) || minDistance < distance)
                    continue;

                if(line.IsParallel(faceLine, 5d) && faceLine.Project(line) != null)
                {
                    result = face;
                    minDistance = distance;
                }
            }

            return result;
        }

        /// <summary>
        /// Ближайшая грань стены в заданном направлении от точки.
        /// </summary>
        private (ConstructionFace, double) GetClosestWallFace(Point2D point, Vector2D direction, Room room)
        {
            // Finds the nearest room wall face whose normal points along direction (cosine within
            // 0.001 of 1), skipping faces shorter than 1. Only the normal's orientation is
            // checked, not which side of the point the face lies on. Returns null and
            // double.MaxValue when none qualifies; on equal distances the later face wins.
            double minDistance = double.MaxValue;
            ConstructionFace closestFace = null;

            foreach(ConstructionFace face in room.WallFaces)
            {
                if(face.GlobalStartPoint.Equals(face.GlobalEndPoint, 1d))
                    continue;

                Vector2D faceDirection = face.GlobalDirection;
                double cos = faceDirection.Normal() * direction;
                if(cos <= 0.001 || Math.Abs(cos - 1d) > 0.001)
                    continue;

                double distance = new Line2D(face.GlobalStartPoint, face.GlobalEndPoint).GetDistanceFromPoint(point);
                if(distance > minDistance)
                    continue;

                minDistance = distance;
                closestFace = face;
            }

            return (closestFace, minDistance);
        }

        /// <summary>
        /// One entry per projected position on a key line: the projection, and the wall end nearest
        /// the key that produced it.
        /// </summary>
        private class ProjCache
        {
            public ProjCache(Point2D projection, Point2D origin, double distance)
            {
                this.Projection = projection;
                this.Origin = origin;
                this.Distance = distance;
            }

            public Point2D Projection { get; private set; }
            public Point2D Origin { get; set; }
            public double Distance { get; set; }
        }

        /// <summary>
        /// Per-face record for one build. StartShift and ControlPoint are fixed at creation.
        /// Categories holds the stacking order that GetMultiplier reads and MergeFaceDimensions
        /// edits. Dimensions holds the chains already placed on the face, for duplicate checks.
        /// </summary>
        protected class FaceData
        {
            public FaceData(double startShift, Point2D controlPoint)
            {
                this.StartShift = startShift;
                this.ControlPoint = controlPoint;
                this.Categories = new List<DimensionCategories>();
                this.Dimensions = new DimensionCollection();
            }

            public double StartShift { get; }
            public Point2D ControlPoint { get; }
            public List<DimensionCategories> Categories { get; private set; }
            public DimensionCollection Dimensions { get; private set; }
        }
    }
}
