/*
 * Builds 2D outlines of apertures as they appear on a construction face, both on the face itself
 * and on any roof bevel or roof dormer that stands on a wall. For each half aperture a matching
 * connection surface is found. Its region area is projected onto the face's surface, or taken from
 * a connection region on curved faces. The result is wrapped in an ApertureOnFace, or in a
 * DoorApertureOnFace for doors. Bevel and dormer outlines are marked with a Placement and get an
 * origin raised by the wall height, so they sit above the wall's own outlines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Auxiliary {
    /// <summary>
    /// Holds one projected aperture outline together with the half aperture and the surface it was
    /// taken from; the shape and its position on the plane are kept by Transformed2DObject.
    /// </summary>
    public class ApertureOnFace: Transformed2DObject {
        /// <summary>
        /// Tells which part of the construction an outline came from; the factories here set only
        /// OnRoofBevel or OnRoofDormer, and all other outlines stay at the default OnFace.
        /// </summary>
        [Serializable]
        public enum Placements {
            OnFace,
            OnRoofBevel,
            OnRoofDormer,
            OnMural,
        }

        private Placements _placement = Placements.OnFace;

        private readonly HalfAperture _halfAperture;
        private readonly Surface _surface;

        /// <summary>
        /// The base receives the normalized shape, but Location is read from the bounds of the
        /// shape as passed in, so the outline keeps its position: bounds starting at (1.2, 0.9)
        /// give Location (1.2, 0.9).
        /// </summary>
        public ApertureOnFace(HalfAperture halfAperture, Surface surface, Area shape) : base(NormalizeShape(shape)) {
            this._halfAperture = halfAperture;
            _surface = surface;
            Rectangle2D bounds = shape.GetBounds();
            Location = new Point2D(bounds.MinX, bounds.MinY);
        }

        /// <summary>
        /// Searches in a fixed order and returns on the first hit: first the face's own connection
        /// surfaces, then the roof bevel bottom face when the aperture belongs to a bevel and the
        /// face is a wall face, then the dormer bottom face when it belongs to a dormer. If none of
        /// these contains the half aperture, the outline of the half aperture's connection face
        /// surface is projected onto the face. This overload always builds a plain ApertureOnFace,
        /// also for doors.
        /// </summary>
        public static ApertureOnFace CreateApertureOnFace(HalfAperture halfAperture, ConstructionFace face) {
            foreach (Surface surface in face.GetAllConnectionSurfaces()) {
                if (halfAperture.ContainsSurface(surface)) {
                    Area areaOnPlane = face.Surface.Project(surface.MainRegion.FullArea, surface, true);
                    return new ApertureOnFace(halfAperture, surface, areaOnPlane);
                }
            }
            if (halfAperture.Aperture.Owner is RoofBevel) {
                if (face is WallFace wallFace && wallFace.Wall.RoofBevel.IsAvailable) {
                    foreach (Surface surface in wallFace.Wall.RoofBevel.BottomFace.GetAllConnectionSurfaces()) {
                        if (halfAperture.ContainsSurface(surface)) {
                            Area areaOnPlane = wallFace.Wall.RoofBevel.BottomFace.Surface.Project(surface.MainRegion.FullArea, surface, true);
                            ApertureOnFace halfApertureOnSide = new ApertureOnFace(halfAperture, surface, areaOnPlane) { Placement = Placements.OnRoofBevel };
                            double height = wallFace.Wall.Height;
                            // The bevel outline is lifted by the wall height so it sits above the
                            // wall: an origin Y of 0.3 on a 2.7 high wall becomes 3.0.
                            halfApertureOnSide.SetOrigin(
                                new Point2D(halfApertureOnSide.Origin.X, halfApertureOnSide.Origin.Y + height)
                            );
                            return halfApertureOnSide;
                        }
                    }
                }
            } else if (halfAperture.Aperture.Owner is RoofDormer) {
                // Only a wall face supplies the height; any other face type falls through to the
                // opposite-surface outline below.
                WallFace wallFace = face as WallFace;
                RoofDormer dormer = (RoofDormer) halfAperture.Aperture.Owner;
                foreach (Surface surface in dormer.BottomFace.GetAllConnectionSurfaces()) {
                    if (wallFace != null && halfAperture.ContainsSurface(surface)) {
                        Area areaOnPlane = dormer.BottomFace.Surface.Project(surface.MainRegion.FullArea, surface, true);
                        double height = wallFace.Wall.Height;
                        // The offset is DistanceY divided by the cosine of the bevel angle:
                        // DistanceY 1.0 with a cosine of 0.5 gives 2.0, and on a 2.5 high wall the
                        // origin Y becomes 4.5.
                        double offset = dormer.DistanceY / Math.Cos(dormer.RoofBevel.Angle);
                        Point2D offsetPoint = new Point2D(dormer.DistanceX, offset + height);
                        // The outline is mirrored in X before the constructor runs, so Location is
                        // read from the mirrored bounds.
                        areaOnPlane.Transform(AffineTransform.GetScaleInstance(-1, 1));
                        var halfApertureOnSide = new ApertureOnFace(halfAperture, surface, areaOnPlane) { Placement = Placements.OnRoofDormer };
                        halfApertureOnSide.SetOrigin(offsetPoint);
                        return halfApertureOnSide;
                    }
                }
            }
            // Used when no matching surface was found anywhere: the surface of the half aperture's
            // own connection face becomes the source.
            Surface surfaceOpposite = halfAperture.ConnectionFace.Surface;
            Area areaOnPlane1 = face.Surface.Project(surfaceOpposite.MainRegion.FullArea, surfaceOpposite, true);
            return new ApertureOnFace(halfAperture, surfaceOpposite, areaOnPlane1);
        }

        /// <summary>
        /// Settable so the factories can mark bevel and dormer outlines after construction.
        /// </summary>
        public Placements Placement { get => _placement; set => _placement = value; }

        public Aperture Aperture => _halfAperture.Aperture;

        public HalfAperture HalfAperture => _halfAperture;

        public Surface Surface => _surface;

        public override double Angle => double.NaN;


        /// <summary>
        /// Collects one outline for each connection surface of the face that some half aperture
        /// contains. For a wall face whose roof bevel is available, it then adds bevel outlines
        /// when useRoofBevel is set, and dormer outlines in every case. visibleFace only changes
        /// which surface the projection goes onto; the surfaces themselves still come from face.
        /// </summary>
        public static List<ApertureOnFace> GetAperturesOnFace(ConstructionFace face, bool useRoofBevel, ConstructionFace visibleFace = null) {
            if (face == null) {
                throw new ArgumentNullException("face");
            }

            var ret = new List<ApertureOnFace>();
            foreach (Surface surface in face.GetAllConnectionSurfaces()) {
                // Only the first half aperture that contains the surface is used; the break below
                // ends the search, so each surface yields at most one outline.
                foreach (HalfAperture ha in face.GetAllHalfApertures()) {
                    if (ha.ContainsSurface(surface)) {
                        Area areaOnPlane = null;
                        // On a curved face, the area of the connection region whose opposite lies
                        // on this surface is used directly; if several regions match, the last one
                        // wins.
                        if (!(face.Surface is PlaneSurface)) { // check exclusions if surfaces face is not a plane
                            foreach (Region region in face.Surface.MainRegion.Connections) {
                                if (region is ConnectionRegion cr && cr.Opposite != null && cr.Opposite.Surface == surface) {
                                    areaOnPlane = region.Area;
                                }
                            }
                        }
                        // Plane faces, and curved faces with no matching region, fall back to
                        // projecting the surface's full area.
                        if (areaOnPlane == null) {
                            if (visibleFace != null) {
                                areaOnPlane = visibleFace.Surface.Project(surface.MainRegion.FullArea, surface, true);
                            } else {
                                areaOnPlane = face.Surface.Project(surface.MainRegion.FullArea, surface, true);
                            }
                        }
                        ret.Add(CreateApertureOnFace(ha, surface, areaOnPlane));
                        break;
                    }
                }
            }
            if (face is WallFace) {
                RoofBevel bevel = ((WallFace) face).Wall.RoofBevel;

                if (bevel.IsAvailable) {
                    if (useRoofBevel) {
                        ICollection surfaces = bevel.BottomFace.GetAllConnectionSurfaces();
                        // Here the half aperture is the outer loop, so each bevel half aperture
                        // gives at most one outline, taken from the first surface that contains
                        // it.
                        foreach (HalfAperture ha in bevel.BottomFace.HalfsApertures) {
                            foreach (Surface surface in surfaces) {
                                if (ha.ContainsSurface(surface)) {
                                    Area areaOnPlane = bevel.BottomFace.Surface.Project(surface.MainRegion.FullArea, surface, true);
                                    var halfApertureOnSide = CreateApertureOnFace(ha, surface, areaOnPlane);
                                                halfApertureOnSide.Placement = Placements.OnRoofBevel;
                                                double height = bevel.Wall.Height;
                                                halfApertureOnSide.SetOrigin(
                                                    new Point2D(halfApertureOnSide.Origin.X, halfApertureOnSide.Origin.Y + height)
                                                );
                                    ret.Add(halfApertureOnSide);
                                    break;
                                }
                            }
                        }
                    }
                    // Dormers are added whenever the bevel is available, independent of
                    // useRoofBevel; their outlines are mirrored and offset the same way as in
                    // CreateApertureOnFace.
                    foreach (RoofDormer dormer in bevel.RoofDormers) {
                        foreach (Surface surface in dormer.BottomFace.GetAllConnectionSurfaces()) {
                            // The half aperture is taken from the surface's construction; surfaces
                            // whose construction is not a half aperture are skipped.
                            HalfAperture ha = surface.Face.Construction as HalfAperture;
                            if (ha == null) {
                                continue;
                            }
                            Area areaOnPlane = dormer.BottomFace.Surface.Project(surface.MainRegion.FullArea, surface, true);
                            double height = bevel.Wall.Height;

                            double offset = dormer.DistanceY / Math.Cos(bevel.Angle);
                            
                            Point2D offsetPoint = new Point2D(dormer.DistanceX,offset + height);
                            areaOnPlane.Transform(AffineTransform.GetScaleInstance(-1, 1));
                            var halfApertureOnSide = CreateApertureOnFace(ha, surface, areaOnPlane);
                                                    halfApertureOnSide.Placement = Placements.OnRoofDormer;
                            halfApertureOnSide.SetOrigin(offsetPoint);
                            ret.Add(halfApertureOnSide);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Unlike the public overload, this one picks DoorApertureOnFace for door apertures, so
        /// lists from GetAperturesOnFace can hold door-specific outlines.
        /// </summary>
        private static ApertureOnFace CreateApertureOnFace(HalfAperture halfAperture, Surface surface, Area shape) {
            if (halfAperture.Aperture is DoorAperture) {
                return new DoorApertureOnFace(halfAperture, surface, shape);
            }
            return new ApertureOnFace(halfAperture, surface, shape);
        }

        /// <summary>
        /// Virtual so derived outlines can return a different shape; here it is the base's
        /// ShapeOnPlane.
        /// </summary>
        public virtual Area GetOutlineShape() {
            return ShapeOnPlane;
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
            return new ApertureOnFace(this, mapDict);
        }

        /// <summary>
        /// The half aperture and the surface go through CopyIfNotNull with the shared mapDict,
        /// while the placement value is copied as is.
        /// </summary>
        protected ApertureOnFace(ApertureOnFace a, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(a, mapDict) {
            _halfAperture = CopyIfNotNull(a._halfAperture, mapDict);
            _placement = a._placement;
            _surface = CopyIfNotNull(a._surface, mapDict);
        }
    }
}
