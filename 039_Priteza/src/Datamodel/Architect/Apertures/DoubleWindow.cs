/*
 * Models a window opening split into two side-by-side sashes and builds its 3D geometry, wall
 * schematic and transparent areas from Width, Height and the frame settings inherited from
 * WindowAperture. ConstructGeometry puts the fixed parts (the outer frame and the connectors) into
 * one group. Each sash (inner frame, cross beams, handle and filling) is built separately in
 * GetTransformableParts as a RotatableGeometry that turns about an axis taken from four
 * connectors. The per-half builders all shift a clone of BasePlane by half the outer frame
 * thickness toward the opening side, so the sash parts line up. Only ConstructGeometry,
 * GetTransformableParts and ConstructConnectors check BasePlane for null; the per-half builders
 * clone it directly.
 */
namespace Priteza.Datamodel.Architect.Apertures;

using System.Collections.Generic;
using System.Runtime.Serialization;
using global::Priteza.Datamodel.Architect.Apertures.Elements;
using global::Priteza.Datamodel.Common;
using global::Priteza.Datamodel.Details.Common;
using global::Priteza.Geom2D.Shapes;
using global::Priteza.Geom2D.Shapes.Tools;
using global::Priteza.Datamodel.Materials;
using global::Priteza.Geom3D;
using global::Priteza.Geom3D.Objects3d;
using System;


/// <summary>
/// Двойное окно
/// </summary>
[Serializable]
public class DoubleWindow : WindowAperture, IWindow
{
    /// <summary>
    /// Создание проема двойного окна
    /// </summary>
    /// <param name="width">Ширша двойного окна</param>
    /// <param name="height">Высота двойного окна</param>
    public DoubleWindow(double width, double height)
        : base(new Rectangle2D(width, height))
    {
        // The base receives the full width × height rectangle as the opening Shape; the inner
        // frame width defaults to 50 here.
        InnerFrameWidth = 50.0;
    }

    /// <summary>
    /// Both limits are NaN; the two sashes get their own angle ranges in GetTransformableParts
    /// instead.
    /// </summary>
    protected override void GetMinMaxAngle(out double minAngle, out double maxAngle)
    {
        minAngle = double.NaN;
        maxAngle = double.NaN;
    }

    /// <summary>
    /// Тип проема
    /// </summary>
    public override ApertureTypes Type => ApertureTypes.DoubleWindow;

    /// <summary>
    /// Составление геометрии параметрически
    /// </summary>
    public override void ConstructGeometry()
    {
        // Without a base plane nothing can be placed, so the method returns before SetGeometry and
        // the current geometry stays as it was.
        if (BasePlane == null)
        {
            return;
        }

        ConstructsElements();

        // Only fixed parts go into this group; the sash parts are held as transformable parts so
        // each can be rotated on its own.
        Object3DGroup geometries = new Object3DGroup();

        //Внешняя рамка
        if (OuterFrameEnable)
        {
            geometries.Children.Add(GetOuterFrameGeometry());
        }

        //добавляем только если есть рамка
        if (ConnectorsEnabled && InnerFrameEnable)
        {
            // Connectors are rebuilt on every call and are shown only when an inner frame is
            // enabled as well.
            ConstructConnectors();

            if (Connectors != null)
            {
                foreach (var connector in Connectors)
                {
                    geometries.Children.Add(connector.ConstructGeometry());
                }
            }
        }

        // Sashes are created only on the first build; later calls leave existing parts alone. Two
        // NaN previous angles are passed, one per sash, and GetTransformableParts turns each NaN
        // into 0.
        if (TransformableParts.Count == 0)
        {
            var connectorPoint = global::Priteza.Geom3D.Point3D.NaN;
            if (Connectors != null && Connectors.Count > 0)
            {
                // Stays Point3D.NaN when there are no connectors.
                connectorPoint = Connectors[0].GetBasePoint();
            }

            var angles = new List<double>(2) { double.NaN, double.NaN };
            UpdateTransformableParts(connectorPoint, angles);

        }

        // The group holds only the outer frame and connectors; sash geometry lives in the
        // transformable parts.
        SetGeometry(geometries);


    }

