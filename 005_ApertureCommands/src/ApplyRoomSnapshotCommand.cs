/*
 * Replaces the current room's contents with those held in a room snapshot. DoCommand records the
 * snapshot's variation info and removes the current elements that the snapshot replaces. With
 * automatic tiling, edge creation and change propagation switched off, it then recreates group
 * objects, murals, apertures and room objects, copies surface regions, deletes leftover apertures
 * and rebuilds edges. Snapshot objects are matched to live ones by equality or geometry. Two
 * fields are shared state: cloneMap gathers clone pairs for the environment step, and
 * ApplySurfaces fills edgeBorders, which CopyEdges reads, so ApplySurfaces must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
	internal sealed class ApplyRoomSnapshotCommand : Command
	{
		/// <summary>
		/// Source of every element, surface and edge copied into the current room; the constructor
		/// rejects null, so later steps use it without checks.
		/// </summary>
		private RoomSnapshot Snapshot { get; set; }

		public ApplyRoomSnapshotCommand(RoomSnapshot snapshot) : base(CommandsStrings.APPLY_VARIATION)
		{
			if (snapshot == null)
			{
				throw new ArgumentNullException("snapshot");
			}
			this.Snapshot = snapshot;
		}

		protected override Command DoCommand()
		{
			// A fresh map on each execution; the aperture and group object clones record their
			// pairs here, and ApplyEnvironment passes the same map on.
			this.cloneMap = new Dictionary<DeepCloneable, DeepCloneable>();
			// Without a current room nothing is changed, not even the variation info.
			if (Get.CurRoom == null)
			{
				return DoNothing;
			}
			new SetVariationInfoCommand(this.Snapshot.Info).InvokeWithUndo(true);
			TimeProfiler.Start("ApplyRoomSnapshotCommand");
			TimeProfiler.Start("Find elements to replace");
			List<RoomElement> innerChildren;
			// innerChildren is filled here; the Apply methods skip snapshot elements equal to one
			// of these and recreate only those whose parent is absent or in this list.
			List<RoomElement> elementsToReplace = SnapshotUtils.GetElementsToReplace(Get.CurRoom, this.Snapshot, out innerChildren);
			TimeProfiler.End();
			TimeProfiler.Start("Remove unneeded elements");
			this.RemoveElements(elementsToReplace);
			TimeProfiler.End();
			// The three settings are saved so the finally block restores them even if a step
			// throws; they stay off while elements are recreated.
			bool tileHollowAfterCreation = Get.PritezaSettings.CurrentUserSettings.TileHollowAfterCreation;
			bool autoOptimizeTiling = Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling;
			bool autocreateEdges = Get.PritezaSettings.CurrentUserSettings.AutocreateEdges;
			Get.PritezaSettings.CurrentUserSettings.TileHollowAfterCreation = false;
			Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling = false;
			Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = false;
			// Change propagation stays blocked for the whole batch; PerformUpdate below is called
			// explicitly, and the finally block unblocks.
			ChangeManager.Blocked = true;
			Command result;
			try
			{
				// list collects snapshot elements already handled, flattened, so nothing is cloned
				// twice across the three element steps; list2 collects apertures kept or created,
				// and CleanApertures deletes every other one.
				List<RoomElement> list = new List<RoomElement>();
				List<Aperture> list2 = new List<Aperture>();
				TimeProfiler.Start("ApplyGroupObjects");
				this.ApplyGroupObjects(list, innerChildren);
				TimeProfiler.End();
				TimeProfiler.Start("ApplyMurals");
				this.ApplyMurals(list, innerChildren);
				TimeProfiler.End();
				TimeProfiler.Start("ApplyApertures");
				this.ApplyApertures(list2);
				TimeProfiler.End();
				TimeProfiler.Start("ApplySanitary");
				this.ApplySanitary(list, innerChildren);
				TimeProfiler.End();
				TimeProfiler.Start("ApplySurfaces");
				// Must precede CopyEdges, which reads the edge borders gathered here.
				this.ApplySurfaces();
				TimeProfiler.End();
				TimeProfiler.Start("CleanApertures");
				this.CleanApertures(list2);
				TimeProfiler.End();
				TimeProfiler.Start("calling PerformUpdate");
				ChangeManager.PerformUpdate();
				TimeProfiler.End();
				TimeProfiler.Start("set TilePartListData");
				if (this.Snapshot.TilePartListData != null)
				{
					new SetTilePartListDataCommand(this.Snapshot.TilePartListData).InvokeWithUndo(true);
				}
				if (this.Snapshot.MaterialPackets != null || this.Snapshot.CustomMaterialPackets != null)
				{
					Get.Document.SetMaterialPacketsDataExplicitely(this.Snapshot.MaterialPackets, this.Snapshot.CustomMaterialPackets);
				}
				TimeProfiler.End();
				TimeProfiler.Start("copy edges");
				// All existing edges are removed before copying; RemoveDamagedEdges then runs on
				// the rebuilt set.
				new RemoveEdgesCommand(true).InvokeWithUndo(true);
				this.CopyEdges();
				DataModelUpdator.Instance.EdgeCommander.RemoveDamagedEdges();
				TimeProfiler.End();
				TimeProfiler.Start("ApplyEnvironment");
				if (this.Snapshot.Environment != null)
				{
					this.ApplyEnvironment();
				}
				TimeProfiler.End();
			}
			finally
			{
				ChangeManager.Blocked = false;
				Get.PritezaSettings.CurrentUserSettings.TileHollowAfterCreation = tileHollowAfterCreation;
				Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling = autoOptimizeTiling;
				Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = autocreateEdges;
			}
			TimeProfiler.End();
			// Runs after the user settings have been restored.
			ApertureUtilities.SetNewSurfaceToWallTilesInAllFloors();
			Get.Document.VariationsManager.SetCurrentProjectVariationInfo(Get.Document, this.Snapshot.Info);
			Get.DocumentManager.PerformUpdateViewPointsEvent();
			result = DoNothing;
			return result;
		}

		private void ApplyEnvironment()
		{
			new ApplyEnvironmentCommand(this.Snapshot.Environment, this.cloneMap).InvokeWithUndo(true);
		}

		private void ApplyApertures(List<Aperture> ReusedChildren)
		{
			// Iterates a copy so that the commands executed inside the loop cannot disturb the
			// enumeration.
			foreach (Aperture aperture in new List<Aperture>(this.Snapshot.GetRoom().Level.Apertures))
			{
				Aperture aperture2 = this.FindEqualAperture(aperture);
				if (aperture2 != null)
				{
					ReusedChildren.Add(aperture2);
				}
				else
				{
					TimeProfiler.Start("Aperture.DeepCloneDisconnected()");
					Aperture aperture3 = (Aperture)aperture.DeepCloneDisconnected(this.cloneMap);
					TimeProfiler.End();
					// Creation points come from the snapshot aperture, not from its clone.
					Point3D creationPoint3D = aperture.GetCreationPoint3D();
					Point2D creationPoint2D = aperture.GetCreationPoint2D();
					RoofDormer roofDormer = aperture.Owner as RoofDormer;
					if (roofDormer != null)
					{
						// For a dormer aperture, the matching live dormer (possibly null) becomes
						// current, and the clone's distance and mounting height come from its
						// shape bounds; bounds starting at (0.3, 1.2) give distance 0.3 and
						// mounting height 1.2.
						Rectangle2D result = roofDormer.Constructor.GetDefaultApertureSpace();
						Get.CurLevel.CurrentRoofDormer = this.FindMatchingRoofDormer(roofDormer);
						aperture3._SetMountingHeight(aperture3.Shape.GetBounds().MinY);
						aperture3._SetDistance(aperture3.Shape.GetBounds().MinX);
						new CreateRoofDormerApertureCommand(aperture3, result).Execute();
					}
					else if (aperture3.GetBasePlaneOrientationType() == SurfaceOrientationType.Horizontal)
					{
						Mural mural = aperture.Owner as Mural;
						Level curLevel = Get.CurLevel;
						if (mural != null && curLevel != null)
						{
							// The snapshot mural is swapped for an equal mural in the current
							// room; when none is found, no aperture is created for it.
							mural = (RoomElementsChecker.FindEqualElement(curLevel.CurrentRoom, mural) as Mural);
						}
						if (mural != null)
						{
							new ApertureFromFacesCommand(aperture3, mural).Execute();
						}
					}
					else
					{
						new CreateApertureCommand2(aperture3, creationPoint2D, creationPoint3D, false, false).Execute();
					}
					ReusedChildren.Add(aperture3);
				}
			}
		}

		/// <summary>
		/// Matches by exact equality of the global start and end points of both top and bottom
		/// faces; returns the first hit, or null when the snapshot dormer lacks a face or nothing
		/// matches.
		/// </summary>
		private RoofDormer FindMatchingRoofDormer(RoofDormer SnapshotDormer)
		{
			if (SnapshotDormer.BottomFace == null || SnapshotDormer.TopFace == null)
			{
				return null;
			}
			foreach (RoofDormer roofDormer in Get.CurLevel.RoofDormers)
			{
				if (roofDormer.BottomFace != null && roofDormer.TopFace != null && SnapshotDormer.TopFace.GlobalStartPoint == roofDormer.TopFace.GlobalStartPoint && SnapshotDormer.TopFace.GlobalEndPoint == roofDormer.TopFace.GlobalEndPoint && SnapshotDormer.BottomFace.GlobalStartPoint == roofDormer.BottomFace.GlobalStartPoint && SnapshotDormer.BottomFace.GlobalEndPoint == roofDormer.BottomFace.GlobalEndPoint)
				{
					return roofDormer;
				}
			}
			return null;
		}

		private Aperture FindEqualAperture(Aperture child)
		{
			// First aperture on the current level that Equals the snapshot aperture, or null.
			return (from a in Get.CurLevel.Apertures
			where a.Equals(child)
			select a).FirstOrDefault<Aperture>();
		}

		private void ApplyGroupObjects(List<RoomElement> ReusedChildren, List<RoomElement> SnapshotInnerChildren)
		{
			Room room = this.Snapshot.GetRoom();
			foreach (GroupObject groupObject in new List<GroupObject>(room.GroupObjects))
			{
				if (!this.ContainsEqualElement(SnapshotInnerChildren, groupObject))
				{
					RoomElement roomElement = this.FindParentElement(groupObject, room);
					if (roomElement == null || SnapshotInnerChildren.Contains(roomElement))
					{
						if (!ReusedChildren.Contains(groupObject))
						{
							// Adding the whole flattened group marks its members as handled, so
							// the mural and room object steps do not recreate them separately.
							ReusedChildren.AddRange(groupObject.GetElementsFlat());
							// The connector is copied from the original; the clone is detached
							// from its parent and reset to a default connector, then
							// AddGroupObjectCommand places it with the copied one.
							AbstractConnector connector = groupObject.Connector.Copy();
							TimeProfiler.Start("GroupObject.Clone()");
							GroupObject groupObject2 = (GroupObject)groupObject.DeepClone(this.cloneMap);
							TimeProfiler.End();
							groupObject2.SetParent(null);
							groupObject2.SetGlobalProperties(new DefaultConnector());
							new AddGroupObjectCommand(groupObject2, connector).Perform();
						}
					}
				}
			}
		}

		private RoomElement FindParentElement(RoomElement child, Room RoomCopy)
		{
			// Returns the first element of the room, other than the child itself, whose children
			// include the child; null means the child is top level.
			return RoomCopy.GetAllChildElements().Where((RoomElement a) => !ReferenceEquals(a, child)).FirstOrDefault((RoomElement a) => a.GetChildren().Contains(child));
		}

		private void ApplyMurals(List<RoomElement> ReusedChildren, List<RoomElement> SnapshotInnerChildren)
		{
			Room room = this.Snapshot.GetRoom();
			foreach (Mural mural in new List<Mural>(room.Murals))
			{
				// Roof corner murals and murals belonging to a group are skipped; a mural without
				// a connector is still marked as handled but is not recreated.
				if (!(mural is RoofCornerMural) && !this.ContainsEqualElement(SnapshotInnerChildren, mural) && mural.Group == null)
				{
					RoomElement roomElement = this.FindParentElement(mural, room);
					if (roomElement == null || SnapshotInnerChildren.Contains(roomElement))
					{
						if (!ReusedChildren.Contains(mural))
						{
							ReusedChildren.AddRange(mural.GetElementsFlat());
							if (mural.Connector != null)
							{
								AbstractConnector connector = mural.Connector.Copy();
								TimeProfiler.Start("Mural.Clone()");
								Mural mural2 = (Mural)mural.DeepClone();
								TimeProfiler.End();
								new CreateMuralCommand(mural2, connector, false).Perform();
							}
						}
					}
				}
			}
		}

		private void ApplySanitary(List<RoomElement> ReusedChildren, List<RoomElement> SnapshotInnerChildren)
		{
			Room room = this.Snapshot.GetRoom();
			foreach (RoomObject roomObject in new List<RoomObject>(room.RoomObjects))
			{
				if (!this.ContainsEqualElement(SnapshotInnerChildren, roomObject))
				{
					RoomElement roomElement = this.FindParentElement(roomObject, room);
					// A room object is recreated only if it has a connector, belongs to no group
					// and has not already been handled through a parent.
					if ((roomElement == null || SnapshotInnerChildren.Contains(roomElement)) && roomObject.Connector != null && roomObject.Group == null && !ReusedChildren.Contains(roomObject))
					{
						ReusedChildren.AddRange(roomObject.GetElementsFlat());
						AbstractConnector connector = roomObject.Connector.Copy();
						TimeProfiler.Start("RoomObject.Clone()");
						RoomObject roomObject2 = (RoomObject)roomObject.DeepClone();
						TimeProfiler.End();
						new AddRoomObjectCommand(roomObject2, connector, false, null).Perform();
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the edge set from scratch. A snapshot edge is copied only if both sides, and
		/// all three surfaces at each of its corners, match live surfaces, and its profile is not a
		/// plane profile. Corner profile, overlap and type are transferred as well.
		/// </summary>
		private void CopyEdges()
		{
			Get.CurRoom.EdgeManager.Edges.Clear();
			Get.CurRoom.EdgeManager.Corners.Clear();
			foreach (Edge edge in this.Snapshot.GetRoom().EdgeManager.Edges)
			{
				if (edge.Left != null && edge.Right != null)
				{
					Surface surface = this.FindMatchingSurface(edge.Left);
					Surface surface2 = this.FindMatchingSurface(edge.Right);
					if (!(edge.Profile is PlaneEdgeProfile) && surface != null && surface2 != null)
					{
						Surface surface3 = this.FindMatchingSurface(edge.Start.Surface1);
						Surface surface4 = this.FindMatchingSurface(edge.Start.Surface2);
						Surface surface5 = this.FindMatchingSurface(edge.Start.Surface3);
						Surface surface6 = this.FindMatchingSurface(edge.End.Surface1);
						Surface surface7 = this.FindMatchingSurface(edge.End.Surface2);
						Surface surface8 = this.FindMatchingSurface(edge.End.Surface3);
						if (surface3 != null && surface4 != null && surface5 != null && surface6 != null && surface7 != null && surface8 != null)
						{
							CornerEdge cornerEdge = Get.CurRoom.EdgeManager.GetCornerEdge(surface3, surface4, surface5);
							CornerEdge cornerEdge2 = Get.CurRoom.EdgeManager.GetCornerEdge(surface6, surface7, surface8);
							Edge edge2 = new Edge(cornerEdge, cornerEdge2, edge.Profile, edge.Overlap);
							edge2.Length = edge.Length;
							edge2.StartDistance = edge.StartDistance;
							Get.CurRoom.EdgeManager.Edges.Add(edge2);
							cornerEdge.Profile = edge.Start.Profile;
							cornerEdge.SetOverlapSilent(edge.Start.Overlap);
							cornerEdge.Type = edge.Start.Type;
							cornerEdge2.Profile = edge.End.Profile;
							cornerEdge2.SetOverlapSilent(edge.End.Overlap);
							cornerEdge2.Type = edge.End.Type;
						}
					}
				}
			}
			// Plane profile edges, skipped above, are taken instead from the edge borders
			// collected in ApplySurfaces.
			foreach (EdgeBorder edgeBorder in this.edgeBorders)
			{
				foreach (PlaneEdgeProfile planeEdgeProfile in edgeBorder.GetProfiles())
				{
					Get.CurRoom.EdgeManager.Edges.Add(planeEdgeProfile.Edge);
				}
			}
			foreach (Edge value in Get.CurRoom.EdgeManager.Edges)
			{
				ChangeManager.Invalidate(value, ChangeAspect.Visualization);
			}
			foreach (CornerEdge cornerEdge7 in Get.CurRoom.EdgeManager.Corners)
			{
				cornerEdge7.Update();
			}
		}

		private void ApplySurfaces()
		{
			foreach (Surface surface in this.Snapshot.GetRoom().AllSurfaces)
			{
				Surface surface2 = this.FindMatchingSurface(surface);
				if (surface2 != null)
				{
					// Region data is copied from the snapshot surface onto the matched live
					// surface; afterwards the live surface's edge border regions are collected.
					new ChangeSurfaceRegionsCommand(surface2, surface).InvokeWithUndo(true);
					foreach (Region region in surface2.MainRegion.CosmeticRegions)
					{
						EdgeBorder edgeBorder = region as EdgeBorder;
						if (edgeBorder != null)
						{
							this.edgeBorders.Add(edgeBorder);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the first live surface of the same Type. If both are plane surfaces, their
		/// normals must differ by at most 1E-05 in angle and their base points by a squared
		/// distance of at most 1.0. Base points (0,0,0) and (0.6,0.6,0) give 0.72 and match;
		/// (0.8,0.8,0) gives 1.28 and does not. If only one is a plane surface, there is no match;
		/// if neither is, Type alone decides.
		/// </summary>
		private Surface FindMatchingSurface(Surface surfaceCopy)
		{
			foreach (Surface surface in Get.CurRoom.AllSurfaces)
			{
				if (surface.Type == surfaceCopy.Type)
				{
					PlaneSurface planeSurface = surfaceCopy as PlaneSurface;
					PlaneSurface planeSurface2 = surface as PlaneSurface;
					if ((planeSurface == null || planeSurface2 != null) && (planeSurface != null || planeSurface2 == null) && (planeSurface == null || planeSurface2 == null || (Math.Abs(planeSurface.GlobalPlane.Normal.GetAngle(planeSurface2.GlobalPlane.Normal)) <= 1E-05 && planeSurface.GlobalPlane.BasePoint.DistanceSqr(planeSurface2.GlobalPlane.BasePoint) <= 1.0)))
					{
						return surface;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Chooses the removal command by element type and skips any element whose Room is already
		/// null.
		/// </summary>
		private void RemoveElements(IEnumerable<RoomElement> ChildrenReused)
		{
			foreach (RoomElement roomElement in ChildrenReused)
			{
				GroupObject groupObject = roomElement as GroupObject;
				if (groupObject != null && groupObject.Room != null)
				{
					new RemoveGroupCommand(groupObject).Perform();
				}
				else
				{
					Mural mural = roomElement as Mural;
					if (mural != null && mural.Room != null)
					{
						new RemoveMuralCommand(mural).Perform();
					}
					else
					{
						RoomObject roomObject = roomElement as RoomObject;
						if (roomObject != null && roomObject.Room != null)
						{
							new RemoveRoomObjectCommand(roomObject).Perform();
						}
					}
				}
			}
		}

		private bool ContainsEqualElement(IEnumerable<RoomElement> ChildrenReused, RoomElement child)
		{
			return RoomElementsChecker.ContainsEqualElement(child, ChildrenReused);
		}

		private void CleanApertures(List<Aperture> ApertureReused)
		{
			// Iterates a copy because each removal changes the level's aperture collection; reused
			// apertures are found by reference.
			foreach (Aperture aperture in new List<Aperture>(Get.CurRoom.Level.Apertures))
			{
				if (!ApertureReused.Contains(aperture))
				{
					new RemoveApertureCommand(aperture).Execute();
				}
			}
		}

		/// <summary>
		/// Maps originals to clones for the current execution; reset at the start of DoCommand.
		/// </summary>
		private Dictionary<DeepCloneable, DeepCloneable> cloneMap = new Dictionary<DeepCloneable, DeepCloneable>();

		/// <summary>
		/// Filled by ApplySurfaces and read by CopyEdges.
		/// </summary>
		private List<EdgeBorder> edgeBorders = new List<EdgeBorder>();
	}
}
