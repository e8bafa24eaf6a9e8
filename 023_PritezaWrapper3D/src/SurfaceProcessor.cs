/*
 * Turns the regions of one room surface into 3D WrapperObjects: tile faces, tile sides and
 * profiled tiles, the joint layer under the tiles, thick textured layers, and flat strips for edge
 * and connection regions. ProcessSurface walks the surface's region hierarchy and sends each
 * region to an overload chosen by region type. Tiled regions are cut into tiles, and on curved
 * surfaces also into surface parts, and each tile is built by the surface's tile generation mode
 * before one joint object is added for the whole region. Chamfered tiles get a generated normal
 * map kept in a static cache that all instances share until ClearCache. While an interlocking
 * region is processed, a per-instance list of tile centers is filled before its tiles and emptied
 * after them, so calls for different regions must not interleave on one instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Region = Priteza.Datamodel.Regions.Region;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Wrapper3D
{
    /// <summary>
    /// Holds its build options in instance fields, but the chamfer normal map cache and the
    /// SkipRegions switch are static, so they affect every instance at once.
    /// </summary>
    public sealed class SurfaceProcessor
    {
        /// <summary>
        /// Material parameter name that records the chamfer amount for which a tile material's
        /// normal map was made, so a matching map is not built again.
        /// </summary>
        public const string TILE_CHAMFER_MATERIAL_PARAMETER = "intr_tile_chamfer_value";

        /// <summary>
        /// Static cache of generated chamfer normal maps, keyed by tile ID plus the bump map's
        /// export file name; ClearCache is the only place in this class that empties it.
        /// </summary>
        private static Dictionary<string, ITextureSource> chamferNormalMaps = new Dictionary<string, ITextureSource>();

        /// <summary>
        /// Base mode for building tile geometry; GetTileGenerationMode may change it per surface,
        /// and MoveTileToFloor reads this base value directly.
        /// </summary>
        private TileGenerationMode tilerGenerationMode;

        public TileGenerationMode TileGenerationMode
        {
            get { return tilerGenerationMode; }
            set { tilerGenerationMode = value; }
        }

        /// <summary>
        /// When true, each flat tile face and each flat textured region object is tessellated with
        /// the user's 3D tessellation setting before it is added.
        /// </summary>
        private bool useTessellation;

        public bool UseTessellation
        {
            get { return useTessellation; }
            set { useTessellation = value; }
        }

        private bool bakeTransparentTexturesWithJoints = true;

        public bool BakeTransparentTexturesWithJoints
        {
            get { return bakeTransparentTexturesWithJoints; }
            set { bakeTransparentTexturesWithJoints = value; }
        }

        /// <summary>
        /// A nonzero value replaces the computed tile thickness in CalculateBackedTileThickness;
        /// zero means compute it from the joint settings and tile.
        /// </summary>
        private float tileThicknessOverride;

        public float TileThicknessOverride
        {
            get { return tileThicknessOverride; }
            set { tileThicknessOverride = value; }
        }

        /// <summary>
        /// Static, so setting it makes ProcessSurface return at once for every instance, and no
        /// region objects are produced.
        /// </summary>
        private static bool skipRegions = false;

        public static bool SkipRegions
        {
            get { return skipRegions; }
            set { skipRegions = value; }
        }

        /// <summary>
        /// Read only when a skirting region is bumped; it starts as NaN and feeds the extrusion
        /// thickness of that branch.
        /// </summary>
        private double floorJointThickness = double.NaN;
        /// <summary>
        /// Filled by GetInterlockingTileCenter for an interlocking region and cleared after its
        /// tiles are built; ProcessThinTileRegion only checks whether it is non-empty to decide on
        /// the interlocking shift.
        /// </summary>
        private List<TileCenterForInterlockingTiles> interlockingTileCenterCoords = new List<TileCenterForInterlockingTiles>();

        /// <summary>
        /// Pairs a tile's center with its position in the tiling grid, the position cut to int by
        /// the caller.
        /// </summary>
        private class TileCenterForInterlockingTiles
        {
            int tilePositionX;
            public int TilePositionX
            {
                get { return tilePositionX; }
                set { tilePositionX = value; }
            }
            int tilePositionY;
            public int TilePositionY
            {
                get { return tilePositionY; }
                set { tilePositionY = value; }
            }
            Point2D tileCenterPoint;
            public Point2D TileCenter
            {
                get { return tileCenterPoint; }
                set { tileCenterPoint = value; }
            }
        }

        /// <summary>
        /// Starts in thin mode, so by default only the flat top face of each tile is built.
        /// </summary>
        public SurfaceProcessor()
        {
            TileGenerationMode = TileGenerationMode.Thin;
        }

        /// <summary>
        /// Returns at once when the static skip switch is on. Regions of any type other than the
        /// four tested are passed over without output.
        /// </summary>
        public void ProcessSurface(Surface surface, WrapperObjectCollection objects)
        {
            if (skipRegions) return;
            // The main region is cast to ContainerRegion; RegionsInHiererhy supplies the nested
            // regions in the order they are processed.
            foreach (Region region in (surface.MainRegion as ContainerRegion).RegionsInHiererhy)
            {
                // A region that matches more than one type goes only to the first matching branch,
                // in the order tiled, textured, connection, edge.
                if (region is TiledRegion)
                    ProcessRegion(surface, region as TiledRegion, objects);
                else if (region is TexturedRegion)
                    ProcessRegion(surface, region as TexturedRegion, objects);
                else if (region is ConnectionRegion)
                    ProcessRegion(surface, region as ConnectionRegion, objects);
                else if (region is EdgeRegion)
                    ProcessRegion(surface, region as EdgeRegion, objects);
            }
        }

        /// <summary>
        /// Order matters: the interlocking center list is filled before the tiles are built,
        /// because the thin-tile code reads it, and cleared afterwards so the next region does not
        /// inherit the shift; the joint object is added after all tiles.
        /// </summary>
        private void ProcessRegion(Surface surface, TiledRegion region, WrapperObjectCollection objects)
        {
            if (IsInterlockingModule(region))
            {
                // Get distinct x and y positions from tile positions.
                interlockingTileCenterCoords = GetInterlockingTileCenter(region);
            }

            // Surfaces that are neither plane nor curved produce no tile objects, but the joint
            // object below is still built for them.
            PlaneSurface planeSrf = surface as PlaneSurface;
            if (planeSrf != null)
            {
                ProcessRegion(planeSrf, region, objects);
            }
            else
            {
                CurvedSurface curvedSrf = surface as CurvedSurface;
                if (curvedSrf != null)
                {
                    ProcessRegion(curvedSrf, region, objects);
                }
            }

            // Emptying the list here keeps it non-empty only while an interlocking region's tiles
            // are being built.
            interlockingTileCenterCoords?.Clear();

            // Adds a single joint object that covers the whole tiled region, under or between the
            // tiles.
            ProcessTiledRegionJointSize(surface, region, objects);
        }

        /// <summary>
        /// Every tile of the region uses the same surface plane; the tile builders clone it before
        /// shifting, so this shared plane stays unchanged.
        /// </summary>
        private void ProcessRegion(PlaneSurface planeSurface, TiledRegion region, WrapperObjectCollection objects)
        {
            Plane regionPlane = planeSurface.Plane;

            // The material bake cache lives only for this region, so baked materials are not
            // reused across regions.
            Dictionary<string, Material> backedMaterials = new Dictionary<string, Material>();
            foreach (TileRegion tileRegion in region.TileRegions) {
                ProcessRegion(planeSurface, tileRegion, tileRegion.Area, regionPlane, objects, backedMaterials, chamferNormalMaps);
            }
        }

        /// <summary>
        /// Determine if tile has Interlocking module from tiling schema.
        /// </summary>
        /// <param name="tileRegion">TiledRegion</param>
        /// <returns>Does the tiling schema contain Interlocking module</returns>
        private bool IsInterlockingModule(TiledRegion tileRegion)
        {
            bool tilingWithInterlockingModule = false;
            // Only module schemas can be interlocking; for any other schema the result is false.
            if (tileRegion.TilingSchema is ModuleSchema moduleTilingSchema)
            {
                if (moduleTilingSchema.TileModule.CheckInterlocking())
                    tilingWithInterlockingModule = true;
            }

            return tilingWithInterlockingModule;
        }

        /// <summary>
        /// Get all distinct tile center from module tiling schema tiles collection.
        /// </summary>
        /// <param name="tileRegion">TiledRegion</param>
        /// <returns>collection of TileCenter</returns>
        private List<TileCenterForInterlockingTiles> GetInterlockingTileCenter(TiledRegion tileRegion)
        {
            List <TileCenterForInterlockingTiles> tileCenterDataWithRowCols = new List<TileCenterForInterlockingTiles>();

            foreach (TileRegion tregion in tileRegion.TileRegions)
            {
                TileCenterForInterlockingTiles tileCenterData = new TileCenterForInterlockingTiles();

                tileCenterData.TileCenter = new Point2D(tregion.TileCenter.X, tregion.TileCenter.Y);
                tileCenterData.TilePositionX = (int)tregion.TilePositionX;
                tileCenterData.TilePositionY = (int)tregion.TilePositionY;

                tileCenterDataWithRowCols.Add(tileCenterData);
            }

            // An empty list is returned as is, since Min below would throw on no elements.
            if (tileCenterDataWithRowCols.Count == 0)
                return tileCenterDataWithRowCols;

            // Find the lowest values to check for negative and normalize. tile centers.
            // We want to ensure that the lowest values are no less than 0.0.
            double minXCord = tileCenterDataWithRowCols.Min(x => x.TileCenter.X);
            double minYCord = tileCenterDataWithRowCols.Min(x => x.TileCenter.Y);

            // First pass shifts both axes by the absolute minimum when either is negative, and the
            // second pass then moves the minimum to zero. Example: centers x -5 and 10, y 3 and 7:
            // the first pass adds 5 to x and 3 to y, giving x 0 and 15, y 6 and 10; the second
            // subtracts minY 6, giving y 0 and 4.
            if (minXCord < 0 || minYCord < 0 )
            {
                foreach (TileCenterForInterlockingTiles center in tileCenterDataWithRowCols)
                    center.TileCenter = new Point2D(center.TileCenter.X + Math.Abs(minXCord), center.TileCenter.Y + Math.Abs(minYCord));
            }

            // Move the lowest values to 0.0.
            minXCord = tileCenterDataWithRowCols.Min(x => x.TileCenter.X);
            minYCord = tileCenterDataWithRowCols.Min(x => x.TileCenter.Y);

            // Only runs when a minimum is still above zero, so already normalised centers are left
            // as they are.
            if (minXCord > 0 ||  minYCord > 0)
            {
                foreach (TileCenterForInterlockingTiles center in tileCenterDataWithRowCols)
                    center.TileCenter = new Point2D(center.TileCenter.X - minXCord, center.TileCenter.Y - minYCord);
            }

            return tileCenterDataWithRowCols;
        }

        /// <summary>
        /// Removes from the texture loader caches those cached maps whose export name ends in
        /// ".normal", which is the suffix AssignNormalMapWithRoundChamferForTile gives them, and
        /// then empties the static cache for all instances.
        /// </summary>
        public void ClearCache()
        {
            foreach (KeyValuePair<string, ITextureSource> pair in chamferNormalMaps)
                if (pair.Value is MemoryTextureSource normalMap)
                    if (normalMap.GetPreferredExportFilename().EndsWith(".normal")) 
                        Priteza.Framework.Get.MaterialsManager.TextureImageLoader.RemoveFromCaches(normalMap);
            
            chamferNormalMaps.Clear();
        }

        /// <summary>
        /// Unrolls the curved surface into consecutive parts along X and builds each tile piece on
        /// the plane of the part it falls in.
        /// </summary>
        private void ProcessRegion(CurvedSurface curvedSurface, TiledRegion region, WrapperObjectCollection objects)
        {
            double start = 0;
            Rectangle2D bounds = region.Area.GetBounds();
            Dictionary<string, Material> backedMaterials = new Dictionary<string, Material>();
            foreach (CurvedSurfacePart curvedSurfacePart in curvedSurface.Parts)
            {
                // Each part covers the strip from start to start plus its real length, over the
                // full height of the region bounds. Example: parts of length 100 and 50 give the
                // strips x 0..100 and x 100..150.
                Area partArea = new Area(start - 0, bounds.Y, curvedSurfacePart.RealLength + 0, bounds.Height);
                // The plane is computed at the part's running start offset, so tiles on different
                // parts sit on different planes.
                Plane partPlane = curvedSurfacePart.CalculatePlane(curvedSurface, start);

                foreach (TileRegion tileRegion in region.TileRegions)
                {
                    // Cloned so that intersecting with the tile does not shrink the part area used
                    // by the next tile.
                    Area clippedPartArea = partArea.Clone();
                    clippedPartArea.Intersect(tileRegion.Area);
                    if (clippedPartArea.IsEmpty()) continue;
                    // Tile pieces with an area under 0.01 are skipped, so thin slivers at part
                    // borders produce no geometry.
                    if (clippedPartArea.CalculateArea() < 0.01) continue;
                    ProcessRegion(curvedSurface, tileRegion, clippedPartArea, partPlane, objects, backedMaterials, chamferNormalMaps);
                }

                // Advancing start by the part length keeps the next part's strip and plane right
                // after this one.
                start += curvedSurfacePart.RealLength;
            }
        }

        /// <summary>
        /// A surface without a construction uses the instance mode as is.
        /// </summary>
        private TileGenerationMode GetTileGenerationMode(Surface surface)
        {
            if (surface?.Construction == null)
                return TileGenerationMode;

            TileGenerationMode tileGenerationMode = TileGenerationMode;
            // For murals with 3D tiles turned off, the Extruded flag is cleared and Thin is set.
            // Example: a base mode of Extruded becomes Thin.
            if (surface.Construction is Mural mural && mural.Disable3DTilesForMurals)
            {
                tileGenerationMode &= ~TileGenerationMode.Extruded;
                tileGenerationMode |= TileGenerationMode.Thin;
            }

            return tileGenerationMode;
        }

        /// <summary>
        /// Creates WrapperObject for FilledRegion on surface with involved joints.
        /// </summary>
        /// <param name="surface">Surface.</param>
        /// <param name="region">Tiles.</param>
        /// <param name="objects">WrapperObjectCollection.</param>
        private void ProcessTiledRegionJointSize(Surface surface, TiledRegion region, WrapperObjectCollection objects)
        {
            // Any chamfered tile switches the thickness deduction below from the joint depth to
            // the tile border value.
            bool hasChamferedTile = region.TileRegions.Any(r => r.Tile.ChamferAmount > 0);

            TileGenerationMode tileGenerationMode = GetTileGenerationMode(surface);

            bool isSkirting = region is SkirtingRegion;
            // A bump on skirting needs the surface mode to share a flag with BumpedOrExtruded.
            bool skirtingBump = isSkirting && (tileGenerationMode & TileGenerationMode.BumpedOrExtruded) != 0;

            double extrusionThickness = 0;
            // Extrusion thickness is worked out only when the surface mode has the Extruded flag;
            // otherwise the joint object is flat.
            if ((tileGenerationMode & TileGenerationMode.Extruded) != 0)
            {
                // Finds the thinnest tile in the region; it stays at double.MaxValue when the
                // region has no tiles.
                double minThickness = double.MaxValue;
                foreach (TileRegion tRegion in region.TileRegions)
                {
                    double thickness = tRegion.Tile.Thickness;
                    if (thickness < minThickness)
                        minThickness = thickness;
                }

                // No tiles means no extrusion.
                if (Math.Abs(minThickness - double.MaxValue) < 1e-5)
                    extrusionThickness = 0;
                else
                {
                    double tileBorder = 0.10000000149011612;
                    double thick = region.JointSettings.JointDepth;

                    // Under this rendering mode the border and joint depth are both fixed at 1.
                    if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.RenderingMode == PritezaRenderingMode.Disney)
                    {
                        tileBorder = 1;
                        thick = 1;
                    }

                    // Joint height is the connection layer plus the thinnest tile, minus the joint
                    // depth or, with chamfered tiles, the tile border. Example: connection layer
                    // 5, thinnest tile 10, joint depth 2 and no chamfer give 13.
                    extrusionThickness = region.JointSettings.ConnectionLayerThickness + minThickness - (hasChamferedTile ? tileBorder : thick);
                }

                // A negative result, where the depth is larger than the layer plus tile, is
                // clamped to zero.
                if (extrusionThickness < 0)
                    extrusionThickness = 0;
            }

            // For bumped skirting this replaces any value computed above and uses
            // floorJointThickness in place of the tile thickness.
            if (skirtingBump)
            {
                double thick = region.JointSettings.JointDepth;

                if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.RenderingMode == PritezaRenderingMode.Disney)
                    thick = 1;

                extrusionThickness = region.JointSettings.ConnectionLayerThickness + floorJointThickness - thick;
            }

            // Skirting regions get no joint object; only other tiled regions add one.
            if (!isSkirting)
            {
                WrapperObject wobj = WrapperObject.BuildRegionOnSurface(region, surface, false, extrusionThickness, region.UVTransform);
                wobj.Material = region.JointSettings.Material;
                wobj.AssociatedObject = region;
                objects.Add(wobj);
            }
        }

        #region Plane surface

        /// <summary>
        /// Caches baked materials by tile ID plus the hash of the joint material, so tiles that
        /// share both reuse one baked material; the new material is stored on the tile region only
        /// when it is first baked.
        /// </summary>
        private Material ProcessMaterial(TileRegion tileRegion, Dictionary<string, Material> backedMaterials)
        {
            Material material;
            string key = tileRegion.Tile.TileID.ToString() + tileRegion.TiledRegion.JointSettings.Material.GetHashCode();
            if (backedMaterials.ContainsKey(key))
                material = backedMaterials[key];
            else
            {
                material = ProcessMaterial(tileRegion);
                backedMaterials.Add(key, material);
                tileRegion.Material = material;
            }

            return material;
        }

        /// <summary>
        /// Tiles without an advanced material keep their current material. Otherwise the advanced
        /// diffuse map is drawn over a fill in the joint material's diffuse color, so transparent
        /// parts of the texture show the joint color, and the result is stored as an in-memory
        /// JPEG.
        /// </summary>
        private Material ProcessMaterial(TileRegion tileRegion)
        {
            Material tileModuleMaterial = tileRegion.Tile.AdvancedMaterial;
            if (tileModuleMaterial == null)
                return tileRegion.Material;

            // The decoded texture stream is wrapped in a Bitmap that the using block disposes.
            using (Bitmap bm = new Bitmap(Priteza.Datamodel.ExternalManagment.ExternalManagers.TextureImageLoader.GetDecodedTextureStream(tileModuleMaterial.DiffuseMap, true, true)))
            {
                // Copying into a new bitmap with the source resolution gives a drawable surface of
                // the same size and DPI.
                Bitmap bakedBitmap = new Bitmap(bm);
                bakedBitmap.SetResolution(bm.HorizontalResolution, bm.VerticalResolution);
                Graphics gs = Graphics.FromImage(bakedBitmap);
                // Clearing to the joint color before drawing fills whatever the texture leaves
                // transparent.
                gs.Clear(tileRegion.TiledRegion.JointSettings.Material.Diffuse);
                gs.DrawImageUnscaled(bm, 0, 0);

                // Works on a copy so the tile region's own material is not modified.
                Material newMaterial = tileRegion.Material.Copy();
                MemoryStream stream = new MemoryStream();
                bakedBitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                stream.Position = 0;
                // The texture is named from the stream's hash code plus ".jpg" and is read from
                // the start of the stream, which the Position reset above ensures.
                newMaterial.DiffuseMap = new MemoryTextureSource(stream, stream.GetHashCode() + ".jpg");

                return newMaterial;
            }
        }

        /// <summary>
        /// Chooses what to build for one tile from the surface's generation mode. A mode value that
        /// matches none of the cases builds nothing for the tile.
        /// </summary>
        private void ProcessRegion(Surface surface, TileRegion tileRegion, Area tileArea, Plane plane, WrapperObjectCollection objects, Dictionary<string, Material> backedMaterials, Dictionary<string, ITextureSource> chamferNormalMaps)
        {
            switch (GetTileGenerationMode(surface))
            {
                case TileGenerationMode.Thin:
                    ProcessThinTileRegion(tileRegion, tileArea, plane, objects, backedMaterials, chamferNormalMaps);
                    break;
                case TileGenerationMode.ThinWithSides:
                    // The sides reuse the thickness the top face was shifted by, so the sides and
                    // the top meet.
                    double thickness = ProcessThinTileRegion(tileRegion, tileArea, plane, objects, backedMaterials, chamferNormalMaps);

                    ProcessTileRegionSides(tileRegion, tileArea, plane, objects, thickness);
                    break;
                // Extruded tiles get sides from the full tile thickness and then the top face.
                case TileGenerationMode.Extruded:
                    ProcessTileRegionSides(tileRegion, tileArea, plane, objects);
                    ProcessThinTileRegion(tileRegion, tileArea, plane, objects, backedMaterials, chamferNormalMaps);
                    break;
                case TileGenerationMode.BumpedOrExtruded:
                    // Tiles with no 3D profile fall back to the extruded build; profiled tiles are
                    // built by extruding their profile.
                    if (tileRegion.Tile.Profile3DArea == null)
                    {
                        ProcessTileRegionSides(tileRegion, tileArea, plane, objects);
                        ProcessThinTileRegion(tileRegion, tileArea, plane, objects, backedMaterials, chamferNormalMaps);
                    }
                    else
                        ProcessRegion(surface, tileRegion, tileArea, plane, objects);
                    break;
                case TileGenerationMode.BumpedOrThin:
                    if (tileRegion.Tile.Profile3DArea == null)
                        ProcessThinTileRegion(tileRegion, tileArea, plane, objects, backedMaterials, chamferNormalMaps);
                    else
                        ProcessRegion(surface, tileRegion, tileArea, plane, objects);
                    break;
                // Only profiled tiles are built in this mode; flat tiles produce nothing.
                case TileGenerationMode.Bumped:
                    if (tileRegion.Tile.Profile3DArea != null)
                        ProcessRegion(surface, tileRegion, tileArea, plane, objects);
                    break;
            }
        }

        /// <summary>
        /// Builds the flat top face of one tile on a clone of the plane shifted by the tile
        /// thickness, adds a chamfer normal map when the tile is chamfered, and returns the
        /// thickness used so the caller can build matching sides.
        /// </summary>
        private double ProcessThinTileRegion(TileRegion tileRegion, Area tileArea, Plane plane, WrapperObjectCollection objects, Dictionary<string, Material> backedMaterials, Dictionary<string, ITextureSource> chamferNormalMaps)
        {
            // The plane is passed by ref and replaced by a shifted clone, so the caller's plane
            // object is untouched.
            double thickness = CalculateBackedTileThickness(tileRegion, ref plane);

            // Interlocking tiles are raised by an amount that grows with the tile center's
            // position, so overlapping edges stack instead of z-fighting.
            if (interlockingTileCenterCoords.Count > 0)
            {
                ModuleSchema moduleTilingSchema = tileRegion.TiledRegion.TilingSchema as ModuleSchema;

                // Offset position of the overlapping edges tile.
                Rectangle2D recBound = tileRegion.TiledRegion.Area.GetBounds();
                // The far edges of the region bounds are used as divisors; a value near zero falls
                // back to the bounds size to avoid dividing by zero.
                double maxYCord = recBound.Height + recBound.MinY;
                if (Math.Abs(maxYCord) < 1e-06)
                    maxYCord = recBound.Height;

                double maxXCord = recBound.Width + recBound.MinX;
                if (Math.Abs(maxXCord) < 1e-06)
                    maxXCord = recBound.Width;
                
                // The first module tile's thickness scales the shift; 1 is used when the schema or
                // its first tile is null.
                float tileThickness = moduleTilingSchema?.Tiles[0]?.Thickness ?? 1;
                // Example: center (50, 100) in bounds from 0 with width 200 and height 400 gives
                // (0.25 + 0.25) / 2 = 0.25; with tile thickness 10 the shift is 0.25 * 10 / 2.5 =
                // 1.
                double p = (Math.Abs(tileRegion.TileCenter.X/maxXCord + tileRegion.TileCenter.Y/maxYCord) / 2) * tileThickness / 2.5;

                plane.Shift(p);
            }

            // The face is built on the shifted plane and mapped with the tile's UV transform.
            WrapperObject wrapperObject = WrapperObject.BuildArea(tileArea, tileRegion.UVTransform, plane, tileRegion.Surface);
            if (UseTessellation)
                wrapperObject.Tessellate(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.Tessellation3D);
            wrapperObject.Material = tileRegion.Material;

            // Turning off planar reflection on a glass tile changes the tile region's material
            // itself, so every object using it is affected.
            if (tileRegion.Tile.GetTileType() == TileTypes.Glass)
                tileRegion.Material.SetParameter("PlanarReflection", false);

            // A normal map is only reused from the material when the stored chamfer parameter
            // equals this tile's chamfer within 1e-5 and a normal map is present; a wrong cast
            // throws if the parameter holds another type.
            bool chamferNormalMapExists = wrapperObject.Material.Parameters.Contains(TILE_CHAMFER_MATERIAL_PARAMETER) && Math.Abs(((MaterialFloat)wrapperObject.Material.Parameters[TILE_CHAMFER_MATERIAL_PARAMETER]).ValueFloat - tileRegion.Tile.ChamferAmount) < 1e-5 && wrapperObject.Material.NormalMap != null;

            if (!chamferNormalMapExists && tileRegion.Tile.ChamferAmount > 0)
            {
                // Tiles with the same ID and bump map share one cached normal map; a missing bump
                // map adds nothing to the key.
                string key = tileRegion.Tile.TileID + tileRegion.Material.BumpMap?.GetPreferredExportFilename();

                if (chamferNormalMaps.ContainsKey(key))
                {
                    wrapperObject.Material.NormalMap = chamferNormalMaps[key];
                }
                else
                {
                    TimeProfiler.Start("Calculating chamfer normal map, tile: " + tileRegion.Tile.OrderNumber + " [ " + tileRegion.Tile.TileID + " ] ");
                    ApplyRoundChamferToMaterial(wrapperObject.Material, tileRegion.Tile.ChamferAmount, tileRegion.Tile.Width, tileRegion.Tile.Height, tileRegion.Tile.GetCustomShape());
                    TimeProfiler.End();

                    // Records the chamfer amount on the advanced material as well, in the same
                    // parameter the reuse check reads.
                    if (tileRegion.Tile.AdvancedMaterial != null)
                    {
                        tileRegion.Tile.AdvancedMaterial.Parameters[TILE_CHAMFER_MATERIAL_PARAMETER] = new MaterialFloat((float)tileRegion.Tile.ChamferAmount);
                    }

                    // The generated map is cached even when it is null, because generation failed.
                    chamferNormalMaps.Add(key, wrapperObject.Material.NormalMap);
                }
            }

            wrapperObject.AssociatedObject = tileRegion;
            objects.Add(wrapperObject);

            return thickness;
        }

        /// <summary>
        /// Works out how far the tile face lies above the surface: the override if set, otherwise
        /// the joint depth, or for extruded modes the tile thickness plus the connection layer,
        /// plus CalculateThickness2 for tiles without a 3D profile.
        /// </summary>
        private double CalculateBackedTileThickness(TileRegion tileRegion, ref Plane plane)
        {
            // Exactly zero means no override; any other value, negative included, is used as is.
            double thickness = TileThicknessOverride;
            if (thickness.Equals(0))
            {
                thickness = (double)tileRegion.TiledRegion?.JointSettings?.JointDepth;

                // This rendering mode forces a depth of 1, but an extruded mode below still
                // overrides it.
                if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.RenderingMode == PritezaRenderingMode.Disney)
                    thickness = 1;

                // Apply extrussion if any
                if ((GetTileGenerationMode(tileRegion?.Surface) & TileGenerationMode.Extruded) != 0)
                {
                    // Example: tile thickness 8 and connection layer 3 give 11 before any
                    // CalculateThickness2 addition.
                    thickness = tileRegion.Tile.Thickness + tileRegion.TiledRegion.JointSettings.ConnectionLayerThickness;
                    if (tileRegion.Tile.Profile3D == null)
                        thickness += tileRegion.Tile.CalculateThickness2();
                }
            }

            // Cloning before Shift keeps the shared region or part plane unchanged for the
            // following tiles.
            plane = plane.Clone();
            plane.Shift(thickness);

            return thickness;
        }

        /// <summary>
        /// Generates the chamfer normal map into the material and then sets a fixed balance
        /// parameter on it.
        /// </summary>
        private static void ApplyRoundChamferToMaterial(Material material, double chamfer, double tileWidth, double tileHeight, Area tileArea = null)
        {
            AssignNormalMapWithRoundChamferForTile(material, tileWidth, tileHeight, chamfer, tileArea);
            material.SetParameter("hl_vs_refl_balance", 1.0f);
        }

        /// <summary>
        /// Builds a normal map for a rounded tile chamfer and, when the material has a bump or
        /// displacement map, blends it with a normal map derived from that. The result is stored on
        /// the material as an in-memory PNG named after the diffuse map with ".normal" appended.
        /// </summary>
        private static void AssignNormalMapWithRoundChamferForTile(Material material, double tileWidth, double tileHeight, double chamferAmount, Area tileShape = null)
        {
            Bitmap basicTileNormal = null;
            float pfBumpFactor = 1;
            // The bump map is preferred over the displacement map; the matching factor scales the
            // derived normal map.
            if (material.BumpMap != null || material.DisplacementMap != null)
            {
                Stream stream = null;
                if (material.BumpMap != null)
                {
                    stream = Priteza.Datamodel.ExternalManagment.ExternalManagers.TextureImageLoader.GetDecodedTextureStream(material.BumpMap, true, true);
                    pfBumpFactor = material.BumpFactor;
                }
                else if (material.DisplacementMap != null)
                {
                    stream = Priteza.Datamodel.ExternalManagment.ExternalManagers.TextureImageLoader.GetDecodedTextureStream(material.DisplacementMap, true, true);
                    pfBumpFactor = material.DisplacementFactor;
                }

                basicTileNormal = MapsBlender.GenerateNormalFromBumpMap(new Bitmap(stream), pfBumpFactor);
            }

            // Rectangular tiles are drawn at 2 pixels per millimetre and custom shapes at 1, which
            // also halves the chamfer width in pixels.
            double pixelPerMilimeter = tileShape == null ? 2 : 1;

            // Passing the derived normal map's size makes the chamfer map the same size so the two
            // can be blended pixel by pixel.
            Bitmap chamferNormalMap = CreateNormalMapWithRoundChamferForTile(tileWidth, tileHeight, chamferAmount, pixelPerMilimeter, basicTileNormal?.Size, null, tileShape);
            using (var streamOut = new MemoryStream())
            {
                if (chamferNormalMap != null)
                {
                    if (basicTileNormal != null)
                    {
                        TimeProfiler.Start("Blending chamfer normal map with bump map");

                        // The blend step is fed a 32 bpp ARGB copy when the derived map uses
                        // another pixel format.
                        if (basicTileNormal.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                            basicTileNormal = basicTileNormal.Clone(new Rectangle(0, 0, basicTileNormal.Width, basicTileNormal.Height), System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                        // The chamfer amount is cut to int before blending, so a chamfer of 1.8 is
                        // passed as 1.
                        MapsBlender.BlendChamferWithNormalMap(chamferNormalMap, basicTileNormal, BlendMethod.Linear, (int)chamferAmount).Save(streamOut, System.Drawing.Imaging.ImageFormat.Png);
                        TimeProfiler.End();
                    }
                    else
                        chamferNormalMap.Save(streamOut, System.Drawing.Imaging.ImageFormat.Png);
                }

                // Rewound so the texture source reads from the start; when no chamfer map was
                // made, the stream is empty.
                streamOut.Seek(0, SeekOrigin.Begin);

                try
                {
                    // If making the texture source throws, the error is reported and the material
                    // is left without a normal map instead of failing the build.
                    material.NormalMap = new MemoryTextureSource(streamOut, material.DiffuseMap?.GetPreferredExportFilename() + ".normal", false, "AutoGeneratedNormalMapForTileMaterial");
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("AssignNormalMapWithRoundChamferForTile", "Cannot create MemoryTextureSource", ex, "", true);
                    material.NormalMap = null;
                }
            }
        }

        /// <summary>
        /// Draws a tangent-space normal map for a tile with rounded chamfered borders: the bitmap
        /// is filled with the flat normal color and then, ring by ring inward from each edge, lines
        /// are drawn whose colors tilt the normal toward that edge. It returns null when the bitmap
        /// cannot be created.
        /// </summary>
        public static Bitmap CreateNormalMapWithRoundChamferForTile(double tileWidth, double tileHeight, double chamferAmount, double pixelPerMm = 2.0, Size? definedSize = null, SizeF? dpi = null, Area area = null)
        {
            // A defined size wins over the tile size; otherwise the size is the tile size times
            // pixels per millimetre. Example: a 300 by 150 tile at 2 px/mm gives 600 by 300.
            Size s = definedSize.HasValue ? definedSize.Value : new Size((int)(tileWidth * pixelPerMm), (int)(tileHeight * pixelPerMm));
            // Number of rings to draw. Example: a 2 mm chamfer at 2 px/mm gives 4 rings.
            int lenght = (int)(chamferAmount * pixelPerMm);

            Bitmap normalMap;

            // Bitmap creation throws for zero, negative or too large sizes; such failures are
            // turned into a null result.
            try
            {
                normalMap = new Bitmap(s.Width, s.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                if (dpi.HasValue)
                    normalMap.SetResolution(dpi.Value.Width, dpi.Value.Height);
            }
            catch
            {
                normalMap = null;
            }

            if (normalMap == null)
                return null;

            using (Graphics g = Graphics.FromImage(normalMap))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                int x = 128;
                int r = 255;

                // Color (128, 128, 255) is the flat normal pointing straight out of the tile.
                g.FillRectangle(new SolidBrush(Color.FromArgb(x, x, r)), 0, 0, s.Width, s.Height);

                // Each entry holds an edge segment, the side it faces, and the vectors its two
                // ends move along for each ring.
                var lines = CreateLinesFromArea(area, s);

                for (int i = 0; i < lenght; ++i)
                {
                    // The tilt grows with the ring index. Example: with 4 rings the first ring
                    // uses sin(0.25), about 0.247, so x times tilt is about 31.
                    double angle = Math.Sin((i + 1) / (float)lenght);

                    // Each side shifts a different channel away from 128 and raises blue. Example:
                    // for tilt 0.247 the bottom pen is (128, 31, 159).
                    Color bottomPenColor = Color.FromArgb(x, (int)(x * angle), x + (int)(x * angle));
                    Color rightPenColor = Color.FromArgb((int)(r - x * angle), x, x + (int)(x * angle));
                    Color topPenColor = Color.FromArgb(x, (int)(r - x * angle), x + (int)(x * angle));
                    Color leftPenColor = Color.FromArgb((int)(x * angle), x, x + (int)(x * angle));

                    // Custom shapes use a 2 pixel centered pen so rings of sloped edges leave no
                    // gaps; rectangles use a 1 pixel pen aligned to the left.
                    int w = area == null ? 1 : 2;
                    System.Drawing.Drawing2D.PenAlignment a = area == null ? System.Drawing.Drawing2D.PenAlignment.Left : System.Drawing.Drawing2D.PenAlignment.Center;

                    for (int j = 0; j < lines.Count; ++j)
                    {
                        Segment2D click = lines[j].Item1;
                        AnchorStyles anchor = lines[j].Item2;
                        var p1Vector = lines[j].Item3;
                        var p2Vector = lines[j].Item4;

                        // Both segment ends move i steps along their own direction vectors, so
                        // each ring is a shorter copy of the edge inset toward the tile's inside.
                        Point2D point1 = click.P1 + i * p1Vector;
                        Point loc = new Point((int)Math.Round(point1.X), (int)Math.Round(point1.Y));

                        Point2D point2 = click.P2 + i * p2Vector;
                        Point next = new Point((int)Math.Round(point2.X), (int)Math.Round(point2.Y));

                        // Any side that is not right, bottom or left is drawn with the top color.
                        Color pen = topPenColor;
                        if (anchor == AnchorStyles.Right)
                            pen = rightPenColor;
                        if (anchor == AnchorStyles.Bottom)
                            pen = bottomPenColor;
                        if (anchor == AnchorStyles.Left)
                            pen = leftPenColor;

                        g.DrawLine(new Pen(pen, w) { Alignment = a }, loc.X, loc.Y, next.X, next.Y);
                    }
                }
            }

            return normalMap;
        }

        /// <summary>
        /// Returns the edges to draw chamfer rings along, each with the side it faces and the
        /// directions its start and end move for each ring.
        /// </summary>
        private static List<Tuple<Segment2D, AnchorStyles, Vector2D, Vector2D>> CreateLinesFromArea(Area area, Size size)
        {
            var result = new List<Tuple<Segment2D, AnchorStyles, Vector2D, Vector2D>>();
            // Without a shape, the bitmap rectangle is used, with each end moving diagonally so
            // successive rings form mitred corners.
            if (area == null)
            {
                Vector2D normVector = new Vector2D(1.0, 1.0);
                normVector.Normalize();
                // Left edge from (0, 0) down to (0, h-1): the start moves by (0.707, 0.707) and
                // the end by (0.707, -0.707), so both step right and toward each other.
                result.Add(new Tuple<Segment2D, AnchorStyles, Vector2D, Vector2D>(new Segment2D(0, 0, 0, size.Height - 1), AnchorStyles.Left, normVector, new Vector2D(normVector.X, -normVector.Y)));
                result.Add(new Tuple<Segment2D, AnchorStyles, Vector2D, Vector2D>(new Segment2D(0, size.Height - 1, size.Width - 1, size.Height - 1), AnchorStyles.Bottom, new Vector2D(normVector.X, -normVector.Y), -normVector));
                result.Add(new Tuple<Segment2D, AnchorStyles, Vector2D, Vector2D>(new Segment2D(size.Width - 1, size.Height - 1, size.Width - 1, 0), AnchorStyles.Right, -normVector, new Vector2D(-normVector.X, normVector.Y)));
                result.Add(new Tuple<Segment2D, AnchorStyles, Vector2D, Vector2D>(new Segment2D(size.Width - 1, 0, 1, 0), AnchorStyles.Top, new Vector2D(-normVector.X, normVector.Y), normVector));
                return result;
            }

            // Custom shapes are flattened to segments, and segments shorter than one pixel are
            // dropped so they do not produce unstable bisectors.
            var lines = ShapeTools.CreateSegmentsFromShape(area, new AffineTransform(), 1);
            for (int i = lines.Count - 1; i >= 0; --i)
            {
                if (lines[i].Length < 1)
                    lines.RemoveAt(i);
            }

            for (int j = 0; j < lines.Count; ++j)
            {
                Segment2D p = lines[j];
                Vector2D pV = new Vector2D(p.P1, p.P2);

                // The outline is treated as closed: the first segment's previous segment is the
                // last one and the last segment's next is the first.
                Segment2D prev = j == 0 ? lines[lines.Count - 1] : lines[j - 1];
                Segment2D next = j == lines.Count - 1 ? lines[0] : lines[j + 1];

                // The segment's angle to the X axis, in degrees, picks its side: near 0 is bottom,
                // near plus or minus 180 is top, near 90 right, near -90 left, with 30 degree
                // bands around 0 and 180 and the rest split between right and left. Example: a
                // segment at 45 degrees counts as right.
                double angle = Vector2D.OrtX.GetAngle(pV) * 180 / Math.PI;
                AnchorStyles style = AnchorStyles.Top;
                if (Math.Abs(angle) < 1)
                    style = AnchorStyles.Bottom;
                else if (Math.Abs(angle - 180) < 1 || Math.Abs(angle + 180) < 1)
                    style = AnchorStyles.Top;
                else if (Math.Abs(angle - 90) < 1)
                    style = AnchorStyles.Right;
                else if (Math.Abs(angle + 90) < 1)
                    style = AnchorStyles.Left;
                else if (angle > 0 && angle <= 30 || angle < 0 && angle >= -30)
                    style = AnchorStyles.Bottom;
                else if (angle > 30 && angle < 150)
                    style = AnchorStyles.Right;
                else if (angle >= 150 && angle < 180 || angle <= -150 && angle > -180)
                    style = AnchorStyles.Top;
                else if (angle < -30 && angle > -150)
                    style = AnchorStyles.Left;

                // The start point moves along the bisector of the corner it shares with the
                // previous segment, so rings of adjacent edges meet at the corner.
                double angleP = pV.GetAngle(new Vector2D(p.P1, prev.P1));
                Vector2D vPrev = pV.Rotate(-angleP / 2);
                vPrev.Normalize();

                // The end point moves along the bisector of the corner with the next segment,
                // built in the same way.
                Vector2D vNext = new Vector2D(p.P2, next.P2);
                double angleN = -vNext.GetAngle(-pV);
                vNext = vNext.Rotate(angleN / 2);
                vNext.Normalize();

                result.Add(new Tuple<Segment2D, AnchorStyles, Vector2D, Vector2D>(p, style, vPrev, vNext));
            }

            return result;
        }

        /// <summary>
        /// Works out the full side height from the tile thickness, the connection layer and, for
        /// tiles without a 3D profile, CalculateThickness2, and then builds the sides. Incomplete
        /// tile data and interlocking regions produce no sides.
        /// </summary>
        private void ProcessTileRegionSides(TileRegion tileRegion, Area tileArea, Plane plane, WrapperObjectCollection objects)
        {
            if (tileRegion == null || tileRegion.Tile == null || tileRegion.TiledRegion == null || tileRegion.TiledRegion.JointSettings == null || tileRegion.Surface == null)
                return;

            if (IsInterlockingModule(tileRegion.TiledRegion))
                return; // the sides should not be made for interlocking tiles, since there are no sides

            // Example: tile thickness 10 and connection layer 4 give 14 before any
            // CalculateThickness2 addition.
            double thickness = tileRegion.Tile.Thickness + tileRegion.TiledRegion.JointSettings.ConnectionLayerThickness;
            if (tileRegion.Tile.Profile3D == null)
                thickness += tileRegion.Tile.CalculateThickness2();

            ProcessTileRegionSides(tileRegion, tileArea, plane, objects, thickness);
        }

        /// <summary>
        /// Builds the side walls of one tile from the given height and adds them as a separate
        /// object with a non-reflective copy of the tile material.
        /// </summary>
        private void ProcessTileRegionSides(TileRegion tileRegion, Area tileArea, Plane plane, WrapperObjectCollection objects, double thickness)
        {
            if (tileRegion == null || tileRegion.Tile == null || tileRegion.TiledRegion == null || tileRegion.TiledRegion.JointSettings == null || tileRegion.Surface == null)
                return;

            // Without an inner joint and without extra areas no tile sides can be seen, so none
            // are built.
            if (
                Math.Abs(tileRegion.TiledRegion.JointSettings.CalculateInnerJoint(tileRegion.Tile)) < 1e-5 &&
                tileRegion.Surface.MainRegion.ExtraAreas.Count == 0
                )
                return;

            // Overlap profiles of room edges that touch this surface on either side are handed to
            // the face set builder.
            List<EdgeOverlap> repeatingProfiles = new List<EdgeOverlap>();
            if (Priteza.Framework.Get.CurRoom != null)
                foreach (Edge edge in Priteza.Framework.Get.CurRoom.EdgeManager.Edges)
                {
                    if (edge.Left == tileRegion.Surface || edge.Right == tileRegion.Surface)
                    {
                        EdgeOverlap overlap = edge.Overlap as EdgeOverlap;
                        if (overlap != null)
                            repeatingProfiles.Add(overlap);
                    }
                }

            // The exclude area is the main region's full area plus the projected full areas of its
            // slave regions; it is cloned first so that adding to it does not alter the main
            // region's own area.
            Area excludeArea = tileRegion.TiledRegion.Surface.MainRegion.FullArea;
            if (tileRegion.TiledRegion.Surface.MainRegion.Slaves.Count > 0)
            {
                excludeArea = excludeArea.Clone();
                foreach (MainRegion slave in tileRegion.TiledRegion.Surface.MainRegion.Slaves)
                {
                    Area slaveProj = tileRegion.TiledRegion.Surface.Project(slave.FullArea, slave.Surface, true);
                    excludeArea.Add(slaveProj);
                }
            }

            // Builds the sides on the already shifted plane, down through the given height, mapped
            // with the tile UV transform.
            Priteza.Geom3D.Objects3d.IndexedFaceSet indexedFaceSet = WrapperObject.BuildIndexedFaceSet(thickness, plane, tileArea, tileRegion.UVTransform, tileRegion.Surface.Reversed, repeatingProfiles, excludeArea);

            // Replaces the builder's texture coordinates with ones projected per vertex normal, so
            // side faces get a usable mapping.
            AddTexCoords(indexedFaceSet, plane, tileRegion.UVTransform);

            // Reversed surfaces have their U coordinates mirrored to match the mirrored geometry.
            if (tileRegion.Surface.Reversed)
                indexedFaceSet.FlipTexCoords(true, false);

            // Sides use a copy with reflectivity zero, so the top face's material keeps its
            // reflectivity.
            Material tileMaterial = tileRegion.Material.Copy();
            tileMaterial.Reflectivity = 0;

            WrapperObject wobj = new WrapperObject(new MaterialObejct3D(tileMaterial, indexedFaceSet)) { AssociatedObject = tileRegion };
            objects.Add(wobj);
        }

        /// <summary>
        /// Recomputes every texture coordinate by projecting the vertex onto a plane picked from
        /// its normal and then applying the UV transform.
        /// </summary>
        private void AddTexCoords(IndexedFaceSet ifs, Plane plane, AffineTransform at)
        {
            // Cleared first so the new coordinates line up one to one with Coords.
            ifs.TexCoords.Clear();
            // Vertices with a zero normal use this fallback plane, built from the plane normal and
            // OrtY.
            Plane p = new Plane(plane.BasePoint, plane.Normal, plane.OrtY, plane.Reversed);
            for (int i = 0; i < ifs.Coords.Count; ++i)
            {
                Plane t = p;
                Point3DF _coord = ifs.Coords[i];
                Vector3DF vec = ifs.Normals[i];
                if (!vec.IsZero())
                {
                    Vector3D v = new Vector3D(vec.X, vec.Y, vec.Z);
                    Vector3D xV = plane.Normal;
                    double dotWithX = Math.Abs(v * plane.OrtX);
                    Vector3D yV;
                    double dotWithY = Math.Abs(v * plane.OrtY);
                    // A normal along OrtX, which is a side facing the X direction, is mapped on
                    // the plane of the surface normal and OrtY.
                    if (Math.Abs(dotWithX - 1) < 0.001)
                    {
                        yV = plane.OrtY;
                    }
                    else if (Math.Abs(dotWithY - 1) < 0.001)
                    {
                        // A normal along OrtY is mapped on the plane of OrtX and the surface
                        // normal.
                        xV = plane.OrtX;
                        yV = plane.Normal;
                    }
                    else
                    {
                        // Any other normal uses the surface normal and the cross product of the
                        // vertex normal with it.
                        yV = v.VectorProduct(plane.Normal);
                    }
                    t = new Plane(plane.BasePoint, xV, yV, plane.Reversed);
                }
                // Example: with an identity UV transform a vertex projecting to (12, 30) gets
                // texture coordinate (12, 30).
                Point2D coord = t.Project(_coord);
                ifs.TexCoords.Add(new Point2DF(at.Transform(coord)));
            }
        }

        /// <summary>
        /// Builds a profiled tile: the tile and region areas are moved into a frame centered on the
        /// tile and aligned to its rotation, and the tile's 3D profile is then extruded along the
        /// tile, split into pieces for skirting.
        /// </summary>
        private void ProcessRegion(Surface surface, TileRegion tileRegion, Area tileArea, Plane tilePlane, WrapperObjectCollection objects)
        {
            bool isSkirting = tileRegion.TiledRegion is SkirtingRegion;

            Point2D tileCenter = tileRegion.TileCenter;

            // Only the shifted plane is needed here; the returned thickness is not used.
            CalculateBackedTileThickness(tileRegion, ref tilePlane);

            Point3D tileCenter3D = tilePlane.TransformTo3D(tileCenter);

            // The tile's rotation is applied to the Y axis and carried into 3D to give the
            // direction along which the profile is laid.
            Vector2D rotate = Vector2D.OrtY.Rotate(tileRegion.Angle);
            Vector3D rotate3D = tilePlane.TransformTo3D(rotate);
            Vector3D normal3D = tilePlane.Normal;

            Plane transformedPlane = new Plane(tileCenter3D, rotate3D, normal3D, tilePlane.Reversed);

            // Cloned so that moving the area into tile coordinates does not change the caller's
            // tile area.
            tileArea = tileArea.Clone();

            // Translating before rotating puts the tile center at the origin first, so the
            // rotation turns the area about the tile center.
            tileArea.Transform(AffineTransform.GetTranslateInstance(-tileCenter.X, -tileCenter.Y));
            tileArea.Transform(AffineTransform.GetRotateInstance(-tileRegion.Angle));

            // The region area gets the same transform so that it lines up with the tile in the
            // tile frame.
            Area regionArea = tileRegion.TiledRegion.Area.Clone();
            regionArea.Transform(AffineTransform.GetTranslateInstance(-tileCenter.X, -tileCenter.Y));
            regionArea.Transform(AffineTransform.GetRotateInstance(-tileRegion.Angle));

            Area profileArea = tileRegion.Tile.Profile3DArea.Clone();

            // Skirting areas are split into separate pieces, each extruded on its own, so mitre
            // joints can be cut per piece.
            if (isSkirting)
            {
                // The i-th piece of each split is paired, so the split of the tile's own area must
                // give at least as many pieces as that of the moved area.
                Area[] tileAreas = AreaSplitter.Process(tileArea);
                Area[] regionAreas = AreaSplitter.Process(tileRegion.Area);

                for (int i = 0; i < tileAreas.Length; i++)
                    ProcessArea(surface, tileAreas[i], regionAreas[i], transformedPlane, tilePlane, profileArea, tileRegion, objects);
            }
            else
                ProcessArea(regionArea, tileArea, transformedPlane, tilePlane, profileArea, tileRegion, objects);
        }

        /// <summary>
        /// Extrudes the tile profile over the tile area with end caps and adds it with the tile
        /// material and the tile plane normal as mirror normal.
        /// </summary>
        private void ProcessArea(Area regionArea, Area tileArea, Plane tileBasePlane, Plane tilePlane, Area tileProfile, TileRegion tileRegion, WrapperObjectCollection objects)
        {
            IndexedFaceSet ifs = BaseTool3D.ExtrudeWithCaps(tileBasePlane, tileProfile, tileArea);
            ifs.AddTexCoords(tilePlane, tileRegion.UVTransform);

            if (tileRegion.Surface.Reversed)
                ifs.FlipTexCoords(true, false);

            Material tileMaterial = tileRegion.Material;
            if (tileRegion.Tile.GetTileType() == TileTypes.Glass)
                tileMaterial.SetParameter("PlanarReflection", false);

            // The glass check above changes the shared tile material, like the thin face path
            // does.
            WrapperObject wobj = new WrapperObject(new MaterialObejct3D(tileMaterial, ifs)) { AssociatedObject = tileRegion, MirrorPlaneNormal = tilePlane.Normal };
            objects.Add(wobj);
        }

        /// <summary>
        /// Extrudes a skirting tile's profile along one piece and, when the piece is at the
        /// region's left or right end, cuts that end with a mitre plane toward the adjoining wall
        /// if that wall has skirting too; otherwise the ends are cut square.
        /// </summary>
        private void ProcessArea(Surface mainSurface, Area tileTransformedArea, Area tileOriginalArea, Plane tileBasePlane, Plane tilePlane, Area tileProfile, TileRegion tileRegion, WrapperObjectCollection objects)
        {
            // A surface whose face has no shape gets nothing.
            if (tileRegion.Surface != null && tileRegion.Surface.Face != null && tileRegion.Surface.Face.Shape == null)
                return;

            // Cloned because MoveTileToFloor moves the base point, which would otherwise change
            // the caller's plane.
            tileBasePlane = tileBasePlane.Clone();

            Rectangle2D bounds = tileTransformedArea.GetBounds();

            bool mostLeft, mostRight;

            // A piece is at an end when no other tile whose bounds touch it has its center further
            // on that side.
            DetectJointsPosition(tileRegion, bounds, out mostLeft, out mostRight);
            Plane startPlane = null;
            Plane endPlane = null;

            PlaneSurface surface = tileRegion.Surface as PlaneSurface;
            // Mitres are only worked out on plane surfaces; other surfaces keep square ends.
            if (surface == null)
            {
                mostLeft = false;
                mostRight = false;
            }

            // Must run before the extruder below so the extrusion starts at the raised base point.
            MoveTileToFloor(tileBasePlane, tileRegion);

            // The default cut planes sit at the piece's minimum and maximum X.
            ExtrudeMaker extruder = new ExtrudeMaker(tileBasePlane, bounds.MinX, bounds.MaxX);

            // JOINT
            if (mostLeft || mostRight)
            {
                // The corner points are taken from the split piece of the region area that touches
                // the tile's original bounds.
                Rectangle2D originalBounds = DetectTileCornerOffsetPosition(tileRegion, tileOriginalArea.GetBounds());

                // The two lower corners, at MinY with MinX and MaxX, are the points where
                // adjoining walls are searched.
                Point2D lt = originalBounds.Min;
                Point2D rb = new Point2D(originalBounds.MaxX, originalBounds.MinY);

                Point3D p1 = surface.TransformTo3DLocal(lt);
                Point3D p2 = surface.TransformTo3DLocal(rb);

                List<Surface> surfaces = Priteza.Framework.Get.CurRoom.AllSurfaces;
                // Plane surfaces within 0.5 of each corner in world space are the candidates for
                // the adjoining wall.
                List<PlaneSurface> surfaceP1 = EdgeTools.FindSurfaces(surface.TransformTo3D(lt), surfaces, null, 0.5);
                List<PlaneSurface> surfaceP2 = EdgeTools.FindSurfaces(surface.TransformTo3D(rb), surfaces, null, 0.5);

                // The first candidate that is neither this surface nor a floor is taken as the
                // wall at that corner.
                PlaneSurface cornerSurface1 = FindContourSurface(tileRegion.Surface, surfaceP1);
                PlaneSurface cornerSurface2 = FindContourSurface(tileRegion.Surface, surfaceP2);

                Vector3D n1 = surface.GlobalPlane.Normal;
                n1.Normalize();

                Vector3D ortY = surface.GlobalPlane.OrtY;

                // Cut plane normals are brought into the construction's local space with the
                // inverse global matrix.
                Matrix4D inverse = GetInverseMatrixFor(surface.Construction);

                // A mitre is only cut toward a wall that has its own skirting, so the two
                // skirtings meet at the corner.
                if (mostLeft && cornerSurface1 != null && HasSkirting(cornerSurface1))
                {
                    // The sum of the two unit wall normals is the bisector direction. Example:
                    // normals (1, 0, 0) and (0, 1, 0) give (0.707, 0.707, 0), a 45 degree mitre.
                    Vector3D joinNormal = cornerSurface1.GlobalPlane.Normal + n1;
                    joinNormal.Normalize();
                    if (inverse != null)
                        joinNormal = inverse.Transform(joinNormal);

                    // The cut is kept only when its normal is non-zero and at right angles to the
                    // surface's Y axis, so the cut plane runs along Y; otherwise the square end is
                    // used.
                    if (joinNormal.LengthSqr() > 0 && (Math.Abs(joinNormal * ortY) < 0.001))
                        startPlane = new Plane(p1, joinNormal, surface.GlobalPlane.OrtY);
                }

                if (mostRight && cornerSurface2 != null && HasSkirting(cornerSurface2))
                {
                    Vector3D joinNormal = cornerSurface2.GlobalPlane.Normal + n1;
                    joinNormal.Normalize();
                    if (inverse != null)
                        joinNormal = inverse.Transform(joinNormal);

                    if (joinNormal.LengthSqr() > 0 && (Math.Abs((joinNormal * ortY)) < 0.001))
                        endPlane = new Plane(p2, joinNormal, surface.GlobalPlane.OrtY);
                }
            }

            // Ends without a mitre fall back to the extruder's square cut planes.
            Plane planeStart = startPlane ?? extruder.StartCutPlane;
            Plane planeEnd = endPlane ?? extruder.EndCutPlane;

            ExtrudeMaker extrudeTransformProfile = new ExtrudeMaker(tileBasePlane, planeStart, planeEnd);

            // The profile is flattened into straight segments with tolerance 0.1 before extruding.
            Area profile = AreaTools.GetLinearizedArea(tileProfile, 0.1);
            IndexedFaceSet indexedFaceSet = extrudeTransformProfile.Extrude(profile);
            indexedFaceSet.AddTexCoords(tilePlane, tileRegion.UVTransform);

            if (mainSurface.Reversed)
                indexedFaceSet.FlipTexCoords(true, false);

            // Each cut plane gets its own cap; the true and false flags give the two caps opposite
            // orientation.
            CapMaker cmaker1 = new CapMaker(tileBasePlane, planeStart);
            CapMaker cmaker2 = new CapMaker(tileBasePlane, planeEnd);

            // The caps are built from the original profile, not the flattened one.
            IndexedFaceSet cap1 = cmaker1.Cap(tileProfile, true);
            cap1.AddTexCoords(tilePlane, tileRegion.UVTransform);

            IndexedFaceSet cap2 = cmaker2.Cap(tileProfile, false);
            cap2.AddTexCoords(tilePlane, tileRegion.UVTransform);

            indexedFaceSet.Add(cap1);
            indexedFaceSet.Add(cap2);
            WrapperObject wobj = new WrapperObject(new MaterialObejct3D(tileRegion.Material, indexedFaceSet)) {AssociatedObject = tileRegion};
            objects.Add(wobj);
        }

        /// <summary>
        /// Only for modes with the Extruded flag, this raises a skirting base to sit on the floor:
        /// it moves along OrtX by the floor thickness nearest the surface origin and along OrtY by
        /// this surface's thickness just above the region. The passed plane is changed in place.
        /// </summary>
        private void MoveTileToFloor(Plane tileBasePlane, TileRegion tileRegion)
        {
            // Reads the instance mode, not the per-surface mode, so a mural that turns off 3D
            // tiles can still be raised.
            if ((TileGenerationMode & TileGenerationMode.Extruded) != 0)
            {
                // The surface's local origin is taken to 3D and projected onto the floor surface.
                Point3D p = tileRegion.Surface.TransformTo3D(Point2D.Zero);
                Point2D luPoint = (tileRegion.Surface.Room.Floor.Surface as Surface).Project(p);

                // Connection regions are removed from the floor area so the nearest point lies on
                // the floor covering.
                Area floorArea = (tileRegion.Surface.Room.Floor.Surface as Surface).MainRegion.Area.Clone();
                foreach (Region region in (tileRegion.Surface.Room.Floor.Surface as Surface).MainRegion.RegionsInHiererhy)
                {
                    ConnectionRegion r = region as ConnectionRegion;
                    if (r != null)
                        floorArea.Subtract(r.Area);
                }

                Point2D nearest = default(Point2D);
                ShapeTools.FindNearestShape(floorArea, luPoint, null, out nearest);
                // The floor thickness at the nearest point is how far the skirting base is moved.
                double thick = (tileRegion.Surface.Room.Floor.Surface as Surface).GetThickness(nearest, false);

                tileBasePlane.BasePoint += tileBasePlane.OrtX * thick;

                // The sample point is the top center of the region bounds moved up by 10 along Y,
                // so the thickness is taken just above the tiles.
                Rectangle2D areaBounds = tileRegion.TiledRegion.Area.GetBounds();
                Point2D mrvPoint = new Point2D(areaBounds.CenterX, areaBounds.MaxY);
                mrvPoint += Vector2D.OrtY * 10;

                // A NaN thickness, where nothing covers that point, leaves the OrtY position
                // unchanged.
                double vThickness = tileRegion.Surface.GetThickness(mrvPoint, false);

                if (!double.IsNaN(vThickness))
                    tileBasePlane.BasePoint += tileBasePlane.OrtY * vThickness;
            }
        }

        /// <summary>
        /// Gives the inverse of the element's global matrix when it has a connector, and a new
        /// default Matrix4D otherwise; the matrix is cloned before Inverse is read.
        /// </summary>
        private static Matrix4D GetInverseMatrixFor(RoomElement element)
        {
            if (element?.Connector != null)
            {
                return element.GlobalMatrix.Clone().Inverse;
            }
            return new Matrix4D();
        }

        /// <summary>
        /// True when any region in the surface's hierarchy is a skirting region.
        /// </summary>
        private static bool HasSkirting(PlaneSurface surface)
        {
            return surface.MainRegion.RegionsInHiererhy.OfType<SkirtingRegion>().Any();
        }

        /// <summary>
        /// Tests whether any other tile of the same region whose bounds intersect the given bounds
        /// lies to the left or right of this tile's center; both results start true and are cleared
        /// by such a neighbour.
        /// </summary>
        private static void DetectJointsPosition(TileRegion tileRegion, Rectangle2D bounds, out bool mostLeft, out bool mostRight)
        {
            mostLeft = false;
            mostRight = false;

            if (bounds == null)
                return;

            double tileCenterX = tileRegion.TileCenter.X;

            // Example: if the only touching neighbour has a center X larger than this tile's, the
            // tile is left-most but not right-most.
            bool left = true;
            bool right = true;
            foreach (TileRegion rg in tileRegion.TiledRegion.TileRegions)
            {
                if (rg == tileRegion) continue;

                // Tiles with the same center X clear neither flag.
                if (rg.Area.GetBounds().Intersects(bounds))
                {
                    if (rg.TileCenter.X < tileCenterX)
                        left = false;

                    if (rg.TileCenter.X > tileCenterX)
                        right = false;
                }
            }

            mostLeft = left;
            mostRight = right;
        }

        /// <summary>
        /// Returns the bounds of the first split piece of the region area that intersects the given
        /// bounds, or null when none do.
        /// </summary>
        private static Rectangle2D DetectTileCornerOffsetPosition(TileRegion tileRegion, Rectangle2D checkBounds)
        {
            return tileRegion.TiledRegion.Area.GetSplitCopy().Select(areaBounds => areaBounds.GetBounds())
                .FirstOrDefault(areaBounds => areaBounds.Intersects(checkBounds));
        }

        /// <summary>
        /// Returns the first surface that is not the skipped one and not a floor, or null.
        /// </summary>
        private static PlaneSurface FindContourSurface(Surface skipSurface, IEnumerable<PlaneSurface> surfaces)
        {
            return surfaces.Where(surface => surface != skipSurface).FirstOrDefault(surface => surface.Type != SurfaceType.Floor);
        }

        /// <summary>
        /// Thick textured regions on plane surfaces with a full area are built as closed slabs;
        /// every other textured region is laid flat on the surface with its own thickness.
        /// </summary>
        private void ProcessRegion(Surface surface, TexturedRegion region, WrapperObjectCollection objects)
        {
            AffineTransform uvTransform = region.UVTransform;
            Area defaultFaceArea = null;

            if (surface is PlaneSurface && region.Thickness > 0 &&
                region.Surface.MainRegion.FullArea != null)
            {
                PlaneSurface planeSrf = (PlaneSurface)surface;
                ProcessRegion(region, planeSrf.Plane, objects);
            }
            else
            {
                // defaultFaceArea is still null here, so the builder gets no default face area.
                WrapperObject wobj = WrapperObject.BuildRegionOnSurface(region, surface, false, region.Thickness, uvTransform,
                    defaultFaceArea);
                if (UseTessellation)
                    wobj.Tessellate(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.Tessellation3D);
                wobj.Material = region.Material;
                wobj.AssociatedObject = region;
                objects.Add(wobj);
            }
        }

        /// <summary>
        /// Builds a textured layer as top and bottom faces and, where an edge of the layer lies on
        /// the surface outline next to another thick textured wall or mural, widens the layer by
        /// that neighbour's thickness so the layers meet at the corner. Corners shared by two such
        /// neighbours are filled with an extra quadrilateral.
        /// </summary>
        private void ProcessRegion(TexturedRegion tRegion, Plane plane, WrapperObjectCollection objects)
        {
            if (tRegion == null || tRegion.Surface == null) return;
            // The exclude area is the main full area plus projected slave areas, cloned first so
            // the main region is not changed.
            Area excludeArea = tRegion.Surface.MainRegion.FullArea;
 
            if (tRegion.Surface.MainRegion.Slaves.Count > 0)
            {
                excludeArea = excludeArea.Clone();
                foreach (MainRegion slave in tRegion.Surface.MainRegion.Slaves)
                {
                    Area slaveProj = tRegion.Surface.Project(slave.FullArea, slave.Surface, true);
                    excludeArea.Add(slaveProj);
                }
            }
            // The top area starts as a copy of the region area and later receives the added
            // strips.
            Area topArea = tRegion.Area.Clone();
            Area bottomArea = new Area();

            // Shapes are flattened to lines with tolerance 3 before matching.
            Line2DCollection lines2D = ShapeTools.CreateLinesFromShape(tRegion.Area, new AffineTransform(), 3d);
            Line2DCollection aboveLines2D = ShapeTools.CreateLinesFromShape(excludeArea, new AffineTransform(), 3d);
            double pointAccuracy = 0.1d;

            // Each match records the edge on this surface, the neighbour surface, its layer
            // thickness, and the matched segment in the neighbour's coordinates.
            var upperLoc = new List<(Segment2D loc, PlaneSurface surface, double thickness, Segment2D aboveLoc)>();
            var cornerPoints = new List<(Point3D point1, Point3D point2)>();

            // Every edge of the layer is tested against the outline lines of the exclude area.
            foreach (Line2D line2D in lines2D)
            {
                foreach (Line2D aboveLine2D in aboveLines2D)
                {
                    // Both ends of the edge must lie on the outline line within 0.1 for the edge
                    // to count as an outline edge.
                    Point2D startProjection = aboveLine2D.GetProjection(line2D.GetP1());
                    Point2D endMovedProjection = aboveLine2D.GetProjection(line2D.GetP2());

                    if (line2D.GetP1().Distance(startProjection) > pointAccuracy)
                        continue;
                    if (line2D.GetP2().Distance(endMovedProjection) > pointAccuracy)
                        continue;

                    Point3D p1 = tRegion.Surface.TransformTo3D(startProjection);
                    Point3D p2 = tRegion.Surface.TransformTo3D(endMovedProjection);

                    // Each face of the room is looked at as a candidate neighbour for this outline
                    // edge.
                    foreach (ConstructionFace face in tRegion.Surface.Room.Faces)
                    {
                        // Only wall or mural faces count as neighbours.
                        if (!(face.Surface.Construction is Wall || face.Surface.Construction is Mural)) continue;

                        if (!(face.Surface is PlaneSurface baseSurface) || baseSurface == tRegion.Surface)
                            continue;

                        Area wallFullArea = ((Region)baseSurface.MainRegion).FullArea;

                        if (wallFullArea == null)
                            continue;

                        // The neighbour's fill must be a textured region at least 0.1 thick;
                        // thinner layers need no widening.
                        if (!(((FilledRegion)baseSurface.MainRegion).FillRegion is TexturedRegion
                                baseSurfaceInsertRegion) || baseSurfaceInsertRegion.Thickness < 0.1)
                            continue;

                        // Looks for an outline line of the neighbour that holds both ends of this
                        // edge.
                        foreach (var line in ShapeTools.CreateLinesFromShape(wallFullArea, new AffineTransform(), 3d))
                        {
                            // Both 3D ends must lie on the neighbour's plane within 0.1, checked
                            // by projecting and transforming back.
                            Point2D pointProjection = baseSurface.Project(p1);
                            Point3D pointProjectionTransform = baseSurface.TransformTo3D(pointProjection);

                            if (p1.Distance(pointProjectionTransform) > pointAccuracy)
                                continue;

                            Point2D pointEndProjection = baseSurface.Project(p2);
                            Point3D pointEndProjectionTransform = baseSurface.TransformTo3D(pointEndProjection);

                            if (p2.Distance(pointEndProjectionTransform) > pointAccuracy)
                                continue;
                            // Both projected ends must also lie on the neighbour's outline line
                            // within 0.1.
                            Point2D movedProjection = line.GetProjection(pointProjection);

                            if (pointProjection.Distance(movedProjection) > pointAccuracy)
                                continue;
                            Point2D movedEndProjection = line.GetProjection(pointEndProjection);

                            if (pointEndProjection.Distance(movedEndProjection) > pointAccuracy)
                                continue;

                            // The four dot product tests with the line direction keep the two
                            // projected ends between the line's endpoints, not on its extension.
                            Vector2D n = line.GetVector(false);
                            
                            if ((new Vector2D(line.GetP1(), movedProjection) * n) < 0)
                                continue;
                            
                            if ((new Vector2D(movedProjection, line.GetP2()) * n) < 0)
                                continue;

                            if ((new Vector2D(line.GetP1(), movedEndProjection) * n) < 0)
                                continue;

                            if ((new Vector2D(movedEndProjection, line.GetP2()) * n) < 0)
                                continue;

                            // The match is stored for the corner filling below.
                            upperLoc.Add((new  Segment2D(startProjection, endMovedProjection), baseSurface, baseSurfaceInsertRegion.Thickness, (new Segment2D(movedProjection, movedEndProjection))));
                            
                            // The strip runs along the edge and is as wide as the neighbour's
                            // layer. Example: an edge 100 long and a neighbour 20 thick add a 100
                            // by 20 strip.
                            GeneralPath gpath = new GeneralPath();
                            var normal = line2D.GetNormal(true);

                            gpath.MoveTo(line2D.GetP1());
                            // The strip is offset against the edge normal.
                            gpath.LineTo(line2D.GetP1() - normal * baseSurfaceInsertRegion.Thickness);
                            gpath.LineTo(line2D.GetP2() - normal * baseSurfaceInsertRegion.Thickness);
                            gpath.LineTo(line2D.GetP2());
                            gpath.ClosePath();

                            bottomArea.Add(gpath);
                            cornerPoints.Add((p1, p2));

                            // Leaves this neighbour's outline lines after the first match, but
                            // later faces are still tried, so one edge can match several
                            // neighbours.
                            break;
                        }
                    }

                    // Only the first outline line that holds both ends of the edge is used, even
                    // if no neighbour matched.
                    break;
                }
            }

            // Corner pieces are only needed when at least two edges matched neighbours.
            if (upperLoc.Count > 1)
            {
                var addToHashTest = new List<Point3D>();

                // Corner points already filled are set to NaN so each corner is filled only once.
                foreach (var c in cornerPoints)
                {
                    var p1 = c.point1;
                    var p2 = c.point2;

                    foreach (var k in addToHashTest)
                    {
                        if (!Point3D.IsNaN(p1) && k.Equals(p1, pointAccuracy))
                            p1 = Point3D.NaN;

                        if (!Point3D.IsNaN(p2) && k.Equals(p2, pointAccuracy))
                            p2 = Point3D.NaN;
                    }

                    if (Point3D.IsNaN(p1) && Point3D.IsNaN(p2))
                        continue;

                    var surface = tRegion.Surface;

                    // For each match whose neighbour segment has this corner as an endpoint, a
                    // later match with a different neighbour ending at the same corner forms a
                    // corner pair.
                    for (int i = 0; i < upperLoc.Count; i++)
                    {
                        var loc = upperLoc[i];
                        if (surface == upperLoc[i].surface)
                            continue;

                        Point3D record2D1 = upperLoc[i].surface.TransformTo3D(upperLoc[i].aboveLoc.P1);
                        Point3D record2D2 = upperLoc[i].surface.TransformTo3D(upperLoc[i].aboveLoc.P2);

                        // A corner point is kept only when it equals within 0.1 one end of this
                        // neighbour's matched segment.
                        Point3D commonCornerPoint1 = (!Point3D.IsNaN(p1) && ((p1.Equals(record2D1, pointAccuracy) || p1.Equals(record2D2, pointAccuracy)))) ? p1 : Point3D.NaN;
                        Point3D commonCornerPoint2 = (!Point3D.IsNaN(p2) && ((p2.Equals(record2D1, pointAccuracy) || p2.Equals(record2D2, pointAccuracy)))) ? p2 : Point3D.NaN;

                        if (Point3D.IsNaN(commonCornerPoint1) && Point3D.IsNaN(commonCornerPoint2))
                            continue;

                        // Starting at i plus 1 handles each pair of matches once.
                        for (int j = i + 1; j < upperLoc.Count; j++)
                        {
                            (Segment2D loc, PlaneSurface surface, double thickness, Segment2D aboveLoc) loc2 = upperLoc[j];
                            if (surface == loc2.surface || upperLoc[i].surface == loc2.surface)
                                continue;

                            if (!Point3D.IsNaN(commonCornerPoint1))
                            {
                                Point3D p11 = loc2.surface.TransformTo3D(loc2.aboveLoc.P1);
                                Point3D p12 = loc2.surface.TransformTo3D(loc2.aboveLoc.P2);
                                if (commonCornerPoint1.Equals(p11, pointAccuracy) || commonCornerPoint1.Equals(p12, pointAccuracy))
                                {
                                    addToHashTest.Add(commonCornerPoint1);

                                    // The corner piece starts at the corner, steps along the first
                                    // neighbour's normal by its thickness, then along the second's
                                    // by its thickness, and comes back. Example: corner (0, 0),
                                    // thicknesses 10 and 20, normals (1, 0) and (0, 1) give the
                                    // rectangle (0, 0), (10, 0), (10, 20), (0, 20).
                                    GeneralPath g3 = new GeneralPath();

                                    Point2D p = surface.Project(commonCornerPoint1);
                                    g3.MoveTo(p);
                                    Point2D p0 =  surface.Project(Point3D.Zero);
                                    Point2D normalPoint1 = surface.Project(loc.surface.Plane.Normal.GetPoint());
                                    // A normal's 2D direction comes from projecting the origin and
                                    // the normal's tip onto this surface.
                                    Vector2D h1 = new Vector2D(p0, normalPoint1);
                                    h1.Normalize();
                                    Point2D ps11 = p + loc.thickness * h1;
                                    g3.LineTo(ps11);
                                    
                                    Point2D normalPoint2 =  surface.Project(loc2.surface.Plane.Normal.GetPoint());
                                    Vector2D h2 = new Vector2D(p0, normalPoint2);
                                    h2.Normalize();
                                    Point2D ps12 = p + loc2.thickness * h2;
                                    g3.LineTo(ps11 + loc2.thickness * h2);
                                    g3.LineTo(ps12);
                                    g3.ClosePath();
                                    
                                    bottomArea.Add(g3);
                                }
                            }

                            // Same corner piece for the edge's second endpoint.
                            if (!Point3D.IsNaN(commonCornerPoint2))
                            {
                                Point3D p11 =  loc2.surface.TransformTo3D(loc2.aboveLoc.P1);
                                Point3D p12 = loc2.surface.TransformTo3D(loc2.aboveLoc.P2);
                                if (commonCornerPoint2.Equals(p11, pointAccuracy) || commonCornerPoint2.Equals(p12, pointAccuracy))
                                {
                                    addToHashTest.Add(commonCornerPoint2);

                                    GeneralPath g3 = new GeneralPath();

                                    Point2D p = surface.Project(commonCornerPoint2);
                                    g3.MoveTo(p);
                                    Point2D p0 = surface.Project(Point3D.Zero);
                                    Point2D normalPoint1 = surface.Project(loc.surface.Plane.Normal.GetPoint());
                                    Vector2D h1 = new Vector2D(p0, normalPoint1);
                                    h1.Normalize();
                                    Point2D ps11 = p + loc.thickness * h1;

                                    g3.LineTo(ps11);

                                    Point2D normalPoint2 = surface.Project(loc2.surface.Plane.Normal.GetPoint());
                                    Vector2D h2 = new Vector2D(p0, normalPoint2);
                                    h2.Normalize();
                                    Point2D ps12 = p + loc2.thickness * h2;
                                    g3.LineTo(ps11 + loc2.thickness * h2);
                                    g3.LineTo(ps12);
                                    g3.ClosePath();
                                    
                                    bottomArea.Add(g3);
                                    
                                }
                            }
                        }
                    }
                }
            }

            // Added strips and corner pieces are merged into the top area as a single outline
            // path.
            if (!bottomArea.IsEmpty())
            {
                Point2DCollection bottomAreaPointCollection =
                    ShapeTools.CreatePointsFromShape(bottomArea, new AffineTransform(), 0);

                // Points closer than 0.1 are merged before straight runs are removed.
                bottomAreaPointCollection.RemoveDuplicates(pointAccuracy);
                
                // Walking backwards, a point is removed when it lies on a straight run with its
                // neighbours, the directions agreeing with a dot product within 0.001 of 1.
                // Example: in (0, 0), (5, 0), (10, 0) the middle point adds no corner.
                if (bottomAreaPointCollection.Count > 2)
                {
                    var zeroPoint = bottomAreaPointCollection[0];
                    var nextPoint = bottomAreaPointCollection[1];
                    Vector2D initialDirection = new Vector2D(zeroPoint, nextPoint);
                    initialDirection.Normalize();

                    for (int i = bottomAreaPointCollection.Count - 1; i >= 0; i--)
                    {
                        var currentPoint = bottomAreaPointCollection[i];
                        Vector2D currentDirection = new Vector2D(currentPoint, zeroPoint);
                        currentDirection.Normalize();

                        if (Math.Abs(initialDirection * currentDirection - 1) < 0.001)
                        {
                            int indexToRemove = i + 1;
                            if (indexToRemove >= bottomAreaPointCollection.Count)
                                indexToRemove = 0;

                            zeroPoint = currentPoint;
                            bottomAreaPointCollection.RemoveAt(indexToRemove);
                        }
                        else
                        {
                            initialDirection = currentDirection;
                            zeroPoint = currentPoint;
                        }
                    }
                }
                
                // The points are joined into a closed path before adding.
                GeneralPath generalPath = ShapeTools.ConvertPointsToGeneralPath(bottomAreaPointCollection, true);
                
                topArea.Add(generalPath);
            }

            // Segments shorter than 1 and repeated points are removed so the face set builder gets
            // a clean outline.
            AreaTools.RemoveSmallSegments(topArea, 1);
            AreaTools.RemoveRepeatingPoints(topArea);

            // The top face is built with the exclude area and the matches, so it can take the
            // neighbouring layers into account.
            IndexedFaceSet topIndexedFaceSet = WrapperObject.BuildIndexedFaceSet(tRegion, topArea, plane, tRegion.UVTransform, tRegion.Surface.Reversed, excludeArea, upperLoc);
            AddTexCoords(topIndexedFaceSet, plane, tRegion.UVTransform);

            if (tRegion.Surface.Reversed)
                topIndexedFaceSet.FlipTexCoords(true, false);

            WrapperObject topFace = new WrapperObject(new MaterialObejct3D(tRegion.Material, topIndexedFaceSet)) { AssociatedObject = tRegion };
            objects.Add(topFace);

            // The second face is the same outline on a clone of the plane shifted by the layer
            // thickness; the original plane is left as it is.
            Plane bottomPlane = plane.Clone();
            bottomPlane.Shift(tRegion.Thickness);
            WrapperObject bottomFace = WrapperObject.BuildArea(topArea, tRegion.UVTransform, bottomPlane, tRegion.Surface) ;
            bottomFace.Material = tRegion.Material;
            bottomFace.AssociatedObject = tRegion;
            objects.Add(bottomFace);
        }

        /// <summary>
        /// Edge regions are laid flat on the surface in dark gray; a null collection throws at
        /// once.
        /// </summary>
        private void ProcessRegion(Surface surface, EdgeRegion region, WrapperObjectCollection objects)
        {
            if (objects == null) throw new ArgumentNullException("objects");

            WrapperObject wobj = WrapperObject.BuildRegionOnSurface(region, surface, false, 0, region.UVTransform);
            wobj.Material = new Material(Color.DarkGray);
            wobj.AssociatedObject = region;
            objects.Add(wobj);
        }

        /// <summary>
        /// A connection region is drawn as a flat dark gray strip only when it has an opposite
        /// region with a surface, neither side belongs to a half aperture or roof dormer, and the
        /// face belongs to a room.
        /// </summary>
        private void ProcessRegion(Surface surface, ConnectionRegion region, WrapperObjectCollection objects)
        {
            if (region.Opposite == null || region.Opposite.Surface == null) return;

            if (surface.Construction is HalfAperture || region.Opposite.Surface.Construction is HalfAperture) return;

            if (surface.Construction is RoofDormer || region.Opposite.Surface.Construction is RoofDormer) return;

            if (surface.Face.Room == null) return;

            WrapperObject wobj = WrapperObject.BuildRegionOnSurface(region, surface, false, 0, region.UVTransform);
            wobj.Material = new Material(Color.DarkGray);
            wobj.AssociatedObject = region;
            objects.Add(wobj);
        }
        #endregion Plane surface
    }
}
