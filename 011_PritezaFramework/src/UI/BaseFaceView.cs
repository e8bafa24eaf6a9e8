/*
 * Draws one construction face in 2D, such as a wall face or another side face, together with the
 * roof dormers, murals, technical regions, apertures, room objects, sockets and draft elements
 * projected onto it, and handles selection and dimensions for them. The face and its projected
 * objects come from a FaceViewData instance, and every drawing call goes through the FaceGraphic2D
 * stored in the base class's graphic field. The view follows face changes through the
 * Updator.CurFace event: it moves its current-object subscription to the current room's face
 * collection and, when the face really changes, cancels edit mode and requests an update. For a
 * wall with an available roof bevel, the bevel's bottom face is stacked above the wall height,
 * both in the view bounds and in the drawn construction. The handlers attached in the constructor
 * for face changes, drag and drop and document closing are detached again in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Output;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.DraftElements;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Select;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Color = System.Drawing.Color;
using WallFace = Priteza.Datamodel.Architect.WallFace;
using Priteza.Framework;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Face view built on PritezaView that swaps in a face-specific graphic, selection and data
    /// representation, and answers the base class's queries about layers, bounds, refresh and menus
    /// for the current face.
    /// </summary>
    public class BaseFaceView : PritezaView
    {
        /// <summary>
        /// Last face seen by OnChangeCurrentFace, compared by reference with Face to tell a real
        /// face change from a repeated notification.
        /// </summary>
        private ConstructionFace curFace;
        /// <summary>
        /// Face collection of the room whose current-object change this view is subscribed to, kept
        /// so that the subscription can be removed when the room changes.
        /// </summary>
        private FaceCollection srcAssigned;

        /// <summary>
        /// Vertical gap added between the top of the wall and the roof bevel face, both in
        /// MercenaryArea and in DrawBackLayer; with 0 the bevel starts exactly at the wall height.
        /// </summary>
        public const double UNDER_ROOF_INTERVAL = 0d;

        /// <summary>
        /// Created once per view; the FaceViewData property returns it unless a subclass overrides
        /// that property.
        /// </summary>
        private readonly FaceViewData _faceViewData = new FaceViewData();

        public BaseFaceView()
            : base()
        {
            // Sets m_graphic2D through the lyt property, so every later lyt call reaches this
            // FaceGraphic2D.
            lyt = new FaceGraphic2D { ActiveDrawingLayers = ViewDrawingConfiguration.LevelFaceDrawingLayers };
            // Projection settings changes drop the cached 3D projections of the face, so they are
            // rebuilt from the 3D view on the next paint.
            lyt.ActiveDrawingLayers.ParallelProjectionSettingsChanged += () => { Clear3DImage(); HardInvalidate(); };
            // Turned on from the start; updateInvertedCoordSystem re-evaluates it for the actual
            // face on update and on recreate.
            IsInvertedCoordSystem = true;
            CenteringView = true;

            // Detached in Dispose.
            Updator.CurFace.Change += OnChangeCurrentFace;

            // Drop support is enabled together with the three handlers below, which Dispose also
            // removes.
            AllowDrop = true;
            DragEnter += DragDropHandler.DragEnter;
            DragLeave += DragDropHandler.DragLeave;
            DragDrop += DragDropHandler.DragDrop;

            // Closing the main document only drops the two references; the collection keeps its
            // contents.
            Get.DocumentManager.OnCloseMainDocument += DocumentOnCosed;
        }

        /// <summary>
        /// Unlike ClearData, this neither clears the collection nor touches FaceViewData; it only
        /// forgets the references.
        /// </summary>
        private void DocumentOnCosed()
        {
            curFace = null;
            srcAssigned = null;
        }

        /// <summary>
        /// Selection on this view works on room elements projected onto the face.
        /// </summary>
        protected override Priteza.Framework.UI.Tools.Selection InitializeSelection()
        {
            return new RoomElementOnFaceSelection(this);
        }

        /// <summary>
        /// Category name for the System.ComponentModel CategoryAttribute, which groups the three
        /// colour properties below under one heading in a property grid.
        /// </summary>
        private const string ADVANCED_PROJECTION_SETTINGS_CATEGORY = "Advanced graphic settings";

        /// <summary>
        /// Pass-through to the face graphic; the colour is stored only there.
        /// </summary>
        [Category( ADVANCED_PROJECTION_SETTINGS_CATEGORY )]
        public Color WallColor
        {
            get { return lyt.WallColor; }
            set { lyt.WallColor = value; }
        }

        [Category( ADVANCED_PROJECTION_SETTINGS_CATEGORY )]
        public Color WallBorderColor
        {
            get { return lyt.WallBorderColor; }
            set { lyt.WallBorderColor = value; }
        }

        [Category( ADVANCED_PROJECTION_SETTINGS_CATEGORY )]
        public Color ApertureColor
        {
            get { return lyt.ApertureColor; }
            set { lyt.ApertureColor = value; }
        }


        /// <summary>
        /// A change of the current object does not call for a full invalidation of this view.
        /// </summary>
        protected override bool FullInvalidateOnChangeCurrentObject
        {
            get { return false; }
        }

        /// <summary>
        /// Besides the base data, empties the subscribed face collection and its current item, then
        /// resets the face data.
        /// </summary>
        public override void ClearData()
        {
            base.ClearData();
            curFace = null;
            if( srcAssigned != null )
            {
                srcAssigned.Clear();
                srcAssigned.ClearCurrent();
            }
            FaceViewData.ClearData();
        }

        /// <summary>
        /// Typed access to the base graphic field; the as cast yields null if the field holds some
        /// other graphic type.
        /// </summary>
        protected FaceGraphic2D lyt
        {
            get { return m_graphic2D as FaceGraphic2D; }
            set { m_graphic2D = value; }
        }

        /// <summary>
        /// Read from the data representation, not from curFace, so it can differ from curFace until
        /// OnChangeCurrentFace runs.
        /// </summary>
        public ConstructionFace Face
        {
            get { return FaceViewData.Face; }
        }

        /// <summary>
        /// Reacts to a current-face change: resets cached dimensions, moves the current-object
        /// subscription to the current room's faces and, only when the face actually differs from
        /// the last one seen, cancels edit mode and triggers an update.
        /// </summary>
        protected virtual void OnChangeCurrentFace()
        {
            MultiSelectRoomElementTool.ResetCurrentObjectsDimensions();
            DraftElementManager.ResetViewDimensions( RepresentedWorkModeCategory );

            // Detaching from the previous collection before attaching to the current one leaves
            // the handler on one collection; if there is no current room, srcAssigned still holds
            // the old collection but is no longer subscribed.
            if( srcAssigned != null ) { srcAssigned.IgnoreOnCurrentChange( OnBeforeChangeCurrentObject ); }
            if( Get.CurRoom != null ) 
            {
                Get.CurRoom.Faces.SubscribeOnCurrentChange( OnBeforeChangeCurrentObject ); 
                srcAssigned = Get.CurRoom.Faces;
            }
            // Reference comparison; a repeated notification for the same face skips the edit-mode
            // cancel and the update.
            if( Face != curFace ) 
            {
                // Edit mode is cancelled only when this view is the current one.
                if( IsCurrent ) 
                { 
                    ToolManager.CancelEditMode( true );
                }
                curFace = Face;
                Updator.InvokeUpdate();
            }
        }

        /// <summary>
        /// Extent of the view: face bounds (for a bevelled wall, wall height plus interval plus
        /// bevel height), joined with draft elements and the base area, then widened by a margin.
        /// </summary>
        public override Rectangle2D MercenaryArea
        {
            get
            {
                if( Face == null )
                {
                    return base.MercenaryArea;
                }

                // For a non-wall face, or a wall without a bevel, these bounds are used unchanged.
                Rectangle2D area = Face.Surface.MainRegion.Area.GetBounds();
                if( Face is WallFace wallFace && wallFace.Wall.RoofBevel.IsAvailable )
                {
                    // The height is rebuilt from the wall height rather than taken from the face
                    // bounds, because the bevel sits on top of the wall; e.g. wall 2.5 with bevel
                    // bounds 0.8 gives 2.5 + 0 + 0.8 = 3.3.
                    area.Height = wallFace.Wall.Height;
                    area.Height += ( UNDER_ROOF_INTERVAL ) + wallFace.Wall.RoofBevel.BottomFace.Surface.MainRegion.Area.GetBounds().Height;
                }

                area = JoinMercenaryArea( area, GetDraftElementsBounds( Face.Document, Data ) );
                area = JoinMercenaryArea( area, base.MercenaryArea );
                // The joined area can still be null, and then the view reports no extent at all.
                if( area == null )
                {
                    return null;
                }

                // Output mode adds a fixed margin, while on screen the area is scaled by a factor.
                if( PritezaView.OutputMode )
                {
                    area.Enlarge( DEFAULT_MARGIN );
                }
                else
                {
                    area.Scale( DEFAULT_MARGIN_SCALE );
                }

                return area;
            }
        }

        /// <summary>
        /// Each of these collections is the Values of the matching FaceViewData map.
        /// </summary>
        public ICollection<RoomObjectOnFace> RoomObjectsOnFace
        {
            get { return FaceViewData.RoomObjectsOnFace.Values; }
        }

        public ICollection<MuralOnFace> MuralsOnFace
        {
            get { return FaceViewData.MuralsOnFace.Values; }
        }

        public ICollection<MuralOnFaceEx> MuralsOnFaceEx
        {
            get { return FaceViewData.MuralsOnFaceEx.Values; }
        }

        public ICollection<ApertureOnFace> AperturesOnFace
        {
            get { return FaceViewData.AperturesOnFace.Values; }
        }

        public ICollection<RoofDormerOnFace> RoofDormersOnFace
        {
            get { return FaceViewData.RoofDormersOnFace.Values; }
        }

        /// <summary>
        /// Linear search for the projection of the globally current mural; null when that mural is
        /// not projected onto this face.
        /// </summary>
        public MuralOnFace CurrentMuralOnFace
        {
            get
            {
                return MuralsOnFace.FirstOrDefault( a => a.Mural == Get.CurMural );
            }
        }

        public ApertureOnFace CurrentApertureOnFace
        {
            get
            {
                return AperturesOnFace.FirstOrDefault( a => a.Aperture == Get.CurAperture );
            }
        }

        public RoofDormerOnFace CurrentRoofDormerOnFace
        {
            get
            {
                return RoofDormersOnFace.FirstOrDefault( a => a.RoofDormer == Get.CurRoofDormer );
            }
        }
        
        public RoomObjectOnFace CurrentRoomObjectOnFace
        {
            get
            {
                return RoomObjectsOnFace.FirstOrDefault( a => a.RoomObject == Get.CurRoomObject );
            }
        }

        /// <summary>
        /// The same lookup in the extended mural list; it is independent of CurrentMuralOnFace.
        /// </summary>
        public MuralOnFaceEx CurrentMuralOnFaceEx
        {
            get
            {
                return MuralsOnFaceEx.FirstOrDefault( a => a.Mural == Get.CurMural );
            }
        }

        /// <summary>
        /// The region flag is set before the base draws, and it is on when any of the structure
        /// region, finish region or room-faces layers is enabled.
        /// </summary>
        protected override void DrawBackLayer()
        {
            lyt.EnableDrawRegions = ActiveDrawingLayers.IsEnabled( DrawingLayersTypes.WallStructureRegion2D ) || ActiveDrawingLayers.IsEnabled( DrawingLayersTypes.WallFinishRegion2D ) || ActiveDrawingLayers.IsEnabled( DrawingLayersTypes.RoomFaces );

            base.DrawBackLayer();
            // Everything face-specific is skipped when there is no face; the order of the calls
            // below sets what is painted over what, with room objects, sockets and draft elements
            // last.
            if( Face != null )
            {
                lyt.DrawFace( Face );
                lyt.DrawRoofDormersOnFace( RoofDormersOnFace );
                lyt.DrawMuralsOnFaceEx( MuralsOnFaceEx );
                lyt.DrawMuralsOnFace( MuralsOnFace );
                lyt.DrawTechnicalRegions( Face );
                lyt.DrawAperturesOnFace( AperturesOnFace );

                // Stays empty for a non-wall face; for a wall face it gets one entry holding the
                // construction shape, its bounds and the face.
                List<(Area construction, Rectangle2D constructionBounds, WallFace wallFace)> wallsOnFace = new List<(Area construction, Rectangle2D constructionBounds, WallFace wallFace)>();
                if( Face is WallFace wallFace )
                {
                    // Cloned so that adding the bevel area does not change the face's own region.
                    Area constructionOnFace = wallFace.Surface.MainRegion.Area.Clone();
                    Rectangle2D constructionBounds = constructionOnFace.GetBounds();
                    if( wallFace.Wall.RoofBevel.IsAvailable )
                    {
                        // The bevel's bottom-face area is moved up by wall height plus interval,
                        // so it joins the wall shape at its top edge.
                        double dHeightOnFaceByWall = wallFace.Wall.Height + UNDER_ROOF_INTERVAL;
                        Area bevelSurface = AffineTransform.GetTranslateInstance( 0, dHeightOnFaceByWall ).CreateTransformedArea( wallFace.Wall.RoofBevel.BottomFace.Surface.MainRegion.Area );
                        constructionOnFace.Add( bevelSurface );
                        // Only the height is taken from the merged shape; the position and width
                        // stay those of the wall face bounds.
                        constructionBounds.Height = constructionOnFace.GetBounds().Height;
                    }

                    wallsOnFace.Add( new(constructionOnFace, constructionBounds, wallFace) );
                }
                
                lyt.DrawRoomObjectsOnFace( RoomObjectsOnFace, FaceViewData.RoomObjectsOnFaceMap, wallsOnFace );
                lyt.DrawSockets( Face );
                DrawDraftElements( Face.Document );
            }
        }

        /// <summary>
        /// Draws selection highlights and then, with the select tool and no transform in progress,
        /// the dimensions of the current element when nothing is selected.
        /// </summary>
        protected override void DrawSelection()
        {
            lyt.DrawSelection( 
                MuralsOnFace,
                MuralsOnFaceEx,
                AperturesOnFace,
                RoomObjectsOnFace, 
                RoofDormersOnFace,
                FaceViewData.RoomObjectsOnFaceMap );

            // In navigation mode only the highlights are drawn.
            if( NavigationMode ) { return; }
            if( Get.CurRoom != null && ToolManager.CurrentTransformedObject == null && Get.UIManager.CurrentToolType == ToolTypes.Select )
            {
                WorkModes workMode = Get.UIManager.WorkMode;
                // Mural mode must match exactly, while the room-object test is a flag test, so any
                // mode value that carries the RoomObject bit takes the room-object branch.
                if( workMode == WorkModes.Mural || ( workMode & WorkModes.RoomObject ) == WorkModes.RoomObject )
                {
                    // Any selected room object or mural in the room suppresses the single-element
                    // dimensions.
                    if( Get.CurRoom.RoomObjects.Selected.Count + Get.CurRoom.Murals.Selected.Count == 0 )
                    {
                        if( ( workMode & WorkModes.RoomObject ) == WorkModes.RoomObject )
                        {
                            RoomObjectOnFace roomObjectOnFace = CurrentRoomObjectOnFace;
                            if( roomObjectOnFace != null )
                            {
                                // Dimensions are built only when the element has none yet; once
                                // stored on the element they are drawn without being rebuilt.
                                if( roomObjectOnFace.RoomObject.Dimensions == null )
                                {
                                    DimensionsBuilder.UpdateDistanceDimensionsOnFace( roomObjectOnFace.RoomObject, roomObjectOnFace.ShapeOnFace.GetBounds(), Face, RoomObjectsOnFace, MuralsOnFace, AperturesOnFace, new List<Transformed2DObject> { roomObjectOnFace } );
                                }

                                drawSimpleDimensions( roomObjectOnFace.RoomObject );
                                // The return stops evaluation after one element's dimensions have
                                // been drawn.
                                return;
                            }
                        }
                        else if( workMode == WorkModes.Mural )
                        {
                            MuralOnFace muralOnFace = CurrentMuralOnFace;
                            if( muralOnFace != null )
                            {
                                if( muralOnFace.Mural.Dimensions == null )
                                {
                                    DimensionsBuilder.UpdateDistanceDimensionsOnFace( muralOnFace, Face, RoomObjectsOnFace, MuralsOnFace, AperturesOnFace );
                                }

                                drawSimpleDimensions( muralOnFace.Mural );
                                return;
                            }
                        }
                    }
                }
                else if( workMode == WorkModes.Aperture )
                {
                    // Aperture selection is counted on the current level, not on the room.
                    if( Get.CurLevel.Apertures.Selected.Count == 0 )
                    {
                        ApertureOnFace apertureOnFace = CurrentApertureOnFace;
                        if( apertureOnFace != null )
                        {
                            if( apertureOnFace.Aperture.Dimensions == null )
                            {
                                DimensionsBuilder.UpdateDistanceDimensionsOnFace( apertureOnFace, Face, RoomObjectsOnFace, MuralsOnFace, AperturesOnFace );
                            }

                            // Checked again because the update above may still leave Dimensions
                            // null.
                            if( apertureOnFace.Aperture.Dimensions != null )
                            {
                                foreach( SimpleDimension dim in apertureOnFace.Aperture.Dimensions )
                                {
                                    lyt.DrawSimpleDimension( dim, false, false, false );
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws every stored dimension of the element and does nothing when it has none.
        /// </summary>
        private void drawSimpleDimensions( RoomElement element )
        {
            if( element.Dimensions != null )
            {
                foreach( SimpleDimension dim in element.Dimensions )
                {
                    lyt.DrawSimpleDimension( dim, false, false, false );
                }
            }
        }

        /// <summary>
        /// Builds the images of the face taken from the 3D view: null if there is no face or the
        /// face thumbnail fails; otherwise the face image plus, for a wall with an available bevel,
        /// the bevel image when one is produced.
        /// </summary>
        protected override List<Tuple<Image, Area, AffineTransform>> CreateProjectionsFrom3DView()
        {
            if( Face == null )
            {
                return null;
            }

            // The matrix comes from the face graphic and is disposed once both thumbnails are
            // made.
            using( Matrix matrix = lyt.GetMatrix() )
            {
                Tuple<Image, Area, AffineTransform> tuple = ParallelProjectionMaker.GetFaceThumbnail( matrix, ActiveDrawingLayers.View3DProperties, Face, RoomObjectsOnFace, MuralsOnFace, MuralsOnFaceEx );
                if( tuple == null )
                {
                    return null;
                }

                List<Tuple<Image, Area, AffineTransform>> list = new List<Tuple<Image, Area, AffineTransform>> { tuple };
                // Only walls can carry a roof bevel, so for any other construction the face image
                // alone is returned.
                Wall wall = Face.Construction as Wall;
                if( wall == null )
                {
                    return list;
                }
                
                if( !wall.RoofBevel.IsAvailable )
                {
                    return list;
                }

                tuple = ParallelProjectionMaker.GetRoofBevelThumbnail( matrix, ActiveDrawingLayers.View3DProperties, wall );
                if( tuple == null )
                {
                    return list;
                }

                list.Add( tuple );
                return list;
            }
        }

        /// <summary>
        /// Combines the main region's full area with the plane shapes of all murals in both mural
        /// lists.
        /// </summary>
        protected Area getFaceArea()
        {
            Area area = Face.Surface.MainRegion.FullArea;
            foreach( MuralOnFace muralOnFace in MuralsOnFace )
            {
                area.Add( muralOnFace.ShapeOnPlane );
            }
            foreach (MuralOnFaceEx muralOnFaceEx in MuralsOnFaceEx)
            {
                area.Add(muralOnFaceEx.ShapeOnPlane);
            }
            return area;
        }

        /// <summary>
        /// Extends the base set with wall, aperture, bevel and socket layers, picks between the
        /// plain and associated-mode room-faces layer, and adds output-only layers.
        /// </summary>
        public override HashSet<DrawingLayersTypes> ChangeableDrawingLayerTypes
        {
            get
            {
                HashSet<DrawingLayersTypes> set = base.ChangeableDrawingLayerTypes;
                set.Add( DrawingLayersTypes.MUR_1_Structure );
                set.Add( DrawingLayersTypes.WallBorder2D );
                set.Add( DrawingLayersTypes.WallSurface2D );
                set.Add( DrawingLayersTypes.WallTechRegion2D );

                set.Add( DrawingLayersTypes.AperturesGeometry2D );
                set.Add( DrawingLayersTypes.AperturesTechRegion2D );
                set.Add( DrawingLayersTypes.MUR_3_InnerFinish );

                set.Add( DrawingLayersTypes.RoofBevel2D );
                set.Add( DrawingLayersTypes.WallFinishRegion2D );
                set.Add( DrawingLayersTypes.WallStructureRegion2D );
                set.Add( DrawingLayersTypes.MUR_2_Engineering2D );

                if( PritezaView.OutputMode == false )
                {
                    set.Add( DrawingLayersTypes.RoomFaces );
                }
                else
                {
                    // Example: in output mode, an associated mode whose ViewMode is Wall selects
                    // RoomFacesAssociatedMode; a null mode or any other view mode selects
                    // RoomFaces.
                    AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();
                    if( associatedMode == null || associatedMode.ViewMode != (int)ViewModes.Wall )
                    {
                        set.Add( DrawingLayersTypes.RoomFaces );
                    }
                    else if( associatedMode != null )
                    {
                        set.Add( DrawingLayersTypes.RoomFacesAssociatedMode );
                    }
                }

                set.Add( DrawingLayersTypes.SocketsWall2D );
                if( PritezaView.OutputMode )
                {
                    set.Add( DrawingLayersTypes.WaterCollector2D );
                    set.Add( DrawingLayersTypes.FloorFinish2D );
                    set.Add( DrawingLayersTypes.BaseboardsGeometry2D );
                    set.Add( DrawingLayersTypes.DelineationAxes2D );
                    return set;
                }

                return set;
            }
        }

        /// <summary>
        /// Starts from the base class's changeable set, then adds the finish-region and surface
        /// layers, plus three more in output mode.
        /// </summary>
        public override HashSet<DrawingLayersTypes> MainDrawingLayerTypes
        {
            get
            {
                HashSet<DrawingLayersTypes> set = base.ChangeableDrawingLayerTypes;
                set.Add( DrawingLayersTypes.WallFinishRegion2D );
                set.Add( DrawingLayersTypes.WallSurface2D );
                if( PritezaView.OutputMode )
                {
                    set.Add( DrawingLayersTypes.WaterCollector2D ); 
                    set.Add( DrawingLayersTypes.FloorFinish2D );
                    set.Add( DrawingLayersTypes.DelineationAxes2D );
                }
                return set;
            }
        }

        /// <summary>
        /// Also used as the view-mode part of the AssociatedMode key in the output-page menu.
        /// </summary>
        public override ViewModes RepresentedViewMode
        {
            get
            {
                return ViewModes.Wall;
            }
        }

        /// <summary>
        /// Does nothing without a face, so the previous setting stays in effect.
        /// </summary>
        private void updateInvertedCoordSystem()
        {
            if( Face == null )
                return;
            // The inverted coordinate system is used only for faces that carry the side flag; any
            // other face turns it off.
            if( ( Face.Type & ConstructionFaceType.Side ) == ConstructionFaceType.Side )
            {
                IsInvertedCoordSystem = true;
                return;
            }
            IsInvertedCoordSystem = false;
        }

        /// <summary>
        /// Coverings, dormers and aperture sides are rejected first, so the side flag alone
        /// cannot make them supported.
        /// </summary>
        public virtual bool IsSupportedFace( ConstructionFace face )
        {
            if( face == null )
            {
                return false;
            }
            if( face.Construction is VerticalMural )
            {
                return false;
            }
            if( face.Construction is RoofDormer )
            {
                return false;
            }
            if( ( face.Type & ConstructionFaceType.ApertureSide ) == ConstructionFaceType.ApertureSide )
            {
                return false;
            }
            if( ( face.Type & ConstructionFaceType.Side ) == ConstructionFaceType.Side )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prefers the base result; otherwise returns bounds for the current element of the active
        /// work mode, or null if there is none on this face.
        /// </summary>
        protected override Rectangle2D GetSelectedObjectArea()
        {
            Rectangle2D selectedObjectArea = base.GetSelectedObjectArea();
            if( selectedObjectArea != null )
            {
                return selectedObjectArea;
            }

            WorkModes workMode = Get.UIManager.WorkMode;
            switch( workMode )
            {
                // Here the mode is matched by equality, so a combined mode value falls through to
                // default.
                case WorkModes.Mural:
                {
                    MuralOnFace muralOnFace = CurrentMuralOnFace;
                    if( muralOnFace != null )
                    {
                        // A grouped element is framed by the shape of its whole group on this
                        // face, built from all projected room objects and murals.
                        if( muralOnFace.Mural.Group == null )
                        {
                            return muralOnFace.ShapeOnPlane.GetBounds();
                        }
                        return FaceShell.GetGroupShapeOnFace( muralOnFace.Mural.Group, RoomObjectsOnFace, MuralsOnFace, MuralsOnFaceEx ).GetBounds();
                    }

                    break;
                }
                // Kitchen and SaniFast modes share the room-object path.
                case WorkModes.RoomObject:
                case WorkModes.SaniFast:
                case WorkModes.Kitchen:
                {
                    RoomObjectOnFace roomObjectOnFace = CurrentRoomObjectOnFace;
                    if( roomObjectOnFace != null )
                    {
                        if( roomObjectOnFace.RoomObject.Group == null )
                        {
                            return roomObjectOnFace.ShapeOnFace.GetBounds();
                        }
                        return FaceShell.GetGroupShapeOnFace( roomObjectOnFace.RoomObject.Group, RoomObjectsOnFace, MuralsOnFace, MuralsOnFaceEx ).GetBounds();
                    }

                    break;
                }
                // Apertures have no group handling; their own plane shape is used.
                case WorkModes.Aperture:
                {
                    ApertureOnFace apertureOnFace = CurrentApertureOnFace;
                    if( apertureOnFace != null )
                    {
                        return apertureOnFace.ShapeOnPlane.GetBounds();
                    }
                    break;
                }
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Changes that move the view's extent ask for a resize, while other visible changes ask
        /// only for a repaint; anything else needs no refresh.
        /// </summary>
        public override ViewRefreshTypes GetRefreshType( object obj, ChangeAspect aspect )
        {
            if( obj is Wall )
            {
                return ViewRefreshTypes.Resize;
            }
            if( obj is Aperture )
            {
                return ViewRefreshTypes.Repaint;
            }
            if( obj is RoofBevel )
            {
                return ViewRefreshTypes.Repaint;
            }
            if( obj is RoofDormer )
            {
                return ViewRefreshTypes.Repaint;
            }
            if( obj is Mural )
            {
                // A mural resizes the view only when the displayed face belongs to that mural;
                // other murals only repaint it.
                return ( ( Face != null ) && ( Face.Construction == obj ) ) ? ViewRefreshTypes.Resize : ViewRefreshTypes.Repaint;
            }
            if( obj is RoomObject )
            {
                return ViewRefreshTypes.Repaint;
            }
            if( obj is Material )
            {
                // Material changes matter only while the structure or wall-surface layer is
                // enabled.
                if( ActiveDrawingLayers.IsEnabled( DrawingLayersTypes.MUR_1_Structure ) || ActiveDrawingLayers.IsEnabled( DrawingLayersTypes.WallSurface2D ) )
                {
                    return ViewRefreshTypes.Repaint;
                }
            }

            return ViewRefreshTypes.none;
        }

        /// <summary>
        /// On Recreate, the coordinate system is updated before the base refresh runs.
        /// </summary>
        public override void Refresh( ViewRefreshTypes refreshType )
        {
            if( refreshType == ViewRefreshTypes.Recreate )
            {
                updateInvertedCoordSystem();
            }
            base.Refresh( refreshType );
        }

        /// <summary>
        /// The coordinate system is updated after the base update.
        /// </summary>
        protected override void UpdateAllInternal()
        {
            base.UpdateAllInternal();
            updateInvertedCoordSystem();
        }

        /// <summary>
        /// Goes through the virtual FaceViewData property, so a subclass's data object also becomes
        /// the view's data representation.
        /// </summary>
        public override DataRepresentation Data
        {
            get { return FaceViewData; }
        }

        protected virtual FaceViewData FaceViewData
        {
            get { return _faceViewData; }
        }

        /// <summary>
        /// Detaches the drag-and-drop, face-change and document-close handlers attached in the
        /// constructor, then disposes the base.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            DragEnter -= DragDropHandler.DragEnter;
            DragLeave -= DragDropHandler.DragLeave;
            DragDrop -= DragDropHandler.DragDrop;

            Updator.CurFace.Change -= OnChangeCurrentFace;
            Get.DocumentManager.OnCloseMainDocument -= DocumentOnCosed;

            base.Dispose( disposing );
        }

        /// <summary>
        /// Finds the projection of a mural (standard list first, then the extended list) or of a
        /// room object; other elements, or ones not on this face, give null.
        /// </summary>
        public Transformed2DObject FindProjectedObject( RoomElement element )
        {
            if( element is Mural )
            {
                foreach( MuralOnFace muralOnFace in MuralsOnFace )
                {
                    if( muralOnFace.Mural == element )
                    {
                        return muralOnFace;
                    }
                }
                foreach (MuralOnFaceEx muralOnFaceEx in MuralsOnFaceEx)
                {
                    if (muralOnFaceEx.Mural == element)
                    {
                        return muralOnFaceEx;
                    }
                }
            }
            else if( element is RoomObject )
            {
                return RoomObjectsOnFace.FirstOrDefault( a => a.RoomObject == element );
            }
            return null;
        }

        /// <summary>
        /// Face-specific items come before the base menu items.
        /// </summary>
        protected override ToolStripItem[] GetViewMenu()
        {
            return ConcateMenu( MakeViewSettingsOnFaceMenuItems(), base.GetViewMenu() );
        }

        /// <summary>
        /// Off by default, so the output-page item appears only in subclasses that enable it.
        /// </summary>
        protected virtual bool EnabledAddViewToOutput => false;

        /// <summary>
        /// Returns no items when disabled, in output mode or with no face; otherwise returns one
        /// item that is enabled only for a mural face or a wall face whose mode is not already a
        /// page.
        /// </summary>
        private ToolStripItem[] MakeViewSettingsOnFaceMenuItems()
        {
            if( !EnabledAddViewToOutput || OutputMode || Face == null)
            {
                return null;
            }

            AdvancedToolStripMenuItem menuItemAddPage = new AdvancedToolStripMenuItem( FrameworkStrings.ADD_THIS_VIEW_AS_OUTPUT_PAGE, null, OnMenuItemAddPageClick );
            menuItemAddPage.Name = "menuItemAddOutputPage";
            menuItemAddPage.AccessibleDescription = nameof( BaseFaceView );
            bool isWallFace = Face is WallFace;
            bool enabled = Face.Parent is Mural || isWallFace;
            if( enabled )
            {
                // The key combines face, work-mode category and view mode; the click handler
                // builds the same key.
                AssociatedMode associatedMode = new AssociatedMode( Face, (int)RepresentedWorkModeCategory, (int)RepresentedViewMode );
                if( isWallFace )
                {
                    // A wall face additionally requires the document to have at least one plan
                    // page setting already.
                    enabled = Get.Document.PlanPageNodeSettings.Count > 0;
                }
                enabled = enabled && !Get.Document.PlanPageNodeSettings.ContainsKey( associatedMode );
            }
            menuItemAddPage.Enabled = enabled;

            return new ToolStripItem[] { menuItemAddPage };
        }
        /// <summary>
        /// Registers this face view as a new output page with no settings and flags that a page was
        /// added; the key check keeps the same mode from being added twice.
        /// </summary>
        private void OnMenuItemAddPageClick( object sender, EventArgs e )
        {
            AssociatedMode associatedMode = new AssociatedMode( Face, (int)RepresentedWorkModeCategory, (int)RepresentedViewMode );
            if( !Get.Document.PlanPageNodeSettings.ContainsKey( associatedMode ) )
            {
                Get.Document.PlanPageNodeSettings.Add( associatedMode, null );
                DataModelUpdator.NewDocumentPageAdded = true;
            }
        }

        /// <summary>
        /// Plane through the origin built from the X and Z unit vectors.
        /// </summary>
        public static readonly Plane DefaultVerticalPlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ );
    }
}