    /// <summary>
    /// Draws each half of the given shape's bounding box as a frame band: the half rectangle minus
    /// its inner area scaled by -InnerFrameWidth. For a box 1200 wide starting at 0, the halves are
    /// 0–600 and 600–1200, split at CenterX. Unlike the 3D builders, this ignores OuterFrameWidth
    /// and works from the passed shape rather than Shape.
    /// </summary>
    protected override List<ApertureSchematicPresentation> GetInnerFrameSchematic(Area shape)
    {
        var res = new List<ApertureSchematicPresentation>();

        // One material, from InnerFrameTextureName, is shared by both bands.
        var mat = new Material(TextureSourceFactory.Application(InnerFrameTextureName));

        var bbox = shape.GetBounds();

        var rect1 = new Rectangle2D(
            bbox.MinX,
            bbox.MinY,
            bbox.Width / 2, bbox.Height);

        var rect2 = new Rectangle2D(
            bbox.CenterX,
            bbox.MinY,
            bbox.Width / 2, bbox.Height);

        var iShape = ShapeScaler.ScaleShapeProtected(new Area(rect1), -InnerFrameWidth, true);
        var rShape = new Area(rect1);
        rShape.Subtract(iShape);
        res.Add(new ApertureSchematicPresentation(ElementType.Frame, rShape, mat, false));

        var iShapeRight = ShapeScaler.ScaleShapeProtected(new Area(rect2), -InnerFrameWidth, true);
        rShape = new Area(rect2);
        rShape.Subtract(iShapeRight);
        res.Add(new ApertureSchematicPresentation(ElementType.Frame, rShape, mat, false));

        // Cross beams are laid out inside each inner area (iShape, iShapeRight). Their plane and
        // location are defaults because only the 2D wall presentation is taken from them.
        if (CrossBeamsEnable)
        {
            var crossBeamLeft = new CrossBeams(iShape, new Plane(), Point3D.Zero, 0.0)
            {
                TextureName = InnerFrameTextureName,
                HorizontalBeamCount = HorizontalBeamCount,
                HorizontalBeamThickness = HorizontalBeamThickness,
                HorizontalBeamWidth = HorizontalBeamWidth,
                VerticalBeamCount = VerticalBeamCount,
                VerticalBeamThickness = VerticalBeamThickness,
                VerticalBeamWidth = VerticalBeamWidth,
            };

            var crossBeamRight = new CrossBeams(iShapeRight, new Plane(), Point3D.Zero, 0.0)
            {
                TextureName = InnerFrameTextureName,
                HorizontalBeamCount = HorizontalBeamCount,
                HorizontalBeamThickness = HorizontalBeamThickness,
                HorizontalBeamWidth = HorizontalBeamWidth,
                VerticalBeamCount = VerticalBeamCount,
                VerticalBeamThickness = VerticalBeamThickness,
                VerticalBeamWidth = VerticalBeamWidth,
            };

            res.AddRange(crossBeamLeft.GetSchematicPresentationOnWall());
            res.AddRange(crossBeamRight.GetSchematicPresentationOnWall());
        }

        return res;
    }

