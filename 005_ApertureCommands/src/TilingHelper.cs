/*
 * Fetches any tile maps the tiling schema still needs, then applies the schema to the region from
 * point p through a tile-region command, with optional joint settings.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    static public class TilingHelper
    {
        static public void ApplyTiling(Region region, TilingSchema currentTilingSchema, Point2D p, JointSettings jointSettings = null)
        {
            TileMapsLoader.Instance.DownloadMapsIfNeeded(currentTilingSchema);
            new TileRegionCommand2(region, currentTilingSchema, p, jointSettings).Invoke(true);
        }
    }
}
