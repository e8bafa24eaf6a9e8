/*
 * Builds the 3D geometry for a cabinet whose plan is a quadrilateral: a straight back of width b
 * at y = 0 and a front whose depth is t at one end and t1 at the other. IsRightShape decides which
 * end gets which depth. Build either extrudes the whole outline (when IsIsland holds) or assembles
 * back, side, floor and top boards, then runs the front-division pipeline on the floor outline.
 * Worktop, plinth and ceiling-filler builders reuse the same outline, and their connectors place
 * the boards built in local frames. All dimensions are read through GetCarcaseThicknesses, and
 * neighbouring cabinets' GetCarcaseThicknessLeft/Right values are used to shorten side boards.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Connectors;
using JALNETIXObject = Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject;
using JALNETIXPlinthObject = Priteza.Datamodel.Priteza.Datamodel.IDM.IDMPlinthObject;
using JALNETIXWorktopObject = Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject;
using JALNETIXCeilingFiller = Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMCeilingFiller;
using JALNETIXRecessElementObject = Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMRecessElementObject;
using JALNETIXFrontDivisions = Priteza.Datamodel.Priteza.Datamodel.IDM.IDMFrontDivisions;
using JALNETIXTypeKeys = Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys;
using JALNETIXFrontCellTypes = Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMFrontCellTypes;
using JALNETIXVariationTypes = Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMVariationTypes;
using JALNETIXDatabaseBuilder = Priteza.Framework.DB.IDM.IDMDatabaseBuilder;
using JALNETIXCarcaseBasicShape = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape;
using JALNETIXFrontDivisionPart = Priteza.Framework.Sanitary.IDM.IDMFrontDivisionPart;
using JALNETIXGeometryBuilder = Priteza.Framework.Sanitary.IDM.IDMGeometryBuilder;
using JALNETIXMaterialBuilder = Priteza.Framework.Sanitary.IDM.IDMMaterialBuilder;
using JALNETIXMaterialData = Priteza.Framework.Sanitary.IDM.IDMMaterialData;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using GalmeRel;
using Priteza.Utils;

namespace Priteza.Framework.Sanitary.IDM
{
    public class IDMCarcaseShapeN2 : JALNETIXCarcaseBasicShape
    {
        /// <summary>
        /// Produces the carcase geometry and writes both it and the list of movable front parts
        /// back onto the object before returning it, on both the island and the regular path.
        /// </summary>
        public override Object3D Build(JALNETIXObject jalnetixObject)
        {
            // The tuple is unpacked by position: T receives "t", B receives "b", H receives "t1"
            // and D receives "t_v". The renaming below therefore gives passT = b (width), passB =
            // t, passD = t1 and passC = t_v. Example: b 800, t 500, t1 300, t_v 0 gives passT 800,
            // passB 500, passD 300, passC 0.
            var (T, B, H, D) = GetCarcaseThicknesses(jalnetixObject);
            var H_T = B;
            var H_B = T;

            // Extrusion height for every board and for the island body, and also an input to
            // IsIsland.
            double carcaseHeight = GetShapeParameter(jalnetixObject, "h", -1);
            var passT = H_T;
            var passB = H_B;
            var passD = H;
            var passC = D;
            // True puts depth passB (t) at x = 0 and passD (t1) at x = passT; false swaps them.
            // Every outline and front line below follows this rule.
            var hRight = IsRightShape(jalnetixObject.CONSTRUCTION_ID);
            var carcaseMaterial = JALNETIXMaterialBuilder.Instance.GetCarcaseMaterialData(jalnetixObject);

            // Rotated carcase: a single frontal wall only, without front divisions.
            if (IsIsland(jalnetixObject, carcaseHeight))
            {
                // The arguments land in differently named parameters: width passT becomes the
                // helper's passB and depth t becomes its passH. The whole plan is then extruded to
                // full height as one body.
                var rotatedFontalPath = BuildRotatedFrontalPath(hRight, passT, passB, passD);
                var rotatedFontalObject = BuildPathGeometry(carcaseMaterial, rotatedFontalPath, carcaseHeight);

                var rotatedGroup = new Object3DGroup();
                rotatedGroup.Children.Add(rotatedFontalObject);

                // An empty but non-null parts list is stored, so nothing on an island carcase is
                // movable.
                jalnetixObject.SetTransformableParts(new List<TransformableObject3DPart>());
                jalnetixObject.SetGeometry(rotatedGroup);
                return rotatedGroup;
            }

            // Starts empty, so a carcase without front divisions still stores a non-null list.
            List<TransformableObject3DPart> transformableParts = new List<TransformableObject3DPart>();
            // Returns the board group plus the floor outline, already shifted by passC. Drawer
            // bodies, shelves and partitions later reuse that outline as their shape.
            var (objectLeftToRight, fontalPath) = BuildObjectLeftToRight(hRight, passT, passB, carcaseHeight, passD, passC, carcaseMaterial);

            // A null result skips all front work, and the fixed boards alone become the geometry.
            var fronDivisions = GetObjectFrontDivisions(jalnetixObject, passT, carcaseHeight);

            if (fronDivisions != null)
            {
                // Front line of the plan shifted by passC, from the x = 0 depth to the x = passT
                // depth. Example with hRight and passC 0: (0, 500) to (800, 300).
                var segment = new Segment2D(
                    new Point2D(0, passC + (hRight ? passB : passD)),
                    new Point2D(passT, passC + (hRight ? passD : passB))
                );

                // Replaces the empty list with the parts returned by applyDoor at the end of the
                // pipeline.
                transformableParts = GetWardrobeFrontDivisions(
                    jalnetixObject, fronDivisions,
                    objectLeftToRight, carcaseMaterial,
                    segment,
                    passT, passB, passD,
                    fontalPath,
                    carcaseHeight
                );
            }

            // The parts list is stored first, then the board group, just as on the island path.
            jalnetixObject.SetTransformableParts(transformableParts);
            jalnetixObject.SetGeometry(objectLeftToRight);

            return objectLeftToRight;
        }

        /// <summary>
        /// Lays the plan in the XY plane with the back at y = 0 and extrudes each board along Z.
        /// The side boards run the full depth at x = 0 and x = passT, while the back board fits
        /// between them. Floor and top fill the space enclosed by back, sides and front line.
        /// Returns the group and the floor outline, which is shifted by passC only when passC is
        /// positive.
        /// </summary>
        private (Object3DGroup objectLeftToRight, GeneralPath fontalPath) BuildObjectLeftToRight(bool hRight, double passT, double passB, double carcaseHeight, double passD, double passC, JALNETIXMaterialData carcaseMaterial)
        {
            var objectLeftToRight = new Object3DGroup();

            // The back board starts one board in from the left and spans passT - 2 *
            // BoardThickness. For example, width 800 with a board thickness of 18 gives 764.
            var looseSegment = new Segment2D(new Point2D(BoardThickness, 0), new Vector2D(passT - 2 * BoardThickness, 0));

            var thicknessVector = BoardThickness * Vector2D.OrtY;
            // The inner face of the back board, one thickness toward the front. Its ends become
            // the back corners of the floor outline.
            var s = new Segment2D(looseSegment.P1 + thicknessVector, looseSegment.P2 + thicknessVector);
            var loosePlateGeometry = GetGeometryByParallelLines(looseSegment, s, carcaseMaterial, carcaseHeight);
            objectLeftToRight.Children.Add(loosePlateGeometry);

            // OD
            var sX = hRight ? passB : passD;
            var sY = hRight ? passD : passB;
            // Front line without passC: depth sX at x = 0 and sY at x = passT, so it slopes
            // whenever t and t1 differ.
            var bottomOffsetSegment = new Segment2D(new Point2D(0, sX), new Point2D(passT, sY));

            // OD_1 equals second half of OD
            var odSecondHalf = new Segment2D(bottomOffsetSegment.P1, Point2D.Zero);

            // 1. konstrukce axonometric

            var odFirstHalf = new Line2D(looseSegment.P1, Vector2D.OrtY);
            // Point where the left side's inner face (x = BoardThickness) meets the front line.
            // For a front from (0, 500) to (800, 300) and thickness 18: y = 500 - 200 * 18 / 800 =
            // 495.5.
            var tIntersection = odFirstHalf.CalculateCrossPoint(new Line2D(bottomOffsetSegment.P1, bottomOffsetSegment.P2));

            var firstHalf = new Segment2D(tIntersection, looseSegment.P1);
            // Left side board between the outer edge on x = 0 and the inner edge on x =
            // BoardThickness. Both edges are given front end first.
            var firstHalfPlate = GetGeometryByParallelLines(odSecondHalf, firstHalf, carcaseMaterial, carcaseHeight);
            objectLeftToRight.Children.Add(firstHalfPlate);

            var odSecondHalfLine = new Line2D(looseSegment.P2, Vector2D.OrtY);
            // The same construction on the right: the inner face at x = passT - BoardThickness
            // meets the front line. With the numbers above this gives x = 782, y = 304.5.
            var tIntersection2 = odSecondHalfLine.CalculateCrossPoint(new Line2D(bottomOffsetSegment.P1, bottomOffsetSegment.P2));

            var secondHalf = new Segment2D(looseSegment.P2, tIntersection2);

            // Right side board between the outer edge on x = passT and the inner edge. Both edges
            // are given back end first, unlike the left board.
            var secondHalfPlate = GetGeometryByParallelLines(new Segment2D(new Point2D(passT, 0), bottomOffsetSegment.P2), secondHalf, carcaseMaterial, carcaseHeight);
            objectLeftToRight.Children.Add(secondHalfPlate);

            // Floor and top use a second material data object, taken from Copy, whose texture
            // alignment is turned a quarter turn (PI / 2).
            var carcaseMaterialObverseSide = carcaseMaterial.Copy();
            carcaseMaterialObverseSide.TextureAllignment += Math.PI / 2;

            // result fontal path
            var fontalPath = new GeneralPath();
            // Floor outline: the back corners lie on the back board's inner face, and the front
            // corners lie where the side inner faces meet the front line.
            fontalPath.MoveTo(s.P1);
            fontalPath.LineTo(s.P2);
            fontalPath.LineTo(tIntersection2);
            fontalPath.LineTo(tIntersection);
            fontalPath.ClosePath();


            // Floor board: the outline extruded by one board thickness from z = 0.
            var loosePlateGeometryObverseSideWithDoors = BuildPathGeometry(
                carcaseMaterialObverseSide,
                fontalPath,
                BoardThickness);
            objectLeftToRight.Children.Add(loosePlateGeometryObverseSideWithDoors);

            var loosePlateGeometryReverseSide = BuildPathGeometry(
                carcaseMaterialObverseSide,
                fontalPath,
                BoardThickness);

            // Top board: the same outline lifted so its upper face reaches carcaseHeight. Height
            // 720 with thickness 18 puts it between z = 702 and 720.
            loosePlateGeometryReverseSide.Transform = Matrix4D.BuildTranslation(0, 0, carcaseHeight - BoardThickness);
            loosePlateGeometryReverseSide.CompileTransform();
            objectLeftToRight.Children.Add(loosePlateGeometryReverseSide);

            // AddVirtualBox runs before fontalPath is shifted by passC, so the geometry and
            // the returned path use different y origins when passC > 0.
            AddVirtualBox(objectLeftToRight, passC, passT, carcaseHeight, 0);

            // Only a positive passC moves the outline along +Y; zero or a negative value leaves it
            // in the unshifted frame.
            if (passC > 0)
            {
                fontalPath = fontalPath.CreateTransformedPath(AffineTransform.GetTranslateInstance(0, passC));
            }

            return (objectLeftToRight, fontalPath);
        }

        /// <summary>
        /// Returns the whole plan as one closed quadrilateral. It runs from the origin along the
        /// back to (passB, 0), up the x = passB side, then along the front back to x = 0. With
        /// hRight the x = passB side reaches passD and the x = 0 side reaches passH; otherwise the
        /// two depths swap. Example: passB 800, passH 500, passD 300 with hRight gives (0,0),
        /// (800,0), (800,300), (0,500).
        /// </summary>
        private GeneralPath BuildRotatedFrontalPath(bool hRight, double passB, double passH, double passD)
        {
            var corner = new GeneralPath();
            corner.MoveTo(Point2D.Zero);
            corner.LineTo(new Point2D(passB, 0));

            if (hRight)
            {
                corner.LineTo(new Point2D(passB, passD));
                corner.LineTo(new Point2D(0, passH));
            }
            else
            {
                corner.LineTo(new Point2D(passB, passH));
                corner.LineTo(new Point2D(0, passD));
            }

            corner.ClosePath();
            return corner;
        }

        /// <summary>
        /// Runs the front-division steps in a fixed order. BuildFrontGeometry creates the parts
        /// list, and every later step reads or extends it: hinges and handles, handle re-placement,
        /// carcase depth, drawer bodies, shelves, partitions, and finally applyDoor, which returns
        /// the movable parts.
        /// </summary>
        private List<TransformableObject3DPart> GetWardrobeFrontDivisions(
            JALNETIXObject jalnetixObject, JALNETIXFrontDivisions fronDivisions,
            Object3DGroup objectLeftToRight, JALNETIXMaterialData carcaseMaterial,
            Segment2D sX, double passT, double passB, double passD, GeneralPath corner, double carcaseHeight)
        {
            // Unpacked by position: bottomSegment is GetQZO's projection on the front line,
            // zCutSegment its cropped offset segment, and tOS its uncropped offset segment between
            // x = 0 and x = passT.
            var (bottomSegment, zCutSegment, tOS) = GetQZO(sX, passT, BoardThickness);

            // Front panels are placed along the projected segment, using its length, start point
            // and unit direction, so they follow the sloped front.
            var partsList = BuildFrontGeometry(
                jalnetixObject,
                fronDivisions, carcaseHeight,
                bottomSegment.Length, bottomSegment.P1,
                bottomSegment.GetNormalizedVector(),
                BoardThickness
            );

            BuildFDHingesAndHandlesPosition(partsList, jalnetixObject);

            // Handles are rebuilt against the uncropped offset line, which lies one board
            // thickness off the front line.
            FrontDivisionsAdjustHandlesPosition(partsList, jalnetixObject, tOS);

            // The depth passed is the shallower side depth minus one board, e.g. min(500, 300) -
            // 18 = 282.
            AssignCarcase(partsList, BoardThickness, Math.Min(passB, passD) - BoardThickness, false);

            // Drawer bodies take the shifted floor outline as their shape.
            BuildDrawerCarcasesFromShape(partsList, corner);

            // Turns the texture of the material instance received from Build; the shelves and
            // partitions built next use this alignment.
            carcaseMaterial.TextureAllignment += Math.PI / 2;

            // The floor outline is passed for both shape arguments.
            BuildFrontShelves(partsList, jalnetixObject, carcaseMaterial, BoardThickness, corner, corner);

            BuildPartitionsGeometry(partsList, jalnetixObject, carcaseMaterial, passT, passB, corner, Point2D.Zero);

            // The fixed 155° angle is passed to the drawing of the front division parts. Its
            // meaning is defined in applyDoor.
            return applyDoor(partsList, jalnetixObject, objectLeftToRight, new Vector2D(0, passD), 155 * Math.PI / 180);
        }

        /// <summary>
        /// Offsets the front line by thickness along the negated normal of sX and crops it to the
        /// carcase width. The offset line is cut by the verticals x = 0 and x = passT. Each
        /// crossing is then replaced by the offset line's own end point when that end lies further
        /// inward along sX's direction. Returns the cropped ends projected back onto sX, then the
        /// cropped segment, then the uncropped one.
        /// </summary>
        private (Segment2D bottomSegment, Segment2D zCutSegment, Segment2D tOS) GetQZO(Segment2D sX, double passT, double thickness)
        {
            var perp = sX.GetNormalizedVector();
            var normal = -sX.Normal;
            var line = new Line2D(sX.P1 + thickness * normal, sX.P2 + thickness * normal);
            var originLeft = line.CalculateCrossPoint(new Line2D(Point2D.Zero, Vector2D.OrtY));
            var originRight = line.CalculateCrossPoint(new Line2D(new Point2D(passT, 0), Vector2D.OrtY));

            // Captured before cropping, so it always spans both verticals.
            var m2 = new Segment2D(originLeft, originRight);

            // A positive dot product means the offset line's start lies ahead of the left crossing
            // along sX, so the start becomes the left end.
            if (new Vector2D(originLeft, line.GetP1()) * perp > 0)
                originLeft = line.GetP1();
            // A negative dot product means the offset line's end lies before the right crossing,
            // so the end becomes the right end.
            if (new Vector2D(originRight, line.GetP2()) * perp < 0)
                originRight = line.GetP2();

            var obverseSegment = new Segment2D(originLeft, originRight);

            // Projecting the cropped ends onto sX gives the stretch of front line facing the
            // cropped inner segment.
            var tA = sX.Project(originLeft);
            var tB = sX.Project(originRight);
            var tOS = new Segment2D(tA, tB);

            // The tuple order is the projected segment, then the cropped segment, then the
            // uncropped m2, which does not follow the local names.
            return (tOS, obverseSegment, m2);
        }

        /// <summary>
        /// For each front cell item of the two drawer-with-carcase types, extrudes the given
        /// outline by half a board thickness using the inner material. The body is placed at one
        /// board above the cell's current position and shifted along X by the item's horizontal
        /// shift. All other items are left unchanged.
        /// </summary>
        private void BuildDrawerCarcasesFromShape(List<JALNETIXFrontDivisionPart> parts, Shape objectShape)
        {
            foreach (var jalneTixDivisionPart in parts)
            {
                foreach (var drawerCarcaseItem in jalneTixDivisionPart.GetFrontCellItems())
                {
                    if (drawerCarcaseItem.FrontCell.FrontCellType == JALNETIXFrontCellTypes.Drawer_CarcaseWithCarcaseSlim ||
                        drawerCarcaseItem.FrontCell.FrontCellType == JALNETIXFrontCellTypes.Drawer_CarcaseWithCarcaseFull)
                    {
                        // GetGeometry is called once per matching item, and each result is
                        // assigned to that item only.
                        var drawerCarcase = GetGeometry(
                            JALNETIXMaterialBuilder.Instance.GetInnerMaterialData(),
                            new Area(objectShape), BoardThickness / 2);

                        // Example: cell position 300, thickness 18 and shift 0 place the body at z
                        // = 318.
                        drawerCarcase.Transform = Matrix4D.BuildTranslation(drawerCarcaseItem.HorizontalShift, 0, drawerCarcaseItem.CurrentCellPosition + BoardThickness);
                        drawerCarcase.CompileTransform();

                        drawerCarcaseItem.DrawerCarcase = drawerCarcase;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds handle geometry for every front cell item against the infinite line through
        /// dividerLine. An item's HandlePositionID overrides the front cell's HANDLE_POSITION_1,
        /// while the orientation always comes from HANDLE_ORIENTATION_1. When HandlesBuilder
        /// returns null, the item keeps the HandleGeometry it already had.
        /// </summary>
        protected void FrontDivisionsAdjustHandlesPosition(List<JALNETIXFrontDivisionPart> parts, JALNETIXObject jalnetixObject,
            Segment2D dividerLine)
        {
            foreach (var jalneTixFrontDivisionPart in parts)
            {
                foreach (var item in jalneTixFrontDivisionPart.GetFrontCellItems())
                {
                    // Rebuilt for each item, but it depends only on dividerLine.
                    var dividerLineAsLine = new Line2D(dividerLine.P1, dividerLine.P2);

                    var handlePositionType = item.FrontCell.HANDLE_POSITION_1;
                    if (item.HandlePositionID.HasValue)
                    {
                        handlePositionType = item.HandlePositionID.Value;
                    }

                    var handleGeometry = HandlesBuilder(jalnetixObject, item.FrontCell,
                        handlePositionType,
                        item.FrontCell.HANDLE_ORIENTATION_1,
                        dividerLineAsLine,
                        item.Height, item.CurrentCellPosition);

                    if (handleGeometry != null)
                    {
                        item.HandleGeometry = handleGeometry;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the worktop slab from the plan outline, with both side depths grown by 45 plus
        /// t_v. The slab is taken from the worktop's own sink, from a neighbour's sink, or from a
        /// plain extrusion, checked in that order. Only the plain extrusion stores geometry here.
        /// </summary>
        public override Object3D BuildWorktop(JALNETIXObject jalnetixObject)
        {
            var worktop = jalnetixObject as JALNETIXWorktopObject;
            worktop.RebuildBasicProfile();

            // The parent cabinet is read when there is one. Otherwise the worktop object itself
            // is used.
            var parent = (worktop as JALNETIXObject).Parent ?? jalnetixObject;

            // Dimensions are read from the parent cabinet, or from the worktop itself when it has
            // no parent.
            var (passT_min, passB_max, passT1_max, carcaseAdditionalThickness) = GetCarcaseThicknesses(parent);
            // passB_max holds "b" and passT_min holds "t", so T is the width and T1, T2 are
            // depths. Each value falls back to the worktop's own parameter when the value read is
            // not positive.
            var T = passB_max > 0 ? passB_max : GetShapeParameter(worktop, "b", -1);
            var T1 = passT_min > 0 ? passT_min : GetShapeParameter(worktop, "t", -1);
            var T2 = passT1_max > 0 ? passT1_max : GetShapeParameter(worktop, "t1", -1);

            // Handedness comes from the parent when there is one.
            var hRight = IsRightShape(worktop.Parent != null ? worktop.Parent.CONSTRUCTION_ID : worktop.CONSTRUCTION_ID);

            // Extra depth added to both sides of the outline. t_v is read only when
            // IsBaseOrWallCabinet holds for the object read, and is 0 otherwise. Example: T 800,
            // T1 500, T2 300, t_v 20 gives hDif 65 and depths 565 and 365.
            var hDif = 45 + carcaseAdditionalThickness;

            // Width T goes to the helper's passB, and the grown depths go to passH and passD.
            var carcaseShape = BuildRotatedFrontalPath(hRight, T, T1 + hDif, T2 + hDif);

            var carcaseGroup = new Object3DGroup();

            // The worktop height is the slab's extrusion thickness.
            var heightObrice = JALNETIXCarcaseBasicShape.GetWorktopHeight(worktop);
            // Base-cabinet neighbours are looked up with both flag values, and each neighbour's
            // worktop is fetched with the opposite flag. Any of them may be null, which is why
            // every access below is null-conditional.
            var siblingCabinet = worktop?.Parent?.GetConnectedCabinet(JALNETIXTypeKeys.BaseCabinet, true);
            var siblingWorktop = siblingCabinet == null ? null : JALNETIXDatabaseBuilder.GetWorktop(siblingCabinet, false);
            var siblingCabinetLeft = worktop?.Parent?.GetConnectedCabinet(JALNETIXTypeKeys.BaseCabinet, false);
            var siblingWorktopLeft = siblingCabinetLeft == null ? null : JALNETIXDatabaseBuilder.GetWorktop(siblingCabinetLeft, true);

            // sink section
            if (worktop.SinkObject != null)
            {
                // 1. FROM ITSELF
                ExtrudeWorktopWithSink(worktop.SinkObject, worktop, carcaseShape, null, heightObrice, carcaseGroup);
                // The sink branches return without calling SetGeometry here. ExtrudeWorktopWithSink
                // receives the group to fill.
                return carcaseGroup;
            }
            else if (siblingWorktop?.SinkObject != null || siblingWorktopLeft?.SinkObject != null)
            {
                // 2. FROM OTHER WORKTOP:
                var sinkObject = (siblingWorktop?.SinkObject ?? siblingWorktopLeft?.SinkObject);
                // When both neighbours have a sink, the true-flag neighbour's sink is used. Its
                // connector is then moved along X by the offset below.
                var sinkConnector = JALNETIXGeometryBuilder.Instance.GetSinkConnector(sinkObject);

                // The offset is minus the true-flag neighbour's width when the sink is there,
                // otherwise this worktop's own width T. Example: neighbour width 600 gives -600; a
                // sink on the other neighbour with T 800 gives +800.
                double offset = siblingWorktop?.SinkObject != null ? -siblingCabinet.Width : T;

                sinkConnector.Location += offset * Vector3D.OrtX;

                // Unlike the own-sink case, the moved connector is passed in place of null.
                ExtrudeWorktopWithSink(sinkObject, worktop, carcaseShape, sinkConnector, heightObrice, carcaseGroup);
                return carcaseGroup;
            }

            // Plain path: SetWorktopOffset runs only when a parent exists, and it runs before the
            // material's texture values are read below.
            var material = JALNETIXMaterialBuilder.Instance.GetWorktopMaterialData(worktop);
            if (jalnetixObject.Parent != null)
                SetWorktopOffset(jalnetixObject.Parent, material, worktop);

            // The X texture offset passed is minus half of the material's TextureOffset, e.g. 100
            // gives -50.
            var carcaseGeom = GetGeometry(material.Material, new Area(carcaseShape), heightObrice, material.TextureAllignment, material.TextureHeight, material.TextureWidth, -material.TextureOffset / 2, 0, 0, new Vector3D());

            carcaseGroup.Children.Add(carcaseGeom);
            jalnetixObject.SetGeometry(carcaseGroup);

            return carcaseGroup;
        }

        /// <summary>
        /// Depth of the x = 0 end including t_v: t + t_v for a right shape, t1 + t_v otherwise.
        /// Dimensions come from the object itself, but handedness comes from its parent when it has
        /// one. Example: t 500, t1 300, t_v 20, right shape gives 520. Plinth and filler code
        /// compare neighbours' values against their own depths.
        /// </summary>
        public override double GetCarcaseThicknessLeft(JALNETIXObject jalnetixObject)
        {
            var (passT_min, passB_max, passT1_max, mH_A) = GetCarcaseThicknesses(jalnetixObject);
            var passT = passT_min;
            var passT1 = passT1_max;
            var mH = mH_A;

            var H_rozmer = passT + mH;
            var H2 = mH + passT1;

            var hRight = IsRightShape(jalnetixObject.Parent != null ? jalnetixObject.Parent.CONSTRUCTION_ID : jalnetixObject.CONSTRUCTION_ID);

            return hRight ? H_rozmer : H2;
        }

        /// <summary>
        /// Mirror of the left value: t1 + t_v for a right shape, t + t_v otherwise; with the
        /// numbers above this gives 320.
        /// </summary>
        public override double GetCarcaseThicknessRight(JALNETIXObject jalnetixObject)
        {
            var (passT_min, passB_max, passT1_max, mH_A) = GetCarcaseThicknesses(jalnetixObject);
            var passT = passT_min;
            var passT1 = passT1_max;
            var mH = mH_A;

            var H_rozmer = passT + mH;
            var H2 = mH + passT1;

            var hRight = IsRightShape(jalnetixObject.Parent != null ? jalnetixObject.Parent.CONSTRUCTION_ID : jalnetixObject.CONSTRUCTION_ID);

            return hRight ? H2 : H_rozmer;
        }

        /// <summary>
        /// Builds a temporary side board at the requested end, one board thickness wide and h high,
        /// nudges it by a fixed 4, applies the caller's transform and returns the box of the
        /// result. Dimensions are read straight from the shape parameters, so t_v is not included.
        /// </summary>
        public override BoundingBox GetBoundingBoxOfLeftOrRightSide(JALNETIXObject jalnetixObject, Matrix4D transform, bool right)
        {
            var T = GetShapeParameter(jalnetixObject, "b", -1);
            var T1 = GetShapeParameter(jalnetixObject, "t", -1);
            var H = GetShapeParameter(jalnetixObject, "h", -1);
            var T2 = GetShapeParameter(jalnetixObject, "t1", -1);

            var hRight = IsRightShape(jalnetixObject.CONSTRUCTION_ID);
            var osovaSirka = BoardThickness;
            var sideMaterial = JALNETIXMaterialBuilder.Instance.GetLeftRightSidesMaterialData();

            Segment2D s1, s2;
            Vector2D temp;
            var offset = 4;
            if (right)
            {
                // The right end at x = T has depth t1 for a right shape and t otherwise, matching
                // the carcase outline.
                var zrizKonst = hRight ? T2 : T1;

                s1 = new Segment2D(new Point2D(T, 0), new Point2D(T, zrizKonst));
                s2 = new Segment2D(new Point2D(T - osovaSirka, 0), new Point2D(T - osovaSirka, zrizKonst));

                // The right board is nudged along +Y, while the left one is nudged along -X.
                temp = new Vector2D(0, offset);
            }
            else
            {
                // The left end at x = 0 has depth t for a right shape and t1 otherwise.
                var zrizKonst = hRight ? T1 : T2;

                s1 = new Segment2D(new Point2D(0, zrizKonst), Point2D.Zero);
                s2 = new Segment2D(new Point2D(osovaSirka, zrizKonst), new Point2D(osovaSirka, 0));

                temp = new Vector2D(-offset, 0);
            }

            // Extruded to height H between the outer and inner edges; the board is used only for
            // its bounding box.
            var l = GetGeometryByParallelLines(s1, s2, sideMaterial, H);
            // The nudge is set and compiled first, then the caller's transform is set and
            // compiled.
            l.Transform = Matrix4D.BuildTranslation(temp.X, temp.Y, 0);
            l.CompileTransform();

            l.Transform = transform;
            l.CompileTransform();

            return l.CalculateBoundingBox();
        }

        /// <summary>
        /// Builds the plinth board for one of three side types from the parent's dimensions, with
        /// depths including t_v and reduced by a fixed 48. The oblique types give a straight side
        /// board, shortened against a connected base cabinet's side depth. The default type gives a
        /// front board matching the sloped front. Boards are laid in a local frame that
        /// GetPlinthConnector positions, and any other side type yields an empty group.
        /// </summary>
        public override Object3D BuildPlinthBlind(JALNETIXObject jalnetixObjectPlinth)
        {
            var plinthObject = jalnetixObjectPlinth as JALNETIXPlinthObject;

            // passT is the width b; passT1 and passT2 are t and t1, each plus t_v.
            var (passT_min, passB_max, passT1_max, A_3) = GetCarcaseThicknesses(plinthObject.Parent);
            var passT = passB_max;
            var passT1 = passT_min + A_3;
            var passT2 = passT1_max + A_3;

            var hRight = IsRightShape(plinthObject.Parent != null ? plinthObject.Parent.CONSTRUCTION_ID : plinthObject.CONSTRUCTION_ID);

            var group = new Object3DGroup();

            //Just to be similar to other objects
            var offset = BoardThickness;

            // The plinth height is truncated to an int, e.g. 99.6 becomes 99.
            var height = (int)JALNETIXDatabaseBuilder.Instance.GetHeightOfPlinth(jalnetixObjectPlinth);

            var material = JALNETIXMaterialBuilder.Instance.GetPlinthMaterialData(plinthObject);
            Rectangle2D r = null;

            // End points of the plinth's front line at x = passT and x = 0, each 48 below the side
            // depth, with the depths assigned by hRight as in the carcase outline.
            var left = hRight ? new Point2D(passT, passT2 - 48) : new Point2D(passT, passT1 - 48);
            var right = hRight ? new Point2D(0, passT1 - 48) : new Point2D(0, passT2 - 48);

            // v1 is the unit direction from left to right along that line. tN, its negated normal,
            // steps one board thickness off the line.
            var v1 = new Vector2D(left, right);
            v1.Normalize();

            var tN = -v1.Normal();

            {
                if (plinthObject.PlinthSideType == JALNETIXPlinthObject.PlinthSideTypes.PlinthObblique)
                {
                    if (hRight)
                    {
                        // Default length is passT2 - 48. A false-flag neighbour whose left
                        // thickness is below passT2 shortens the board to the difference plus one
                        // board, e.g. 565 - 400 + 18 = 183.
                        var height1 = passT2 - 48;

                        var sibling = plinthObject.Parent.GetConnectedCabinet(JALNETIXTypeKeys.BaseCabinet, false);

                        if (sibling != null)
                        {
                            var sibling_thickness = sibling.GetCarcaseThicknessLeft();
                            if (sibling_thickness < passT2)
                            {
                                height1 = passT2 - sibling_thickness + offset;
                            }
                        }

                        r = new Rectangle2D(0, 0, height1, offset);
                    }
                    else
                    {
                        // The end point is first lowered by one board, so the default length is
                        // passT1 - 48 - BoardThickness. A thinner neighbour gives passT1 minus its
                        // thickness, with no extra board.
                        left = left - offset * Vector2D.OrtY;
                        var height1 = left.Y;

                        var sibling = plinthObject.Parent.GetConnectedCabinet(JALNETIXTypeKeys.BaseCabinet, false);

                        if (sibling != null)
                        {
                            var sibling_thickness = sibling.GetCarcaseThicknessLeft();
                            if (sibling_thickness < passT1)
                            {
                                height1 = passT1 - sibling_thickness;
                            }
                        }

                        r = new Rectangle2D(0, 0, height1, offset);
                    }
                }
                else if (plinthObject.PlinthSideType == JALNETIXPlinthObject.PlinthSideTypes.PlinthObblique2)
                {
                    if (hRight)
                    {
                        // Mirror of the first oblique type: the true-flag neighbour and its right
                        // thickness are used, and here the non-right hand gets the extra board.
                        right = right - offset * Vector2D.OrtY;
                        var height1 = right.Y;

                        var sibling = plinthObject.Parent.GetConnectedCabinet(JALNETIXTypeKeys.BaseCabinet, true);

                        if (sibling != null)
                        {
                            var sibling_thickness = sibling.GetCarcaseThicknessRight();
                            if (sibling_thickness < passT1)
                            {
                                height1 = passT1 - sibling_thickness;
                            }
                        }

                        r = new Rectangle2D(0, 0, height1, offset);
                    }
                    else
                    {
                        var height1 = passT2 - 48;

                        var sibling = plinthObject.Parent.GetConnectedCabinet(JALNETIXTypeKeys.BaseCabinet, true);

                        if (sibling != null)
                        {
                            var sibling_thickness = sibling.GetCarcaseThicknessRight();
                            if (sibling_thickness < passT2)
                            {
                                height1 = passT2 - sibling_thickness + offset;
                            }
                        }

                        r = new Rectangle2D(0, 0, height1, offset);
                    }
                }
                else if (plinthObject.PlinthSideType == JALNETIXPlinthObject.PlinthSideTypes.DefaultPlinth)
                {
                    if (hRight)
                    {
                        // Front board laid flat from the origin along +X, with length equal to the
                        // left-to-right distance. Its back edge starts at (0, BoardThickness) and
                        // is as long as the stretch from ms, one board off the left end, to where
                        // the offset line crosses x = 0.
                        var ms = left + tN * BoardThickness;
                        var aE = new Line2D(ms, v1);
                        var a = new Line2D(0, 0, 0, passT1).CalculateCrossPoint(aE);
                        var c = Point2D.Zero + (left.Distance(right) * Vector2D.OrtX);
                        var p1 = Point2D.Zero + (offset * Vector2D.OrtY);
                        var bla = p1 + (ms.Distance(a) * Vector2D.OrtX);

                        var plinth = GetGeometryByParallelLines(
                    new Segment2D(Point2D.Zero, c),
                    new Segment2D(p1, bla),
                    material, height);

                        group.Children.Add(plinth);
                    }
                    else
                    {
                        // Mirror for the other hand: the board still runs from the origin to c,
                        // but the back edge ends at p1 and extends back by the distance from ms to
                        // the crossing with x = passT.
                        var ms = right + tN * BoardThickness;
                        var aE = new Line2D(right + tN * BoardThickness, -v1);
                        var a = new Line2D(passT, 0, passT, passT1).CalculateCrossPoint(aE);
                        var c = Point2D.Zero + (left.Distance(right) * Vector2D.OrtX);
                        var p1 = c + (offset * Vector2D.OrtY);
                        var bla = p1 - (a.Distance(ms) * Vector2D.OrtX);

                        var plinth = GetGeometryByParallelLines(
                    new Segment2D(Point2D.Zero, c),
                    new Segment2D(bla, p1),
                    material, height);


                        group.Children.Add(plinth);
                    }
                }
            }

            // Only the oblique branches set r; the rectangle is extruded to the plinth height.
            if (r != null)
            {
                var geom = GetGeometry(material, new Area(r), height);
                group.Children.Add(geom);
            }

            // Geometry is stored even when the group is empty.
            jalnetixObjectPlinth.SetGeometry(group);
            return group;
        }

        /// <summary>
        /// Places the board from BuildPlinthBlind, using the same dimensions and the same fixed 48
        /// reduction.
        /// </summary>
        public override AbstractConnector GetPlinthConnector(JALNETIXPlinthObject jalnetixObject)
        {
            var hRight = IsRightShape(jalnetixObject.Parent != null ? jalnetixObject.Parent.CONSTRUCTION_ID : jalnetixObject.CONSTRUCTION_ID);
            var (passT_min, passB_max, passT1_max, A_4) = GetCarcaseThicknesses(jalnetixObject.Parent);
            var passT = passB_max;
            var passT1 = passT_min + A_4;
            var passT2 = passT1_max + A_4;

            var connector = new DefaultConnector();

            if (jalnetixObject.PlinthSideType == JALNETIXPlinthObject.PlinthSideTypes.PlinthObblique)
            {
                // The conditional covers only the first operand. Y is therefore passT2 - 48 for a
                // right shape and passT1 - BoardThickness - 48 otherwise, which matches the end
                // lowered by one board in BuildPlinthBlind.
                connector.Location = new Point3D(
                    passT - BoardThickness,
                    (hRight ? passT2 : passT1 - BoardThickness) - 48, 0);

                // This oblique type is turned -90 degrees; the other oblique type below uses +90.
                connector.RotationZ = -90;
            }
            else if (jalnetixObject.PlinthSideType == JALNETIXPlinthObject.PlinthSideTypes.PlinthObblique2)
            {
                connector.Location = new Point3D(BoardThickness, 0, 0);
                // Without a true-flag neighbour the board starts at (BoardThickness, 0). With one,
                // it moves along Y by that neighbour's right thickness minus 48 minus one board.
                var leftSiblingCabinet = jalnetixObject.Parent.GetConnectedCabinet(JALNETIXTypeKeys.BaseCabinet, true);

                if (leftSiblingCabinet != null)
                {
                    var sibling_thickness = leftSiblingCabinet.GetCarcaseThicknessRight();
                    connector.Location += (sibling_thickness - 48 - BoardThickness) * Vector3D.OrtY;
                }

                connector.RotationZ = 90;
            }
            else if (jalnetixObject.PlinthSideType == JALNETIXPlinthObject.PlinthSideTypes.DefaultPlinth)
            {
                // Same end points as BuildPlinthBlind's default board. The connector sits on the
                // left end and turns by the negated angle, in degrees, that GetAngle gives from
                // the X axis to v1.
                var obverse = hRight ? passT2 : passT1;
                var reverse = hRight ? passT1 : passT2;

                var left = new Point2D(passT, obverse - 48);
                var right = new Point2D(0, reverse - 48);
                var v1 = new Vector2D(left, right);

                connector.Location = new Point3D(left, 0);
                var angle = (Vector2D.OrtX).GetAngle(v1);
                var angleDeg = angle * 180 / Math.PI;
                connector.RotationZ = -angleDeg;
            }

            return connector;
        }

        /// <summary>
        /// Each of these three types has a branch in both BuildPlinthBlind and GetPlinthConnector.
        /// </summary>
        public override List<JALNETIXPlinthObject.PlinthSideTypes> GetSupportedPlinthTypes(JALNETIXObject jalnetixObject)
        {
            return new List<JALNETIXPlinthObject.PlinthSideTypes>
            {
                JALNETIXPlinthObject.PlinthSideTypes.DefaultPlinth,
                JALNETIXPlinthObject.PlinthSideTypes.PlinthObblique2,
                JALNETIXPlinthObject.PlinthSideTypes.PlinthObblique
            };
        }

        public override List<JALNETIXRecessElementObject.RecessElementTypes> GetSupportedRecessElementTypes(JALNETIXObject jalnetixObject)
        {
            return new List<JALNETIXRecessElementObject.RecessElementTypes>()
            {
                JALNETIXRecessElementObject.RecessElementTypes.Lateral,
            };
        }

        /// <summary>
        /// Returns null for any object that is not a recess element or not lateral; lateral ones
        /// are built by BuildSliderRecessElement.
        /// </summary>
        public override Object3D BuildRecessElement(JALNETIXObject jalnetixObjectRecessElement)
        {
            var recessElement = jalnetixObjectRecessElement as JALNETIXRecessElementObject;

            if (recessElement == null)
                return null;

            if (recessElement.LocationType != JALNETIXRecessElementObject.RecessElementTypes.Lateral)
                return null;

            return BuildSliderRecessElement(recessElement);
        }

        public override List<JALNETIXCeilingFiller.CeilingFillerSideTypes> GetSupportedCeilingFillerTypes(JALNETIXObject jalnetixObject)
        {
            return new List<JALNETIXCeilingFiller.CeilingFillerSideTypes>()
            {
                JALNETIXCeilingFiller.CeilingFillerSideTypes.Obverse,
                JALNETIXCeilingFiller.CeilingFillerSideTypes.Left,
                JALNETIXCeilingFiller.CeilingFillerSideTypes.Right
            };
        }

        /// <summary>
        /// Same scheme as the plinth, applied to ceiling fillers. Depths come from the parent
        /// including t_v but without the 48 reduction, neighbours are wall cabinets, and the
        /// material is the ColourFrontRockPanel variation. A zero height returns a new empty group
        /// without storing geometry.
        /// </summary>
        public override Object3D BuildCeilingFiller(JALNETIXObject jalnetixObjectCeilingFiller)
        {
            var o = jalnetixObjectCeilingFiller as JALNETIXCeilingFiller;
            var (passT_min, passB_max, passT1_max, A_3) = GetCarcaseThicknesses(o.Parent);
            var T = passB_max;
            var T1 = passT_min + A_3;
            var T2 = passT1_max + A_3;

            var hRight = IsRightShape(o.Parent != null ? o.Parent.CONSTRUCTION_ID : o.CONSTRUCTION_ID);

            var height = GetCeilingFillerHeight(jalnetixObjectCeilingFiller);

            if (height == 0)
            {
                return new Object3DGroup();
            }

            var group = new Object3DGroup();

            //Just to be similar to other objects
            var dif = BoardThickness;

            var material = JALNETIXMaterialBuilder.Instance.GetVariationMaterial((JALNETIXObject)o, JALNETIXVariationTypes.ColourFrontRockPanel);

            Point2D left;
            Point2D right;
            if (hRight)
            {
                left = new Point2D(T, T2);
                right = new Point2D(0, T1);
            }
            else
            {
                left = new Point2D(T, T1);
                right = new Point2D(0, T2);
            }

            var v1 = new Vector2D(left, right);
            v1.Normalize();

            var tN = -v1.Normal();

            {
                // The obverse filler is the plinth's default front board, built from the unreduced
                // end points.
                if (o.LocationType == JALNETIXCeilingFiller.CeilingFillerSideTypes.Obverse)
                {
                    if (hRight)
                    {
                        var ms = left + tN * dif;
                        var aE = new Line2D(ms, v1);
                        var a = new Line2D(0, 0, 0, T1).CalculateCrossPoint(aE);
                        var c = Point2D.Zero + (left.Distance(right) * Vector2D.OrtX);
                        var p1 = Point2D.Zero + (dif * Vector2D.OrtY);
                        var bla = p1 + (ms.Distance(a) * Vector2D.OrtX);

                        var plinth = GetGeometryByParallelLines(
                    new Segment2D(Point2D.Zero, c),
                    new Segment2D(p1, bla),
                    material, height);

                        group.Children.Add(plinth);
                    }
                    else
                    {
                        var ms = right + tN * dif;
                        var aE = new Line2D(right + tN * dif, -v1);
                        var a = new Line2D(T, 0, T, T1).CalculateCrossPoint(aE);
                        var c = Point2D.Zero + (left.Distance(right) * Vector2D.OrtX);
                        var p1 = c + (dif * Vector2D.OrtY);
                        var bla = p1 - (a.Distance(ms) * Vector2D.OrtX);

                        var plinth = GetGeometryByParallelLines(
                    new Segment2D(Point2D.Zero, c),
                    new Segment2D(bla, p1),
                    material, height);

                        group.Children.Add(plinth);
                    }
                }
                else if (o.LocationType == JALNETIXCeilingFiller.CeilingFillerSideTypes.Left)
                {
                    // Default length is the depth at the x = 0 end. A thinner true-flag neighbour
                    // shortens it to the difference, adding one board only for the non-right hand.
                    // Without a neighbour, only the right hand loses one board. Example: right
                    // shape, T1 565, neighbour 400 gives 165.
                    var height1 = hRight ? T1 : T2;

                    var sibling = o.Parent.GetConnectedCabinet(JALNETIXTypeKeys.WallCabinet, true);

                    if (sibling != null)
                    {
                        var sibling_thickness = sibling.GetCarcaseThicknessRight();
                        if (sibling_thickness < height1)
                        {
                            height1 = hRight ? T1 - sibling_thickness : T2 - sibling_thickness + dif;
                        }
                    }
                    else
                    {
                        if (hRight)
                        {
                            height1 = height1 - dif;
                        }
                    }

                    // Board built as a rectangle from height1 and one board thickness, then
                    // extruded to the filler height.
                    var r = new Rectangle2D(0, 0, height1, dif);
                    var geom = GetGeometry(material, new Area(r), height);

                    group.Children.Add(geom);
                }
                else if (o.LocationType == JALNETIXCeilingFiller.CeilingFillerSideTypes.Right)
                {
                    // Mirror for the x = T end: a false-flag neighbour's left thickness is used.
                    // The extra board goes to the right hand, and without a neighbour only the
                    // other hand loses one board.
                    var height1 = hRight ? T2 : T1;

                    var sibling = o.Parent.GetConnectedCabinet(JALNETIXTypeKeys.WallCabinet, false);

                    if (sibling != null)
                    {
                        var sibling_thickness = sibling.GetCarcaseThicknessLeft();
                        if (sibling_thickness < height1)
                        {
                            height1 = hRight ? T2 - sibling_thickness + dif : T1 - sibling_thickness;
                        }
                    }
                    else
                    {
                        if (!hRight)
                        {
                            height1 = height1 - dif;
                        }
                    }

                    var r = new Rectangle2D(0, 0, height1, dif);
                    var geom = GetGeometry(material, new Area(r), height);
                    group.Children.Add(geom);
                }
            }

            jalnetixObjectCeilingFiller.SetGeometry(group);
            return group;
        }

        /// <summary>
        /// Places the fillers from BuildCeilingFiller. It works like the plinth connector but
        /// without the 48 reduction and with wall cabinets as neighbours.
        /// </summary>
        public override AbstractConnector GetCeilingFillerConnector(JALNETIXCeilingFiller jalnetixObject)
        {
            var o = jalnetixObject as JALNETIXCeilingFiller;

            var hRight = IsRightShape(o.Parent != null ? o.Parent.CONSTRUCTION_ID : o.CONSTRUCTION_ID);
            var (passT_min, passB_max, passT1_max, A_4) = GetCarcaseThicknesses(o.Parent);
            var passT = passB_max;
            var passT1 = passT_min + A_4;
            var passT2 = passT1_max + A_4;

            var connector = new DefaultConnector();

            if (o.LocationType == JALNETIXCeilingFiller.CeilingFillerSideTypes.Right)
            {
                // The conditional covers only the first operand, so Y is passT2 for a right shape
                // and passT1 - BoardThickness otherwise.
                connector.Location = new Point3D(
                    passT - BoardThickness,
                    hRight ? passT2 : passT1 - BoardThickness, 0);

                connector.RotationZ = -90;
            }
            else if (o.LocationType == JALNETIXCeilingFiller.CeilingFillerSideTypes.Left)
            {
                // Starts at (BoardThickness, 0). With a true-flag wall cabinet it moves along Y by
                // that cabinet's right thickness minus one board.
                connector.Location = new Point3D(BoardThickness, 0, 0);
                var leftSiblingCabinet = o.Parent.GetConnectedCabinet(JALNETIXTypeKeys.WallCabinet, true);

                if (leftSiblingCabinet != null)
                {
                    var sibling_thickness = leftSiblingCabinet.GetCarcaseThicknessRight();
                    connector.Location += (sibling_thickness - BoardThickness) * Vector3D.OrtY;
                }

                connector.RotationZ = 90;
            }
            else if (o.LocationType == JALNETIXCeilingFiller.CeilingFillerSideTypes.Obverse)
            {
                // Same end points as the obverse filler; the connector sits on the left end and
                // turns by the negated GetAngle result in degrees.
                var obverse = hRight ? passT2 : passT1;
                var reverse = hRight ? passT1 : passT2;

                var left = new Point2D(passT, obverse);
                var right = new Point2D(0, reverse);
                var v1 = new Vector2D(left, right);

                connector.Location = new Point3D(left, 0);
                var angle = (Vector2D.OrtX).GetAngle(v1);
                var angleDeg = angle * 180 / Math.PI;
                connector.RotationZ = -angleDeg;
            }

            return connector;
        }

        /// <summary>
        /// Reads the plan dimensions. The tuple holds, in order, "t", "b", "t1" and "t_v", the last
        /// only when IsBaseOrWallCabinet holds and 0.0 otherwise. The slot names T, B, H, D are not
        /// the parameter names, so callers unpack by position. Example: t 500, b 800, t1 300, t_v
        /// 20 on a base cabinet gives (500, 800, 300, 20).
        /// </summary>
        protected (double T, double B, double H, double D) GetCarcaseThicknesses(JALNETIXObject jalnetixObject)
        {
            var T = GetShapeParameter(jalnetixObject, "b", -1);
            var T1 = GetShapeParameter(jalnetixObject, "t", -1);
            var T2 = GetShapeParameter(jalnetixObject, "t1", -1);

            var carcaseHeightVariation = 0.0;
            if (IsBaseOrWallCabinet(jalnetixObject))
            {
                carcaseHeightVariation = GetShapeParameter(jalnetixObject, "t_v", -1);
            }

            return (T1, T, T2, carcaseHeightVariation);
        }
    }
}
