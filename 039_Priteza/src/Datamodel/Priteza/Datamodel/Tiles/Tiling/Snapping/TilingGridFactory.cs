/*
 * Picks the snap-grid calculator for a tiled region through one lazily created shared instance. A
 * SimpleSchema whose Bandage is below 1e-5 in magnitude gets SimpleSchemaGridShell; any other
 * schema gets DefaultSchemaGridShell.
 */
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;

namespace Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.Snapping
{
    internal sealed class TilingGridFactory
    {
        private static TilingGridFactory m_instance = null;
        public static TilingGridFactory Instance
        {
            get
            {
                return m_instance ?? (m_instance = new TilingGridFactory());
            }
        }

        public TilingGridShell GetShell(TiledRegion tRegion)
        {
            if (tRegion.TilingSchema is SimpleSchema && System.Math.Abs(((SimpleSchema) tRegion.TilingSchema).Bandage) < 1e-5)
                return new SimpleSchemaGridShell(tRegion);

            return new DefaultSchemaGridShell(tRegion);
        }
    }
}