    /// <summary>
    /// Builds each sash as its own group and wraps it in a RotatableGeometry hinged on its
    /// connector axis. previousAngles carries the last angle of the left sash (index 0) and the
    /// right sash (index 1); a missing or NaN entry becomes 0. Returns null when BasePlane is
    /// unset.
    /// </summary>
    protected override List<TransformableGeometry> GetTransformableParts(global::Priteza.Geom3D.Point3D connectorPoint,
            List<double> previousAngles)
    {
        if (BasePlane == null)
        {
            return null;
        }

        var bbox = Shape.GetBounds();

        Object3DGroup geomLeft = new Object3DGroup();
        Object3DGroup geomRight = new Object3DGroup();

        //Внутренняя рамка
        if (InnerFrameEnable)
        {
            geomLeft.Children.Add(GetLeftFrameGeometry(bbox));
            geomRight.Children.Add(GetRightFrameGeometry(bbox));

            if (CrossBeamsEnable)
            {
                geomLeft.Children.Add(GetLeftCrossBeamsGeometry(bbox));
                geomRight.Children.Add(GetRightCrossBeamsGeometry(bbox));
            }

            //ручки
            if (WindowHandleEnabled)
            {
                // Handles are built only when an inner frame exists; handle 1 joins the left sash
                // and handle 2 the right.
                ConstructHandlesGeometry();

                if (WindowHandle1 != null)
                {
                    geomLeft.Children.Add(WindowHandle1.ConstructGeometry());
                }

                if (WindowHandle2 != null)
                {
                    geomRight.Children.Add(WindowHandle2.ConstructGeometry());
                }
            }
        }

        //наполнение
        if (FillingEnable)
        {
            geomLeft.Children.Add(GetLeftFillingGeometry(bbox));
            geomRight.Children.Add(GetRightFillingGeometry(bbox));

        }

        double lastLeftLocationAngle = 0.0;
        double lastRightLocationAngle = 0.0;
        if (previousAngles.Count > 0)
        {
            // A NaN angle is treated as 0.
            lastLeftLocationAngle = (double.IsNaN(previousAngles[0])) ? 0.0 : previousAngles[0];
        }
        if (previousAngles.Count > 1)
        {
            lastRightLocationAngle = (double.IsNaN(previousAngles[1])) ? 0.0 : previousAngles[1];
        }

        // The ranges mirror each other. With Inside, the left sash runs 0 to 100 and the right
        // -100 to 0; with Outside, the left runs -100 to 0 and the right 0 to 100.
        var leftStartAngle = OpeningDirection == OpeningDirections.Inside ? 0 : -100;
        var leftFinishAngle = OpeningDirection == OpeningDirections.Inside ? 100 : 0;
        var rifhtStartAngle = OpeningDirection == OpeningDirections.Outside ? 0 : -100;
        var rightFinishAngle = OpeningDirection == OpeningDirections.Outside ? 100 : 0;


        global::Priteza.Geom3D.Point3D connectorPoint1;
        global::Priteza.Geom3D.Point3D connectorPoint2;
        global::Priteza.Geom3D.Vector3D rotateVector1;
        global::Priteza.Geom3D.Vector3D rotateVector2;
        // Hinge points and axes come from the connectors, which GetConnectorsValues rebuilds even
        // when ConnectorsEnabled is off.
        GetConnectorsValues(out connectorPoint1, out connectorPoint2, out rotateVector1, out rotateVector2);

        var result = new List<TransformableGeometry>();
        // A handle is attached only when the inner frame, outer frame and handles are all enabled.
        var withHandle = WindowHandleEnabled && InnerFrameEnable && OuterFrameEnable;
        // Each sash is Width / 2 wide; the left one is passed HingesDirections.Right and the right
        // one HingesDirections.Left.
        result.Add(new RotatableGeometry(this, geomLeft, leftStartAngle, leftFinishAngle, lastLeftLocationAngle,
            connectorPoint1, rotateVector1, withHandle, Width / 2, HingesDirections.Right));

        result.Add(new RotatableGeometry(this, geomRight, rifhtStartAngle, rightFinishAngle, lastRightLocationAngle,
            connectorPoint2, rotateVector2, withHandle, Width / 2, HingesDirections.Left));

        // Both sashes take the window's own visibility.
        result[0].Visible = Visible;
        result[1].Visible = Visible;

        return result;
    }

    /// <summary>
    /// Derives each sash's hinge point and rotation axis from the four connectors built by
    /// ConstructConnectors, where indices 0 and 2 form the left pair and 1 and 3 the right pair.
    /// The axis is the vector between the two points of a pair, oriented toward greater Z and then
    /// normalized; if the two points coincide, BasePlane.OrtY is used. With fewer than four
    /// connectors all four outputs stay NaN.
    /// </summary>
    private void GetConnectorsValues(out Point3D connectorPoint1, out Point3D connectorPoint2, out Vector3D rotateVector1,
        out Vector3D rotateVector2)
    {
        rotateVector1 = global::Priteza.Geom3D.Vector3D.NaN;
        rotateVector2 = global::Priteza.Geom3D.Vector3D.NaN;

        ConstructConnectors();

        connectorPoint1 = Geom3D.Point3D.NaN;
        connectorPoint2 = Geom3D.Point3D.NaN;
        if ((Connectors != null) && (Connectors.Count >= 4))
        {
            var pnt0 = Connectors[0].GetBasePoint();
            var pnt1 = Connectors[1].GetBasePoint();
            var pnt2 = Connectors[2].GetBasePoint();
            var pnt3 = Connectors[3].GetBasePoint();


            if (pnt0 == pnt2)
            {
                rotateVector1 = BasePlane.OrtY;
            }
            else
            {
                // Choosing the subtraction order by Z keeps the axis pointing toward higher Z;
                // when both Z values are equal, pnt2 - pnt0 is used.
                if (pnt2.Z < pnt0.Z)
                {
                    rotateVector1 = pnt0 - pnt2;
                }
                else
                {
                    rotateVector1 = pnt2 - pnt0;
                }
            }

            rotateVector1.Normalize();

            if (pnt1 == pnt3)
            {
                rotateVector2 = BasePlane.OrtY;
            }
            else
            {
                if (pnt3.Z < pnt1.Z)
                {
                    rotateVector2 = pnt1 - pnt3;
                }
                else
                {
                    rotateVector2 = pnt3 - pnt1;
                }
            }

            rotateVector2.Normalize();

            // The left sash pivots on connector 0, placed Height - 200 along OrtY, and the right
            // sash on connector 3, placed at 200.
            connectorPoint1 = pnt0;
            connectorPoint2 = pnt3;
        }
    }

