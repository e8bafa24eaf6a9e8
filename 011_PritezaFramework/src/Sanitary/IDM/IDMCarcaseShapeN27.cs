/*
 * Builds the 3D geometry and the connectors of an L-shaped cabinet carcase, and of the worktops,
 * plinth blinds, recess elements, ceiling fillers and sinks attached to it. Most members first
 * read the carcase's shape parameters (b width, t depth, t1 mounting depth, t_v thickness under
 * mounting, h height, and b1, b2, b3), largely through GetCarcaseSizes, then ask IsRightShape on
 * the construction id. The left-handed outline is usually the right-handed one mirrored by
 * replacing x with width − x. Build assembles boards, front panels and front-division parts into
 * one group and stores it on the object. The connector methods place accessories in the carcase
 * frame, while the accessory builders draw outlines in the accessory's own frame. Several methods
 * write back to the objects they receive: a missing worktop connection type is filled from the
 * database default, and an unmodified worktop's location and b, t and h parameters are
 * overwritten.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Priteza.Datamodel;

using System.Linq;

using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.DB.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// L-shaped carcase
    /// </summary>
    public class IDMCarcaseShapeN27 : IDMCarcaseBasicShape
    {
        /// <summary>
        /// Gets the thickness of carcase
        /// </summary>
        /// <param name="idmObject"></param>
        /// <returns></returns>
        public override double GetCarcaseThickness(IDMObject idmObject)
        {
            // Reads the raw t1 mounting depth. Unlike the third value from GetCarcaseSizes, it is
            // not lowered when it exceeds the carcase depth t.
            return GetShapeParameter(idmObject, ShapeParameter.t1, -1);
        }

        /// <summary>
        /// Gives the allowed range of t1 rather than a single value, so callers can validate edits
        /// against the same parameter GetCarcaseThickness reads.
        /// </summary>
        public override IDMProfileShapeParameter GetCarcaseThicknessRange(IDMObject idmObject)
        {
            return GetShapeRangeParameter(idmObject, ShapeParameter.t1);
        }

        /// <summary>
        /// Gets the thickness of carcase left side
        /// </summary>
        /// <param name="idmObject"></param>
        /// <returns></returns>
        public override double GetCarcaseThicknessLeft(IDMObject idmObject)
        {
            // On a right-handed carcase, the left side has the mounting depth from GetCarcaseSizes
            // (already capped below t) plus t_v. For example, t1 560 and t_v 20 give 580. On a
            // left-handed carcase, the left side is b1.
            if (IsRightShape(idmObject.CONSTRUCTION_ID))
            {
                (_, _, double t, double eth) = GetCarcaseSizes(idmObject);
                return t + eth;
            }
            return GetShapeParameter(idmObject, ShapeParameter.b1, -1);
        }

        /// <summary>
        /// Gets the thickness of carcase right side
        /// </summary>
        /// <param name="idmObject"></param>
        /// <returns></returns>
        public override double GetCarcaseThicknessRight(IDMObject idmObject)
        {
            // Mirror of GetCarcaseThicknessLeft: b1 is the right side of a right-handed carcase,
            // and the mounting depth plus t_v is the right side of a left-handed one.
            if (IsRightShape(idmObject.CONSTRUCTION_ID))
            {
                return GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            }
            (_, _, double t, double eth) = GetCarcaseSizes(idmObject);
            return t + eth;
        }

        /// <summary>
        /// Builds the carcase
        /// </summary>
        /// <param name="idmObject"></param>
        /// <returns></returns>
        public override Object3D Build(IDMObject idmObject)
        {
            // carcaseThickness is the board thickness passed to the board and front builders. The
            // bottom and top boards in BuildBottomGeometry read BoardThickness directly.
            double carcaseThickness = BoardThickness;
            (double thickness, double width, double thicknessMount, double thicknessUnderMount) = GetCarcaseSizes(idmObject);
            double height = GetShapeParameter(idmObject, ShapeParameter.h, -1);
            // b1, b2 and b3 are used below only as x positions and lengths. b3 is the width of the
            // s1-deep box of boards, and b1 and b2 bound the front panels and the front-division
            // row.
            double bs1 = GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            double bs2 = GetShapeParameter(idmObject, ShapeParameter.b2, -1);
            double bs3 = GetShapeParameter(idmObject, ShapeParameter.b3, -1);
            // A helperThickness of 1 makes the helper a strip 1 deep and 1 high. BuildOutSide lays
            // it along the back of the part of the width not covered by the b3 box.
            double helperThickness = 1;

            // s1 is the mounting depth, limited to the carcase depth. Every box, board and front
            // position below is measured from it.
            double s1 = thicknessMount;
            if (s1 > thickness)
            {
                s1 = thickness;
            }

            String constructionId = idmObject.CONSTRUCTION_ID;
            bool rightShape = IsRightShape(constructionId);

            // This one material object is handed to the island block, the carcase boards and the
            // front-division shelves.
            IDMMaterialData material = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(idmObject);
            
            // The helper strip uses the helper material, not the carcase material. It is added to
            // both the island result and the full result.
            GeneralPath borderHelper = BuildOutSide(constructionId, width, bs3, helperThickness);
            Object3D helper = BuildPathGeometry(IDMMaterialBuilder.Instance.GetHelperMaterialData(), borderHelper, helperThickness);

            // An island carcase, as judged by IsIsland for this height, gets no boards or fronts.
            // It is a solid b3 × s1 block extruded to the full height, plus the helper strip, and
            // its transformable parts are set to an empty list.
            if (IsIsland(idmObject, height))
            {
                GeneralPath borderMount = BuildMountGeneralPath(constructionId, width, bs3, s1);
                Object3D mount = BuildPathGeometry(material, borderMount, height);

                Object3DGroup resultMount = new Object3DGroup();
                resultMount.Children.Add(mount);
                resultMount.Children.Add(helper);

                
                idmObject.SetTransformableParts(new List<TransformableObject3DPart>());
                idmObject.SetGeometry(resultMount);


                return resultMount;
            }

            // frontDivisions may be null. BuildFrontDivisionPartWithHandles runs only when it is
            // not, but the board and front builders receive it either way.
            var frontDivisions = GetObjectFrontDivisions(idmObject, width, height);

            // Boards are built into one group. The helper strip and then the front panel group are
            // added to that same group as children, and the group becomes the object's geometry.
            Object3DGroup idmObjectGeometryBottom = BuildBottomGeometry(idmObject, rightShape, width, bs3, s1, thicknessUnderMount, height, carcaseThickness, material, frontDivisions);
            idmObjectGeometryBottom.Children.Add(helper);

            IDMMaterialData frontMaterialData = IDMMaterialBuilder.Instance.GetFrontMaterialData(idmObject);
            // The front builder gets depths already shifted by t_v: outerDepth = t + t_v and
            // innerDepth = s1 + t_v. For example, t 620, s1 560 and t_v 20 give 640 and 580.
            Object3DGroup idmObjectGeometryFront = BuildFrontGeometry(rightShape, width, bs1, bs2, bs3, thickness + thicknessUnderMount, s1 + thicknessUnderMount, height, carcaseThickness, frontMaterialData, frontDivisions);
            idmObjectGeometryBottom.Children.Add(idmObjectGeometryFront);
            List<TransformableObject3DPart> transformableObject3DParts = new List<TransformableObject3DPart>();
            // The division parts get the same group as result. Whatever list comes back replaces
            // the empty default as the object's transformable parts.
            if (frontDivisions != null)
            {
                transformableObject3DParts = BuildFrontDivisionPartWithHandles(idmObject, frontDivisions, idmObjectGeometryBottom, rightShape, width, bs1, bs2, bs3, thickness, s1, thicknessUnderMount, height, carcaseThickness,
                    material);
            }
            idmObject.SetTransformableParts(transformableObject3DParts);
            idmObject.SetGeometry(idmObjectGeometryBottom);
            return idmObjectGeometryBottom;
        }

        /// <summary>
        /// Outline of the solid island block: a b3-wide, depth-deep rectangle at x 0…bs3 for a
        /// right-handed carcase, or at x width − bs3…width for a left-handed one. For example,
        /// width 1200 and bs3 600 left-handed give x 600…1200. This matches the board box in
        /// BuildBottomGeometry.
        /// </summary>
        private GeneralPath BuildMountGeneralPath(string constructionId, double width, double bs3, double depth)
        {
            GeneralPath borderHelper = new GeneralPath();
            if (IsRightShape(constructionId))
            {
                borderHelper.MoveTo(Point2D.Zero);
                borderHelper.LineTo(new Point2D(bs3, 0));
                borderHelper.LineTo(new Point2D(bs3, depth));
                borderHelper.LineTo(0, depth);
            }
            else
            {
                //Left shape
                borderHelper.MoveTo(new Point2D(width - bs3, 0));
                borderHelper.LineTo(new Point2D(width, 0));
                borderHelper.LineTo(new Point2D(width, depth));
                borderHelper.LineTo(width - bs3, depth);
            }

            // Closing the path adds the edge back to the first point, giving BuildPathGeometry a
            // closed outline to extrude.
            borderHelper.ClosePath();
            return borderHelper;
        }

        /// <summary>
        /// Builds the bottom part of the carcase
        /// </summary>
        /// <returns></returns>
        private Object3DGroup BuildBottomGeometry(IDMObject idmObject, bool rightShape, double width, double bs3, double s1, double thicknessUnderMount, double height, double carcaseThickness, IDMMaterialData material,
            IDMFrontDivisions frontDivisions)
        {
            // Corners of the b3 × s1 box: x runs 0…bs3 right-handed or width − bs3…width
            // left-handed, and y runs from the back (0) to s1.
            Object3DGroup result = new Object3DGroup();
            Point2D lowerLeft = new Point2D((rightShape == true) ? 0 : width - bs3, 0);
            Point2D lowerRight = new Point2D((rightShape == true) ? bs3 : width, 0);
            Point2D upperRight = new Point2D((rightShape == true) ? bs3 : width, s1);
            Point2D upperLeft = new Point2D((rightShape == true) ? 0 : width - bs3, s1);

            // The back board runs between the two side boards, inset one board at each end, and is
            // one board deep. For a 600-wide box with 18 boards it spans x 18…582 and y 0…18.
            Segment2D centerSegment = new Segment2D(new Point2D(lowerLeft.X + carcaseThickness, lowerLeft.Y), new Point2D(lowerRight.X - carcaseThickness, lowerRight.Y));
            Segment2D centerSegmentOut = new Segment2D(new Point2D(centerSegment.P1.X, carcaseThickness), new Point2D(centerSegment.P2.X, carcaseThickness));

            Object3D centerClink = GetGeometryByParallelLines(centerSegment, centerSegmentOut, material, height);
            result.Children.Add(centerClink);
            //
            Segment2D oneSegment = new Segment2D(upperLeft, lowerLeft);
            // The left side board's inner line is offset by +carcaseThickness in x. The right side
            // board's inner line, below, is offset by −carcaseThickness.
            Segment2D oneSegmentOut = new Segment2D(new Point2D(upperLeft.X + carcaseThickness, upperLeft.Y), new Point2D(upperLeft.X + carcaseThickness, lowerLeft.Y));
            // On a right-handed box, the left side at x 0 is built by BuildFront from the front
            // cell offsets, s1 long, rather than as a plain board. It may yield nothing, hence the
            // null check. A left-handed box gets a plain side board there.
            if (rightShape)
            {
                var (front, yStratch) = GetFrontCellHeightOffsets(frontDivisions, height);
                Object3D oneClink = BuildFront(new Point3D(0,0,0), carcaseThickness, s1, height, material, front, yStratch);
                if(oneClink != null)
                {
                    result.Children.Add(oneClink);
                }
            }
            else
            {                
                Object3D oneClink = GetGeometryByParallelLines(oneSegment, oneSegmentOut, material, height);
                result.Children.Add(oneClink);
            }
            //
            Segment2D twoSegment = new Segment2D(lowerRight, upperRight);
            Segment2D twoSegmentOut = new Segment2D(new Point2D(lowerRight.X - carcaseThickness, lowerRight.Y), new Point2D(upperRight.X - carcaseThickness, upperRight.Y));
            // Mirror case: on a left-handed box, the side at x = width − carcaseThickness is the
            // one built by BuildFront, and a right-handed box gets a plain board there.
            if (!rightShape)
            {
                var (front, yStratch) = GetFrontCellHeightOffsets(frontDivisions, height);
                Object3D twoClink = BuildFront(new Point3D(width - carcaseThickness, 0, 0), carcaseThickness, s1, height, material, front, yStratch);
                if (twoClink != null)
                {
                    result.Children.Add(twoClink);
                }
            }
            else
            {
                Object3D twoClink = GetGeometryByParallelLines(twoSegment, twoSegmentOut, material, height);
                result.Children.Add(twoClink);
            }
            //
            material.TextureAllignment += Math.PI / 2;
            // Bottom outline: the inside of the box, between the two side boards' inner lines and
            // from the back board's face (y = carcaseThickness) to y = s1. It is extruded one
            // BoardThickness up from z 0.
            GeneralPath bottom = new GeneralPath();
            bottom.MoveTo(centerSegmentOut.P1);
            bottom.LineTo(centerSegmentOut.P2);
            bottom.LineTo(twoSegmentOut.P2);
            bottom.LineTo(oneSegmentOut.P1);
            bottom.ClosePath();
            Object3D bottomPanel = BuildPathGeometry(material, bottom, BoardThickness);
            result.Children.Add(bottomPanel);
            //
            IDMMaterialData mtr = IDMMaterialBuilder.Instance.GetInnerMaterialData();
            // hasBothSides is passed as true, so only the cabinet type and height decide. When
            // they pass, the top is two strips instead of a full board, both lifted to height −
            // BoardThickness.
            if (NeedBuildLowerOffset(idmObject, true, height))
            {
                Vector2D offsetVector = LowerOffsetShelfDepth * Vector2D.OrtY;
                // Back strip: from the back board's face forward by LowerOffsetShelfDepth. With 18
                // boards it spans y 18…98 across the inner width.
                Object3D offset = GetGeometryByParallelLines(centerSegmentOut, new Segment2D(centerSegmentOut.P1 + offsetVector, centerSegmentOut.P2 + offsetVector), mtr, BoardThickness);
                offset.Transform = Matrix4D.BuildTranslation(0, 0, height - BoardThickness);
                offset.CompileTransform();
                result.Children.Add(offset);
                //
                offsetVector = LowerOffsetDepth * Vector2D.OrtY;
                // Front strip: c and d lie 25 behind the box's front corners, and the strip
                // reaches LowerOffsetDepth further back. For example, s1 560 gives y 455…535.
                Point2D c = twoSegmentOut.P2 - 25 * Vector2D.OrtY;
                Point2D d = oneSegmentOut.P1 - 25 * Vector2D.OrtY;
                offset = GetGeometryByParallelLines(new Segment2D(c - offsetVector, d - offsetVector), new Segment2D(c, d), mtr, BoardThickness);
                offset.Transform = Matrix4D.BuildTranslation(0, 0, height - BoardThickness);
                offset.CompileTransform();
                result.Children.Add(offset);
            }
            else
            {
                // Otherwise a full top board with the same outline as the bottom, lifted to height
                // − BoardThickness.
                Object3D offset = BuildPathGeometry(material, bottom, BoardThickness);
                offset.Transform = Matrix4D.BuildTranslation(0, 0, height - BoardThickness);
                offset.CompileTransform();
                result.Children.Add(offset);
            }

            // The virtual box gets t_v, the b3 width, the height, and the x where the box starts:
            // 0 right-handed, or width − bs3 left-handed.
            AddVirtualBox(result, thicknessUnderMount, bs3, height, rightShape ? 0 : width - bs3);

            return result;
        }
        
        /// <summary>
        /// The rectangle is at x = (0 or width − s1) + thicknessUnderMount and y =
        /// thicknessUnderMount + s3, with width s1 − 2·thicknessUnderMount and height s2 −
        /// thicknessUnderMount. BuildFrontDivisionPartWithHandles passes bs3, s1, t_v and the board
        /// thickness for s1, s2, s3 and thicknessUnderMount. The result is the inside of the box
        /// inset by one board: bs3 600, s1 560, t_v 0 and board 18 give x 18, y 18, width 564,
        /// height 542.
        /// </summary>
        private Rectangle2D GetFrontRectangle(bool rightShape, double width, double s1, double s2, double s3, double thicknessUnderMount)
        {
            double x = (rightShape ? 0 : width - s1) + thicknessUnderMount;
            double y = thicknessUnderMount + s3;
            double w = s1 - 2 * (thicknessUnderMount);
            return new Rectangle2D(x, y, w, s2 - thicknessUnderMount);
        }

        /// <summary>
        /// Builds the front panels of the carcase
        /// </summary>
        private Object3DGroup BuildFrontGeometry(bool rightShape, double width, double bs1, double bs2, double bs3, double outerDepth, double innerDepth, double height, double carcaseThickness, IDMMaterialData material, IDMFrontDivisions frontDivisions)
        {
            // Front boards are one board deep, growing toward +y from innerDepth. The right-handed
            // and left-handed layouts are mirrors, with b1 and b2 measured from opposite ends.
            Object3DGroup result = new Object3DGroup();
            Vector2D thicknessVector = carcaseThickness * Vector2D.OrtY;
            // front holds per-cell height offsets from GetFrontCellHeightOffsets; only its last
            // entry is looked at here.
            var (front, yStratch) = GetFrontCellHeightOffsets(frontDivisions, height);
            // The top cell cuts the front when its first value exceeds height − second − 5. For
            // example, height 720 and a last entry (600, 130) give 600 > 585, so cutHeight is 130
            // and the cut panels stand 590 high. An empty list never cuts.
            bool cutByFront = front.Count > 0 && front[front.Count - 1].Item1 > height - front[front.Count - 1].Item2 - 5;
            double cutHeight = cutByFront ? front[front.Count - 1].Item2 : 0;
            if (rightShape)
            {
                if (cutByFront)
                {
                    // When cut, the right-handed front runs from bs2 to width − bs1. BuildFront
                    // adds a stretcher from x = bs3 running toward −x, bs1 − (width − bs3) long.
                    // For example, width 1200, bs1 700 and bs3 600 give 100.
                    Segment2D frontSegment = new Segment2D(new Point2D(bs2, innerDepth), new Point2D(width - bs1, innerDepth));
                    Segment2D frontSegmentOut = new Segment2D(frontSegment.P1 + thicknessVector, frontSegment.P2 + thicknessVector);
                    Object3D frontPanel = GetGeometryByParallelLines(frontSegment, frontSegmentOut, material, height - cutHeight);
                    result.Children.Add(frontPanel);
                    Object3D stretcher = BuildFront(new Point3D(bs3, innerDepth, 0), carcaseThickness, bs1 - (width - bs3), height, material, front, -Vector3D.OrtX, yStratch);
                    result.Children.Add(stretcher);
                }
                else
                {
                    // Uncut, a single full-height front panel runs from bs2 to bs3.
                    Segment2D frontSegment = new Segment2D(new Point2D(bs2, innerDepth), new Point2D(bs3, innerDepth));
                    Segment2D frontSegmentOut = new Segment2D(frontSegment.P1 + thicknessVector, frontSegment.P2 + thicknessVector);
                    Object3D frontPanel = GetGeometryByParallelLines(frontSegment, frontSegmentOut, material, height);
                    result.Children.Add(frontPanel);
                }
                // A side panel is added only when the carcase is deeper than the mounting part. It
                // closes the step from one board in front of innerDepth to outerDepth, at x =
                // width − bs1 with its thickness toward −x, and is shortened by cutHeight.
                if (innerDepth < outerDepth)
                {
                    Segment2D sideSegment = new Segment2D(new Point2D(width - bs1, innerDepth + carcaseThickness), new Point2D(width - bs1, outerDepth));
                    Segment2D sideSegmentOut = new Segment2D(sideSegment.P1 - carcaseThickness * Vector2D.OrtX, sideSegment.P2 - carcaseThickness * Vector2D.OrtX);
                    Object3D sidePanel = GetGeometryByParallelLines(sideSegment, sideSegmentOut, material, height - cutHeight);
                    result.Children.Add(sidePanel);
                }
            }
            else
            {
                // Left-handed, the stretcher starts one board in front of innerDepth at x = width
                // − bs3 and runs toward +x. The cut front spans bs1…width − bs2, and the uncut one
                // spans width − bs3…width − bs2.
                if (cutByFront)
                {
                    Object3D stretcher = BuildFront(new Point3D(width - bs3, innerDepth + carcaseThickness, 0), carcaseThickness, bs1 - (width - bs3), height, material, front, Vector3D.OrtX, yStratch);
                    result.Children.Add(stretcher);
                    Segment2D frontSegment = new Segment2D(new Point2D(bs1, innerDepth), new Point2D(width - bs2, innerDepth));
                    Segment2D frontSegmentOut = new Segment2D(frontSegment.P1 + thicknessVector, frontSegment.P2 + thicknessVector);
                    Object3D frontPanel = GetGeometryByParallelLines(frontSegment, frontSegmentOut, material, height - cutHeight);
                    result.Children.Add(frontPanel);
                }
                else
                {
                    Segment2D frontSegment = new Segment2D(new Point2D(width - bs3, innerDepth), new Point2D(width - bs2, innerDepth));
                    Segment2D frontSegmentOut = new Segment2D(frontSegment.P1 + thicknessVector, frontSegment.P2 + thicknessVector);
                    Object3D frontPanel = GetGeometryByParallelLines(frontSegment, frontSegmentOut, material, height);
                    result.Children.Add(frontPanel);
                }
                // The left-handed side panel stands at x = bs1 with its thickness toward +x, over
                // the same depth range as the right-handed one.
                if (innerDepth < outerDepth)
                {
                    Segment2D sideSegment = new Segment2D(new Point2D(bs1, outerDepth), new Point2D(bs1, innerDepth + carcaseThickness));
                    Segment2D sideSegmentOut = new Segment2D(sideSegment.P1 + carcaseThickness * Vector2D.OrtX, sideSegment.P2 + carcaseThickness * Vector2D.OrtX);
                    Object3D sidePanel = GetGeometryByParallelLines(sideSegment, sideSegmentOut, material, height - cutHeight);
                    result.Children.Add(sidePanel);
                }
            }
            return result;
        }

        private (Object3D, Segment2D) BuildSideFrontPanel(IDMObject idmObject, IDMFrontCellTypes cellType, IDMMaterialData material, double offset, double width, double length, double depth, double elevation, double height, double thickness)
        {
            Vector2D thicknessVector = thickness * Vector2D.OrtY;
            Segment2D panelSegment, panelSegmentOut;
            if (IsRightShape(idmObject.CONSTRUCTION_ID))
            {
                panelSegment = new Segment2D(new Point2D(offset, depth), new Point2D(length - offset, depth));
                panelSegmentOut = new Segment2D(panelSegment.P1 + thicknessVector, panelSegment.P2 + thicknessVector);
                Object3D panel = FrontPanelBuilder.BuildFrontPanel(idmObject, cellType, panelSegment, panelSegmentOut, height, material, 70);
                panel.Transform = Matrix4D.BuildTranslation(0, 0, elevation);
                panel.CompileTransform();
                return (panel, panelSegmentOut);
            }
            Point2D end = new Point2D(width - offset, depth);
            Segment2D leftSegment = new Segment2D(new Point2D(width - length + offset, depth), end);
            Segment2D leftSegmentOut = new Segment2D(leftSegment.P1 + thicknessVector, leftSegment.P2 + thicknessVector);
            Object3D leftPanel = FrontPanelBuilder.BuildFrontPanel(idmObject, cellType, leftSegment, leftSegmentOut, height, material, 70);
            leftPanel.Transform = Matrix4D.BuildTranslation(0, 0, elevation);
            leftPanel.CompileTransform();
            return (leftPanel, leftSegmentOut);
        }

        /// <summary>
        /// Outline of the helper strip over the part of the width outside the b3 box: x bs3…width
        /// right-handed, or 0…width − bs3 left-handed, depth deep. For example, width 1200 and bs3
        /// 600 give a 600 × 1 strip from Build.
        /// </summary>
        private GeneralPath BuildOutSide(string constructionId, double width, double bs3, double depth)
        {
            GeneralPath borderHelper = new GeneralPath();
            if (IsRightShape(constructionId))
            {
                borderHelper.MoveTo(new Point2D(bs3, 0));
                borderHelper.LineTo(new Point2D(width, 0));
                borderHelper.LineTo(new Point2D(width, depth));
                borderHelper.LineTo(bs3, depth);
            }
            else
            {
                //Left shape
                borderHelper.MoveTo(Point2D.Zero);
                borderHelper.LineTo(new Point2D(width - bs3, 0));
                borderHelper.LineTo(new Point2D(width - bs3, depth));
                borderHelper.LineTo(0, depth);
            }

            borderHelper.ClosePath();
            return borderHelper;
        }

        /// <summary>
        /// The steps run in a fixed order. Parts are built along bs2, and hinge and handle
        /// positions are computed before handle geometry. Parts are sorted before the inside handle
        /// schedule and before ApplyHorizontalHandles, which takes the last part as the tallest.
        /// Shelves are fitted inside the box, and applyDoor turns the parts by π/2 and returns the
        /// transformable parts.
        /// </summary>
        private List<TransformableObject3DPart> BuildFrontDivisionPartWithHandles(IDMObject idmObject, IDMFrontDivisions frontDivisions, Object3DGroup result, bool rightShape, double width, double bs1, double bs2, double bs3, double thickness, double s1, double thicknessUnderMount, double height, double carcaseThickness, IDMMaterialData material)
        {
            // The division row starts at the front face of the mounting box (y = s1 + t_v) and at
            // x 0 right-handed or width − bs2 left-handed, so it ends at x = bs2 or at width.
            Point2D originPoint = new Point2D(rightShape ? 0.0 : width - bs2, s1 + thicknessUnderMount);
            List<IDMFrontDivisionPart> frontDivisionPartList = BuildFrontGeometry(idmObject, frontDivisions, height, bs2, originPoint, Vector2D.OrtX, carcaseThickness);
            BuildFDHingesAndHandlesPosition(frontDivisionPartList, idmObject);
            BuildHandlesGeometry(frontDivisionPartList, idmObject, carcaseThickness);
            SortFrontDivisionParts(frontDivisionPartList);
            // Radius sockets are flagged when the object's equipment types contain
            // LeftAndRightRadiusSockets.
            BuildInsideCarcaseHandleSchedule(frontDivisionPartList, carcaseThickness, s1, idmObject.EquipmentTypes.Contains(IDMEquipmentTypes.LeftAndRightRadiusSockets));

            // The second canvas is the first one with its height reduced by another board, e.g.
            // 542 becomes 524 with 18 boards.
            Rectangle2D frontSideGeometry1Canvas = GetFrontRectangle(rightShape, width, bs3, s1, thicknessUnderMount, carcaseThickness);
            Rectangle2D frontSideGeometry2Canvas = new Rectangle2D(frontSideGeometry1Canvas.X, frontSideGeometry1Canvas.Y, frontSideGeometry1Canvas.Width, frontSideGeometry1Canvas.Height - carcaseThickness);

            // The shelves get the one material shared with the carcase boards, plus both canvases.
            BuildFrontShelves(frontDivisionPartList, idmObject, material, carcaseThickness, frontSideGeometry2Canvas, frontSideGeometry1Canvas);

            // Like BuildFrontGeometry, the horizontal handles receive depths already shifted by
            // t_v.
            ApplyHorizontalHandles(frontDivisionPartList, rightShape, width, bs1, thickness + thicknessUnderMount, s1 + thicknessUnderMount);
            return applyDoor(frontDivisionPartList, idmObject, result, default(Vector2D), Math.PI / 2);
        }

        /// <summary>
        /// Each cell whose front type passes AcceptedInsideCellWidths gets a recessed handle along
        /// the inside corner of the L. Cells of the last part use the top-edge profile and all
        /// others the bottom-edge profile. When the builder returns null, the cell keeps whatever
        /// handle it already had.
        /// </summary>
        protected void ApplyHorizontalHandles(List<IDMFrontDivisionPart> frontDivisionPartsMain, bool rightShape, double width, double bs1, double outerDepth, double innerDepth)
        {
            // An empty list has no last part to compare against, so nothing is done.
            if (frontDivisionPartsMain.Count == 0) return;
            IList<IDMFrontDivisionGeometryPart> partWithHighestHeight = frontDivisionPartsMain[frontDivisionPartsMain.Count - 1].GetFrontCellItems(); // since sorting was made before the last is the large
            for (int p = 0; p < frontDivisionPartsMain.Count; p++)
            {
                IDMFrontDivisionPart frontDivisionPart = frontDivisionPartsMain[p];
                IList<IDMFrontDivisionGeometryPart> front = frontDivisionPart.GetFrontCellItems();
                for (int f = 0; f < front.Count; f++)
                {
                    // Cells of other front types are skipped here, and
                    // GetOpenFlatHandleOutsideGeometry repeats the same test before building.
                    if (AcceptedInsideCellWidths(front[f].FrontCell.FRONT_TYPE))
                    {
                        bool rectInHightestFrontDivision = partWithHighestHeight.Contains(front[f]);
                        Object3D handle = GetOpenFlatHandleOutsideGeometry(front[f].FrontCell.FRONT_TYPE, rectInHightestFrontDivision, rightShape, front[f].Height, width, bs1, outerDepth, innerDepth, front[f].CurrentCellPosition);
                        if (handle != null)
                        {
                            front[f].HorizontalInsideCarcaseHandleGeometry = handle;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The handle is two extrusions of one profile: one along the inside back line and one
        /// along the inside side line. Each is lengthened by recessX so the two runs overlap at the
        /// corner.
        /// </summary>
        private Object3D GetOpenFlatHandleOutsideGeometry(int frontType, bool rectInHightestFrontDivision, bool rightShape, double height, double width, double bs1, double outerDepth, double innerDepth, double cellPosition)
        {
            (GeneralPath handlePath, double recessX, double recessY, double recessDepth) = ((GeneralPath)null, 0, 0, 0);
            if (!AcceptedInsideCellWidths(frontType))
            {
                return null;
            }
            if (rectInHightestFrontDivision)
            {
                (handlePath, recessX, recessY, recessDepth) = RibbedHandleTopEdge(height);
            }
            else
            {
                (handlePath, recessX, recessY, recessDepth) = RibbedHandleBottomEdge(height);
            }
            // Either profile builder may give no path, and then there is no handle.
            if (handlePath == null)
            {
                return null;
            }

            // The back run is width − bs1 + recessX and the side run is outerDepth − innerDepth +
            // recessX. For example, width 1200, bs1 600 and recessX 10 give 610, and depths 640
            // and 580 give 70.
            double backLength = width - bs1 + recessX;
            double innerLength = outerDepth - innerDepth + recessX;
            // Left-handed, both runs start at x = bs1 − recessX. The back run sits recessX behind
            // innerDepth facing +y, and the side run starts at outerDepth facing +x.
            Point2D pointInBack = new Point2D(bs1 - recessX, innerDepth - recessX);
            Point2D pointInnner = new Point2D(bs1 - recessX, outerDepth);

            Vector3D backNormal = Vector3D.OrtY;
            Vector3D innerNormal = Vector3D.OrtX;
            // Right-handed, the back run starts at x 0, and the side run at x = width − bs1 +
            // recessX, recessX behind innerDepth, facing −x.
            if (rightShape)
            {
                pointInBack = new Point2D(0, innerDepth - recessX);
                pointInnner = new Point2D(width - bs1 + recessX, innerDepth - recessX);
                innerNormal = -Vector3D.OrtX;
            }

            // Both planes sit at cellPosition − recessY in z, with z as the second plane axis. The
            // handle top therefore follows the cell position less the profile's recess.
            Plane planeBack = new Plane(new Point3D(pointInBack, cellPosition - recessY), backNormal, Vector3D.OrtZ, false);
            Object3D handleBack = CreateExtrudedPath(planeBack, backLength, handlePath);
            Object3DGroup result = new Object3DGroup() { Children = { handleBack } };
            Plane planeInner = new Plane(new Point3D(pointInnner, cellPosition - recessY), innerNormal, Vector3D.OrtZ, false);
            Object3D handleInner = CreateExtrudedPath(planeInner, innerLength, handlePath);
            result.Children.Add(handleInner);
            return result;
        }

        /// <summary>
        /// Passes its arguments straight to AssignCarcase.
        /// </summary>
        private void BuildInsideCarcaseHandleSchedule(List<IDMFrontDivisionPart> frontDivisionParts, double carcaseThickness, double s1, bool hasRadiusSockets)
        {
            AssignCarcase(frontDivisionParts, carcaseThickness, s1, hasRadiusSockets);
        }

        /// <summary>
        /// The Main worktop is always offered, plus one side worktop on the carcase's handed side.
        /// </summary>
        public override List<IDMWorktopObject.WorktopTypes> GetSupportedWorktopTypes(IDMObject idmObject)
        {
            List<IDMWorktopObject.WorktopTypes> worktopTypesList = new List<IDMWorktopObject.WorktopTypes>();
            // The hand is read from the parent when there is one, so a worktop or other child
            // object answers with its cabinet's construction id.
            bool isRightConstruction = IsRightShape((idmObject.Parent != null ? idmObject.Parent : idmObject).CONSTRUCTION_ID);
            worktopTypesList.Add(IDMWorktopObject.WorktopTypes.Main);
            if (isRightConstruction)
            {
                worktopTypesList.Add(IDMWorktopObject.WorktopTypes.SideRight);
            }
            else
            {
                worktopTypesList.Add(IDMWorktopObject.WorktopTypes.SideLeft);
            }
            return worktopTypesList;
        }

        /// <summary>
        /// Create worktop connector
        /// </summary>
        /// <param name="idmWorktopObject"></param>
        /// <returns></returns>
        public override AbstractConnector GetWorktopConnector(IDMWorktopObject idmWorktopObject)
        {
            (double upperPart, double width, double bs3, double baseThickness) = GetCarcaseSizes(idmWorktopObject.Parent);
            // GetCarcaseSizes returns (depth, width, mounting depth, t_v), so upperPart here is
            // the depth t, bs3 the mounting depth and baseThickness t_v. thickness becomes the
            // full depth t + t_v and bs3part the mounting depth plus t_v. A null parent yields
            // zeros.
            double thickness = baseThickness + upperPart;

            double bs1 = GetShapeParameter(idmWorktopObject.Parent, ShapeParameter.b1, -1);
            double bs3part = baseThickness + bs3;
            // The hand and connection type come from the parent cabinet when present, otherwise
            // from the worktop itself.
            bool rightShape = IsRightShape(idmWorktopObject.Parent != null ? idmWorktopObject.Parent.CONSTRUCTION_ID : idmWorktopObject.CONSTRUCTION_ID);
            IDMWorktopConnectionTypes worktopConnectionType = (idmWorktopObject.Parent != null) ? idmWorktopObject.Parent.WorktopConnectionType : idmWorktopObject.WorktopConnectionType;
            // A parent without a connection type gets the database default written onto it. Later
            // calls and BuildWorktop then read that value.
            if (worktopConnectionType == IDMWorktopConnectionTypes.None && idmWorktopObject.Parent != null)
            {
                idmWorktopObject.Parent.WorktopConnectionType = IDMDatabaseBuilder.Instance.WorktopConnectionType;
                worktopConnectionType = idmWorktopObject.Parent.WorktopConnectionType;
            }


            // headHeight is a fixed 45. BuildWorktopGeneralPath adds the same 45 to bs1 and
            // bs3part when it places the inner corner.
            double headHeight = 45;
            double worktopHeight = GetWorktopHeight(idmWorktopObject);
            DefaultConnector worktopConnector = new DefaultConnector();
            // Main stays at the carcase origin, except on a left-handed Exceeding carcase, where
            // it starts at x = bs1 + 45 − worktopHeight. For example, bs1 600 and a 40 worktop
            // give 605.
            if (idmWorktopObject.WorktopType == IDMWorktopObject.WorktopTypes.Main)
            {

                if (!rightShape && worktopConnectionType == IDMWorktopConnectionTypes.Exceeding)
                {
                    worktopConnector.Location = new Point3D(bs1 + headHeight - worktopHeight, 0, 0);
                }
            }
            else if (idmWorktopObject.WorktopType == IDMWorktopObject.WorktopTypes.SideLeft)
            {
                // SideLeft sits at the front of the full depth, (0, t + t_v), turned −90°.
                worktopConnector.Location = new Point3D(0, thickness, 0);
                worktopConnector.RotationZ = -90;
            }
            else if (idmWorktopObject.WorktopType == IDMWorktopObject.WorktopTypes.SideRight)
            {
                // SideRight sits at x = width turned 90°. With Exceeding it starts at y = bs3part
                // + 45 − worktopHeight, e.g. 580 + 45 − 40 = 585; otherwise it starts at y 0.
                double x = worktopConnectionType == IDMWorktopConnectionTypes.Exceeding ? bs3part + headHeight - worktopHeight : 0;
                worktopConnector.Location = new Point3D(width, x, 0);
                worktopConnector.RotationZ = 90;
            }

            // A modified worktop keeps its own location, which replaces the computed one. An
            // unmodified worktop gets the computed location stored on it, which
            // BuildWorktopGeneralPath and GetUntouchedVectorBetweenLinesOverPoint later read.
            if (idmWorktopObject.Modified)
            {
                worktopConnector.Location = idmWorktopObject.Location;
            }
            else
            {
                idmWorktopObject.Location = worktopConnector.Location;
            }

            return worktopConnector;
        }

        /// <summary>
        /// Build worktop component
        /// </summary>
        /// <param name="idmWorktopObject">IDMWorktopObject</param>
        /// <returns>Object3D</returns>
        public override Object3D BuildWorktop(IDMObject idmWorktopObject)
        {
            // Sizes come from the parent cabinet. thickness1 is the full depth t + t_v and bs3part
            // is the mounting depth plus t_v, as in GetWorktopConnector.
            IDMWorktopObject worktop = idmWorktopObject as IDMWorktopObject;
            (double thickness, double width, double bs3, double baseThickness) = GetCarcaseSizes(worktop.Parent);
            double thickness1 = baseThickness + thickness;

            double bs1 = GetShapeParameter(worktop.Parent, ShapeParameter.b1, -1);
            double bs3part = baseThickness + bs3;
            bool rightShape = IsRightShape(worktop.Parent != null ? worktop.Parent.CONSTRUCTION_ID : worktop.CONSTRUCTION_ID);
            IDMWorktopConnectionTypes worktopConnectionType = (worktop.Parent != null) ? worktop.Parent.WorktopConnectionType : worktop.WorktopConnectionType;
            // Same fallback as in GetWorktopConnector: a parent without a connection type receives
            // the database default before the outline is chosen.
            if (worktopConnectionType == IDMWorktopConnectionTypes.None && worktop.Parent != null)
            {
                worktop.Parent.WorktopConnectionType = IDMDatabaseBuilder.Instance.WorktopConnectionType;
                worktopConnectionType = worktop.Parent.WorktopConnectionType;
            }

            IDMWorktopObject.WorktopTypes worktopType = worktop.WorktopType;

            // The outline is drawn in the worktop's own frame; any sink is handled afterwards by
            // BuildWorktopWithSink.
            GeneralPath bottom = BuildWorktopGeneralPath(worktopType, worktop, worktopConnectionType, rightShape, width, bs1, thickness1, bs3part);
            Object3DGroup worktopGeometry = new Object3DGroup();

            double worktopHeight = GetWorktopHeight(worktop);

            // For an unmodified worktop, the outline's bounding width and height are stored as its
            // b and t, and the worktop height as its h.
            if (!worktop.Modified)
            {
                Rectangle2D worktopBounds = bottom.GetBounds();
                worktop.BasicProfile.SetShapeParameters(ShapeParameter.b, worktopBounds.Width, true);
                worktop.BasicProfile.SetShapeParameters(ShapeParameter.t, worktopBounds.Height, true);
                worktop.BasicProfile.SetShapeParameters(ShapeParameter.h, worktopHeight, false);
            }

            IDMMaterialData material = IDMMaterialBuilder.Instance.GetWorktopMaterialData(worktop);
            // The texture offset is computed up front but only written to the material in the
            // sink-free branch.
            double originTextureOffset = GetWorktopOffset(worktop, material, rightShape);
            // Two wall-cabinet lookups with opposite flags find neighbouring worktops that might
            // carry a sink. The first sink found is used, in the order: own, hanging, then behind.
            IDMObject hangingCabinet = worktop?.Parent?.GetConnectedCabinet(IDMTypeKeys.WallCabinet, true);
            var worktopHanging = hangingCabinet == null ? null : IDMDatabaseBuilder.GetWorktop(hangingCabinet, false);
            IDMObject connectingWallCabinet = worktop?.Parent?.GetConnectedCabinet(IDMTypeKeys.WallCabinet, false);
            var worktopToHanging = connectingWallCabinet == null ? null : IDMDatabaseBuilder.GetWorktop(connectingWallCabinet, true);
            //
            if (worktop.SinkObject != null) //if has sink
            {
                BuildWorktopWithSink(rightShape, worktop, worktop.SinkObject, null, bottom, worktopGeometry, worktopHeight);
            }
            else if (worktopHanging?.SinkObject != null) //if hanging has sink
            {
                IDMSinkObject topSink = worktopHanging.SinkObject;
                AbstractConnector hangingSinkConnector = IDMGeometryBuilder.Instance.GetSinkConnector(topSink);
                // The hanging cabinet's sink connector is moved into this worktop's frame.
                // Right-handed, it is shifted by −(hanging width) in x. Left-handed, it is turned
                // −90° with new x = old y and new y = hanging width − old x + thickness1. For
                // example, width 600, x 150 and thickness1 640 give y 1090.
                if (rightShape)
                {
                    hangingSinkConnector.Location = hangingSinkConnector.Location - hangingCabinet.Width * Vector3D.OrtX;
                }
                else
                {
                    hangingSinkConnector.RotationZ = -90;
                    var locationX = hangingCabinet.Width - hangingSinkConnector.Location.X + thickness1;
                    hangingSinkConnector.Location = new Point3D(hangingSinkConnector.Location.Y, locationX, hangingSinkConnector.Location.Z);
                }
                BuildWorktopWithSink(rightShape, worktop, topSink, hangingSinkConnector, bottom, worktopGeometry, worktopHeight);
            }
            else if (worktopToHanging?.SinkObject != null) //if behind worktop has sink
            {
                IDMSinkObject topSink = worktopToHanging.SinkObject;
                AbstractConnector behindSinkConnector = IDMGeometryBuilder.Instance.GetSinkConnector(topSink);
                // For the worktop behind: left-handed, the connector is shifted by +(parent width)
                // in x. Right-handed, it is turned 90° with x = width − old y and y = thickness1 +
                // old x. For example, width 1200, y 100, x 200 and thickness1 640 give (1100,
                // 840).
                if (!rightShape)
                {
                    behindSinkConnector.Location = behindSinkConnector.Location + worktop.Parent.Width * Vector3D.OrtX;
                }
                else
                {
                    behindSinkConnector.RotationZ = 90;
                    var locationX = width - behindSinkConnector.Location.Y;
                    var locationY = thickness1 + behindSinkConnector.Location.X;
                    behindSinkConnector.Location = new Point3D(locationX, locationY, behindSinkConnector.Location.Z);
                }
                BuildWorktopWithSink(rightShape, worktop, topSink, behindSinkConnector, bottom, worktopGeometry, worktopHeight);
            } //if bottom != null
            else if (bottom != null)
            {
                material.TextureOffset = originTextureOffset;
                Object3D child = GetGeometry(material.Material, new Area(bottom), worktopHeight, material.TextureAllignment, material.TextureHeight, material.TextureWidth, -material.TextureOffset / 2, 0, 0, default(Vector3D));
                worktopGeometry.Children.Add(child);
            }


            idmWorktopObject.SetGeometry(worktopGeometry);
            return worktopGeometry;
        }

        protected override void SetWorktopOffset(IDMObject idmWorktopObjectParent, IDMMaterialData material, IDMWorktopObject idmWorktopObject)
        {
            IDMWorktopConnectionTypes worktopConnectionType = idmWorktopObjectParent.WorktopConnectionType;
            bool rightShape = IsRightShape(idmWorktopObjectParent.CONSTRUCTION_ID);
            GetWorktopOffset(idmWorktopObject, material, rightShape);
        }

        private GeneralPath BuildWorktopGeneralPath(IDMWorktopObject.WorktopTypes worktopType, IDMWorktopObject worktop, IDMWorktopConnectionTypes worktopConnectionType, bool rightShape, double width, double bs1, double thickness, double bs3part)
        {
            // location is the worktop's stored location in xy. modifiedWidth keeps the carcase
            // width for the right-handed Main shift below.
            Point2D location = worktop.Location.ToPointXY();
            double modifiedWidth = width;
            // A modified worktop uses its own t and b as depth and width. None_msc is left with
            // the carcase values here, so its p1 is still placed from the carcase width.
            if (worktop.Modified && worktopConnectionType != IDMWorktopConnectionTypes.None_msc)
            {
                thickness = GetShapeParameter(worktop, ShapeParameter.t, -1);
                width = GetShapeParameter(worktop, ShapeParameter.b, -1);
            }
            IDMWorktopConnectionTypes worktopConnectionTypeModified = worktopConnectionType;
            double headHeight = 45;
            // Both corner measures gain the fixed 45 before p1 is placed, making p1 the inner
            // corner of the L. Left-handed, bs1 600 and bs3part 580 give p1 (645, 625);
            // right-handed with width 1200 it is (555, 625).
            bs3part += headHeight;
            bs1 += headHeight;
            Point2D p1 = rightShape ? new Point2D(width - bs1, bs3part) : new Point2D(bs1, bs3part);

            // None_msc: an unmodified worktop gets the straight-cut outline. A modified one gets
            // GetModifiedWorktop with a vector to p1. The default vector (from (width, 0) to p1
            // right-handed, or p1 itself) is replaced by the frame-converted one unless that is
            // NaN, and width and thickness switch to the worktop's own b and t first.
            if (worktopConnectionTypeModified == IDMWorktopConnectionTypes.None_msc)
            {
                if (worktop.Modified)
                {
                    Vector2D shift = rightShape ? new Vector2D(new Point2D(width, 0), p1) : new Vector2D(p1.X, p1.Y);
                    thickness = GetShapeParameter(worktop, ShapeParameter.t, -1);
                    width = GetShapeParameter(worktop, ShapeParameter.b, -1);
                    Vector2D calculated = GetUntouchedVectorBetweenLinesOverPoint(worktop, rightShape, p1, width, bs1, thickness, bs3part);
                    if (!calculated.IsNaN())
                    {
                        shift = calculated;
                    }
                    return GetModifiedWorktop(worktopType, rightShape, shift, width, bs1, thickness, bs3part);
                }
                return BuildWorktopTopNotVisible(worktopType, rightShape, p1, width, bs1, thickness, bs3part);
            }
            // Align outlines come from BuildWorktopTopAlign, with the worktop height as the
            // rounding radius.
            if (worktopConnectionTypeModified == IDMWorktopConnectionTypes.Align)
            {
                return BuildWorktopTopAlign(worktopType, rightShape, p1, width, bs1, thickness, bs3part, GetWorktopHeight(worktop), worktop.Modified, location);
            }
            // A modified right-handed Main worktop has p1 moved by (−(location.x + width − carcase
            // width), −location.y). For example, location (50, 20), worktop width 1300 and carcase
            // 1200 give (−150, −20).
            if (worktop.Modified & rightShape && worktopType == IDMWorktopObject.WorktopTypes.Main)
            {
                double shiftX = location.X + width - modifiedWidth;
                double shiftY = -location.Y;
                p1 += new Vector2D(-shiftX, shiftY);
            }
            // All remaining connection types get the rounded outline from
            // BuildWorktopTopNotExtended.
            return BuildWorktopTopNotExtended(worktopType, rightShape, p1, width, bs1, thickness, bs3part, GetWorktopHeight(worktop), worktop.Modified, location);
        }

        /// <summary>
        /// p1 is a vector to the untouched corner in the worktop's frame. Each branch walks the
        /// worktop rectangle from the origin. xOff and yOff tell whether the corner falls inside
        /// the rectangle, where it becomes a notch corner, or outside, where the outline is cut
        /// along a line through a corner. Cut points that land outside the rectangle are dropped.
        /// </summary>
        private GeneralPath GetModifiedWorktop(IDMWorktopObject.WorktopTypes worktopType, bool rightShape, Vector2D p1, double width, double bs1, double thickness, double bs3part)
        {
            GeneralPath worktopPath = new GeneralPath();
            worktopPath.MoveTo(Point2D.Zero);
            if (worktopType == IDMWorktopObject.WorktopTypes.SideLeft)
            {
                Point2D corner = new Point2D(width, 0.0);
                worktopPath.LineTo(corner);
                // SideLeft example: width 600, thickness 900 and p1 (300, 200) give xOff 600 and
                // yOff 400. The outline goes (0,0), (600,0), (600,600), then cuts toward y =
                // thickness from that corner along (−200, 300), p1 turned a quarter.
                double xOff = thickness - p1.X;
                double yOff = width - p1.Y;
                if (xOff > 0)
                {
                    if (yOff > 0)
                    {
                        corner = new Point2D(width, xOff);
                        worktopPath.LineTo(corner);
                    }
                    else
                    {
                        // When the corner lies beyond the far end, the cut meets the x = width
                        // edge instead, and the point is kept only above y 0.
                        Point2D sinkCorner = new Line2D(new Point2D(width, 0), Vector2D.OrtY).CalculateCrossPoint(new Line2D(new Point2D(0, thickness), new Vector2D(-p1.Y, p1.X)));
                        if (sinkCorner.Y > 0)
                        {
                            worktopPath.LineTo(sinkCorner);
                        }
                    }
                }
                if (yOff > 0)
                {
                    Point2D intersection = new Line2D(0, thickness, width, thickness).CalculateCrossPoint(new Line2D(corner, new Vector2D(-p1.Y, p1.X)));
                    // The cut point on y = thickness is kept only if it lies at positive x, tested
                    // with the dot product against the x axis.
                    bool intersectionIsAfterStart = new Vector2D(new Point2D(0, thickness), intersection) * Vector2D.OrtX > 0;
                    if (intersectionIsAfterStart)
                    {
                        worktopPath.LineTo(intersection);
                    }
                }
                //
                worktopPath.LineTo(0, thickness);
                worktopPath.ClosePath();
                return worktopPath;
            }
            if (worktopType == IDMWorktopObject.WorktopTypes.SideRight)
            {
                // SideRight: the offsets use the absolute values of p1. The notch corner is (p1.Y,
                // thickness), and the cut returns to the x = 0 edge along p1 turned a quarter.
                worktopPath.LineTo(width, 0);
                Point2D corner = new Point2D(width, thickness);
                worktopPath.LineTo(corner);
                double xOff = width - Math.Abs(p1.Y);
                double yOff = thickness - Math.Abs(p1.X);
                if (xOff > 0)
                {
                    if (yOff > 0)
                    {
                        corner = new Point2D(p1.Y, thickness);
                        worktopPath.LineTo(corner);
                    }
                    else
                    {
                        Point2D intersection = new Line2D(0, thickness, width, thickness).CalculateCrossPoint(new Line2D(Point2D.Zero, new Vector2D(p1.Y, -p1.X)));
                        if (intersection.X > 0)
                        {
                            worktopPath.LineTo(intersection);
                        }
                    }
                }
                if (yOff > 0)
                {
                    Point2D intersection = new Line2D(0, 0, 0, thickness).CalculateCrossPoint(new Line2D(corner, new Vector2D(-p1.Y, p1.X)));
                    if (intersection.Y > 0)
                    {
                        worktopPath.LineTo(intersection);
                    }
                }
                // With both offsets negative, the corner lies beyond both edges, and only the cut
                // across y = thickness from the origin remains.
                if (xOff < 0 && yOff < 0)
                {
                    Point2D intersection = new Line2D(0, thickness, width, thickness).CalculateCrossPoint(new Line2D(Point2D.Zero, new Vector2D(p1.Y, -p1.X)));
                    if (intersection.X > 0)
                    {
                        worktopPath.LineTo(intersection);
                    }
                }
                worktopPath.ClosePath();
                return worktopPath;
            }
            else if (rightShape)
            {
                // Right-handed Main uses the absolute values of p1 for the offsets and cuts along
                // −p1, from (0, thickness) or from the notch corner.
                Point2D corner = new Point2D(width, 0.0);
                worktopPath.LineTo(corner);
                double xOff = thickness - Math.Abs(p1.Y);
                double yOff = width - Math.Abs(p1.X);
                if (xOff > 0)
                {
                    if (yOff > 0)
                    {
                        corner = new Point2D(width, xOff);
                        worktopPath.LineTo(corner);
                    }
                    else
                    {
                        Point2D intersection = new Line2D(new Point2D(width, 0), Vector2D.OrtY).CalculateCrossPoint(new Line2D(new Point2D(0, thickness), -p1));
                        if (intersection.Y > 0)
                        {
                            worktopPath.LineTo(intersection);
                        }
                    }
                }
                if (yOff > 0)
                {
                    Point2D intersection = new Line2D(0, thickness, width, thickness).CalculateCrossPoint(new Line2D(corner, -p1));
                    if (intersection.X > 0)
                    {
                        worktopPath.LineTo(intersection);
                    }
                }
                worktopPath.LineTo(0, thickness);
                worktopPath.ClosePath();
            }
            else
            {
                // Left-handed Main mirrors SideRight with p1 unchanged. The notch is at (p1.X,
                // thickness), and the cuts run along p1 from the origin or along −p1 from the
                // corner.
                worktopPath.LineTo(width, 0);
                Point2D corner = new Point2D(width, thickness);
                worktopPath.LineTo(corner);
                double xOff = width - p1.X;
                double yOff = thickness - p1.Y;
                if (xOff > 0)
                {
                    if (yOff > 0)
                    {
                        corner = new Point2D(p1.X, thickness);
                        worktopPath.LineTo(corner);
                    }
                    else
                    {
                        Point2D intersection = new Line2D(0, thickness, width, thickness).CalculateCrossPoint(new Line2D(Point2D.Zero, p1));
                        if (intersection.X > 0)
                        {
                            worktopPath.LineTo(intersection);
                        }
                    }
                }
                if (yOff > 0)
                {
                    Point2D intersection = new Line2D(0, 0, 0, thickness).CalculateCrossPoint(new Line2D(corner, -p1));
                    if (intersection.Y > 0)
                    {
                        worktopPath.LineTo(intersection);
                    }
                }
                if (xOff < 0 && yOff < 0)
                {
                    Point2D intersection = new Line2D(0, thickness, width, thickness).CalculateCrossPoint(new Line2D(Point2D.Zero, p1));
                    if (intersection.X > 0)
                    {
                        worktopPath.LineTo(intersection);
                    }
                }
                worktopPath.ClosePath();
            }
            return worktopPath;
        }

        /// <summary>
        /// Straight-cut outlines without rounding: the inner corner p1 joins the outline with
        /// single edges. Combinations without a branch fall to the Main paths by hand.
        /// </summary>
        private GeneralPath BuildWorktopTopNotVisible(IDMWorktopObject.WorktopTypes worktopType, bool rightShape, Point2D p1, double width, double bs1, double thickness, double bs3part)
        {
            GeneralPath worktopPath = new GeneralPath();
            worktopPath.MoveTo(Point2D.Zero);
            if (worktopType == IDMWorktopObject.WorktopTypes.SideLeft)
            {
                // SideLeft runs across the depth: (0,0), (thickness,0), (thickness − p1.Y, p1.X),
                // (0, p1.X). For example, thickness 640 and p1 (645, 625) give the corner (15,
                // 645).
                worktopPath.LineTo(new Point2D(thickness, 0));
                worktopPath.LineTo(new Point2D(thickness - p1.Y, p1.X));
                worktopPath.LineTo(new Point2D(0.0, p1.X));
                worktopPath.ClosePath();
                return worktopPath;
            }
            // SideRight: a thickness-wide strip, width − p1.X long, whose last edge steps in to x
            // = p1.Y.
            if (worktopType == IDMWorktopObject.WorktopTypes.SideRight)
            {
                worktopPath.LineTo(new Point2D(thickness, 0));
                worktopPath.LineTo(new Point2D(thickness, width - p1.X));
                worktopPath.LineTo(new Point2D(p1.Y, width - p1.X));
                worktopPath.ClosePath();
                return worktopPath;
            }
            // Right-handed Main goes from (width, 0) straight to p1 and back along y = p1.Y to x
            // 0. Left-handed Main reaches (width, p1.Y) and closes from p1 straight to the origin,
            // so with p1 (645, 625) that closing edge is slanted.
            if (rightShape)
            {
                worktopPath.LineTo(new Point2D(width, 0));
                worktopPath.LineTo(p1);
                worktopPath.LineTo(new Point2D(0, p1.Y));
                worktopPath.ClosePath();
            }
            else
            {
                worktopPath.LineTo(new Point2D(width, 0));
                worktopPath.LineTo(new Point2D(width, p1.Y));
                worktopPath.LineTo(p1);
                worktopPath.ClosePath();
            }
            return worktopPath;
        }

        /// <summary>
        /// Rounded outlines: the notch is rounded with a quarter arc whose radius equals
        /// worktopHeight, joined to the path by a line. SideLeft on a right-handed carcase and
        /// SideRight on a left-handed one have no branch and return an empty path.
        /// </summary>
        private GeneralPath BuildWorktopTopNotExtended(IDMWorktopObject.WorktopTypes worktopType, bool rightShape, Point2D p1, double width, double bs1, double thickness, double bs3part, double worktopHeight, bool isModified, Point2D location)
        {
            GeneralPath worktopPath = new GeneralPath();
            if (rightShape)
            {
                // Right-handed Main: the straight edge stops worktopHeight right of and below p1.
                // For example, p1 (555, 625) and height 40 give arcStart (595, 585). The arc's box
                // spans x p1.X…p1.X + 2h and y p1.Y − h…p1.Y + h.
                Point2D arcStart = new Point2D(p1.X + worktopHeight, p1.Y - worktopHeight);
                Point2D edgePoint = new Point2D(width, arcStart.Y);
                if (worktopType == IDMWorktopObject.WorktopTypes.Main)
                {
                    worktopPath.MoveTo(Point2D.Zero);
                    worktopPath.LineTo(width, 0);
                    worktopPath.LineTo(edgePoint);
                    worktopPath.LineTo(arcStart);
                    Arc2D arc = new Arc2D(new Rectangle2D(p1 - worktopHeight * Vector2D.OrtY, p1 + 2.0 * worktopHeight * Vector2D.OrtX + worktopHeight * Vector2D.OrtY), 90, 90, Arc2DType.Open);
                    worktopPath.Append(arc, true);
                    worktopPath.LineTo(0, p1.Y);
                    worktopPath.ClosePath();
                    return worktopPath;
                }
                if (worktopType == IDMWorktopObject.WorktopTypes.SideRight)
                {
                    // A modified SideRight swaps width and thickness and puts arcStart at (h, 0)
                    // and p1 at (0, h), so the arc sits next to the origin side.
                    if (isModified)
                    {
                        arcStart = new Point2D(worktopHeight, 0);
                        p1 = new Point2D(0, worktopHeight);
                        double swap = thickness;
                        thickness = width;
                        width = swap;
                    }
                    worktopPath.MoveTo(Point2D.Zero);
                    worktopPath.LineTo(thickness - arcStart.Y, 0);
                    worktopPath.LineTo(thickness - arcStart.Y, width - p1.X);
                    worktopPath.LineTo(worktopHeight, width - p1.X);
                    Arc2D arc = new Arc2D(new Rectangle2D(new Point2D(0, width - p1.X - 2.0 * worktopHeight), new Point2D(2.0 * worktopHeight, width - p1.X)), 270, -90, Arc2DType.Open);
                    worktopPath.Append(arc, true);
                    worktopPath.ClosePath();
                    return worktopPath;
                }
            }
            else
            {
                // Left-handed: arcStart lies worktopHeight left of and below p1, and edgePoint
                // lies under it on y 0. The Main outline is width − edgePoint.X long, so width
                // 1200 and p1.X 645 with height 40 give 595.
                Point2D arcStart = new Point2D(p1.X - worktopHeight, p1.Y - worktopHeight);
                Point2D edgePoint = new Point2D(arcStart.X, 0);
                if (worktopType == IDMWorktopObject.WorktopTypes.Main)
                {
                    // A modified Main ignores the carcase corner and rounds at its own depth, with
                    // the arc box between y thickness − 2h and thickness.
                    if (isModified)
                    {
                        edgePoint = Point2D.Zero;
                        arcStart = new Point2D(0, thickness - worktopHeight);
                        p1 = new Point2D(worktopHeight, thickness);
                    }
                    worktopPath.MoveTo(Point2D.Zero);
                    worktopPath.LineTo(new Point2D(width - edgePoint.X, 0));
                    worktopPath.LineTo(new Point2D(width - edgePoint.X, p1.Y));
                    worktopPath.LineTo(new Point2D(worktopHeight, p1.Y));
                    Arc2D arc = new Arc2D(new Rectangle2D(new Point2D(0, p1.Y - 2.0 * worktopHeight), new Point2D(2.0 * worktopHeight, p1.Y)), -90, -90, Arc2DType.Open);
                    worktopPath.Append(arc, true);
                    worktopPath.ClosePath();
                    return worktopPath;
                }
                if (worktopType == IDMWorktopObject.WorktopTypes.SideLeft)
                {
                    // A modified SideLeft moves all three points by (−location.x, width −
                    // location.y) and uses its width as the length across.
                    if (isModified)
                    {
                        Vector2D shift = new Vector2D(-location.X, width - location.Y);
                        p1 += shift;
                        edgePoint += shift;
                        arcStart += shift;
                        thickness = width;
                    }
                    worktopPath.MoveTo(Point2D.Zero);
                    worktopPath.LineTo(new Point2D(thickness, 0));
                    worktopPath.LineTo(new Point2D(thickness, arcStart.X));
                    // If the side depth minus 1 is below bs3part, there is no room for the arc,
                    // and the outline closes straight across at arcStart.X. For example, thickness
                    // 600 against bs3part 625 gives a straight end, and 660 gives a rounded one.
                    if (thickness - 1 < bs3part)
                    {
                        worktopPath.LineTo(new Point2D(0, arcStart.X));
                    }
                    else
                    {
                        worktopPath.LineTo(new Point2D(thickness - arcStart.Y, arcStart.X));
                        Arc2D arc = new Arc2D(new Rectangle2D(new Point2D(thickness - p1.Y, p1.X - worktopHeight), new Point2D(thickness - p1.Y + 2.0 * worktopHeight, p1.X + worktopHeight)), 90, 90, Arc2DType.Open);
                        worktopPath.Append(arc, true);
                        worktopPath.LineTo(0, p1.X);
                    }
                    worktopPath.ClosePath();
                    return worktopPath;
                }
            }
            return worktopPath;
        }

        /// <summary>
        /// Same four cases as BuildWorktopTopNotExtended, but with arcs in different boxes and
        /// angles. The right-handed Main case builds its path and returns it through the final
        /// statement.
        /// </summary>
        private GeneralPath BuildWorktopTopAlign(IDMWorktopObject.WorktopTypes worktopType, bool rightShape, Point2D p1, double width, double bs1, double thickness, double bs3part, double worktopHeight, bool isModified, Point2D location)
        {
            GeneralPath worktopPath = new GeneralPath();
            if (rightShape)
            {
                if (worktopType == IDMWorktopObject.WorktopTypes.Main)
                {
                    // Right-handed Main: the outline goes from the origin to edgePoint under
                    // arcStart, up to arcStart, around the arc to p1, and back along y = p1.Y.
                    Point2D arcStart = new Point2D(p1.X + worktopHeight, p1.Y - worktopHeight);
                    Point2D edgePoint = new Point2D(arcStart.X, 0);
                    // A modified right Main rounds its own far corner: edgePoint (width, 0),
                    // arcStart (width, thickness − h) and p1 (width − h, thickness).
                    if (isModified)
                    {
                        edgePoint = new Point2D(width, 0);
                        arcStart = new Point2D(width, thickness - worktopHeight);
                        p1 = new Point2D(width - worktopHeight, thickness);
                    }
                    worktopPath.MoveTo(Point2D.Zero);
                    worktopPath.LineTo(edgePoint);
                    worktopPath.LineTo(arcStart);
                    Arc2D arc = new Arc2D(new Rectangle2D(p1 - 2.0 * worktopHeight * Vector2D.OrtY - worktopHeight * Vector2D.OrtX, p1 + worktopHeight * Vector2D.OrtX), 0, -90, Arc2DType.Open);
                    worktopPath.Append(arc, true);
                    worktopPath.LineTo(new Point2D(0, p1.Y));
                    worktopPath.ClosePath();
                }
                else if (worktopType == IDMWorktopObject.WorktopTypes.SideRight)
                {
                    // arcY positions the arc box in y. A modified SideRight takes bs1 and arcY
                    // from its depth, uses width as the length, and shifts p1 by −location.y. bs1
                    // here already includes the 45 added by the caller.
                    double arcY = width - p1.X;
                    if (isModified)
                    {
                        bs1 = thickness;
                        arcY = thickness;
                        thickness = width;
                        p1 += new Vector2D(0, -location.Y);
                    }
                    worktopPath.MoveTo(Point2D.Zero);
                    worktopPath.LineTo(new Point2D(thickness, 0));
                    worktopPath.LineTo(new Point2D(thickness, bs1));
                    worktopPath.LineTo(new Point2D(p1.Y, bs1));
                    Arc2D arc = new Arc2D(new Rectangle2D(new Point2D(p1.Y - 2.0 * worktopHeight, arcY + worktopHeight), new Point2D(p1.Y, arcY - worktopHeight)), 0, 90, Arc2DType.Open);
                    worktopPath.Append(arc, true);
                    worktopPath.LineTo(new Point2D(0, bs1 - worktopHeight));
                    worktopPath.ClosePath();
                    return worktopPath;
                }
            }
            else
            {
                // Left-handed: endPoint closes the outline on x 0 at arcStart's height.
                Point2D arcStart = new Point2D(p1.X - worktopHeight, p1.Y - worktopHeight);
                Point2D endPoint = new Point2D(0, arcStart.Y);
                if (worktopType == IDMWorktopObject.WorktopTypes.Main)
                {
                    // A modified left Main shifts p1 and arcStart by −location and recomputes
                    // endPoint from the shifted arcStart.
                    if (isModified)
                    {
                        Vector2D shift = new Vector2D(-location.X, -location.Y);
                        p1 += shift;
                        arcStart += shift;
                        endPoint = new Point2D(0, arcStart.Y);
                    }
                    worktopPath.MoveTo(Point2D.Zero);
                    worktopPath.LineTo(width, 0);
                    worktopPath.LineTo(width, p1.Y);
                    worktopPath.LineTo(p1);
                    Arc2D arc = new Arc2D(new Rectangle2D(arcStart - worktopHeight * Vector2D.OrtX, p1 + worktopHeight * Vector2D.OrtY), 0, 90, Arc2DType.Open);
                    worktopPath.Append(arc, true);
                    worktopPath.LineTo(endPoint);
                    worktopPath.ClosePath();
                    return worktopPath;
                }
                if (worktopType == IDMWorktopObject.WorktopTypes.SideLeft)
                {
                    // A modified SideLeft rounds at the origin end: p1 (thickness, h), arcStart
                    // (thickness − h, 0), endPoint at the origin, and width as the length across.
                    if (isModified)
                    {
                        p1 = new Point2D(thickness, worktopHeight);
                        arcStart = new Point2D(thickness - worktopHeight, 0);
                        endPoint = Point2D.Zero;
                        thickness = width;
                    }
                    worktopPath.MoveTo(Point2D.Zero);
                    worktopPath.LineTo(new Point2D(thickness - endPoint.Y, 0));
                    worktopPath.LineTo(new Point2D(thickness - arcStart.Y, arcStart.X));
                    Arc2D arc = new Arc2D(new Rectangle2D(new Point2D(thickness - p1.Y - worktopHeight, p1.X - 2.0 * worktopHeight), new Point2D(thickness - p1.Y + worktopHeight, p1.X)), 0, -90, Arc2DType.Open);
                    worktopPath.Append(arc, true);
                    worktopPath.LineTo(new Point2D(0, p1.X));
                    worktopPath.ClosePath();
                    return worktopPath;
                }
            }
            return worktopPath;
        }

        /// <summary>
        /// Measures one side board without keeping it: a board h high is built on the chosen side,
        /// nudged, transformed by the caller's matrix, and its bounding box is returned. On the
        /// handed side, the board lies along y = t, b1 long and one board deep toward +y. On the
        /// other side, it is a vertical board t1 long at the outer edge, moved 4 further outward in
        /// x.
        /// </summary>
        public override BoundingBox GetBoundingBoxOfLeftOrRightSide(IDMObject idmObject, Matrix4D transform, bool right)
        {
            double sx = GetShapeParameter(idmObject, ShapeParameter.b, -1);
            double sz = GetShapeParameter(idmObject, ShapeParameter.h, -1);
            double sh1 = GetShapeParameter(idmObject, ShapeParameter.t1, -1);
            double sh = GetShapeParameter(idmObject, ShapeParameter.t, -1);
            double sy = GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            // Only the construction's hand and the requested side choose among the four segment
            // pairs.
            bool rightCon = IsRightShape(idmObject.CONSTRUCTION_ID);
            double cs = BoardThickness;
            Vector2D vs;
            Segment2D segment1, segment2;
            IDMMaterialData material = IDMMaterialBuilder.Instance.GetLeftRightSidesMaterialData();
            if (right)
            {
                if (rightCon)
                {
                    segment1 = new Segment2D(new Point2D(sx - sy, sh), new Point2D(sx, sh));
                    segment2 = new Segment2D(new Point2D(sx - sy, sh + cs), new Point2D(sx, sh + cs));
                    vs = Vector2D.Zero;
                }
                else
                {
                    segment1 = new Segment2D(new Point2D(sx, 0), new Point2D(sx, sh1));
                    segment2 = new Segment2D(new Point2D(sx - cs, 0), new Point2D(sx - cs, sh1));
                    vs = new Vector2D(4, 0);
                }
            }
            else
            {
                if (rightCon)
                {
                    segment1 = new Segment2D(new Point2D(0, sh1), new Point2D(0, 0));
                    segment2 = new Segment2D(new Point2D(cs, sh1), new Point2D(cs, 0));
                    vs = new Vector2D(-4, 0);
                }
                else
                {
                    segment1 = new Segment2D(new Point2D(0, sh), new Point2D(sy, sh));
                    segment2 = new Segment2D(new Point2D(0, sh + cs), new Point2D(sy, sh + cs));
                    vs = Vector2D.Zero;
                }
            }

            Object3D lrside = GetGeometryByParallelLines(segment1, segment2, material, sz);
            // The nudge is compiled first; the caller's transform is assigned and compiled after
            // it.
            lrside.Transform = Matrix4D.BuildTranslation(vs.X, vs.Y, 0);
            lrside.CompileTransform();

            lrside.Transform = transform;
            lrside.CompileTransform();

            return lrside.CalculateBoundingBox();
        }

        /// <summary>
        /// Plinth blinds are flat boards, one BoardThickness thick, extruded to the plinth height
        /// truncated to an int. Each size comes from the carcase sizes, or from the plinth's own
        /// shape parameters when the parent gives zero, and t_v is added to both depths.
        /// </summary>
        public override Object3D BuildPlinthBlind(IDMObject idmObjectPlinth)
        {
            IDMPlinthObject idmObject = idmObjectPlinth as IDMPlinthObject;
            (double carcaseHeightTop, double carcaseWidth, double buCarcaseHeightTop, double underOffset) = GetCarcaseSizes(idmObject.Parent);
            double l = (carcaseWidth > 0) ? carcaseWidth : GetShapeParameter(idmObject, ShapeParameter.b, -1);
            double t = (carcaseHeightTop > 0) ? carcaseHeightTop : GetShapeParameter(idmObject, ShapeParameter.t, -1);
            double s1 = GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            double h1 = (buCarcaseHeightTop > 0) ? buCarcaseHeightTop : GetShapeParameter(idmObject, ShapeParameter.t1, -1);
            h1 += underOffset;
            t += underOffset;
            bool rightShape = IsRightShape(idmObject.Parent != null ? idmObject.Parent.CONSTRUCTION_ID : idmObject.CONSTRUCTION_ID);

            Object3DGroup plinthBlindObject = new Object3DGroup();

            double thickness = BoardThickness;
            int height = (int)IDMDatabaseBuilder.Instance.GetHeightOfPlinth(idmObjectPlinth);

            IDMMaterialData material = IDMMaterialBuilder.Instance.GetPlinthMaterialData(idmObject);
            Rectangle2D blindRect = null;

            // LeftA and RightA are the mounting depth minus 48 and one board. For example, h1 580
            // and board 18 give 514.
            if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.LeftA)
            {
                blindRect = new Rectangle2D(0, 0, h1 - 48 - thickness,
                    thickness);
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.RightA)
            {
                blindRect = new Rectangle2D(0, 0, h1 - 48 - thickness,
                thickness);
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.BackOfTheCarcass)
            {
                // The back blind is l − s1 + 48 + board for either hand, e.g. 1200 − 600 + 48 + 18
                // = 666. s1 is the plinth's own b1.
                if (rightShape)
                {
                    blindRect = new Rectangle2D(0, 0, l - s1 + 48 + thickness,
                    thickness);
                }
                else
                {
                    blindRect = new Rectangle2D(0, 0, l - s1 + 48 + thickness,
                    thickness);
                }
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left ||
                idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right)
            {
                // Left and Right cover the step between the full and mounting depths: t − h1 + 48
                // + board, e.g. 640 − 580 + 48 + 18 = 126.
                blindRect = new Rectangle2D(0, 0, t - h1 + 48 + thickness,
                    thickness);
            }

            // Other side types leave the group empty, and it is still stored as the plinth's
            // geometry.
            if (blindRect != null)
            {
                Object3D blindRectObj = GetGeometry(material, new Area(blindRect), height);
                plinthBlindObject.Children.Add(blindRectObj);
            }
            idmObjectPlinth.SetGeometry(plinthBlindObject);
            return plinthBlindObject;
        }

        /// <summary>
        /// Places each plinth blind in the carcase frame, using the same fixed 48 and
        /// BoardThickness as BuildPlinthBlind. s1 here is the plinth's own b1.
        /// </summary>
        public override AbstractConnector GetPlinthConnector(IDMPlinthObject idmObject)
        {
            bool rightShape = IsRightShape(idmObject.Parent != null ? idmObject.Parent.CONSTRUCTION_ID : idmObject.CONSTRUCTION_ID);
            double s1 = GetShapeParameter(idmObject, ShapeParameter.b1, -1);

            (double heightTop, double width, double buHeightTop, double uunderOffset) = GetCarcaseSizes(idmObject.Parent);
            double l = (width > 0) ? width : GetShapeParameter(idmObject, ShapeParameter.b, -1);
            // th is the mounting depth plus t_v, falling back to the plinth's own t1 when the
            // parent gives zero.
            double th = (buHeightTop > 0) ? buHeightTop : GetShapeParameter(idmObject, ShapeParameter.t1, -1);

            th += uunderOffset;
            DefaultConnector defaultConnector = new DefaultConnector();
            if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.LeftA)
            {
                if (rightShape)
                {
                    // Right-handed LeftA starts at x = l − s1 + 48, one board in front of the full
                    // depth t + t_v, unturned.
                    defaultConnector.Location = new Point3D(l - s1 + 48, heightTop + uunderOffset - BoardThickness, 0);
                }
                else
                {
                    // Left-handed LeftA stands at the far end, x = l − board, turned −90°.
                    defaultConnector.Location = new Point3D(l - BoardThickness, th - 48 - BoardThickness, 0);
                    defaultConnector.RotationZ = -90;
                }
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.RightA)
            {
                if (rightShape)
                {
                    defaultConnector.Location = new Point3D(BoardThickness, 0.0, 0.0);
                    defaultConnector.RotationZ = 90;
                    // The flag passed is true in this branch. When the connected wall cabinet's
                    // right thickness is below th, the blind moves along y by thicknessRight − 48
                    // − board. For example, 350 with an 18 board gives 284.
                    IDMObject parentCabinet = idmObject.Parent.GetConnectedCabinet(IDMTypeKeys.WallCabinet, idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.RightA);
                    if (parentCabinet != null)
                    {
                        double thicknessRight = parentCabinet.GetCarcaseThicknessRight();
                        if (thicknessRight < th)
                        {
                            defaultConnector.Location += (thicknessRight - 48 - BoardThickness) * Vector3D.OrtY;
                        }
                    }
                }
                else
                {
                    defaultConnector.Location = new Point3D(0, heightTop + uunderOffset - BoardThickness, 0);
                    // Left-handed RightA lies along x at the front of the full depth and, under
                    // the same condition tested against s1, moves along x by the same amount.
                    IDMObject parentCabinet = idmObject.Parent.GetConnectedCabinet(IDMTypeKeys.WallCabinet, idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.RightA);
                    if (parentCabinet != null)
                    {
                        double thicknessRight = parentCabinet.GetCarcaseThicknessRight();
                        if (thicknessRight < s1)
                        {
                            defaultConnector.Location += (thicknessRight - 48 - BoardThickness) * Vector3D.OrtX;
                        }
                    }
                }
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.BackOfTheCarcass)
            {
                // The back blind starts one board plus 48 in front of the mounting depth, at x 0
                // right-handed or x = s1 − 48 − board left-handed.
                if (rightShape)
                {
                    defaultConnector.Location = new Point3D(0, th - 48 - BoardThickness, 0);
                }
                else
                {
                    defaultConnector.Location = new Point3D(s1 - 48 - BoardThickness, th - 48 - BoardThickness, 0);
                }
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left)
            {
                // Left and Right are turned 90° and stand at the step between the two depths, at x
                // = s1 − 48 or x = l − s1 + 48 + board.
                defaultConnector.Location = new Point3D(s1 - 48, th - 48 - BoardThickness, 0);
                defaultConnector.RotationZ = 90;
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right)
            {
                defaultConnector.Location = new Point3D(l - s1 + 48 + BoardThickness, th - 48 - BoardThickness, 0);
                defaultConnector.RotationZ = 90;
            }
            return defaultConnector;
        }

        /// <summary>
        /// The back blind is always offered; the hand then adds Right and RightA, or Left and
        /// LeftA.
        /// </summary>
        public override List<IDMPlinthObject.PlinthSideTypes> GetSupportedPlinthTypes(IDMObject idmObject)
        {
            List<IDMPlinthObject.PlinthSideTypes> result = new List<IDMPlinthObject.PlinthSideTypes>();
            result.Add(IDMPlinthObject.PlinthSideTypes.BackOfTheCarcass);
            if (IsRightShape(idmObject.CONSTRUCTION_ID))
            {
                result.Add(IDMPlinthObject.PlinthSideTypes.Right);
                result.Add(IDMPlinthObject.PlinthSideTypes.RightA);
            }
            else
            {
                result.Add(IDMPlinthObject.PlinthSideTypes.Left);
                result.Add(IDMPlinthObject.PlinthSideTypes.LeftA);
            }
            return result;
        }

        /// <summary>
        /// Without a parent, the base placement is used. Otherwise the sink is centred on the b −
        /// b1 stretch and on the mounting depth, kept at least LIMIT_X from the end, and offset by
        /// its own location.
        /// </summary>
        public override AbstractConnector GetSinkConnector(IDMSinkObject idmSinkObject, IDMObject idmWorktop = null)
        {
            IDMObject parent = ((IDMObject)idmSinkObject)?.Parent;
            if (parent == null)
            {
                return base.GetSinkConnector(idmSinkObject, null);
            }
            double s1 = GetShapeParameter(parent, ShapeParameter.b1, -1);
            (double heigh, double carcaseWidth, double mountThickness, double underMountingThickness) = GetCarcaseSizes(idmSinkObject.Parent);
            double width = (carcaseWidth > 0) ? carcaseWidth : GetShapeParameter(idmSinkObject, ShapeParameter.b, -1);
            // A zero mounting depth from the parent falls back to the sink's own t1, just as a
            // zero width falls back to its b.
            double thickness = (mountThickness > 0) ? mountThickness : GetShapeParameter(idmSinkObject, ShapeParameter.t1, -1);

            bool right = IsRightShape(parent.CONSTRUCTION_ID);
            const double LIMIT_X = 50;
            // For example, width 1200, s1 600 and a 500-wide sink give 50. Right-handed, x is
            // raised to at least 50. Left-handed, 50 is kept and s1 added (650), while a 560 sink
            // gives 20 and is pushed to 1200 − 50 − 560 = 590.
            double locationX = (width - s1) / 2 - idmSinkObject.BoundingBox.SizeX / 2;
            if (right)
            {
                locationX = Math.Max(locationX, LIMIT_X);
            }
            else if (locationX < LIMIT_X)
            {
                locationX = width - LIMIT_X - idmSinkObject.BoundingBox.SizeX;
            }
            else
            {
                locationX += s1;
            }

            // y centres the sink on the mounting depth after t_v. For example, t_v 20, mounting
            // 560 and a 480-deep sink give 20 + 280 − 240 = 60.
            double locationY = (underMountingThickness + (thickness / 2) - ((IDMSinkObject)idmSinkObject).BoundingBox.SizeY / 2);

            Point3D location = new Point3D(locationX, locationY, idmSinkObject.GetDefaultMountingHeight());
            // The sink's own location is added on top, so it acts as an offset from the computed
            // spot; z starts at its default mounting height.
            location += new Vector3D(idmSinkObject.Location);
            DefaultConnector sinkConnector = new DefaultConnector();
            sinkConnector.Location = location;
            return sinkConnector;
        }

        public override List<IDMRecessElementObject.RecessElementTypes> GetSupportedRecessElementTypes(IDMObject idmObject)
        {
            return new List<IDMRecessElementObject.RecessElementTypes>() { IDMRecessElementObject.RecessElementTypes.Back, IDMRecessElementObject.RecessElementTypes.Side };
        }

        /// <summary>
        /// Works out how long the recess element runs along the wall it covers, from the main
        /// worktop's size or from the worktops' locations. Its thickness is two thirds of a board.
        /// </summary>
        public override Object3D BuildRecessElement(IDMObject idmObjectRecessElement)
        {
            IDMRecessElementObject idmRecess = idmObjectRecessElement as IDMRecessElementObject;
            IDMWorktopObject idmWorktop = GetWorktop(idmRecess.Parent, IDMWorktopObject.WorktopTypes.Main);
            (double carcaseHeight, double carcaseWidth, double _, _) = GetCarcaseSizes(idmWorktop ?? idmRecess.Parent);
            double l = (carcaseWidth > 0) ? carcaseWidth : GetShapeParameter(idmRecess, ShapeParameter.b, -1);
            Object3DGroup geomRecess = new Object3DGroup();
            // For example, an 18 board gives a 12-thick recess element.
            double thickness = BoardThickness / 1.5;

            bool rightShape = IsRightShape(idmRecess.Parent.CONSTRUCTION_ID);
            double height = 0;
            if (rightShape && idmRecess.LocationType == IDMRecessElementObject.RecessElementTypes.Back)
            {
                // Right-handed back: at least the width, or the x distance from the main worktop
                // to the SideRight worktop if larger.
                double xTo = (idmWorktop != null) ? idmWorktop.Location.X : 0;
                IDMWorktopObject idmWorktopEnd = GetWorktop(idmRecess.Parent, IDMWorktopObject.WorktopTypes.SideRight);
                if (idmWorktopEnd != null && idmWorktopEnd != idmWorktop)
                {
                    l = Math.Max(idmWorktopEnd.Location.X - xTo, l);
                }
                height = l;
            }
            else if (!rightShape && idmRecess.LocationType == IDMRecessElementObject.RecessElementTypes.Side)
            {
                // Left-handed side: the main worktop's width plus however far the main worktop
                // starts past the SideLeft worktop in x, never less than the width alone.
                IDMWorktopObject idmWorktopEnd = GetWorktop(idmRecess.Parent, IDMWorktopObject.WorktopTypes.SideLeft);
                if (idmWorktopEnd != null && idmWorktop != null)
                {
                    l = ((IDMObject)idmWorktop).Width + Math.Max(0, idmWorktop.Location.X - idmWorktopEnd.Location.X);
                }
                height = l;
            }
            else if (rightShape && idmRecess.LocationType == IDMRecessElementObject.RecessElementTypes.Side)
            {
                // Right-handed side: from the main worktop's y to the far end of the SideRight
                // worktop, i.e. the y difference plus that worktop's width.
                IDMWorktopObject idmWorktopEnd = GetWorktop(idmRecess.Parent, IDMWorktopObject.WorktopTypes.SideRight);
                if (idmWorktopEnd != null && idmWorktop != null)
                {
                    l = idmWorktopEnd.Location.Y - idmWorktop.Location.Y + ((IDMObject)idmWorktopEnd).Width;
                }
                height = l;
            }
            else if (!rightShape && idmRecess.LocationType == IDMRecessElementObject.RecessElementTypes.Back)
            {
                // Left-handed back: the larger of the y gap between the worktops and the SideLeft
                // worktop's own y.
                IDMWorktopObject idmWorktopEnd = GetWorktop(idmRecess.Parent, IDMWorktopObject.WorktopTypes.SideLeft);
                if (idmWorktopEnd != null && idmWorktop != null)
                {
                    l = Math.Max(idmWorktopEnd.Location.Y - idmWorktop.Location.Y, idmWorktopEnd.Location.Y);
                }
                height = l;
            }
            // A zero or negative length leaves the empty group, and that empty group is still
            // stored as the geometry.
            if (height > 0)
            {
                geomRecess = BuildRecessElement(idmRecess, height, thickness);
            }
            ((IDMObject)idmRecess).SetGeometry(geomRecess);
            return geomRecess;
        }

        /// <summary>
        /// Places the recess element at a worktop location: the main worktop, or a side worktop
        /// where one exists. Without worktops, the coordinates start from 0.
        /// </summary>
        public override AbstractConnector GetRecessElementConnector(IDMRecessElementObject idmObject)
        {
            DefaultConnector defaultConnector = new DefaultConnector();
            bool rightShape = IsRightShape(idmObject.Parent.CONSTRUCTION_ID);
            IDMWorktopObject idmWorktop = GetWorktop(idmObject.Parent, IDMWorktopObject.WorktopTypes.Main);
            double ty = idmWorktop != null ? idmWorktop.Location.Y : 0;
            double tx = idmWorktop != null ? idmWorktop.Location.X : 0;
            // Right-handed back starts at the main worktop and is not turned.
            if (rightShape && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.Back)
            {
                defaultConnector.Location = new Point3D(tx, ty, 0);
                return defaultConnector;
            }
            else if (!rightShape && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.Side)
            {
                // Left-handed side takes x from the SideLeft worktop when present and y from the
                // main worktop.
                IDMWorktopObject idmWorktopEnd = GetWorktop(idmObject.Parent, IDMWorktopObject.WorktopTypes.SideLeft);
                if (idmWorktopEnd != null)
                {
                    tx = idmWorktopEnd.Location.X;
                }

                defaultConnector.Location = new Point3D(tx, ty, 0);
                return defaultConnector;

            }
            else if (rightShape && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.Side)
            {
                IDMWorktopObject idmWorktopEnd = GetWorktop(idmObject.Parent, IDMWorktopObject.WorktopTypes.SideRight);

                // Right-handed side uses the SideRight worktop's x, or the element's own b without
                // one, turned 90°.
                double x = idmWorktopEnd != null ? idmWorktopEnd.Location.X : GetShapeParameter(idmObject, ShapeParameter.b, -1);

                defaultConnector.Location = new Point3D(x, ty, 0);
                defaultConnector.RotationZ = 90;

            }
            else if (!rightShape && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.Back)
            {
                // Left-handed back sits at the SideLeft worktop, turned −90°. Without it, y moves
                // past the main worktop by the full depth t + t_v.
                IDMWorktopObject idmWorktopEnd = GetWorktop(idmObject.Parent, IDMWorktopObject.WorktopTypes.SideLeft);

                if (idmWorktopEnd != null)
                {
                    tx = idmWorktopEnd.Location.X;
                    ty = idmWorktopEnd.Location.Y;
                }
                else
                {
                    (double carcaseHeight, _, _, double baseThickness) = GetCarcaseSizes(idmObject.Parent);
                    ty += carcaseHeight + baseThickness;
                }

                defaultConnector.Location = new Point3D(tx, ty, 0);
                defaultConnector.RotationZ = -90;
            }

            return defaultConnector;
        }

        #region Characteristic

        /// <summary>
        /// Gets carcase sizes
        /// </summary>
        /// <param name="idmObject"></param>
        /// <returns>0 - carcase depth, 1 - carcase width, 2 - mounting depth, 3 - thickness under mounting</returns>
        protected (double, double, double, double) GetCarcaseSizes(IDMObject idmObject)
        {
            // A null object gives zeros. Several callers here test for values above 0 and fall
            // back to their own parameters.
            if (idmObject == null)
            {
                return (0, 0, 0, 0);
            }
            double width = GetShapeParameter(idmObject, ShapeParameter.b, -1);
            double thickness = GetShapeParameter(idmObject, ShapeParameter.t, -1);
            double mountingThickness = GetShapeParameter(idmObject, ShapeParameter.t1, -1);
            // The mounting depth is kept below the carcase depth. For example, t 550, t1 560 and
            // an 18 board give 532, while t1 ≤ t is kept as is.
            if (thickness < mountingThickness)
            {
                mountingThickness = thickness - BoardThickness;
            }
            double underMountingThickness = 0;
            // t_v only counts for base or wall cabinets; all other objects get 0.
            if (IsBaseOrWallCabinet(idmObject))
            {
                underMountingThickness = GetShapeParameter(idmObject, ShapeParameter.t_v, -1);
            }
            return (thickness, width, mountingThickness, underMountingThickness);
        }

        // Depths of the two inner top strips of an open-topped carcase: the one against the back
        // board and the one 25 behind the front.
        private const double LowerOffsetShelfDepth = 80;
        private const double LowerOffsetDepth = 80;

        /// <summary>
        /// A base cabinet standing under the worktop, with both side walls, is closed by two top
        /// strips instead of a full top.
        /// </summary>
        private bool NeedBuildLowerOffset(IDMObject idmObject, bool hasBothSides, double height)
        {
            // BuildBottomGeometry passes hasBothSides as true, so the base cabinet type and the
            // height limit decide.
            return hasBothSides && idmObject.BaseType == IDMTypeKeys.BaseCabinet && height <= BaseCabinetWorktopMaxHeight;
        }

        /// <summary>
        /// Orders the parts by the height of their tallest cell, keeping the order of equal ones,
        /// so the part with the largest cells comes last.
        /// </summary>
        private void SortFrontDivisionParts(List<IDMFrontDivisionPart> frontDivisionParts)
        {
            // The list is rewritten in place so the caller's list sees the new order.
            // ApplyHorizontalHandles depends on this when it takes the last part as the tallest. A
            // part with no cells counts as height 0.
            List<IDMFrontDivisionPart> sorted = frontDivisionParts.OrderBy(part => part.GetFrontCellItems().Select(item => item.Height).DefaultIfEmpty(0).Max()).ToList();
            frontDivisionParts.Clear();
            frontDivisionParts.AddRange(sorted);
        }

        /// <summary>
        /// The untouched inner corner p1 (carcase frame) seen from a modified worktop: p1 is moved
        /// into the worktop's own frame by its stored location and turn (as GetWorktopConnector
        /// places it: To 0°, Left −90°, Right 90°), and the vector to it is taken from the
        /// worktop's far end (width, 0) right-handed or from its origin left-handed.
        /// </summary>
        private static Vector2D GetUntouchedVectorBetweenLinesOverPoint(IDMWorktopObject worktop, bool rightShape, Point2D p1, double width, double bs1, double thickness, double bs3part)
        {
            // The rotation matches the turn GetWorktopConnector gives each worktop type, in
            // radians.
            double rotation = 0;
            if (worktop.WorktopType == IDMWorktopObject.WorktopTypes.SideLeft)
            {
                rotation = -Math.PI / 2;
            }
            else if (worktop.WorktopType == IDMWorktopObject.WorktopTypes.SideRight)
            {
                rotation = Math.PI / 2;
            }
            Point2D location = worktop.Location.ToPointXY();
            // For a right-handed Main worktop at (0, 0) with p1 (555, 625) and width 1200, there
            // is no turn, and the result is (555, 625) − (1200, 0) = (−645, 625).
            Vector2D local = new Vector2D(location, p1).Rotate(-rotation);
            return rightShape ? local - width * Vector2D.OrtX : local;
        }

        #endregion

        public override bool ConnectedToSurface(AbstractConnector connector, IDMObject idmObject, IDMCabinetSideTypes cabinetSideType)
        {
            // Passes the connector, object and side straight to ConnectedToObjectSurface.
            return ConnectedToObjectSurface(connector, idmObject, cabinetSideType);
        }

        public override List<IDMCeilingFiller.CeilingFillerSideTypes> GetSupportedCeilingFillerTypes(IDMObject idmObject)
        {
            // Both side fillers and both horizontal fillers are offered for either hand.
            List<IDMCeilingFiller.CeilingFillerSideTypes> result = new List<IDMCeilingFiller.CeilingFillerSideTypes>() { IDMCeilingFiller.CeilingFillerSideTypes.Left, IDMCeilingFiller.CeilingFillerSideTypes.Right };
            bool rightShape = IsRightShape(idmObject.CONSTRUCTION_ID);
            result.Add(IDMCeilingFiller.CeilingFillerSideTypes.Horizontal_b);
            result.Add(IDMCeilingFiller.CeilingFillerSideTypes.Horizontal_b1);
            return result;
        }

        public override Object3D BuildCeilingFiller(IDMObject idmCeilingFiller)
        {
            IDMCeilingFiller ceilingFiller = idmCeilingFiller as IDMCeilingFiller;
            bool rightShape = IsRightShape(ceilingFiller.Parent != null ? ceilingFiller.Parent.CONSTRUCTION_ID : ceilingFiller.CONSTRUCTION_ID);
            Object3DGroup geomCeilingFiller = new Object3DGroup();
            double thickness = BoardThickness;
            // A zero height returns a fresh empty group before anything is stored on the filler.
            double height = GetCeilingFillerHeight(ceilingFiller);
            if (height == 0)
            {
                return new Object3DGroup();
            }

            // The filler material is the variation material for ORANGE_STRIP_BELOW_THE_TOP.
            IDMMaterialData material = IDMMaterialBuilder.Instance.GetVariationMaterial(ceilingFiller, IDMVariationTypes.ORANGE_STRIP_BELOW_THE_TOP);

            (double widthHeightTop, double width, double bs3, double underMountingHeightTop) = GetCarcaseSizes(ceilingFiller.Parent);
            double s1 = GetShapeParameter(ceilingFiller, ShapeParameter.b1, -1);


            // widthWithCarcass is the full depth t + t_v and mountWithCarcass is the mounting
            // depth plus t_v. s1 is the filler's own b1.
            double widthWithCarcass = (widthHeightTop + underMountingHeightTop);
            double mountWithCarcass = bs3 + underMountingHeightTop;
            Rectangle2D frontRect = null;
            if (ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Left)
            {
                // The left filler spans b − b1 when right-handed. Left-handed, it covers the step
                // between the full and mounting depths plus one board, e.g. 640 − 580 + 18 = 78.
                // The right filler is the mirror image.
                double cf = rightShape ? (width - s1) : (widthWithCarcass - mountWithCarcass + thickness);
                frontRect = new Rectangle2D(0, 0, cf, thickness);
                if (ceilingFiller.Parent != null)
                {
                    // Only side fillers with a parent get a texture offset, and it is set from
                    // their length.
                    SetCeilingFillerOffset(ceilingFiller.Parent, material, ceilingFiller, cf);
                }
            }
            else if (ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right)
            {
                double cf = (!rightShape) ? (width - s1) : (widthWithCarcass - mountWithCarcass + thickness);
                frontRect = new Rectangle2D(0, 0, cf, thickness);
                if (ceilingFiller.Parent != null)
                {
                    SetCeilingFillerOffset(ceilingFiller.Parent, material, ceilingFiller, cf);
                }
            }
            else if (ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Horizontal_b)
            {
                // Horizontal_b is the mounting depth less a board when right-handed, and b1 less a
                // board when left-handed. Horizontal_b1 swaps the two.
                if (rightShape)
                {
                    frontRect = new Rectangle2D(0, 0, mountWithCarcass - thickness, thickness);
                }
                else
                {
                    frontRect = new Rectangle2D(0, 0, s1 - thickness, thickness);
                }
            }
            else if (ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Horizontal_b1)
            {
                if (rightShape)
                {
                    frontRect = new Rectangle2D(0, 0, s1 - thickness, thickness);
                }
                else
                {
                    frontRect = new Rectangle2D(0, 0, mountWithCarcass - thickness, thickness);
                }
            }
            if (frontRect != null)
            {
                // Same texture arguments as the sink-free worktop, with minus half the material's
                // texture offset as the shift.
                Object3D obj = GetGeometry(material.Material, new Area(frontRect), height, material.TextureAllignment, material.TextureHeight, material.TextureWidth, -material.TextureOffset / 2, 0, 0, default(Vector3D));
                geomCeilingFiller.Children.Add(obj);
            }

            idmCeilingFiller.SetGeometry(geomCeilingFiller);
            return geomCeilingFiller;
        }

        /// <summary>
        /// Places each filler in the carcase frame, mostly one board inside the edge it meets. s1
        /// is the filler's own b1, and a null parent gives zero sizes.
        /// </summary>
        public override AbstractConnector GetCeilingFillerConnector(IDMCeilingFiller idmObject)
        {
            bool rightShape = IsRightShape(idmObject.Parent != null ? idmObject.Parent.CONSTRUCTION_ID : idmObject.CONSTRUCTION_ID);
            (double widthHeightTop, double width, double bs3, double underMountingHeightTop) = GetCarcaseSizes(idmObject.Parent);
            double s1 = GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            double widthWithCarcass = widthHeightTop + underMountingHeightTop;
            double mountWithCarcass = bs3 + underMountingHeightTop;
            DefaultConnector sinkConnector = new DefaultConnector();
            double thickness = BoardThickness;
            if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Left)
            {
                if (rightShape)
                {
                    // Right-handed left filler: along x from the origin, one board in front of the
                    // mounting depth, unturned.
                    sinkConnector.Location = new Point3D(0.0, mountWithCarcass - thickness, 0.0);
                    return sinkConnector;
                }
                // Left-handed left filler: at x = b1 − board on the full depth, turned −90°.
                sinkConnector.Location = new Point3D(s1 - thickness, widthWithCarcass, 0.0);
                sinkConnector.RotationZ = -90;
                return sinkConnector;
            }
            else if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right)
            {
                if (rightShape)
                {
                    // Right-handed right filler: at x = b − b1 + board, one board in front of the
                    // mounting depth, turned 90°.
                    sinkConnector.Location = new Point3D(width - s1 + thickness, mountWithCarcass - thickness, 0.0);
                    sinkConnector.RotationZ = 90;
                    return sinkConnector;
                }
                // Left-handed right filler starts at x = b1 on the same mounting line, unturned.
                sinkConnector.Location = new Point3D(s1, mountWithCarcass - thickness, 0.0);
                return sinkConnector;
            }
            else if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Horizontal_b)
            {
                if (rightShape)
                {
                    // Horizontal_b right-handed stands one board in from x 0, turned 90°;
                    // left-handed it lies along x one board in front of the full depth.
                    sinkConnector.Location = new Point3D(thickness, 0, 0);
                    sinkConnector.RotationZ = 90;
                    return sinkConnector;
                }
                sinkConnector.Location = new Point3D(0, widthWithCarcass - thickness, 0);
                return sinkConnector;
            }
            else if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Horizontal_b1)
            {
                if (rightShape)
                {
                    // Horizontal_b1 right-handed lies one board in front of the full depth from x
                    // = b − b1 + board. Left-handed, it stands at x = b − board, turned −90°.
                    sinkConnector.Location = new Point3D(width - s1 + thickness, widthWithCarcass - thickness, 0.0);
                    return sinkConnector;
                }
                sinkConnector.Location = new Point3D(width - thickness, mountWithCarcass - thickness, 0.0);
                sinkConnector.RotationZ = -90;
                return sinkConnector;
            }
            return sinkConnector;
        }
        
    }
}
