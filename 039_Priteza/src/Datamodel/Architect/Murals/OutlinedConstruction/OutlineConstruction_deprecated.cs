/*
 * Collects a sequence of outline faces, plus an optional face that is still being drawn, and turns
 * their combined geometry into border shapes placed to the left, right or centre according to
 * OutlineValue. FacesShape computes the shapes lazily and caches them until a change marks them
 * stale. The direction, corner and value setters mark the cache stale only when the value actually
 * differs, while Clear, AddFace and Invalidate always do.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
    [Serializable]
    public sealed class OutlineConstruction_deprecated : Transformed2DObject, ISerializable
    {
        private OutlineDirection m_outlineDirection;
        private OutlineCornerType m_cornerType;
        private double m_outlineValue;
        private bool m_outlineCorners;
        private OutlineFace m_currentFace;

        /// <summary>
        /// False means m_facesShape has to be recomputed on the next FacesShape read.
        /// </summary>
        private bool m_isShapeValid;
        private List<Shape> m_facesShape;


        /// <summary>
        /// The ordered faces, with new ones appended at the end by AddFace; the constructors that
        /// take a list keep the caller's list object itself.
        /// </summary>
        private readonly LinkedList<OutlineFace> m_faces = new LinkedList<OutlineFace>();

        public OutlineConstruction_deprecated()
            : base(null)
        {
        }

        public OutlineConstruction_deprecated(LinkedList<OutlineFace> faces)
            : this(faces, true)
        {
            m_faces = faces;
        }

        public OutlineConstruction_deprecated(LinkedList<OutlineFace> faces, bool createShapes)
            : base(null)
        {
            m_faces = faces;
            if (createShapes)
            {
                InvalidateShape();
            }
        }

        public LinkedList<OutlineFace> Faces
        {
            get { return m_faces; }
        }
        public OutlineDirection OutlineDirection
        {
            get { return m_outlineDirection; }
            set
            {
                if (value != m_outlineDirection)
                {
                    m_outlineDirection = value;
                    InvalidateShape();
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
                    InvalidateShape();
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
                    InvalidateShape();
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
                    InvalidateShape();
                }
            }
        }

        /// <summary>
        /// Assigning a current face leaves the cache unchanged; Invalidate has to be called before
        /// FacesShape reflects the new face.
        /// </summary>
        public OutlineFace CurrentFace
        {
            get { return m_currentFace; }
            set { m_currentFace = value; }
        }

        private bool IsShapeValid
        {
            get { return m_isShapeValid; }
            set { m_isShapeValid = value; }
        }

        private void InvalidateShape()
        {
            IsShapeValid = false;
        }

        public List<Shape> FacesShape
        {
            get
            {
                if (!IsShapeValid)
                {
                    m_facesShape = CalculateOutlineShape();
                    IsShapeValid = true;
                }
                return m_facesShape;
            }
        }

        private List<Shape> CalculateOutlineShape()
        {
            // All face shapes go into one path in list order, followed by the current face when it
            // has a shape, and each is appended with the connect flag set to true.
            GeneralPath path = new GeneralPath();

            foreach (OutlineFace face in Faces)
            {
                path.Append(face.Shape, true);
            }

            if (CurrentFace != null && CurrentFace.Shape != null)
                path.Append(CurrentFace.Shape, true);

            // With nothing to outline, an empty list is returned and cached.
            if (path.GetBounds().IsEmpty())
            {
                return new List<Shape>();
            }

            // The outline direction selects the side on which ComplexBorder builds the border, and
            // OutlineValue is passed as its last argument.
            CreatingTypes creatingType = GetCreatingType();

            ComplexBorder border = new ComplexBorder(path, false, creatingType, CornerTypes.Non, null, null, null, true, false, false, false, OutlineValue);

            // One shape is collected for each border produced, in the order ComplexBorder returns
            // them.
            List<Shape> result = new List<Shape>(border.Borders.Count);
            foreach (SingleBorder singleBorder in border.Borders)
            {
                result.Add(singleBorder.Shape);
            }

            return result;
        }

        private CreatingTypes GetCreatingType()
        {
            // Maps each direction to the creating type of the same name; any other enum value
            // throws NotImplementedException, which surfaces from the FacesShape getter.
            switch (OutlineDirection)
            {
                case OutlineDirection.Left:
                    return CreatingTypes.Left;
                case OutlineDirection.Right:
                    return CreatingTypes.Right;
                case OutlineDirection.Center:
                    return CreatingTypes.Center;
                default:
                    throw new NotImplementedException();
            }
        }

        public bool Empty { get { return Faces.Count == 0; } }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { throw new Exception("The method or operation is not implemented."); }

        public void Clear()
        {
            Faces.Clear();
            InvalidateShape();
        }

        public OutlineFace GetLastFace()
        {
            if (Faces.Count == 0)
                return null;

            return Faces.Last.Value;
        }

        public void AddFace(OutlineFace face)
        {
            var faceNode = new LinkedListNode<OutlineFace>(face);
            Faces.AddLast(faceNode);
            // Marks the cache stale so the next FacesShape read includes the new face.
            IsShapeValid = false;
        }

        public void Invalidate()
        {
            IsShapeValid = false;
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new OutlineConstruction_deprecated(this, mapDict);
        }

        private OutlineConstruction_deprecated(OutlineConstruction_deprecated s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {            
        }
    }
}
