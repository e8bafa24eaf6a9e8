namespace VeltaZa.Scene.Culling
{
	using System;
	using GalmeRel;
	using GalmeRel.Shapes2;

	/// <summary>
	/// Bounding box used in graphic scene.
	/// </summary>
	public struct AxisAlignedBoundingBox : ICloneable
	{
		#region Private Data.

		/// <summary>
		///   Precompiled hashcode cache.
		/// </summary>
		private int? m_precompiledHashCode;

		/// <summary>
		///   Minimum X coordinate.
		/// </summary>
		private float m_minX;

		/// <summary>
		///   Minimum Y coordinate.
		/// </summary>
		private float m_minY;

		/// <summary>
		///   Minimum Z coordinate.
		/// </summary>
		private float m_minZ;

		/// <summary>
		///   Maximum X coordinate.
		/// </summary>
		private float m_maxX;

		/// <summary>
		///   Maximum Y coordinate.
		/// </summary>
		private float m_maxY;

		/// <summary>
		///   Maximum Z coordinate.
		/// </summary>
		private float m_maxZ;
		/// <summary>
		/// Cached center, built lazily by Center and cleared by every coordinate setter so it never
		/// outlives a change to the bounds.
		/// </summary>
		private Float3? m_precompiledCenter;

		#endregion

		#region Public Properties

		/// <summary>
		///  Gets or sets minimum X coordinate.
		/// </summary>
		public float MinX
		{
			get { return m_minX; }
			// Every setter clears the cached center and hash code; writing the fields directly
			// would leave both stale.
			set { m_minX = value; ResetPrecompiledData(); }
		}

		/// <summary>
		///  Gets or sets minimum Y coordinate.
		/// </summary>
		public float MinY
		{
			get { return m_minY; }
			set { m_minY = value; ResetPrecompiledData(); }
		}

  	                         /// <summary>
		///  Gets or sets minimum Z coordinate.
		/// </summary>
		public float MinZ
		{
			get { return m_minZ; }
			set { m_minZ = value; ResetPrecompiledData(); }
		}

		/// <summary>
		///  Gets or sets maximum X coordinate.
		/// </summary>
		public float MaxX
		{
			get { return m_maxX; }
			set { m_maxX = value; ResetPrecompiledData(); }
		}

		/// <summary>
		///  Gets or sets maximum Y coordinate.
		/// </summary>
		public float MaxY
		{
			get { return m_maxY; }
			set { m_maxY = value; ResetPrecompiledData(); }
		}

		/// <summary>
		///  Gets or sets maximum Z coordinate.
		/// </summary>
		public float MaxZ
		{
			get { return m_maxZ; }
			set { m_maxZ = value; ResetPrecompiledData(); }
		}

		/// <summary>
		/// Center of bounding box.
		/// </summary>
		public Float3 Center
		{
			// Computed once and stored in the nullable field; because this is a struct, the cache
			// lives only in the copy that read it. Example: X bounds 2 and 6 give a center X of 4.
			get { return m_precompiledCenter ?? (m_precompiledCenter = new Float3((m_maxX + m_minX) / 2.0f, (m_maxY + m_minY) / 2.0f, (m_maxZ + m_minZ) / 2.0f)).Value; }
		}

		#endregion

		#region Static helpers

		/// <summary>
		/// Gets zero bounding box.
		/// </summary>
		/// <remarks>At given time there is no way how to produce array with some properies/fields initialized to non-zero value.</remarks>
		public static AxisAlignedBoundingBox Zero
		{
			// All six bounds are 0, so the box is a single point at the origin with a volume of 0.
			get { return new AxisAlignedBoundingBox(); }
		}
		/// <summary>
		/// Min bounds are float.MinValue and max bounds are float.MaxValue, so the box spans the
		/// whole float range on each axis.
		/// </summary>
		public static AxisAlignedBoundingBox Absolute
		{
			get { return new AxisAlignedBoundingBox(float.MinValue,float.MinValue,float.MinValue,float.MaxValue,float.MaxValue,float.MaxValue); }
		}

		#endregion

		/// <summary>	Constructor. </summary>
		/// <param name="minX">	The minimum x coordinate. </param>
		/// <param name="minY">	The minimum y coordinate. </param>
		/// <param name="minZ">	The minimum z coordinate. </param>
		/// <param name="maxX">	The maximum x coordinate. </param>
		/// <param name="maxY">	The maximum y coordinate. </param>
		/// <param name="maxZ">	The maximum z coordinate. </param>
		public AxisAlignedBoundingBox(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
		{
			m_minX = minX;
			m_minY = minY;
			m_minZ = minZ;
			m_maxX = maxX;
			m_maxY = maxY;
			m_maxZ = maxZ;
			// Every field of a struct must be assigned in its constructor; both caches start empty
			// and fill on first use.
			m_precompiledCenter = null;
			m_precompiledHashCode = null;
		}

		/// <summary>
		/// Inclusive on all six faces, so a box contains itself and any box sharing a face with it.
		/// </summary>
		public bool Contains(AxisAlignedBoundingBox aabb)
		{
			return aabb.MaxX <= this.MaxX && aabb.MaxY <= this.MaxY && aabb.MaxZ <= this.MaxZ
				&& aabb.MinX >= this.MinX && aabb.MinY >= this.MinY && aabb.MinZ >= this.MinZ;
		}

		/// <summary>
		/// Calculates nearest corner (or the center) of AABB to point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Float3 GetNeerPoint(Float3 point)
		{
			// Compares the center and the eight corners by Euclidean distance and returns the
			// nearest of those nine points, not the nearest point on the surface.
			Float3 v1,niestPoint;
			v1 = Center;
			float distance = (v1 - point).Length();
			niestPoint = v1;

			v1 = new Float3(MinX,MinY,MinZ);
			float tmpdist = (v1-point).Length();
			// Strict less-than means a tie keeps the earlier candidate, so the center wins any
			// tie.
			if (tmpdist < distance)
			{
				niestPoint = v1;
				distance = tmpdist;
			}

			v1 = new Float3(MinX,MinY,MaxZ);
			tmpdist = (v1-point).Length();
			if (tmpdist < distance)
			{
				niestPoint = v1;
				distance = tmpdist;
			}
			
			v1 = new Float3(MinX,MaxY,MinZ);
			tmpdist = (v1-point).Length();
			if (tmpdist < distance)
			{
				niestPoint = v1;
				distance = tmpdist;
			}

			v1 = new Float3(MinX,MaxY,MaxZ);
			tmpdist = (v1-point).Length();
			if (tmpdist < distance)
			{
				niestPoint = v1;
				distance = tmpdist;
			}

			v1 = new Float3(MaxX,MinY,MinZ);
			tmpdist = (v1-point).Length();
			if (tmpdist < distance)
			{
				niestPoint = v1;
				distance = tmpdist;
			}

			v1 = new Float3(MaxX,MinY,MaxZ);
			tmpdist = (v1-point).Length();
			if (tmpdist < distance)
			{
				niestPoint = v1;
				distance = tmpdist;
			}

			v1 = new Float3(MaxX,MaxY,MinZ);
			tmpdist = (v1-point).Length();
			if (tmpdist < distance)
			{
				niestPoint = v1;
				distance = tmpdist;
			}

			v1 = new Float3(MaxX,MaxY,MaxZ);
			tmpdist = (v1-point).Length();
			if (tmpdist < distance)
			{
				// The last candidate does not update distance, since nothing is compared after it.
				niestPoint = v1;
			}

			return niestPoint;
		}

		/// <summary>
		/// Gets the distance to center.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <returns></returns>
		public float GetDistanceToCenter(ref Float4x4 view)
		{
			Float3 center = Center;

			// Transforming into view space puts the camera at the origin, so the length of the
			// result is the distance from the camera.
			Float3 viewSpace = Float3.TransformCoordinate(center, view);
			return viewSpace.Length();
		}

		/// <summary>
		/// Gets the distance to nearest vertex.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <returns></returns>
		public float GetDistanceToNearestVertex(ref Float4x4 view)
		{
			// The first corner seeds the minimum; the other seven can only lower it. Only corners
			// count, so a face or edge closer to the camera is not considered.
			Float3 vertex = new Float3(MinX, MinY, MinZ);
			Float3 viewSpace = Float3.TransformCoordinate(vertex, view);
			float distance = viewSpace.Length();

			vertex = new Float3(MinX, MinY, MaxZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			float tmp = viewSpace.Length();
			if (distance > tmp) distance = tmp;

			vertex = new Float3(MinX, MaxY, MinZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance > tmp) distance = tmp;
			
			vertex = new Float3(MinX, MaxY, MaxZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance > tmp) distance = tmp;
			
			vertex = new Float3(MaxX, MinY, MinZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance > tmp) distance = tmp;

			vertex = new Float3(MaxX, MinY, MaxZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance > tmp) distance = tmp;

			vertex = new Float3(MaxX, MaxY, MinZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance > tmp) distance = tmp;

			vertex = new Float3(MaxX, MaxY, MaxZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance > tmp) distance = tmp;

			return distance;
		}

		/// <summary>
		/// Gets the distance to farthest vertex.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <returns></returns>
		public float GetDistanceToFarthestVertex(ref Float4x4 view)
		{
			// Mirror of the nearest-vertex search, keeping the largest of the eight view-space
			// corner distances.
			Float3 vertex = new Float3(MinX, MinY, MinZ);
			Float3 viewSpace = Float3.TransformCoordinate(vertex, view);
			float distance = viewSpace.Length();

			vertex = new Float3(MinX, MinY, MaxZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			float tmp = viewSpace.Length();
			if (distance < tmp) distance = tmp;

			vertex = new Float3(MinX, MaxY, MinZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance < tmp) distance = tmp;

			vertex = new Float3(MinX, MaxY, MaxZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance < tmp) distance = tmp;

			vertex = new Float3(MaxX, MinY, MinZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance < tmp) distance = tmp;

			vertex = new Float3(MaxX, MinY, MaxZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance < tmp) distance = tmp;

			vertex = new Float3(MaxX, MaxY, MinZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance < tmp) distance = tmp;

			vertex = new Float3(MaxX, MaxY, MaxZ);
			viewSpace = Float3.TransformCoordinate(vertex, view);
			tmp = viewSpace.Length();
			if (distance < tmp) distance = tmp;

			return distance;
		}


		/// <summary>	Returns a <see cref="System.String" /> that represents this instance. </summary>
		/// <returns>	A <see cref="System.String" /> that represents this instance. </returns>
		public override string ToString()
		{
			// The output order is max, then center, then min, because of the placeholder indices
			// 6..8 in the middle.
			return String.Format("({0},{1},{2})>({6},{7},{8})>({3},{4},{5})",
						this.MaxX, this.MaxY, this.MaxZ, this.MinX, this.MinY, this.MinZ,
						this.Center.X, this.Center.Y, this.Center.Z);
		}

		#region ICloneable Members

		/// <summary>
		///  Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///  A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			// Built through the constructor, so the clone starts with empty caches.
			return new AxisAlignedBoundingBox(MinX, MinY, MinZ, MaxX, MaxY, MaxZ);
		}

		#endregion

		/// <summary>
		/// Returns hashcode to AABB.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Int32"/> containing the hashcode of the instance.
		/// </returns>
		public override int GetHashCode()
		{
			// The hash is computed from all six bounds and cached until a setter clears it.
			return m_precompiledHashCode ?? (m_precompiledHashCode = CalculateHashCode()).Value;
		}

		private int? CalculateHashCode()
		{
			// Each step multiplies the running hash by 397 and XORs in the next field, so the
			// field order affects the result.
			return ((((m_minX.GetHashCode() * 397 ^ m_minY.GetHashCode()) * 397 ^ m_minZ.GetHashCode()) * 397 ^ m_maxX.GetHashCode()) * 397 ^ m_maxY.GetHashCode()) * 397 ^ m_maxZ.GetHashCode();
		}

		private void ResetPrecompiledData()
		{
			m_precompiledHashCode = null;
			m_precompiledCenter = null;
		}

		/// <summary>
		/// Grows every face outward by value; a negative value shrinks the box, and below half the
		/// extent min passes max.
		/// </summary>
		public void Expand(int value)
		{
			// Each property assignment clears the caches again, so they are cleared six times.
			MaxX += value;
			MaxY += value;
			MaxZ += value;
			MinX -= value;
			MinY -= value;
			MinZ -= value;
		}

		private bool IsPointInside(Float3 point)
		{
			// Inclusive bounds: a point lying on a face counts as inside.
			return MinX <= point.X && MaxX >= point.X &&
			       MinY <= point.Y && MaxY >= point.Y &&
			       MinZ <= point.Z && MaxZ >= point.Z;
		}

		/// <summary>
		/// fDst1 and fDst2 are signed distances of P1 and P2 from a plane; a crossing exists only
		/// if their signs differ. Hit is the linear interpolation, for example distances 2 and -2
		/// give the midpoint.
		/// </summary>
		private bool GetIntersection(float fDst1, float fDst2, Float3 P1, Float3 P2, out Float3 Hit)
		{
			Hit = Float3.Zero;
			// A product of zero also returns false, so an endpoint lying exactly on the plane is
			// not reported as a hit.
			if ((fDst1 * fDst2) >= 0.0f) return false;
			if (fDst1 == fDst2) return false;
			Hit = P1 + (P2 - P1) * (-fDst1 / (fDst2 - fDst1));
			return true;
		}

		/// <summary>
		/// Axis 1, 2 and 3 test the hit against the face bounds of the other two axes, X, Y and Z
		/// faces in turn; the comparisons are strict, so hits on edges are rejected.
		/// </summary>
		private static bool InBox(Float3 Hit, Float3 B1, Float3 B2, int Axis)
		{
			if (Axis == 1 && Hit.Z > B1.Z && Hit.Z < B2.Z && Hit.Y > B1.Y && Hit.Y < B2.Y) return true;
			if (Axis == 2 && Hit.Z > B1.Z && Hit.Z < B2.Z && Hit.X > B1.X && Hit.X < B2.X) return true;
			if (Axis == 3 && Hit.X > B1.X && Hit.X < B2.X && Hit.Y > B1.Y && Hit.Y < B2.Y) return true;
			return false;
		}

		/// <summary>
		/// Returns the point itself if inside; otherwise the point where the segment toward the
		/// center crosses the first matching face. This follows the line to the center, not a
		/// perpendicular projection.
		/// </summary>
		public Float3 GetClosestPoint(Float3 point)
		{
			if (IsPointInside(point))
			{
				return point;
			}

			Float3 hit;

			Float3 Min = new Float3(MinX, MinY, MinZ);
			Float3 Max = new Float3(MaxX, MaxY, MaxZ);
			Float3 Center = this.Center;
			
			// The min faces are tried before the max faces, X, then Y, then Z; the first face
			// whose crossing lies within the face bounds wins.
			if ((GetIntersection(point.X - Min.X, Center.X - Min.X, point, Center, out hit)) && (InBox(hit, Min, Max, 1)) ) return hit;  
			if ((GetIntersection(point.Y - Min.Y, Center.Y - Min.Y, point, Center, out hit)) && (InBox(hit, Min, Max, 2))) return hit;  
			if ((GetIntersection(point.Z - Min.Z, Center.Z - Min.Z, point, Center, out hit)) && (InBox(hit, Min, Max, 3))) return hit;  
			if ((GetIntersection(point.X - Max.X, Center.X - Max.X, point, Center, out hit)) && (InBox(hit, Min, Max, 1))) return hit;  
			if ((GetIntersection(point.Y - Max.Y, Center.Y - Max.Y, point, Center, out hit)) && (InBox(hit, Min, Max, 2))) return hit;  
			if ((GetIntersection(point.Z - Max.Z, Center.Z - Max.Z, point, Center, out hit)) && (InBox(hit, Min, Max, 3))) return hit;  
            // Reached when no face crossing passes the strict InBox test, for example a segment
            // through an edge, so the origin is returned.
            return new Float3(0,0,0);                                                                                    
		}


		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (!(obj is AxisAlignedBoundingBox)) return false;

			AxisAlignedBoundingBox aabb = (AxisAlignedBoundingBox)obj;
			return this == aabb;
		}

		/// <summary>
		/// Exact float comparison of the six bounds; the caches are ignored. With NaN, a box is not
		/// equal to itself.
		/// </summary>
		public static bool operator ==(AxisAlignedBoundingBox left, AxisAlignedBoundingBox right)
		{
			return left.MinX == right.MinX && left.MinY == right.MinY && left.MinZ == right.MinZ 
				&& left.MaxX == right.MaxX && left.MaxY == right.MaxY && left.MaxZ == right.MaxZ;
		}

		public static bool operator !=(AxisAlignedBoundingBox left, AxisAlignedBoundingBox right)
		{
			return !(left == right);
		}

		public float GetVolume()
		{
			// A box with min greater than max on an odd number of axes yields a negative volume.
			return (m_maxX-m_minX) * (m_maxY-m_minY) *  (m_maxZ-m_minZ);
		}

		/// <summary>
		/// Gets if a ray intersects this bounding box.
		/// </summary>
		/// <param name="ray">The ray to test agaisnt.</param>
		/// <returns>True if the specified ray intersects this instance.</returns>
		public bool Intersects(Ray<Float3> ray, out float distance)
		{
			// The slab interval [t1, t2] starts unbounded and each axis narrows it; an empty
			// interval on any axis means a miss.
			float t1 = float.MinValue;
			float t2 = float.MaxValue;


			// The direction is normalized so the returned distance is measured in world units
			// along the ray.
			ray = new Ray<Float3>(ray.Origin, ray.Direction.Normalize());
			
			// For a direction nearly parallel to this axis, division is skipped; the ray hits only
			// if its origin already lies within the slab.
			if (Math.Abs(ray.Direction.X) < 0.0000001)
			{
				if(ray.Origin.X<MinX || ray.Origin.X>MaxX) 
				{
					distance = 0;
					return false;
				}
			}
			else
			{
				float invDir = 1.0f / ray.Direction.X;
				float tmin = (MinX - ray.Origin.X)  * invDir;
				float tmax = (MaxX - ray.Origin.X) * invDir;

				// For a negative direction the entry and exit are reversed, so they are swapped to
				// keep tmin the entry.
				if (tmin > tmax)
				{
					float tempTMin = tmin;
					tmin = tmax;
					tmax=tempTMin;
				}
			
				t1 = Math.Max(tmin, t1);
				t2 = Math.Min(tmax, t2);

				if (t1 > t2)
				{
					distance = 0;
					return false;
				}
			}
			
			
			
			
			if (Math.Abs(ray.Direction.Y) < 0.0000001)
			{
				if(ray.Origin.Y<MinY || ray.Origin.Y>MaxY) 
				{
					distance = 0;
					return false;
				}
			}
			else
			{
				float invDir = 1.0f / ray.Direction.Y;
				float tmin = (MinY - ray.Origin.Y)  * invDir;
				float tmax = (MaxY - ray.Origin.Y) * invDir;

				if (tmin > tmax)
				{
					float tempTMin = tmin;
					tmin = tmax;
					tmax=tempTMin;
				}
			
				t1 = Math.Max(tmin, t1);
				t2 = Math.Min(tmax, t2);

				if (t1 > t2)
				{
					distance = 0;
					return false;
				}
			}
			

			if (Math.Abs(ray.Direction.Z) < 0.0000001)
			{
				if (ray.Origin.Z < MinZ || ray.Origin.Z > MaxZ)
				{
					distance = 0;
					return false;
				}
			}
			else
			{
				float invDir = 1.0f / ray.Direction.Z;
				float tmin = (MinZ - ray.Origin.Z) * invDir;
				float tmax = (MaxZ - ray.Origin.Z) * invDir;

				if (tmin > tmax)
				{
					float tempTMin = tmin;
					tmin = tmax;
					tmax=tempTMin;
				}

			
				t1 = Math.Max(tmin, t1);
				t2 = Math.Min(tmax, t2);

				if (t1 > t2)
				{
					distance = 0;
					return false;
				}
			}

			// t1 is the entry distance; it is negative when the origin is inside the box or the
			// box lies behind the ray origin, which still counts as a hit.
			distance = t1;
			return true;
		}
		
	}

	public static class BoundingBoxExtension
	{
		public static AxisAlignedBoundingBox ToAabb(this BoundingBoxN<Float3> bb)
		{
			// Copies the six bounds; the new box starts with empty caches.
			return new AxisAlignedBoundingBox(bb.Minimum.X,bb.Minimum.Y,bb.Minimum.Z,bb.Maximum.X,bb.Maximum.Y,bb.Maximum.Z);
		}
	}
}
