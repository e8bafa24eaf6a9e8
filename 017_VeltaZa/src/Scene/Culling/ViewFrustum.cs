namespace VeltaZa.Scene.Culling
{
	using System;
	using System.Diagnostics;
	using GalmeRel;
	using Plane = GalmeRel.Plane;

	/// <summary>
	/// Occlusion frustum.
	/// </summary>
	[DebuggerDisplay("R:{m_planes[0]} L:{m_planes[1]} B:{m_planes[2]} T:{m_planes[3]} F:{m_planes[4]} N:{m_planes[5]} ")]
	public class ViewFrustum
	{
		#region Constants

		/// <summary>	Planes enumerator. </summary>
		/// <remarks>	If changed, modify references to this enum!!!! </remarks>
		private enum PLANES : byte
		{
			/// <summary>	Left plane index. </summary>
			LEFT = 1,

			/// <summary>	Right plane index. </summary>
			RIGHT = 0,

			/// <summary>	Bottom plane index. </summary>
			BOTTOM = 3,

			/// <summary>	Top plane index. </summary>
			TOP = 2,

			/// <summary>	Far plane index. </summary>
			FAR = 5,

			/// <summary>	Near plane index. </summary>
			NEAR = 4
		};

		#endregion

		/// <summary>	The planes. </summary>
		private readonly Plane[] m_planes = null;

		/// <summary>	Empty constructor. </summary>
		public ViewFrustum()
		{
			// Plane is a value type, so all six start zeroed until Init runs, and before that
			// every inside test fails.
			m_planes = new Plane[6];
		}

		/// <summary>	Initializes this instance. </summary>
		/// <param name="view">	The view. </param>
		/// <param name="proj">	The projection. </param>
		public void Init(Float4x4 view, Float4x4 proj)
		{
			this.Init(ref view, ref proj);
		}

		/// <summary>	Inits the given view, projection. </summary>
		/// <param name="view">	The view. </param>
		/// <param name="projection">	The projection. </param>
		public void Init(ref Float4x4 view, ref Float4x4 projection)
		{
			// Planes come from sums and differences of the fourth column with the first three
			// columns of view times projection. This assumes the row-vector convention, so
			// swapping the multiply order would give wrong planes.
			Float4x4 vp = view * projection;


			// Right plane, index 0: the fourth column minus the first column.
			m_planes[0].Normal.X = vp.M14 - vp.M11;
			m_planes[0].Normal.Y = vp.M24 - vp.M21;
			m_planes[0].Normal.Z = vp.M34 - vp.M31;
			m_planes[0].D = vp.M44 - vp.M41;

			float l = (float)Math.Sqrt(
				m_planes[0].Normal.X * m_planes[0].Normal.X + 
				m_planes[0].Normal.Y * m_planes[0].Normal.Y + 
				m_planes[0].Normal.Z * m_planes[0].Normal.Z);

			// Normalizing makes the plane equation give true signed distances, which
			// IsSphereInside relies on when comparing against the radius.
			m_planes[0].Normal /= l;
			m_planes[0].D /= l;



			//
			// Left Plane
			//        

			m_planes[1].Normal.X = vp.M14 + vp.M11;
			m_planes[1].Normal.Y = vp.M24 + vp.M21;
			m_planes[1].Normal.Z = vp.M34 + vp.M31;
			m_planes[1].D = vp.M44 + vp.M41;


			l = (float)Math.Sqrt(
				m_planes[1].Normal.X * m_planes[1].Normal.X + 
				m_planes[1].Normal.Y * m_planes[1].Normal.Y + 
				m_planes[1].Normal.Z * m_planes[1].Normal.Z);

			m_planes[1].Normal /= l;
			m_planes[1].D /= l;



			//
			// Top Plane
			//

			m_planes[2].Normal.X = vp.M14 + vp.M12;
			m_planes[2].Normal.Y = vp.M24 + vp.M22;
			m_planes[2].Normal.Z = vp.M34 + vp.M32;
			m_planes[2].D = vp.M44 + vp.M42;


			l = (float)Math.Sqrt(
				m_planes[2].Normal.X * m_planes[2].Normal.X + 
				m_planes[2].Normal.Y * m_planes[2].Normal.Y + 
				m_planes[2].Normal.Z * m_planes[2].Normal.Z);

			m_planes[2].Normal /= l;
			m_planes[2].D /= l;


			//
			// Bottom Plane
			//

			m_planes[3].Normal.X = vp.M14 - vp.M12;
			m_planes[3].Normal.Y = vp.M24 - vp.M22;
			m_planes[3].Normal.Z = vp.M34 - vp.M32;
			m_planes[3].D = vp.M44 - vp.M42;


			l = (float)Math.Sqrt(
				m_planes[3].Normal.X * m_planes[3].Normal.X + 
				m_planes[3].Normal.Y * m_planes[3].Normal.Y + 
				m_planes[3].Normal.Z * m_planes[3].Normal.Z);

			m_planes[3].Normal /= l;
			m_planes[3].D /= l;



			//
			// Far Plane
			//

			m_planes[4].Normal.X = vp.M14 - vp.M13;
			m_planes[4].Normal.Y = vp.M24 - vp.M23;
			m_planes[4].Normal.Z = vp.M34 - vp.M33;
			m_planes[4].D = vp.M44 - vp.M43;


			l = (float)Math.Sqrt(
				m_planes[4].Normal.X * m_planes[4].Normal.X + 
				m_planes[4].Normal.Y * m_planes[4].Normal.Y + 
				m_planes[4].Normal.Z * m_planes[4].Normal.Z);

			m_planes[4].Normal /= l;
			m_planes[4].D /= l;



			//
			// Near Plane
			//

			m_planes[5].Normal.X = vp.M14 + vp.M13;
			m_planes[5].Normal.Y = vp.M24 + vp.M23;
			m_planes[5].Normal.Z = vp.M34 + vp.M33;
			m_planes[5].D = vp.M44 + vp.M43;


			l = (float)Math.Sqrt(
				m_planes[5].Normal.X * m_planes[5].Normal.X + 
				m_planes[5].Normal.Y * m_planes[5].Normal.Y + 
				m_planes[5].Normal.Z * m_planes[5].Normal.Z);

			m_planes[5].Normal /= l;
			m_planes[5].D /= l;
		}

		/// <summary>	Determine whether the AABB is inside. </summary>
		/// <param name="aabb">	The aabb. </param>
		public bool IsAabbInside(AxisAlignedBoundingBox aabb)
		{
			float mixX = aabb.MinX;
			float miny = aabb.MinY;
			float minZ = aabb.MinZ;
			float maxX = aabb.MaxX;
			float maxY = aabb.MaxY;
			float maxZ = aabb.MaxZ;

			// The center and the eight corners are tried first as a cheap accept; any single point
			// inside settles it.
			if (IsPointInside((maxX + mixX) * 0.5f, (maxY + miny) * 0.5f, (maxZ + minZ) * 0.5f))
			{
				return true; // inside
			}

			if (IsPointInside(mixX, miny, minZ))
			{
				return true; // inside
			}

			if (IsPointInside(mixX, miny, maxZ))
			{
				return true; // inside
			}

			if (IsPointInside(mixX, maxY, minZ))
			{
				return true; // inside
			}

			if (IsPointInside(mixX, maxY, maxZ))
			{
				return true; // inside
			}
			
			if (IsPointInside(maxX, miny, minZ))
			{
				return true; // inside
			}

			if (IsPointInside(maxX, miny, maxZ))
			{
				return true; // inside
			}
			if (IsPointInside(maxX, maxY, minZ))
			{
				return true; // inside
			}

			if (IsPointInside(maxX, maxY, maxZ))
			{
				return true; // inside
			}

			// If no corner lies wholly behind one plane, the box is kept. This can accept boxes
			// that lie outside near frustum corners.
			bool result = true;

			for (int i = 0; i < 6; i++)
			{
				if ((DistanceFromPointToPlane(m_planes[i], mixX, miny, minZ)  < 0.0f) &&     
					(DistanceFromPointToPlane(m_planes[i], mixX, miny, maxZ)  < 0.0f) &&     
					(DistanceFromPointToPlane(m_planes[i], mixX, maxY, minZ)  < 0.0f) &&     
					(DistanceFromPointToPlane(m_planes[i], mixX, maxY, maxZ)  < 0.0f) &&      
					(DistanceFromPointToPlane(m_planes[i], maxX, miny, minZ)  < 0.0f) &&     
					(DistanceFromPointToPlane(m_planes[i], maxX, miny, maxZ)  < 0.0f) &&     
					(DistanceFromPointToPlane(m_planes[i], maxX, maxY, minZ)  < 0.0f) &&     
					(DistanceFromPointToPlane(m_planes[i], maxX, maxY, maxZ)  < 0.0f) )
				{
					result = false;
					break;
				}

			}

			return result;
		}

		/// <summary>	Query if 'x', 'y', 'z' is point inside. </summary>
		/// <param name="x">	The x coordinate. </param>
		/// <param name="y">	The y coordinate. </param>
		/// <param name="z">	The z coordinate. </param>
		/// <returns>	true if point inside, false if not. </returns>
		public bool IsPointInside(float x, float y, float z)
		{
			for (int i = 0; i < 6; i++)
			{
				// A point exactly on a plane counts as outside.
				if (DistanceFromPointToPlane(m_planes[i], x, y, z) <= 0)  
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>	Calculates the sphere inside. </summary>
		/// <param name="x">	The x coordinate. </param>
		/// <param name="y">	The y coordinate. </param>
		/// <param name="z">	The z coordinate. </param>
		/// <param name="radius">	The radius. </param>
		/// <returns>	true if sphere inside, false if not. </returns>
		public bool IsSphereInside(float x, float y, float z, float radius)
		{
			for (int i = 0; i < 6; i++)
			{
				// The sphere is rejected only when its center lies at least radius behind some
				// plane.
				if (DistanceFromPointToPlane(m_planes[i], x, y, z) <= -radius)  
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>	Calculates the sphere inside. </summary>
		/// <param name="sphere">	The sphere. </param>
		/// <returns>	true if sphere inside, false if not. </returns>
		public bool IsSphereInside(BoundingSphere sphere)
		{
			for (int i = 0; i < 6; i++)
			{
				if (DistanceFromPointToPlane(m_planes[i], sphere.Center.X, sphere.Center.Y, sphere.Center.Z) <= -sphere.Radius)  
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>	Gets the distance from point to plane. </summary>
		/// <param name="plane">	The plane. </param>
		/// <param name="x">	The x coordinate. </param>
		/// <param name="y">	The y coordinate. </param>
		/// <param name="z">	The z coordinate. </param>
		/// <returns>	The distance from point to plane. </returns>
		private static float DistanceFromPointToPlane(Plane plane, float x, float y, float z)
		{
			// The result is a signed distance only when the normal has unit length, which Init
			// ensures.
			return plane.Normal.X * x + plane.Normal.Y * y + plane.Normal.Z * z + plane.D;
		}

		/// <summary>	Narrows the side planes of this frustum to the axis aligned bounding box. </summary>
		/// <param name="aabb">	The aabb. </param>
		public void Narrow(AxisAlignedBoundingBox aabb)
		{
			Float3[] cornerPoints = 
				{
				new Float3( aabb.MinX, aabb.MinY, aabb.MinZ),
				new Float3( aabb.MinX, aabb.MinY, aabb.MaxZ),
				new Float3( aabb.MinX, aabb.MaxY, aabb.MinZ),
				new Float3( aabb.MinX, aabb.MaxY, aabb.MaxZ),
				new Float3( aabb.MaxX, aabb.MinY, aabb.MinZ),
				new Float3( aabb.MaxX, aabb.MinY, aabb.MaxZ),
				new Float3( aabb.MaxX, aabb.MaxY, aabb.MinZ),
				new Float3( aabb.MaxX, aabb.MaxY, aabb.MaxZ)
			};

			// Calculates the new left and right plane
			//
			Plane leftPlane,rightPlane;
			// All four new planes are computed from the original planes before any is written
			// back; assigning in place earlier would feed narrowed planes into the later calls.
			CreateAdjacentPlane(cornerPoints, m_planes[(int)PLANES.LEFT], m_planes[(int)PLANES.RIGHT], out leftPlane);
			CreateAdjacentPlane(cornerPoints, m_planes[(int)PLANES.RIGHT], m_planes[(int)PLANES.LEFT], out rightPlane);

			// Calculates the new top and bottom plane.
			//
			Plane topPlane,bottomPlane;
			CreateAdjacentPlane(cornerPoints, m_planes[(int)PLANES.BOTTOM], m_planes[(int)PLANES.TOP], out bottomPlane);
			CreateAdjacentPlane(cornerPoints, m_planes[(int)PLANES.TOP], m_planes[(int)PLANES.BOTTOM], out topPlane);


			// Set narrowed planes.
			//
			m_planes[(int)PLANES.LEFT] = leftPlane;
			m_planes[(int)PLANES.RIGHT] = rightPlane;
			m_planes[(int)PLANES.BOTTOM] = bottomPlane;
			m_planes[(int)PLANES.TOP] = topPlane;
		}

		/// <summary>	Creates an adjacent plane. </summary>
		/// <param name="cornerPoints">	The corner points. </param>
		/// <param name="planeA1">	The plane a 1. </param>
		/// <param name="planeA2">	The plane a 2. </param>
		/// <param name="resultPlane">	[out] The result plane. </param>
		private static void CreateAdjacentPlane(Float3[] cornerPoints, Plane planeA1, Plane planeA2, out Plane resultPlane)
		{
			// The original plane is the fallback; it is returned unchanged if any corner lies
			// behind it or if no candidate improves on it.
			resultPlane = planeA1;
			float factor= 0;

			for (int i = 0; i < 8; i++)
			{
				if (DistanceFromPointToPlane(planeA1,cornerPoints[i].X,cornerPoints[i].Y,cornerPoints[i].Z) < 0.0f)
				{
					resultPlane = planeA1;
					return;
				}

				// This factor blends in the opposite plane so the combined plane passes through
				// this corner: the corner's distance to A1 plus factor times its distance to A2 is
				// zero. A corner lying on A2 makes the divisor zero.
				float newFactor = (-(planeA1.Normal.X * cornerPoints[i].X +
					planeA1.Normal.Y * cornerPoints[i].Y +
					planeA1.Normal.Z * cornerPoints[i].Z + 
					planeA1.D))
					/
					(planeA2.Normal.X * cornerPoints[i].X +
					planeA2.Normal.Y * cornerPoints[i].Y +
					planeA2.Normal.Z * cornerPoints[i].Z + 
					planeA2.D);

				Plane newPlane;
				newPlane.Normal = planeA1.Normal + (newFactor * planeA2.Normal);
				newPlane.D = planeA1.D + (newFactor * planeA2.D);

				float l = (float)Math.Sqrt(newPlane.Normal.X * newPlane.Normal.X + newPlane.Normal.Y * newPlane.Normal.Y + newPlane.Normal.Z * newPlane.Normal.Z);
				newPlane.Normal /= l;
				newPlane.D /= l;


				float dotProduct = 0.0f;
				dotProduct += newPlane.Normal.X * planeA1.Normal.X;
				dotProduct += newPlane.Normal.Y * planeA1.Normal.Y;
				dotProduct += newPlane.Normal.Z * planeA1.Normal.Z;

				// Only candidates that face the same way as A1 are considered, and the one most
				// closely aligned with A1 is kept.
				if (dotProduct > 0.0f)
				{		
					if (dotProduct > factor)
					{
						factor = dotProduct;

						resultPlane.Normal = newPlane.Normal;
						resultPlane.D = newPlane.D;
					}
				}

			}
		}

		/// <summary>	Reports whether two frustums intersect; always reports an intersection. </summary>
		/// <param name="another">	Another frustum. </param>
		/// <returns>	Always true. </returns>
		public bool IsIntersect(ViewFrustum another)
		{
			return true;
		}

		/// <summary>	Calculates the intersection points between frustum planes. </summary>
		/// <remarks>	Points might be needed for calculation of the view volume surface area.	</remarks>
		public void PrintIntersctionPoints()
		{
			// The results are discarded, so calling this only does the math.
			CalculateIntersectionPoint(
				m_planes[(int)PLANES.LEFT],
				m_planes[(int)PLANES.BOTTOM],
				m_planes[(int)PLANES.FAR]);

			CalculateIntersectionPoint(
				m_planes[(int)PLANES.BOTTOM],
				m_planes[(int)PLANES.RIGHT],
				m_planes[(int)PLANES.FAR]);

			CalculateIntersectionPoint(
				m_planes[(int)PLANES.RIGHT],
				m_planes[(int)PLANES.TOP],
				m_planes[(int)PLANES.FAR]);

			CalculateIntersectionPoint(
				m_planes[(int)PLANES.TOP],
				m_planes[(int)PLANES.LEFT],
				m_planes[(int)PLANES.FAR]);

			CalculateIntersectionPoint(
				m_planes[(int)PLANES.LEFT],
				m_planes[(int)PLANES.BOTTOM],
				m_planes[(int)PLANES.NEAR]);

			CalculateIntersectionPoint(
				m_planes[(int)PLANES.BOTTOM],
				m_planes[(int)PLANES.RIGHT],
				m_planes[(int)PLANES.NEAR]);

			CalculateIntersectionPoint(
				m_planes[(int)PLANES.RIGHT],
				m_planes[(int)PLANES.TOP],
				m_planes[(int)PLANES.NEAR]);

			CalculateIntersectionPoint(
				m_planes[(int)PLANES.TOP],
				m_planes[(int)PLANES.LEFT],
				m_planes[(int)PLANES.NEAR]);
		}

		/// <summary>	Calculates the intersection, where three planes meet. </summary>
		/// <param name="p1">	The first plane. </param>
		/// <param name="p2">	The second plane. </param>
		/// <param name="p3">	The third plane. </param>
		/// <returns>	A Float3 representing the intersection point. </returns>
		public static Float3 CalculateIntersectionPoint(Plane p1, Plane p2, Plane p3)
		{
			// The point where three planes meet. The divisor is zero when two of the normals are
			// parallel, giving infinite or NaN components.
			return
				(
				-p1.D * Float3.Cross(p2.Normal, p3.Normal) - 
				 p2.D * Float3.Cross(p3.Normal, p1.Normal) - 
				 p3.D * Float3.Cross(p1.Normal, p2.Normal)
				) / Float3.Dot(p1.Normal, Float3.Cross(p2.Normal, p3.Normal));
		}
	}
}
