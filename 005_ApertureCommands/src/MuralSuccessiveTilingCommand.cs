/*
 * Tiles each face of a mural with one schema. When placing successively, it shifts each tiled
 * face's pattern origin so the faces line up as one strip side by side. The offset grows by each
 * placed face's width, and only the X of the starting point moves.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Regions;

namespace ApertureCommands;

internal class MuralSuccessiveTilingCommand : MuralTilingCommand
{
    private bool PlaceSuccessively { get; }

    public MuralSuccessiveTilingCommand(string description, Mural mural, bool placeSuccessively = false)
            : base(description, mural)
    {
        this.PlaceSuccessively = placeSuccessively;
    }

    /// <summary>
    /// This overload leaves PlaceSuccessively false, so faces are only tiled.
    /// </summary>
    public MuralSuccessiveTilingCommand(string description, Mural mural, TilingSchema tilingSchema)
            : base(description, mural, tilingSchema)
    {
    }

    protected override Command DoCommand()
    {
        if (Mural == null)
        {
            return Command.DoNothing;
        }
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        // placedWidth is the total width of the faces already placed, and firstStart is the
        // first tiled face's starting point.
        double placedWidth = 0d;
        Point2D firstStart = Point2D.NaN;
        foreach (ConstructionFace face in Mural.Faces)
        {
            if (face.Surface.MainRegion.FillRegion != null)
            {
                TileRegionCommand tileRegionCommand = new TileRegionCommand("", face.Surface.MainRegion.FillRegion, TilingSchema);
                undoCumulativeCommand.Insert(tileRegionCommand.ExecuteCommand());
                // Shifting needs the flag, a TiledRegion and at least one tile region. Skipped
                // faces add nothing to placedWidth.
                if (!PlaceSuccessively || !(face.Surface.MainRegion.FillRegion is TiledRegion { TileRegions: not null } tiledRegion) || tiledRegion.TileRegions.Count <= 0)
                {
                    continue;
                }
                if (firstStart.IsNaN())
                {
                    firstStart = tiledRegion.StartingPoint;
                }
                Rectangle2D bounds = face.Surface.MainRegion.FillRegion.Area.GetBounds();
                // The new start X equals firstStart.X minus placedWidth. For example, a first face
                // starting at 10 gets a zero shift and sets placedWidth to 120; a second face
                // starting at 5 then moves by -115, to -110.
                Vector2D vector = new Vector2D(0.0 - tiledRegion.StartingPoint.X - placedWidth + firstStart.X, 0.0);
                tiledRegion.StartingPoint += vector;
                tiledRegion.InvalidateTiles();
                // Tiles are invalidated after the move, then the start snaps to a tile center.
                // firstStart keeps the value read before that snap.
                TilingAligner.MoveStartToTileCenter(tiledRegion);
                placedWidth += bounds.Width;
            }
        }
        return undoCumulativeCommand;
    }
}