    /// <summary>
    /// Left sash frame, from the inner edge of the outer frame to the window centre. With Width
    /// 1200, Height 1400, OuterFrameWidth 60 and the bbox at 0,0 it gets x 60, y 60, width 540 and
    /// height 1280, so it ends at 600, where the right sash begins.
    /// </summary>
    private Geom3D.Objects3d.Object3D GetLeftFrameGeometry(Rectangle2D bbox)
    {
        var rect = new Rectangle2D(
            OuterFrameWidth + bbox.MinX,
            OuterFrameWidth + bbox.MinY,
            Width / 2d - OuterFrameWidth,
            Height - OuterFrameWidth * 2);


        // Sash parts are shifted half the outer frame thickness along -Normal for Inside and along
        // +Normal otherwise; the cross beam and filling builders repeat this offset so all sash
        // layers stay in one plane.
        var offset = OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2.0 : OuterFrameThickness / 2.0;
        var plane = BasePlane.Clone();
        plane.BasePoint += BasePlane.Normal * offset;
        var leftFrame = new Frame(new Area(rect), plane, Location)
        {
            FrameWidth = InnerFrameWidth,
            FrameThickness = InnerFrameThickness,
            TextureName = InnerFrameTextureName
        };
        return leftFrame.ConstructGeometry();
    }

    /// <summary>
    /// The right sash frame starts at Width / 2; with the numbers above it spans 600 to 1140,
    /// leaving the last 60 for the outer frame.
    /// </summary>
    private Geom3D.Objects3d.Object3D GetRightFrameGeometry(Rectangle2D bbox)
    {
        var rect = new Rectangle2D(
            Width / 2d + bbox.MinX,
            OuterFrameWidth + bbox.MinY,
            Width / 2d - OuterFrameWidth,
            Height - OuterFrameWidth * 2);

        var offset = OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2.0 : OuterFrameThickness / 2.0;
        var plane = BasePlane.Clone();
        plane.BasePoint += BasePlane.Normal * offset;
        var rightFrame = new Frame(new Area(rect), plane, Location)
        {
            FrameWidth = InnerFrameWidth,
            FrameThickness = InnerFrameThickness,
            TextureName = InnerFrameTextureName
        };
        return rightFrame.ConstructGeometry();
    }

    /// <summary>
    /// The outer frame follows the whole opening Shape on the unshifted BasePlane.
    /// </summary>
    public override Object3D GetOuterFrameGeometry()
    {
        var frame = new Frame(Shape, BasePlane, Location)
        {
            FrameThickness = OuterFrameThickness,
            FrameWidth = OuterFrameWidth,
            TextureName = OuterFrameTextureName
        };
        return frame.ConstructGeometry();
    }

    /// <summary>
    /// Cross beams fill the left frame rectangle inset by InnerFrameWidth on every side. With the
    /// numbers above and InnerFrameWidth 50, that gives x 110, y 110, width 440 and height 1180, so
    /// it spans 110 to 550 inside the 60–600 frame.
    /// </summary>
    private Object3D GetLeftCrossBeamsGeometry(Rectangle2D bbox)
    {
        var rect = new Rectangle2D(
            OuterFrameWidth + bbox.MinX + InnerFrameWidth,
            OuterFrameWidth + bbox.MinY + InnerFrameWidth,
            Width / 2d - OuterFrameWidth - 2.0 * InnerFrameWidth,
            Height - OuterFrameWidth * 2.0 - 2.0 * InnerFrameWidth);


        var offset = OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2.0 : OuterFrameThickness / 2.0;
        var plane = BasePlane.Clone();
        plane.BasePoint += BasePlane.Normal * offset;

        var frame = new CrossBeams(new Area(rect), plane, Location, 0.0)
        {
            HorizontalBeamCount = HorizontalBeamCount,
            HorizontalBeamWidth = HorizontalBeamWidth,
            HorizontalBeamThickness = HorizontalBeamThickness,
            VerticalBeamCount = VerticalBeamCount,
            VerticalBeamWidth = VerticalBeamWidth,
            VerticalBeamThickness = VerticalBeamThickness,
            TextureName = InnerFrameTextureName
        };
        return frame.ConstructGeometry();
    }

