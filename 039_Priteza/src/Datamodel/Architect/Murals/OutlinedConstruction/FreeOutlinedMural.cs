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
	/// <summary>
	/// A wall drawn as a free outline; its thickness is the outline value of its construction.
	/// </summary>
	[Serializable]
	public sealed class FreeOutlinedMural : Mural, IShapeEditable, IAperturable
	{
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
			// Streams without a stored construction rebuild one from the wall faces, taking the
			// left direction.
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
		/// Finds the longest straight face and the nearest antiparallel straight face, then walks
		/// both sides to collect the segments of one wall side; returns an empty list and zero
		/// thickness if no straight face exists.
		/// </summary>
		private ValueTuple<List<ShapePart>, double> CreateShapesFromFaces(FaceCollection faces)
		{
			double item = 0.0;
			int num = -1;
			double num2 = 0.0;
			int num3 = 0;
			List<ShapePart> list = new List<ShapePart>();
			List<ShapePart> list2 = new List<ShapePart>();
			List<ShapePart> list3 = new List<ShapePart>();
			for (int i = 0; i < this.Faces.Count; i++)
			{
				Line2D line2D = this.Faces[i].Shape as Line2D;
				if (line2D != null)
				{
					num3++;
					double lengthSqr = line2D.LengthSqr;
					if (lengthSqr > num2)
					{
						num2 = lengthSqr;
						num = i;
					}
				}
			}
			if (num >= 0)
			{
				int num4 = -1;
				double num5 = double.MaxValue;
				Line2D line2D2 = (Line2D)this.Faces[num].Shape;
				Vector2D v = new Vector2D(line2D2.GetP1(), line2D2.GetP2());
				v.Normalize();
				for (int j = 0; j < this.Faces.Count; j++)
				{
					if (num4 != num)
					{
						Line2D line2D3 = this.Faces[j].Shape as Line2D;
						if (line2D3 != null)
						{
							Vector2D v2 = new Vector2D(line2D3.GetP1(), line2D3.GetP2());
							v2.Normalize();
							// A dot product near -1 means the two faces point in opposite
							// directions.
							if (Math.Abs(v * v2 + 1.0) < 0.001)
							{
								double distanceFromPoint = line2D2.GetDistanceFromPoint(line2D3.GetP1());
								if (!(distanceFromPoint > num5))
								{
									num5 = distanceFromPoint;
									num4 = j;
								}
							}
						}
					}
				}
				if (num4 < 0)
				{
					return new ValueTuple<List<ShapePart>, double>(list, item);
				}
				// Ordered so the walks below run from the lower index back and from the higher
				// index forward.
				if (num4 < num)
				{
					int num6 = num;
					num = num4;
					num4 = num6;
				}
				int num7 = faces.Count;
				int num8 = -1;
				int num9 = num;
				int num10 = num4;
				list2.Add((ShapePart)faces[num].Shape);
				list3.Add((ShapePart)faces[num4].Shape);
				while (num8 < 0)
				{
					// A walk stops when the two sides come within two or three faces of each
					// other, which leaves the end caps out.
					int num11 = num9 - 3;
					if (num11 < 0)
					{
						num11 = num7 + num11;
					}
					int num12 = num9 - 2;
					if (num12 < 0)
					{
						num12 = num7 + num12;
					}
					if (num11 == num10)
					{
						num8 = num9;
					}
					else if (num12 == num10)
					{
						num8 = num9;
					}
					else
					{
						num9 = ((num9 - 1 < 0) ? (num7 - 1) : (num9 - 1));
						num10 = ((num10 + 1 < num7) ? (num10 + 1) : 0);
						list2.Insert(0, (ShapePart)faces[num9].Shape);
						list3.Add((ShapePart)faces[num10].Shape);
					}
				}
				int num13 = -1;
				int num14 = num;
				int num15 = num4;
				while (num13 < 0)
				{
					int num16 = num14 + 2;
					if (num16 >= num7)
					{
						num16 -= num7;
					}
					int num17 = num14 + 3;
					if (num17 >= num7)
					{
						num17 -= num7;
					}
					if (num16 == num15)
					{
						num13 = num14;
					}
					else if (num17 == num15)
					{
						num13 = num14;
					}
					else
					{
						num14 = ((num14 + 1 < num7) ? (num14 + 1) : 0);
						num15 = ((num15 - 1 < 0) ? (num7 - 1) : (num15 - 1));
						list2.Add((ShapePart)faces[num14].Shape);
						list3.Insert(0, (ShapePart)faces[num15].Shape);
					}
				}
				if (num8 >= 0 && num13 >= 0)
				{
					list = list2;
					// The distance between the paired faces becomes the wall thickness.
					item = num5;
				}
			}
			return new ValueTuple<List<ShapePart>, double>(list, item);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_outlinedConstruction", this.m_outlinedConstruction);
		}

		/// <summary>
		/// The first face and the face across the wall from it (null when there is none).
		/// </summary>
		public void GetApertureFaces_(out ConstructionFace frontFace, out ConstructionFace backFace)
		{
			frontFace = this.Faces.Count > 0 ? this.Faces[0] : null;
			int opposite = this.GetOppositeFace(0);
			backFace = opposite >= 0 ? this.Faces[opposite] : null;
		}

		/// <summary>
		/// Returns the index of the face facing this one across the wall, or -1 if none lies on the
		/// normal line or the gap differs from the thickness by more than 1.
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
			ConstructionFace constructionFace2 = null;
			double num = double.MaxValue;
			using (List<ConstructionFace>.Enumerator enumerator = this.Faces.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ConstructionFace constructionFace3 = enumerator.Current;
					if (constructionFace != constructionFace3)
					{
						PlaneSurface planeSurface2 = constructionFace3.Surface as PlaneSurface;
						if (planeSurface2 != null)
						{
							Point3D point3D = planeSurface2.GlobalPlane.Intersect(streightLine3D);
							if (!point3D.IsNaN())
							{
								// Faces whose region, or master region, is already fully connected
								// are skipped.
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
									double num2 = p.DistanceSqr(centerPoint);
									if (num2 < num)
									{
										constructionFace2 = constructionFace3;
										num = num2;
									}
								}
							}
						}
					}
				}
			}
			if (constructionFace2 == null)
			{
				return -1;
			}
			Point2D p2 = constructionFace2.Surface.Project(planeSurface.CenterPoint);
			Point3D p3 = constructionFace2.Surface.TransformTo3D(p2);
			if (Math.Abs(planeSurface.CenterPoint.Distance(p3) - this.Thickness) > 1.0)
			{
				return -1;
			}
			return this.Faces.IndexOf(constructionFace2);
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

		public bool IsEnabledVerticalAperture(OpeningType openingType)
		{
			return this.EnabledVerticalAperture;
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// Connections are detached during the copy and restored afterwards, so the clone does
			// not take them over.
			this.DisconnectMural();
			return new FreeOutlinedMural(this, mapDict);
		}

		private FreeOutlinedMural(FreeOutlinedMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcObj, mapDict)
		{
			// The construction is shared, not copied, between the source and the clone.
			this.m_outlinedConstruction = srcObj.m_outlinedConstruction;
			srcObj.RestoreMuralConnections();
		}

		private OutlinedConstruction m_outlinedConstruction;
	}
}
