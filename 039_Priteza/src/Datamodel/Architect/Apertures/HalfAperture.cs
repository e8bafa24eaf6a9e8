/*
 * Models one side of an aperture as a construction whose faces line the opening. Each half knows
 * its owning aperture, which also holds the front, back and current halves, and a host face, whose
 * room it passes on to its own faces. Update rebuilds the side and cap surfaces, then connects the
 * caps to the host face's surface. It also adds connection regions where the aperture reaches
 * above its wall, for roof delimiters and roof dormers. The other members classify face surfaces,
 * pick the hollow or connection cap by whether this is the front or back half, and move faces
 * between rooms.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Represents a aperture half.
    /// </summary>
    [Serializable]
    public class HalfAperture : Construction
    {
        /// <summary>
        /// Owning aperture; its FrontHalf and BackHalf decide which cap of this half is the hollow
        /// face.
        /// </summary>
        private readonly Aperture m_aperture;
        /// <summary>
        /// Face of the host construction this half sits against; its room is given to every face of
        /// this half.
        /// </summary>
        private ConstructionFace m_face;

        #region Init

        /// <summary>
        /// Creates instance of the <see cref="HalfAperture"/> class.
        /// </summary>
        /// <param name="aperture">Owner aperture.</param>
        /// <param name="thickness">Thickness.</param>
        /// <param name="shape">Shape.</param>
        public HalfAperture(Aperture aperture, double thickness, Area shape)
            : base(thickness, shape)
        {
            m_aperture = aperture;
            // Runs after the base constructor has built the faces, so the caps and sides exist
            // when they are tagged.
            Init();
        }

        /// <summary>
        /// Creates instance of the <see cref="HalfAperture"/> class.
        /// </summary>
        /// <param name="aperture">Owner aperture.</param>
        /// <param name="thickness">Thickness.</param>
        /// <param name="shapes">Shapes.</param>
        /// <param name="inverted">Value indicating whether inverted half.</param>
        public HalfAperture(Aperture aperture, double thickness, List<Shape> shapes, bool inverted)
            : base(thickness, shapes, inverted)
        {
            m_aperture = aperture;
            Init();
        }

        /// <summary>
        /// Creates instance of the <see cref="HalfAperture"/> class.
        /// </summary>
        /// <param name="aperture">Owner aperture.</param>
        /// <param name="thickness">Thickness.</param>
        /// <param name="shapes">Shapes.</param>
        public HalfAperture(Aperture aperture, double thickness, List<Shape> shapes)
            : this(aperture, thickness, shapes, false)
        {

        }

        private void Init()
        {
            if (TopFace != null)
            {
                // In this initial tagging, caps are vertical and side faces are horizontal;
                // SetSurfacesType later replaces these by orientation.
                TopFace.Surface.Type = SurfaceType.ApertureVertical;
            }

            if (BottomFace != null)
            {
                BottomFace.Surface.Type = SurfaceType.ApertureVertical;
            }

            foreach (ConstructionFace face in Faces)
            {
                face.Surface.Type = SurfaceType.ApertureHorizontal;
            }
        }

        #endregion

        #region Attributes
        public Aperture Aperture => m_aperture;

        /// <summary>
        /// Gets or sets face.
        /// </summary>
        public ConstructionFace Face
        {
            get
            {
                return m_face;
            }
            set
            {
                // Faces leave the old host's room before the new host is stored, so no face keeps
                // a room from a previous host.
                if (m_face != null && m_face.Room != null)
                {
                    foreach (ConstructionFace face in AllFaces)
                    {
                        face.ResetRoom();
                    }
                }
                m_face = value;

                if (m_face != null && m_face.Room != null)
                {
                    foreach (ConstructionFace face in AllFaces)
                    {
                        face.SetRoom(m_face.Room);
                    }
                }
            }
        }

        #endregion Attributes

        #region Update

        /// <inheritdoc />
        public override void Update()
        {
            // Surfaces are rebuilt first, because the connections below use the rebuilt surfaces.
            UpdateSideSurfaces(true);
            UpdateCapSurfaces(true);

            if (Face != null)
            {
                if (TopFace != null)
                {
                    TopFace.Surface.Connect(Face.Surface, true);
                }

                if (BottomFace != null)
                {
                    // Only the bottom cap gets the roof-delimiter and dormer connections in
                    // addition to the host connection.
                    BottomFace.Surface.Connect(Face.Surface, true);
                    UpdateFaceConnectionForRoofDelimiter(BottomFace);
                    UpdateConnectionWithRoofBevel(BottomFace);
                }

                // The host surface changed through the new connections, so it is invalidated to be
                // rebuilt.
                Face.Surface.Invalidate();
            }

            InvalidateBoundingBox();
        }

        private void UpdateFaceConnectionForRoofDelimiter(ConstructionFace apertureFace)
        {
            if (apertureFace?.Construction == null) return;
            if (Face.Construction == null) return;
            // Returns unless the aperture's top reaches at least 1 above the host construction.
            // For example, mounting height 2000 plus height 1200 against a 3000 wall gives 200, so
            // the method continues.
            if (m_aperture.MountingHeight + m_aperture.Height - Face.Construction.Height < 1)
                return;
            if (!(Face is WallFace))
                return;
            // Also returns when the host construction is as tall as the level, within 1.
            if (Math.Abs(Face.Construction.Height - m_aperture.Level.Height) < 1)
                return;

            // A copy of the full area is used so the connection region does not share the face
            // region's area object.
            Area apertureArea = (Area)apertureFace.Surface.MainRegion.FullArea.Copy();
            // With one connection, its full area is replaced; with none, a new slave/master pair
            // is created with an empty master area. With more than one connection, nothing
            // changes.
            if(apertureFace.Surface.MainRegion.Connections.Count == 1)
            {
                apertureFace.Surface.MainRegion.Connections[0].FullArea = apertureArea;
            }
            else if (apertureFace.Surface.MainRegion.Connections.Count == 0)
            {
                ConnectionRegion slaveRegion, masterRegion;
                ConnectionRegion.CreatePair(apertureFace.Surface, Face.Surface, out slaveRegion, out masterRegion, apertureArea, new Area());
            }
        }

        private void UpdateConnectionWithRoofBevel(ConstructionFace apertureFace)
        {
            // Horizontal apertures and non-wall hosts never connect to dormer surfaces.
            if (this.m_aperture.IsHorizontal()) return;
            if (apertureFace?.Construction == null) return;
            if (Face.Construction == null) return;
            if (!(Face is WallFace))
                return;

            Wall wall = ((WallFace)Face).Wall;
            if (!wall.RoofBevel.IsAvailable)
                return;
            if (wall.RoofBevel.RoofDormers.Count == 0)
                return;
            // Top of the aperture. The same rule as the roof delimiter applies: it must rise at
            // least 1 above the wall.
            double locationHeight = m_aperture.MountingHeight + m_aperture.Height;
            if (locationHeight - wall.Height < 1)
                return;  

            Vector2D vectorWall = new global::Priteza.Geom2D.Vector2D(wall.StartPoint, wall.EndPoint);
            vectorWall.Normalize();
            Vector2D normal = vectorWall.Normal();
            List<PlaneSurface> planedSurfaces = new List<PlaneSurface>();
            double EPS = 0.01;
            foreach (RoofDormer roofDormer in wall.RoofBevel.RoofDormers)
            {
                // Dormers mounted above the aperture's top are skipped.
                if (roofDormer.GlobalMountingHeight > locationHeight)
                    continue;
                roofDormer.GetShapeOnGround();

                // Test point on the ground: the aperture's centre along the wall, moved back by
                // half the dormer thickness along the wall normal. For example, distance 500 and
                // width 1000 put it 1000 from the wall start.
                Point2D location = wall.StartPoint + (m_aperture.Distance + m_aperture.Width / 2) * vectorWall - roofDormer.Thickness / 2 * normal;
                if (roofDormer.GetShapeOnGround().Contains(location))
                {
                    foreach (var s in roofDormer.AllSurfaces)
                    {
                        PlaneSurface planedSurface = s as PlaneSurface;
                        if (planedSurface != null)
                        {
                            Vector3D roofWallPlaneAreaNormal = new global::Priteza.Geom3D.Vector3D(normal, 0);
                            // Keeps plane surfaces whose normal is parallel to the wall normal in
                            // either direction, within 0.01.
                            if (roofWallPlaneAreaNormal.Equals(planedSurface.GlobalPlane.Normal, EPS) ||
                                roofWallPlaneAreaNormal.Equals(-planedSurface.GlobalPlane.Normal, EPS))
                            {
                                // Ensure align surface (wall) with aperture plane
                                planedSurfaces.Add(planedSurface);
                            }
                        }
                    }

                    
                    var a = apertureFace.Surface.MainRegion.Area;
                    foreach (var d in planedSurfaces)
                    {
                        var da = d.MainRegion.Area;
                        // Only master regions are connected.
                        if (!d.MainRegion.IsMaster)
                            continue;
                        apertureFace.Surface.Connect(d, true);
                    }
                }
            }
        }

        #endregion

        #region Faces

        public ConstructionFace HollowFace
        {
            get
            {
                // The back half opens through its bottom cap and the front half through its top
                // cap; a half that is neither yields null.
                if (this == m_aperture.BackHalf)
                {
                    return BottomFace;
                }
                else if (this == m_aperture.FrontHalf)
                {
                    return TopFace;
                }

                return null;
            }
        }

        public ConstructionFace ConnectionFace
        {
            get
            {
                // Returns the cap that is not the hollow face, checking the top first, or null
                // when no such cap exists.
                if (TopFace != null && TopFace != HollowFace)
                {
                    return TopFace;
                }

                if (BottomFace != null && BottomFace != HollowFace)
                {
                    return BottomFace;
                }

                return null;
            }
        }

        #endregion

        internal void SetSurfacesType(SurfaceOrientationType orientationType = SurfaceOrientationType.Vertical)
        {
            // Every side face is flagged as an aperture side before its surface type is chosen.
            bool isHorizontal = orientationType == SurfaceOrientationType.Horizontal;

            foreach (ConstructionFace face in Faces)
            {
                face.Type |= ConstructionFaceType.ApertureSide;

                if (isHorizontal)
                {
                    face.Surface.Type = SurfaceType.ApertureVertical;
                }
                else
                {
                    // Classifies a side face by its direction. For example, a direction of (1,0)
                    // gives an X angle of 0, so the face is horizontal; (0,1) gives a vertical
                    // face. Any direction more than 1e-3 rad off both axes is diagonal.
                    double xAngle = Math.Abs(Vector2D.OrtX.GetAngle(face.Direction));
                    double yAngle = Math.Abs(Vector2D.OrtY.GetAngle(face.Direction));
                    double eps = 1e-3;

                    if (Math.Abs(xAngle) < eps || Math.Abs(xAngle - Math.PI) < eps)
                    {
                        face.Surface.Type = SurfaceType.ApertureHorizontal;
                    }
                    else if (Math.Abs(yAngle) < eps || Math.Abs(yAngle - Math.PI) < eps)
                    {
                        face.Surface.Type = SurfaceType.ApertureVertical;
                    }
                    else
                    {
                        face.Surface.Type = SurfaceType.ApertureDiagonal;
                    }
                }
            }

            if (TopFace != null)
            {
                // Caps are horizontal for a horizontal aperture and diagonal otherwise.
                TopFace.Surface.Type = isHorizontal ? SurfaceType.ApertureHorizontal : SurfaceType.ApertureDiagonal;
            }

            if (BottomFace != null)
            {
                BottomFace.Surface.Type = isHorizontal ? SurfaceType.ApertureHorizontal : SurfaceType.ApertureDiagonal;
            }
        }

        public void SetAsCurrent()
        {
            // Marks this half as the aperture's current one.
            m_aperture.CurrentHalf = this;
        }

        public bool IsFrontHalf
        {
            get
            {
                // Compares by reference against the owning aperture's halves.
                return this == m_aperture.FrontHalf;
            }
        }

        public bool IsBackHalf
        {
            get
            {
                return this == m_aperture.BackHalf;
            }
        }

        public HalfAperture GetOppositeHalf()
        {
            // Null when this half is neither the front nor the back half of its aperture.
            if (m_aperture.FrontHalf == this)
            {
                return m_aperture.BackHalf;
            }
            else if (m_aperture.BackHalf == this)
            {
                return m_aperture.FrontHalf;
            }

            return null;
        }

        internal override void OnAddFace(ConstructionFace face)
        {
            // A newly added face joins the host face's room, if the host has one.
            Room room = null;
            if (Face != null)
            {
                room = Face.Room;
            }
            if (room != null)
                face.SetRoom(room);
        }

        internal override void OnRemoveFace(ConstructionFace face)
        {
            Room room = null;
            if (Face != null)
            {
                room = Face.Room;
            }
            // The face's room is reset only when both the host and the face have a room.
            if (room != null && face.Room != null)
                face.ResetRoom();
        }

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="HalfAperture"/> class with serialized data.
        /// </summary>
        protected HalfAperture(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The aperture and the host face are serialized as object references.
            m_aperture = (Aperture)info.GetValue("m_aperture", typeof(Aperture));
            m_face = (ConstructionFace)info.GetValue("m_face", typeof(ConstructionFace));
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_aperture", m_aperture);
            info.AddValue("m_face", m_face);
        }
        public void DisconnectFaces()
        {
            // Only direct children that are construction faces are reset, not AllFaces.
            foreach (var element in Children)
            {
                var face = element as ConstructionFace;
                if (face != null)
                {
                    face.ResetRoom();
                }
            }
        }
        public void ReconnectFaces(Room room)
        {
            // Every face's connections are cleared before any face is given the room.
            foreach (var face in this.AllFaces)
            {
                face.Surface.DisconnectAllConnections();
            }
            foreach (var face in this.AllFaces)
            {
                face.SetRoom(room);
            }
        }

        #endregion Serialization

        #region Copy

        /// <inheritdoc />
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new HalfAperture(this, mapDict);
        }

        private HalfAperture(HalfAperture s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The aperture and host face are resolved through mapDict, so the clone points to the
            // cloned aperture and face rather than the source's.
            m_aperture = CopyIfNotNull(s.Aperture, mapDict);
            m_face = CopyIfNotNull(s.m_face, mapDict);
        }

        #endregion
    }
}
