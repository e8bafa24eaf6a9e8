/*
 * Fills a wall region from a WallTileBoard made of sections. Once the region has a parent, it
 * builds its cosmetic and fill regions through a creator chosen by the board's orientation. It
 * then copies each region's tiling, material, border or edge settings back into the matching
 * section. Decoration maps from the old tiled regions are carried over to new tiled regions whose
 * areas overlap them. CreateSectionsFromRegions works the other way and rebuilds the sections from
 * the current regions. Setting the board pushes the region's joint settings into the bottom tiling
 * section, and cloning, deep cloning and serialization each copy the board and the joint settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Regions.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions
{
    [global::System.Serializable()]
    public class WallTileBoardRegion : FilledRegion
    {
        /// <summary>
        /// The property setter also runs UpdateJoints, but deserialization and the deep-clone
        /// constructor write this field directly and skip that step.
        /// </summary>
        private WallTileBoard m_tileBoard;

        #region Constructors
        public WallTileBoardRegion(JointSettings js)
        {
            ParentChanged += OnParentChanged;
            JointSettings = js;
        }
        #endregion

        #region Stone mask generation

        /// <summary>
        /// The setter calls UpdateJoints, which reads WallTileBoard.Sections, so the value must not
        /// be null.
        /// </summary>
        public WallTileBoard WallTileBoard
        {
            get { return m_tileBoard; }
            set
            {
                m_tileBoard = value;
                UpdateJoints();
            }
        }

        public JointSettings JointSettings { get; private set; }

        /// <summary>
        /// Regions are built and synchronized only when a parent exists; clearing the parent does
        /// nothing here.
        /// </summary>
        private void OnParentChanged(object sender, EventArgs e)
        {
            if (ParentRegion != null)
            {
                CreateRegions();
                EnsureBoardSynchronized();
            }
        }

        public void CreateRegionsForced()
        {
            CreateRegions();
        }

        public RegionAllocationTypes AllocationType { get; set; }

        /// <summary>
        /// Horizontal and Vertical boards both use HorizontalBoardCreator, SymmetricEdges uses
        /// SymmetricBoardCreator, and any other value throws. The decoration maps are captured
        /// before CosmeticRegions is cleared, because they are read from the regions about to be
        /// replaced. FillRegion is set to null so the creator can supply one, with an empty
        /// TexturedRegion as the fallback.
        /// </summary>
        protected virtual void CreateRegions()
        {
            if (WallTileBoard == null)
                throw new InvalidOperationException("WallTileBoard == null");

            IBoardCreator boardCreator;
            switch (WallTileBoard.Orientation)
            {
                case WallBoardOrientation.Horizontal:
                case WallBoardOrientation.Vertical:
                    boardCreator = new HorizontalBoardCreator(this);
                    break;
                case WallBoardOrientation.SymmetricEdges:
                    boardCreator = new SymmetricBoardCreator(this);
                    break;
                default:
                    throw new NotImplementedException();

            }

            Dictionary<Area, DecorationMap> decoMaps = CalculateDecorationMaps();
            CosmeticRegions.Clear();
            FillRegion = null;
            boardCreator.CreateRegions();
            if (FillRegion == null)
            {
                FillRegion = new TexturedRegion();
            }

            RestoreDecoMaps(decoMaps);
        }

        /// <summary>
        /// For each saved area, every tiled region in the hierarchy whose area overlaps it with
        /// positive size receives clones of the saved tiles. A region that overlaps two old areas
        /// therefore receives both sets. Tiles are invalidated afterwards so they are rebuilt with
        /// the decorations.
        /// </summary>
        private void RestoreDecoMaps(Dictionary<Area, DecorationMap> decoMaps)
        {
            foreach (var kvp in decoMaps)
            {
                Area prevArea = kvp.Key;
                foreach (var tiledRegion in RegionsInHiererhy.OfType<TiledRegion>())
                {
                    var region = tiledRegion.FullArea ?? tiledRegion.Area;
                    Area intersection = region.Clone();
                    intersection.Intersect(prevArea);
                    if (intersection.CalculateArea() > 0)
                    {
                        foreach (var tile in kvp.Value)
                        {
                            tiledRegion.DecorationMap.Add(tile.Clone());
                        }

                        tiledRegion.InvalidateTiles();
                    }
                }
            }
        }

        /// <summary>
        /// Keys are FullArea, or Area when FullArea is null, and only regions with at least one
        /// decoration are included; Dictionary.Add throws if two regions give equal keys.
        /// </summary>
        private Dictionary<Area, DecorationMap> CalculateDecorationMaps()
        {
            Dictionary<Area, DecorationMap> result = new Dictionary<Area, DecorationMap>();
            foreach (var tiledRegion in RegionsInHiererhy.OfType<TiledRegion>())
            {
                if (tiledRegion.DecorationMap?.Count > 0)
                {
                    result.Add(tiledRegion.FullArea ?? tiledRegion.Area, tiledRegion.DecorationMap);
                }
            }

            return result;
        }

        /// <summary>
        /// Only the five joint values are copied, and only when the bottom section is a
        /// TilingSection; other section types are left as they are.
        /// </summary>
        private void UpdateJoints()
        {
            if (GetBottomSection() is TilingSection section)
            {
                section.JointSettings.OutsideJointKoef = JointSettings.OutsideJointKoef;
                section.JointSettings.OutsideExtraJoint = JointSettings.OutsideExtraJoint;
                section.JointSettings.ToWallJoint = JointSettings.ToWallJoint;
                section.JointSettings.ToMuralJoint = JointSettings.ToMuralJoint;
                section.JointSettings.ToFloorJoint = JointSettings.ToFloorJoint;
            }
        }

        #endregion


        /// <summary>
        /// Returns the first section that is not IsUnavailable. If there are no sections or all of
        /// them are unavailable, it returns FillSection, which may itself be null.
        /// </summary>
        public WallTileBoardSection GetBottomSection()
        {
            if (WallTileBoard.Sections.Count == 0)
            {
                return WallTileBoard.FillSection;
            }
            foreach (WallTileBoardSection section in WallTileBoard.Sections)
            {
                if (!section.IsUnavailable)
                {
                    return section;
                }
            }
            return WallTileBoard.FillSection;
        }
        public override Region Clone()
        {
            // Assigning the cloned board goes through the setter, so UpdateJoints runs on the
            // clone as well; JointSettings is cloned only when present.
            WallTileBoardRegion clone = (WallTileBoardRegion)base.Clone();
            clone.WallTileBoard = WallTileBoard.Clone();
            if (JointSettings != null)
            {
                clone.JointSettings = JointSettings.Clone();
            }

            return clone;
        }

        /// <summary>
        /// Without a Surface this does nothing. Each section region is matched by type to a section
        /// type, and pairs that do not match are skipped. For an EdgeSection the region is cast to
        /// EdgeBorder, so any other FreeBorderRegion paired with an EdgeSection throws
        /// InvalidCastException.
        /// </summary>
        public void EnsureBoardSynchronized()
        {
            if (Surface == null)
            {
                return;
            }

            foreach (WallTileBoardSection section in WallTileBoard.AllSections)
            {
                foreach (var sectionRegion in section.SectionRegions)
                {
                    if (sectionRegion is TiledRegion tiledRegion)
                    {
                        if (section is TilingSection tilingSection)
                        {
                            SynchronizeTiling(tilingSection, tiledRegion);
                        }
                    }
                    else if (sectionRegion is TexturedRegion texturedRegion)
                    {
                        if (section is MaterialSection materialSection)
                        {
                            SynchronizeMaterials(materialSection, texturedRegion);
                        }
                    }
                    else if (sectionRegion is FreeBorderRegion freeBorderRegion)
                    {
                        if (section is Priteza.Datamodel.Tiles.Tiling.ConceptBoards.BorderSection borderSection)
                        {
                            SynchronizeBorders(borderSection, freeBorderRegion);
                        }
                        else if (section is EdgeSection edgeSection)
                        {
                            var profiles = ((EdgeBorder)sectionRegion).GetProfiles();
                            if (profiles.Count > 0)
                            {
                                edgeSection.EdgeObject = profiles[0].EdgeObject;
                            }
                        }
                    }
                }
            }
        }

        private void SynchronizeBorders(Priteza.Datamodel.Tiles.Tiling.ConceptBoards.BorderSection borderSection, FreeBorderRegion borderRegion)
        {
            // The schema and joint settings are cloned, but the corner schema is assigned by
            // reference.
            borderSection.TilingSchema = borderRegion.BorderTS.Clone();
            if (borderRegion.JointSettings != null)
            {
                borderSection.SetJointSettings(borderRegion.JointSettings.Clone());
            }
            borderSection.CornerSchema = borderRegion.CornerTS;
            borderSection.CornerType = borderRegion.CornerType;
        }

        /// <summary>
        /// Copies schema, joints and grid angle, then runs PerformFixup, which may move the
        /// children's starting points. A child moved by a squared distance over 0.5 gets its old
        /// point back, and that point is kept as the section's custom starting point. For example,
        /// (0,0) moved to (1,0) gives a squared distance of 1, so the move is reverted. Once a
        /// child is in ChangedRegions it is never reverted again.
        /// </summary>
        private void SynchronizeTiling(TilingSection section, TiledRegion tiledRegion)
        {
            section.TilingSchema = tiledRegion.TilingSchema.Clone();
            section.SetJointSettings(tiledRegion.JointSettings.Clone());
            section.TileGridAngle = tiledRegion.TileGridAngle;

            Dictionary<Region, Point2D> beforeFixupStartingPoints = new Dictionary<Region, Point2D>();
            foreach (TiledRegion child in section.SectionRegions.OfType<TiledRegion>())
            {
                beforeFixupStartingPoints.Add(child, child.StartingPoint);
            }
            section.PerformFixup(WallTileBoard.Orientation);

            foreach (TiledRegion child in section.SectionRegions.OfType<TiledRegion>())
            {
                if (beforeFixupStartingPoints.ContainsKey(child))
                {
                    var fixedStartingPoint = beforeFixupStartingPoints[child];
                    if (child.StartingPoint.DistanceSqr(fixedStartingPoint) > 0.5 && !section.ChangedRegions.Contains(child))
                    {
                        section.ChangedRegions.Add(child);
                        child.StartingPoint = fixedStartingPoint;
                        section.CustomStartingPoint = fixedStartingPoint;
                    }
                }
            }
        }

        private void SynchronizeMaterials(MaterialSection mSection, TexturedRegion texturedRegion)
        {
            // The section gets a copy of the region's material rather than the same instance.
            mSection.Material = (RegionMaterial)texturedRegion.Material.Copy();
        }

        public void RecreateRegionsIfNecessary()
        {
            // One empty section is enough to rebuild the whole board, so the loop stops after the
            // first rebuild.
            foreach (WallTileBoardSection section in WallTileBoard.AllSections)
            {
                if (section.SectionRegions.Count == 0)
                {
                    CreateRegionsForced();
                    return;
                }
            }
        }

        /// <summary>
        /// Only the first section that holds the region is updated, and nothing happens if no
        /// section holds it.
        /// </summary>
        public void MoveStartingPoint(TiledRegion tiledRegion)
        {
            WallTileBoardSection section = WallTileBoard.AllSections.FirstOrDefault(s => s.SectionRegions.Contains(tiledRegion));
            if (section != null)
            {
                section.CustomStartingPoint = tiledRegion.StartingPoint;
            }
        }

        #region ISerializable methods
        protected WallTileBoardRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Joint settings are stored under the key "m_jointSettings"; AllocationType falls back
            // to Undefined when its key is absent.
            JointSettings = (JointSettings)info.GetValue("m_jointSettings", typeof(JointSettings));
            m_tileBoard = (WallTileBoard)info.GetValue("m_tileBoard", typeof(WallTileBoard));
            var infoEx = new SerializationInfoEx(info);
            AllocationType = infoEx.GetValue<RegionAllocationTypes>("AllocationType", RegionAllocationTypes.Undefined);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_jointSettings", JointSettings);
            info.AddValue("m_tileBoard", m_tileBoard);
            info.AddValue("AllocationType", AllocationType);
        }
        #endregion

        #region DeepClone methods
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new WallTileBoardRegion(this, mapDict);
        }

        protected WallTileBoardRegion(WallTileBoardRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // The board is copied with Clone rather than deep-cloned through mapDict, so it is not
            // entered in the clone map.
            m_tileBoard = srcObj.m_tileBoard.Clone();
            JointSettings = srcObj.JointSettings?.Clone();
        }
        #endregion

        /// <summary>
        /// Copies section region lists by index into the cloned board, so both boards share the
        /// same region instances. This relies on the clone having at least as many Sections and
        /// TopSections as the source. The fill regions are copied only when the clone has a
        /// FillSection.
        /// </summary>
        public WallTileBoardRegion CloneWithRegions()
        {
            WallTileBoardRegion clone = (WallTileBoardRegion)Clone();
            for (int i = 0; i < WallTileBoard.Sections.Count; i++)
            {
                clone.WallTileBoard.Sections[i].SectionRegions.AddRange(WallTileBoard.Sections[i].SectionRegions);
            }

            for (int i = 0; i < WallTileBoard.TopSections.Count; i++)
            {
                clone.WallTileBoard.TopSections[i].SectionRegions.AddRange(WallTileBoard.TopSections[i].SectionRegions);
            }

            clone.WallTileBoard.FillSection?.SectionRegions.AddRange(WallTileBoard.FillSection.SectionRegions);
            return clone;
        }

        /// <summary>
        /// Sections are rebuilt in CosmeticRegions order. Each tiled region becomes a Uni
        /// TilingSection and each textured region becomes a MaterialSection, both with an absolute
        /// height equal to the region's bounds height. Regions of other types are skipped. The fill
        /// region, if any, becomes the FillSection with Fill height type.
        /// </summary>
        public void CreateSectionsFromRegions()
        {
            WallTileBoard.Sections.Clear();
            WallTileBoard.FillSection = null;
            foreach (Region region in CosmeticRegions)
            {
                if (region is TiledRegion tiledRegion)
                {
                    TilingSection tilingSection = new TilingSection(tiledRegion.JointSettings, tiledRegion.TilingSchema, WBSectionType.Uni);
                    tilingSection.HeightType = WBSectionHeightType.Absolute;
                    tilingSection.AbsoluteHeight = tiledRegion.Area.GetBounds().Height;
                    WallTileBoard.Sections.Add(tilingSection);
                }
                else if (region is TexturedRegion texturedRegion)
                {
                    MaterialSection materialSection = new MaterialSection(texturedRegion.Material, 0);
                    materialSection.HeightType = WBSectionHeightType.Absolute;
                    materialSection.AbsoluteHeight = texturedRegion.Area.GetBounds().Height;
                    WallTileBoard.Sections.Add(materialSection);
                }
            }

            if (FillRegion != null)
            {
                if (FillRegion is TiledRegion tiledFill)
                {
                    TilingSection fillSection = new TilingSection(tiledFill.JointSettings, tiledFill.TilingSchema, WBSectionType.Uni);
                    fillSection.HeightType = WBSectionHeightType.Fill;
                    fillSection.AbsoluteHeight = 1;
                    WallTileBoard.FillSection = fillSection;
                }

                if (FillRegion is TexturedRegion texturedFill)
                {
                    MaterialSection fillSection = new MaterialSection(texturedFill.Material, 0);
                    fillSection.HeightType = WBSectionHeightType.Fill;
                    fillSection.AbsoluteHeight = 1;
                    WallTileBoard.FillSection = fillSection;
                }
            }
        }
    }
}
