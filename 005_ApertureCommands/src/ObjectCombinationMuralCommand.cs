/*
 * Gives the murals of an ObjectCombination the same finish as the surface they stand on. A
 * shower-drain combination also gets tile-mural commands for its first child drain group. The host
 * surface is the wall's back face, or the face of a side-face connector. Its fill region then
 * chooses, for every mural, a copied tiling schema, a texture material, or a wall tile board. A
 * floor tiling schema may also be added for the top and bottom faces. All resulting commands are
 * collected in one CumulativeCommand.
 */
using System;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;

namespace ApertureCommands
{
    internal sealed class ObjectCombinationMuralCommand : PlacementCommand
    {
        public ObjectCombinationMuralCommand(ObjectCombination combination)
            : base(string.Empty)
        {
            // A null combination fails here at construction rather than later in DoCommand.
            if (combination == null) { throw new ArgumentNullException(nameof(combination)); }

            Combination = combination;
        }

        private ObjectCombination Combination { get; }

        protected override Command DoCommand()
        {
            CumulativeCommand cumulative = new CumulativeCommand(Description);

            if (Combination.SaniType == SaniObjectType.ShowerDrain && Combination.Children.Count > 0)
            {
                // Only the first child is checked, and only when it is a ShowerDrainGroup. A
                // DoNothing result is not added to the cumulative.
                if (Combination.Children[0] is ShowerDrainGroup showerDrain)
                {
                    var showerDrainToTile = ShowerDrainGroupCommand.CreateTileMuralCommand(showerDrain);
                    if (showerDrainToTile != DoNothing) { cumulative.Add(showerDrainToTile.InvokeWithUndo(true)); }
                }
            }

            // Returns the cumulative, so a shower drain tiling already added above is kept when
            // there are no murals.
            if (!Combination.Murals.Any()) { return cumulative; }

            Wall wall = Combination.Connector.Parent as Wall;
            Surface surface;
            // With no Wall parent, only a SideFaceConnector gives a surface. Any other connector
            // ends the command with just the shower drain work, if there was any.
            if (wall == null)
            {
                if (!(Combination.Connector is Priteza.Datamodel.Architect.Connectors.SideFaceConnector sideConnector))
                { return cumulative; }
                surface = sideConnector.Face.Surface;
            }
            else { surface = wall.BackFace.Surface; }

            Region region = surface.MainRegion.FillRegion;
            if (region == null) { return cumulative; }

            // Both floor lookups are done once, before the loop, and either can be null. The floor
            // board is passed to TileSurfacesCommand even when it is null.
            var floorTileBoard = GetFloorTileBoard();
            var floorSchema = GetFloorSchema();

            foreach (Mural combinationMural in Combination.Murals)
            {
                // muri ceramicati
                if (region is TiledRegion tiledRegion)
                {
                    // The schema is cloned for each mural, so murals do not share one schema
                    // object with the wall region.
                    MuralTilingCommand command =
                        new MuralTilingCommand(string.Empty, combinationMural, tiledRegion.TilingSchema.Clone())
                        {
                            AllowMirror = false, AllowRotation = false
                        };
                    cumulative.Insert(command.Build());
                }
                else if (region is TexturedRegion texturedRegion)
                {
                    // If the wall uses the default wall material, the mural gets the default mural
                    // material instead of a copy of it. Any other wall material is copied for each
                    // mural.
                    RegionMaterial regionMaterial = MaterialsHelper.GetDefaultWallSurfaceMaterial().Equals(texturedRegion.Material)
                        ? MaterialsHelper.GetDefaultMuralSurfaceMaterial()
                        : (RegionMaterial)texturedRegion.Material.Copy();

                    MuralTextureCommand command =
                        new MuralTextureCommand(string.Empty, combinationMural, regionMaterial);
                    cumulative.Insert(command.BuildCommand());
                }
                else
                {
                    // muri anche questi ceramicati ma con un schema seance di default
                    if (region is WallTileBoardRegion wallTileBoardRegion)
                    {
                        // The host surface is added to the mural's own surfaces, so the wall and
                        // mural are tiled together with the cloned wall board.
                        var surfaces = combinationMural.AllSurfaces.Cast<Surface>().ToList();
                        surfaces.Add(surface);
                        TileSurfacesCommand command =
                            new TileSurfacesCommand(wallTileBoardRegion.WallTileBoard.Clone(),
                                floorTileBoard, surfaces);
                        cumulative.Insert(command.BuildRoomCommand(EffectiveRoom));
                    }

                    // This runs for any region that is neither tiled nor textured, not only for
                    // wall tile board regions. It applies only when the room floor is tiled.
                    if (floorSchema != null)
                    {
                        TopBottomTilingCommand command2 =
                            new TopBottomTilingCommand(string.Empty, combinationMural, floorSchema)
                            {
                                AllowMirror = false, AllowRotation = false
                            };
                        cumulative.Insert(command2.Build());
                    }
                }
            }

            return cumulative;
        }

        private TilingSchema GetFloorSchema()
        {
            // Returns null unless the floor's fill region is a TiledRegion.
            if (!(EffectiveRoom.Floor.Surface.MainRegion.FillRegion is TiledRegion tiledRegion)) { return null; }

            return tiledRegion.TilingSchema;
        }

        private FloorTileBoard GetFloorTileBoard()
        {
            // Returns null unless the floor's fill region is a FloorTileBoardRegion.
            if (!(EffectiveRoom.Floor.Surface.MainRegion.FillRegion is FloorTileBoardRegion tiledRegion)) { return null; }

            return tiledRegion.FloorTileBoard;
        }
    }
}
