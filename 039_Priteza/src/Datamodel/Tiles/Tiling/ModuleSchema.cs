/*
 * Tiles a region by repeating a module of tile elements along two lattice vectors, and keeps its
 * own copy of the tile list. The vectors are solved lazily: DoTileRegion calls SolveModule only
 * while IsSolved is false, and ChangeMainTile and Invalidate clear that flag so the next tiling
 * pass solves again. Manual modules skip solving and keep the vectors they already carry.
 * IsCorrect and EqualSchema read the same TileModule, IsManual and IsSolved state, which
 * serialization and deep cloning both carry over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling.Modules;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling
{
    /// <summary>
    /// Tiling schema based on module
    /// </summary>
    [Serializable]
    public sealed class ModuleSchema : TilingSchema
    {
        #region Constructors

        /// <summary>
        /// Default public constructor
        /// </summary>
        /// <param name="module">tile module to make schema</param>
        /// <param name="tiles">the list of tiles</param>
        /// <param name="isManual">manual or automatic module search</param>
        public ModuleSchema(TileModule module, TileCollection tiles, bool isManual)
        {
            TileModule = module;
            IsManual = isManual;
            // Clearing before AddRange leaves exactly the passed tiles in the inherited
            // collection, whatever Tiles held before.
            this.Tiles.Clear();
            this.Tiles.AddRange(tiles);
        }

        #endregion constructors


        protected override bool NeedCutExtraTiles
        {
            get
            {
                return true;
            }
        }


        #region public properties

        public TileModule TileModule { get; private set; }

        public bool IsManual { get; private set; }

        public bool IsSolved { get; set; }
        #endregion


        public void ChangeMainTile(Tile newTile)
        {
            if (newTile == null)
            {
                throw new ArgumentNullException("newTile");
            }

            // Without a current main tile there is no old ID to re-point, so the call changes
            // nothing, not even MainTile.
            if (MainTile == null)
            {
                return;
            }

            // The old ID is captured before MainTile is replaced because module elements are
            // matched by ID, so each element that referenced the old tile is moved to the new one.
            uint oldID = MainTile.TileID;
            MainTile = newTile;

            // With no module the new main tile is kept, but IsSolved is left as it was.
            if (TileModule == null)
            {
                return;
            }

            foreach (ModuleElement elem in TileModule.Elements)
            {
                if (elem.TileID == oldID)
                {
                    elem.Tile = newTile;
                }
            }

            // New tile geometry invalidates the solved vectors, so the next DoTileRegion solves
            // the module again.
            IsSolved = false;
        }

        public override TileCollection GetUsedTiles()
        {
            // Walks module elements, not Tiles, so tiles no element references are left out;
            // AddUnique keeps one entry per tile when several elements share an ID, and IDs
            // missing from Tiles are skipped.
            TileCollection res = new TileCollection();
            foreach (ModuleElement element in TileModule.Elements)
            {
                uint tileID = element.TileID;
                Tile tile = this.Tiles.GetByID(tileID);
                if (tile != null)
                {
                    res.AddUnique(tile);
                }
            }
            return res;
        }

        protected override void DoTileRegion(TiledRegion region, Surface surface)
        {
            // The region's own surface overrides the passed one.
            if (region.Surface != null)
            {
                surface = region.Surface;
            }

            // Only counts are compared, not which tiles are present. Example: a module with 3
            // unique tiles and only 2 tiles chosen returns here before any solving.
            if (this.Tiles.Count < TileModule.GetUniqueTilesCount())
            {
                //Недостаточно плиток выбрано, не отображаем шаблон, чтобы не нагружать машину
                return;
            }
            // Solving happens at most once per invalidation; a failed solve leaves IsSolved false
            // and the region untiled, and it is tried again on the next call.
            if (!IsSolved)
            {
                SolveModule();
            }
            if (!IsSolved)
            {
                //Не решается, не облицовуем
                return;
            }

            Area regionArea = GetRegionArea(region);
            // Stripe modules take a separate path that does not receive the surface.
            if (TileModule.IsStripe)
            {
                TileModuleTools.TileRegionWithStripeModule(TileModule, region, regionArea);
            }
            else
            {
                TileModuleTools.TileRegionWithModule(TileModule, region, regionArea, surface);

            }
        }


        #region Module manage

        /// <summary>
        /// Update module vectors by solving it again
        /// </summary>
        public void SolveModule()
        {
            // Manual modules count as solved without computing anything, so Vector1 and Vector2
            // keep their user-set values.
            if (IsManual)
            {
                IsSolved = true;
                return;
            }
            Vector2D vector1, vector2;
            bool solved = TileModuleTools.SolveModule(TileModule, out vector1, out vector2);
            // The vectors are written even when the solve fails; IsCorrect later rejects NaN
            // vectors.
            TileModule.Vector1 = vector1;
            TileModule.Vector2 = vector2;
            IsSolved = solved;
        }

        public void Invalidate(bool updateElements)
        {
            if (updateElements)
            {
                // updateElements also drops each element's cached sizes and shape, for when tile
                // geometry itself changed.
                foreach (ModuleElement element in TileModule.Elements)
                {
                    element.InvalidateSizes();
                    element.InvalidateShape();
                }
            }
            // The flag is cleared in both cases, so the next tiling pass solves again.
            IsSolved = false;
        }

        #endregion


        #region serialization
        private ModuleSchema(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            TileModule = (TileModule)info.GetValue("m_tileModule", typeof(TileModule));

            IsSolved = info.GetBoolean("m_isSolved");

            SerializationInfoEx operativeInfo = new SerializationInfoEx(info);
            // Read with a default of false, so a stream without this entry loads as an automatic
            // module.
            IsManual = operativeInfo.GetValue<bool>("m_isManual", false);

        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_tileModule", TileModule);
            info.AddValue("m_isSolved", IsSolved);
            info.AddValue("m_isManual", IsManual);
        }

        #endregion //serialization


        #region DeepCloneable
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new ModuleSchema(this, mapDict);
        }

        private ModuleSchema(ModuleSchema s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            TileModule = DeepCloneable.CopyIfNotNull(s.TileModule, mapDict);
            IsSolved = s.IsSolved;
            IsManual = s.IsManual;
        }
        #endregion//DeepCloneable

        public bool IsCorrect()
        {
            if (TileModule == null)
            {
                return false;
            }
            // Stripe modules are accepted without checking vectors or the solved flag.
            if (TileModule.IsStripe)
            {
                return true;
            }
            Vector2D v1 = TileModule.Vector1;
            Vector2D v2 = TileModule.Vector2;
            if (v1.IsNaN() || v2.IsNaN())
            {
                return false;
            }

            // The lattice is rejected when the two vectors lie within 0.1 rad of collinear in
            // either direction; an absolute angle of π − 0.05, for example, falls in the parallel
            // band.
            double phi = Math.Abs(v1.GetAngle(v2));

            bool parallel = phi > Math.PI - 0.1 && phi < Math.PI + 0.1;
            if (phi > -0.1 && phi < 0.1 || parallel)
            {
                return false;
            }

            // Valid geometry is not enough: an automatic module must also be solved.
            return IsManual || IsSolved;
        }
        public override bool EqualSchema(TilingSchema tilingSchema)
        {
            // The exact runtime type must match first, then the module, both flags, and finally
            // the base schema data.
            if (GetType() != tilingSchema.GetType())
            {
                return false;
            }
            ModuleSchema ms = tilingSchema as ModuleSchema;
            if (ms == null)
            {
                return false;
            }
            if (!TileModule.EqualModule(ms.TileModule))
            {
                return false;
            }
            if (IsManual != ms.IsManual)
            {
                return false;
            }
            if (IsSolved != ms.IsSolved)
            {
                return false;
            }

            return base.EqualSchema(tilingSchema);
        }
    }
}
