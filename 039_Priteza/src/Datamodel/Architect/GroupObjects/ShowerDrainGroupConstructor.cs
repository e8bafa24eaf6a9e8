/*
 * Builds the 3D pieces of a shower drain group from a ShowerDrainGroupProperties: the sloped and
 * flat floor murals, thin chrome helper murals along the edges, the drain room object, and a flat
 * rectangular cut-out object. CreateObjects first works out the drain rectangle. With more than
 * two slopes it replaces that rectangle with the inner cross points from GetInnerCrossPoints, then
 * passes the two points to the top, side and bottom mural builders. The slope height from the
 * properties sets mural heights, and each top bevel angle is atan(rise / run) converted to
 * degrees. For some drain type IDs, the drain is then registered as a connection region on mural
 * top surfaces.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    public class ShowerDrainGroupConstructor
    {
        /// <summary>
        /// Returns the extra cut-out, the drain object and the murals, in that order. The
        /// structural murals come first in the list and the helper murals last. Passing false for
        /// enabledSideMurals suppresses every helper mural.
        /// </summary>
        public static Tuple<RoomObject, RoomObject, List<Mural>> CreateObjects(ShowerDrainGroupProperties properties, bool enabledSideMurals = true)
        {
            //prepare variables
            double shiftX = 0;
            double shiftY = 0;
            bool wallMounted = ShowerDrainGroupProperties.IsWallMountedDrain(properties.DrainObject);
            // A wall-mounted drain is treated as having no thickness and no Y distance, so its
            // rectangle sits on the back edge at y = 0.
            double drainThickness = wallMounted ? 0 : properties.DrainObject.Thickness;
            double drainWidth = double.IsNaN(properties.DrainWidth) ? properties.DrainObject.Width : properties.DrainWidth;
            double drainDistY = wallMounted ? 0 : properties.DistanceY;
            double drainDistX = properties.DistanceX;
            double slopeHeight = properties.GetSlopeHeigth();

            //prepare skeleton points
            double muralP1x = drainDistX;
            double muralP1y = drainDistY;
            double muralP2x = drainDistX + drainWidth;
            double muralP2y = drainDistY + drainThickness;

            Mural mainMural = null;
            List<Mural> allMurals = new List<Mural>();

            // With more than two slopes the sloped faces meet at inner corners, so the drain
            // outline is replaced by the computed cross points further down.
            bool useInnerCorners = properties.SlopesCount > 2;

            // Example: with 4 slopes and DistanceX 200, this is true, so no side helper murals are
            // made. If DistanceY is also 300, no back helper mural is made either, because
            // createBackMural needs 1 or 5 slopes or a DistanceY below 0.1.
            bool sideMuralNeededForBack = useInnerCorners && (drainDistX > 0.1);
            //CreateObjects allMurals and stuff common for all types of showerDrainGroup:
            //reduce helper murals: must be reduced in order to avoid them to stick out from tiled walls (drain and other murals)
            //they are reduced from the real drain size directions, depending on slopes
            bool createSideMurals = !sideMuralNeededForBack || properties.SlopesCount == 5;
            bool createBackMural = (properties.SlopesCount == 1) || properties.SlopesCount == 5
                || (drainDistY < 0.1);
            // shiftX and shiftY only act as on/off flags here; CreateHelperMurals receives them as
            // shiftX > 0 and shiftY > 0.
            if (enabledSideMurals)
            {
                if (createSideMurals)
                    shiftX = 1;
                if (createBackMural)
                    shiftY = 1;
            }
            //calculate points of drain and top mural (they may differ for compound objects)
            var shortable = properties.DrainObject.GetObjectType();
            // Linear and wall-mounted drains keep their plain rectangle even with several slopes.
            if (useInnerCorners && !IsLinearDrain(shortable.ObjectTypeID) && !wallMounted)
            {
                var crossPoints = GetInnerCrossPoints(properties);
                muralP1x = crossPoints.Item1.X;
                muralP1y = crossPoints.Item1.Y;
                muralP2x = crossPoints.Item2.X;
                muralP2y = crossPoints.Item2.Y;
            }
            //now create points
            Point2D p1 = new Point2D(muralP1x, muralP1y);
            Point2D p2 = new Point2D(muralP2x, muralP2y);
            //top mural is not created for wall-mounted shower drain
            FreeMural topMural = wallMounted ? null : CreateTopMural(properties, p1, p2);
            //if one slope is used then top mural is used as main mural
            if (properties.SlopesCount == 1)
                mainMural = topMural;
            //add top mural to the list of all murals
            if (topMural != null)
                allMurals.Add(topMural);
            
            // Reached when there is more than one slope, or when a single slope produced no top
            // mural. With side slopes and a non-linear drain, no main mural is made and mainMural
            // stays null, which later makes every mural receive the drain cut-out.
            if (mainMural == null)
            {
                double totalWidth = properties.Width;
                double shiftMainMuralX = 0;
                List<FreeMural> sideMuralsSlopes = null;
                if(useInnerCorners)
                {
                    sideMuralsSlopes = CreateSideMuralsWithSlopes(properties, p1, p2);
                    //add side murals with slopes
                    if (sideMuralsSlopes != null)
                    {
                        allMurals.AddRange(sideMuralsSlopes);
                        // For a linear drain between side slopes, the main strip is narrowed to
                        // the drain width and moved to DistanceX.
                        if (IsLinearDrain(shortable.ObjectTypeID))
                        {
                            shiftMainMuralX = drainDistX;
                            totalWidth = drainWidth;
                        }
                    }
                }
                //if there are no side slopes but still using wallDepthDistribution then only main mural is created
                if (sideMuralsSlopes == null || IsLinearDrain(shortable.ObjectTypeID))
                {
                    //local path of mural to create
                    GeneralPath pth = new GeneralPath();
                    // The main mural is the strip under the drain: totalWidth by drainThickness,
                    // placed at drainDistY. Its height of Height - slopeHeight keeps it level with
                    // the low end of the slopes. It is inserted at index 0 so it stays first in
                    // the list.
                    pth.MoveTo(Point2D.Zero);
                    pth.LineTo(new Point2D(0, drainThickness));
                    pth.LineTo(new Point2D(totalWidth, drainThickness));
                    pth.LineTo(new Point2D(totalWidth, 0));
                    pth.ClosePath();
                    mainMural = new FreeMural(new Area(pth));
                    mainMural.GlobalConnector.Location = new Point3D(shiftMainMuralX, drainDistY, 0);
                    mainMural.Height = properties.Height - slopeHeight;
                    mainMural.Update();
                    allMurals.Insert(0, mainMural);
                }
            }
            
            // The bottom mural covers the area in front of the drain and is added in every case.
            allMurals.Add(CreateBottomMural(properties, useInnerCorners, p1, p2));
            //now create helper murals, shower drain object and extra cut-out object
            List<Mural> finalMurals = new List<Mural>();
            finalMurals.AddRange(allMurals);
            finalMurals.AddRange(CreateHelperMurals(shiftX > 0, shiftY > 0, properties.Width, 
                properties.Thickness, properties.Height, slopeHeight, 
                properties.UseMetalProfile, properties.ShiftZ));
            
            //reset helper shifts, because they are not valid for RoomObjects
            shiftX = 0;
            shiftY = 0;

            var drainObj = new RoomObject(properties.DrainObject, true);
            drainObj.Width = drainWidth;
            bool isDrainToBeCut = IsDrainToBeCut(shortable.ObjectTypeID);
            // Passes a tile thickness of 0, so the drain Z is only the floor level plus the
            // drain's own offset.
            double drainHeight = GetDrainMountingHeight(properties, 0);
            double drainY = drainDistY + shiftY;
            if (wallMounted)
                drainY += Math.Min(shiftX, drainObj.GetDefaultWallDistance() + shiftY);
            drainObj.GlobalConnector.Location = new Point3D(drainDistX + shiftX, drainY, drainHeight);
            RoomObject extraCutOut = CreateCutObject(new Vector2D(shiftX, shiftY), properties.Width, properties.Thickness); //helper cut-out for hiding outer visual mural edges around drain shape

            if (isDrainToBeCut)
            {
                // When no main mural exists, every collected mural is cut by the drain; otherwise
                // only the main mural is.
                List<Mural> muralsToCut = (mainMural == null) ? allMurals : new List<Mural>() { mainMural }; //no need to add all murals if main mural was created
                CutOutDrainObject(drainObj, muralsToCut);
            }
            
            //return
            return new Tuple<RoomObject, RoomObject, List<Mural>>(extraCutOut, drainObj, finalMurals);
        }
        
        /// <summary>
        /// Returns the Z of the drain connector: Height - slope height, which is the low end of the
        /// slopes, plus a drain offset and the tile thickness. A negative default mounting height
        /// is raised by 0.1. A non-wall-mounted drain with a non-negative default is sunk by its
        /// height minus 0.1, and by a fixed 0.8 once its height exceeds 13. Example: Height 100,
        /// slope height 20 and drain height 10 give an offset of -9.9, so the result is 100 - 20 -
        /// 9.9 = 70.1. A null input returns 0.
        /// </summary>
        public static double GetDrainMountingHeight(ShowerDrainGroupProperties p, double tileThickness)
        {
            if (p == null || p.DrainObject == null)
                return 0.0;
            var drainHeight = p.DrainObject.GetDefaultMountingHeight(p.DrainObject.Height);
            if (drainHeight < 0)
                drainHeight += 0.1;
            else if (!ShowerDrainGroupProperties.IsWallMountedDrain(p.DrainObject))
                drainHeight = p.DrainObject.Height > 13 ? -0.8 : -p.DrainObject.Height + 0.1;
            return p.Height - p.GetSlopeHeigth() + drainHeight + tileThickness;
        }

        /// <summary>
        /// Outlines the area between the back edge (y = 0) and the drain. With more than one slope
        /// and no inner corners, this is a width by distanceY rectangle. With inner corners it runs
        /// from the origin to point1, to (point2.X, point1.Y), and back to (width, 0). When
        /// point1.X is not left of point2.X, that middle vertex is dropped and the shape becomes a
        /// triangle. With one slope the rectangle reaches point2.Y, so it also spans the drain.
        /// </summary>
        private static GeneralPath GetTopMuralPath(double width, double distanceY, Point2D point1, Point2D point2, int slopesCount)
        {
            double localDistanceY = distanceY;
            //can't generate paths with distanceY as zero
            if(localDistanceY < 1)
                return null;
            var useInnerCorners = slopesCount > 2;
            GeneralPath pth = new GeneralPath();
            //create mural and width and height
            if (slopesCount > 1)
            {
                Point2D p1 = useInnerCorners ? new Point2D(point1.X, point1.Y) : new Point2D(0, localDistanceY);
                Point2D p2 = useInnerCorners ? new Point2D(point2.X, point1.Y) : new Point2D(width, localDistanceY);
                pth.MoveTo(Point2D.Zero);
                pth.LineTo(p1);
                if (p1.X < p2.X)
                    pth.LineTo(p2);
                pth.LineTo(new Point2D(width, 0));
                pth.ClosePath();
            }
            else
            {
                pth.MoveTo(Point2D.Zero);
                pth.LineTo(new Point2D(0, point2.Y));
                pth.LineTo(new Point2D(width, point2.Y));
                pth.LineTo(new Point2D(width, 0));
                pth.ClosePath();
            }
            return pth;
        }

        private static FreeMural CreateTopMural(ShowerDrainGroupProperties properties, Point2D point1, Point2D point2)
        {
            GeneralPath pth = GetTopMuralPath(properties.Width, properties.DistanceY, point1, point2, properties.SlopesCount);
            if(pth == null)
                return null;

            FreeMural mural = new FreeMural(new Area(pth));
            bool slopesUsed = properties.SlopesCount > 1;
            var slopeHeight = properties.GetSlopeHeigth();
            var fiveSlopesUsed = properties.SlopesCount == 5;
            var heightMural = fiveSlopesUsed ? properties.DistanceY * properties.SlopeHeightPercentage / 100 : slopeHeight;
            // One slope gives Height - slopeHeight. Several slopes give the full Height, except
            // five slopes, which give Height - slopeHeight + DistanceY × percentage / 100.
            // Example: DistanceY 400 at 2 % gives a rise of 8 and a bevel of atan(8 / 400), about
            // 1.15 degrees.
            mural.Height = slopesUsed ? (fiveSlopesUsed ? properties.Height - slopeHeight + heightMural : properties.Height) : properties.Height - slopeHeight;
            if(slopesUsed)
                mural.TopBevelAngle = (180 / Math.PI) * Math.Atan(heightMural / (properties.DistanceY));
            mural.Update();
            return mural;
        }

        /// <summary>
        /// Drawn in local coordinates, then turned 180 degrees and anchored at (width, thickness).
        /// Local x therefore maps to global width - x, and local y runs from the front edge back
        /// toward the drain. The inner edge spans global x from p2.X to p1.X when side slopes
        /// exist, and the whole width otherwise.
        /// </summary>
        private static FreeMural CreateBottomMural(ShowerDrainGroupProperties properties, bool hasSideSlopes, Point2D p1, Point2D p2)
        {
            double width = properties.Width;
            double thickness = properties.Thickness;

            double moveFromRight = hasSideSlopes ? p2.X : width; //when drain does not have slopes it means that it has no border, so that wall must be inserted
            double moveFromLeft = hasSideSlopes ? p1.X : 0;
            GeneralPath pth = new GeneralPath();
            pth.MoveTo(Point2D.Zero);
            // With five slopes, two extra vertices at depth thickness - p2.Y - p1.Y bevel the
            // front corners so they meet the shortened side murals.
            if(properties.SlopesCount == 5)
                pth.LineTo(new Point2D(0, thickness - p2.Y - p1.Y));
            pth.LineTo(new Point2D(width - moveFromRight, thickness - p2.Y));
            pth.LineTo(new Point2D(width - moveFromLeft, thickness - p2.Y));
            if(properties.SlopesCount == 5)
                pth.LineTo(new Point2D(width, thickness - p2.Y - p1.Y));
            pth.LineTo(new Point2D(width, 0));
            pth.ClosePath();
            FreeMural mural = new FreeMural(new Area(pth));
            mural.Height = properties.Height;
            mural.GlobalConnector.RotationZ = 180;
            mural.GlobalConnector.Location = new Point3D(width, thickness, 0);
            var slopeHeight = properties.GetSlopeHeigth();
            double horizontalDist = 0;
            // The run matches the one GetSlopeHeigth uses, so the bevel is
            // atan(SlopeHeightPercentage / 100). For example, 2 % gives about 1.15 degrees.
            horizontalDist = (thickness - properties.DrainObject.Thickness - properties.DistanceY);
            double angle = (180 / Math.PI)*Math.Atan((slopeHeight) / horizontalDist);
            mural.TopBevelAngle = angle;
            mural.Update();
            return mural;
        }

        
        /// <summary>
        /// Builds the left and right sloped murals and returns null for two or fewer slopes. The
        /// left mural is turned -90 degrees at (0, thickness), so its local x runs along Y and its
        /// run is DistanceX. The right mural is turned 90 degrees at (Width, 0), and its run is
        /// Width - DistanceX - DrainWidth.
        /// </summary>
        private static List<FreeMural> CreateSideMuralsWithSlopes(ShowerDrainGroupProperties properties, Point2D p1, Point2D p2)
        {
            //second and third slope mural
            if (properties.SlopesCount <= 2)
                return null;

            var slopeHeight = properties.GetSlopeHeigth();
            var fiveSlopesUsed = properties.SlopesCount == 5;
            var heightMural = fiveSlopesUsed ? properties.DistanceY * properties.SlopeHeightPercentage/100 : slopeHeight;

            double muralP1x = p1.X;
            double muralP1y = p1.Y;
            double muralP2x = p2.X;
            double muralP2y = p2.Y;
            // With five slopes, the side murals stop at p2.Y + DistanceY instead of reaching the
            // front edge.
            double thickness = properties.SlopesCount == 5 ? p2.Y + properties.DistanceY : properties.Thickness;
            double height = properties.Height - slopeHeight + heightMural;

            //second mural
            GeneralPath pth2 = new GeneralPath();
            pth2.MoveTo(Point2D.Zero);
            pth2.LineTo(new Point2D(thickness - muralP2y, muralP1x));

            // The inner edge gets a second vertex only when the two cross points differ in Y by
            // more than 1; otherwise the mural is a triangle.
            if (Math.Abs(muralP1y - muralP2y) > 1)
                pth2.LineTo(new Point2D(thickness - muralP1y, muralP1x));
            pth2.LineTo(new Point2D(thickness, 0));
            pth2.ClosePath();
            FreeMural mural2 = new FreeMural(new Area(pth2));
            mural2.Height = height;
            mural2.GlobalConnector.RotationZ = -90;
            mural2.GlobalConnector.Location = new Point3D(0, thickness, 0);
            double angle = (180 / Math.PI) * Math.Atan((heightMural) / properties.DistanceX);
            mural2.TopBevelAngle = angle;
            mural2.Update();

            //third mural
            GeneralPath pth3 = new GeneralPath();
            pth3.MoveTo(Point2D.Zero);
            pth3.LineTo(new Point2D(muralP1y, properties.Width - muralP2x));

            if (Math.Abs(muralP1y - muralP2y) > 1)
                pth3.LineTo(new Point2D(muralP2y, properties.Width - muralP2x));
            pth3.LineTo(new Point2D(thickness, 0));
            pth3.ClosePath();
            FreeMural mural3 = new FreeMural(new Area(pth3));
            mural3.Height = height;
            angle = (180 / Math.PI) * Math.Atan((heightMural) / (properties.Width - properties.DistanceX - properties.DrainWidth));
            mural3.TopBevelAngle = angle;
            mural3.GlobalConnector.RotationZ = 90;
            mural3.GlobalConnector.Location = new Point3D(properties.Width, 0, 0);
            mural3.Update();
            return new List<FreeMural>() { mural2, mural3 };
        }

        /// <summary>
        /// Adds 1-unit-wide StandardMurals along the left and right edges and/or the back edge.
        /// Each one covers the slope zone, starting at height - slopeHeight + shiftZ. A negative
        /// shiftZ lowers the start and lengthens the mural by the same amount, so its top stays at
        /// height. A positive shiftZ raises the whole mural.
        /// </summary>
        private static List<StandardMural> CreateHelperMurals(bool createSideMurals, bool createBackMural, double width, double thickness, double height, 
            double slopeHeight, bool useMetalProfile, double shiftZ)
        {
            double sideMuralWidth = 1;
            List<StandardMural> helperMurals = new List<StandardMural>();
            if (createSideMurals)
            {
                var leftMural = new StandardMural();
                leftMural.Width = sideMuralWidth;
                leftMural.Thickness = thickness;
                leftMural.Height = slopeHeight - Math.Min(shiftZ, 0);
                leftMural.GlobalConnector.Location = new Point3D(0, 0, height - slopeHeight + shiftZ);
                // Only the face pointing into the group gets the chrome fill and the join rule.
                SetHelperFaceProperties(leftMural.RightSide, useMetalProfile);
                helperMurals.Add(leftMural);
                //right standard mural
                var rightMural = new StandardMural();
                rightMural.Width = sideMuralWidth;
                rightMural.Thickness = thickness;
                rightMural.Height = slopeHeight - Math.Min(shiftZ, 0);
                rightMural.GlobalConnector.Location = new Point3D(width - rightMural.Width, 0, height - slopeHeight + shiftZ);
                SetHelperFaceProperties(rightMural.LeftSide, useMetalProfile);
                helperMurals.Add(rightMural);
            }
            if (createBackMural)
            {
                var rearMural = new StandardMural();
                rearMural.Width = width;
                rearMural.Thickness = sideMuralWidth;
                rearMural.Height = slopeHeight - Math.Min(shiftZ, 0);
                rearMural.GlobalConnector.Location = new Point3D(0, 0, height - slopeHeight + shiftZ);
                SetHelperFaceProperties(rearMural.FrontSide, useMetalProfile);
                helperMurals.Add(rearMural);
            }
            foreach (var mur in helperMurals)
            {
                mur.TopFace.Surface.CanJoin = false; //needed in order to let bottom mural have no side holes
                Material chromeMaterial = MaterialManager.GetAssociativeMaterial(MaterialAssociation.Chrome);
                mur.TopFace.Surface.MainRegion.FillRegion = new TexturedRegion(new RegionMaterial(chromeMaterial));
                // Auto-tiling is turned off so these thin edge pieces are not tiled.
                mur.ForbidAutoTiling = true;
            }

            return helperMurals;
        }

        /// <summary>
        /// Gives the face a chrome fill and lets it join neighbouring surfaces only when no metal
        /// profile is used.
        /// </summary>
        public static void SetHelperFaceProperties(ConstructionFace face, bool useMetalProfile)
        {
            Material chromeMaterial = MaterialManager.GetAssociativeMaterial(MaterialAssociation.Chrome);
            face.Surface.MainRegion.FillRegion = new TexturedRegion(new RegionMaterial(chromeMaterial));
            face.Surface.CanJoin = !useMetalProfile;
        }

        private static RoomObject CreateCutObject(Vector2D shift, double width, double thickness)
        {
            // Makes a single-sided width by thickness rectangle in the XY plane at z = 0, using
            // the default material, so it covers the group's whole footprint.
            Plane plane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, true);
            Rectangle2D rect = new Rectangle2D(width, thickness);
            IndexedFaceSet ifs = new IndexedFaceSet();
            ifs.AddShape(rect, plane, true);
            ifs.AllowDoubleSide = false;
            RoomObject obj = new RoomObject(new MaterialObejct3D(MaterialManager.GetAssociativeMaterial(MaterialAssociation.Default), ifs), null);
            obj.GlobalConnector.Location = new Point3D(shift.X, shift.Y, 0);
            return obj;
        }

        /// <summary>
        /// Calculate using intersection between 2 lines: line 1:inn-outer point (using slope height and distX) and line 2: inner-outer point using 
        /// slopeHeight and drain thickness.
        /// </summary>
        public static Tuple<Point2D, Point2D> GetInnerCrossPoints(ShowerDrainGroupProperties properties)
        {
            // The first point lies on the line from the origin through the drain's back-left
            // corner, and the second on the line from (Width, 0) through its back-right corner.
            // Each is pushed out by the factor T / (T - drainThick). Example: T 1000, drain
            // thickness 100, Width 1000, drain width 600, distX 200, distY 300 give x0 222.2, y0
            // 333.3, y1 333.3 and x1 1000 - 222.2 = 777.8.
            double distY = properties.DistanceY;
            double drainThick = properties.DrainObject.Thickness;
            double thickness = properties.Thickness;
            double drainWidth = properties.DrainObject.Width;
            double mainWidth = properties.Width;
            double distX = properties.DistanceX;

            double x0 = distX;
            double y0 = distY;
            double x1 = distX + drainWidth;
            double y1 = distY + drainThick;
            x0 = distX * thickness / (thickness - drainThick);
            y0 = distX > 0.1 ? x0 * distY / distX : 0;
            y1 = distY * thickness / (thickness - drainThick);
            x1 = distY > 0.1 ? mainWidth + y1 * (distX + drainWidth - mainWidth) / distY : (mainWidth - thickness * (mainWidth - distX - drainWidth) / (thickness - drainThick));
            //cross points are outside of group
            if(x0 > x1)
            {
                //half triangle case
                if (Math.Abs(y0-y1) < 1)
                {
                    y0 = mainWidth * distY / (mainWidth - drainWidth);
                    x0 = distY > 0.1 ? distX*y0/distY : distX * mainWidth / (mainWidth - drainWidth);
                    x1 = x0;
                    y1 = distX > 0.1 ? thickness + x0 * (distY + drainThick - thickness) / distX : (x1 - drainWidth)*(thickness-distY-drainThick)/(mainWidth-drainWidth) + distY+drainThick;

                }
                else if(Math.Abs(distX-(mainWidth-drainWidth)/2) < 0.1)
                {
                    //if drain is centered to width, then then it is impossible to point the x0,x1 correctly, only y0 and y1
                    x0 = mainWidth/2;
                    x1 = x0;
                    y0 = x0 * distY / distX;
                    y1 = thickness - x0 * (thickness - distY - drainThick) / distX;
                }
                else if(x1 < 0)
                {
                    //if outer cross point (x1) is on top of the group, set it 0 and calculate y0, y1
                    x0 = 0;
                    x1 = 0;
                    y0 = distY*mainWidth/(mainWidth-drainWidth);
                    y1 = thickness + mainWidth*(distY+ drainThick - thickness)/(mainWidth-drainWidth);
                }
            }
            return new Tuple<Point2D, Point2D>(new Point2D(x0, y0), new Point2D(x1, y1));
        }
        
        /// <summary>
        /// Intersects the drain with the plane of each mural's top surface. The resulting area is
        /// inserted as the first connection region of that surface, and murals with no intersection
        /// are skipped.
        /// </summary>
        private static void CutOutDrainObject(RoomObject drain, List<Mural> muralsToCut)
        {
            foreach(var mur in muralsToCut)
            {
                var surf = mur.TopFace.Surface;
                var cutoutArea = Regions.RoomObjectConnectionRegion.GetCrossAreaWithPlane(surf as PlaneSurface, drain);
                if (cutoutArea != null)
                {
                    RoomObjectConnectionRegion connReg = new RoomObjectConnectionRegion(drain);
                    connReg.FullArea = cutoutArea;
                    surf.MainRegion.Connections.Insert(0, connReg);
                }
                    
            }

        }

        /// <summary>
        /// is linear drain, which width will be same as overall width
        /// </summary>
        /// <param name="objId"></param>
        /// <returns></returns>
        public static bool IsLinearDrain(uint objId)
        {
            // In CreateObjects these types skip the inner cross points and keep a narrowed main
            // mural between the side slopes.
            return (objId == 504012 || //LINEAR_DRAINER
                    objId == 504010 || //CLEAN-UP DRAINER
                    objId == 504014 || //MULTI SURFACE DRAINER
                    objId == 504015); //SELF_MADE_DRAIN
        }

        /// <summary>
        /// Object will be cut-out by an external object  (usually main mural)
        /// </summary>
        /// <param name="objId"></param>
        /// <returns></returns>
        private static bool IsDrainToBeCut(uint objId)
        {
            // Only these types are cut into the murals by CutOutDrainObject.
            return (objId == 504010 || //CLEAN-UP DRAINER
                    objId == 504009 || //GULLY CATCHER
                    objId == 504014); //MULTI SURFACE DRAINER
        }

        public static bool IsShortable(uint objId)
        {
            // Only these types accept a drain width override in the ShowerDrainGroupProperties
            // constructor.
            return (objId == 504014 || //MULTI SURFACE DRAINER
                    objId == 504015);  //SELF_MADE_DRAIN
        }
    }

}
