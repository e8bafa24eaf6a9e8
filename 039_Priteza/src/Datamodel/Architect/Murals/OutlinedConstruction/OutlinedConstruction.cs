/*
 * Holds a chain of shape parts and the settings that OutlineBorderMaker uses to turn them into an
 * outline shape. The offset is OutlineValue, applied toward OutlineDirection. FacesShape builds
 * the outline lazily and caches it. The direction, corner type, value and corner-flag setters
 * clear the cache only when the value actually changes. GetOutlineArea sets the transform used to
 * place the snap area and then reads the shape.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;
namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
	[Serializable]
	public sealed class OutlinedConstruction : DeepCloneable, ISerializable
	{
		public OutlinedConstruction(bool joinCornersWithArea, Area snapArea)
		{
			this.m_joinCornersWithArea = joinCornersWithArea;
			this.m_snapArea = snapArea;
		}

		public OutlineDirection OutlineDirection
		{
			get
			{
				return this.m_outlineDirection;
			}
			set
			{
				if (value != this.m_outlineDirection)
				{
					this.m_outlineDirection = value;
					this.InvalidateShape();
				}
			}
		}

		public OutlineCornerType CornerType
		{
			get
			{
				return this.m_cornerType;
			}
			set
			{
				if (value != this.m_cornerType)
				{
					this.m_cornerType = value;
					this.InvalidateShape();
				}
			}
		}

		public double OutlineValue
		{
			get
			{
				return this.m_outlineValue;
			}
			set
			{
				if (value != this.m_outlineValue)
				{
					this.m_outlineValue = value;
					this.InvalidateShape();
				}
			}
		}

		public bool OutlineCorners
		{
			get
			{
				return this.m_outlineCorners;
			}
			set
			{
				if (value != this.m_outlineCorners)
				{
					this.m_outlineCorners = value;
					this.InvalidateShape();
				}
			}
		}

		public bool JoinCornersWithArea
		{
			get
			{
				return this.m_joinCornersWithArea;
			}
			set
			{
				// Does not clear the cached shape; the new value takes effect at the next
				// recalculation.
				this.m_joinCornersWithArea = value;
			}
		}

		public Area SnapArea
		{
			get
			{
				return this.m_snapArea;
			}
		}

		public void SetSnapArea(Area snapArea)
		{
			this.m_snapArea = snapArea;
		}

		public void Invalidate()
		{
			this.InvalidateShape();
		}

		private bool IsShapeValid
		{
			get
			{
				return this.m_isShapeValid;
			}
			set
			{
				this.m_isShapeValid = value;
			}
		}

		/// <summary>
		/// Stores the list by reference and leaves the cached shape alone. FacesShape picks up the
		/// new faces only after Invalidate or a changed outline setting.
		/// </summary>
		public void SetFaces(List<ShapePart> faces)
		{
			this.m_faces = faces;
		}

		public Shape FacesShape
		{
			get
			{
				// The shape is also recomputed when the cache is null, so an outline that comes
				// out empty is recomputed on every read.
				if (!this.IsShapeValid || this.m_facesShape == null)
				{
					this.m_facesShape = this.CalculateOutlineShape();
					this.IsShapeValid = true;
				}
				return this.m_facesShape;
			}
		}

		public List<ShapePart> Faces
		{
			get
			{
				return this.m_faces;
			}
			set
			{
				this.m_faces = value;
			}
		}

		/// <summary>
		/// Reads Faces.Count, so a null list assigned through the Faces setter throws here.
		/// </summary>
		public bool Empty
		{
			get
			{
				return this.Faces.Count == 0;
			}
		}

		private void InvalidateShape()
		{
			this.IsShapeValid = false;
		}

		private Shape CalculateOutlineShape()
		{
			GeneralPath generalPath = new GeneralPath();
			using (List<ShapePart>.Enumerator enumerator = this.Faces.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ShapePart sp = enumerator.Current;
					Point2D p = sp.GetP1();
					Point2D p2 = sp.GetP2();
					// Parts whose two ends lie within a squared distance of 0.1 of each other are
					// left out of the path.
					if (!(p.DistanceSqr(p2) < 0.1))
					{
						generalPath.Append(sp, true);
					}
				}
			}
			Rectangle2D bounds = generalPath.GetBounds();
			// A path with zero width and height, such as one with no parts left in it, gives no
			// outline.
			if (bounds.Width == 0.0 && bounds.Height == 0.0 && bounds.Width == 0.0 && bounds.Height == 0.0)
			{
				return null;
			}
			OutlineBorderMaker borderMaker = new OutlineBorderMaker(generalPath, this.OutlineValue, this.OutlineDirection);
			borderMaker.JoinCornersWithArea = this.JoinCornersWithArea;
			if (this.SnapArea != null)
			{
				// The snap area is moved by the inverse origin matrix that GetOutlineArea stored,
				// if one has been stored.
				borderMaker.SetSnapArea(((this.OriginObjectMatrix == null) ? this.SnapArea : this.SnapArea.CreateTransformedArea(this.OriginObjectMatrix)));
			}
			return borderMaker.GetOutline();
		}

		/// <summary>
		/// The copy starts with its cache flag cleared, so its first FacesShape read recomputes the
		/// shape despite the copied one. OriginObjectMatrix is not carried over.
		/// </summary>
		public OutlinedConstruction Clone()
		{
			List<ShapePart> list = new List<ShapePart>();
			foreach (Shape s in this.m_faces)
			{
				list.Add((ShapePart)s.Copy());
			}
			OutlinedConstruction outlinedConstruction = new OutlinedConstruction(this.JoinCornersWithArea, (this.SnapArea == null) ? null : ((Area)this.SnapArea.Copy()));
			if (this.FacesShape != null)
			{
				outlinedConstruction.m_facesShape = this.FacesShape.Copy();
			}
			outlinedConstruction.SetFaces(list);
			outlinedConstruction.OutlineValue = this.OutlineValue;
			outlinedConstruction.OutlineCorners = this.OutlineCorners;
			outlinedConstruction.CornerType = this.CornerType;
			outlinedConstruction.OutlineDirection = this.OutlineDirection;
			return outlinedConstruction;
		}

		public Area GetFullOutlineArea()
		{
			return new Area(this.FacesShape);
		}

		/// <summary>
		/// A construction is correct when its faces, flattened at 1.0, do not cross themselves.
		/// With two or more faces, the first start and the last end must also be at least 1E-05
		/// apart, squared, so a closed chain fails. Having no outline at all counts as correct.
		/// </summary>
		public bool CheckCorrect()
		{
			if (this.FacesShape == null)
			{
				return true;
			}
			GeneralPath generalPath = new GeneralPath();
			foreach (Shape shape in this.Faces)
			{
				generalPath.Append(shape.GetPathIterator(null, 1.0), true);
			}
			if (ShapeTools.FindShapeSelfIntersections(generalPath).Count > 0)
			{
				return false;
			}
			return this.Faces.Count < 2 || this.Faces[0].GetP1().DistanceSqr(this.Faces[this.Faces.Count - 1].GetP2()) >= 1E-05;
		}

		/// <summary>
		/// Missing keys keep the field defaults, and m_faces defaults to the empty list from its
		/// initializer, because initializers run before this body. The cache is marked stale, so
		/// the outline is rebuilt on first use.
		/// </summary>
		private OutlinedConstruction(SerializationInfo info, StreamingContext context)
		{
			this.m_cornerType = SerializationUtils.GetValue<OutlineCornerType>(info, "m_cornerType", this.m_cornerType);
			this.m_faces = SerializationUtils.GetValue<List<ShapePart>>(info, "m_faces", this.m_faces);
			this.m_joinCornersWithArea = SerializationUtils.GetValue<bool>(info, "m_joinCornersWithArea", this.m_joinCornersWithArea);
			this.m_outlineCorners = SerializationUtils.GetValue<bool>(info, "m_outlineCorners", this.m_outlineCorners);
			this.m_outlineDirection = SerializationUtils.GetValue<OutlineDirection>(info, "m_outlineDirection", this.m_outlineDirection);
			this.m_outlineValue = SerializationUtils.GetValue<double>(info, "m_outlineValue", this.m_outlineValue);
			this.m_snapArea = SerializationUtils.GetValue<Area>(info, "m_snapArea", this.m_snapArea);
			this.IsShapeValid = false;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_faces", this.m_faces);
			info.AddValue("m_cornerType", this.m_cornerType);
			info.AddValue("m_joinCornersWithArea", this.m_joinCornersWithArea);
			info.AddValue("m_outlineCorners", this.m_outlineCorners);
			info.AddValue("m_outlineDirection", this.m_outlineDirection);
			info.AddValue("m_outlineValue", this.m_outlineValue);
			info.AddValue("m_snapArea", this.m_snapArea);
		}

		/// <summary>
		/// Stores the inverse of the origin object's XY transform, which CalculateOutlineShape
		/// applies to the snap area. The cache needs clearing only when there is a snap area,
		/// because the matrix affects nothing else.
		/// </summary>
		public Area GetOutlineArea(IConnectable originObject)
		{
			XYTransformable xytransformable = new XYTransformable(originObject, null);
			this.OriginObjectMatrix = xytransformable.Matrix.CreateInverse();
			if (this.SnapArea != null)
			{
				this.InvalidateShape();
			}
			return new Area(this.FacesShape);
		}

		private AffineTransform OriginObjectMatrix { get; set; }

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new OutlinedConstruction(this, mapDict);
		}

		/// <summary>
		/// Unlike Clone, this deep copy keeps the source's cache flag and copied shape, and it also
		/// clones OriginObjectMatrix.
		/// </summary>
		private OutlinedConstruction(OutlinedConstruction s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			this.m_cornerType = s.m_cornerType;
			Shape shape = s.m_facesShape;
			this.m_facesShape = ((shape != null) ? shape.Copy() : null);
			this.m_faces = new List<ShapePart>();
			foreach (Shape shape2 in s.Faces)
			{
				this.m_faces.Add((ShapePart)shape2.Copy());
			}
			this.m_isShapeValid = s.m_isShapeValid;
			this.m_joinCornersWithArea = s.m_joinCornersWithArea;
			this.m_outlineCorners = s.m_outlineCorners;
			this.m_outlineDirection = s.m_outlineDirection;
			this.m_outlineValue = s.m_outlineValue;
			this.m_snapArea = DeepCloneable.CopyIfNotNull<Area>(s.m_snapArea, mapDict);
			AffineTransform affineTransform = s.OriginObjectMatrix;
			this.OriginObjectMatrix = ((affineTransform != null) ? affineTransform.Clone() : null);
		}

		private OutlineDirection m_outlineDirection;
		private OutlineCornerType m_cornerType;
		private double m_outlineValue;
		private bool m_outlineCorners;
		private bool m_joinCornersWithArea;
		private Area m_snapArea;
		private bool m_isShapeValid;
		private Shape m_facesShape;
		private List<ShapePart> m_faces = new List<ShapePart>();
	}
}