    /// <summary>
    /// Right counterpart: with the same numbers it spans 650 to 1090 inside the 600–1140 frame.
    /// </summary>
    private Geom3D.Objects3d.Object3D GetRightCrossBeamsGeometry(Rectangle2D bbox)
    {
        var rect = new Rectangle2D(
            Width / 2d + bbox.MinX + InnerFrameWidth,
            OuterFrameWidth + bbox.MinY + InnerFrameWidth,
            Width / 2d - OuterFrameWidth - InnerFrameWidth * 2.0,
            Height - OuterFrameWidth * 2.0 - InnerFrameWidth * 2.0);

        var offset = OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2.0 : OuterFrameThickness / 2.0;
        var plane = BasePlane.Clone();
        plane.BasePoint += BasePlane.Normal * offset;
        var frame = new CrossBeams(new Area(rect), plane, Location, 0.0)
        {
            HorizontalBeamCount = HorizontalBeamCount,
            HorizontalBeamWidth = HorizontalBeamWidth,
            HorizontalBeamThickness = HorizontalBeamThickness,
            VerticalBeamCount = VerticalBeamCount,
            VerticalBeamWidth = VerticalBeamWidth,
            VerticalBeamThickness = VerticalBeamThickness,
            TextureName = InnerFrameTextureName
        };
        return frame.ConstructGeometry();
    }

    /// <summary>
    /// The filling uses the same inset rectangle as the cross beams, with a fixed thickness of 0.1.
    /// </summary>
    private Geom3D.Objects3d.Object3D GetLeftFillingGeometry(Rectangle2D bbox)
    {
        var rect = new Rectangle2D(
             OuterFrameWidth + bbox.MinX + InnerFrameWidth,
             OuterFrameWidth + bbox.MinY + InnerFrameWidth,
             Width / 2d - OuterFrameWidth - 2.0 * InnerFrameWidth,
             Height - OuterFrameWidth * 2.0 - 2.0 * InnerFrameWidth);


        var offset = OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2.0 : OuterFrameThickness / 2.0;
        var plane = BasePlane.Clone();
        plane.BasePoint += BasePlane.Normal * offset;

        var frame = new FrameFilling(new Area(rect), plane, Location)
        {
            FillingTransparency = FillingTransparency,
            FillingThickness = 0.1,
            TextureName = FillingTextureName
        };
        return frame.ConstructGeometry();
    }

    /// <summary>
    /// Mirrors the left filling using the right cross-beam rectangle.
    /// </summary>
    private Geom3D.Objects3d.Object3D GetRightFillingGeometry(Rectangle2D bbox)
    {
        var rect = new Rectangle2D(
            Width / 2d + bbox.MinX + InnerFrameWidth,
            OuterFrameWidth + bbox.MinY + InnerFrameWidth,
            Width / 2d - OuterFrameWidth - InnerFrameWidth * 2.0,
            Height - OuterFrameWidth * 2.0 - InnerFrameWidth * 2.0);

        var offset = OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2.0 : OuterFrameThickness / 2.0;
        var plane = BasePlane.Clone();
        plane.BasePoint += BasePlane.Normal * offset;

        var frame = new FrameFilling(new Area(rect), plane, Location)
        {
            FillingTransparency = FillingTransparency,
            FillingThickness = 0.1,
            TextureName = FillingTextureName
        };
        return frame.ConstructGeometry();
    }

