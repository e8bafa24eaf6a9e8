/*
 * Keeps a chain of light faces with outline settings (direction, value, corner options, snap area)
 * and turns that chain into an outline shape only when asked. FacesShape builds the shape through
 * OutlineBorderMaker on the first read after the cache is marked stale, and keeps it until a
 * setter whose value really changes, Invalidate, Update or the Thickness setter marks it stale
 * again. GetOutlineArea stores an inverse origin matrix that CreateOutline applies to the snap
 * area on the next rebuild. The class converts to and from OutlinedConstruction, clones itself two
 * ways, and serializes its settings but not the cached shape, so a loaded instance rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;

namespace Priteza.Framework.UI.Tools.Transform
{
    /// <summary>
    /// Serialization runs through the private SerializationInfo constructor and GetObjectData;
    /// neither m_facesShape nor OriginObjectMatrix is written, so a deserialized instance builds
    /// its outline again on first read.
    /// </summary>
    [Serializable]
    public sealed class OutlineConstruction : LightConstruction, IOutlineConstruction
    {
        private OutlineDirection m_outlineDirection;
        private OutlineCornerType m_cornerType;
        private double m_outlineValue;
        private bool m_outlineCorners;
        private bool m_joinCornersWithArea;
        private Area m_snapArea;
        /// <summary>
        /// Cache flag, read and written through the m_updated property (the deep-clone constructor
        /// copies it directly): true while m_facesShape matches the current faces and settings.
        /// </summary>
        private bool m_updated_priv;
        /// <summary>
        /// Last result of CreateOutline; it can be null when no face is long enough or the faces'
        /// bounds have zero size.
        /// </summary>
        private Shape m_facesShape;

        /// <summary>
        /// Only the join flag and snap area are set here; the other settings keep their default
        /// values until assigned, and the cache flag starts false, so the first FacesShape read
        /// builds the outline.
        /// </summary>
        public OutlineConstruction(bool joinCornersWithArea, Area snapArea)
        {
            m_joinCornersWithArea = joinCornersWithArea;
            m_snapArea = snapArea;
        }

        /// <summary>
        /// This setter and the next three compare before assigning: setting an equal value keeps
        /// the cached outline, and a real change calls Invalidate.
        /// </summary>
        public OutlineDirection OutlineDirection
        {
            get { return m_outlineDirection; }
            set
            {
                if (value != m_outlineDirection)
                {
                    m_outlineDirection = value;
                    Invalidate();
                }
            }
        }

        public OutlineCornerType CornerType
        {
            get { return m_cornerType; }
            set
            {
                if (value != m_cornerType)
                {
                    m_cornerType = value;
                    Invalidate();
                }
            }
        }

        public double OutlineValue
        {
            get { return m_outlineValue; }
            set
            {
                if (value != m_outlineValue)
                {
                    m_outlineValue = value;
                    Invalidate();
                }
            }
        }

        public bool OutlineCorners
        {
            get { return m_outlineCorners; }
            set
            {
                if (value != m_outlineCorners)
                {
                    m_outlineCorners = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Unlike the four settings above, this setter does not call Invalidate, so a cached
        /// FacesShape keeps the old join behaviour until something else marks it stale.
        /// </summary>
        public bool JoinCornersWithArea
        {
            get { return m_joinCornersWithArea; }
            set { m_joinCornersWithArea = value; }
        }

        public Area SnapArea
        {
            get { return m_snapArea; }
        }

        /// <summary>
        /// Replaces the snap area without calling Invalidate; a new area is used only at the next
        /// rebuild of FacesShape.
        /// </summary>
        public void SetSnapArea(Area snapArea)
        {
            m_snapArea = snapArea;
        }

        public void Invalidate()
        {
            m_updated = false;
        }

        private bool m_updated
        {
            get { return m_updated_priv; }
            set { m_updated_priv = value; }
        }

        /// <summary>
        /// When the cache is stale, runs CreateOutline and marks the cache fresh even if the result
        /// is null, so an empty outline is not rebuilt on every read.
        /// </summary>
        public Shape FacesShape
        {
            get
            {
                if (!m_updated)
                {
                    m_facesShape = CreateOutline();
                    m_updated = true;
                }
                return m_facesShape;
            }
        }

        public bool Empty
        {
            get { return Faces.Count == 0; }
        }

        /// <summary>
        /// Same effect as Invalidate; the deserialization constructor calls it so that the first
        /// FacesShape read rebuilds the outline.
        /// </summary>
        private void Update()
        {
            m_updated = false;
        }
        
        private Shape CreateOutline()
        {
            GeneralPath path = new GeneralPath();
            // Faces with a squared length below 0.1 (length under about 0.32) are left out, so
            // tiny leftover segments do not shape the outline.
            foreach (LightFace face in Faces)
            {
                if (face.LengthSqr < 0.1) { continue; }
                path.Append(face.Shape, true);
            }
            // A path with zero width and zero height, such as one with no faces appended, gives no
            // outline, and the method returns null before the border maker is built.
            Rectangle2D rect = path.GetBounds();
            if (rect.Width == 0 && rect.Height == 0 && rect.Width == 0 && rect.Height == 0)
            {
                return null;
            }

            OutlineBorderMaker outlineBorderMaker = new OutlineBorderMaker(path, OutlineValue, OutlineDirection);
            outlineBorderMaker.JoinCornersWithArea = JoinCornersWithArea;
            // When GetOutlineArea has set OriginObjectMatrix, the snap area is handed over as a
            // transformed copy in that frame; otherwise the stored area is used unchanged.
            if (SnapArea != null)
            {
                outlineBorderMaker.SetSnapArea(OriginObjectMatrix == null ? SnapArea
                    : SnapArea.CreateTransformedArea(OriginObjectMatrix));
            }
            Shape path2 = outlineBorderMaker.GetOutline();
            return path2;
        }

        /// <summary>
        /// Builds an independent copy: the snap area and the cached shape are copied, and CopyTo
        /// carries over the LightConstruction data. Reading FacesShape here may trigger a rebuild
        /// on the source first.
        /// </summary>
        public OutlineConstruction Clone()
        {
            OutlineConstruction ol = new OutlineConstruction(JoinCornersWithArea, SnapArea == null ? null : (Area)SnapArea.Copy());
            CopyTo(ol);
            if (FacesShape != null)
            {
                ol.m_facesShape = (Shape)FacesShape.Copy();
            }
            ol.OutlineValue = OutlineValue;
            ol.OutlineCorners = OutlineCorners;
            ol.CornerType = CornerType;
            ol.OutlineDirection = OutlineDirection;
            return ol;
        }

        public Area GetFullOutlineArea()
        {
            return new Area(FacesShape);
        }

        /// <summary>
        /// Returns true when there is no outline to check; otherwise rejects a face chain that
        /// crosses itself or that closes back on its own start.
        /// </summary>
        public bool CheckCorrect()
        {
            if (FacesShape == null) { return true; }
            GeneralPath path = new GeneralPath();
            foreach (LightFace face in Faces)
            {
                // Each face is flattened with flatness 1.0, so curves become line segments before
                // the self-intersection search.
                path.Append(face.Shape.GetPathIterator(null, 1.0), true);
            }
            var intersections = Priteza.Geom2D.Shapes.Tools.ShapeTools.FindShapeSelfIntersections(path);
            if (intersections.Count > 0) { return false; }
            // With two or more faces, a first start point within about 0.0032 units (squared
            // distance 0.00001) of the last end point counts as a closed chain and is rejected.
            if (Faces.Count >= 2)
            {
                if (Faces[0].StartPoint.DistanceSqr(Faces[Faces.Count - 1].EndPoint) < 0.00001)
                {
                    return false;
                }                                
            }
            return true;
        }

        /// <summary>
        /// Builds an OutlineConstruction from the data-model OutlinedConstruction: settings are
        /// copied through the setters, each ShapePart is cast to Shape, copied and wrapped in a new
        /// LightFace, and SetFaces installs the collection last.
        /// </summary>
        public static OutlineConstruction CreateFrom(OutlinedConstruction oc)
        {
            OutlineConstruction outline = new OutlineConstruction(oc.JoinCornersWithArea, oc.SnapArea);
            if (oc.FacesShape != null)
            {
                outline.m_facesShape = (Shape)oc.FacesShape.Copy();
            }
            outline.OutlineValue = oc.OutlineValue;
            outline.OutlineCorners = oc.OutlineCorners;
            outline.CornerType = oc.CornerType;
            outline.OutlineDirection = oc.OutlineDirection;

            LightFaceCollection faces = new LightFaceCollection();
            foreach (ShapePart sp in oc.Faces)
            {
                Shape shape = sp as Shape;
                faces.Add(new LightFace((Shape)shape.Copy()));
            }
            outline.SetFaces(faces);
            return outline;
        }

        /// <summary>
        /// Reverse of CreateFrom: copies each face shape as a ShapePart into a list and builds an
        /// OutlinedConstruction with the same settings; the cached outline is not passed on.
        /// </summary>
        public OutlinedConstruction CreateOutlineConstruction()
        {
            List<ShapePart> sp = new System.Collections.Generic.List<ShapePart>();
            foreach (LightFace face in Faces)
            {
                ShapePart sp2 = face.Shape.Copy() as ShapePart;
                sp.Add(sp2);
            }
            OutlinedConstruction oc = new OutlinedConstruction(JoinCornersWithArea, SnapArea);
            oc.SetFaces(sp);
            oc.OutlineValue = OutlineValue;
            oc.OutlineCorners = OutlineCorners;
            oc.CornerType = CornerType;
            oc.OutlineDirection = OutlineDirection;
            return oc;
        }

        /// <summary>
        /// Each field is read under the same key GetObjectData writes, with the field's freshly
        /// initialised value as the second argument; Update then marks the cache stale, because the
        /// outline itself was never stored.
        /// </summary>
        private OutlineConstruction(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SerializationInfoEx sInfo = new SerializationInfoEx(info);
            m_cornerType = sInfo.GetValue("m_cornerType", m_cornerType);
            m_joinCornersWithArea = sInfo.GetValue("m_joinCornersWithArea", m_joinCornersWithArea);
            m_outlineCorners = sInfo.GetValue("m_outlineCorners", m_outlineCorners);
            m_outlineDirection = sInfo.GetValue("m_outlineDirection", m_outlineDirection);
            m_outlineValue = sInfo.GetValue("m_outlineValue", m_outlineValue);
            m_snapArea = sInfo.GetValue("m_snapArea", m_snapArea);
            Update();
        }

        /// <summary>
        /// The key strings must stay in step with the deserialization constructor above;
        /// m_facesShape, the cache flag and OriginObjectMatrix are not written.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_cornerType", m_cornerType);
            info.AddValue("m_joinCornersWithArea", m_joinCornersWithArea);
            info.AddValue("m_outlineCorners", m_outlineCorners);
            info.AddValue("m_outlineDirection", m_outlineDirection);
            info.AddValue("m_outlineValue", m_outlineValue);
            info.AddValue("m_snapArea", m_snapArea);
        }

        /// <summary>
        /// The interface's Thickness maps onto OutlineValue. The setter calls Invalidate again
        /// after OutlineValue, so assigning even an unchanged thickness forces a rebuild.
        /// </summary>
        double IOutlineConstruction.Thickness
        {
            get
            {
                return this.OutlineValue;
            }
            set
            {
                this.OutlineValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Stores the inverse of the origin object's matrix for CreateOutline to apply to the snap
        /// area. It does not invalidate, so the new matrix takes effect only if FacesShape is
        /// rebuilt on this read or later.
        /// </summary>
        public Area GetOutlineArea(Priteza.Datamodel.Architect.Connectors.IConnectable originObject)
        {
            XYTransformable tr = new XYTransformable(originObject, null);
            this.OriginObjectMatrix = tr.Matrix.CreateInverse();
            return new Area(this.FacesShape);
        }
        
        /// <summary>
        /// Null until GetOutlineArea sets it; while null, CreateOutline uses the snap area
        /// untransformed.
        /// </summary>
        private AffineTransform OriginObjectMatrix
        {
            get;
            set;
        }

        #region DeepCloneable members

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new OutlineConstruction(this, mapDict);
        }
        
        /// <summary>
        /// Deep-copy constructor: the cache flag and cached shape are carried over, so the copy
        /// need not rebuild, and the snap area goes through mapDict so shared references map to the
        /// same clone.
        /// </summary>
        private OutlineConstruction(OutlineConstruction source, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(source, mapDict)
        {
            m_cornerType = source.m_cornerType;
            m_facesShape = source.m_facesShape == null ? null : (Shape)source.m_facesShape.Copy();
            m_updated_priv = source.m_updated_priv;
            m_joinCornersWithArea = source.m_joinCornersWithArea;
            m_outlineCorners = source.m_outlineCorners;
            m_outlineDirection = source.m_outlineDirection;
            m_outlineValue = source.m_outlineValue;
            m_snapArea = DeepCloneable.CopyIfNotNull(source.m_snapArea, mapDict);

            this.OriginObjectMatrix = source.OriginObjectMatrix == null ? null : source.OriginObjectMatrix.Clone();
        }
        #endregion
    }
}
