/*
 * Collects model change notifications and later repairs surface joins, room edges and derived
 * state in one deferred pass. Invalidate sends changes above Update to Update(obj, aspect). That
 * method refreshes the object's shell, queues the rooms the shell reports and raises flags for
 * automatic lights and sorting. The parameterless Update drains the queue: it rebuilds surface
 * connections per room, removes damaged edges, then relinks unattached aperture sides on each
 * affected level. Afterwards it clears the queue and acts on the flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Document;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.ObjectShells;

namespace Priteza.Framework.ModuleCommunications
{
	public class DataModelUpdator : SubjectUpdator
	{
		private static DataModelUpdator instance = null;

		public static DataModelUpdator Instance
		{
			// Created on first access; every later access returns that same object.
			get { return DataModelUpdator.instance ?? (DataModelUpdator.instance = new DataModelUpdator()); }
		}

		private DataModelUpdator()
			: base(null)
		{
		}

		/// <summary>
		/// Rooms queued by Update(obj, aspect) between flushes; a room already present is not added
		/// again.
		/// </summary>
		private RoomCollection Rooms { get; } = new RoomCollection();

		/// <summary>
		/// Starts true, so the first flush recalculates automatic lights.
		/// </summary>
		private bool NeedUpdateAutoLights { get; set; } = true;

		public override void Invalidate(object sender, object obj, ChangeAspect aspect)
		{
			// Only aspects ordered above Update reach the model refresh, while light template data
			// is updated for every notification.
			if (aspect > ChangeAspect.Update)
			{
				this.Update(obj, aspect);
			}

			LightsTemplatesDatabaseManager.UpdateTeplatesData(obj, aspect);
		}

		public override void Update()
		{
			if (Get.Document == null)
				return;

			List<Level> updatedLevels = new List<Level>();
			// Iterates a snapshot so the queue itself may change while rooms are processed.
			foreach (Room room in new List<Room>(Rooms))
			{
				UpdateAllRoomConnections(room);
				CheckEdgesValidating(room);
				// Each distinct level is kept once, so its apertures are relinked once even when
				// several queued rooms share it.
				if (room.Level != null && !updatedLevels.Contains(room.Level))
				{
					updatedLevels.Add(room.Level);
				}
			}

			foreach (Level level in updatedLevels)
			{
				UpdateLevelApertureConnections(level);
			}

			// The queue is emptied only after all rooms and levels have been handled.
			Rooms.Clear();

			// Update automatic (System) Lights
			if (NeedUpdateAutoLights)
			{
				UpdateAutomaticLights(Get.Document);
				NeedUpdateAutoLights = false;
			}

			// sorting Murals
			Room room1 = Get.CurRoom;
			if (NeedSortMurals)
			{
				room1?.Murals.Sort(new ElementComparer());
				NeedSortMurals = false;
			}

			if (NeedSortRoomObjects)
			{
				room1?.RoomObjects.Sort(new ElementComparer());
				NeedSortRoomObjects = false;
			}
		}

		private bool NeedSortMurals { get; set; }
		private bool NeedSortRoomObjects { get; set; }

		public static bool NewDocumentPageAdded { get; set; }

		/// <summary>
		/// Refreshes the object's shell, queues the rooms the shell reports for this aspect and
		/// sets the flags read by the next parameterless Update.
		/// </summary>
		public void Update(object obj, ChangeAspect aspect)
		{
			ChangeManager.Trace("DataModelUpdator::Update : object = " +
								ObjectShellFactory.GetShell(obj).GetName() + "; aspect = " + aspect);

			ObjectShell shell = ObjectShellFactory.GetShell(obj);
			shell.Update(aspect);

			RoomCollection rooms = shell.GetSimilarRoomsCore(aspect);
			if (rooms != null && rooms.Count > 0)
			{
				foreach (Room room in shell.GetSimilarRoomsCore(aspect))
				{
					if (!Rooms.Contains(room))
					{
						Rooms.Add(room);
					}
				}
			}

			if (obj is Wall || obj is Priteza.Datamodel.Document.Document)
			{
				NeedUpdateAutoLights = true;

				// While walls are being drawn, an open path keeps lights from recalculating. For
				// example, if the first wall's start knot differs from the last wall's end knot,
				// the flag ends false, cancelling any earlier request. Once the last wall ends at
				// the first knot, it stays true.
				List<Wall> walls = Get.CurLevel.Walls;
				int wallCount = walls.Count;
				if (wallCount > 0 &&
					Get.UIManager.CurrentToolType == ToolTypes.DrawWalls &&
					(walls[0].StartKnot != walls[wallCount - 1].EndKnot)) //если новый путь живет
				{
					//отключаем пересчет раннего освещения по времени от последней модификации,чтобы сначала закончить рисовать
					NeedUpdateAutoLights = false;
				}
			}
			else if (obj is RoomCeil)
			{
				NeedUpdateAutoLights = true;
			}

			// Only changes at collection level or stronger request a resort of murals or room
			// objects.
			if (aspect >= ChangeAspect.ChangeInCollections)
			{
				if (obj is Mural)
				{
					NeedSortMurals = true;
				}

				if (obj is RoomObject)
				{
					NeedSortRoomObjects = true;
				}
			}
		}

		/// <summary>
		/// With updateSystemAutoLights false, an empty night-light list means there is nothing to
		/// regenerate. With true, recalculation goes ahead even on an empty list. Any light whose
		/// AutoSettings is false blocks recalculation in both cases.
		/// </summary>
		public static void UpdateAutomaticLights(Priteza.Datamodel.Document.Document doc, bool updateSystemAutoLights = false)
		{
			List<Light> nightLights = LightCalculator.GetNightLights(doc, !updateSystemAutoLights);

			// Если генерировать лампочки неприемлемо, тогда выходим
			if (!updateSystemAutoLights && nightLights.Count == 0)
				return;

			// Если есть пользовательские огни, тогда выходим
			if (nightLights.Any(a => !a.AutoSettings))
				return;

			LightCalculator.CalculateLights(doc);
		}

		public static void UpdateAllRoomConnections(Room room)
		{
			if (room == null)
			{
				return;
			}

			ChangeManager.Trace(nameof(DataModelUpdator) + "::" + nameof(UpdateAllRoomConnections) + " : Room " + room.ID);
			UpdateAllConnectionsInCollection(room.IterateSurfaces());
		}

		/// <summary>
		/// Gathers vertical faces on aperture halves that belong to no room, so those sides also
		/// get joined to neighbouring surfaces.
		/// </summary>
		private static void UpdateLevelApertureConnections(Level level)
		{
			List<Surface> allSurfaces = new List<Surface>();
			foreach (Aperture a in level.Apertures)
			{
				if (a.BackHalf != null && a.BackHalf.Room == null)
				{
					foreach (ConstructionFace face in a.BackHalf.Faces)
					{
						if (face.Room == null && face.Surface.Type == SurfaceType.ApertureVertical)
						{
							allSurfaces.Add(face.Surface);
						}
					}
				}

				if (a.FrontHalf != null && a.FrontHalf.Room == null)
				{
					foreach (ConstructionFace face in a.FrontHalf.Faces)
					{
						if (face.Room == null && face.Surface.Type == SurfaceType.ApertureVertical)
						{
							allSurfaces.Add(face.Surface);
						}
					}
				}
			}

			UpdateAllConnectionsInCollection(allSurfaces);
		}

		/// <summary>
		/// Both constructions must be connectable. A diagonal or undefined orientation on either
		/// side accepts the pair; otherwise the orientations must be equal.
		/// </summary>
		private static bool CanJoinWalls(Surface surface1, Surface surface2)
		{
			bool connectable1 = surface1.Construction != null && surface1.Construction.IsConnectable();
			bool connectable2 = surface2.Construction != null && surface2.Construction.IsConnectable();
			if (!connectable1 || !connectable2)
				return false;

			SurfaceOrientationType orientation = surface1.GetOrientationType();
			SurfaceOrientationType orientation2 = surface2.GetOrientationType();
			if (orientation == SurfaceOrientationType.Diagonal
				|| orientation2 == SurfaceOrientationType.Diagonal)
			{
				return true;
			}

			if (orientation == SurfaceOrientationType.Undefined
				|| orientation2 == SurfaceOrientationType.Undefined)
			{
				return true;
			}

			return orientation == orientation2;
		}

		public static void UpdateAllConnectionsInCollection(IEnumerable<Surface> allSurfaces)
		{
			// Materialized once so indexes and counts stay stable across the join and refresh
			// passes.
			List<Surface> allSurfaces2 = allSurfaces.ToList();
			UpdateWallConnections(allSurfaces2);

			// Second pass: each unordered pair (j > i) gets an aperture-side extra join when at
			// least one is a vertical mural and both are mural or wall surfaces. Pipe shafts are
			// excluded.
			for (int i = 0; i < allSurfaces2.Count; i++)
			{
				Surface surface1 = allSurfaces2[i];

				//hot patch PipeShaft
				if (surface1.Type == SurfaceType.MuralVertical || surface1.Type == SurfaceType.Wall)
				{
					if (surface1.ConnectibleSurface && !(surface1.Construction is PipeShaftMural))
					{
						for (int j = i + 1; j < allSurfaces2.Count; j++)
						{
							Surface surface2 = allSurfaces2[j];
							if (
								surface2.ConnectibleSurface &&
								surface1.Construction != surface2.Construction &&
								!(surface2.Construction is PipeShaftMural))
							{
								if (surface1.Type == SurfaceType.MuralVertical || surface2.Type == SurfaceType.MuralVertical)
								{
									if (surface2.Type == SurfaceType.MuralVertical || surface2.Type == SurfaceType.Wall)
									{
										if (CanJoinWalls(surface1, surface2))
										{
											surface1.TryExtraJoinApertureVerticalSide(surface2);
										}
									}
								}
							}
						}
					}
				}

				// Only room surfaces and vertical aperture sides are refreshed. In a room, the
				// plane-profile edges whose left side is this surface are also resized.
				if (surface1.Face.Room != null || surface1.Type == SurfaceType.ApertureVertical)
				{
					ChangeManager.Invalidate(surface1, ChangeAspect.Refresh);
					if (surface1.Face.Room != null)
					{
						List<Edge> edges = surface1.Face.Room.EdgeManager.Edges.FindAll(
							delegate(Edge a)
							{
								return a.Left == surface1 && a.Profile is PlaneEdgeProfile;
							});
						foreach (Edge edge in edges)
						{
							ChangeManager.Invalidate(edge, ChangeAspect.Resize);
						}
					}
				}
			}
		}

		/// <summary>
		/// Breaks every join first, so the new joins reflect only current geometry. It then runs
		/// the join pass, then a connect pass for pairs where either main region still has no
		/// connections.
		/// </summary>
		private static void UpdateWallConnections(List<Surface> allSurfaces)
		{
			foreach (Surface s in allSurfaces)
			{
				s.BrakeJoin();
			}

			DoConnectToWall(allSurfaces);

			for (int i = 0; i < allSurfaces.Count - 1; i++)
			{
				Surface surface1 = allSurfaces[i];
				if (surface1.ConnectibleSurface)
				{
					Construction construction1 = surface1.Construction;
					PlaneSurface planeSurface1 = surface1 as PlaneSurface;
					for (int j = i + 1; j < allSurfaces.Count; j++)
					{
						Surface surface2 = allSurfaces[j];
						if (surface2.ConnectibleSurface)
						{
							Construction construction2 = surface2.Construction;
							if (CanJoinWalls(surface1, surface2) && construction1 != construction2)
							{
								if (surface1.MainRegion.Connections.Count == 0 || surface2.MainRegion.Connections.Count == 0)
								{
									(construction1 as Wall)?.InvalidateBoundingBoxForced();
									(construction2 as Wall)?.InvalidateBoundingBoxForced();
									// Wall bounding boxes are forced to recompute just above, so
									// this test uses current geometry; pairs whose boxes do not
									// meet are skipped.
									if (!construction1.GetBoundingBox().Intersects(construction2.GetBoundingBox()))
									{
										continue;
									}

									PlaneSurface planeSurface2 = surface2 as PlaneSurface;
									// Only two plane surfaces are connected, while differing
									// floor, ceiling or horizontal aperture types also get a
									// horizontal extra join.
									if (planeSurface1 != null && planeSurface2 != null)
									{
										surface2.Connect(surface1, false);
									}

									if (CanJoinHorizontallyAperturedPlaneSurfaces(surface1, surface2))
									{
										surface2.ExtraJoinApertureHorizontalSide(surface1);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// True when both are floor, ceiling or horizontal aperture surfaces of different types,
		/// e.g. Floor with Ceil is true, Floor with Floor is false.
		/// </summary>
		private static bool CanJoinHorizontallyAperturedPlaneSurfaces(Surface x_s1, Surface x_s2) => (x_s1.Type == SurfaceType.ApertureHorizontal || x_s1.Type == SurfaceType.Floor || x_s1.Type == SurfaceType.Ceil)
		                                                                                              && (x_s2.Type == SurfaceType.ApertureHorizontal || x_s2.Type == SurfaceType.Floor || x_s2.Type == SurfaceType.Ceil)
		                                                                                              && (x_s1.Type != x_s2.Type);

		/// <summary>
		/// Joins each eligible pair once. A pair on the same construction is joined only if either
		/// surface is not a plane surface. Pairs matching the horizontal rule are left to the
		/// connect pass.
		/// </summary>
		private static void DoConnectToWall(List<Surface> allSurfaces)
		{
			for (int i = 0; i < allSurfaces.Count - 1; i++)
			{
				Surface surface1 = allSurfaces[i];
				if (surface1.CanJoin && surface1.ConnectibleSurface)
				{
					Construction construction1 = surface1.Face?.Construction;
					for (int j = i + 1; j < allSurfaces.Count; j++)
					{
						Surface surface2 = allSurfaces[j];
						if (surface2.CanJoin && surface2.ConnectibleSurface && CanJoinWalls(surface1, surface2))
						{
							Construction construction2 = surface2.Face?.Construction;
							if (construction1 != construction2 || !(surface1 is PlaneSurface) || !(surface2 is PlaneSurface))
							{
								if (!CanJoinHorizontallyAperturedPlaneSurfaces(surface1, surface2))
								{
									surface2.Join(surface1);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// When null, damaged edges are neither found nor removed.
		/// </summary>
		public IEdgeCommander EdgeCommander { get; set; }

		private void RemoveDamageEdges(EdgeCollection damagedEdges)
		{
			ChangeManager.Trace(nameof(DataModelUpdator) + "::" + nameof(RemoveDamageEdges) + " : count = " + damagedEdges.Count);
			if (EdgeCommander != null)
			{
				EdgeCommander.RemoveDamageEdges(damagedEdges);
			}
		}

		private void CheckEdgesValidating(Room room)
		{
			ChangeManager.Trace(nameof(DataModelUpdator) + "::" + nameof(CheckEdgesValidating));
			EdgeCollection damagedEdges = EdgeCommander?.GetDamagedEdges(room);
			if (damagedEdges?.Count > 0)
			{
				RemoveDamageEdges(damagedEdges);
				// After removal, each end vertex is released if no edges remain on it and updated
				// otherwise, then the edge itself is released.
				foreach (Edge edge in damagedEdges)
				{
					// reset vertex access
					if (edge.Start.Edges.Count == 0)
					{
						edge.Start.Release();
					}
					else
					{
						edge.Start.Update();
					}

					if (edge.End.Edges.Count == 0)
					{
						edge.End.Release();
					}
					else
					{
						edge.End.Update();
					}

					edge.Release();
				}
			}
		}

		/// <summary>
		/// Compares element tops when both heights are positive, otherwise mounting heights alone.
		/// E.g. 100+50=150 against 120+20=140 returns 1. If one height is 0, it compares 100
		/// against 120 and returns -1.
		/// </summary>
		private sealed class ElementComparer : IComparer<RoomElement>
		{
			public int Compare(RoomElement element1, RoomElement element2)
			{
				double res1 = element1.GlobalMountingHeight;
				double res2 = element2.GlobalMountingHeight;
				if (element1.Height > 0 && element2.Height > 0)
				{
					res1 += element1.Height;
					res2 += element2.Height;
				}

				if (res1 > res2)
				{
					return 1;
				}

				if (res1 < res2)
				{
					return -1;
				}

				return 0;
			}
		}
	}
}