    /// <summary>
    /// Получение прозрачных фигур двойного окна
    /// </summary>
    /// <returns>Возвращает прозрачные фигуры двойного окна</returns>
    public override List<Shape> GetTransparentShapes()
    {
        // The transparent areas are the two filling rectangles in 2D, without the plane offset;
        // the right one starts at MinX + Width / 2 + InnerFrameWidth, matching
        // GetRightFillingGeometry. Each rectangle is then passed through GetShapeWithCrossBeams.
        var bbox = Shape.GetBounds();

        var w = Width / 2d - OuterFrameWidth - 2.0 * InnerFrameWidth;
        var h = Height - OuterFrameWidth * 2.0 - 2.0 * InnerFrameWidth;

        var y = bbox.MinY + OuterFrameWidth + InnerFrameWidth;
        var left = new Rectangle2D(bbox.MinX + OuterFrameWidth + InnerFrameWidth, y, w, h);
        var right = new Rectangle2D(bbox.MinX + Width / 2d + InnerFrameWidth, y, w, h);

        var result = new List<Shape>();
        result.AddRange(GetShapeWithCrossBeams(left));
        result.AddRange(GetShapeWithCrossBeams(right));

        return result;
    }

    /// <summary>
    /// Replaces the connector list with four connectors at the sash corners. Indices 0 and 2 sit on
    /// the left edge and 1 and 3 on the right; 0 and 1 sit at Height - 200 along OrtY from MinY,
    /// and 2 and 3 at 200. GetConnectorsValues depends on this order. With no BasePlane the
    /// previous list is left unchanged.
    /// </summary>
    private void ConstructConnectors()
    {
        if (BasePlane == null)
        {
            return;
        }
        Connectors = new List<ApertureConnector>();

        var wallOrt = BasePlane.OrtX;

        // Each connector plane has BasePlane.OrtY as its normal, so moving along that normal sets
        // the connector's height.
        var frameBasePlane1 = new Plane(BasePlane.BasePoint, BasePlane.OrtY);
        var frameBasePlane2 = new Plane(BasePlane.BasePoint, BasePlane.OrtY);
        var frameBasePlane3 = new Plane(BasePlane.BasePoint, BasePlane.OrtY);
        var frameBasePlane4 = new Plane(BasePlane.BasePoint, BasePlane.OrtY);


        var bbox = Shape.GetBounds();
        // Left connectors sit 5 back into the outer frame band from its inner edge, and right ones
        // 5 past the mirrored edge. For MinX 0, MaxX 1200 and OuterFrameWidth 60, that is 55 and
        // 1145.
        frameBasePlane1.BasePoint += wallOrt * ((-5d) + bbox.MinX + OuterFrameWidth);
        frameBasePlane3.BasePoint += wallOrt * ((-5d) + bbox.MinX + OuterFrameWidth);


        frameBasePlane2.BasePoint += wallOrt * (5d + bbox.MaxX - OuterFrameWidth);
        frameBasePlane4.BasePoint += wallOrt * (5d + bbox.MaxX - OuterFrameWidth);


        // Connectors sit half the outer frame thickness plus 5 from the base plane, on the same
        // side as the sashes: -Normal for Inside and +Normal for Outside.
        var normalOffset = -OuterFrameThickness / 2.0 - 5d;
        if (OpeningDirection == OpeningDirections.Outside)
        {
            normalOffset = -normalOffset;
        }

        frameBasePlane1.BasePoint += BasePlane.Normal * normalOffset;
        frameBasePlane3.BasePoint += BasePlane.Normal * normalOffset;
        frameBasePlane2.BasePoint += BasePlane.Normal * normalOffset;
        frameBasePlane4.BasePoint += BasePlane.Normal * normalOffset;

        //расположение ручек по высоте перегоруродки
        var wallLoaction = Shape.GetBounds().MinY;

        // With MinY 0 and Height 1400, the upper pair sits at 1200 and the lower pair at 200.
        frameBasePlane1.BasePoint += frameBasePlane1.Normal * (Height - 200d + wallLoaction);
        frameBasePlane2.BasePoint += frameBasePlane2.Normal * (Height - 200d + wallLoaction);
        frameBasePlane3.BasePoint += frameBasePlane3.Normal * (200d + wallLoaction);
        frameBasePlane4.BasePoint += frameBasePlane4.Normal * (200d + wallLoaction);

        Connectors.Add(new ApertureConnector(frameBasePlane1, 10d, 40d));
        Connectors.Add(new ApertureConnector(frameBasePlane2, 10d, 40d));
        Connectors.Add(new ApertureConnector(frameBasePlane3, 10d, 40d));
        Connectors.Add(new ApertureConnector(frameBasePlane4, 10d, 40d));

        foreach (var connector in Connectors)
        {
            // All connectors use the handle texture.
            connector.TextureName = HandlesTexture;
        }
    }

