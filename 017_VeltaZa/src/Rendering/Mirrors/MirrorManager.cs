/*
 * Groups mirrors into MirrorSet instances that share one plane. A new set is created when no
 * existing set's plane matches, and a set is dropped once its last mirror is removed. Lookups,
 * drawing and disposal all pass over the sets in insertion order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SlimDX.Direct3D9;
using VeltaZa.Scene.Culling;
using GalmeRel;

namespace VeltaZa.Rendering.Mirrors
{

	public class MirrorManager : IDisposable
	{
		/// <summary>
		/// Single.Epsilon is the smallest positive float, so two planes are grouped only when their
		/// normals and D match essentially bit for bit.
		/// </summary>
		private const float PLANE_COMPARING_EPSILON = Single.Epsilon;

		private readonly EffectsGeneration m_generation;
		private readonly List<MirrorSet> m_mirrorSets;
		/// <summary>
		/// Each call wraps the live list, so the view reflects later additions and removals.
		/// </summary>
		public ReadOnlyCollection<MirrorSet> MirrorSets { get { return new ReadOnlyCollection<MirrorSet>(m_mirrorSets); } }

		public MirrorManager(EffectsGeneration generation)
		{
			this.m_generation = generation;
			this.m_mirrorSets = new List<MirrorSet>();
		}

		#region Get()

		public int GetTotalMirrorsNumber()
		{
			return m_mirrorSets.Sum(ms => ms.Mirrors.Count);
		}
		#endregion

		#region Remove()

		public void RemoveMirror(int id)
		{
			foreach (MirrorSet ms in m_mirrorSets)
			{
				// Changing m_mirrorSets inside the foreach works only because the method returns
				// right afterwards, before the enumerator moves on.
				if (ms.RemoveMirror(id))
				{
					if (ms.Mirrors.Count == 0)
					{
						m_mirrorSets.Remove(ms);
					}
					return;
				}
			}
		}

		public void RemoveAllMirrors()
		{
			m_mirrorSets.Clear();
		}
		#endregion
		#region Draw()

		public void DrawOpaqueExcept(Device device, MirrorSet exceptMirrorSet, ViewFrustum frustum)
		{
			foreach (MirrorSet ms in m_mirrorSets)
			{
				// Sets are compared by reference.
				if (ms != exceptMirrorSet)
				{
					ms.DrawOpaque(frustum);
				}
			}
		}

		public void DrawOpaqueAll(ViewFrustum frustum)
		{
			foreach (MirrorSet ms in m_mirrorSets)
			{
				ms.DrawOpaque(frustum);
			}
		}

		#endregion

		#region Add()

		public void AddMirror(Mirror m)
		{
			var mirrorPlane = m.Plane;
			// Joins the first set whose plane matches; otherwise a new set is created with this
			// mirror's plane as its key.
			MirrorSet mirrorSet = m_mirrorSets.FirstOrDefault(ms => IsPlaneAlmostEquals(mirrorPlane, ms.MirrorPlane));
			if (mirrorSet == null)
			{
				mirrorSet = new MirrorSet(mirrorPlane, m_generation);
				m_mirrorSets.Add(mirrorSet);
			}
			mirrorSet.AddMirror(m);
		}

		#endregion

		private static bool IsPlaneAlmostEquals(Plane p1, Plane p2)
		{
			return Math.Abs(p1.D - p2.D) <= PLANE_COMPARING_EPSILON &&
				(Math.Abs(p1.Normal.X - p2.Normal.X) <= PLANE_COMPARING_EPSILON &&
					Math.Abs(p1.Normal.Y - p2.Normal.Y) <= PLANE_COMPARING_EPSILON &&
					Math.Abs(p1.Normal.Z - p2.Normal.Z) <= PLANE_COMPARING_EPSILON);
		}

		public Mirror GetMirrorByDrawingObjectID(int id)
		{
			// Returns the first match in set order, or null if no set holds the ID.
			Mirror m = null;

			foreach (MirrorSet ms in m_mirrorSets)
			{
				m = ms.GetMirrorByDrawingObjectID(id);
				if (m != null)
				{
					break;
				}
			}

			return m;
		}

		public virtual void Dispose()
		{
			foreach (MirrorSet ms in m_mirrorSets)
			{
				ms.Dispose();
			}
			m_mirrorSets.Clear();
		}
	}

}
