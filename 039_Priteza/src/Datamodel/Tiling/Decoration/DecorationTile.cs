/*
 * Base for a decoration that swaps the tile of one tile region inside a tiled region for a
 * decorative tile. DecoTileAtPoint's Apply picks the target region, records it with SetTileRegion
 * and the replaced tile with SetOriginTile, and RemoveDecoration later writes that original tile
 * back. IsCompatible limits replacement to tiles of equal size in either orientation.
 * Serialization stores the decorative and original tiles, orientation, flags, angle and flip mode
 * but not the target region.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Tiling.Decoration
{
    [Serializable]
    public abstract class DecorationTile : ISerializable
    {
        /// <summary>
        /// Indikuje, zda se má obkládačka uřezat.
        /// </summary>
        private bool m_canBeCut = true;
        private Tile m_dekoTile;
        private double m_angle;
        private int m_flipMode;
        private Tile m_originTile;
        /// <summary>
        /// Target region found by Apply; not serialized, so it is null after loading until Apply
        /// runs again.
        /// </summary>
        private TileRegion m_tileRegion;
        private Vector2D m_orientation;
        private bool m_colorCompatible;

        protected DecorationTile()
        {
        }

        /// <summary>
        /// Získá/nastaví dekoráční obkládačku jako konkrétní objekt.
        /// </summary>
        public Tile DecoTile
        {
            get { return m_dekoTile; }
            set
            {
                m_dekoTile = value;
            }
        }

        /// <summary>
        /// Úhel, o který je dlaždice modifikována.
        /// </summary>
        public double Angle
        {
            get
            {
                return m_angle;
            }
            set
            {
                m_angle = value;
            }
        }

        /// <summary>
        /// 0 none, 1 flip x, 2 flip y, 3 both, as read by DecoTileAtPoint's transform.
        /// </summary>
        public int FlipMode
        {
            get
            {
                return m_flipMode;
            }
            set
            {
                m_flipMode = value;
            }
        }

        protected void SetOriginTile(Tile tile)
        {
            m_originTile = tile;
        }

        public TileRegion TileRegion
        {
            get
            {
                return m_tileRegion;
            }
        }

        protected void SetTileRegion(TileRegion region)
        {
            m_tileRegion = region;
        }

        /// <summary>
        /// Získá/nastaví jako vedoucí složku orientaci pro dekorační dlaždici.
        /// </summary>
        public Vector2D Orientation
        {
            get
            {
                return m_orientation;
            }
            set
            {
                m_orientation = value;
            }
        }

        /// <summary>
        /// Ověří, jestli lze danou dlaždici kompletně nahradit touto dekorační.
        /// </summary>
        /// <param name="tile"></param>
        /// <returns></returns>
        public bool IsCompatible(Tile tile)
        {
            // Sizes must match within 0.0001 directly or with width and height swapped: a 30 by 60
            // deco tile fits a 60 by 30 tile but not a 30 by 30 one.
            bool sameSize = Math.Abs(tile.Width - DecoTile.Width) < 0.0001 &&
                            Math.Abs(tile.Height - DecoTile.Height) < 0.0001;
            bool sameSize2 = Math.Abs(tile.Width - DecoTile.Height) < 0.0001 &&
                            Math.Abs(tile.Height - DecoTile.Width) < 0.0001;

            if (!sameSize && !sameSize2)
            {
                return false;
            }
            return true;
        }

        public bool ColorCompatible
        {
            get
            {
                return m_colorCompatible;
            }
            set
            {
                m_colorCompatible = value;
            }
        }

        public bool CanBeCut
        {
            get => m_canBeCut; set => m_canBeCut = value;
        }

        /// <summary>
        /// Writes the original tile back only when both the target region and the original tile are
        /// known; otherwise nothing changes.
        /// </summary>
        public void RemoveDecoration()
        {
            if (m_originTile != null && m_tileRegion != null)
            {
                m_tileRegion.Tile = m_originTile;
            }
        }

        /// <summary>
        /// Duplikuje položku.
        /// </summary>
        /// <returns></returns>
        public DecorationTile Clone()
        {
            // MemberwiseClone is shallow: the copy shares DecoTile, the original tile and the
            // target region with this item.
            return (DecorationTile)MemberwiseClone();
        }

        public void RemoveTileRegion()
        {
            m_tileRegion = null;
        }

        protected DecorationTile(SerializationInfo info, StreamingContext context)
        {
            var infoEx = new SerializationInfoEx(info);

            // Entries are first read under plain names; if one is missing, all five are read again
            // under DecorationTile+ prefixed names.
            try
            {
                m_canBeCut = info.GetBoolean("m_canBeCut");
                m_colorCompatible = info.GetBoolean("m_colorCompatible");
                m_dekoTile = (Tile)info.GetValue("m_dekoTile", typeof(Tile));
                m_orientation = (Vector2D)info.GetValue("m_orientation", typeof(Vector2D));
                m_originTile = (Tile)info.GetValue("m_originTile", typeof(Tile));
            }
            catch (SerializationException)
            {
                m_canBeCut = info.GetBoolean("DecorationTile+m_canBeCut");
                m_colorCompatible = info.GetBoolean("DecorationTile+m_colorCompatible");
                m_dekoTile = (Tile)info.GetValue("DecorationTile+m_dekoTile", typeof(Tile));
                m_orientation = (Vector2D)info.GetValue("DecorationTile+m_orientation", typeof(Vector2D));
                m_originTile = (Tile)info.GetValue("DecorationTile+m_originTile", typeof(Tile));
            }

            // Angle and flip mode fall back to 0 when absent.
            m_angle = infoEx.GetValue("m_angle", 0.0);
            m_flipMode = infoEx.GetValue("m_flipMode", 0);

            m_tileRegion = null;
        }

        /// <summary>
        /// Writes the plain key names the constructor tries first; the target region is left out.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_canBeCut", m_canBeCut);
            info.AddValue("m_colorCompatible", m_colorCompatible);
            info.AddValue("m_dekoTile", m_dekoTile);
            info.AddValue("m_orientation", m_orientation);
            info.AddValue("m_originTile", m_originTile);

            info.AddValue("m_angle", m_angle);
            info.AddValue("m_flipMode", m_flipMode);
        }

        /// <summary>
        /// Called by DecorationMap.Apply for every item in the map.
        /// </summary>
        internal abstract void Apply(TiledRegion region);
    }
}
