/*
 * Derives a mirror's reflecting plane from a drawing object's triangle mesh. The largest triangle
 * supplies a point and a normal in object space, and RecalculateMirrorPlane moves these into world
 * space through the object's transform and stores them as a plane equation. The constructor must
 * set DrawingObject before the mesh scan, because the scan reads the object's type and the
 * recalculation reads its transform. Assigning Plane removes the mirror from its MirrorManager
 * group by drawing object ID and adds it again, so it joins the set whose plane matches the new
 * value.
 */
using System.Collections.Generic;
using VeltaZa.Scene;
using GalmeRel;

namespace VeltaZa.Rendering.Mirrors
{
	public class Mirror
	{
		public DrawingObject DrawingObject { get; private set; }
		private readonly MirrorManager m_mirrorManager;
		/// <summary>
		/// Object-space normal of the chosen triangle; assigning it through PlaneNormal recomputes
		/// the world-space plane at once.
		/// </summary>
		private Float3 m_planeNormal;
		public Float3 PlaneNormal
		{
			get { return m_planeNormal; }
			set
			{
				m_planeNormal = value;
				RecalculateMirrorPlane();
			}
		}

		private Float3 m_planePoint;
		private Plane m_plane;
		public Plane Plane
		{
			get { return m_plane; }
			set { m_mirrorManager.RemoveMirror(this.DrawingObject.ID); m_plane = value; m_mirrorManager.AddMirror(this); }
		}

		public Mirror(DrawingObject dr, MirrorManager mirrorManager)
		{
			this.m_mirrorManager = mirrorManager;
			DrawingObject = dr;
			m_plane = new Plane();
			m_planePoint = new Float3();
			m_planeNormal = new Float3();
			CalculateMirrorPlaneCalculationData(dr.Points, dr.Indices, dr.Normals);
			RecalculateMirrorPlane();
		}

		public void CalculateMirrorPlaneCalculationData(Float3[] points, uint[] indices, Float3[] normals)
		{
			m_planePoint = new Float3();
			m_planeNormal = new Float3();
			// Without an index buffer, the points are read as consecutive triangles: indices 0, 1,
			// 2, then 3, 4, 5, and so on.
			if (indices == null)
			{
				indices = new uint[points.Length];
				for (int i = 0; i < points.Length; i++)
				{
					indices[i] = (uint)i;
				}
			}
			double maxSurface = 0;
			var planeToD = new Dictionary<Float3, float>();
			var planeToPt = new Dictionary<Float3, Float3>();
			// Steps through the indices three at a time; one or two trailing indices that do not
			// form a full triangle are ignored.
			for (int i = 0; i + 2 < indices.Length; i += 3)
			{
				Float3 a = points[indices[i]], b = points[indices[i + 1]], c = points[indices[i + 2]];
				double a1 = System.Math.Sqrt((double)((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z)));
				double b1 = System.Math.Sqrt((double)((a.X - c.X) * (a.X - c.X) + (a.Y - c.Y) * (a.Y - c.Y) + (a.Z - c.Z) * (a.Z - c.Z)));
				double c1 = System.Math.Sqrt((double)((c.X - b.X) * (c.X - b.X) + (c.Y - b.Y) * (c.Y - b.Y) + (c.Z - b.Z) * (c.Z - b.Z)));
				double p = (a1 + b1 + c1) * 0.5;
				// Heron's formula without the square root, so S is the squared area and the
				// ordering is unchanged: a 3-4-5 triangle gives p = 6 and S = 6·3·2·1 = 36, its
				// area 6 squared. Because of >=, a later triangle of equal area wins.
				double S = p * (p - a1) * (p - b1) * (p - c1);
				if (S >= maxSurface)
				{
					maxSurface = S;

					var norm = Float3.Cross(b - a, c - a).Normalize();
					// Flips the face normal to agree with the stored vertex normal at the
					// triangle's first corner.
					if (normals != null && Float3.Dot(norm, normals[indices[i]]) < 0)
						norm = -norm;
					var plane = new Plane(a, norm);
					// For each normal direction, keeps the point whose plane has the largest |D|,
					// that is, the one farthest from the origin along that normal.
					if (!planeToD.ContainsKey(norm) || System.Math.Abs(planeToD[norm]) < System.Math.Abs(plane.D))
					{
						planeToD[norm] = plane.D;
						planeToPt[norm] = a;
					}
					m_planePoint = planeToPt[norm];
					m_planeNormal = norm;
					if (DrawingObject.Type == DrawingObjectType.RoomObject)
						m_planePoint -= 1.0f * norm;
				}
			}
		}

		public void RecalculateMirrorPlane()
		{
			var mirrorPoint = m_planePoint;
			var mirrorNormal = m_planeNormal;
			mirrorPoint += m_planeNormal * 5.0f;
			var transformMatrix = DrawingObject.TransformMatrix;
			mirrorPoint = GalmeRel.Float3.TransformCoordinate(mirrorPoint, transformMatrix);
			mirrorNormal = GalmeRel.Float3.TransformNormal(mirrorNormal, transformMatrix);
			mirrorNormal = mirrorNormal.Normalize();
			m_plane.Normal = mirrorNormal;
			// D = -dot(n, p) puts the shifted world-space point on the plane, so dot(n, x) + D is
			// zero for points on the mirror.
			m_plane.D = -(mirrorNormal.X * mirrorPoint.X + mirrorNormal.Y * mirrorPoint.Y + mirrorNormal.Z * mirrorPoint.Z);
		}
	}
}
