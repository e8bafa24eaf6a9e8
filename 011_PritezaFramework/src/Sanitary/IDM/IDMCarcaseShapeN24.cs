/*
 * Builds the 3D geometry for a cabinet outline made of two arms, with end edges t1 and t2, that
 * meet at angle a, plus the parts derived from that outline: carcase boards, an island block,
 * drawer-box inserts, a worktop, side plinths, plinth connectors and a side bounding box. Most
 * entry points first turn the object's shape parameters into a FrameShape. A dispatcher chooses
 * one of several geometric builders, depending on which lengths are given and how the angle
 * compares with 90 degrees, and that builder places six named corner points in the plane. Those
 * points are then read either as a closed path (GetFramePath) or as six edges (GetFrameSegments).
 * The solids come from offsetting these by board thickness and extruding them by a height. For
 * drawer-box bodies the thicknesses are first replaced by virtual depths, and the worktop rebuilds
 * the outline with a chamfer of 45 at its inner corner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.DB.IDM;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// Строит геометрию шкафа N24.
    /// </summary>
    public class IDMCarcaseShapeN24 : IDMCarcaseBasicShape
    {
        /// <summary>
        /// Holds one computed outline: b and t are the overall width and depth as the builder
        /// measured them, b1 to b4 are edge lengths, t1 and t2 are the lengths of the two end
        /// edges, and angle is the arm angle in degrees.
        /// </summary>
        private class FrameShape
        {
            public double b { get; set; }
            public double b1 { get; set; }
            public double b2 { get; set; }
            public double b3 { get; set; }
            public double b4 { get; set; }
            public double t { get; set; }
            public double t1 { get; set; }
            public double t2 { get; set; }
            public double angle { get; set; }

            /// <summary>
            /// Each corner point is named after the two edges that meet there. When a builder
            /// collapses an edge, two or three of these points become equal, and GetFramePath and
            /// GetFramesObject3D test for exactly that.
            /// </summary>
            public Point2D b1b2 { get; set; }
            public Point2D b2t2 { get; set; }
            public Point2D b4t2 { get; set; }
            public Point2D b1t1 { get; set; }
            public Point2D b3t1 { get; set; }
            public Point2D b3b4 { get; set; }

            /// <summary>
            /// The constructor only stores values; the points are set separately, and every builder
            /// in this class calls SetPoints right after construction.
            /// </summary>
            public FrameShape(double b, double t, double b1, double b2, double b3, double b4, double t1, double t2, double angle)
            {
                this.b = b;
                this.b1 = b1;
                this.b2 = b2;
                this.b3 = b3;
                this.b4 = b4;
                this.t = t;
                this.t1 = t1;
                this.t2 = t2;
                this.angle = angle;
            }

            /// <summary>
            /// Arguments come in the order b1b2, b1t1, b2t2, b3b4, b3t1, b4t2, and every call in
            /// this class follows that order.
            /// </summary>
            public void SetPoints(
                Point2D b1b2,
                Point2D b1t1,
                Point2D b2t2,
                Point2D b3b4,
                Point2D b3t1,
                Point2D b4t2)
            {
                this.b1b2 = b1b2;
                this.b1t1 = b1t1;
                this.b2t2 = b2t2;
                this.b3b4 = b3b4;
                this.b3t1 = b3t1;
                this.b4t2 = b4t2;
            }
        }

        /// <summary>
        /// Получает толщину из параметра t2.
        /// </summary>
        public override double GetCarcaseThickness(IDMObject idmObject)
        {
            // The carcase thickness is the shape parameter t2, the length of the end edge from
            // b4t2 to b2t2.
            return GetShapeParameter(idmObject, "t2");
        }

        /// <summary>
        /// Получает диапазон толщины из параметра t2.
        /// </summary>
        public override IDMProfileShapeParameter GetCarcaseThicknessRange(IDMObject idmObject)
        {
            // The allowed range is read from the same t2 parameter that gives the thickness.
            return GetShapeRangeParameter(idmObject, "t2");
        }

        /// <summary>
        /// Строит корпус шкафа.
        /// </summary>
        public override Object3D Build(IDMObject idmObject)
        {
            // The construction id decides the mirroring, and that flag selects which of the two
            // point layouts each builder below uses.
            var isRight = IsRightShape(idmObject.CONSTRUCTION_ID);
            var thickness = BoardThickness;
            var frame = BuildShapeParametrs(idmObject, isRight);
            var h = GetShapeParameter(idmObject, "h");
            var material = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(idmObject);

            Object3D result = null;
            // When IsIsland holds, the whole outline becomes one solid prism of height h with no
            // boards or fronts. The transformable parts are reset to an empty list before the
            // geometry is stored.
            if (IsIsland(idmObject, h))
            {
                var path = GetFramePath(isRight, frame);
                var rectPrizm = GetGeometry(material, new Area(path), h);

                var blind = new Object3DGroup();
                blind.Children.Add(rectPrizm);

                idmObject.SetTransformableParts(new List<TransformableObject3DPart>());
                idmObject.SetGeometry(blind);

                return blind;
            }

            var transformableParts = new List<TransformableObject3DPart>();
            // Drawer-box bodies build their boards with the virtual box material instead of the
            // carcase material fetched above.
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.DrawerBoxBody) material = IDMMaterialBuilder.Instance.GetVirtualBoxMaterialData();
            // Item1 is the group of boards and plates; Item2 is the inner outline that the shelf
            // builder below receives.
            var outputFrameResult = GetFramesObject3D(isRight, h, frame, thickness, material);
            var carcaseObject3D = outputFrameResult.Item1;

            // frame.b is the overall outline width computed by the builder; it serves here as the
            // depth given to the front divisions.
            var depth = frame.b;
            var dividers = GetObjectFrontDivisions(idmObject, depth, h);
            // When there are no divisions, the carcase keeps an empty list of transformable parts.
            if (dividers != null)
            {
                if (idmObject.TypeKeyClass == IDMTypeKeyClass.DrawerBoxBody)
                {
                    var cabinetDepth = depth;
                    var cabinetThickness = frame.t2;

                    var cB1 = GetShapeParameter(idmObject, "b1");
                    var cB2 = GetShapeParameter(idmObject, "b2");
                    var cT1 = GetShapeParameter(idmObject, "t1");
                    var cT2 = GetShapeParameter(idmObject, "t2");
                    // b, t, b3 and b4 are passed as zero. With non-negative thicknesses the
                    // dispatcher can then only take the b1/b2 branch or its fallback, which sets
                    // both sides to the larger of b1, b2 and 15.
                    var cFrame = BuildShapeParametrs(isRight, 0, 0, cB1, cB2, 0, 0, cT1, cT2, frame.angle);

                    // The block sits t2 above the carcase origin. In the mirrored layout it is
                    // also shifted by the difference in widths: frame.b of 1200 and cFrame.b of
                    // 900 give an offset of (300, t2).
                    var yOffset = isRight
                        ? new Vector2D(0, cabinetThickness)
                        : new Vector2D(cabinetDepth - cFrame.b, cabinetThickness);

                    // BuildInteriorCrossParts adds the block to carcaseObject3D itself and returns
                    // an empty list, so this step adds no transformable parts.
                    var parts = BuildInteriorCrossParts(idmObject, isRight, carcaseObject3D, cFrame, h, yOffset);
                    transformableParts.AddRange(parts);
                }
                else
                {
                    // Front divisions are laid out from the origin along +X, using frame.b as
                    // depth and BoardThickness as panel thickness.
                    var frontDivisionParts = BuildFrontGeometry(idmObject, dividers, h, depth, Point2D.Zero, Vector2D.OrtX, thickness);
                    var frontSolidMaterial = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(idmObject);
                    // The shelves use a second carcase material request whose texture alignment is
                    // turned a quarter turn.
                    frontSolidMaterial.TextureAllignment += Math.PI / 2;
                    // The inner outline from GetFramesObject3D is passed as both path arguments of
                    // BuildFrontShelves.
                    BuildFrontShelves(frontDivisionParts, idmObject, frontSolidMaterial, thickness, outputFrameResult.Item2, outputFrameResult.Item2);
                    // The list returned by applyDoor replaces transformableParts, so only those
                    // parts are stored below.
                    transformableParts = applyDoor(frontDivisionParts, idmObject, carcaseObject3D, default, Math.PI / 2);
                }
            }

            // As in the island branch, the transformable parts are stored before the geometry.
            idmObject.SetTransformableParts(transformableParts);
            idmObject.SetGeometry(carcaseObject3D);
            return carcaseObject3D;
        }

        /// <summary>
        /// Builds three or four vertical boards of height h along the outline edges, plus two
        /// plates of BoardThickness that fill the inner outline at the bottom and top of the
        /// height. Returns the group and the inner outline.
        /// </summary>
        private (Object3DGroup, GeneralPath) GetFramesObject3D(bool isRight, double h, FrameShape frame, double thickness, IDMMaterialData material)
        {
            // The tuple is read by position: sideBar1S is the back segment, sideBar1F the right,
            // sideBar2S the bottom, sideBar2F the top, sideBar3F the front and sideBar4F the left
            // segment.
            var (sideBar1S, sideBar1F, sideBar2S, sideBar2F, sideBar3F, sideBar4F) = GetFrameSegments(isRight, frame);
            var carcaseObject3D = new Object3DGroup();

            // The right segment has zero length when a builder collapsed b3b4 onto a neighbouring
            // corner. Only when it has length does it get its own board, and that choice changes
            // every joint below.
            var sideBar2FNormalLeft = sideBar1F.Length > 0 ? sideBar1F : null;
            Segment2D sideBar2FNormalRight = null;

            // Левая боковина
            var leftSidebarSegment = sideBar1S;
            // Each board lies between an outline edge and a copy of it shifted by thickness
            // against the edge normal. The copy's ends are then cut where it crosses neighbouring
            // edges.
            var leftSidebarSegmentOffset = -thickness * leftSidebarSegment.Normal;
            var leftParallelSegment = new Segment2D(leftSidebarSegment.P1 + leftSidebarSegmentOffset, leftSidebarSegment.P2 + leftSidebarSegmentOffset);
            // The first board's inner face starts on the left segment. Its far end is cut on the
            // bottom segment only when no extra board sits between them.
            leftParallelSegment.P1 = leftParallelSegment.AbsoluteCross(sideBar4F);
            if (sideBar2FNormalLeft == null)
            {
                leftParallelSegment.P2 = leftParallelSegment.AbsoluteCross(sideBar2S);
            }

            var leftSideBar3D = GetGeometryByParallelLines(leftSidebarSegment, leftParallelSegment, material, h);
            carcaseObject3D.Children.Add(leftSideBar3D);

            // Правая боковина
            var rightSidebarSegment = sideBar2F;
            var rightSidebarSegmentOffset = -thickness * rightSidebarSegment.Normal;
            var rightParallelSegment = new Segment2D(rightSidebarSegment.P1 + rightSidebarSegmentOffset, rightSidebarSegment.P2 + rightSidebarSegmentOffset);
            // The second board, on the top segment, ends its inner face on the front segment, and
            // it starts on the bottom segment under the same condition.
            rightParallelSegment.P2 = rightParallelSegment.AbsoluteCross(sideBar3F);

            if (sideBar2FNormalLeft == null)
            {
                rightParallelSegment.P1 = rightParallelSegment.AbsoluteCross(sideBar2S);
            }

            var frameSideBar = GetGeometryByParallelLines(rightSidebarSegment, rightParallelSegment, material, h);
            carcaseObject3D.Children.Add(frameSideBar);


            // Segment2D is a reference type, since it is assigned null above. Setting P1 or P2
            // below therefore reshapes the segments returned by GetFrameSegments, and the bottom
            // segment is changed only after both side boards have been cut against it.
            Segment2D sideBar2FNormal;
            if (sideBar2FNormalLeft != null)
            {
                // The extra board's inner face is the right segment shifted by thickness. Both of
                // its faces start on the first board's inner face.
                var sideBar2FOffset = -thickness * sideBar2FNormalLeft.Normal;
                sideBar2FNormalRight = new Segment2D(sideBar2FNormalLeft.P1 + sideBar2FOffset, sideBar2FNormalLeft.P2 + sideBar2FOffset);
                sideBar2FNormalLeft.P1 = sideBar2FNormalLeft.AbsoluteCross(leftParallelSegment);
                sideBar2FNormalRight.P1 = sideBar2FNormalRight.AbsoluteCross(leftParallelSegment);
            }

            sideBar2FNormal = sideBar2S;
            var sideBar2FOffsetNormal = -thickness * sideBar2FNormal.Normal;
            var sideBar2FParallel = new Segment2D(sideBar2FNormal.P1 + sideBar2FOffsetNormal, sideBar2FNormal.P2 + sideBar2FOffsetNormal);

            if (sideBar2FNormalLeft != null)
            {
                // The inner faces of the extra board and of the bottom board are given one shared
                // end point, so the two boards meet at a common corner.
                sideBar2FParallel.P1 = sideBar2FParallel.AbsoluteCross(sideBar2FNormalRight);
                sideBar2FNormalRight.P2 = sideBar2FParallel.P1;
                // The bottom board's outer and inner faces both run to the second board's inner
                // face.
                sideBar2FNormal.P2 = sideBar2FNormal.AbsoluteCross(rightParallelSegment);
                sideBar2FParallel.P2 = sideBar2FParallel.AbsoluteCross(rightParallelSegment);
            }
            else
            {
                // Without an extra board, the bottom board's outer face spans exactly between the
                // inner ends of the two side boards, and its inner face is cut on their inner
                // faces.
                sideBar2FNormal.P1 = leftParallelSegment.P2;
                sideBar2FNormal.P2 = rightParallelSegment.P1;
                sideBar2FParallel.P1 = leftParallelSegment.AbsoluteCross(sideBar2FParallel);
                sideBar2FParallel.P2 = rightParallelSegment.AbsoluteCross(sideBar2FParallel);
            }

            if (sideBar2FNormalLeft != null)
            {
                var sideBar2FNormalLeftS = GetGeometryByParallelLines(sideBar2FNormalLeft, sideBar2FNormalRight, material, h);
                carcaseObject3D.Children.Add(sideBar2FNormalLeftS);
            }

            var secondSideBar = GetGeometryByParallelLines(sideBar2FNormal, sideBar2FParallel, material, h);
            carcaseObject3D.Children.Add(secondSideBar);

            // Both plates use the material turned a quarter turn, and the turn is undone at the
            // end.
            material.TextureAllignment += Math.PI / 2;
            // The plate outline follows the boards' inner faces: the extra or bottom board, then
            // the second board's end, then the front corner sideBar3F.P2 (which is b1b2), then the
            // first board's start.
            var outerPath = new GeneralPath();
            if (sideBar2FNormalRight != null)
            {
                outerPath.MoveTo(sideBar2FNormalRight.P1);
                outerPath.LineTo(sideBar2FNormalRight.P2);
            }
            else
            {
                outerPath.MoveTo(sideBar2FParallel.P1);
            }

            outerPath.LineTo(sideBar2FParallel.P2);
            outerPath.LineTo(rightParallelSegment.P2);
            outerPath.LineTo(sideBar3F.P2);
            outerPath.LineTo(leftParallelSegment.P1);
            outerPath.ClosePath();

            var frameBackSide = GetGeometry(material, new Area(outerPath), BoardThickness);
            carcaseObject3D.Children.Add(frameBackSide);
            var frameFrontSide = GetGeometry(material, new Area(outerPath), BoardThickness);
            // The second plate is the same outline lifted to h minus BoardThickness, so both
            // plates stay within the height h.
            frameFrontSide.Transform = Matrix4D.BuildTranslation(0, 0, h - BoardThickness);
            frameFrontSide.CompileTransform();
            carcaseObject3D.Children.Add(frameFrontSide);
            material.TextureAllignment -= Math.PI / 2;
            return (carcaseObject3D, outerPath);
        }

        /// <summary>
        /// Подбирает способ построения формы по заданным параметрам.
        /// </summary>
        private FrameShape BuildShapeParametrs(bool isRight, double b, double t, double b1, double b2, double b3, double b4, double t1, double t2, double angle)
        {
            // Tries the ways of fixing the outline in a fixed order and returns the first that has
            // enough data; any length of 15 or less counts as not given.
            const double minLength = 15;
            // Both arm sides are known, so the outline is built directly.
            if (b1 > minLength && b2 > minLength)
            {
                return BuildShapeParametrs(isRight, angle, b1, b2, t1, t2, 0);
            }

            // Both far edges are known, so the outline is built from them.
            if (b3 > minLength && b4 > minLength)
            {
                return BuildShapeByB3B4(isRight, angle, b3, b4, t1, t2);
            }

            // For obtuse angles, b2 or b4 is paired with the width b or the depth t, and each
            // pairing needs that total to exceed the side.
            if (angle > 90)
            {
                if (b2 > minLength && b > b2)
                {
                    return BuildShapeByB2AndWidth(isRight, angle, b2, b, t1, t2);
                }

                if (b2 > minLength && t > t2)
                {
                    return BuildShapeByB2AndDepth(isRight, angle, b2, t, t1, t2);
                }

                if (b4 > minLength && b > b4)
                {
                    return BuildShapeByB4AndWidth(isRight, angle, b4, b, t1, t2);
                }

                if (b4 > minLength && t > t2)
                {
                    return BuildShapeByB4AndDepth(isRight, angle, b4, t, t1, t2);
                }
            }

            // The comparison is exact, so only an angle of precisely 90 takes this branch. A
            // missing side is the total minus an end edge: b1 of 800, b of 1000 and t1 of 300 give
            // b2 = 700.
            if (angle == 90)
            {
                if (b1 > minLength && b > t1)
                {
                    return BuildShapeParametrs(isRight, angle, b1, b - t1, t1, t2, 0);
                }

                if (b2 > minLength && t > t2)
                {
                    return BuildShapeParametrs(isRight, angle, t - t2, b2, t1, t2, 0);
                }

                if (b1 > minLength && b4 > t1)
                {
                    return BuildShapeParametrs(isRight, angle, b1, b4 - t1, t1, t2, 0);
                }

                if (b2 > minLength && b3 > t2)
                {
                    return BuildShapeParametrs(isRight, angle, b3 - t2, b2, t1, t2, 0);
                }
            }

            // For acute angles b3 is derived from the depth as t / cos(90 − a). With a = 60 and t
            // = 866, cos 30 ≈ 0.866 gives b3 ≈ 1000, and b4 becomes the larger of b4 and b.
            if (angle < 90)
            {
                if (b > minLength || b4 > minLength)
                {
                    if (t > t2)
                    {
                        b3 = t / Math.Cos((90 - angle) * Math.PI / 180);
                        return BuildShapeByB3B4(isRight, angle, b3, Math.Max(b4, b), t1, t2);
                    }
                }
            }

            // When nothing matched, both sides take the larger of b1 and b2 but at least 15, so
            // all-zero input yields sides of 15.
            b1 = Math.Max(Math.Max(b1, b2), minLength);
            b2 = b1;
            return BuildShapeParametrs(isRight, angle, b1, b2, t1, t2, 0);
        }

        /// <summary>
        /// Строит точки формы по сторонам b1 и b2, при необходимости со срезанным углом.
        /// </summary>
        private FrameShape BuildShapeParametrs(bool isRight, double angle, double b1, double b2, double t1, double t2, double chamfer = 0)
        {
            // Right-handed layout: b4t2 is the origin, and the end edge of length t2 runs along
            // the Y axis to b2t2. b2 then runs along +X to b1b2, b1 leaves b1b2 along dir to b1t1,
            // and t1 crosses along the normal to b3t1.
            if (isRight)
            {
                var b4t2 = Point2D.Zero;
                var b2t2 = new Point2D(0, t2);
                var b1b2 = new Point2D(b2, t2);
                // dir is −X turned by −a degrees, so at 90 degrees it is parallel to the Y axis.
                var dir = (-Vector2D.OrtX).Rotate(-angle * Math.PI / 180);
                var normal = dir.Normal();
                var b1t1 = b1b2 + b1 * dir;
                var b3t1 = b1t1 + t1 * normal;
                var baseLine = new Line2D(b4t2, Vector2D.OrtX);
                var innerLine = new Line2D(b3t1, -dir);
                // b3b4 is where the far edge, drawn through b3t1 against dir, meets the X axis.
                var b3b4 = innerLine.CalculateCrossPoint(baseLine);
                // For obtuse angles, b3b4 is merged into b4t2 when the crossing lies more than 1
                // beyond b3t1 or left of x = 1, which leaves a five-cornered outline.
                if (angle > 90)
                {
                    if (b3b4.X > b3t1.X + 1 || b3b4.X < b2t2.X + 1)
                    {
                        b3b4 = b4t2;
                    }
                }

                // The corner is where the lines of the two end edges meet. Example at 90 degrees
                // with b2 = 400, t2 = 500, b1 = 600: b1b2 is (400, 500), and the corner is 600
                // from b2t2 and 400 from b1t1.
                if (chamfer > 0)
                {
                    var corner = new Line2D(b2t2, b4t2).CalculateCrossPoint(new Line2D(b1t1, b3t1));
                    var cornerToB2t2 = corner.Distance(b2t2);
                    // If the corner is farther than chamfer from both points, each end edge is
                    // lengthened by chamfer (b2t2 along +Y, b1t1 away from b3t1) and b1b2 is
                    // recomputed where the shifted lines meet. Otherwise all three points collapse
                    // onto the corner.
                    if (corner.Distance(b1t1) > chamfer && cornerToB2t2 > chamfer)
                    {
                        b2t2 += chamfer * Vector2D.OrtY;
                        b1t1 -= chamfer * normal;
                        b1b2 = new Line2D(b2t2, Vector2D.OrtX).CalculateCrossPoint(new Line2D(b1t1, dir));
                    }
                    else
                    {
                        b1t1 = corner;
                        b1b2 = corner;
                        b2t2 = corner;
                    }
                }

                // Width and depth are the larger coordinates of the two far corners, and b3 and b4
                // are measured from the placed points.
                var width = Math.Max(b3t1.X, b3b4.X);
                var depth = Math.Max(b1t1.Y, b3t1.Y);
                var b3 = b3t1.Distance(b3b4);
                var b4 = b4t2.Distance(b3b4);
                var result = new FrameShape(width, depth, b1, b2, b3, b4, t1, t2, angle);
                result.SetPoints(b1b2, b1t1, b2t2, b3b4, b3t1, b4t2);
                return result;
            }
            else
            {
                // Mirrored layout: b1b2 is the origin, b2 runs along +X to b2t2, and the end edge
                // runs down to b4t2 at y = −t2. dir is +X turned by +a, and the normal has the
                // opposite sign to the right-handed branch.
                var b1b2 = Point2D.Zero;
                var b2t2 = new Point2D(b2, 0);
                var b4t2 = new Point2D(b2, -t2);
                var dir = Vector2D.OrtX.Rotate(angle * Math.PI / 180);
                var normal = -dir.Normal();
                var b1t1 = b1b2 + b1 * dir;
                var b3t1 = b1t1 + t1 * normal;
                var backLine = new Line2D(b4t2, -Vector2D.OrtX);
                var innerLine = new Line2D(b3t1, -dir);
                var b3b4 = innerLine.CalculateCrossPoint(backLine);
                // For obtuse angles, b3b4 is merged into b3t1 when the crossing lies more than 1
                // before b3t1 or more than 1 past b4t2 along X.
                if (angle > 90)
                {
                    if (b3t1.X > b3b4.X + 1 || b3b4.X > b4t2.X + 1)
                    {
                        b3b4 = b3t1;
                    }
                }

                // Width and depth are the extent of the bounding box of all six points.
                var points = new Point2DCollection { b1b2, b1t1, b3t1, b3b4, b4t2, b2t2 };
                var width = points.GetMaxX() - points.GetMinX();
                var depth = points.GetMaxY() - points.GetMinY();
                var b3 = b3t1.Distance(b3b4);
                var b4 = b4t2.Distance(b3b4);

                // The shift puts b4t2 at (width, 0) and b2t2 at (width, t2). When those two are
                // the rightmost points and b4t2 is the lowest, the box's lower-left corner lands
                // on the origin.
                var shift = new Vector2D(width - b2, t2);
                b1b2 += shift;
                b2t2 += shift;
                b1t1 += shift;
                b3t1 += shift;
                b4t2 += shift;
                b3b4 += shift;

                // The chamfer is applied after the shift, using the same rule as the right-handed
                // branch.
                if (chamfer > 0)
                {
                    var corner = new Line2D(b2t2, b4t2).CalculateCrossPoint(new Line2D(b1t1, b3t1));
                    var cornerToB2t2 = corner.Distance(b2t2);
                    if (corner.Distance(b1t1) > chamfer && cornerToB2t2 > chamfer)
                    {
                        b2t2 += chamfer * Vector2D.OrtY;
                        b1t1 -= chamfer * normal;
                        b1b2 = new Line2D(b2t2, Vector2D.OrtX).CalculateCrossPoint(new Line2D(b1t1, dir));
                    }
                    else
                    {
                        b1t1 = corner;
                        b1b2 = corner;
                        b2t2 = corner;
                    }
                }

                var result = new FrameShape(width, depth, b1, b2, b3, b4, t1, t2, angle);
                result.SetPoints(b1b2, b1t1, b2t2, b3b4, b3t1, b4t2);
                return result;
            }
        }

        /// <summary>
        /// Строит точки формы по сторонам b3 и b4.
        /// </summary>
        private FrameShape BuildShapeByB3B4(bool isRight, double angle, double b3, double b4, double t1, double t2)
        {
            // Right-handed layout: the end edge of length t2 runs along the Y axis from the
            // origin, and b4 runs along +X to b3b4. b3 then leaves b3b4 along dir to b3t1, and
            // b1t1 lies t1 across from b3t1.
            if (isRight)
            {
                var b4t2 = Point2D.Zero;
                var b3b4 = new Point2D(b4, 0);
                var b2t2 = new Point2D(0, t2);
                var dir = (-Vector2D.OrtX).Rotate(-angle * Math.PI / 180);
                var normal = -dir.Normal();
                var b3t1 = b3b4 + b3 * dir;
                var b1t1 = b3t1 + t1 * normal;
                // The corner is where the line of the end edge b3t1–b1t1 meets the Y axis. At 90
                // degrees with b4 = 600 and b3 = 1000, it is 600 from b3t1 and 1000 from b4t2, so
                // t1 ≥ 600 or t2 ≥ 1000 collapses the outline.
                var corner = new Line2D(b3t1, b1t1).CalculateCrossPoint(new Line2D(b4t2, b2t2));
                var cornerToB3t1 = corner.Distance(b3t1);
                var cornerToB4t2 = corner.Distance(b4t2);
                if (t1 >= cornerToB3t1 || t2 >= cornerToB4t2)
                {
                    // In the collapsed outline b1 and b2 are 0, t1 and t2 become the corner
                    // distances, and b1b2, b1t1 and b2t2 are all the corner.
                    var collapsed = new FrameShape(b3t1.X, corner.Y, 0, 0, b3, b4, cornerToB3t1, cornerToB4t2, angle);
                    collapsed.SetPoints(corner, corner, corner, b3b4, b3t1, b4t2);
                    return collapsed;
                }

                // Otherwise b1b2 is where the horizontal through b2t2 meets the line through b1t1
                // parallel to dir, and b1 and b2 are measured back from it.
                var frontLine = new Line2D(b2t2, Vector2D.OrtX);
                var innerLine = new Line2D(b1t1, -dir);
                var b1b2 = frontLine.CalculateCrossPoint(innerLine);
                var result = new FrameShape(b3t1.X, b1t1.Y, b1t1.Distance(b1b2), b2t2.Distance(b1b2), b3, b4, t1, t2, angle);
                result.SetPoints(b1b2, b1t1, b2t2, b3b4, b3t1, b4t2);
                return result;
            }
            else
            {
                // Mirrored layout: b3b4 is the origin, b4 runs along +X to b4t2, the end edge runs
                // up to b2t2, and dir is +X turned by +a.
                var b3b4 = Point2D.Zero;
                var b4t2 = new Point2D(b4, 0);
                var b2t2 = new Point2D(b4, t2);
                var dir = Vector2D.OrtX.Rotate(angle * Math.PI / 180);
                var normal = dir.Normal();
                var b3t1 = b3b4 + b3 * dir;
                var b1t1 = b3t1 + t1 * normal;
                var frontLine = new Line2D(b2t2, -Vector2D.OrtX);
                var innerLine = new Line2D(b1t1, -dir);
                var corner = new Line2D(b3t1, b1t1).CalculateCrossPoint(new Line2D(b4t2, b2t2));
                var cornerToB3t1 = corner.Distance(b3t1);
                var cornerToB4t2 = corner.Distance(b4t2);
                var b1b2 = Point2D.Zero;
                double b1 = 0;
                double b2 = 0;
                // Same collapse test as the right-handed branch, against the vertical through
                // b4t2; in the collapsed case b1 and b2 stay 0.
                if (t1 >= cornerToB3t1 || t2 >= cornerToB4t2)
                {
                    b2t2 = corner;
                    b1b2 = corner;
                    b1t1 = corner;
                    t1 = cornerToB3t1;
                    t2 = cornerToB4t2;
                }
                else
                {
                    b1b2 = innerLine.CalculateCrossPoint(frontLine);
                    b1 = b1t1.Distance(b1b2);
                    b2 = b2t2.Distance(b1b2);
                }

                // Width is the X span from b3t1 to b4t2 and depth is b1t1's Y value. The shift
                // moves b3t1 onto x = 0.
                var width = b4t2.X - b3t1.X;
                var depth = b1t1.Y;
                var shift = new Vector2D(width - b4, 0);
                b1b2 += shift;
                b2t2 += shift;
                b1t1 += shift;
                b3t1 += shift;
                b4t2 += shift;
                b3b4 += shift;

                var result = new FrameShape(width, depth, b1, b2, b3, b4, t1, t2, angle);
                result.SetPoints(b1b2, b1t1, b2t2, b3b4, b3t1, b4t2);
                return result;
            }
        }

        /// <summary>
        /// Вычисляет b1 по стороне b2 и ширине b.
        /// </summary>
        private FrameShape BuildShapeByB2AndWidth(bool isRight, double angle, double b2, double b, double t1, double t2)
        {
            // The line in direction a from (b − b2, t2) meets the Y axis after (b − b2)/|cos a|,
            // and t1 / tan(a − 90) is then subtracted. For b = 1000, b2 = 400, a = 135, t1 = 300:
            // 600 / 0.7071 ≈ 848.5, minus 300, gives b1 ≈ 548.5.
            var start = new Point2D(b - b2, t2);
            var dir = Vector2D.OrtX.Rotate(angle * Math.PI / 180);
            var cross = new Line2D(start, dir).CalculateCrossPoint(new Line2D(Point2D.Zero, Vector2D.OrtY));
            var shortening = t1 / Math.Tan((angle - 90) * Math.PI / 180);
            var b1 = start.Distance(cross) - shortening;
            return BuildShapeParametrs(isRight, angle, b1, b2, t1, t2, 0);
        }

        /// <summary>
        /// Вычисляет b3 по стороне b4 и ширине b.
        /// </summary>
        private FrameShape BuildShapeByB4AndWidth(bool isRight, double angle, double b4, double b, double t1, double t2)
        {
            // b3 is (b − b4)/|cos a| with no thickness correction: b = 1000, b4 = 400, a = 135
            // give b3 ≈ 848.5.
            var start = new Point2D(b - b4, 0);
            var dir = Vector2D.OrtX.Rotate(angle * Math.PI / 180);
            var cross = new Line2D(start, dir).CalculateCrossPoint(new Line2D(Point2D.Zero, Vector2D.OrtY));
            var b3 = start.Distance(cross);
            return BuildShapeByB3B4(isRight, angle, b3, b4, t1, t2);
        }

        /// <summary>
        /// Вычисляет b1 по стороне b2 и глубине t.
        /// </summary>
        private FrameShape BuildShapeByB2AndDepth(bool isRight, double angle, double b2, double t, double t1, double t2)
        {
            // b1 is (t − t2)/|sin a|: t = 1000, t2 = 500, a = 135 give b1 ≈ 707.1.
            var dir = Vector2D.OrtX.Rotate(angle * Math.PI / 180);
            var cross = new Line2D(Point2D.Zero, dir).CalculateCrossPoint(new Line2D(new Point2D(0, t - t2), Vector2D.OrtX));
            var b1 = Point2D.Zero.Distance(cross);
            return BuildShapeParametrs(isRight, angle, b1, b2, t1, t2, 0);
        }

        /// <summary>
        /// Вычисляет b1 по стороне b4 и глубине t.
        /// </summary>
        private FrameShape BuildShapeByB4AndDepth(bool isRight, double angle, double b4, double t, double t1, double t2)
        {
            // b1 is t/|sin a| − t1 / tan(180 − a), and the given b4 is passed in the b2 position.
            // For t = 1000, a = 135, t1 = 300: 1414.2 − 300 ≈ 1114.2.
            var dir = Vector2D.OrtX.Rotate(angle * Math.PI / 180);
            var cross = new Line2D(Point2D.Zero, dir).CalculateCrossPoint(new Line2D(new Point2D(0, t), Vector2D.OrtX));
            var shortening = t1 / Math.Tan((180 - angle) * Math.PI / 180);
            var b1 = Point2D.Zero.Distance(cross) - shortening;
            return BuildShapeParametrs(isRight, angle, b1, b4, t1, t2, 0);
        }

        /// <summary>
        /// In both layouts the six segments form one closed loop in the order back, right, bottom,
        /// top, front, left, each starting where the previous one ends.
        /// </summary>
        private (Segment2D backSegment, Segment2D rightSegment, Segment2D bottomSegment, Segment2D topSegment, Segment2D frontSegment, Segment2D leftSegment) GetFrameSegments(bool isRight, FrameShape frame)
        {
            var backSegment = isRight
                ? new Segment2D(frame.b2t2, frame.b4t2)
                : new Segment2D(frame.b1t1, frame.b3t1);

            var leftSegment = new Segment2D(frame.b1b2, isRight ? frame.b2t2 : frame.b1t1);
            var rightSegment = new Segment2D(isRight ? frame.b4t2 : frame.b3t1, frame.b3b4);

            var bottomSegment = new Segment2D(frame.b3b4, isRight ? frame.b3t1 : frame.b4t2);
            var topSegment = isRight
                ? new Segment2D(frame.b3t1, frame.b1t1)
                : new Segment2D(frame.b4t2, frame.b2t2);

            var frontSegment = new Segment2D(isRight ? frame.b1t1 : frame.b2t2, frame.b1b2);
            return (backSegment, rightSegment, bottomSegment, topSegment, frontSegment, leftSegment);
        }

        /// <summary>
        /// Corner points that a builder merged are skipped, so the closed path has no zero-length
        /// edges. The equality test is exact.
        /// </summary>
        private GeneralPath GetFramePath(bool isRight, FrameShape frame)
        {
            var resultPath = new GeneralPath();
            if (isRight)
            {
                resultPath.MoveTo(frame.b4t2);
                resultPath.LineTo(frame.b2t2);

                if (!frame.b2t2.Equals(frame.b1b2))
                {
                    resultPath.LineTo(frame.b1b2);
                    resultPath.LineTo(frame.b1t1);
                }

                resultPath.LineTo(frame.b3t1);
                if (!frame.b3b4.Equals(frame.b4t2))
                {
                    resultPath.LineTo(frame.b3b4);
                }
            }
            else
            {
                resultPath.MoveTo(frame.b4t2);
                if (!frame.b3b4.Equals(frame.b3t1))
                {
                    resultPath.LineTo(frame.b3b4);
                }

                resultPath.LineTo(frame.b3t1);
                resultPath.LineTo(frame.b1t1);

                if (!frame.b1t1.Equals(frame.b1b2))
                {
                    resultPath.LineTo(frame.b1b2);
                    resultPath.LineTo(frame.b2t2);
                }
            }

            resultPath.ClosePath();
            return resultPath;
        }

        /// <summary>
        /// No front is built when the type key's front appearance equals appWireCaseKey (20). A
        /// missing type key makes the comparison false, so a front is built. The returned list is
        /// always empty.
        /// </summary>
        private (List<TransformableObject3DPart> Parts, Object3D FrontObject3D) GetFrontObject3D(IDMObject idmObject, bool isRight, double thickness, FrameShape frame, double h)
        {
            var transformableParts = new List<TransformableObject3DPart>();
            var frontAppearanceTypeKey = idmObject.TypeKey?.TK_FRONT_APPEARANCE;
            const uint appWireCaseKey = 20;
            if (frontAppearanceTypeKey == appWireCaseKey) return (transformableParts, null);

            var material = IDMMaterialBuilder.Instance.GetFrontMaterialData(idmObject);
            var facadePath = BuildFrontFacadePath(isRight, frame, h);
            var frontObject3D = GetGeometry(material, new Area(facadePath), thickness);

            return (transformableParts, frontObject3D);
        }

        /// <summary>
        /// Takes the front and left segments that meet at b1b2 and shifts each by h along its own
        /// normal.
        /// </summary>
        private GeneralPath BuildFrontFacadePath(bool isRight, FrameShape frame, double h)
        {
            var b1b2 = new Segment2D(isRight ? frame.b1t1 : frame.b2t2, frame.b1b2);
            var b1t22 = new Segment2D(frame.b1b2, isRight ? frame.b2t2 : frame.b1t1);

            var b1b2_n = h * b1t22.Normal;
            var b1t1_n = h * b1b2.Normal;

            var b1b2_n_ = new Segment2D(b1t22.P1 + b1b2_n, b1t22.P2 + b1b2_n);
            var b1t1_n_ = new Segment2D(b1b2.P1 + b1t1_n, b1b2.P2 + b1t1_n);

            // The two shifted lines meet here, so the path runs out along both edges and back
            // through this point, forming a band of width h along both inner edges.
            var intersectionPoint = b1b2_n_.AbsoluteCross(b1t1_n_);

            var resultPath = new GeneralPath();
            resultPath.MoveTo(b1b2.P1);
            resultPath.LineTo(b1b2.P2);
            resultPath.LineTo(b1t22.P2);
            resultPath.LineTo(b1b2_n_.P2);
            resultPath.LineTo(intersectionPoint);
            resultPath.LineTo(b1t1_n_.P1);
            resultPath.ClosePath();
            return resultPath;
        }

        /// <summary>
        /// Extrudes the frame outline by h with front material, moves it by location within the
        /// plane, and adds it to resultObject; the list it returns is always new and empty.
        /// </summary>
        private List<TransformableObject3DPart> BuildInteriorCrossParts(
    IDMObject idmObject,
    bool isRight,
    Object3DGroup resultObject,
    FrameShape frame,
    double h,
    Vector2D location)
        {
            var material = IDMMaterialBuilder.Instance.GetFrontMaterialData(idmObject);
            var path = GetFramePath(isRight, frame);
            var part = GetGeometry(material, new Area(path), h);
            part.Transform = Matrix4D.BuildTranslation(location.X, location.Y, 0);
            part.CompileTransform();
            resultObject.Children.Add(part);
            return new List<TransformableObject3DPart>();
        }

        /// <summary>
        /// Строит параметры формы профиля.
        /// </summary>
        private FrameShape BuildShapeParametrs(IDMObject idmObject, bool isRight)
        {
            var b = GetShapeParameter(idmObject, "b");
            var t = GetShapeParameter(idmObject, "t");
            var b1 = GetShapeParameter(idmObject, "b1");
            var b2 = GetShapeParameter(idmObject, "b2");
            var b3 = GetShapeParameter(idmObject, "b3");
            var b4 = GetShapeParameter(idmObject, "b4");
            var t1 = GetShapeParameter(idmObject, "t1");
            var t2 = GetShapeParameter(idmObject, "t2");
            var angle = GetShapeParameter(idmObject, "a");
            // This branch applies to a drawer-box body or to any object whose parent is one. t1
            // becomes t1_v − t1 + BoardThickness, and t2 follows the same rule; t1_v and t2_v
            // default to 335 for OvenCabinet and 555 otherwise. For example, t2 = 600 with t2_v =
            // 555 gives BoardThickness − 45.
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.DrawerBoxBody || (idmObject.Parent != null && idmObject.Parent.TypeKeyClass == IDMTypeKeyClass.DrawerBoxBody))
            {
                var defaultV = idmObject.BaseType == IDMTypeKeys.OvenCabinet ? 335 : 555;
                var t2V = GetShapeParameter(idmObject, "t2_v", defaultV);
                var t1V = GetShapeParameter(idmObject, "t1_v", defaultV);

                var t2Old = t2;
                var t1Old = t1;

                t1 = t1V;
                t2 = t2V;

                t1 += -t1Old + BoardThickness;
                t2 += -t2Old + BoardThickness;
                // The outline is first built with the original thicknesses. Its far edges b3 and
                // b4 then become b1 and b2 of the returned outline, and the angle is read back
                // unchanged because every builder stores it as given.
                var frame = BuildShapeParametrs(isRight, b, t, b1, b2, b3, b4, t1Old, t2Old, angle);
                angle = frame.angle;
                b1 = frame.b3;
                b2 = frame.b4;
            }

            return BuildShapeParametrs(isRight, b, t, b1, b2, b3, b4, t1, t2, angle);
        }

        /// <summary>
        /// Возвращает виртуальную глубину шкафа.
        /// </summary>
        public override double GetVirtualDepth(IDMObject idmObject)
        {
            // Returns 0 when the profile lacks t2_v or the object has a parent; otherwise it
            // returns t2_v, defaulting to 335 for OvenCabinet and 555 otherwise.
            if (idmObject.BasicProfile == null || !idmObject.BasicProfile.ShapeParameters.ContainsKey("t2_v")) return 0;
            if (idmObject.Parent != null) return 0;
            var defaultT1V = idmObject.BaseType == IDMTypeKeys.OvenCabinet ? 335 : 555;
            return GetShapeParameter(idmObject, "t2_v", defaultT1V);
        }

        /// <summary>
        /// Строит столешницу.
        /// </summary>
        public override Object3D BuildWorktop(IDMObject idmWorktopObject)
        {
            var idmObject = idmWorktopObject as IDMWorktopObject;
            idmObject.RebuildBasicProfile();
            // Mirroring follows the parent when there is one, so the worktop uses the same layout
            // as the cabinet it belongs to.
            var isRight = IsRightShape(idmObject.Parent != null ? idmObject.Parent.CONSTRUCTION_ID : idmObject.CONSTRUCTION_ID);
            var parameters = BuildShapeParametrs(idmObject, isRight);

            // The outline is rebuilt with a chamfer of 45. Each end edge grows by 45 into the
            // inner corner, or the corner closes fully when it lies within 45 of b1t1 or b2t2.
            var thirdBar = 45;
            var p = BuildShapeParametrs(isRight, parameters.angle, parameters.b1, parameters.b2, parameters.t1, parameters.t2, thirdBar);
            var workNtop = GetFramePath(isRight, p);
            var group = new Object3DGroup();
            var h = GetWorktopHeight(idmObject);
            var wt = IDMMaterialBuilder.Instance.GetWorktopMaterialData(idmObject);

            // The parent's frame width b is passed to SetWorktopOffset.
            if (idmWorktopObject.Parent != null) SetWorktopOffset(idmWorktopObject.Parent, wt, parameters.b);
            group.Children.Add(GetGeometry(wt, new Area(workNtop), h));
            idmWorktopObject.SetGeometry(group);
            return group;
        }

        public override List<IDMPlinthObject.PlinthSideTypes> GetSupportedPlinthTypes(IDMObject idmObject)
        {
            // Either no plinth side is supported or exactly Left and Right are.
            var result = new List<IDMPlinthObject.PlinthSideTypes>();
            if (!IsPlinthSupported(idmObject)) return result;
            result.Add(IDMPlinthObject.PlinthSideTypes.Left);
            result.Add(IDMPlinthObject.PlinthSideTypes.Right);
            return result;
        }

        public override Object3D BuildPlinthBlind(IDMObject idmObjectPlinth)
        {
            var idmObject = idmObjectPlinth as IDMPlinthObject;
            var isRight = IsRightShape(idmObject.Parent != null ? idmObject.Parent.CONSTRUCTION_ID : idmObject.CONSTRUCTION_ID);
            var frame = BuildShapeParametrs(idmObject, isRight);
            var obj3D = new Object3DGroup();
            var t = BoardThickness;
            // The int cast truncates the plinth height to whole units.
            var plinseHeight = (int)IDMDatabaseBuilder.Instance.GetHeightOfPlinth(idmObjectPlinth);
            var mat = IDMMaterialBuilder.Instance.GetPlinthMaterialData(idmObject);

            Rectangle2D rect = null;
            GetFrameSegments(isRight, frame);

            if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left ||
              idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right)
            {
                // An inset outline with both end edges set to 48 plus BoardThickness is built from
                // b1 and b2. Its far edge gives the strip length: Left takes b4 in the
                // right-handed layout and b3 in the mirrored one, and Right takes the reverse.
                var offset = 48 + BoardThickness;
                var points = BuildShapeParametrs(isRight, 0, 0, frame.b1, frame.b2, 0, 0, offset, offset, frame.angle);
                if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left)
                {
                    // The strip is a rectangle at the origin, length by BoardThickness, later
                    // extruded to the plinth height.
                    rect = new Rectangle2D(0, 0, isRight ? points.b4 : points.b3, t);
                }
                else
                {
                    rect = new Rectangle2D(0, 0, isRight ? points.b3 : points.b4, t);
                }
            }

            // Any other side type leaves the group empty, and the empty group is still stored as
            // the geometry.
            if (rect != null)
            {
                var g = GetGeometry(mat, new Area(rect), plinseHeight);
                obj3D.Children.Add(g);
            }

            idmObjectPlinth.SetGeometry(obj3D);
            return obj3D;
        }

        public override AbstractConnector GetPlinthConnector(IDMPlinthObject idmObject)
        {
            var isRight = IsRightShape(idmObject.Parent != null ? idmObject.Parent.CONSTRUCTION_ID : idmObject.CONSTRUCTION_ID);
            var frame = BuildShapeParametrs(idmObject, isRight);
            var defaultConnector = new DefaultConnector();
            // Uses the same 48 plus BoardThickness inset as BuildPlinthBlind.
            var offset = 48 + BoardThickness;
            if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left)
            {
                if (isRight)
                {
                    // Left plinth in the right-handed layout: the connector sits on the Y axis at
                    // t2 − offset, and the height difference is added when b4t2 lies above b3t1.
                    var y = frame.t2 - offset;
                    if (frame.b4t2.Y > frame.b3t1.Y)
                    {
                        y += frame.b4t2.Y - frame.b3t1.Y;
                    }

                    defaultConnector.Location = new Point3D(0, y, 0);
                }
                else
                {
                    // In the mirrored layout, the connector sits offset along the end edge from
                    // b1t1 toward b3t1, with the same Y correction and a rotation of a − 180 (−90
                    // at 90 degrees).
                    var dir = new Vector2D(frame.b1t1, frame.b3t1);
                    dir.Normalize();
                    var p = frame.b1t1 + offset * dir;
                    if (frame.b4t2.Y > frame.b3t1.Y)
                    {
                        p += (frame.b4t2.Y - frame.b3t1.Y) * Vector2D.OrtY;
                    }

                    defaultConnector.Location = new Point3D(p, 0);
                    defaultConnector.RotationZ = frame.angle - 180;
                }
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right)
            {
                // Right plinth: the inset outline goes through the b1/b2 builder, which keeps t1
                // equal to offset, so y matches the Left case. x is the inset far edge b4,
                // measured from the origin in the right-handed layout or back from frame.b in the
                // mirrored one.
                var points = BuildShapeParametrs(isRight, 0, 0, frame.b1, frame.b2, 0, 0, offset, offset, frame.angle);
                var y = frame.t2 - points.t1;
                if (frame.b4t2.Y > frame.b3t1.Y)
                {
                    y += frame.b4t2.Y - frame.b3t1.Y;
                }

                var x = (isRight) ? points.b4 : frame.b - points.b4;
                defaultConnector.Location = new Point3D(x, y, 0);
                if (isRight)
                {
                    // Only the right-handed layout turns the connector, by 180 − a; the mirrored
                    // one keeps its default rotation.
                    defaultConnector.RotationZ = 180 - frame.angle;
                }
            }

            return defaultConnector;
        }

        /// <summary>
        /// Расчитывает BoundingBox левой или правой боковины
        /// </summary>
        public override BoundingBox GetBoundingBoxOfLeftOrRightSide(IDMObject idmObject, Matrix4D transform, bool right)
        {
            var isRight = IsRightShape(idmObject.CONSTRUCTION_ID);
            var frame = BuildShapeParametrs(idmObject, isRight);
            var h = GetShapeParameter(idmObject, "h");

            var thickness = BoardThickness;
            var mat = IDMMaterialBuilder.Instance.GetLeftRightSidesMaterialData();
            // Item4 is the top segment and Item1 the back segment, the same edges that
            // GetFramesObject3D builds its two side boards on.
            var frameSegments = GetFrameSegments(isRight, frame);
            // The slab is shifted w along the edge normal, and its second face lies thickness back
            // against the normal. Its solid therefore spans from 4 outside the edge to thickness −
            // 4 inside it.
            var w = 4; // сколько мм кантуем

            var segment = right ? frameSegments.Item4 : frameSegments.Item1;
            var wN = segment.Normal;
            var s1 = new Segment2D(segment.P1 + w * wN, segment.P2 + w * wN);
            var s2 = new Segment2D(s1.P1 - thickness * wN, s1.P2 - thickness * wN);
            var solid = GetGeometryByParallelLines(s1, s2, mat, h);

            // transform
            solid.CompileTransform();
            // The first CompileTransform bakes whatever transform the new solid already carries
            // before the given one is set and baked, so the box is computed in the coordinates of
            // transform.
            solid.Transform = transform;
            solid.CompileTransform();

            // AABB
            var box = solid.CalculateBoundingBox();

            return box;
        }
    }
}
