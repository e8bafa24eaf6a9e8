/*
 * A list view item that holds a tile and draws its image on demand when the base item has none.
 */
using System.Drawing;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Tiles;

namespace Priteza.MiroTo.Configurator.CustomColumns
{
    public class TiledRegionListViewItem : ImageListViewItem
    {
        Tile tile;
        public TiledRegionListViewItem(string text, Tile tile)
        {
            Text = text;
            this.tile = tile;
        }

        public Tile Tile
        {
            get { return tile; }
        }

        /// <summary>
        /// When the base image is null, it renders a 200×200 tile image under a lock. The result is
        /// returned but not stored in this class.
        /// </summary>
        public override System.Drawing.Image GetImage()
        {
            Image image = base.GetImage();

            if (image == null)
            {
                lock (lockImage)
                {
                    image = TileImageManager.GetTileImage(tile, new Size(200, 200), true);
                }
            }

            return image;
        }

        /// <summary>
        /// Static, so one lock is shared by all items and only one tile image is rendered at a
        /// time.
        /// </summary>
        static object lockImage = new object();
    }
}