    /// <summary>
    /// Centres handle 1 in the left sash's inner stile at the middle of the window: x = MinX +
    /// Width / 2 - InnerFrameWidth / 2, which is 575 for Width 1200 and InnerFrameWidth 50, inside
    /// the 550–600 stile. It is raised to GetHandleHeight and pushed InnerFrameThickness / 2 + 27
    /// past the shifted sash plane along Normal.
    /// </summary>
    protected override Plane CalculateHandlePlane1(Plane basePlane)
    {
        var newBasePlane = basePlane.Clone();

        var ort = basePlane.OrtX;

        var handleHeigth = GetHandleHeight();
        var newX = Width / 2 - InnerFrameWidth / 2;
        newBasePlane.BasePoint += ort * (Shape.GetBounds().MinX + newX);
        newBasePlane.BasePoint += newBasePlane.OrtY * handleHeigth;

        var offset = OpeningDirection == OpeningDirections.Inside
            ? -OuterFrameThickness / 2.0 + InnerFrameThickness / 2.0 + 27.0
            : OuterFrameThickness / 2.0 + InnerFrameThickness / 2.0 + 27.0;
        newBasePlane.BasePoint += newBasePlane.Normal * offset;

        return newBasePlane;
    }

    /// <summary>
    /// Mirrors handle 1 on the right sash's stile; with the same numbers x is 625, inside the
    /// 600–650 band.
    /// </summary>
    protected override Plane CalculateHandlePlane2(Plane basePlane)
    {
        var newBasePlane = basePlane.Clone();

        var ort = basePlane.OrtX;

        var handleHeigth = GetHandleHeight();
        var newX = Width / 2 + InnerFrameWidth / 2;
        newBasePlane.BasePoint += ort * (Shape.GetBounds().MinX + newX);

        newBasePlane.BasePoint += newBasePlane.OrtY * handleHeigth;

        var offset = OpeningDirection == OpeningDirections.Inside
            ? -OuterFrameThickness / 2.0 + InnerFrameThickness / 2.0 + 27.0
            : OuterFrameThickness / 2.0 + InnerFrameThickness / 2.0 + 27.0;
        newBasePlane.BasePoint += newBasePlane.Normal * offset;

        return newBasePlane;
    }

    protected override double GetHandleHeight()
    {
        // Mid-height of the opening, measured from the bottom of Shape's bounds.
        return Shape.GetBounds().MinY + Height / 2;
    }

    /// <summary>
    /// Нельзя изменить !!!
    /// </summary>
    [System.ComponentModel.Category("Standard settings")]
    public override HingesDirections HingesDirection
    {
        get
        {
            return HingesDirections.none;
        }
        set
        {
            
        }
    }

    /// <summary>
    /// Получить геометрию наполнения
    /// </summary>
    /// <returns>Возвращает геометрию наполнения</returns>
    public override Geom3D.Objects3d.Object3D GetFillingGeometry()
    {
        // This override and the cross-beam and inner-frame ones below return both halves in one
        // group without checking the enable flags. BasePlane must be set because every half
        // builder clones it.
        var bbox = Shape.GetBounds();
        var geom = new Object3DGroup()
        {
            Children = { GetLeftFillingGeometry(bbox), GetRightFillingGeometry(bbox) },
        };

        return geom;
    }

    public override Geom3D.Objects3d.Object3D GetCrossBeamsGeometry()
    {
        var bbox = Shape.GetBounds();
        var geom = new Object3DGroup()
        {
            Children = { GetLeftCrossBeamsGeometry(bbox), GetRightCrossBeamsGeometry(bbox) },
        };
        return geom;
    }

    public override Object3D GetInnerFrameGeometry()
    {
        var bbox = Shape.GetBounds();
        var geom = new Object3DGroup()
        {
            Children = { GetLeftFrameGeometry(bbox), GetRightFrameGeometry(bbox) },
        };

        return geom;
    }

    /// <summary>
    /// This class adds no fields, so the base constructor restores all persisted state.
    /// </summary>
    protected DoubleWindow(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
        // The copy constructor only delegates to the base, since DoubleWindow keeps no state of
        // its own.
        return new DoubleWindow(this, mapDict);
    }

    private DoubleWindow(DoubleWindow s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        : base(s, mapDict)
    {

    }
}
