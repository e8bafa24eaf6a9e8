/*
 * Builds the 3D meshes of a slab-like mural from its 2D outline: beveled top and bottom edges,
 * side walls, top and bottom caps, aperture walls and bevels, and built-on edge profiles. Outlines
 * come from the mural faces mapped through the mural's 2D matrix. GetCorners turns an outline into
 * SingleCorner records offset by the bevel width, and CreateBeveledCornersGeometry sweeps each
 * edge with the profile, or with a plain rectangle, between cut planes at its corners. The inside
 * path from CreateTopOutsideBeveledGeometry and the aperture paths from
 * CreateBeveledCornersOfApertures are then passed to the side and cap builders.
 * CreateBeveledGeometryOfAperture writes TopFaceBevel onto aperture faces, and that value stays on
 * them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;

namespace Priteza.Datamodel.Priteza.Geom3D
{
    /// <summary>
    /// Stateless helper: apart from the two constants, every method works only on its arguments and
    /// the mural model passed in.
    /// </summary>
    public static class CountertopGeometryHelper
    {
        /// <summary>
        /// Edge length below which IsStandardIntersectionPlaneNeedToBeReturned falls back to a
        /// bisector cut plane. For example, a corner whose edges are 10 and 40 long uses the
        /// bisector because 10 &lt; 25.
        /// </summary>
        private const double LINE_LENGTH_THRESHOLD = 25;

        /// <summary>
        /// Argument passed to RebuildNormals for the top bevel mesh and the side mesh; the aperture
        /// and connector meshes call RebuildNormals without it.
        /// </summary>
        private const double SIDE_NORMALS_RECALCULATION_VALUE = 20;

        /// <summary>
        /// Returns the bevel of the first face, in enumeration order, whose IsTopSideBeveled is
        /// set, so the whole mural is treated as having one top bevel. Returns null for an empty
        /// sequence or when no face is beveled.
        /// </summary>
        public static FaceBevel GetTopFaceBevelFromFaces(IEnumerable<ConstructionFace> faces)
        {
            foreach (ConstructionFace face in faces)
            {
                if (face.IsTopSideBeveled)
                {
                    return face.TopFaceBevel;
                }
            }

            return null;
        }

        /// <summary>
        /// True when the aperture is thinner than the mural. CreateSingleApertureGeometries passes
        /// this as the end-cap flag, so an aperture at least as thick as the mural (for example
        /// thickness 40 in a mural 40 high) gets no cap.
        /// </summary>
        private static bool IsApertureIsHollow(Aperture aperture, Mural mural)
        {
            if (aperture.Thickness < mural.Height)
            {
                return true;
            }

            return false;
        }

        public static bool IsFaceHasPoints(
            ConstructionFace face,
            Point2D point1,
            Point2D point2,
            Point2D point3)
        {
            // The face shape is in its construction's local space; mapping it by the
            // construction's 2D matrix brings it into the same space as the outline points that
            // GetTopShapeFromMural produces.
            AffineTransform matrix2D = face.Construction.GetMatrix2D();

            GeneralPath generalPath = new GeneralPath(face.Shape);

            generalPath.Transform(matrix2D);

            return IsPathHasPoints(generalPath, point1, point2, point3);
        }

        /// <summary>
        /// True only if all three points are strictly within 0.3 of the path. For distances 0.1,
        /// 0.2 and 0.29 the result is true; a single distance of exactly 0.3 makes it false.
        /// </summary>
        public static bool IsPathHasPoints(
            GeneralPath path,
            Point2D point1,
            Point2D point2,
            Point2D point3)
        {
            // Receives the start point that CalculateDistance reports; this method discards it.
            Point2D startPointNotUsed;

            double distance1 = ShapeTools.CalculateDistance(path, point1, out startPointNotUsed);
            double distance2 = ShapeTools.CalculateDistance(path, point2, out startPointNotUsed);
            double distance3 = ShapeTools.CalculateDistance(path, point3, out startPointNotUsed);

            double maxDistance = 0.3;

            return distance1 < maxDistance &&
                   distance2 < maxDistance &&
                   distance3 < maxDistance;
        }

        /// <summary>
        /// Classifies an outline edge by the first face whose shape passes near both ends and the
        /// midpoint. The midpoint keeps an edge from matching a face that only touches its two
        /// ends. A matching face with a top bevel gives BevelProfile, any other matching face
        /// SkipProfile, and no match gives null, which callers turn into SkipProfile.
        /// </summary>
        private static ProfileApplyType? GetTopBevelTypeOfLine(
            Point2D point1,
            Point2D point2,
            IEnumerable<ConstructionFace> faceCollection,
            List<Point2D> pointsToSkip)
        {
            Point2D middlePoint = CalculateMiddlePointBetweenTwo2DPoints(point1, point2);

            foreach (ConstructionFace face in faceCollection)
            {
                if (IsFaceHasPoints(face, point1, point2, middlePoint))
                {
                    if (pointsToSkip != null)
                    {
                        foreach (Point2D point2D in pointsToSkip)
                        {
                            // The triangle equality holds only when point2D lies on the segment:
                            // for (0,0), (4,0) and (1,0) it reads 4 == 1 + 3. The comparison is
                            // exact on doubles, so a point off the line by rounding does not
                            // count.
                            if (point1.Distance(point2) == point1.Distance(point2D) + point2.Distance(point2D))
                            {
                                return ProfileApplyType.SkipProfile;
                            }
                        }
                    }

                    if (face.IsTopSideBeveled)
                    {
                        return ProfileApplyType.BevelProfile;
                    }

                    return ProfileApplyType.SkipProfile;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a moved copy of the profile for the given orientation and position; the input
        /// path is not transformed. The offsets are read from the bounds of the input shape. Inside
        /// with Bottom matches no branch and returns the copy unchanged.
        /// </summary>
        private static GeneralPath PositionProfilePathForBevel(
            GeneralPath profileShape,
            BevelOrientationType bevelOrientation,
            BevelPositionType bevelPosition)
        {
            GeneralPath profileShapeReturn = profileShape.Clone();

            if (bevelOrientation.Equals(BevelOrientationType.Outside) &&
                bevelPosition.Equals(BevelPositionType.Top))
            {
                // Outside top: shifts left by the width and down by the height. For bounds 10 wide
                // and 5 high the translation is (-10, -5).
                profileShapeReturn.Transform(
                    AffineTransform.GetTranslateInstance(-profileShape.GetBounds2D().Width,
                        -profileShape.GetBounds2D().Height));
            }

            if (bevelOrientation.Equals(BevelOrientationType.Outside) &&
                bevelPosition.Equals(BevelPositionType.Bottom))
            {
                profileShapeReturn.Transform(AffineTransform.GetScaleInstance(1, 1));
                // Outside bottom: shifts left by the width only, leaving the vertical placement as
                // it was.
                profileShapeReturn.Transform(
                    AffineTransform.GetTranslateInstance(-profileShape.GetBounds2D().Width, 0));
            }

            if (bevelOrientation.Equals(BevelOrientationType.Inside) &&
                bevelPosition.Equals(BevelPositionType.Top))
            {
                // Inside top: mirrors on both axes, then shifts right by the width so the mirrored
                // x range is moved back by that amount. For a 10-wide profile spanning x 0..10,
                // mirroring gives -10..0 and the shift gives 0..10.
                profileShapeReturn.Transform(
                    AffineTransform.GetScaleInstance(-1, -1));
                profileShapeReturn.Transform(
                    AffineTransform.GetTranslateInstance(profileShape.GetBounds2D().Width, 0));
            }

            return profileShapeReturn;
        }

        /// <summary>
        /// Index two steps ahead with wraparound. With 5 corners, index 4 gives corners[1] and
        /// index 3 gives corners[0]. It needs at least two corners, because with one corner index 0
        /// asks for corners[1].
        /// </summary>
        private static SingleCorner GetNextCornerToNextCorner(SingleCornerCollection corners, int index)
        {
            if (index == corners.Count - 1)
            {
                return corners[1];
            }

            if (index == corners.Count - 2)
            {
                return corners[0];
            }

            return corners[index + 2];
        }

        /// <summary>
        /// Index one step ahead; the last index wraps to 0.
        /// </summary>
        private static SingleCorner GetNextCorner(SingleCornerCollection corners, int index)
        {
            if (index == corners.Count - 1)
            {
                return corners[0];
            }

            return corners[index + 1];
        }

        private static SingleCorner GetCurrentCorner(SingleCornerCollection corners, int index)
        {
            return corners[index];
        }

        /// <summary>
        /// Index one step back; index 0 wraps to the last corner.
        /// </summary>
        private static SingleCorner GetPreviousCorner(SingleCornerCollection corners, int index)
        {
            if (index == 0)
            {
                return corners[corners.Count - 1];
            }

            return corners[index - 1];
        }

        /// <summary>
        /// For each corner i, looks at the window previous, current, next and next-next corner and
        /// emits the geometry of the edge current→next, so one pass over all corners covers each
        /// edge of the closed outline once. Edges where connected segments of other countertops lie
        /// are cut into pieces, and each piece is swept between two corner cut planes. The optional
        /// connected list is the output of GetTopShapeFromAdvancedCountertopMural.
        /// </summary>
        private static IndexedFaceSet CreateBeveledCornersGeometry(
            FaceCollection faceCollection,
            GeneralPath profileShape,
            Plane workingPlane,
            SingleCornerCollection corners,
            BevelOrientationType bevelOrientation,
            BevelPositionType bevelPosition,
            List<(Segment2D, List<Segment2D>)> connected = null)
        {
            // Only translations and mirrors are applied, so the positioned profile keeps the width
            // and height of the input profile.
            profileShape = PositionProfilePathForBevel(profileShape, bevelOrientation, bevelPosition);

            // A rectangle with the profile's width and height, placed the same way as the profile;
            // it is swept along edges classified as SkipProfile in place of the bevel profile.
            GeneralPath cornerPath =
                GetSimpleCornerShape(profileShape.GetBounds2D().Width, profileShape.GetBounds2D().Height);

            cornerPath = PositionProfilePathForBevel(cornerPath, bevelOrientation, bevelPosition);

            IndexedFaceSet resultIndexedFaceSet = new IndexedFaceSet();

            resultIndexedFaceSet.AllowDoubleSide = false;

            for (int i = 0; i < corners.Count; i++)
            {
                SingleCorner previousCorner = GetPreviousCorner(corners, i);
                SingleCorner currentCorner = GetCurrentCorner(corners, i);
                SingleCorner nextCorner = GetNextCorner(corners, i);
                SingleCorner nextCornerToNextCorner = GetNextCornerToNextCorner(corners, i);

                // Each of the three edges around the window is classified separately, because the
                // cut planes at both ends of the middle edge depend on the type of the
                // neighbouring edges.
                ProfileApplyType? bevelTypeFace1 = GetTopBevelTypeOfLine(previousCorner.SourcePoint, currentCorner.SourcePoint,
                    faceCollection, null);

                ProfileApplyType? bevelTypeFace2 = GetTopBevelTypeOfLine(currentCorner.SourcePoint, nextCorner.SourcePoint,
                    faceCollection, null);

                ProfileApplyType? bevelTypeFace3 = GetTopBevelTypeOfLine(nextCorner.SourcePoint, nextCornerToNextCorner.SourcePoint,
                    faceCollection, null);

                SetDefaultBevelTypeWhenInputBevelTypesAreNull(ref bevelTypeFace1, ref bevelTypeFace2, ref bevelTypeFace3);

                Segment2D splitSegment = null;
                List<Segment2D> connectedSegments = null;

                // Overrides edge types where another countertop's overlap lies on an edge,
                // matching points within 0.1. The else-if chain lets one entry affect at most one
                // of the three edges.
                if (connected != null && connected.Count > 0)
                {
                    double eps = 0.1;

                    foreach ((Segment2D Item1, List<Segment2D> Item2) connectedSegment in connected)
                    {
                        if (connectedSegment.Item2.Count == 0)
                        {
                            continue;
                        }

                        if (previousCorner.SourcePoint.Equals(connectedSegment.Item1.P1, eps) && currentCorner.SourcePoint.Equals(connectedSegment.Item1.P2, eps))
                        {
                            if (bevelTypeFace1 == ProfileApplyType.SkipProfile)
                            {
                                continue;
                            }

                            // The edge before the current one is skipped when the last overlap on
                            // it ends at that edge's end, so no bevel is swept where it meets the
                            // current corner.
                            if (connectedSegment.Item2[connectedSegment.Item2.Count - 1].P2.Equals(connectedSegment.Item1.P2, eps))
                            {
                                bevelTypeFace1 = ProfileApplyType.SkipProfile;
                            }
                        }
                        else if (currentCorner.SourcePoint.Equals(connectedSegment.Item1.P1, eps) &&
                                 nextCorner.SourcePoint.Equals(connectedSegment.Item1.P2, eps))
                        {
                            // The middle edge is remembered for splitting even when it is already
                            // skipped; the split itself runs only if its type is not SkipProfile.
                            splitSegment = connectedSegment.Item1;
                            connectedSegments = connectedSegment.Item2;
                            if (bevelTypeFace2 == ProfileApplyType.SkipProfile || connectedSegment.Item2.Count != 1)
                            {
                                continue;
                            }

                            // A single overlap that covers the whole middle edge, start to end,
                            // turns the edge into SkipProfile, so it is drawn as one plain piece
                            // without splitting.
                            if (connectedSegment.Item2[0].P1.Equals(connectedSegment.Item1.P1, eps) &&
                                connectedSegment.Item2[0].P2.Equals(connectedSegment.Item1.P2, eps))
                            {
                                bevelTypeFace2 = ProfileApplyType.SkipProfile;
                            }
                        }
                        else if (nextCorner.SourcePoint.Equals(connectedSegment.Item1.P1, eps) &&
                                 nextCornerToNextCorner.SourcePoint.Equals(connectedSegment.Item1.P2, eps))
                        {
                            if (bevelTypeFace3 == ProfileApplyType.SkipProfile)
                            {
                                continue;
                            }

                            // The edge after the next corner is skipped when its first overlap
                            // starts at that edge's start. Empty overlap lists were passed over
                            // above, so index 0 exists here.
                            if (connectedSegment.Item2[0].P1.Equals(connectedSegment.Item1.P1, eps))
                            {
                                bevelTypeFace3 = ProfileApplyType.SkipProfile;
                            }
                        }
                    }
                }

                // The profile width is the offset used for the extra corners created at split
                // points, matching the offset GetCorners used for the outline.
                double width = profileShape.GetBounds2D().Width;
                // Chain of consecutive pieces as (start corner, end corner, type). The first entry
                // is the edge into the current corner, the last the edge out of the next corner,
                // and the entries between are the middle edge or its pieces.
                List<(SingleCorner, SingleCorner, ProfileApplyType?)> split = new List<(SingleCorner, SingleCorner, ProfileApplyType?)>();

                split.Add((previousCorner, currentCorner, bevelTypeFace1));

                var lastCorner = currentCorner;
                
                if (splitSegment != null && connectedSegments != null && connectedSegments.Count > 0 && bevelTypeFace2 != ProfileApplyType.SkipProfile)
                {
                    // Each split point gets a corner built from a turn toward a point 1000 units
                    // away along the negated segment normal, so GetCornerPoints sees a square turn
                    // there rather than a straight continuation.
                    Vector2D outwardNormal = -splitSegment.Normal;
                    // When the first overlap starts at the edge start (within 0.1), there is no
                    // beveled gap before it and the loop goes straight to the overlap piece.
                    bool skipFirst = connectedSegments[0].P1.Equals(splitSegment.P1, 0.1);

                    Point2D lastPoint = splitSegment.P1;
                    // For each overlap, emits the beveled gap from the last point to the overlap
                    // start, then the overlap itself as SkipProfile. For edge (0,0)-(100,0) with
                    // one overlap (20,0)-(40,0), the pieces are 0→20 beveled, 20→40 skipped, and
                    // then 40→100 beveled, added after the loop.
                    for (int j = 0; j < connectedSegments.Count; j++)
                    {
                        if (!skipFirst)
                        {
                            var scp = GetCornerPoints(lastPoint,
                                connectedSegments[j].P1,
                                connectedSegments[j].P1 + 1000 * outwardNormal,
                                width);
                            
                            split.Add((lastCorner, scp, bevelTypeFace2));

                            lastCorner = scp;
                        }

                        var scp2 = GetCornerPoints(connectedSegments[j].P1,
                            connectedSegments[j].P2,
                            connectedSegments[j].P2 + 1000 * outwardNormal,
                            width);
                        
                        split.Add((lastCorner, scp2, ProfileApplyType.SkipProfile));

                        lastCorner = scp2;
                        
                        lastPoint = connectedSegments[j].P2;
                        skipFirst = false;
                    }

                    // If the last overlap stops short of the edge end, a final beveled piece runs
                    // to the end, with its end corner rebuilt at splitSegment.P2 instead of
                    // reusing nextCorner.
                    if (lastPoint.Equals(splitSegment.P2, 0.1) == false)
                    {
                        split.Add((lastCorner,
                            GetCornerPoints(lastPoint,
                                splitSegment.P2,
                                splitSegment.P2 + 1000 * outwardNormal,
                                width),
                            bevelTypeFace2));
                    }
                }
                else
                {
                    split.Add((currentCorner, nextCorner, bevelTypeFace2));
                }

                split.Add((nextCorner, nextCornerToNextCorner, bevelTypeFace3));

                // Sweeps piece j+1 using the pieces on both sides. The start cut comes from the
                // corners split[j].Item1, split[j].Item2 and split[j+1].Item2, and the end cut
                // from split[j].Item2, split[j+1].Item2 and split[j+2].Item2. Three entries give
                // one sweep; the five-entry example above gives three.
                for (int j = 0; j < split.Count - 2; ++j)
                {
                    var previousCorner1 = split[j].Item1;
                    var currentCorner1 = split[j].Item2;
                    var nextCorner1 = split[j + 1].Item2;
                    var nextCorner2 = split[j + 2].Item2;
                    var splitBevelTypeFace1 = split[j].Item3;
                    var splitBevelTypeFace2 = split[j + 1].Item3;
                    var splitBevelTypeFace3 = split[j + 2].Item3;

                    // The sweep plane is taken along the piece's line in the working plane.
                    Plane profilePlane = ExtrudeProfileHelper.CalculateProfilePlane(workingPlane,
                        new Line2D(currentCorner1.SourcePoint, nextCorner1.SourcePoint));
                    
                    // The start cut treats the swept piece as the second of the pair; the end cut
                    // below treats it as the first.
                    Plane cutPlaneBetweenTwoBevelPartsFace1 = CalculateCutPlaneBetweenTwoBevelParts(
                        previousCorner1, currentCorner1, nextCorner1, splitBevelTypeFace1, splitBevelTypeFace2,
                        BevelPartOrder.SecondPartBeveled, workingPlane);

                    Plane cutPlaneBetweenTwoBevelPartsFace2 = CalculateCutPlaneBetweenTwoBevelParts(
                        currentCorner1, nextCorner1, nextCorner2, splitBevelTypeFace2, splitBevelTypeFace3,
                        BevelPartOrder.FirstPartBeveled, workingPlane);

                    // When a cut plane can't be built, for example when the bisector is NaN, the
                    // piece is left out and nothing is added for it.
                    if (profilePlane != null && cutPlaneBetweenTwoBevelPartsFace1 != null &&
                        cutPlaneBetweenTwoBevelPartsFace2 != null)
                    {
                        IndexedFaceSet fragmentIndexedFaceSet = null;
                        
                        bool startCapBevelEnabled;

                        // Without a split (three entries) or at the split edge's own start, the
                        // start gets a cap only where the two types differ; at an inner split
                        // point it is always capped. A count above three arises only from the
                        // split branch, so splitSegment is set whenever it is read here.
                        startCapBevelEnabled = split.Count <= 3 || splitSegment.P1.Equals(currentCorner1.SourcePoint)
                            ? IsProfilePlaneNeedToBeCapped(splitBevelTypeFace1, splitBevelTypeFace2)
                            : true;
                        
                        bool endCapBevelEnabled;

                        // Same rule for the end cap, tested against the split edge's end point.
                        endCapBevelEnabled = split.Count <= 3 || splitSegment.P2.Equals(nextCorner1.SourcePoint)
                            ? IsProfilePlaneNeedToBeCapped(splitBevelTypeFace2, splitBevelTypeFace3)
                            : true;
                        
                        // Types in the chain were defaulted earlier, so one of the two cases
                        // applies: the bevel profile for BevelProfile, and the plain rectangle for
                        // SkipProfile.
                        if (splitBevelTypeFace2 != null)
                        {
                            switch (splitBevelTypeFace2)
                            {
                                case ProfileApplyType.BevelProfile:
                                    fragmentIndexedFaceSet = ExtrudeProfileHelper.CreateBevelProfilePart(
                                        profileShape,
                                        profilePlane,
                                        cutPlaneBetweenTwoBevelPartsFace1,
                                        cutPlaneBetweenTwoBevelPartsFace2,
                                        startCapBevelEnabled,
                                        endCapBevelEnabled
                                    );
                                    break;
                                case ProfileApplyType.SkipProfile:
                                    fragmentIndexedFaceSet = ExtrudeProfileHelper.CreateBevelProfilePart(
                                        cornerPath,
                                        profilePlane,
                                        cutPlaneBetweenTwoBevelPartsFace1,
                                        cutPlaneBetweenTwoBevelPartsFace2,
                                        startCapBevelEnabled,
                                        endCapBevelEnabled
                                    );
                                    break;
                            }
                        }

                        // Pieces are merged without texture coordinates;
                        // CreateTopOutsideBeveledGeometry applies box mapping to the merged mesh
                        // afterwards.
                        resultIndexedFaceSet.AddGeometryWithoutTextureCoords(fragmentIndexedFaceSet);
                    }
                }
            }

            return resultIndexedFaceSet;
        }

        /// <summary>
        /// Edges that lie on no face are treated as skipped, so the dispatcher in
        /// CalculateCutPlaneBetweenTwoBevelParts always receives two non-null types.
        /// </summary>
        private static void SetDefaultBevelTypeWhenInputBevelTypesAreNull(
            ref ProfileApplyType? bevelType1,
            ref ProfileApplyType? bevelType2,
            ref ProfileApplyType? bevelType3)
        {
            if (bevelType1 == null)
            {
                bevelType1 =  ProfileApplyType.SkipProfile;
            }
            if (bevelType2 == null)
            {
                bevelType2 = ProfileApplyType.SkipProfile;
            }
            if (bevelType3 == null)
            {
                bevelType3 = ProfileApplyType.SkipProfile;
            }
        }

        /// <summary>
        /// Picks the cut plane at the corner between two pieces. Two equal types use the bisector
        /// whatever the order. For mixed types, when no bisector fallback applies, the plane's
        /// normal comes from the neighbouring piece's edge; it passes through SourcePoint when the
        /// piece being cut is the beveled one and through CornerPoint when it is the skipped one. A
        /// null type matches no branch and gives null.
        /// </summary>
        private static Plane CalculateCutPlaneBetweenTwoBevelParts(
            SingleCorner previousCorner,
            SingleCorner currentCorner,
            SingleCorner nextCorner,
            ProfileApplyType? bevelTypeFirstPart,
            ProfileApplyType? bevelTypeSecondPart,
            BevelPartOrder bevelPartOrder,
            Plane workingPlane)
        {
            Plane intersectionPlane = null;

            if (bevelTypeFirstPart.Equals(ProfileApplyType.SkipProfile) && bevelTypeSecondPart.Equals(ProfileApplyType.SkipProfile))
            {
                intersectionPlane = GetIntersectionPlaneTo_SkipProfile_SkipProfile(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            if (bevelTypeFirstPart.Equals(ProfileApplyType.SkipProfile) &&
                bevelTypeSecondPart.Equals(ProfileApplyType.BevelProfile) &&
                bevelPartOrder.Equals(BevelPartOrder.FirstPartBeveled))
            {
                intersectionPlane = GetIntersectionPlaneTo_SkipProfile_BevelProfile_FirstPartIsBeveled(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            if (bevelTypeFirstPart.Equals(ProfileApplyType.SkipProfile) &&
                bevelTypeSecondPart.Equals(ProfileApplyType.BevelProfile) &&
                bevelPartOrder.Equals(BevelPartOrder.SecondPartBeveled))
            {
                intersectionPlane =
                    GetIntersectionPlaneTo_SkipProfile_BevelProfile_SecondPartIsBeveled(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            if (bevelTypeFirstPart.Equals(ProfileApplyType.BevelProfile) &&
                bevelTypeSecondPart.Equals(ProfileApplyType.SkipProfile) &&
                bevelPartOrder.Equals(BevelPartOrder.FirstPartBeveled))
            {
                intersectionPlane =
                    GetIntersectionPlaneTo_BevelProfile_SkipProfile_FirstPartIsBeveled(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            if (bevelTypeFirstPart.Equals(ProfileApplyType.BevelProfile) &&
                bevelTypeSecondPart.Equals(ProfileApplyType.SkipProfile) &&
                bevelPartOrder.Equals(BevelPartOrder.SecondPartBeveled))
            {
                intersectionPlane =
                    GetIntersectionPlaneTo_BevelProfile_SkipProfile_SecondPartIsBeveled(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            if (bevelTypeFirstPart.Equals(ProfileApplyType.BevelProfile) &&
                bevelTypeSecondPart.Equals(ProfileApplyType.BevelProfile))
            {
                intersectionPlane = GetIntersectionPlaneTo_BevelProfile_BevelProfile(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            return intersectionPlane;
        }

        /// <summary>
        /// Case where the cut piece is the beveled first part: the normal comes from the skipped
        /// edge current→next, through SourcePoint, so the cut follows that edge's line.
        /// </summary>
        private static Plane GetIntersectionPlaneTo_BevelProfile_SkipProfile_FirstPartIsBeveled(
            SingleCorner previousCorner,
            SingleCorner currentCorner,
            SingleCorner nextCorner,
            Plane workingPlane)
        {
            if (IsStandardIntersectionPlaneNeedToBeReturned(previousCorner, currentCorner, nextCorner))
            {
                return GetIntersectionPlaneFromBisector(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            // The 2D edge normal is mapped into 3D by the working plane, so the plane's normal
            // lies in the working plane.
            Vector2D segSecond = new Vector2D(currentCorner.SourcePoint, nextCorner.SourcePoint);
            Vector2D secondBevelNormal = segSecond.Normal();
            secondBevelNormal.Normalize();
            return new Plane(workingPlane.TransformTo3D(currentCorner.SourcePoint),
                workingPlane.TransformTo3D(secondBevelNormal));
        }

        /// <summary>
        /// Case where the cut piece is the beveled second part: the normal comes from the skipped
        /// edge previous→current, through SourcePoint.
        /// </summary>
        private static Plane GetIntersectionPlaneTo_SkipProfile_BevelProfile_SecondPartIsBeveled(SingleCorner previousCorner, SingleCorner currentCorner,
            SingleCorner nextCorner,
            Plane workingPlane)
        {
            if (IsStandardIntersectionPlaneNeedToBeReturned(previousCorner, currentCorner, nextCorner))
            {
                return GetIntersectionPlaneFromBisector(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            Vector2D segSecond = new Vector2D(previousCorner.SourcePoint, currentCorner.SourcePoint);
            Vector2D secondBevelNormal = segSecond.Normal();
            secondBevelNormal.Normalize();
            return new Plane(workingPlane.TransformTo3D(currentCorner.SourcePoint),
                workingPlane.TransformTo3D(secondBevelNormal));
        }

        /// <summary>
        /// Case where the cut piece is the skipped second part: the normal comes from the beveled
        /// edge previous→current, and the plane passes through the offset CornerPoint.
        /// </summary>
        private static Plane GetIntersectionPlaneTo_BevelProfile_SkipProfile_SecondPartIsBeveled(SingleCorner previousCorner, SingleCorner currentCorner,
            SingleCorner nextCorner,
            Plane workingPlane)
        {
            if (IsStandardIntersectionPlaneNeedToBeReturned(previousCorner, currentCorner, nextCorner))
            {
                return GetIntersectionPlaneFromBisector(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            Vector2D segSecond = new Vector2D(previousCorner.SourcePoint, currentCorner.SourcePoint);
            Vector2D secondBevelNormal = segSecond.Normal();
            secondBevelNormal.Normalize();
            return new Plane(workingPlane.TransformTo3D(currentCorner.CornerPoint),
                workingPlane.TransformTo3D(secondBevelNormal));
        }

        /// <summary>
        /// Two skipped pieces meet on a bisector plane.
        /// </summary>
        private static Plane GetIntersectionPlaneTo_SkipProfile_SkipProfile(SingleCorner previousCorner, SingleCorner currentCorner, SingleCorner nextCorner,
            Plane workingPlane)
        {
            return GetIntersectionPlaneFromBisector(previousCorner, currentCorner, nextCorner, workingPlane);
        }

        /// <summary>
        /// Miter plane at the current corner: its normal is perpendicular to the bisector of the
        /// two edges, so the plane contains the bisector direction. Returns null when the bisector
        /// helper yields NaN, and the caller then drops the piece.
        /// </summary>
        private static Plane GetIntersectionPlaneFromBisector(SingleCorner previousCorner, SingleCorner currentCorner,
            SingleCorner nextCorner, Plane workingPlane)
        {
            Line2D prevLine = new Line2D(previousCorner.SourcePoint, currentCorner.SourcePoint);
            Line2D bvlNextLine = new Line2D(currentCorner.SourcePoint, nextCorner.SourcePoint);
            Vector2D bisector = ExtrudeProfileHelper.GetBisectorVectorOfTwoLines(prevLine, bvlNextLine);

            if (bisector.IsNaN())
            {
                return null;
            }

            Vector2D bisectorNormal = bisector.Normal();

            return new Plane(workingPlane.TransformTo3D(currentCorner.SourcePoint),
                workingPlane.TransformTo3D(bisectorNormal));
        }

        /// <summary>
        /// Caps only where the types change. Two equal types meet on the same bisector plane, since
        /// those cases ignore part order, so their sweeps close against each other. Two nulls also
        /// count as equal.
        /// </summary>
        private static bool IsProfilePlaneNeedToBeCapped(ProfileApplyType? bevelTypeFace1, ProfileApplyType? bevelTypeFace2)
        {
            if (!bevelTypeFace1.Equals(bevelTypeFace2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Path (0,0) → (w,0) → (w,h) → (0,h) with no ClosePath call; for 10 by 5 it ends at (0,5).
        /// </summary>
        private static GeneralPath GetSimpleCornerShape(double widgth, double height)
        {
            GeneralPath res = new GeneralPath();

            res.MoveTo(0, 0);
            res.LineTo(widgth, 0);
            res.LineTo(widgth, height);
            res.LineTo(0, height);

            return res;
        }

        /// <summary>
        /// Returns null and a null inside path when the outline is thinner than 0.000001 in either
        /// direction or no face has a top bevel. Otherwise it returns the swept top-bevel mesh and,
        /// through insideTopPath, the outline offset by the bevel width, which the side and cap
        /// builders use.
        /// </summary>
        public static IndexedFaceSet CreateTopOutsideBeveledGeometry(Mural mural, out GeneralPath insideTopPath)
        {
            Plane topPlane = GetTopPlaneFromMural(mural);

            GeneralPath topShape = GetTopShapeFromMural(mural);

            List<(Segment2D, List<Segment2D>)> buildOut = null;
            // Overlaps with other countertops are collected only for AdvancedCounterTopMural; for
            // other murals buildOut stays null and no edge is split.
            if (mural is AdvancedCounterTopMural counterTopMural)
            {
                buildOut = GetTopShapeFromAdvancedCountertopMural(counterTopMural);
            }

            Rectangle2D bounds = topShape.GetBounds();

            if (bounds.Width < 0.000001 || bounds.Height < 0.000001)
            {
                insideTopPath = null;
                return null;
            }

            FaceBevel topBevel = GetTopFaceBevelFromFaces(mural.Faces);

            if (topBevel != null)
            {
                // Corners are offset by the bevel width, so each CornerPoint marks where the bevel
                // ends on the top surface.
                SingleCornerCollection corners = GetCorners(topShape, topBevel.Width);

                IndexedFaceSet resultIndexedFaceSet = CreateBeveledCornersGeometry(mural.Faces,
                    topBevel.ProfileShape,
                    topPlane,
                    corners,
                    BevelOrientationType.Outside,
                    BevelPositionType.Top,
                    buildOut
                );

                // The inside path is read from the same corners used for the sweep, so it meets
                // the inner edge of the bevel.
                insideTopPath = CreateInsidePathFromCorners(corners);

                TextureCoordinateBuilder.ApplyBoxMapping(resultIndexedFaceSet);

                resultIndexedFaceSet.RebuildNormals(SIDE_NORMALS_RECALCULATION_VALUE);

                return resultIndexedFaceSet;
            }

            insideTopPath = null;
            return null;
        }

        /// <summary>
        /// Finds, for each edge of this countertop, the stretches where faces of other countertops
        /// in the same room lie along it in the opposite direction. Height ranges count as
        /// overlapping when they touch: 90–94 and 94–98 are kept because neither 94 &gt; 94 nor 98
        /// &lt; 90 holds. Returns an empty list when the mural has no room.
        /// </summary>
        public static List<(Segment2D, List<Segment2D>)> GetTopShapeFromAdvancedCountertopMural(AdvancedCounterTopMural mural)
        {
            var myGlobalLine = new List<(Segment2D, List<Segment2D>)>();  
            if (mural.Room == null)
            {
                return myGlobalLine;
            }

            List<AdvancedCounterTopMural> murals = new List<AdvancedCounterTopMural>();

            double myBottom = mural.GlobalMountingHeight;
            double myTop = mural.GlobalMountingHeight + mural.Height;

            foreach (var tmpMural in mural.Room.Murals)
            {
                if (tmpMural.GlobalMountingHeight > myTop || tmpMural.GlobalMountingHeight + tmpMural.Height < myBottom)
                {
                    continue;
                }

                if (tmpMural is AdvancedCounterTopMural tmpCTMural && tmpMural != mural)
                {
                    murals.Add(tmpCTMural);
                }
            }

            // Each entry holds the edge, its unit direction and the list of overlaps. The foreach
            // below copies the tuples, but Item3 is a List reference, so Add still fills the list
            // stored here.
            var myLines = new List<(Segment2D, Vector2D, List<Segment2D>)>();
            foreach (var face in mural.Faces)
            {
                var myLine = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
                myLines.Add((myLine, myLine.GetNormalizedVector(), new List<Segment2D>()));
            }

            // Compared with squared distances, so the point tolerance is about 0.316, the square
            // root of 0.1.
            double squaredEps = 0.1;

            foreach (var tmpMural in murals)
            {
                foreach (var tmpFace in tmpMural.Faces)
                {
                    var tmpLine = new Segment2D(tmpFace.GlobalStartPoint, tmpFace.GlobalEndPoint);
                    Vector2D tmpLineVector = tmpLine.GetNormalizedVector();

                    foreach (var lineTuple in myLines)
                    {
                        // Keeps only faces running opposite to this edge: the dot product of the
                        // unit vectors must be within 0.001 of -1. (1,0) against (-1,0) passes;
                        // (1,0) against (0,1) gives 0 and is skipped.
                        if (Math.Abs(tmpLineVector * lineTuple.Item2 + 1) > 0.001)
                        {
                            continue;
                        }

                        // Both ends of the other face must lie within tolerance of their
                        // projections onto this edge. Because the face runs opposite, its end
                        // point projects nearer this edge's start, so tail is the overlap's start
                        // and head its end.
                        var tail = lineTuple.Item1.Project(tmpLine.P2);
                        if (tail.DistanceSqr(tmpLine.P2) > squaredEps)
                        {
                            continue;
                        }
                        var head = lineTuple.Item1.Project(tmpLine.P1);
                        if (head.DistanceSqr(tmpLine.P1) > squaredEps)
                        {
                            continue;
                        }

                        // Rejects faces with no overlap ahead of this edge's start or before its
                        // end. For edge (0,0)-(100,0) and a face from (50,0) to (20,0), head is
                        // (50,0) at +50 from P1 and tail is (20,0) at -80 from P2, so it is kept.
                        if (new Vector2D(lineTuple.Item1.P1, head) * lineTuple.Item2 <= 0 || new Vector2D(lineTuple.Item1.P2, tail) * lineTuple.Item2 >= 0)
                        {
                            continue;
                        }
                        // An overlap start before the edge start is clamped to P1. Otherwise it is
                        // moved forward by the width of the neighbouring face's top bevel: tail
                        // (20,0) with width 2 becomes (22,0).
                        if (new Vector2D(lineTuple.Item1.P1, tail) * lineTuple.Item2 <= 0)
                        {
                            tail = lineTuple.Item1.P1;
                        }
                        else if (tmpFace.NextFace.IsTopSideBeveled && tmpFace.NextFace.TopFaceBevel != null)
                        {
                            tail += lineTuple.Item2 * tmpFace.NextFace.TopFaceBevel.Width;
                        }
                        // The end is clamped to P2 in the same way, or else pulled back by the
                        // previous face's bevel width: head (50,0) with width 2 becomes (48,0),
                        // giving the overlap (22,0)-(48,0).
                        if (new Vector2D(lineTuple.Item1.P2, head) * lineTuple.Item2 >= 0)
                        {
                            head = lineTuple.Item1.P2;
                        }
                        else if (tmpFace.PrevFace.IsTopSideBeveled && tmpFace.PrevFace.TopFaceBevel != null)
                        {
                            head -= lineTuple.Item2 * tmpFace.PrevFace.TopFaceBevel.Width;
                        }

                        lineTuple.Item3.Add(new Segment2D(tail, head));
                    }
                }
            }

            foreach (var item in myLines)
            {
                Point2D p0 = item.Item1.P1;
                // Sorted by distance from the edge start to each overlap start, because
                // CreateBeveledCornersGeometry walks the overlaps from P1 toward P2.
                item.Item3.Sort(new Comparison<Segment2D>((x, y) => { return p0.Distance(x.P1).CompareTo(p0.Distance(y.P1));}));
                
                myGlobalLine.Add((item.Item1, item.Item3));
            }

            return myGlobalLine;
        }

        /// <summary>
        /// Builds a ring from the CornerPoint of each corner in order; AddUnique drops repeated
        /// points.
        /// </summary>
        private static GeneralPath CreateInsidePathFromCorners(
            IEnumerable<SingleCorner> corners)
        {
            Ring ring = new Ring();

            foreach (SingleCorner corner in corners)
            {
                ring.Points.AddUnique(corner.CornerPoint);
            }

            return RingTools.RingToGeneralPath(ring);
        }

        /// <summary>
        /// Two beveled pieces meet on a bisector plane, as in the skip-skip case.
        /// </summary>
        private static Plane GetIntersectionPlaneTo_BevelProfile_BevelProfile(SingleCorner previousCorner, SingleCorner currentCorner, SingleCorner nextCorner,
            Plane workingPlane)
        {
            return GetIntersectionPlaneFromBisector(previousCorner, currentCorner, nextCorner, workingPlane);
        }

        /// <summary>
        /// Case where the cut piece is the skipped first part: the normal comes from the beveled
        /// edge current→next, and the plane passes through the offset CornerPoint.
        /// </summary>
        private static Plane GetIntersectionPlaneTo_SkipProfile_BevelProfile_FirstPartIsBeveled(SingleCorner previousCorner, SingleCorner currentCorner,
            SingleCorner nextCorner,
            Plane workingPlane)
        {
            if (IsStandardIntersectionPlaneNeedToBeReturned(previousCorner, currentCorner, nextCorner))
            {
                return GetIntersectionPlaneFromBisector(previousCorner, currentCorner, nextCorner, workingPlane);
            }

            Vector2D segSecond = new Vector2D(currentCorner.SourcePoint, nextCorner.SourcePoint);
            Vector2D secondBevelNormal = segSecond.Normal();
            secondBevelNormal.Normalize();
            return new Plane(workingPlane.TransformTo3D(currentCorner.CornerPoint),
                workingPlane.TransformTo3D(secondBevelNormal));
        }

        /// <summary>
        /// The bisector is used when either edge at the corner is shorter than
        /// LINE_LENGTH_THRESHOLD, or when both edges point the same way and no corner turn exists
        /// to follow.
        /// </summary>
        private static bool IsStandardIntersectionPlaneNeedToBeReturned(SingleCorner previousCorner, SingleCorner currentCorner,
            SingleCorner nextCorner)
        {
            if (DistanceOfLineLessThen(previousCorner, currentCorner, nextCorner, LINE_LENGTH_THRESHOLD))
            {
                return true;
            }

            if (IsTwoLinesLieInSameDirection(new Line2D(previousCorner.SourcePoint, currentCorner.SourcePoint),
                new Line2D(currentCorner.SourcePoint, nextCorner.SourcePoint)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares normalized directions with exact equality to 1.0. (1,0) and (2,0) give exactly
        /// 1 and return true; opposite edges give -1, and tiny rounding differences give false.
        /// </summary>
        private static bool IsTwoLinesLieInSameDirection(Line2D line1, Line2D line2)
        {
            Vector2D prevLine = new Vector2D(line1.GetP1(), line1.GetP2());

            prevLine.Normalize();

            Vector2D nextLine = new Vector2D(line2.GetP1(), line2.GetP2());

            nextLine.Normalize();

            if ((prevLine * nextLine).Equals(1.0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check for line length in polygon.
        /// </summary>
        private static bool DistanceOfLineLessThen(SingleCorner previousCorner, SingleCorner currentCorner,
            SingleCorner nextCorner, double lineLenghtThreshold)
        {
            // Both edges meeting at the current corner are measured, and the test is strict: an
            // edge exactly 25 long does not trigger it.
            Line2D bvlPrevLine = new Line2D(previousCorner.SourcePoint, currentCorner.SourcePoint);
            Line2D bvlNextLine = new Line2D(currentCorner.SourcePoint, nextCorner.SourcePoint);

            if (bvlPrevLine.Length < lineLenghtThreshold || bvlNextLine.Length < lineLenghtThreshold)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Outline of all faces, mapped by the mural's own 2D matrix; the overload below takes a
        /// caller-supplied matrix instead.
        /// </summary>
        public static GeneralPath GetTopShapeFromMural(Mural mural)
        {
            GeneralPath res = GetTopShapeFromFaces(mural.Faces);
            return new GeneralPath(mural.GetMatrix2D().CreateTransformedShape(res));
        }

        public static GeneralPath GetTopShapeFromMural(Mural mural, AffineTransform transformMatrix)
        {
            GeneralPath res = GetTopShapeFromFaces(mural.Faces);
            return new GeneralPath(transformMatrix.CreateTransformedShape(res));
        }

        /// <summary>
        /// Collects the points of each face shape in face order, and AddUnique keeps a point shared
        /// by two faces only once. The result is one ring rather than the separate face shapes.
        /// </summary>
        private static GeneralPath GetTopShapeFromFaces(IEnumerable<ConstructionFace> faces)
        {
            Ring ring = new Ring();

            foreach (ConstructionFace cf in faces)
            {
                foreach (Point2D pt in ShapeTools.CreatePointsFromShape(cf.Shape))
                {
                    ring.Points.AddUnique(pt);
                }
            }

            return RingTools.RingToGeneralPath(ring);
        }

        /// <summary>
        /// Casts the top surface to PlaneSurface, so a mural whose top surface is another type
        /// throws InvalidCastException. Callers such as CreateSideGeometry transform the returned
        /// plane.
        /// </summary>
        private static Plane GetTopPlaneFromMural(Mural mural)
        {
            return ((PlaneSurface)(mural.TopFace.Surface)).Plane.Clone();
        }

        private static SingleCorner GetCornerPoints(Point2D pt1, Point2D pt2, Point2D pt3,
            double scaleCoeff)
        {
            // Each edge of the turn pt1→pt2→pt3 is offset by scaleCoeff, and pt is where the two
            // offset lines cross, while pt2 remains the original vertex.
            Line2D line1 = LineSpline.GetOutline(new Line2D(pt1, pt2), scaleCoeff);
            Line2D line2 = LineSpline.GetOutline(new Line2D(pt2, pt3), scaleCoeff);

            Point2D pt;

            pt = CalculateCrossPoint(line1, line2);
            // For parallel offset lines there is no crossing, so the start of the second offset
            // line is used.
            if (pt.IsNaN())
            {
                pt = line2.GetP1();
            }

            Point2D rez1 = Point2D.NaN;
            Point2D rez2 = Point2D.NaN;

            Segment2D seg1 = null;
            Segment2D seg2 = null;

            // RelativeCCW tells which way the path turns at pt2; a negative offset, as used for
            // apertures, flips it. A side of 0 (collinear points) matches neither branch, leaving
            // the projections NaN and isFullBevel false.
            int side = Line2D.RelativeCCW(pt1.X, pt1.Y, pt2.X, pt2.Y, pt3.X, pt3.Y);
            if (scaleCoeff < 0)
            {
                side *= -1;
            }

            // On side -1 the original vertex is projected onto the two offset segments; on side 1
            // the crossing point is projected onto the original segments.
            if (side == -1)
            {
                seg1 = new Segment2D(line1.GetP1(), line1.GetP2());
                seg2 = new Segment2D(line2.GetP1(), line2.GetP2());
                rez1 = seg1.Project(pt2);
                rez2 = seg2.Project(pt2);
            }
            else if (side == 1)
            {
                seg1 = new Segment2D(pt1, pt2);
                seg2 = new Segment2D(pt2, pt3);
                rez1 = seg1.Project(pt);
                rez2 = seg2.Project(pt);
            }

            bool isConvex = side == 1;
            bool isFullBevel = false;

            if (seg1 != null && seg2 != null)
            {
                // Turns within 0.1 of a multiple of 90 set isFullBevel: 90 % 90 gives 0, and
                // 179.95 gives 89.95, while 135 gives 45 and does not. An edge shorter than the
                // absolute offset clears it again: an edge 5 long with offset 10 gives false.
                double angle = seg1.GetAngle(seg2) % 90.0;

                if (angle < 0.1 || (angle > 89.9 && angle < 90.1))
                {
                    isFullBevel = true;
                }

                if (pt1.Distance(pt2) < Math.Abs(scaleCoeff) || pt2.Distance(pt3) < Math.Abs(scaleCoeff))
                {
                    isFullBevel = false;
                }
            }

            return new SingleCorner(pt, rez1, rez2, pt2, isFullBevel, isConvex);
        }

        /// <summary>
        /// Walks the path and emits a corner at each vertex. Every LineTo after the second adds the
        /// corner at the previous vertex; Close inserts the corner at the first vertex in front and
        /// appends the one at the last vertex. For square A, B, C, D the LineTo steps yield B and
        /// C, and Close yields A at the front and D at the end, giving A, B, C, D.
        /// </summary>
        public static SingleCornerCollection GetCorners(GeneralPath workShape, double tileHeight)
        {
            PathIterator pit = workShape.GetPathIterator(null);

            Point2D firstPoint = Point2D.NaN;
            Point2D nextPoint = Point2D.NaN;
            Point2D lastPoint = Point2D.NaN;
            Point2D lastLinePoint = Point2D.NaN;
            int counter = 0;
            SingleCornerCollection corners = new SingleCornerCollection();

            double[] coords = new double[6];
            while (!pit.IsDone())
            {
                PathIteratorSeg res = pit.CurrentSegment(coords);
                switch (res)
                {
                    case PathIteratorSeg.MoveTo:
                        firstPoint = new Point2D(coords[0], coords[1]);
                        lastPoint = firstPoint;
                        lastLinePoint = firstPoint;
                        break;

                    case PathIteratorSeg.LineTo:
                        // counter counts LineTo segments; nextPoint keeps the second vertex so
                        // Close can build the corner at the first vertex.
                        counter++;
                        Point2D currPoint = new Point2D(coords[0], coords[1]);
                        if (counter == 1)
                        {
                            nextPoint = currPoint;
                        }

                        if (counter >= 2)
                        {
                            corners.Add(GetCornerPoints(lastLinePoint, lastPoint, currPoint, tileHeight));

                            lastLinePoint = lastPoint;
                        }

                        lastPoint = currPoint;

                        break;
                    case PathIteratorSeg.Close:
                        // With a single LineTo there is no turn; both end corners are taken from
                        // the ends of the one offset line, with NaN projections.
                        if (counter > 1)
                        {
                            corners.Insert(0, GetCornerPoints(lastPoint, firstPoint, nextPoint, tileHeight));
                            corners.Add(GetCornerPoints(lastLinePoint, lastPoint, firstPoint, tileHeight));
                        }
                        else
                        {
                            Line2D p1 = LineSpline.GetOutline(new Line2D(firstPoint, nextPoint), tileHeight);
                            corners.Insert(0,
                                new SingleCorner(p1.GetP1(), Point2D.NaN, Point2D.NaN, firstPoint, false,
                                    false));

                            Line2D p3 = LineSpline.GetOutline(new Line2D(lastLinePoint, lastPoint), tileHeight);
                            corners.Add(new SingleCorner(p3.GetP2(), Point2D.NaN, Point2D.NaN, lastPoint, false, false));
                        }


                        break;

                    default:
                        // Curve segments are rejected, so the outline must be made of straight
                        // lines.
                        throw new NotSupportedException();
                }

                pit.Next();
            }

            return corners;
        }

        /// <summary>
        /// First face carrying a built-on profile, or null when none does.
        /// </summary>
        private static FaceBevel GetBuiltOnProfileFromFaces(IEnumerable<ConstructionFace> faces)
        {
            foreach (ConstructionFace face in faces)
            {
                if (face.IsBuiltOnProfileApplied)
                {
                    return face.BuiltOnProfile;
                }
            }

            return null;
        }

        /// <summary>
        /// Appends, without joining, the shape of each face that carries a built-on profile. Unless
        /// skipNextFaces is set, each shape is trimmed at ends whose neighbours have a top bevel,
        /// and the result is mapped by the mural's 2D matrix.
        /// </summary>
        private static GeneralPath CreateShapeForBuildOnGeometryFromFaces(Mural mural, bool skipNextFaces = false)
        {
            GeneralPath res = new GeneralPath();

            foreach (ConstructionFace face in mural.Faces)
            {
                if (face.IsBuiltOnProfileApplied)
                {
                    Shape shape = null;

                    if (skipNextFaces)
                    {
                        shape = face.Shape;
                    }
                    else
                    {
                        shape = GetShapeForBuiltOnProfile(face.PrevFace, face, face.NextFace);
                    }

                    res.Append(shape, false);
                }
            }

            return new GeneralPath(mural.GetMatrix2D().CreateTransformedShape(res));
        }

        /// <summary>
        /// Shortens the face by the neighbouring top bevel widths and returns a straight line. From
        /// (0,0) to (100,0), with bevel widths 3 before and 4 after, it gives (3,0)-(96,0). Both
        /// neighbours must be non-null, and a curved face becomes a straight chord whenever it is
        /// trimmed.
        /// </summary>
        private static Shape GetShapeForBuiltOnProfile(ConstructionFace previousFace, ConstructionFace face, ConstructionFace nextFace)
        {
            if ( !previousFace.IsTopSideBeveled && !nextFace.IsTopSideBeveled)
            {
                return face.Shape;
            }

            Point2D startPoint = face.StartPoint;
            Point2D endPoint = face.EndPoint;

            if (previousFace.IsTopSideBeveled)
            {
                Vector2D segDiff = new Vector2D(startPoint, endPoint);
                segDiff.Normalize();
                Vector2D roundDelta = segDiff * previousFace.TopFaceBevel.Width;
                startPoint = startPoint + roundDelta;
            }

            if (nextFace.IsTopSideBeveled)
            {
                Vector2D segDiff = new Vector2D(endPoint, startPoint);
                segDiff.Normalize();
                Vector2D roundDelta = segDiff * nextFace.TopFaceBevel.Width;
                endPoint = endPoint + roundDelta;
            }

            return new GeneralPath(
                new Line2DCollection { new Line2D(startPoint, endPoint) }, false);
        }

        /// <summary>
        /// Combines the inner walls of horizontal apertures with walls for each connection region
        /// on the top surface. Each connection region is extruded from the top plane down by the
        /// mural height. Connector meshes without coordinates are dropped and are added with Add,
        /// unlike the aperture meshes.
        /// </summary>
        public static IndexedFaceSet CreateAperturesInternalExtrusion(Mural mural)
        {
            IndexedFaceSet resultIndexedFaceSet = new IndexedFaceSet();

            foreach (Aperture aperture in mural.Apertures)
            {
                IndexedFaceSet indexedFaceSetAperture = CreateSingleApertureGeometries(aperture, mural);

                if (indexedFaceSetAperture != null)
                {
                    resultIndexedFaceSet.AddGeometryWithoutTextureCoords(indexedFaceSetAperture);
                }
            }

            foreach (Region region in mural.TopFace.Surface.MainRegion.Connections)
            {
                GeneralPath path = GetGeneralPathFromRoomObjectConnectionRegion(mural,
                    region,
                    mural.TopFace.Surface);

                if (path != null)
                {
                    Plane top = GetTopPlaneFromMural(mural);

                    Plane topPlane = top.Clone();

                    Plane bottomPlane = top.Clone();

                    bottomPlane.Transform(Matrix4D.BuildTranslation(0, 0, -mural.Height));

                    IndexedFaceSet indexedFaceSetOfConnector = ExtrudeProfileHelper.CreateBevelProfilePart(path, top,
                        topPlane, bottomPlane, false, false);

                    TextureCoordinateBuilder.ApplyBoxMapping(indexedFaceSetOfConnector);

                    indexedFaceSetOfConnector.RebuildNormals();

                    if (indexedFaceSetOfConnector.Coords.Count > 0)
                    {
                        resultIndexedFaceSet.Add(indexedFaceSetOfConnector);
                    }
                }
            }

            return resultIndexedFaceSet;
        }

        /// <summary>
        /// Prefers the front half's faces, uses the back half's when only it exists, and returns
        /// null when the aperture has neither.
        /// </summary>
        private static FaceCollection GetFacesFromAperture(Aperture aperture)
        {
            if (aperture.FrontHalf == null && aperture.BackHalf != null)
            {
                return aperture.BackHalf.Faces;
            }

            if (aperture.FrontHalf != null)
            {
                return aperture.FrontHalf.Faces;
            }

            return null;
        }

        /// <summary>
        /// Uses the same half preference as GetFacesFromAperture, so the faces and the matrix come
        /// from the same half.
        /// </summary>
        private static AffineTransform GetMatrrix2DFromAperture(Aperture aperture)
        {
            if (aperture.FrontHalf != null)
            {
                return aperture.FrontHalf.GetMatrix2D();
            }

            if (aperture.BackHalf != null)
            {
                return aperture.BackHalf.GetMatrix2D();
            }

            return null;
        }

        private static GeneralPath GetTopShapeFromAperture(Aperture aperture)
        {
            GeneralPath res = GetTopShapeFromFaces(GetFacesFromAperture(aperture));
            return new GeneralPath(GetMatrrix2DFromAperture(aperture).CreateTransformedShape(res));
        }

        /// <summary>
        /// No side wall is built when the top bevel is full, when it is taller than the mural, or
        /// when the top and bottom bevels together fill the height. Height 40 with bevels 15 and 25
        /// gives 40 &gt;= 40, so no wall is built.
        /// </summary>
        private static bool IsSideGeometryNeedToBeCreated(Mural mural)
        {
            FaceBevel topFaceBevel = GetTopFaceBevelFromFaces(mural.Faces);

            if (topFaceBevel != null && topFaceBevel.IsFullBevel)
            {
                return false;
            }

            if (topFaceBevel != null && topFaceBevel.Height > mural.Height)
            {
                return false;
            }

            FaceBevel bottomFaceBevel = GetBottomFaceBevelFromFaces(mural.Faces);

            double topBevelHeight = topFaceBevel != null ? topFaceBevel.Height : 0;
            double bottomBevelHeight = bottomFaceBevel != null ? bottomFaceBevel.Height : 0;

            if (topBevelHeight + bottomBevelHeight >= mural.Height)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sweeps the outline as a wall from the foot of the top bevel down by what remains after
        /// both bevels. For height 40, top bevel 10 and bottom bevel 5, sidePlane sits at -10 and
        /// bottomPlane at -35. Returns null when IsSideGeometryNeedToBeCreated says no wall is
        /// needed.
        /// </summary>
        public static Geometry3D CreateSideGeometry(Mural mural, GeneralPath insideTopPath, GeneralPath outsideTopPath)
        {
            if (IsSideGeometryNeedToBeCreated(mural))
            {
                GeneralPath topPath = outsideTopPath;

                // The inset outline is used where the top bevel also bevels its underside or is
                // taller than the mural, so the wall starts at the bevel's inner edge.
                if (IsInsideTopPathNeedToBeUsedForSideExtrusionAndBottomCap(mural))
                {
                    topPath = insideTopPath;
                }

                Plane topPlane = GetTopPlaneFromMural(mural);
                Plane sidePlane = GetTopPlaneFromMural(mural);

                FaceBevel topFaceBevel = GetTopFaceBevelFromFaces(mural.Faces);

                double topBevelHeight = topFaceBevel != null ? topFaceBevel.Height : 0;

                sidePlane.Transform(Matrix4D.BuildTranslation(0, 0, -topBevelHeight));
               
                Plane bottomPlane = sidePlane.Clone();

                FaceBevel bottomFaceBevel = GetBottomFaceBevelFromFaces(mural.Faces);

                double bottomBevelHeight = bottomFaceBevel != null ? bottomFaceBevel.Height : 0;

                double muralHeight = mural.Height - bottomBevelHeight - topBevelHeight;

                bottomPlane.Transform(Matrix4D.BuildTranslation(0, 0, -muralHeight));

                IndexedFaceSet indexedFaceSet =
                    ExtrudeProfileHelper.CreateBevelProfilePart(topPath, topPlane, bottomPlane,
                        sidePlane, false, false);

                indexedFaceSet.AllowDoubleSide = false;
                TextureCoordinateBuilder.ApplyBoxMapping(indexedFaceSet);

                indexedFaceSet.RebuildNormals(SIDE_NORMALS_RECALCULATION_VALUE);

                return indexedFaceSet;
            }

            return null;
        }

        /// <summary>
        /// True only when a top bevel exists and either bevels its bottom side or is taller than
        /// the mural.
        /// </summary>
        private static bool IsInsideTopPathNeedToBeUsedForSideExtrusionAndBottomCap(Mural mural)
        {
            FaceBevel topFaceBevel = GetTopFaceBevelFromFaces(mural.Faces);

            if (topFaceBevel != null)
            {
                if (topFaceBevel.IsBottomSideBeveled)
                {
                    return true;
                }

                if (topFaceBevel.Height > mural.Height)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// First face with a bottom bevel, or null.
        /// </summary>
        private static FaceBevel GetBottomFaceBevelFromFaces(IEnumerable<ConstructionFace> faces)
        {
            foreach (ConstructionFace face in faces)
            {
                if (face.IsBottomSideBeveled)
                {
                    return face.BottomFaceBevel;
                }
            }

            return null;
        }

        /// <summary>
        /// Sweeps the bottom bevel at the top plane with corners offset by the bottom bevel width,
        /// then moves the whole mesh down by the mural height. Unlike the top bevel, no box mapping
        /// or normal rebuild is applied here.
        /// </summary>
        public static IndexedFaceSet CreateBottomOutsideBevelGeometry(Mural mural)
        {
            if (IsBottomOutsideBevelGeometryNeedToBeCreated(mural))
            {
                FaceBevel bottomFaceBevel = GetBottomFaceBevelFromFaces(mural.Faces);
                Plane topPlane = GetTopPlaneFromMural(mural);

                SingleCornerCollection corners = GetCorners(GetTopShapeFromMural(mural), bottomFaceBevel.Width);

                IndexedFaceSet indexedFaceSet = CreateBeveledCornersGeometry(mural.Faces,
                    bottomFaceBevel.ProfileShape,
                    topPlane,
                    corners,
                    BevelOrientationType.Outside,
                    BevelPositionType.Bottom
                );

                indexedFaceSet.Transfrom(0, 0, (float)-mural.Height, 1.0f, 1.0f, 1.0f);

                return indexedFaceSet;
            }

            return null;
        }

        /// <summary>
        /// Skipped for a full top bevel, when there is no bottom bevel, or when the top bevel
        /// leaves less height than the bottom bevel needs. Height 40 with top 30 and bottom 15
        /// leaves 10 &lt; 15, so it is skipped.
        /// </summary>
        private static bool IsBottomOutsideBevelGeometryNeedToBeCreated(Mural mural)
        {
            FaceBevel topFaceBevel = GetTopFaceBevelFromFaces(mural.Faces);

            if (topFaceBevel != null && topFaceBevel.IsFullBevel)
            {
                return false;
            }

            FaceBevel bottomFaceBevel = GetBottomFaceBevelFromFaces(mural.Faces);

            if (bottomFaceBevel == null)
            {
                return false;
            }

            if (topFaceBevel != null && topFaceBevel.Height > mural.Height)
            {
                return false;
            }

            if (topFaceBevel != null && mural.Height - topFaceBevel.Height < bottomFaceBevel.Height)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The cap is the inside path, or the ground shape when no top bevel produced one, minus
        /// the aperture paths and the connection regions, laid on the top plane. The bottom cap
        /// passes true where this passes false.
        /// </summary>
        public static IndexedFaceSet CreateTopCapGeometry(Mural mural, GeneralPath insideTopPath,
            List<GeneralPath> topInsidePathList)
        {
            if (insideTopPath == null)
            {
                insideTopPath = new GeneralPath(mural.GetShapeOnGround());
            }

            Area resultArea = new Area();

            resultArea.Add(insideTopPath);

            foreach (GeneralPath path in topInsidePathList)
            {
                resultArea.Subtract(new Area(path));
            }

            foreach (Region region in mural.TopFace.Surface.MainRegion.Connections)
            {
                GeneralPath path = GetGeneralPathFromRoomObjectConnectionRegion(mural, region,
                    mural.TopFace.Surface);

                if (path != null)
                {
                    resultArea.Subtract(new Area(path));
                }
            }

            Plane topPlane = GetTopPlaneFromMural(mural);

            IndexedFaceSet indexedFaceSet = new IndexedFaceSet();

            indexedFaceSet.AddShape(resultArea, topPlane, false, 1);

            return indexedFaceSet;
        }

        /// <summary>
        /// Appends each aperture's bevel mesh into one result, and returns the inset paths in
        /// aperture order so the cap builders can subtract them.
        /// </summary>
        public static IndexedFaceSet CreateBeveledCornersOfApertures(Mural mural, BevelOrientationType bevelOrientation,
            BevelPositionType bevelPosition, out List<GeneralPath> topInsidePathList)
        {
            Plane workingPlane = GetTopPlaneFromMural(mural);

            IndexedFaceSet result = new IndexedFaceSet();

            topInsidePathList = new List<GeneralPath>();

            foreach (Aperture aperture in mural.Apertures)
            {
                GeneralPath path = CreateBeveledGeometryOfAperture(bevelOrientation, bevelPosition, aperture,
                    workingPlane, result);

                topInsidePathList.Add(path);
            }

            return result;
        }

        /// <summary>
        /// Only RoomObjectConnectionRegion yields a path; any other region type returns null. When
        /// the mural has a connector, the path is mapped by that connector's XY transform.
        /// </summary>
        private static GeneralPath GetGeneralPathFromRoomObjectConnectionRegion(Mural mural, Region region,
            Surface surface)
        {
            if (region is RoomObjectConnectionRegion connectionRegion)
            {
                GeneralPath path = new GeneralPath(connectionRegion.Area);

                if (mural.Connector != null)
                {
                    path.Transform(new AffineTransform(mural.GlobalConnector.CalculateTransformXY()));
                }

                return path;
            }

            return null;
        }

        /// <summary>
        /// Uses the fixed aperture profile with a negative corner offset, which flips the side test
        /// in GetCornerPoints so the offset goes to the other side of the aperture outline. The
        /// profile is stored as TopFaceBevel on every aperture face and stays there after the call.
        /// Returns the inset path from the corners.
        /// </summary>
        private static GeneralPath CreateBeveledGeometryOfAperture(BevelOrientationType bevelOrientation,
            BevelPositionType bevelPosition, Aperture aperture,
            Plane workingPlane,
            IndexedFaceSet resultGeometry)
        {
            FaceCollection faceCollection = GetFacesFromAperture(aperture);

            GeneralPath topShape = GetTopShapeFromAperture(aperture);

            var aperFBevel = new FaceBevel(GetApertureProfileShape());
            SingleCornerCollection corners = GetCorners(topShape, -aperFBevel.Width);

            foreach (var face in faceCollection)
            {
                face.TopFaceBevel = aperFBevel;
            }

            // CreateBeveledCornersGeometry positions the profile itself, so it is passed unpositioned.
            GeneralPath profileShape = aperFBevel.ProfileShape.Clone();

            IndexedFaceSet tmpRes = CreateBeveledCornersGeometry(faceCollection, profileShape, workingPlane, corners, bevelOrientation, bevelPosition);
                
            resultGeometry.AddGeometryWithoutTextureCoords(tmpRes);

            var r = CreateInsidePathFromCorners(corners);

            return r;
        }

        /// <summary>
        /// Builds a closed curve-and-line profile within x 0..10 and y 0..10, then mirrors it on
        /// both axes and shifts it right by its width. After the mirror it spans -10..0 on both
        /// axes, and after the shift x spans 0..10 and y -10..0.
        /// </summary>
        private static GeneralPath GetApertureProfileShape()
        {
            GeneralPath profileShape = new GeneralPath();
            profileShape.MoveTo(0, 0);
            profileShape.CurveTo(5, 0, 10, 5, 10, 10);
            profileShape.LineTo(0, 10);
            profileShape.ClosePath();
            profileShape.Transform(
                AffineTransform.GetScaleInstance(-1, -1));
            profileShape.Transform(
                AffineTransform.GetTranslateInstance(profileShape.GetBounds2D().Width, 0));
            return profileShape;
        }

        /// <summary>
        /// Builds walls only for horizontal apertures and returns null otherwise. The top of the
        /// wall is lowered by the aperture faces' top bevel height. The bottom sits at the mural's
        /// full top-bevel height when that bevel is full, otherwise at the aperture thickness, for
        /// example -20 for thickness 20.
        /// </summary>
        private static IndexedFaceSet CreateSingleApertureGeometries(Aperture aperture,
            Mural mural)
        {
            if (aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Horizontal)
            {
                Plane topPlane = GetTopPlaneFromMural(mural);

                Plane bevelTopPlane = topPlane.Clone();

                FaceBevel topFaceBevel = GetTopFaceBevelFromFaces(GetFacesFromAperture(aperture));

                double muralTopBevelHeight = topFaceBevel == null ? 0 : topFaceBevel.Height;

                bevelTopPlane.Transform(Matrix4D.BuildTranslation(0, 0, -muralTopBevelHeight));

                Plane bevelBottomPlane = topPlane.Clone();

                FaceBevel topFaceBevelMural = GetTopFaceBevelFromFaces(mural.Faces);

                if (topFaceBevelMural != null && topFaceBevelMural.IsFullBevel)
                {
                    bevelBottomPlane.Transform(Matrix4D.BuildTranslation(0, 0, -topFaceBevelMural.Height));
                }
                else if (aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Horizontal)
                {
                    bevelBottomPlane.Transform(Matrix4D.BuildTranslation(0, 0, -aperture.Thickness));
                }

                IndexedFaceSet indexedFaceSetOfAperture =
                    ExtrudeProfileHelper.CreateBevelProfilePart(GetTopShapeFromAperture(aperture), topPlane,
                        bevelTopPlane, bevelBottomPlane, false, IsApertureIsHollow(aperture, mural));

                TextureCoordinateBuilder.ApplyBoxMapping(indexedFaceSetOfAperture);

                indexedFaceSetOfAperture.RebuildNormals();

                return indexedFaceSetOfAperture;
            }

            return null;
        }

        /// <summary>
        /// Sweeps the built-on profile, mirrored in x, along the pieces of the built-on face path
        /// on the top plane. Returns null when no face carries a built-on profile.
        /// </summary>
        public static IndexedFaceSet CreateBuiltOnProfileGeometryForFaces(Mural mural, bool skipNextFaces = false)
        {
            GeneralPath pathOfBuildOnProfile = CreateShapeForBuildOnGeometryFromFaces(mural, skipNextFaces);

            FaceBevel bevelOfBuildOn = GetBuiltOnProfileFromFaces(mural.Faces);

            if (bevelOfBuildOn != null)
            {
                GeneralPath biuldOnProfileShape = bevelOfBuildOn.ProfileShape.Clone();
                biuldOnProfileShape.Transform(
                    AffineTransform.GetScaleInstance(-1, 1)
                );
                biuldOnProfileShape.Transform(
                    AffineTransform.GetTranslateInstance(0, 0)
                );

                return ExtrudeProfileHelper.ExtrudeProfileAlongDiscontinuousShape(
                    GetTopPlaneFromMural(mural), pathOfBuildOnProfile,
                    biuldOnProfileShape, 1
                );
            }

            return null;
        }

        /// <summary>
        /// Needs at least two faces. The side-profile flags are read only for
        /// AdvancedCounterTopMural and stay off for DoubleBullnose. Faces without a TopFaceBevel
        /// are left out of the path.
        /// </summary>
        public static IndexedFaceSet CreateBuiltOnProfileBottomGeometryForFaces(Mural mural, double mountingPivot,
            double depth)
        {
            GeneralPath pathOfBuildOnProfile = new GeneralPath();

            if (mural.Faces.Count < 2)
            {
                return null;
            }

            bool bLeftProfile = false;
            bool bRightProfile = false;

            if (mural is AdvancedCounterTopMural acm)
            {
                if (acm.FrontShapeType != FrontShapeTypes.DoubleBullnose)
                {
                    bLeftProfile = acm.IsBottomLeftProfileEnabled;
                    bRightProfile = acm.IsBottomRightProfileEnabled;
                }
            }


            
            // With four faces, faces 0 and 2 are dropped when their side profile is on, and faces
            // 1 and 3 are shortened in local x by depth at the ends beside an enabled side
            // profile. Face 1 from (0,0) to (200,0) with depth 5 and both flags on becomes
            // (5,0)-(195,0).
            if (mural.Faces.Count == 4)
            {
                if (!bLeftProfile)
                {
                    if (mural.Faces[0].TopFaceBevel != null)
                    {
                        pathOfBuildOnProfile.Append(mural.Faces[0].Shape, false);
                    }
                }

                if (mural.Faces[1].TopFaceBevel != null)
                {
                    Shape newShape = mural.Faces[1].Shape.Copy();
                    if (bLeftProfile)
                    {
                        Point2D pt = ConstructionFace.GetStartPoint(newShape);
                        ConstructionFace.SetStartPoint(newShape, new Point2D(pt.X + depth, pt.Y));
                    }

                    if (bRightProfile)
                    {
                        Point2D pt = ConstructionFace.GetEndPoint(newShape);
                        ConstructionFace.SetEndPoint(newShape, new Point2D(pt.X - depth, pt.Y));
                    }

                    pathOfBuildOnProfile.Append(newShape, false);
                }

                if (!bRightProfile)
                {
                    if (mural.Faces[2].TopFaceBevel != null)
                    {
                        pathOfBuildOnProfile.Append(mural.Faces[2].Shape, false);
                    }
                }


                // Face 3 is adjusted with the opposite signs: (200,60)-(0,60) becomes
                // (195,60)-(5,60) with depth 5.
                if (mural.Faces[3].TopFaceBevel != null)
                {
                    Shape newShape = mural.Faces[3].Shape.Copy();
                    if (bRightProfile)
                    {
                        Point2D pt = ConstructionFace.GetStartPoint(newShape);
                        ConstructionFace.SetStartPoint(newShape, new Point2D(pt.X - depth, pt.Y));
                    }

                    if (bLeftProfile)
                    {
                        Point2D pt = ConstructionFace.GetEndPoint(newShape);
                        ConstructionFace.SetEndPoint(newShape, new Point2D(pt.X + depth, pt.Y));
                    }

                    pathOfBuildOnProfile.Append(newShape, false);
                }
            }
            else
            {
                // With any other face count, face 0 is skipped when the left profile is on and
                // face 2 when the right profile is on.
                foreach (ConstructionFace face in mural.Faces)
                {
                    if (bLeftProfile && face == mural.Faces[0])
                    {
                        continue;
                    }

                    if (bRightProfile && face == mural.Faces[2])
                    {
                        continue;
                    }

                    if (face.TopFaceBevel != null)
                    {
                        pathOfBuildOnProfile.Append(face.Shape, false);
                    }
                }
            }


            GeneralPath pathTransformed = new GeneralPath(mural.GetMatrix2D().CreateTransformedShape(pathOfBuildOnProfile));

            FaceBevel bevelOfBuildOn = GetBuiltOnFrontProfileFromFaces(mural.Faces);

            if (bevelOfBuildOn != null)
            {
                GeneralPath biuldOnProfileShape = bevelOfBuildOn.ProfileShape.Clone();

                biuldOnProfileShape.Transform(
                    AffineTransform.GetScaleInstance(-1, 1)
                );
                // With pivot 1 the profile is lowered by its own height plus the mural height,
                // otherwise by its height alone; a height of 4 on a mural 3 high gives -7 with
                // pivot 1. Both cases shift x by -0.1 - depth.
                if (mountingPivot == 1)
                {
                    biuldOnProfileShape.Transform(
                        AffineTransform.GetTranslateInstance(-0.1 - depth, -(bevelOfBuildOn.Height + mural.Height))
                    );
                }
                else
                {
                    biuldOnProfileShape.Transform(
                        AffineTransform.GetTranslateInstance(-0.1 - depth, -bevelOfBuildOn.Height)
                    );
                }

                IndexedFaceSet result = ExtrudeProfileHelper.ExtrudeProfileAlongDiscontinuousShape(
                    GetTopPlaneFromMural(mural), pathTransformed,
                    biuldOnProfileShape, 1
                );
                return result;
            }

            return null;
        }

        /// <summary>
        /// Builds the bottom profile under face 0 only when the mural is mounted above zero. The
        /// face copy is lengthened or shortened in local y by the countertop depth at ends next to
        /// top-beveled neighbours: the start moves by +depth and the end by -depth.
        /// </summary>
        public static IndexedFaceSet CreateBuiltOnProfileBottomLeftGeometryForFaces(Mural mural)
        {
            GeneralPath pathOfBuildOnProfile = new GeneralPath();

            if (mural.Faces.Count < 1)
            {
                return null;
            }
            
            if (mural.GlobalMountingHeight <= 0)
            {
                return null;
            }

            ConstructionFace face = mural.Faces[0];

            Shape newShape = face.Shape.Copy();

            double countertopDepth = 0;
            
            // The x offset uses the countertop depth only when this face has its own top bevel;
            // otherwise it stays 0.
            if (face.TopFaceBevel != null)
            {
                countertopDepth = GetCountertopDepth(mural);
            }

            if (face.PrevFace?.TopFaceBevel != null)
            {
                Point2D pt = ConstructionFace.GetStartPoint(newShape);
                ConstructionFace.SetStartPoint(newShape, new Point2D(pt.X, pt.Y + GetCountertopDepth(mural)));
            }

            if (face.NextFace?.TopFaceBevel != null)
            {
                Point2D pt = ConstructionFace.GetEndPoint(newShape);
                ConstructionFace.SetEndPoint(newShape, new Point2D(pt.X, pt.Y - GetCountertopDepth(mural)));
            }

            pathOfBuildOnProfile.Append(newShape, false);

            
            GeneralPath pathTransformed = new GeneralPath(mural.GetMatrix2D().CreateTransformedShape(pathOfBuildOnProfile));

            double mountingPivot = 1.0; 
            // The default profile is the square shape resized by ChangeHeight from the mounting
            // height and the front profile height, or the mural height when no front profile
            // exists.
            FaceBevel frontProfileShape = GetFrontCubicShape();

            double newShapeHeight = mural.Height;
            var newShapeBevel = GetBuiltOnFrontProfileFromFaces(mural.Faces);
            if (newShapeBevel != null)
            {
                newShapeHeight = newShapeBevel.Height;
            }

            if (mural is AdvancedCounterTopMural acm && acm.FrontShapeType == FrontShapeTypes.MiterJoint)
            {
                // MiterJoint instead uses the angled shape with pivot 0; the arguments are
                // truncated to int, so 85.6 + 3.2 = 88.8 becomes 88.
                frontProfileShape = GetFront45Shape((int)(mural.GlobalMountingHeight + mural.Height),(int)newShapeHeight);
                mountingPivot = 0;
            }
            else
            {
                frontProfileShape.ChangeHeight(mural.GlobalMountingHeight, newShapeHeight);
            }


            GeneralPath biuldOnProfileShape = frontProfileShape.ProfileShape.Clone();

            biuldOnProfileShape.Transform(
                AffineTransform.GetScaleInstance(-1, 1)
            );
            // With pivot 1 the profile is lowered by its height plus the mural height, otherwise
            // by its height alone; both cases shift x by 0.1 - countertopDepth.
            if (mountingPivot == 1)
            {
                biuldOnProfileShape.Transform(
                    AffineTransform.GetTranslateInstance(0.1 - countertopDepth, -(frontProfileShape.Height + mural.Height))
                );
            }
            else
            {
                biuldOnProfileShape.Transform(
                    AffineTransform.GetTranslateInstance(0.1 - countertopDepth, -frontProfileShape.Height)
                );
            }

            IndexedFaceSet result = ExtrudeProfileHelper.ExtrudeProfileAlongDiscontinuousShape(
                GetTopPlaneFromMural(mural), pathTransformed,
                biuldOnProfileShape, 1
            );
            return result;
        }

        /// <summary>
        /// Returns 0 for murals that are not AdvancedCounterTopMural and for a missing front shape
        /// type. The listed types use BottomProfileDepth. DoubleBullnose uses the front profile's
        /// width, or the mural height when there is none. Any other enum value falls through to 0.
        /// </summary>
        private static double GetCountertopDepth(Mural mural)
        {
            if (mural is AdvancedCounterTopMural acm)
            {
                if (! acm.FrontShapeType.HasValue)
                {
                    return 0;
                }

                switch (acm.FrontShapeType.Value)
                {
                    case FrontShapeTypes.MiterJoint:
                    case FrontShapeTypes.QuarterBullnose:
                    case FrontShapeTypes.HalfBullnose:
                    case FrontShapeTypes.ThreeQuountersBullnose:
                    case FrontShapeTypes.Full:
                    case FrontShapeTypes.TripleBullnose:
                        return acm.BottomProfileDepth;
                    case FrontShapeTypes.DoubleBullnose:
                        var cachedShape = GetBuiltOnFrontProfileFromFaces(mural.Faces);
                        if (cachedShape != null)
                        {
                            return cachedShape.Width;
                        }
                        else
                        {
                            return mural.Height;
                        }
                }
            }

            return 0;
        }

        /// <summary>
        /// Mirror of the left version for face 2, so at least three faces are needed. The start
        /// moves by -depth and the end by +depth in local y.
        /// </summary>
        public static IndexedFaceSet CreateBuiltOnProfileBottomRightGeometryForFaces(Mural mural)
        {
            GeneralPath pathOfBuildOnProfile = new GeneralPath();

            if (mural.Faces.Count < 3)
            {
                return null;
            }

            if (mural.GlobalMountingHeight <= 0)
            {
                return null;
            }

            ConstructionFace face = mural.Faces[2];

            Shape newShape = face.Shape.Copy();
            
            double countertopDepth = 0;
            
            if (face.TopFaceBevel != null)
            {
                countertopDepth = GetCountertopDepth(mural);
            }

            if (face.PrevFace?.TopFaceBevel != null)
            {
                Point2D pt = ConstructionFace.GetStartPoint(newShape);
                ConstructionFace.SetStartPoint(newShape, new Point2D(pt.X, pt.Y - GetCountertopDepth(mural)));
            }

            if (face.NextFace?.TopFaceBevel != null)
            {
                Point2D pt = ConstructionFace.GetEndPoint(newShape);
                ConstructionFace.SetEndPoint(newShape, new Point2D(pt.X, pt.Y + GetCountertopDepth(mural)));
            }

            pathOfBuildOnProfile.Append(newShape, false);

            
            GeneralPath pathTransformed = new GeneralPath(mural.GetMatrix2D().CreateTransformedShape(pathOfBuildOnProfile));

            double mountingPivot = 1.0; 
            FaceBevel frontProfileShape = GetFrontCubicShape();

            double newShapeHeight = mural.Height;
            var newShapeBevel = GetBuiltOnFrontProfileFromFaces(mural.Faces);
            if (newShapeBevel != null)
            {
                newShapeHeight = newShapeBevel.Height;
            }

            if (mural is AdvancedCounterTopMural acm && acm.FrontShapeType == FrontShapeTypes.MiterJoint)
            {
                frontProfileShape = GetFront45Shape((int)(mural.GlobalMountingHeight + mural.Height),(int)newShapeHeight);
                mountingPivot = 0;
            }
            else
            {
                frontProfileShape.ChangeHeight(mural.GlobalMountingHeight, newShapeHeight);
            }


            GeneralPath biuldOnProfileShape = frontProfileShape.ProfileShape.Clone();

            biuldOnProfileShape.Transform(
                AffineTransform.GetScaleInstance(-1, 1)
            );
            if (mountingPivot == 1)
            {
                biuldOnProfileShape.Transform(
                    AffineTransform.GetTranslateInstance(0.1 - countertopDepth, -(frontProfileShape.Height + mural.Height))
                );
            }
            else
            {
                biuldOnProfileShape.Transform(
                    AffineTransform.GetTranslateInstance(0.1 - countertopDepth, -frontProfileShape.Height)
                );
            }

            IndexedFaceSet result = ExtrudeProfileHelper.ExtrudeProfileAlongDiscontinuousShape(
                GetTopPlaneFromMural(mural), pathTransformed,
                biuldOnProfileShape, 1
            );
            return result;
        }

        /// <summary>
        /// Clamps width to height, then derives h = 100 + height, w = h - width and d = 100 + width
        /// for the shape string. Height 88 and width 3 give 188, 185 and 103; height 2 and width 5
        /// first clamp width to 2, giving 102, 100 and 102.
        /// </summary>
        private static FaceBevel GetFront45Shape(int height, int width)
        {
            if (height < width)
            {
                width = height;
            }
            
            int h = 100 + height;
            int w = h - width;
            int d = 100 + width;
            
            IndexedShape frontShape = new IndexedShape();

            frontShape.FromStringEx("100 100," + h + " 100," + w + " " + d + ",100 " + d + ";0,1,2,3,-1");

            GeneralPath frontShapePath = frontShape.GetPath();

            // Normalize is applied to the path before it is wrapped in a FaceBevel; ChangeHeight
            // below then receives the clamped height and width.
            frontShapePath.Normalize();

            FaceBevel frontProfileShape = new FaceBevel(frontShapePath) { Name = "Splash 2" , IsBottomSideBeveled = false , IsFullBevel = false};

            frontProfileShape.ChangeHeight(height , width);

            return frontProfileShape;
        }
        
        /// <summary>
        /// Each call creates a new FaceBevel, so a caller's ChangeHeight on the result does not
        /// affect another call's shape.
        /// </summary>
        private static FaceBevel GetFrontCubicShape()
        {
            IndexedShape frontShape = new IndexedShape();

            frontShape.FromStringEx("100 100,100 200,200 200,200 100;0,1,2,3,-1");

            GeneralPath frontShapePath = frontShape.GetPath();

            frontShapePath.Normalize();

            FaceBevel frontProfileShape = new FaceBevel(frontShapePath) { Name = "Splash 2" , IsFullBevel = true};

            return frontProfileShape;
        }

        /// <summary>
        /// Appends, without joining, the shape of each face that carries a front profile, mapped by
        /// the mural's 2D matrix.
        /// </summary>
        private static GeneralPath CreateShapeForBuildOnFrontGeometryFromFaces(Mural mural)
        {
            GeneralPath res = new GeneralPath();

            foreach (ConstructionFace face in mural.Faces)
            {
                if (face.IsBuiltOnFrontProfileApplied)
                {
                    Shape shape = face.Shape;

                    res.Append(shape, false);
                }
            }

            return new GeneralPath(mural.GetMatrix2D().CreateTransformedShape(res));
        }

        /// <summary>
        /// First face carrying a front profile, or null when none does.
        /// </summary>
        private static FaceBevel GetBuiltOnFrontProfileFromFaces(IEnumerable<ConstructionFace> faces)
        {
            foreach (ConstructionFace face in faces)
            {
                if (face.IsBuiltOnFrontProfileApplied)
                {
                    return face.BuiltOnFrontProfile;
                }
            }

            return null;
        }
        
        private static Point2D CalculateCrossPoint(Line2D line1, Line2D line2)
        {
            return line1.CalculateCrossPoint(line2);
        }

        /// <summary>
        /// Uses the same subtraction as the top cap. The base is the inside path only where
        /// IsInsideTopPathNeedToBeUsedForSideExtrusionAndBottomCap holds, otherwise the ground
        /// shape. The cap is built on the top plane and then lowered.
        /// </summary>
        public static Geometry3D CreateBottomCapGeometry(Mural mural, GeneralPath insideTopPath,
            List<GeneralPath> topInsidePathList)
        {
            GeneralPath bottomCap;

            if (IsInsideTopPathNeedToBeUsedForSideExtrusionAndBottomCap(mural))
            {
                bottomCap = insideTopPath;
            }
            else
            {
                bottomCap = new GeneralPath(mural.GetShapeOnGround());
            }

            Area resultArea = new Area();

            resultArea.Add(bottomCap);

            foreach (GeneralPath path in topInsidePathList)
            {
                resultArea.Subtract(new Area(path));
            }
            
            foreach (Region region in mural.TopFace.Surface.MainRegion.Connections)
            {
                GeneralPath path = GetGeneralPathFromRoomObjectConnectionRegion(mural, region, mural.TopFace.Surface);
                if (path != null)
                {
                    resultArea.Subtract(new Area(path));
                }
            }


            Plane topPlane = GetTopPlaneFromMural(mural);

            IndexedFaceSet indexedFaceSet = new IndexedFaceSet();

            indexedFaceSet.AddShape(resultArea, topPlane, true, 1);

            FaceBevel topFaceBevel = GetTopFaceBevelFromFaces(mural.Faces);

            // A full top bevel puts the cap at the bevel's foot instead of the mural bottom: a
            // full bevel 12 high on a mural 40 high gives -12 rather than -40.
            if (topFaceBevel != null && topFaceBevel.IsFullBevel)
            {
                indexedFaceSet.Transfrom(0, 0, (float)-topFaceBevel.Height, 1.0f, 1.0f, 1.0f);
            }
            else
            {
                indexedFaceSet.Transfrom(0, 0, (float)-mural.Height, 1.0f, 1.0f, 1.0f);
            }

            return indexedFaceSet;
        }

        public static Point2D CalculateMiddlePointBetweenTwo2DPoints(Point2D p1, Point2D p2)
        {
            return Point2D.GetMiddlePoint(p1, p2);
        }
    }
}
