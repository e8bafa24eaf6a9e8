/*
 * Wraps a CornerEdge for the change-update framework and decides what trim the corner gets. Remove
 * releases the edge, and later update aspects run UpdateCornerEdgeType over the edges that meet at
 * the corner. When two or more of those edges carry profiles, UpdateByMainEdges picks their shared
 * edge object through EdgeShell.FindMainEdgeObject. It then tries a database corner piece, falls
 * back to a cut profile, or clears the corner. The static methods only write the corner's Profile,
 * Overlap and Type.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;


namespace Priteza.Framework.ObjectShells
{
	/// <summary>
	/// Summary description for CornerEdgeShell.
	/// </summary>
	public class CornerEdgeShell : ObjectShell
	{
		private CornerEdge myEdge;
		public CornerEdgeShell(CornerEdge edge)
		{
			if(edge==null)
				throw new ArgumentNullException("edge");
			myEdge=edge;
		}
		public CornerEdge Edge
		{
			get{return myEdge;}
		}

		#region IShell
		public override void Update(Priteza.Framework.ModuleCommunications.ChangeAspect aspect)
		{
			// Remove releases the edge, and only aspects ordered after UpdateTerminators trigger a
			// recalculation; the corner type is set before Edge.Update is called.
			if(aspect==Priteza.Framework.ModuleCommunications.ChangeAspect.Remove)
				Edge.Release();
			else
				if(aspect>Priteza.Framework.ModuleCommunications.ChangeAspect.UpdateTerminators)
				{
					UpdateCornerEdgeType(Edge);
					Edge.Update();
				}
		}

		/// <summary>
		/// Returns null rather than an empty list, so corner edges report no similar objects or
		/// rooms.
		/// </summary>
		internal override Priteza.Framework.ModuleCommunications.ChangedObjectList GetSimilarObjects(Priteza.Framework.ModuleCommunications.ChangeAspect a)
		{
			return null;
		}

		internal override RoomCollection GetSimilarRoomsCore(Priteza.Framework.ModuleCommunications.ChangeAspect a)
		{
			return null;
		}
		public override int GetUpdatePriority()
		{
			return 9;
		}
		public override string GetName()
		{
			return "_CornerEdge";
		}
		public override Priteza.Datamodel.Document.Document Document
		{
			get{return Edge.Document;}
		}

		public override EdgeCollection GetDependEdges(Priteza.Framework.ModuleCommunications.ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		#endregion

		public static void UpdateCornerEdgeType(CornerEdge cornerEdge)
		{
			if (cornerEdge == null)
				throw new ArgumentNullException("cornerEdge");
			
			// With no meeting edges, or more than three, no corner trim is built, so both values
			// are cleared.
			if (cornerEdge.Edges.Count == 0 || cornerEdge.Edges.Count > 3)
			{
				ClearProfileAndOverlap(cornerEdge);
				return;
			}
			
			EdgeCollection mainEdges = new EdgeCollection();
			EdgeCollection overlapEdges = new EdgeCollection();

			// An edge can land in both lists. For example, three edges where one has a profile and
			// two have overlaps skip the profile branch and get a plain CornerEdgeOverlap.
			foreach (Edge edge in cornerEdge.Edges)
			{
				if (edge.Profile != null)
				{
					mainEdges.Add(edge);
				}
				if (edge.Overlap != null)
				{
					overlapEdges.Add(edge);
				}
			}

			if (mainEdges.Count > 1)
			{
				UpdateByMainEdges(cornerEdge, mainEdges);
				return;
			}
			
			if (overlapEdges.Count > 1)
			{
				cornerEdge.Profile = null;
				cornerEdge.Overlap = new CornerEdgeOverlap();
				return;
			}

			ClearProfileAndOverlap(cornerEdge);
		}

		private static void UpdateByMainEdges(CornerEdge cornerEdge, EdgeCollection mainEdges)
		{
			EdgeObjectCollection edgeObjects = new EdgeObjectCollection();

			foreach (Edge edge in mainEdges)
			{
				BaseEdgeProfile edgeProfile = edge.Profile;
				if (edgeProfile == null)
				{
					ClearProfileAndOverlap(cornerEdge);
					return;
				}
				edgeObjects.Add(edgeProfile.EdgeObject);
			}

			// Null when no edge object is shared by at least two of the profiled edges, and then
			// the corner gets nothing.
			EdgeObject mainEdgeObject = EdgeShell.FindMainEdgeObject(edgeObjects);
			if (mainEdgeObject == null)
			{
				ClearProfileAndOverlap(cornerEdge);
				return;
			}

			// если поверхности перпендикулярны, то пытаемся найти уголок в БД!
			if (cornerEdge.CanCreateProfile && EdgeTools.AreSurfacesPerpendicular(cornerEdge.Surface1, cornerEdge.Surface2, cornerEdge.Surface3))
			{
				// Type is written only in this branch, and the database lookup is keyed by the
				// main edge object and the inner or outer type.
				EdgeType type = calcType(cornerEdge);

				EdgeObject edgeObj = Get.EdgeDBManager.GetCornerEdgeObject(mainEdgeObject, type);

				if (edgeObj != null)
				{
					cornerEdge.Overlap = null;
					cornerEdge.Profile = new CornerEdgeProfile(edgeObj);
					cornerEdge.Type = type;
					return;
				}
			}

			//Очень грубое определение (задаем определенный угол)
			double pi_Sixth = Math.PI / 6;
			
			// The angle is in radians. A positive angle below π/6 (30°) between any pair of main
			// edges clears the corner, while zero or negative angles pass; for example, 0.4 clears
			// and -0.4 does not.
			double d = Priteza.Datamodel.Architect.Edges.Edge.GetAngle(mainEdges[0], mainEdges[1]);
			if (d > 0 && d < pi_Sixth)
			{
				ClearProfileAndOverlap(cornerEdge);
				return;
			}
			
			if (mainEdges.Count == 3)
			{
				d = Priteza.Datamodel.Architect.Edges.Edge.GetAngle(mainEdges[0], mainEdges[2]);
				
				double d2 = Priteza.Datamodel.Architect.Edges.Edge.GetAngle(mainEdges[1], mainEdges[2]);
				
				if (d > 0 && d < pi_Sixth || d2 > 0 && d2 < pi_Sixth)
				{
					ClearProfileAndOverlap(cornerEdge);
					return;
				}
			}
			
			// Falls back to a cut of the main profile, and an overlap is added only when the main
			// edge object's ShiftProfile returns true.
			cornerEdge.Profile = new CornerEdgeCutProfile(mainEdgeObject);
			
			bool shift = mainEdgeObject.ShiftProfile();
			
			if (shift==false)
			{
				cornerEdge.Overlap=null;
				return;
			}
			
			cornerEdge.Overlap = new CornerEdgeObjectOverlap(mainEdgeObject);
		}

        /// <summary>
        /// Uses every edge of the corner, not just the profiled ones. Angles are converted to
        /// degrees, but only their sign matters: any negative pairwise angle makes the corner
        /// Inner, so 90° and -90° give Inner. Counts other than two or three default to Outer.
        /// </summary>
        private static EdgeType calcType(CornerEdge cornerEdge)
        {
            EdgeCollection edges = cornerEdge.Edges;

            if (edges.Count != 2 && edges.Count != 3)
                return EdgeType.Outer;

            double angle1 = Priteza.Datamodel.Architect.Edges.Edge.GetAngle(edges[0], edges[1]) * 180 / Math.PI;

            if (edges.Count == 2)
            {
                if (angle1 < 0) return EdgeType.Inner;

                return EdgeType.Outer;
            }

            double angle2 = Priteza.Datamodel.Architect.Edges.Edge.GetAngle(edges[0], edges[2]) * 180 / Math.PI;
            double angle3 = Priteza.Datamodel.Architect.Edges.Edge.GetAngle(edges[1], edges[2]) * 180 / Math.PI;

            if (angle1 < 0 || angle2 < 0 || angle3 < 0)
                return EdgeType.Inner;

            return EdgeType.Outer;
        }

		/// <summary>
		/// Обнуление края и профиля угла
		/// </summary>
		/// <param name="cornerEdge"></param>
		private static void ClearProfileAndOverlap(CornerEdge cornerEdge)
		{
			cornerEdge.Profile = null;
			cornerEdge.Overlap = null;
			return;
		}
	}
}
