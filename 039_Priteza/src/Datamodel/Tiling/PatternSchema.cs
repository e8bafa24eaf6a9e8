/*
 * Lays out tiles by a pattern held in a FillManager, whose main group lists pattern elements and
 * their templates, with Tiles holding one tile per main-group element in the same order.
 * DefaultTileSelection picks those tiles from a collection. It removes duplicate sizes, then tries
 * exact size ratios before ratios that allow cutting, and each extra joint width in turn.
 * DoTileRegion resizes the templates to the chosen tiles plus joints, centers the group on the
 * region and asks the manager to fill the region's bounds. It then turns each fill item into a
 * rotated TileRegion. Serialization and deep cloning carry the manager and the joint settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Regions;
using System.Drawing;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Tiling.Patterns;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiling
{
	/// <summary>
	/// Summary description for PatternSchema.
	/// </summary>
	[Serializable]
    public class PatternSchema : TilingSchema
    {
        public PatternSchema() { }
        /// <summary>
        /// Holds the main group, the template list and the MainGroupOrigin elements that the size
        /// checks read; it is assigned here and otherwise only in the deserialization and clone
        /// constructors.
        /// </summary>
        private FillManager m_fillManager = new FillManager();
        public FillManager Manager
        {
            get
            {
                return m_fillManager;
            }
        }

        /// <summary>
        /// True when a main group exists and Tiles has at least one tile per main-group element,
        /// the same condition DoTileRegion needs before it lays anything.
        /// </summary>
        public bool IsCorrect()
        {
            if (Manager != null && this.Manager.MainGroup != null && this.Tiles.Count >= this.Manager.MainGroup.Count)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Check tile size as well as cuting
        /// </summary>
        /// <param name="pElement"></param>
        /// <param name="tile"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool CompartibleTile(PatternElement pElement, Tile tile, int position)
        {
            // Runs the size check with cutting allowed, so a candidate larger than the element
            // needs still passes, and any quarter turn it needs is left in pElement.TileAngle.
            bool result = true;
            result = result && PatternElementAndTileSizeCompartible(pElement, tile, true);
            return result;
        }

        /// <summary>
        /// check tile and element size
        /// </summary>
        /// <param name="pElement"></param>
        /// <param name="tile"></param>
        /// <param name="canCut"></param>
        /// <returns></returns>
        public bool PatternElementAndTileSizeCompartible(PatternElement pElement, Tile tile, bool canCut)
        {
            bool res = false;
            // The angle is reset first, so a failed check leaves the element unrotated and a pass
            // sets a90 only when the swapped comparison matched.
            pElement.TileAngle = default(Angles);
            // nSize is the size of the element's template and pSize the size of the element
            // itself, both read from MainGroupOrigin by index.
            SizeF nSize = Manager.MainGroupOrigin[pElement.Template].UserSize;
            SizeF pSize = Manager.MainGroupOrigin[pElement.ElementIndex].UserSize;
            // Reads the tile already chosen for the template, so Tiles must hold an entry at index
            // Template before this runs.
            Tile utile = (Tile)Tiles[pElement.Template];
            // The candidate's joint plus ExtraJoint is added to both tiles, so the ratios compare
            // tiles together with their joints.
            float extraJoin = tile.JointSize + ExtraJoint;
            float w1 = utile.Width + extraJoin;
            float h1 = utile.Height + extraJoin;
            float w2 = tile.Width + extraJoin;
            float h2 = tile.Height + extraJoin;
            // kx1 and kx2 are the width and height ratios of element to template that the pattern
            // wants, and ky1 and ky2 are the ratios of candidate to template tile it would get.
            // Example: template 2x2 and element 1x2 give kx1 0.5 and kx2 1. A 30x30 template tile,
            // a 15x30 candidate and joint 2 give ky1 = 17/32 = 0.53 and ky2 = 1.
            float kx1 = pSize.Width / nSize.Width;
            float ky1 = w2 / w1;
            float kx2 = pSize.Height / nSize.Height;
            float ky2 = h2 / h1;
            if (canCut)
            {
                // With cutting the candidate may be bigger than the share it fills, so each wanted
                // ratio only has to stay at or below the one it gives; in the example 0.5 <= 0.53
                // and 1 <= 1 pass unrotated. The second test tries the candidate turned a quarter,
                // with width and height swapped.
                if (kx1 <= ky1 && kx2 <= ky2)
                    res = true;
                else if (kx1 <= ky2 && kx2 <= ky1)
                {
                    pElement.TileAngle = Angles.a90;
                    res = true;
                }
            }
            else if(kx1 == ky1 && kx2 == ky2)
                    res = true;
            else if (kx1 == ky2 && kx2 == ky1)
                {
                    pElement.TileAngle = Angles.a90;
                    res = true;
                }
            return res;
        }

        /// <summary>
        /// Accepts a tile whose orientation matches the element's UserSize: square with square,
        /// tall with tall, wide with wide, and tall with wide or wide with tall by setting a
        /// quarter turn. A square element with a non-square tile, or the reverse, fails.
        /// </summary>
        private bool PatternElementAndTileShapeCompartible(PatternElement pElement, Tile tile)
        {
            pElement.TileAngle = default(Angles);
            if (pElement.UserSize.Height == pElement.UserSize.Width && tile.Height == tile.Width)
                return true;
            else if (pElement.UserSize.Height > pElement.UserSize.Width && tile.Height > tile.Width)
                return true;
            else if (pElement.UserSize.Height < pElement.UserSize.Width && tile.Height < tile.Width)
                return true;
            else if (pElement.UserSize.Height > pElement.UserSize.Width && tile.Height < tile.Width)
            {
                pElement.TileAngle = Angles.a90;
                return true;
            }
            else if (pElement.UserSize.Height < pElement.UserSize.Width && tile.Height > tile.Width)
            {
                pElement.TileAngle = Angles.a90;
                return true;
            }
            return false;
        }
        /// <summary>
        /// position indexes MainGroupOrigin. Elements that are their own template are judged by
        /// shape only, and all others by size against their template's tile with cutting allowed.
        /// </summary>
        public bool IsTileCompatible(int position, Tile candidate)
        {
            PatternElement pElement = Manager.MainGroupOrigin[position];
            if (pElement.ElementIndex == pElement.Template)
                return PatternElementAndTileShapeCompartible(pElement, candidate);
            else
                return CompartibleTile(pElement, candidate, position);
        }

        /// <summary>
        /// Returns the index of the first template in the list with the same width and height and a
        /// lower Number, or -1; a template never matches itself, because its Number is not lower
        /// than its own.
        /// </summary>
        private int FindSameTemplate(ArrayList templateList, ElementTemplate template)
        {
            int count = 0;
            foreach(ElementTemplate curT in templateList)
            {
                if (curT.Height == template.Height &&
                    curT.Width == template.Width &&
                    curT.Number < template.Number)
                    return count;
                count++;
            }
            return -1;
        }
        /// <summary>
        /// Returns the index of the first tile with the same width and height, or -1.
        /// </summary>
        private int FindSameTile(TileCollection templateTiles, Tile tile)
        {
            int count = 0;
            foreach(Tile curT in templateTiles)
            {
                if (curT.Height == tile.Height && curT.Width == tile.Width)
                    return count;
                count++;
            }
            return -1;
        }

        #region Default tiles selection methods
        /// <summary>
        /// Choose default for template
        /// </summary>
        /// <param name="availableTiles"></param>
        /// <returns></returns>
        public bool DefaultTileSelection(TileCollection availableTiles)
        {
            Tiles.Clear();
            // A main group of exactly two elements that are both their own templates takes the
            // separate two-template path.
            if (Manager.MainGroup.Count == 2 &&
                ((PatternElement)Manager.MainGroup[0]).ElementIndex == ((PatternElement)Manager.MainGroup[0]).Template &&
                ((PatternElement)Manager.MainGroup[1]).ElementIndex == ((PatternElement)Manager.MainGroup[1]).Template)
                return ChooseDefaultTilesForTwoTemplates(availableTiles);
            //filter tiles
            TileCollection filteredAvailableTiles = new TileCollection();
            // Keeps the first tile of each width and height pair, so later tiles of the same size
            // are never offered; the indexes chosen below refer to this filtered list.
            foreach(Tile curT in availableTiles)
            {
                bool already = false;
                foreach(Tile curFT in filteredAvailableTiles)
                {
                    if (curT.Width == curFT.Width && curT.Height == curFT.Height)
                    {
                        already = true;
                        break;
                    }
                }
                if (!already)
                    filteredAvailableTiles.Add(curT);
            }
            int[] tileIndexes = new int[Manager.MainGroup.Count];
            // Pass 1 requires exact ratios and pass 2 allows cutting, so an exact fit with any
            // extra joint is preferred over any cut fit.
            for (int i = 1; i < 3; i++)
            {
                bool canCutTile = i == 2;
                foreach (int curExtraJoint in m_extraJoints)
                {
                    // Set before each try because the size check reads it; after a success it
                    // keeps the value that worked, which DoTileRegion adds to the joint.
                    ExtraJoint = curExtraJoint;
                    // Resetting to -1 makes ChooseNextPatternElement start its scan at index 0.
                    for (int j = 0; j < tileIndexes.Length; j++)
                        tileIndexes[j] = -1;
                    if (ChooseDefaultTiles(tileIndexes, filteredAvailableTiles, canCutTile))
                    {
                        Tiles.Clear();
                        // Tiles is rebuilt in main-group order, one tile per element.
                        foreach (int curIndex in tileIndexes)
                            Tiles.Add(filteredAvailableTiles[curIndex]);
                        return true;
                    }
                }
            }
            
            return false;		
        }

        /// <summary>
        /// Gives each distinct template size its own tile and reuses that tile for later templates
        /// of equal size. It then hands each main-group element the tile matched to its template.
        /// </summary>
        private bool ChooseDefaultTilesForTwoTemplates(TileCollection availableTiles)
        {
            TileCollection templateTiles = new TileCollection();
            ArrayList templateList = new ArrayList();
            foreach(ElementTemplate curT in Manager.TemplateList)
            {
                templateList.Add(curT);
                // location is -1 for the first template of a size; later ones of that size reuse
                // the tile found for it, if one was found.
                int location = FindSameTemplate(templateList, curT);
                if (location == -1)
                {
                    foreach(Tile curTile in availableTiles)
                    {
                        // curT.Number is passed as the MainGroupOrigin position, and the
                        // FindSameTile test keeps two different template sizes from getting tiles
                        // of the same size.
                        if (IsTileCompatible(curT.Number, curTile) && FindSameTile(templateTiles, curTile) == -1)
                        {
                            templateTiles.Add(curTile);
                            break;
                        }
                    }
                }
                else if (templateTiles.Count > location)
                    templateTiles.Add(templateTiles[location]);
                // Both lists are sorted by height and then by width with the same keys, so the
                // tile and the template at one rank are the pair that the lookup below uses.
                templateTiles.SortByHeight();
                templateList.Sort(new SortTemplatesByHeight());
                templateTiles.SortByWidth();
                templateList.Sort(new SortTemplatesByWidth());
            }
            foreach (PatternElement curP in Manager.MainGroup)
            {
                bool found = false;
                int ind = templateList.IndexOf(Manager.TemplateList[curP.Template]);
                // Template elements take the tile at their template's rank. Other elements, or a
                // template whose rank has no tile, take the first available tile that passes
                // IsTileCompatible.
                if (curP.Template == curP.ElementIndex && templateTiles.Count > ind )
                {
                    Tiles.Add(templateTiles[ind]);
                    found = true;
                }
                else
                    foreach(Tile curTile in availableTiles)
                    {
                        if (IsTileCompatible(curP.ElementIndex, curTile))
                        {
                            Tiles.Add(curTile);
                            found = true;
                            break;
                        }
                    }
                // An element left without a tile ends the selection with false, with the tiles
                // added so far still in Tiles.
                if (!found)
                    return false;
            }
            return true;
        }

        #region Extra Joint
        /// <summary>
        /// Extra joint width added to every tile's own joint, both when sizes are compared and when
        /// templates are resized.
        /// </summary>
        public int ExtraJoint
        {
            get
            {
                return m_extraJoint;
            }
            set
            {
                m_extraJoint = value;
            }
        }
        private int m_extraJoint;
        /// <summary>
        /// The extra joints DefaultTileSelection tries, in this order: none, one wider, then one
        /// narrower.
        /// </summary>
        private static int[] m_extraJoints = new int[] {0, 1, -1};
        #endregion

        /// <summary>
        /// Tries each compatible tile for the first element in turn and matches the other elements
        /// greedily. Returns true at the first complete assignment, and false when the first
        /// element runs out of candidates.
        /// </summary>
        private bool ChooseDefaultTiles(int[] tilesIndexes, TileCollection availableTiles, bool canCut)
        {
            while (ChooseNextPatternElement(tilesIndexes, availableTiles))
            {
                Tiles.Clear();
                // Tiles starts with the first element's tile and grows as each element is matched,
                // because size checks for the other elements read their template's tile from Tiles.
                Tiles.Add(availableTiles[tilesIndexes[0]]);
                bool allFound = true;
                for (int i = 1; i < Manager.MainGroup.Count; i++)
                {
                    PatternElement pElement = Manager.MainGroup[i];
                    bool currRes = true;
                    foreach(Tile currTile in availableTiles)
                    {
                        // Template elements are checked by shape, and other elements first by
                        // exact ratio and then, if cutting is allowed, by the cut test on the same
                        // tile. So the first tile in list order that fits either way wins over a
                        // later exact fit.
                        if (pElement.Template == pElement.ElementIndex ? IsTileCompatible(pElement.ElementIndex, currTile) : PatternElementAndTileSizeCompartible(pElement, currTile, false))
                        {
                            tilesIndexes[i] = availableTiles.IndexOf(currTile);
                            currRes = false;
                            break;
                        }

                        if (canCut && pElement.Template != pElement.ElementIndex)
                            if (PatternElementAndTileSizeCompartible(pElement, currTile, true))
                            {
                                tilesIndexes[i] = availableTiles.IndexOf(currTile);
                                currRes = false;
                                break;
                            }
                    }
                    // One unmatched element abandons this choice for the first element, and the
                    // outer loop tries the next one.
                    if (currRes)
                    {
                        allFound = false;
                        break;
                    }
                    Tiles.Add(availableTiles[tilesIndexes[i]]);
                }
                if (allFound)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Advances tilesIndexes[0] to the next tile after its current value that suits the first
        /// main-group element; returns false when none is left.
        /// </summary>
        private bool ChooseNextPatternElement(int[] tilesIndexes, TileCollection availableTiles)
        {
            PatternElement firstPatternElement = Manager.MainGroup[0];
            for(int i = tilesIndexes[0] + 1; i < availableTiles.Count; ++i)
            {
                Tile currTile = (Tile)availableTiles[i];
                if (IsTileCompatible(firstPatternElement.ElementIndex, currTile))
                {
                    tilesIndexes[0] = i;
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Делает основную работу по заполнению местности
        /// </summary>
        /// <param name="region">область местности</param>
        /// <param name="surface"> рабочая поверхность </param>
        protected override void DoTileRegion(TiledRegion region, Surface surface)
        {
            // A surface set on the region takes precedence over the one passed in.
            if (region.Surface != null)
                surface = region.Surface;
            // Nothing is laid without a main group, or with fewer tiles than main-group elements.
            if (Manager.MainGroup == null || Manager.MainGroup.Count > this.Tiles.Count)
                return;
            // The first tile's joint plus ExtraJoint is used for every template and every item.
            double extraJoint = this.Tiles[0].JointSize + ExtraJoint;
            // Template i is resized to Tiles[i] plus the joint, so template i and Tiles[i] must
            // share an index. Example: a 30x15 tile with joint 2 and ExtraJoint 1 gives a 33x18
            // template.
            for (int i = 0; i < Manager.TemplateList.Count; i++)
            {
                Tile tile = this.Tiles[i];
                SizeF tileSize = new SizeF((float)(tile.Width + extraJoint),(float)(tile.Height + extraJoint));
                Manager.ResizeTemplate(i, tileSize);
            }
            // The group is pulled together, moved to the origin and then centered on the region's
            // bounding box, in that order, before filling.
            Manager.PullGroup();
            //Move to 0,0 point
            Manager.MoveMainGroup(new PointF(0, 0));
            Rectangle2D rect = GetRegionArea(region).GetBounds();
            PointF curPos = new PointF((float)rect.CenterX, (float)rect.CenterY);
            Manager.MoveToCenter(curPos);
            // When CheckMainGroup returns true, the region is left without tiles.
            if (Manager.CheckMainGroup()) return;
            System.Drawing.Rectangle area = new Rectangle((int)rect.MinX, (int)rect.MinY,
                                                                (int)rect.Width, (int)rect.Height);
            // A new Random seeded with Seed is made on each call, so one seed reproduces the same
            // random choices.
            Manager.Rnd = new Random(Seed);
            // The fill area is the region's bounds, with position and size truncated to integers.
            ArrayList fillItems = Manager.Fill(area);
            int k = 0;
            foreach(FillItem curItem in fillItems)
            {
                Tile tile = (Tile)Tiles[curItem.templateIndex];
                if (tile == null) throw new NotSupportedException("Template element not fund in collection");
                Rectangle2D curRect = new Rectangle2D(curItem.rect.X, curItem.rect.Y,
                    curItem.rect.Width, curItem.rect.Height);
                // Enlarging by minus half the joint leaves room for the joint around the laid
                // tile.
                curRect.Enlarge(-extraJoint / 2d);
                PatternElement pElement = Manager.MainGroup[k];
                // k cycles 0, 1, ..., Count-1, 0, so each item takes the TileAngle of the element
                // at its place in that cycle.
                k = ++k % Manager.MainGroup.Count;
                TileRegion tileRegion = new TileRegion(tile, curRect.Center);
                // Angle in radians, counted in quarter turns from the fill item plus the element's
                // TileAngle.
                double angle = Math.PI / 2 * (curItem.angle + (int)pElement.TileAngle);
                // With a surface, a non-square rectangle is negated twice and keeps its sign. A
                // square one on a surface that is not reversed loses a quarter turn and is then
                // negated. Without a surface only non-square rectangles are negated.
                if (surface != null)
                {
                    if (surface.Reversed == false && curRect.Width == curRect.Height)
                        angle -= Math.PI / 2;
                    angle *= -1;
                }
                if(curRect.Width != curRect.Height)
                    angle *= -1;
                tileRegion.Angle = angle;
                tileRegion.SetArea(new Area(curRect));
                region.TileRegions.Add(tileRegion);
            }
            return;
        }
        /// <summary>
        /// The tiles the pattern lays: DoTileRegion lays the element with index i of the main group
        /// with Tiles[i].
        /// </summary>
        public override TileCollection GetUsedTiles()
        {
            TileCollection used = new TileCollection();
            if (Manager.MainGroup == null)
                return used;
            // Taking the smaller count leaves out tiles beyond the main group and does not index
            // past the end of Tiles.
            int count = Math.Min(Manager.MainGroup.Count, Tiles.Count);
            for (int i = 0; i < count; i++)
                used.Add(Tiles[i]);
            return used;
        }

        #region Seed
        /// <summary>
        /// Seed for the Random used during the fill, so a given seed reproduces the same random
        /// choices.
        /// </summary>
        public int Seed
        {
            get
            {
                return m_seed;
            }
            set
            {
                m_seed = value;
            }
        }
        private int m_seed;
        #endregion

        #region Serialization code
        protected PatternSchema(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
            // Restores the extra joint, the extra joints to try and the fill manager written by
            // GetObjectData.
            m_extraJoint = info.GetInt32("m_extraJoint");
            m_extraJoints = (int[])info.GetValue("m_extraJoints", typeof(int[]));
            m_fillManager = (FillManager)info.GetValue("m_fillManager", typeof(FillManager));
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData (info, context);
            info.AddValue("m_extraJoint", m_extraJoint);
            info.AddValue("m_extraJoints", m_extraJoints);
            info.AddValue("m_fillManager", m_fillManager);
        }
        #endregion

        #region DeepCloning
        protected override Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict)
        {
            return new PatternSchema(this, mapDict);
        }

        /// <summary>
        /// The clone copies the seed and the extra joint and deep-copies the fill manager through
        /// mapDict.
        /// </summary>
        private PatternSchema(PatternSchema s, IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict) :
            base(s, mapDict)
        {
            this.m_seed = s.m_seed;
            this.m_extraJoint = s.m_extraJoint;
            this.m_fillManager = (FillManager)DeepCloneable.CopyIfNotNull(s.m_fillManager, mapDict);
        }
        #endregion
    }
}
