/*
 * Shows a side elevation of the current room's walls using a FaceGraphic2D kept in the base view's
 * graphic field, with an inverted coordinate system and centered content. All geometry comes from
 * a SideElevationViewData owned by the view. DrawBackLayer reads its floor projection items,
 * segments, contours and mural elements to draw, in order: wall projections, apertures, wall
 * outlines, mural, face and room-object projections, then draft elements and the projection line.
 * MercenaryArea sizes the drawable extent from the same data and the current level. ClearData
 * empties both the base data and this data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;

namespace Priteza.Framework.UI
{
  public class SideElevationView : PritezaView
  {

    /// <summary>
    /// Created once with the view and never replaced; ClearData empties it, so Data and
    /// RoomObjectsOnFace always return this same instance.
    /// </summary>
    private readonly SideElevationViewData m_data = new SideElevationViewData();

    public SideElevationView()
    {
      FaceGraphic = new FaceGraphic2D()
      {
        ActiveDrawingLayers = ViewDrawingConfiguration.LevelFaceDrawingLayers
      };
      IsInvertedCoordSystem = true;
      CenteringView = true;
    }
    public override WorkModeCategory RepresentedWorkModeCategory
    {
      get { return WorkModeCategory.Room; }
    }

    public override ViewModes RepresentedViewMode => ViewModes.SideElevation;

    /// <summary>
    /// The getter yields null if the base graphic field holds something other than a FaceGraphic2D.
    /// </summary>
    protected FaceGraphic2D FaceGraphic
    {
      get { return base.m_graphic2D as FaceGraphic2D; }
      set { base.m_graphic2D = value; }
    }
    /// <summary>
    /// Gets the room objects on face.
    /// </summary>
    /// <value>The room objects on face.</value>
    public ICollection<RoomObjectOnFace> RoomObjectsOnFace
    {
      get { return ElevationData.RoomObjectsOnFace; }
    }

    public override DataRepresentation Data
    {
      get { return ElevationData; }
    }

    protected SideElevationViewData ElevationData
    {
      get { return this.m_data; }
    }

    /// <summary>Gets the set of active change able drawing layer types.
    /// This set contains types what user can manipulate.</summary>
    public override HashSet<DrawingLayersTypes> ChangeableDrawingLayerTypes
    {
      get
      {
        // Builds on the base set; adding a type that is already present leaves the set unchanged.
        var set = base.ChangeableDrawingLayerTypes;
        set.Add(DrawingLayersTypes.Tiling);           //wall tiling
        set.Add(DrawingLayersTypes.Aperture3D);       //apertures
        set.Add(DrawingLayersTypes.Vertices);         //wall splitter
        set.Add(DrawingLayersTypes.Window2D);         //solid apertures
        set.Add(DrawingLayersTypes.Window3D);
        set.Add(DrawingLayersTypes.BackgroundImages); //photos

        set.Add(DrawingLayersTypes.MuralInWalls);     //mural tiling

        set.Add(DrawingLayersTypes.Floor);
        set.Add(DrawingLayersTypes.CommonWallFaces);
        set.Add(DrawingLayersTypes.Roofs);
        set.Add(DrawingLayersTypes.Broken);
        set.Add(DrawingLayersTypes.Door2D);
        set.Add(DrawingLayersTypes.Furniture);
        set.Add(DrawingLayersTypes.ShadowOpening2D);
        set.Add(DrawingLayersTypes.Door3D);
        set.Add(DrawingLayersTypes.Ceiling);
        return set;
      }
    }

    #region types
    /// <summary>Gets the set of active main drawing layer types.
    /// Main types define the type we use for rendering the view content because the types is common for the most views.
    /// Main types cannot be changed by user.</summary>
    public override HashSet<DrawingLayersTypes> MainDrawingLayerTypes
    {
      get
      {
        var set = base.ChangeableDrawingLayerTypes;
        set.Add(DrawingLayersTypes.Floor);            //floor
        set.Add(DrawingLayersTypes.Vertices);         //wall splitter
        set.Add(DrawingLayersTypes.Furniture);        //mural furnitures
        set.Add(DrawingLayersTypes.CommonWallFaces);  //walls
        return set;
      }
    }
    #endregion

    /// <summary>Gets the mercenary area.</summary>
    /// <value>The mercenary area.</value>
    public override Rectangle2D MercenaryArea
    {
      get
      {
        // The width is the sum of every view segment's length, so segments are laid end to end;
        // lengths 3.0 and 2.5 give 5.5. The height is 0 when there is no current level.
        double width = 0.0;
        foreach (ElevationViewFloorDataItem item in ElevationData.ProjectionFloorData)
          width += item.ViewSegment.P1.Distance(item.ViewSegment.P2);
        double height = Get.CurLevel == null ? 0 : Get.CurLevel.Height;
        Rectangle2D area = new Rectangle2D(0, 0, width, height);

        //Expands the area with border thickness.
        area = JoinMercenaryArea(area, GetDraftElementsBounds(Get.Document));

        // Output mode adds a fixed margin, while screen mode scales the area by a factor.
        if (OutputMode)
          area.Enlarge(DEFAULT_MARGIN);
        else
          area.Scale(DEFAULT_MARGIN_SCALE);
        return area;
      }
    }


    #region Chache Projection

    protected override List<Tuple<Image, Area, AffineTransform>> CreateProjectionsFrom3DView()
    {
      // Callers receive null when there are no segments.
      if (ElevationData == null || ElevationData.Segments.Count == 0)
        return null;
      using (Matrix projectionMatrix = FaceGraphic.GetMatrix())
      {
        double startDistance = 0.0;
        // Distance along the first segment to where the first view segment starts, found by
        // projecting that start onto the segment's line. If the start projects 1.2 along the
        // segment, the result is 1.2; with no floor data it stays 0.
        if (ElevationData.ProjectionFloorData.Count > 0)
          startDistance = new StreightLine2D(ElevationData.Segments[0].P1, ElevationData.Segments[0].P2)
                .Project(ElevationData.ProjectionFloorData[0].ViewSegment.P1).Distance(ElevationData.Segments[0].P1);

        return ParallelProjectionMaker.GetSideElevationThumbnail(projectionMatrix,
          ActiveDrawingLayers.View3DProperties,
          startDistance, ElevationData.Segments);
      }
    }
    #endregion

    /// <summary>
    /// Draws the back layer
    /// </summary>
    protected override void DrawBackLayer()
    {
      // Set before the base draws, so the base drawing already uses this flag.
      FaceGraphic.DrawSaniIndecies = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Furniture);
      base.DrawBackLayer();
      // The base layer is drawn even when there is no elevation data; only the elevation content
      // is skipped.
      if (ElevationData == null || ElevationData.Segments.Count == 0)
        return;
      if (ElevationData.ProjectionFloorData == null || ElevationData.ProjectionFloorData.Count == 0)
        return;
      // One plane from the first view segment is used for all wall and mural projections below.
      Plane viewingPlane = SideElevationShell.GetProjectionPlane(ElevationData.ProjectionFloorData[0].ViewSegment);
      FaceGraphic.DrawWallProjections(ElevationData.ProjectionFloorData, viewingPlane);
      FaceGraphic.DrawAperturesOnFace(ElevationData.ApertureOnFaceList);
      using (Pen pen = LineDrawingHelper.Instance.GetPen(LineThickness.Normal, FaceGraphic, FaceGraphic.WallBorderColor))
      {
        foreach (Transformed2DObject polygon in ElevationData.WallSegmentContours)
        {
          // With background images enabled, contours are filled white so photos behind them are
          // covered; otherwise only outlines are drawn.
          if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.BackgroundImages))
            FaceGraphic.DrawShape(polygon.ShapeOnPlane, pen);
          else
            FaceGraphic.DrawShape(polygon.ShapeOnPlane, pen, Brushes.White);
        }
      }

      #region Mural Projection
      AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();

      // For each wall face, collects its projected area and bounds, which room-object drawing
      // receives below.
      List<(Area Area, Rectangle2D Rect, WallFace Face)> faceAreas = new List<(Area Area, Rectangle2D Rect, WallFace Face)>();
      foreach (ElevationViewFloorDataItem item in ElevationData.ProjectionFloorData)
      {
        if (item.Face is WallFace wallFace)
        {
          Area area = item.WallShapeProjection.Clone();
          Rectangle2D rect = area.GetBounds();

          // A roof bevel is merged into the area. The rectangle keeps the wall's position and
          // width but takes the merged height: wall height 2.5 with bevel gives, say, 3.1.
          if (item.RoofBevelShapeProjection != null)
          {
            area.Add(item.RoofBevelShapeProjection);
            rect = item.WallShapeProjection.GetBounds();
            rect.Height = area.GetBounds().Height;
          }

          faceAreas.Add(new(area, rect, wallFace));
        }
      }

      // Each element is dispatched by its runtime type; elements of any other type are skipped, as
      // are elements hidden in the current associated mode.
      foreach (var item in ElevationData.MuralProjectionElements)
      {
        if (item is MuralProjectionOnFace)
        {
          if (OutputShell.IsHiddenRoomElement(((MuralProjectionOnFace)item).Mural, associatedMode))
            continue;

          FaceGraphic.DrawMuralProjectionOnFaceEx(
              (MuralProjectionOnFace)item,
              ElevationData.Segments[0],
              viewingPlane);
        }
        else if (item is FaceProjectionData)
        {
          var faceProjection = (FaceProjectionData)item;
          // Face projections without a face are skipped before their construction is checked.
          if (faceProjection.Face == null || OutputShell.IsHiddenRoomElement(faceProjection.Face.Construction, associatedMode))
            continue;
          FaceGraphic.DrawMuralFaceProjection(
              (FaceProjectionData)item,
              viewingPlane,
              ElevationData.Segments[0]);
        }
        else if (item is RoomObjectOnFace)
        {
          var roomObjectOnFace = (RoomObjectOnFace)item;
          if (OutputShell.IsHiddenRoomElement(roomObjectOnFace.RoomObject, associatedMode))
            continue;
          // Each room object is drawn on its own, in a one-element list with an empty room-object
          // list.
          FaceGraphic.DrawRoomObjectsOnFace(new List<RoomObjectOnFace>() { roomObjectOnFace }, new List<RoomObject>(), faceAreas);
        }
      }
      #endregion

      // Draft elements and the projection line come after all projections, so they are drawn over
      // them.
      DrawDraftElements(Get.Document);

      FaceGraphic.DrawProjectionLine();
    }

    public override void ClearData()
    {
      // The base data is cleared first, then the elevation data.
      base.ClearData();
      this.ElevationData.ClearData();
    }
  }
}
