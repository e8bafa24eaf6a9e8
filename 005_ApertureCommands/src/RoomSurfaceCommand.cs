/*
 * Clears the finishing of a room. For each chosen kind of surface it deletes the cosmetic regions,
 * resets the fill region and its material, and removes the room edges that touch those surfaces.
 * The surface kinds are floor, walls with roof bevels and dormer faces, murals, and ceiling, each
 * with the surfaces of their half apertures. All steps go into one undo-cumulative command.
 * BuildRoomCommand does the room work; DoCommand, ExecuteCommand and CommandForRoom call it for
 * the current or a given room, and BuildSurfaceCommand can also be used alone for one surface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Geom3D;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Edges;

namespace ApertureCommands {
    /// <summary>
    /// Komenda wykonuje finalizacje wszystkich regionów w pomieszczeniu.
    /// </summary>
    class RoomSurfaceCommand : RegionCommandBase3 {
        /// <summary>
        /// Set once in the constructor; these choose which surface kinds CollectSurfaces gathers.
        /// </summary>
        protected bool includeFloor;
        protected bool includeWalls;
        protected bool includeMurals;
        protected bool includeCeiling;

        /// <summary>
        /// Tworzymy nową komendę.
        /// </summary>
        /// <param name="name">Nazwa komendy</param>
        public RoomSurfaceCommand(
            string name,
            bool includeFloor,
            bool includeWalls,
            bool includeMurals,
            bool includeCeiling)
            : base(name) {
                this.includeFloor = includeFloor;
                this.includeWalls = includeWalls;
                this.includeMurals = includeMurals;
                this.includeCeiling = includeCeiling;
        }
        
        public Command ExecuteCommand() {
            return this.DoCommand();
        }

        public Command CommandForRoom(Room room) {
            return this.BuildRoomCommand(room);
        }

        protected override Command DoCommand() {
            return this.BuildRoomCommand(Get.CurRoom);
        }

        /// <summary>
        /// A null room yields DoNothing. Otherwise each surface's command is added to one
        /// accumulator, followed by the edge removals.
        /// </summary>
        internal Command BuildRoomCommand(Room room) {
            if (room == null) {
                return Command.DoNothing;
            }

            UndoCumulativeCommand accumulator = new UndoCumulativeCommand(this);
            ArrayList result = this.CollectSurfaces(room);
            foreach (Surface surface in result) {
                // Borders are kept here, since includeBorders is passed as false.
                accumulator.Add(RoomSurfaceCommand.BuildSurfaceCommand(surface, false));
            }

            // Edges are gathered first and turned into removal commands in a second loop.
            List<Edge> fe = new List<Edge>();
            foreach (Edge edge in room.EdgeManager.Edges) {
                // An edge with the same surface on both sides is skipped.
                if (edge.Left == edge.Right) {
                    continue;
                }

                // An edge is removed when either of its sides is one of the collected surfaces.
                if (result.Contains(edge.Left) || result.Contains(edge.Right)) {
                    fe.Add(edge);
                }
            }

            foreach (Edge edge in fe) {
                accumulator.Add(new RemoveEdgeCommand(edge).BuildCommand(room));
            }

            return accumulator;
        }

        /// <summary>
        /// Deletes each cosmetic region of the surface, including edge borders only when
        /// includeBorders is true. For a tiled fill in the current room, it also gets new object
        /// locations from TileRegionCommand.RelocateObjectsOnSurface, passing 0 and the tile
        /// thickness. It then resets the fill region. The result command has no owner.
        /// </summary>
        public static Command BuildSurfaceCommand(Surface surface, bool includeBorders = false) {
            UndoCumulativeCommand result = new UndoCumulativeCommand(null);

            // Loops over a copy of the list, and a region without a parent is first attached to
            // the main region before its deletion.
            foreach (Region region in new List<Region>(surface.MainRegion.CosmeticRegions)) {
                if (region.ParentRegion == null) {
                    region._SetParentRegionInternal(surface.MainRegion);
                }

                if (!includeBorders && region is EdgeBorder) continue;

                result.Insert(new DeleteRegionCommand2(region, false, false).Execute());
            }

            TiledRegion tiledRegion = surface.MainRegion.FillRegion as TiledRegion;

            if (tiledRegion != null && surface.Room == Get.CurRoom) {
                List<Tuple<RoomObject, Point3D>> gl = new List<Tuple<RoomObject, Point3D>>();

                Tile tile = tiledRegion.TilingSchema?.MainTile;
                if (tile != null) {
                    float thickness = tile.Thickness;
                    gl = TileRegionCommand.RelocateObjectsOnSurface(surface, (tiledRegion.Area ?? tiledRegion.FullArea), 0f, thickness);
                    if (gl != null) {
                        foreach (Tuple<RoomObject, Point3D> subObject in gl) {
                            result.Add(new SetElementLocationCommand("!", (RoomElement)subObject.Item1, subObject.Item2));
                        }
                    }
                }
            }

            // The fill region is passed to DeleteRegionCommand2 with the second argument true, and
            // the third true only for a wall tile-board fill; it then gets the default surface
            // material.
            bool fillWallTileBoard = surface.MainRegion.FillRegion is WallTileBoardRegion;
            var resizeShape = new DeleteRegionCommand2(surface.MainRegion.FillRegion, true, fillWallTileBoard);
            result.Insert(resizeShape.Execute());

            MaterialsHelper.SetDefaultSurfaceMaterial(surface.MainRegion.FillRegion);

            return result;
        }

        /// <summary>
        /// Builds the list in a fixed order: floor, walls, murals, ceiling. The list does not
        /// remove duplicates.
        /// </summary>
        private ArrayList CollectSurfaces(Room room) {
            ArrayList result = new ArrayList();

            if (this.includeFloor) {
                result.Add(room.Floor.Surface);
                foreach (HalfAperture hap in room.Floor.Face.HalfsApertures) {
                    result.AddRange(hap.AllSurfaces);
                }
            }

            if (this.includeWalls) {
                foreach (WallFace wf in room.WallFaces) {
                    result.Add(wf.Surface);
                    foreach (HalfAperture hap in wf.HalfsApertures) {
                        result.AddRange(hap.AllSurfaces);
                    }

                    // Walls with an available roof bevel also add the bevel's bottom face and the
                    // inner faces of its dormers.
                    if (wf.Wall.RoofBevel.IsAvailable) {
                        result.Add(wf.Wall.RoofBevel.BottomFace.Surface);

                        foreach (HalfAperture hap in wf.Wall.RoofBevel.BottomFace.HalfsApertures) {
                            result.AddRange(hap.AllSurfaces);
                        }

                        foreach (RoofDormer rd in wf.Wall.RoofBevel.RoofDormers) {
                            foreach (ConstructionFace face in rd.GetAllInnerFaces()) {
                                result.Add(face.Surface);
                                foreach (HalfAperture hap in face.HalfsApertures) {
                                    result.AddRange(hap.AllSurfaces);
                                }
                            }
                        }
                    }
                }
            }

            if (this.includeMurals) {
                foreach (Mural m in room.Murals) {
                    // A mural is skipped only when it is both a StandardMural and in a
                    // ShowerDrainGroup.
                    if (!(m.Group is ShowerDrainGroup) || !(m is StandardMural)) {
                        foreach (ConstructionFace face in m.AllFaces) {
                            result.Add(face.Surface);
                            foreach (HalfAperture hap in face.HalfsApertures) {
                                result.AddRange(hap.AllSurfaces);
                            }
                        }
                    }
                }
            }

            if (this.includeCeiling) {
                result.Add(room.Ceil.Surface);
                foreach (HalfAperture hap in room.Ceil.BottomFace.HalfsApertures) {
                    result.AddRange(hap.AllSurfaces);
                }
            }

            return result;
        }
    }
}
