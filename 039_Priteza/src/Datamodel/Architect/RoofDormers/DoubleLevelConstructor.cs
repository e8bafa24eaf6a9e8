/*
 * Splits a roof dormer's faces into two groups and lets callers read and set the height of each.
 * The lower group is the first face plus the last two; the upper group is every other face. Each
 * height is the height of the union of the group's 2D shape bounds. Setting the lower height
 * scales the lower faces and shifts the upper faces by the same change, so the two groups stay
 * stacked. Setting the upper height scales only the upper faces. Both setters end with
 * RoofDormer.UpdateSideSurfaces(false).
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.RoofDormers
{
	/// <summary>
	/// Summary description for DoubleLevelConstructor.
	/// </summary>
	[Serializable()]
	public abstract class DoubleLevelConstructor : RoofDormerConstructor
	{
		#region Public Constructors

		protected DoubleLevelConstructor() : base()
		{
		}

		#endregion //Public Constructors

		#region Private faces accessors

		protected virtual FaceCollection GetLowerFaces()
		{
			// Expects at least three faces so that indices 0, count-1 and count-2 name three
			// different faces.
			int count = RoofDormer.Faces.Count;
			return new FaceCollection() {
				RoofDormer.Faces[0], 
				RoofDormer.Faces[count-1], 
				RoofDormer.Faces[count-2]};
		}

		protected virtual FaceCollection GetUpperFaces()
		{
			// The upper group is whatever is not in the lower group, so overriding GetLowerFaces
			// also changes this result.
			FaceCollection lower = GetLowerFaces();
			FaceCollection res = new FaceCollection();
			foreach(ConstructionFace f in RoofDormer.Faces)
			{
				if(!lower.Contains(f))
					res.Add(f);
			}
			return res;
		}

		#endregion //Private faces accessors

		#region Public Params

		public double LowerHeight
		{
			get 
			{
				return GetBounds(GetLowerFaces()).Height;
			}
			set
			{
				// Example: lower height 1000 set to 1200 gives upperDelta 200, and the lower scale
				// factor is 1.2.
				double upperDelta = value - LowerHeight;
				// LowerHeight is still the old value here because no face has moved yet. The scale
				// is about y = 0, so points on y = 0 stay where they are.
				AffineTransform lowerTransform = AffineTransform.GetScaleInstance(1, value / LowerHeight);
				foreach(ConstructionFace f in GetLowerFaces())
				{
					f.Transform(lowerTransform);
				}
				// Moves the upper faces by the same amount the lower group grew, so they keep
				// sitting on top of it.
				AffineTransform upperTransform = AffineTransform.GetTranslateInstance(0, upperDelta);
				foreach(ConstructionFace f in GetUpperFaces())
				{
					f.Transform(upperTransform);
				}
				RoofDormer.UpdateSideSurfaces(false);
			}
		}

		public double UpperHeight
		{
			get 
			{
				return GetBounds(GetUpperFaces()).Height;
			}
			set
			{
				// Translate, scale, translate back scales the upper faces about the line y =
				// lowerHeight. Example: lower 1000, upper 500 set to 750 gives factor 1.5, and a
				// point at y = 1500 moves to 1000 + 500 × 1.5 = 1750.
				double lowerHeight = LowerHeight;
				AffineTransform t = new AffineTransform();
				t.Translate(0, lowerHeight);
				t.Scale(1, value / UpperHeight);
				t.Translate(0, -lowerHeight);
				foreach(ConstructionFace f in GetUpperFaces())
				{
					f.Transform(t);
				}
				RoofDormer.UpdateSideSurfaces(false);
			}
		}

		/// <summary>
		/// Unions the shape bounds of all given faces. Returns null for an empty collection, so the
		/// Height reads above need at least one face.
		/// </summary>
		private Rectangle2D GetBounds(FaceCollection faces)
		{
			Rectangle2D res = null;
			foreach(ConstructionFace f in faces)
			{
				Rectangle2D cur = f.Shape.GetBounds();
				if(res == null)
					res = cur;
				else
					res.Add(cur);
			}
			return res;
		}

		/// <summary>
		/// Высота внешней панели, в смысле точки примыкания наклоненной грани
		/// </summary>
		public double OuterPartLowerHeight
		{
			get 
			{
				// Example: wall thickness 300, dormer wall thickness 100 and angle π/4 (radians,
				// since it goes straight to Math.Tan) give len = 200. The clamp keeps len from
				// going below minus the dormer wall thickness.
				double thickness = this.RoofDormer.RoofBevel.Wall.Thickness;
				double inHeight = this.RoofDormer.WallThickness;
				double angle = RoofDormer.RoofBevel.Angle;
				double len = (thickness - inHeight) / Math.Tan(angle);
				if(len < -inHeight)
					len = -inHeight;
				return this.RoofDormer.OuterPart.Faces[0].Length + len;
			}
		}

		#endregion //Public Params

		#region Public methods

		public override Rectangle2D GetDefaultApertureSpace()
		{
			// Keeps a 50-unit margin on the left, right and bottom, and reaches up to the top of
			// the lower group. Example: width 1000 and lower height 1200 give a 900 × 1150
			// rectangle at (50, 50).
			double offset = 50;
			return new Rectangle2D(offset, offset, RoofDormer.Width - offset*2, LowerHeight - offset);
		}

		#endregion //Public methods

		#region Serialization

		#region BinarySerialization

		/// <summary>
		/// Adds no state of its own to the serialized data; it only forwards to the base.
		/// </summary>
		protected DoubleLevelConstructor( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData(info, context);
		}
		#endregion

		#region DeepClone

		/// <summary>
		/// Deep-clone copy constructor. It copies nothing beyond the base, and the class being
		/// abstract, concrete subclasses supply DeepCloneHelper.
		/// </summary>
		protected DoubleLevelConstructor( DoubleLevelConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict ) : base(s, mapDict)
		{}

		#endregion //DeepClone

		#endregion //Serialization
	}
}
