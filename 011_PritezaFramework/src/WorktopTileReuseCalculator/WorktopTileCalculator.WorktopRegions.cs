/*
 * Finds tiled regions on the top faces of room murals and on wall faces that line up with worktop
 * lines. Regions it claims go into UsedTiledRegions, and FindWorktopRegion skips any region
 * already there. FindWorktopRegion scans murals that sit below a 3D line. It cuts each region
 * outline down to its corners, lifts the border edges into 3D, and returns the first edge that
 * lies close to the line and overlaps its span. It also returns a transformed copy of that region
 * and the captured segment, and uses GetStretchNormals (cached in directionVectors) to turn the
 * stretch direction into an axis. GetStretchTypes sorts a region's border edges by their angle to
 * one chosen edge, and GetBacksplashSegments fills BacksplashData, keyed by face, for each worktop
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel;
using BacksplashLayout;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Architect.Murals;

namespace Priteza.Framework.WorktopTileReuseCalculator {
    public partial class WorktopTileCalculator {

        /// <summary>
        /// Returns the first unused tiled region whose border edge passes every distance and
        /// overlap test against line, or null. On success the region is added to UsedTiledRegions,
        /// and capture_segment is set to that edge projected onto the line, ordered along the
        /// line's direction. A positive capture_segment_length rejects edges shorter than it.
        /// </summary>
        private BaseWorktopRegion FindWorktopRegion(
            StreightLine3D line,
            TransformHelper.StretchType direction,
            double area_height,
            out Line2D capture_segment,
            double capture_segment_length = 0) {
            // The out parameter must be assigned on every path, including the final null return.
            capture_segment = null;
            var direction2D = new Segment2D( line.P1.ToPointXY(), line.P2.ToPointXY() );
            var direction_normalized = direction2D.GetNormalizedVector();
            // The plan direction's normal is negated, given a zero Z, and used to pick surfaces
            // whose plane normal dotted with it equals 1 within 0.001.
            var worktop_normal = new Vector3D( -direction_normalized.Normal(), 0 );

            var line_point = line.P1;
            var line_z = line_point.Z;

            // Largest plan distance an edge endpoint may lie from its projection onto the line.
            var max_length = DEFAULT_TILE_HEIGHT;
            var cache = GetStretchNormals();
            foreach( var mural in Get.CurRoom.Murals ) {// some small check to eliminate elements out of range
                // A mural is searched only if its mounting height is strictly below the line's Z,
                // so a mural at exactly line_z is skipped too.
                if( mural.GlobalMountingHeight >= line_z ) {
                    continue;
                }

                foreach( var construction in mural.AllSurfaces ) {
                    if( (construction as PlaneSurface) is { } surface ) {
                        if( surface.Type != SurfaceType.Top ) { continue; }
                        if( Math.Abs( surface.GlobalPlane.Normal * worktop_normal - 1 ) >= 0.001 ) { continue; }

                        // Only master regions are scanned, through their whole region hierarchy.
                        if( surface.MainRegion.IsMaster ) {
                            foreach( var region in surface.MainRegion.RegionsInHiererhy ) {
                                // filtering tiled regions which located in certian surface
                                if( ( region as TiledRegion ) is { } tiled_region ) {
                                    if( UsedTiledRegions.Contains( tiled_region ) ) {
                                        continue;
                                    }
                                    var region_point_list = ShapeTools.CreatePointsFromShape( tiled_region.Area, true );
                                    // filtering points in region point list that place on one line
                                    region_point_list.RemoveDuplicates( 0.1 );
                                    // Collinear pruning runs only for outlines with more than 4
                                    // points. Each point i is compared with the two points before
                                    // it, wrapping around at i = 0 and 1. If the three are
                                    // collinear within 0.1, the middle one (index2) is removed.
                                    // Decrementing c and i makes the loop look at the same i
                                    // again, which now holds the next point. Pruning stops once 4
                                    // points remain, so a rectangle sampled with extra points
                                    // along its sides comes down to its 4 corners.
                                    if( region_point_list.Count > 4 ) {
                                        var c = region_point_list.Count;
                                        for( var i = 0; i < c; i++ ) {
                                            var index1 = i < 2 ? region_point_list.Count - 2 + i : i - 2;
                                            var index2 = i < 1 ? region_point_list.Count - 1 + i : i - 1;
                                            var point0 = region_point_list[i];
                                            if( Math.Abs( Point2D.PointsOnOneLineCheck(
                                                region_point_list[index1], region_point_list[index2], point0 ) ) < 0.1 ) {
                                                region_point_list.RemoveAt( index2 );
                                                c--;
                                                i--;
                                                if( region_point_list.Count == 4 ) {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // The border is closed: n points give n edges, and edge k runs
                                    // from point k to point k+1, with the last edge going back to
                                    // point 0.
                                    if( region_point_list.Count >= 2 ) {
                                        var region_border_lines = new Line2DCollection();
                                        for( var i = 1; i < region_point_list.Count; i++ ) {
                                            region_border_lines.Add( new Line2D( region_point_list[i - 1], region_point_list[i] ) );
                                        }
                                        region_border_lines.Add( new Line2D( region_point_list[region_point_list.Count - 1], region_point_list[0] ) );
                                        
                                        // transforming 2d line to 3d based on the surface location
                                        var linesAtSurface = TransformHelperCalculator.ConvertLinesTo3D( region_border_lines, surface );
                                        for( var i = 0; i < linesAtSurface.Count; i++ ) {
                                            var line_at_surface3D = linesAtSurface[i];
                                            // Both 3D endpoints must lie within area_height + 10
                                            // of line_z. For example, with line_z 900 and
                                            // area_height 40, endpoint Z values from 850 to 950
                                            // pass.
                                            if( Math.Abs( line_at_surface3D.P1.Z - line_z ) <= area_height + 10 ) {
                                                if( Math.Abs( line_at_surface3D.P2.Z - line_z ) > area_height + 10 ) {
                                                    continue;
                                                }
                                            } else {
                                                continue;
                                            }

                                            var line_at_surface2D = new Segment2D( line_at_surface3D.P1.ToPointXY(), line_at_surface3D.P2.ToPointXY() );
                                            if( capture_segment_length > 0 && capture_segment_length > line_at_surface2D.Length ) {
                                                continue;
                                            }

                                            // Each endpoint is projected onto direction2D. The
                                            // edge is dropped if either endpoint is more than
                                            // max_length from its own projection.
                                            var line_projected_point1 = direction2D.Project( line_at_surface2D.P1 );
                                            var check_dist1 = line_projected_point1.Distance( line_at_surface2D.P1 );
                                            if( check_dist1 > max_length ) {
                                                continue;
                                            }
                                            var line_projected_point2 = direction2D.Project( line_at_surface2D.P2 );
                                            var check_dist2 = line_projected_point2.Distance( line_at_surface2D.P2 );
                                            if( check_dist2 > max_length ) {
                                                continue;
                                            }

                                            // Swaps the projections so that point1 comes first
                                            // along the line's direction, which the two overlap
                                            // tests below depend on.
                                            if( new Vector2D( line_projected_point1, line_projected_point2 ) * direction_normalized < 0 ) {
                                                var _ = line_projected_point1;
                                                line_projected_point1 = line_projected_point2;
                                                line_projected_point2 = _;
                                            }

                                            // Rejects edges that end before the line starts or
                                            // begin after it ends; touching at an end still counts
                                            // as overlap. For example, with a line from x 0 to
                                            // 1000 along +X, an edge projected to 1200..1800 fails
                                            // the second test.
                                            if( direction_normalized * new Vector2D( direction2D.P1, line_projected_point2 ) < 0 ) {
                                                continue;
                                            }

                                            if( direction_normalized * new Vector2D( direction2D.P2, line_projected_point1 ) > 0 ) {
                                                continue;
                                            }

                                            // direction must be one of the four keys in the table;
                                            // for any other value, such as None, the dictionary
                                            // indexer throws KeyNotFoundException.
                                            var stretch_normal = cache[direction];
                                            // The region is claimed before its transform is built,
                                            // so any later FindWorktopRegion call skips it.
                                            UsedTiledRegions.Add( tiled_region );
                                            // The angle is measured from the stretch axis to the
                                            // 2D border edge in surface coordinates, not to the 3D
                                            // edge that passed the tests.
                                            var angle = stretch_normal.GetAngle( region_border_lines[i].GetVector(false) );
                                            var transform = TransformHelperCalculator.CreateRegionTransform( tiled_region, angle );

                                            // Only the copy is transformed, and the copied area
                                            // becomes the result's area; OriginTransform holds its
                                            // own AffineTransform built from the same transform.
                                            var tr = (Area)tiled_region.Area.Copy();
                                            tr.Transform( transform );
                                            var result = new BaseWorktopRegion( tiled_region, tr, linesAtSurface ) { Transform = transform };
                                            result.OriginTransform = new AffineTransform( transform );


                                            capture_segment = new Line2D( line_projected_point1, line_projected_point2 );
                                            return result;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when stretch_type is not in the list, as List.IndexOf does.
        /// </summary>
        private int IndexOfStretchType( List<TransformHelper.StretchType> direction_capture_list, TransformHelper.StretchType stretch_type ) {
            return direction_capture_list.IndexOf( stretch_type );
        }

        /// <summary>
        /// The table is built once on first use and cached in directionVectors. It maps each of the four
        /// stretch directions to an axis unit vector; None has no entry.
        /// </summary>
        private Dictionary<TransformHelper.StretchType, Vector2D> GetStretchNormals() {
            // The table is filled on the first call; every later call returns the same dictionary
            // instance.
            if( directionVectors == null) {
                directionVectors = new Dictionary<TransformHelper.StretchType, Vector2D>();
                directionVectors.Add( TransformHelper.StretchType.StretchLeft, Vector2D.OrtY );
                directionVectors.Add( TransformHelper.StretchType.Reverse, -Vector2D.OrtX );
                directionVectors.Add( TransformHelper.StretchType.StretchDown, -Vector2D.OrtY );
                directionVectors.Add( TransformHelper.StretchType.Straight, Vector2D.OrtX );
            }
            return directionVectors;
        }

        /// <summary>
        /// Returns one StretchType per entry of linesAtSurface. The entry at current_left_index is
        /// Straight. Every other edge is judged by its angle to that edge, in degrees, within 1
        /// degree: +90 gives StretchLeft, ±180 gives Reverse, and -90 gives StretchDown, with
        /// StretchLeft and StretchDown swapped when swap_sides is set. Any other angle gives None,
        /// so 89.5 gives StretchLeft, -179.4 gives Reverse and 45 gives None. current_left_index
        /// must be a valid index, and region_border_lines needs at least as many entries as
        /// linesAtSurface.
        /// </summary>
        private List<TransformHelper.StretchType> GetStretchTypes( int current_left_index, List<StreightLine3D> linesAtSurface, Line2DCollection region_border_lines, bool swap_sides ) {
            var result = new List<TransformHelper.StretchType>( linesAtSurface.Count );
            foreach( var ln in linesAtSurface ) {
                result.Add( TransformHelper.StretchType.None );
            }
            result[current_left_index] = TransformHelper.StretchType.Straight;

            var capture_vector = region_border_lines[current_left_index].GetVector(false);
            // The forward and backward loops apply the same rules, so their order does not change
            // the result; only the chosen index keeps Straight.
            for( var i = current_left_index + 1; i < linesAtSurface.Count; i++ ) {
                // GetAngle's result is converted from radians to degrees before the 1-degree
                // checks.
                var angle = ( capture_vector.GetAngle( region_border_lines[i].GetVector(false) ) * 180 ) / Math.PI;
                var stretch_type = TransformHelper.StretchType.None;
                if( Math.Abs( angle - 90 ) < 1 ) {
                    stretch_type = swap_sides ? TransformHelper.StretchType.StretchDown : TransformHelper.StretchType.StretchLeft;
                } else if( Math.Abs( Math.Abs( angle ) - 180 ) < 1 ) {
                    stretch_type = TransformHelper.StretchType.Reverse;
                } else if( Math.Abs( angle + 90 ) < 1 ) {
                    stretch_type = swap_sides ? TransformHelper.StretchType.StretchLeft : TransformHelper.StretchType.StretchDown;
                }
                result[i] = stretch_type;
            }

            for( var i = current_left_index - 1; i >= 0; i-- ) {
                var angle = ( capture_vector.GetAngle( region_border_lines[i].GetVector(false) ) * 180 ) / Math.PI;
                var stretch_type = TransformHelper.StretchType.None;
                if( Math.Abs( angle - 90 ) < 1 ) {
                    stretch_type = swap_sides ? TransformHelper.StretchType.StretchDown : TransformHelper.StretchType.StretchLeft;
                } else if( Math.Abs( Math.Abs( angle ) - 180 ) < 1 ) {
                    stretch_type = TransformHelper.StretchType.Reverse;
                } else if( Math.Abs( angle + 90 ) < 1 ) {
                    stretch_type = swap_sides ? TransformHelper.StretchType.StretchLeft : TransformHelper.StretchType.StretchDown;
                }
                result[i] = stretch_type;
            }

            return result;
        }
        /// <summary>
        /// Get BacksplashData from workTopLines
        /// </summary>
        /// <param name="tile">optional Tile</param>
        /// <param name="workTopLines">list of workTopLine(start point and end point)</param>
        private Dictionary<int, List<(WorktopRegion, Segment2D)>> GetBacksplashSegments( Tile tile, List<StreightLine3D> workTopLines ) {
            // softOffset moves sample points 50 inward from each end of the line. maxPointDistance
            // keeps only faces within 50 of the line's start, and zOffset lifts the samples 30
            // above the worktop.
            var faces = PossibleBacksplashFaces;
            var softOffset = 50;
            var maxPointDistance = 50;
            var zOffset = 30;
            // The result key is the index into workTopLines; every index gets a list, which stays
            // empty when nothing matches.
            var retval = new Dictionary<int, List<(WorktopRegion, Segment2D)>>();
            for ( var index = 0; index < workTopLines.Count; index++ ) {
                var workTopLine = workTopLines[index];
                retval.Add( index, new List<(WorktopRegion, Segment2D)>() );
                var start = workTopLine.P1.ToPointXY();
                var endPoint3D = workTopLine.P2;
                var end = endPoint3D.ToPointXY();
                var soft = new Vector2D( start, end );
                soft.Normalize();
                foreach ( var face in faces ) {
                    // Keeps only faces parallel or antiparallel to the line, with the absolute dot
                    // product within 0.01 of 1.
                    if( Math.Abs( Math.Abs( face.GlobalDirection * soft ) - 1 ) > 0.01 ) {
                        continue;
                    }


                    if( new Segment2D( face.GlobalStartPoint, face.GlobalEndPoint ).Distance( start ) > maxPointDistance ) {
                        continue;
                    }


                    // Three sample points are projected into the face's 2D coordinates: start +
                    // 50, end - 50 and the midpoint, all at P1's Z + 30, so P2's Z is ignored. For
                    // example, a line from (0,0,900) to (2000,0,900) samples x 50, 1950 and 1000
                    // at Z 930.
                    var softStart3D = new Point3D( start + softOffset * soft, workTopLine.P1.Z + zOffset );
                    var softStart = face.Surface.Project( softStart3D );
                    var softEnd3D = new Point3D( end - softOffset * soft, softStart3D.Z );
                    var softEnd = face.Surface.Project( softEnd3D );
                    var middlePoint3D = new Point3D( Point2D.GetMiddlePoint( start, end ), softStart3D.Z );
                    var projectedMidlPoint = face.Surface.Project( middlePoint3D );

                    foreach ( var region in face.Surface.MainRegion.RegionsInHiererhy ) {
                        if ( region is TiledRegion tiledRegion && tiledRegion.Area != null ) {
                            // With no tile every tiled region passes; otherwise the main tile of
                            // the region's schema must have the same TileID.
                            if( tile == null || tile.TileID == tiledRegion.TilingSchema?.MainTile?.TileID ) {
                                // One sample inside the region's area is enough to treat the
                                // region as lying behind this worktop line.
                                if( tiledRegion.Area.Contains( softStart ) || tiledRegion.Area.Contains(softEnd) || tiledRegion.Area.Contains( projectedMidlPoint ) ) {
                                    var bounds = region.Area.GetBounds();
                                    // The bottom edge of the region's bounding box serves as a cut
                                    // line, and the worktop's endpoints, projected onto the face,
                                    // are projected again onto it.
                                    var tileYCutoffLine = new Segment2D( bounds.MinX, bounds.MinY, bounds.MaxX, bounds.MinY );

                                    var softEndCut = tileYCutoffLine.Project( face.Surface.Project( workTopLine.P2 ) );
                                    var startCut = tileYCutoffLine.Project( face.Surface.Project( workTopLine.P1 ) );
                                    // The pair is kept only if the start's cut is not left of the
                                    // box's MinX and the end's cut is not right of its MaxX.
                                    if( startCut.X >= tileYCutoffLine.P1.X ) {
                                        if( softEndCut.X <= tileYCutoffLine.P2.X ) {
                                            // The backsplash segment runs from the end's cut to
                                            // the start's cut, so it points the other way from the
                                            // worktop line, and it is taken back to 3D and then to
                                            // plan XY.
                                            var backsplashLine = new Segment2D( face.Surface.TransformTo3D( softEndCut ).ToPointXY(),
                                            face.Surface.TransformTo3D( startCut ).ToPointXY() );

                                            if( tiledRegion != null ) {
                                                UsedTiledRegions.Add( tiledRegion );
                                            }

                                            WorktopRegion selectedBacksplashTile = null;
                                            // BacksplashData is keyed by face. An existing
                                            // WorktopRegion for the same region is reused only
                                            // when a tile filter is given; otherwise a new entry
                                            // is always created.
                                            if ( !BacksplashData.ContainsKey(face) ) {
                                                BacksplashData.Add( face, new Dictionary<WorktopRegion, List<(BacksplashRegion, Segment2D)>>() );
                                            }
                                            if ( tile != null ) {
                                                // If more than one key refers to the same tiled
                                                // region, the last one enumerated is kept.
                                                foreach ( var kvp in BacksplashData[face] ) {
                                                    if ( kvp.Key.TiledRegion == tiledRegion ) {
                                                        selectedBacksplashTile = kvp.Key;
                                                    }
                                                }
                                            }

                                            if ( selectedBacksplashTile == null ) {
                                                selectedBacksplashTile = new WorktopRegion( tiledRegion );
                                                BacksplashData[face].Add( selectedBacksplashTile, new List<(BacksplashRegion, Segment2D)>() );
                                            }
                                            // With a tile filter, the same WorktopRegion can show
                                            // up under several worktop line indices.
                                            retval[index].Add( (selectedBacksplashTile, backsplashLine) );
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Adds surfaces to the list, or passes them to RegisterSurfaceWorktops. Only murals mounted at a height of
        /// 1100 or less, whose smaller thickness or width is 290 or more, are used. Only the first
        /// upward-facing plane surface of each mural is handled; the break stops the search.
        /// </summary>
        private void CollectWorktopSurfaces( List<PlaneSurface> surfaces ) {
            foreach( var mural in Get.CurRoom.Murals ) {
                if( mural.GlobalMountingHeight <= 1100 && Math.Min(mural.Thickness, mural.Width) >= 290) {
                    foreach( var construction in mural.AllSurfaces ) {
                        if( (construction as PlaneSurface) is { } surface ) {
                            // Upward-facing means the plane normal equals +Z within a tolerance of
                            // 0.01.
                            if( surface.GlobalPlane.Normal.Equals( Vector3D.OrtZ, 0.01 ) ) {
                                // For a non-master region, the surface is added only when its
                                // master region's fill is tiled, and the mural's search ends
                                // either way.
                                if( !surface.MainRegion.IsMaster ) {
                                    if( surface.MainRegion.MasterRegion.FillRegion is TiledRegion ) {
                                        surfaces.Add( surface );
                                    }
                                    break;
                                }
                                // Murals other than AdvancedCounterTopMural need a tiled fill with
                                // a main tile before RegisterSurfaceWorktops is called; an AdvancedCounterTopMural
                                // goes to RegisterSurfaceWorktops without that check.
                                if( !( mural is AdvancedCounterTopMural ) ) {
                                    if( !( surface.MainRegion.FillRegion is TiledRegion tiled_region ) ) {
                                        // A mural other than AdvancedCounterTopMural that lacks a
                                        // tiled fill with a main tile goes on to its next surface
                                        // instead of ending the search.
                                        continue;
                                    }
                                    var schema = tiled_region.TilingSchema;
                                    if( schema == null || schema.MainTile == null ) {
                                        continue;
                                    }
                                }
                                // After RegisterSurfaceWorktops the search of this mural ends, so
                                // at most one surface per mural is registered.
                                RegisterSurfaceWorktops( surface );
                                break;
                            }
                        }
                    }
                }
            }
        }

    }
}
