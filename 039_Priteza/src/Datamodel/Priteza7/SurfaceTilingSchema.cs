/*
 * Turns imported per-tile records into tile regions on a surface. For each record in the region's
 * list, DoTileRegion decodes its name and looks the tile up in the TilesToPathMap. It projects the
 * record's points onto the container region's surface, closes them into an outline, and adds a
 * TileRegion whose transform GetTransform solves from the first three points and their uv pairs.
 * TilesToPathMap is a path-keyed table of tiles that GetUsedTiles also reads. Serialization writes
 * the three fields by name after the base data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza7.Structures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza7
{
    [Serializable]
    public class SurfaceTilingSchema : TilingSchema, ISerializable
    {
        #region !! Data members !!
        /// <summary>
        /// Source record; DoTileRegion scales its point lists in place for each entry and scales
        /// them back before moving on.
        /// </summary>
        private BEREICH m_region;
        /// <summary>
        /// Its Surface, not the surface argument, is used for every projection in DoTileRegion.
        /// </summary>
        ContainerRegion m_containerReg;
        private TilesToPathMap m_tilesCollection = new TilesToPathMap();
        #endregion

        #region !! SurfaceTilingSchema !!
        /// <summary>
        /// The map given here replaces the empty map created by the field initializer.
        /// </summary>
        public SurfaceTilingSchema(BEREICH reg, ContainerRegion contReg, TilesToPathMap tiles)
        {
            m_region = reg;
            m_containerReg = contReg;
            m_tilesCollection = tiles;
        }
        #endregion

        #region !! TilesCollection !!
        public TilesToPathMap TilesCollection
        {
            get
            {
                return m_tilesCollection;
            }
        }
        #endregion

        /// <summary>
        /// The tiles the imported records refer to, each once.
        /// </summary>
        public override TileCollection GetUsedTiles()
        {
            TileCollection tiles = new TileCollection();
            // DictionaryBase exposes Values only through IDictionary, hence the cast. Null values,
            // which the indexer setter can store, are skipped.
            foreach (Tile tile in ((IDictionary)m_tilesCollection).Values)
            {
                if (tile != null)
                    tiles.AddUnique(tile);
            }
            return tiles;
        }

        #region !! DoTileRegions !!
        protected override void DoTileRegion(Regions.TiledRegion region, Architect.Surface surface)
        {
            global::Priteza.Geom2D.Shapes.GeneralPath gp = null;
            // With a null list the region gets no new tile regions.
            ArrayList points = m_region.fl;
            if (points == null)
                return;
            foreach (FLIESEN1 fRegion in points)
            {
                // The name field is ASCII, padded after a NUL terminator. Everything from the
                // first NUL on is cut, and a field with no NUL is used whole, so the bytes for
                // "ab" followed by two zeros give "ab".
                string fName = System.Text.ASCIIEncoding.ASCII.GetString(fRegion.nam);
                int nf = fName.IndexOf('\0');
                int index = ((nf != -1) ? nf : fName.Length);
                fName = fName.Substring(0, index);
                // A name missing from the map gives a null tile, and the record is still turned
                // into a tile region with it.
                Tile tile = this.TilesCollection.GetByPath(fName);
                ArrayList oldPoints = fRegion.f;
                ArrayList uvCoordinates = fRegion.uv;
                int nPoints = oldPoints.Count;
                // The points are multiplied by 10 before projection. Each changed point is written
                // back into the list, and the loop further down divides them again.
                for (int j = 0; j < nPoints; j++)
                {
                    P3D p = (P3D)oldPoints[j];
                    p.X *= 10;
                    p.Y *= 10;
                    p.Z *= 10;
                    oldPoints[j] = p;
                }
                surface = m_containerReg.Surface;
                // Only the first three points fix the transform. Each record therefore needs at
                // least three points and three uv pairs, or ArrayList indexing throws
                // ArgumentOutOfRangeException.
                Geom3D.Point3D p1 = new global::Priteza.Geom3D.Point3D(((P3D)oldPoints[0]).X, ((P3D)oldPoints[0]).Y, ((P3D)oldPoints[0]).Z);
                Geom3D.Point3D p2 = new global::Priteza.Geom3D.Point3D(((P3D)oldPoints[1]).X, ((P3D)oldPoints[1]).Y, ((P3D)oldPoints[1]).Z);
                Geom3D.Point3D p3 = new global::Priteza.Geom3D.Point3D(((P3D)oldPoints[2]).X, ((P3D)oldPoints[2]).Y, ((P3D)oldPoints[2]).Z);
                Geom2D.Point2D point1 = surface.Project(p1);
                Geom2D.Point2D point2 = surface.Project(p2);
                Geom2D.Point2D point3 = surface.Project(p3);

                AffineTransform at = GetTransform(point1, point2, point3, uvCoordinates);
                // A null transform skips the record; its points are still scaled back below.
                if (at != null)
                {
                    // The outline follows the points in list order from the first and is closed
                    // back to it. Its Area becomes the tile region's area.
                    gp = new global::Priteza.Geom2D.Shapes.GeneralPath();

                    P3D first = (P3D)oldPoints[0];
                    Geom3D.Point3D frist3D = new global::Priteza.Geom3D.Point3D(first.X, first.Y, first.Z);
                    Geom2D.Point2D para2d = surface.Project(frist3D);

                    gp.MoveTo(para2d.X, para2d.Y);
                    for (int i = 1; i < oldPoints.Count; i++)
                    {
                        P3D p = (P3D)oldPoints[i];
                        Geom2D.Point2D npoint = surface.Project(new global::Priteza.Geom3D.Point3D(p.X, p.Y, p.Z));
                        gp.LineTo(npoint.X, npoint.Y);
                    }

                    gp.ClosePath();
                    TileRegion tReg = new TileRegion(tile, at);
                    if (gp != null)
                    {
                        tReg.SetArea(new global::Priteza.Geom2D.Shapes.Area(gp));
                    }

                    region.TileRegions.Add(tReg);
                }

                // Dividing by 10 returns the record's points to their stored scale, so a later
                // call starts from the same values instead of compounding the factor.
                for (int i = 0; i < oldPoints.Count; i++)
                {
                    P3D p = (P3D)oldPoints[i];
                    p.X /= 10;
                    p.Y /= 10;
                    p.Z /= 10;
                    oldPoints[i] = p;
                }
            }
        }

        /// <summary>
        /// Solves, by Cramer's rule, the affine map u = mm00*x + mm01*y + mm02, v = mm10*x + mm11*y
        /// + mm12 that sends p1, p2 and p3 to uvCoords[0], [1] and [2]. Returns null when the three
        /// points are collinear.
        /// </summary>
        private Geom2D.Shapes.AffineTransform GetTransform(Geom2D.Point2D p1, Geom2D.Point2D p2, Geom2D.Point2D p3, ArrayList uvCoords)
        {
            double a = 0.0, b = 0.0, c = 0.0, d = 0.0, e = 0.0, f = 0.0, g = 0.0, h = 0.0, j = 0.0, k = 0.0, l = 0.0, m = 0.0;

            a = p1.X;
            b = p1.Y;
            c = ((pointf)uvCoords[0]).X;
            d = ((pointf)uvCoords[0]).Y;
            e = p2.X;
            f = p2.Y;
            g = ((pointf)uvCoords[1]).X;
            h = ((pointf)uvCoords[1]).Y;
            j = p3.X;
            k = p3.Y;
            l = ((pointf)uvCoords[2]).X;
            m = ((pointf)uvCoords[2]).Y;
            // Twice the signed area of the triangle p1 p2 p3; collinear points give zero and no
            // transform exists.
            double det = e * b - e * k + a * k - a * f + j * f - j * b;
            if (det == 0.0)
                return null;
            // Example: p1 (0,0), p2 (1,0) and p3 (0,1) with uv (0,0), (2,0) and (0,3) give det -1,
            // mm00 2, mm11 3 and every other term 0, so u = 2x and v = 3y.
            double mm01 = (-e * l + e * c + a * l - a * g + j * g - j * c) / det;
            double mm11 = (-e * m + e * d + a * m - a * h + j * h - j * d) / det;
            double mm00 = (b * g - k * g + k * c + f * l - f * c - b * l) / det;
            double mm10 = (b * h - k * h + k * d + f * m - f * d - b * m) / det;
            // The offsets make p1 land exactly on its uv pair (c, d).
            double mm02 = c - mm00 * a - mm01 * b;
            double mm12 = d - mm10 * a - mm11 * b;

            // Arguments go as the x column (mm00, mm10), then the y column (mm01, mm11), then the
            // offsets.
            return new AffineTransform(mm00, mm10, mm01, mm11, mm02, mm12);
        }
        #endregion

        #region Serialization code
        /// <summary>
        /// Reads back the names GetObjectData writes. SerializationInfo.GetValue throws
        /// SerializationException if one is absent, so renaming a key breaks reading earlier data.
        /// </summary>
        protected SurfaceTilingSchema(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_region = (BEREICH)info.GetValue("m_region", typeof(BEREICH));
            m_containerReg = (ContainerRegion)info.GetValue("m_containerReg", typeof(ContainerRegion));
            m_tilesCollection = (TilesToPathMap)info.GetValue("m_tilesCollection", typeof(TilesToPathMap));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_region", m_region);
            info.AddValue("m_containerReg", m_containerReg);
            info.AddValue("m_tilesCollection", m_tilesCollection);
        }
        #endregion !! Serialization code !!

        #region Clonning code
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new SurfaceTilingSchema(this, mapDict);
        }

        private SurfaceTilingSchema(SurfaceTilingSchema s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
        }
        #endregion !! Clonning code !!
    }

    /// <summary>
    /// Hashtable keyed by path string with Tile values; a null path makes Hashtable throw
    /// ArgumentNullException.
    /// </summary>
    [Serializable]
    public class TilesToPathMap : DictionaryBase
    {
        public TilesToPathMap() { }
        /// <summary>
        /// The getter returns null for a missing path. The setter overwrites an existing entry,
        /// unlike Add.
        /// </summary>
        public Tile this[string path]
        {
            get
            {
                return InnerHashtable[path] as Tile;
            }
            set { InnerHashtable[path] = value; }
        }

        #region Specific Methods
        /// <summary>
        /// Null tiles are ignored and the first tile added for a path is kept; later adds for that
        /// path do nothing.
        /// </summary>
        public void Add(string path, Tile tile)
        {
            if (tile == null)
                return;

            if (!InnerHashtable.Contains(path))
                InnerHashtable.Add(path, tile);
        }

        public bool Contains(string pathToTile)
        {
            return InnerHashtable.Contains(pathToTile);
        }

        #endregion

        #region Base Methods
        /// <summary>
        /// Matches by reference and stops at the first hit. A tile stored under two paths therefore
        /// loses only one entry, chosen by Hashtable enumeration order.
        /// </summary>
        public void Remove(Tile value)
        {
            if (value == null)
                return;
            object key = null;
            foreach (DictionaryEntry entry in InnerHashtable)
            {
                if (ReferenceEquals(entry.Value, value))
                {
                    key = entry.Key;
                    break;
                }
            }
            if (key != null)
                InnerHashtable.Remove(key);
        }
        #endregion

        #region Specific Queries
        public Tile GetByPath(string path)
        {
            if (InnerHashtable.Contains(path))
                return InnerHashtable[path] as Tile;
            else
                return null;
        }
        #endregion //Query methods
    }
}
namespace Priteza.Datamodel.Priteza7.Structures
{
    // Teilstruktur
    [Serializable]
    public class OBJEKTPARENT
    {
        // Parent Type ID (Decke, Boden, ...)
        public byte[] szObjektTyp;
        // Parent VariationID
        public byte[] szObjektID;
    }


    [Serializable]
    public class OBJEKTVARIANTEN
    {
        // Teil Variation ID
        public byte[] szMerkmalsID;
        // Teil Datei Version
        public byte[] szVersion;
        // Variante Code
        public byte[] szCode;
        public OBJEKTVARIANTEN() { }
    }

    [Serializable]
    public class VARIANTENDATEN
    {
        // HersteillerID
        public byte[] szHerstellerID;
        // Parent Type ID (Decke, Boden, ...)
        public byte[] szObjektTyp;
        // Parent Variation ID
        public byte[] szObjektID;
        // Byte-Grze des Datensatzes
        public int nObjektDatenSize;
        // Byte-Grosse der Eltern (Deckenreferenzen)
        public int nObjektParentSize;
        // Liste je VariantenListe (Fenstervariante, Deckenversion)
        public ArrayList objVar;
        // Liste alle Parents
        public ArrayList objPar;
    }
}
