/*
 * A wall whose thickness and outline come from an OutlinedConstruction, with openings placed by
 * finding the face on the far side of the wall. Thickness reads and writes the construction's
 * OutlineValue. When the serialized data holds no construction, the deserializing constructor
 * builds one from the stored faces. It does this by pairing the longest straight face with its
 * nearest anti-parallel straight face. GetOppositeFace and GetApertureFaces find the face across
 * the wall for apertures.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction 
{
	[Serializable]
	public sealed class FreeOutlinedMural : Mural, IShapeEditable, IAperturable
	{
		/// <summary>
		/// The starting height is 500.0, and SetSurfacesType runs only after the construction has
		/// been stored.
		/// </summary>
		public FreeOutlinedMural(OutlinedConstruction outlinedConstruction, Area area) : base(area)
		{
			this.m_outlinedConstruction = outlinedConstruction;
			this.Height = 500.0;
			this.SetSurfacesType();
		}

		public FreeOutlinedMural(OutlinedConstruction outlinedConstruction, List<Shape> sideFaces) : base(sideFaces, false)
		{
			this.m_outlinedConstruction = outlinedConstruction;
			this.Height = 500.0;
			this.SetSurfacesType();
		}

		/// <summary>
		/// Passes straight to the construction, so changing the value marks the construction's
		/// outline shape for recalculation.
		/// </summary>
		public override double Thickness
		{
			get
			{
				return this.m_outlinedConstruction.OutlineValue;
			}
			set
			{
				this.m_outlinedConstruction.OutlineValue = value;
			}
		}

		public override bool CanModifyAngle
		{
			get
			{
				return false;
			}
		}

		public override bool CanModifyWidth
		{
			get
			{
				return false;
			}
		}

		public OutlinedConstruction OutlinedConstruction
		{
			get
			{
				return this.m_outlinedConstruction;
			}
		}

		public void SetOutlineConstruction(OutlinedConstruction construction)
		{
			this.m_outlinedConstruction = construction;
		}

		/// <summary>
		/// The connector's origin and X axis are dropped onto the XY plane. OrtX is normalized
		/// again because dropping Z shortens a tilted axis.
		/// </summary>
		public Point2D Origin
		{
			get
			{
				Point3D origin = this.Connector.Origin;
				return new Point2D(origin.X, origin.Y);
			}
		}

		public Vector2D OrtX
		{
			get
			{
				Vector3D ortX = this.Connector.OrtX;
				Vector2D result = new Vector2D(ortX.X, ortX.Y);
				result.Normalize();
				return result;
			}
		}

		private FreeOutlinedMural(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			SerializationInfoEx siex = new SerializationInfoEx(info);
			this.m_outlinedConstruction = siex.GetValue<OutlinedConstruction>("m_outlinedConstruction", default(OutlinedConstruction));
			// The fallback construction takes its faces from CreateShapesFromFaces, uses their gap
			// as the outline value and outlines to the left. If no face pair is found, the face
			// list is empty and the value is 0.
			if (this.m_outlinedConstruction == null)
			{
				ValueTuple<List<ShapePart>, double> shapes = this.CreateShapesFromFaces(base.Faces);
				this.m_outlinedConstruction = new OutlinedConstruction(true, new Area());
				this.m_outlinedConstruction.SetFaces(shapes.Item1);
				this.m_outlinedConstruction.OutlineValue = shapes.Item2;
				this.m_outlinedConstruction.OutlineDirection = OutlineDirection.Left;
			}
		}

		/// <summary>
		/// Returns one side of the wall as a chain of shapes, plus the wall thickness. It takes the
		/// longest straight face and the anti-parallel straight face whose start point lies nearest
		/// that face's line. It then walks outward from both faces in opposite directions around
		/// the face ring. Collection stops when the two walks are two or three indices apart, which
		/// leaves one or two end faces between them.
		/// </summary>
		private ValueTuple<List<ShapePart>, double> CreateShapesFromFaces(FaceCollection faces)
		{
			double thickness = 0.0;
			int faceIndex = -1;
			double maxLengthSqr = 0.0;
			int straightFaceCount = 0;
			List<ShapePart> shapes = new List<ShapePart>();
			List<ShapePart> sideShapes = new List<ShapePart>();
			List<ShapePart> oppositeSideShapes = new List<ShapePart>();
			for (int i = 0; i < this.Faces.Count; i++)
			{
				Line2D line2D = this.Faces[i].Shape as Line2D;
				if (line2D != null)
				{
					straightFaceCount++;
					double lengthSqr = line2D.LengthSqr;
					if (lengthSqr > maxLengthSqr)
					{
						maxLengthSqr = lengthSqr;
						faceIndex = i;
					}
				}
			}
			// faceIndex stays -1 when no face is a Line2D, so the method returns an empty list and
			// a thickness of 0.
			if (faceIndex >= 0)
			{
				int oppositeIndex = -1;
				double minDistance = double.MaxValue;
				Line2D longestLine = (Line2D)this.Faces[faceIndex].Shape;
				Vector2D v = new Vector2D(longestLine.GetP1(), longestLine.GetP2());
				v.Normalize();
				for (int j = 0; j < this.Faces.Count; j++)
				{
					if (oppositeIndex != faceIndex)
					{
						Line2D candidateLine = this.Faces[j].Shape as Line2D;
						if (candidateLine != null)
						{
							Vector2D v2 = new Vector2D(candidateLine.GetP1(), candidateLine.GetP2());
							v2.Normalize();
							// Two faces count as anti-parallel when the dot product of their unit
							// directions is within 0.001 of -1. When two candidates are equally
							// distant, the later one wins.
							if (Math.Abs(v * v2 + 1.0) < 0.001)
							{
								double distanceFromPoint = longestLine.GetDistanceFromPoint(candidateLine.GetP1());
								if (!(distanceFromPoint > minDistance))
								{
									minDistance = distanceFromPoint;
									oppositeIndex = j;
								}
							}
						}
					}
				}
				if (oppositeIndex < 0)
				{
					// With no anti-parallel partner, the result is an empty list and a thickness
					// of 0.
					return new ValueTuple<List<ShapePart>, double>(shapes, thickness);
				}
				// After the swap, the returned side is built around the lower-index face of the
				// pair.
				if (oppositeIndex < faceIndex)
				{
					int swap = faceIndex;
					faceIndex = oppositeIndex;
					oppositeIndex = swap;
				}
				int faceCount = faces.Count;
				int backwardEnd = -1;
				int backwardIndex = faceIndex;
				int oppositeForwardIndex = oppositeIndex;
				sideShapes.Add((ShapePart)faces[faceIndex].Shape);
				oppositeSideShapes.Add((ShapePart)faces[oppositeIndex].Shape);
				// Take a four-face rectangle: 0 bottom, 1 right, 2 top, 3 left, with pair 0 and 2.
				// The twoBack of 0 is 2, so this loop stops at once. The forward loop's twoAhead
				// is also 2, so the side is just face 0.
				while (backwardEnd < 0)
				{
					int threeBack = backwardIndex - 3;
					if (threeBack < 0)
					{
						threeBack = faceCount + threeBack;
					}
					int twoBack = backwardIndex - 2;
					if (twoBack < 0)
					{
						twoBack = faceCount + twoBack;
					}
					if (threeBack == oppositeForwardIndex)
					{
						backwardEnd = backwardIndex;
					}
					else if (twoBack == oppositeForwardIndex)
					{
						backwardEnd = backwardIndex;
					}
					else
					{
						// Both indices wrap around the face ring, each in its own direction.
						backwardIndex = ((backwardIndex - 1 < 0) ? (faceCount - 1) : (backwardIndex - 1));
						oppositeForwardIndex = ((oppositeForwardIndex + 1 < faceCount) ? (oppositeForwardIndex + 1) : 0);
						sideShapes.Insert(0, (ShapePart)faces[backwardIndex].Shape);
						oppositeSideShapes.Add((ShapePart)faces[oppositeForwardIndex].Shape);
					}
				}
				int forwardEnd = -1;
				int forwardIndex = faceIndex;
				int oppositeBackwardIndex = oppositeIndex;
				while (forwardEnd < 0)
				{
					int twoAhead = forwardIndex + 2;
					if (twoAhead >= faceCount)
					{
						twoAhead -= faceCount;
					}
					int threeAhead = forwardIndex + 3;
					if (threeAhead >= faceCount)
					{
						threeAhead -= faceCount;
					}
					if (twoAhead == oppositeBackwardIndex)
					{
						forwardEnd = forwardIndex;
					}
					else if (threeAhead == oppositeBackwardIndex)
					{
						forwardEnd = forwardIndex;
					}
					else
					{
						forwardIndex = ((forwardIndex + 1 < faceCount) ? (forwardIndex + 1) : 0);
						oppositeBackwardIndex = ((oppositeBackwardIndex - 1 < 0) ? (faceCount - 1) : (oppositeBackwardIndex - 1));
						sideShapes.Add((ShapePart)faces[forwardIndex].Shape);
						oppositeSideShapes.Insert(0, (ShapePart)faces[oppositeBackwardIndex].Shape);
					}
				}
				// Both end markers are set whenever the loops exit. This adopts the collected side
				// as the faces and the partner's distance as the thickness.
				if (backwardEnd >= 0 && forwardEnd >= 0)
				{
					shapes = sideShapes;
					thickness = minDistance;
				}
			}
			return new ValueTuple<List<ShapePart>, double>(shapes, thickness);
		}

		/// <summary>
		/// These keys must match the ones read by the deserializing constructor.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_outlinedConstruction", this.m_outlinedConstruction);
		}

		/// <summary>
		/// The first face and the face across the wall from it (null when there is none).
		/// </summary>
		public void GetApertureFaces(out ConstructionFace frontFace, out ConstructionFace backFace)
		{
			frontFace = this.Faces.Count > 0 ? this.Faces[0] : null;
			// With no faces, GetOppositeFace(0) returns -1, so both outputs are null.
			int opposite = this.GetOppositeFace(0);
			backFace = opposite >= 0 ? this.Faces[opposite] : null;
		}

		/// <summary>
		/// A line along the face's normal through its center point is intersected with every other
		/// planar face. Hits that fall outside that face's area are dropped, and the hit nearest
		/// the center wins. The method returns -1 if the index is past the end, the face is not
		/// planar, nothing is hit, or the gap differs from Thickness by more than 1.0.
		/// </summary>
		public int GetOppositeFace(int faceIndex)
		{
			if (faceIndex >= this.Faces.Count)
			{
				return -1;
			}
			ConstructionFace constructionFace = this.Faces[faceIndex];
			PlaneSurface planeSurface = constructionFace.Surface as PlaneSurface;
			if (planeSurface == null)
			{
				return -1;
			}
			Vector3D normal = planeSurface.GlobalPlane.Normal;
			Point3D centerPoint = planeSurface.CenterPoint;
			StreightLine3D streightLine3D = new StreightLine3D(centerPoint, normal);
			ConstructionFace oppositeFace = null;
			double nearestDistanceSqr = double.MaxValue;
			using (List<ConstructionFace>.Enumerator enumerator = this.Faces.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ConstructionFace candidateFace = enumerator.Current;
					if (constructionFace != candidateFace)
					{
						PlaneSurface planeSurface2 = candidateFace.Surface as PlaneSurface;
						if (planeSurface2 != null)
						{
							Point3D point3D = planeSurface2.GlobalPlane.Intersect(streightLine3D);
							if (!point3D.IsNaN())
							{
								// A candidate is skipped when its own region reports
								// IsFullConnected, or, when it has a master region on another
								// surface, when that surface's region does.
								if (planeSurface2.MainRegion.MasterRegion != null && planeSurface2.MainRegion.MasterRegion.Surface != planeSurface2)
								{
									if (planeSurface2.MainRegion.MasterRegion.Surface.MainRegion.IsFullConnected())
									{
										continue;
									}
								}
								else if (planeSurface2.MainRegion.IsFullConnected())
								{
									continue;
								}
								Point2D point2D = planeSurface2.Project(point3D);
								if (!point2D.IsNaN() && planeSurface2.MainRegion.FullArea.ApproximateContains(point2D))
								{
									Point3D p = planeSurface2.TransformTo3D(point2D);
									double distanceSqr = p.DistanceSqr(centerPoint);
									if (distanceSqr < nearestDistanceSqr)
									{
										oppositeFace = candidateFace;
										nearestDistanceSqr = distanceSqr;
									}
								}
							}
						}
					}
				}
			}
			if (oppositeFace == null)
			{
				return -1;
			}
			// This is the foot of the perpendicular from this face's center to the found surface.
			// Its distance must match the wall thickness to within 1.0.
			Point2D p2 = oppositeFace.Surface.Project(planeSurface.CenterPoint);
			Point3D p3 = oppositeFace.Surface.TransformTo3D(p2);
			if (Math.Abs(planeSurface.CenterPoint.Distance(p3) - this.Thickness) > 1.0)
			{
				return -1;
			}
			return this.Faces.IndexOf(oppositeFace);
		}

		public Level Level
		{
			get
			{
				if (base.Room != null)
				{
					return base.Room.Level;
				}
				return null;
			}
		}

		/// <summary>
		/// Every aperture gets the same value, because the whole wall has one outline value.
		/// </summary>
		public double GetApertureThickness(Aperture aperture)
		{
			return this.Thickness;
		}

		public bool EnabledVerticalAperture
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The opening type is ignored.
		/// </summary>
		public bool IsEnabledVerticalAperture(OpeningType openingType)
		{
			return this.EnabledVerticalAperture;
		}

		/// <summary>
		/// DisconnectMural runs before the base copy, and RestoreMuralConnections runs on the
		/// source after it. So the source's connections are off only while copying.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			this.DisconnectMural();
			return new FreeOutlinedMural(this, mapDict);
		}

		private FreeOutlinedMural(FreeOutlinedMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcObj, mapDict)
		{
			// The clone refers to the same OutlinedConstruction instance as the source, not to a
			// copy of it.
			this.m_outlinedConstruction = srcObj.m_outlinedConstruction;
			srcObj.RestoreMuralConnections();
		}

		private OutlinedConstruction m_outlinedConstruction;
	}
}
