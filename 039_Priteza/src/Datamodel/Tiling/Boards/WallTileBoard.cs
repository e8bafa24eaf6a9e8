/*
 * Models a wall tiling board as stacked sections: bottom sections in Sections, measured upward
 * from zero, TopSections measured downward from the wall height, and one FillSection that covers
 * the space left between them. Most queries walk AllSections in that fixed order, so positional
 * comparisons between two boards line up section by section. Edits that change a section's height,
 * such as RemoveSection and SetSectionHeight, then move the CustomStartingPoint of the sections
 * after it through ShiftFromSection. Removal also merges neighbouring equal bottom sections.
 * Serialization writes named values, and the deserializing constructor reads them back with
 * fallbacks and then replaces plain base-type sections with concrete ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.Rules;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Region = Priteza.Datamodel.Regions.Region;

namespace Priteza.Datamodel.Tiling.Boards
{
    /// <summary>
    /// Serializable board whose custom serialization is the GetObjectData method and the protected
    /// constructor at the end of the class; both must use the same keys.
    /// </summary>
    [Serializable]
    public class WallTileBoard : TilingBoard
    {
        /// <summary>
        /// Fallback width for the default constructor, Clone (when the width is not positive) and
        /// deserialization (when the key is absent).
        /// </summary>
        public const double DefaultWidth = 1800.0;
        /// <summary>
        /// Fallback height, used in the same three places as DefaultWidth.
        /// </summary>
        public const double DefaultHeight = 2500.0;
        private const WallBoardOrientation DefaultOrientation = WallBoardOrientation.Horizontal;
        #region Фиксированный размер стенда

        /// <summary>
        /// Фиксированый размер стенда
        /// </summary>
        private bool m_isFixedSize;

        #endregion Фиксированный размер стенда

        #region Область просмотра

        /// <summary>
        /// Область просмотра
        /// </summary>
        public BoardViewPart ViewPart { get; private set; } = BoardViewPart.Center;

        #endregion Область просмотра

        #region Верхние секции

        /// <summary>
        /// Верхние секции
        /// </summary>
        public WallTBoardSectionCollection TopSections { get; private set; }
            = new WallTBoardSectionCollection();

        #endregion Верхние секции

        #region Секции

        /// <summary>
        /// Секции
        /// </summary>
        public WallTBoardSectionCollection Sections { get; private set; }
            = new WallTBoardSectionCollection();

        #endregion Секции

        #region .ctor

        /// <summary>
        /// Starts with no source tile set id (-1, the same value deserialization falls back to),
        /// zero unique tile counts and the default size.
        /// </summary>
        public WallTileBoard()
        {
            SourceTileSetId = -1;
            UniqueUniTilesCount = 0;
            UniqueBorderTilesCount = 0;
            Width = DefaultWidth;
            Height = DefaultHeight;
        }

        /// <summary>
        /// Only changes which part GetViewPartBounds returns; no geometry is recomputed here.
        /// </summary>
        public void SetViewPart(BoardViewPart viewPart)
        {
            ViewPart = viewPart;
        }

        /// <summary>
        /// Appends the given rules to the inherited Rules collection. Width, Height and
        /// SourceTileSetId are not set here, so Clone assigns them in its object initializer right
        /// after calling this constructor.
        /// </summary>
        public WallTileBoard(IEnumerable<TilingRule> rules)
        {
            Rules.AddRange(rules);
        }
        #endregion

        #region Публичные свойства
        public bool IsFixedSize
        {
            get { return m_isFixedSize; }
            set { m_isFixedSize = value; }
        }

        /// <summary>
        /// Ширина
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Высота
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Ориентация стенда
        /// </summary>
        public WallBoardOrientation Orientation { get; set; }

        /// <summary>
        /// Количество плиток на бордюры
        /// </summary>
        public int UniqueBorderTilesCount { get; private set; }

        /// <summary>
        /// Количество уникальных плиток
        /// </summary>
        public int UniqueUniTilesCount { get; private set; }

        /// <summary>
        /// Идентификатор TileSet'а из которого создана текущая стромха
        /// </summary>
        public int SourceTileSetId { get; set; }

        /// <summary>
        /// TileSet, из которого создана текущая стромха
        /// </summary>
        public TileSet TileSet { get; set; }

        /// <summary>
        /// The single section that takes the remaining space; AllSections yields it after all
        /// bottom and top sections.
        /// </summary>
        public WallTileBoardSection FillSection
        {
            get { return m_fillSection; }
            set { m_fillSection = value; }
        }


        private WallTileBoardSection m_fillSection;
        #endregion

        /// <summary>
        /// Order is fixed: bottom sections, then top sections, then FillSection, which is yielded
        /// even when it is null. IsEqualStructure, CompareSectionsTileIDs and the positional
        /// lookups depend on this order.
        /// </summary>
        public IEnumerable<WallTileBoardSection> AllSections
        {
            get
            {
                foreach (WallTileBoardSection section in Sections)
                {
                    yield return section;
                }
                foreach (WallTileBoardSection section in TopSections)
                {
                    yield return section;
                }

                yield return FillSection;
            }
        }

        /// <summary>
        /// Flattens the SectionRegions of every section, in AllSections order.
        /// </summary>
        public IEnumerable<Region> AllRegions
        {
            get
            {
                foreach (WallTileBoardSection section in AllSections)
                {
                    foreach (Region region in section.SectionRegions)
                    {
                        yield return region;
                    }
                }
            }
        }

        /// <summary>
        /// Write-only switch that is pushed down to every section, the fill section included.
        /// </summary>
        public bool IsPortableSerialization
        {
            set
            {
                foreach (WallTileBoardSection section in AllSections)
                {
                    section.IsPortableSerialization = value;
                }
            }
        }

        #region Методы
        /// <summary>
        /// Получить все секции
        /// </summary>
        /// <returns></returns>
        public WallTBoardSectionCollection GetAllSections()
        {
            // Returns a new collection built from a snapshot of AllSections, so adding to or
            // removing from it does not change the board.
            return new WallTBoardSectionCollection(AllSections);
        }

        /// <summary>
        /// Получить секцию по регион, учитывая клонирование доски
        /// </summary>
        /// <param name="region">регион уже имеющейся доски</param>
        /// <returns></returns>
        public WallTileBoardSection GetSection(Region region)
        {
            // Pairs each region with its owning section and matches the region by reference only,
            // so an equal but distinct region object (for example one from a cloned board) gives
            // null.
            return AllSections.
                SelectMany(section => section.SectionRegions,
                            (section, r) => new { section, r })
                            .Where(a => ReferenceEquals(a.r, region))
                            .Select(a => a.section)
                            .FirstOrDefault();
        }

        /// <summary>
        /// Maps a section of another board to the section at the same slot on this board: same
        /// collection (bottom or top) and same index, or the fill slot. Example: board.Sections[2]
        /// maps to this.Sections[2] when this board has at least three bottom sections; otherwise
        /// the result is null.
        /// </summary>
        public WallTileBoardSection FindEqualSection(WallTileBoardSection section, WallTileBoard board)
        {
            // Membership and index use the collection's own Contains and IndexOf, while the fill
            // slot further down is matched by reference only.
            if (board.Sections.Contains(section))
            {
                int index = board.Sections.IndexOf(section);
                if (index >= 0)
                {
                    // Count >= index + 1 is the bounds check on this board's collection.
                    if (this.Sections.Count >= index + 1)
                    {
                        return this.Sections[index];
                    }
                }
            }
            else if (board.TopSections.Contains(section))
            {
                int index = board.TopSections.IndexOf(section);
                if(index >= 0)
                {
                    if (this.TopSections.Count >= index + 1)
                    {
                        return this.TopSections[index];
                    }
                }
            }
            else if (ReferenceEquals(board.FillSection, section))
            {
                return this.FillSection;
            }
            return null;
        }

        /// <summary>
        /// Получить секцию заднего фона под которым находится данная точка
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public WallTileBoardSection GetSection(Point2D point)
        {
            // Sections are searched in AllSections order and the first hit wins, so a point lying
            // in regions of two sections resolves to the earlier one.
            foreach (WallTileBoardSection section in AllSections)
            {
                foreach (Region region in section.SectionRegions)
                {
                    // взять все "простые" регионы, если они есть в точке, вернуть секцию
                    ContainerRegion containerRegion = region as ContainerRegion;
                    // A container region is tested through the visible regions in its hierarchy,
                    // not through its own Area.
                    if (containerRegion != null)
                    {
                        foreach (VisibleRegion nested in containerRegion.RegionsInHiererhy.OfType<VisibleRegion>())
                        {
                            if (nested.Area.Contains(point))
                                return section;
                        }
                    }
                    else
                    {
                        if (region.Area.Contains(point))
                            return section;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Содержится ли указанная секция данной доске
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public bool ContainsSection(WallTileBoardSection section)
        {
            // Checks bottom sections, then top sections, then the fill slot, comparing with ==
            // each time.
            if (Sections.Any(section1 => section1 == section))
            {
                return true;
            }

            if (TopSections.Any(section1 => section1 == section))
            {
                return true;
            }

            return FillSection == section;
        }

        /// <summary>
        /// Заменить секцию
        /// </summary>
        /// <param name="sectionToReplace">секция, которую нужно заменить</param>
        /// <param name="newSection">на какую заменить</param>
        public void ReplaceSection(WallTileBoardSection sectionToReplace, WallTileBoardSection newSection)
        {
            // The fill slot is checked first; a bottom or top section is replaced at the same
            // index so the stacking order is kept. If the section is not on the board, nothing
            // changes.
            if (FillSection == sectionToReplace)
            {
                FillSection = newSection;
            }
            else if (Sections.Contains(sectionToReplace))
            {
                int index = Sections.IndexOf(sectionToReplace);
                Sections.RemoveAt(index);
                Sections.Insert(index, newSection);
            }
            else if (TopSections.Contains(sectionToReplace))
            {
                int index = TopSections.IndexOf(sectionToReplace);
                TopSections.RemoveAt(index);
                TopSections.Insert(index, newSection);
            }
        }

        /// <summary>
        /// Sums the heights of all sections, passing 100000 as the wall size to GetHeight. Returns
        /// NaN as soon as any section has the Fill height type, because its height has no fixed
        /// value. Example: two sections of 300 and 200 give 500 horizontally and 1000 vertically.
        /// </summary>
        public override double Measure()
        {
            double min = 0;
            foreach (WallTileBoardSection section in AllSections)
            {
                if (section.HeightType == WBSectionHeightType.Fill)
                    return Double.NaN;

                min += section.GetHeight(100000, Orientation);
            }
            // In vertical orientation the sum is doubled.
            if (Orientation == WallBoardOrientation.Vertical)
                min *= 2;
            return min;
        }

        /// <summary>
        /// Установить количество уникальных плиток
        /// </summary>
        /// <param name="uniCount"></param>
        public void SetUniqueUniTilesCount(int uniCount)
        {
            UniqueUniTilesCount = uniCount;
        }

        /// <summary>
        /// Установить количество плиток для бордюр
        /// </summary>
        /// <param name="bordersCount"></param>
        public void SetUniqueBorderTilesCount(int bordersCount)
        {
            UniqueBorderTilesCount = bordersCount;
        }

        /// <summary>
        /// Convenience overload with no defaults. Removing the fill section then throws
        /// ArgumentNullException, which becomes false. The plain ArgumentException for a section
        /// that is not on the board is not caught and reaches the caller.
        /// </summary>
        public bool RemoveSection(WallTileBoardSection section)
        {
            try
            {
                RemoveSection(section, null, null);
                return true;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
        }

        /// <summary>
        /// Удалить секцию из стендочки
        /// </summary>
        /// <param name="section">Удаляемая секция</param>
        /// <param name="defaultJS">Стандартные швы</param>
        /// <param name="defaultTexture">Стандартная текстура фона</param>
        public void RemoveSection(WallTileBoardSection section,
                                  JointSettings defaultJS,
                                  RegionMaterial defaultTexture)
        {
            // Both indexes and the height are read before anything is removed, because
            // ShiftFromSection finds the section by index and would find nothing after removal.
            int index = Sections.IndexOf(section);
            int topIndex = TopSections.IndexOf(section);
            double originalHeight = section.GetHeight(Double.MaxValue, Orientation);
            // Sections after the removed one move back by its height: along Y for horizontal
            // boards, and along both axes otherwise (matching the two-axis shift in
            // ShiftFromSection(section, double)).
            Vector2D shift = Orientation == WallBoardOrientation.Horizontal
                                 ? new Vector2D(0, -originalHeight)
                                 : new Vector2D(-originalHeight, -originalHeight);
            ShiftFromSection(section, shift);
            if (index != -1)
            {
                Sections.Remove(section);
            }
            else if (topIndex != -1)
            {
                TopSections.Remove(section);
            }
            else if (FillSection == section)
            {
                // Both defaults are checked only when the fill section is removed, since only that
                // case builds a replacement.
                if (defaultJS == null)
                {
                    throw new ArgumentNullException("defaultJS");
                }
                if (defaultTexture == null)
                {
                    throw new ArgumentNullException("defaultTexture");
                }

                FillSection = WallTileBoardSection.GetDefaultSection(defaultTexture);
            }
            else
            {
                throw new System.ArgumentException("Section was not found in wallboard.");
            }

            // After removal, the bottom sections on either side of the gap may now be equal
            // neighbours, so they are merged.
            JoinEqualSections();
        }

        /// <summary>
        /// Merges adjacent equal bottom sections into the first one of each run and returns whether
        /// anything merged. TopSections are not merged.
        /// </summary>
        public bool JoinEqualSections()
        {
            // These static switches make EqualsTo ignore bounds and heights during the merge.
            // Because they are static, they affect every section comparison made while the loop
            // runs. The finally block sets them back to true even if an exception is thrown.
            TilingSection.CompareBounds = false;
            WallTileBoardSection.EqualsCompareHeights = false;
            var result = false;
            try
            {
                for (var i = 0; i < Sections.Count - 1; i++)
                {
                    var sec1 = Sections[i];
                    var sec2 = Sections[i + 1];
                    if (sec1.EqualsTo(sec2))
                    {
                        // If both sections use the same height type, their AbsoluteHeight values
                        // are added. Otherwise both heights are resolved with Double.MaxValue as
                        // the wall size and the merged section becomes Absolute. Example: 300
                        // absolute plus a section resolving to 200 gives Absolute 500.
                        if (sec1.HeightType == sec2.HeightType)
                        {
                            sec1.AbsoluteHeight += sec2.AbsoluteHeight;
                        }
                        else
                        {
                            var height1 = sec1.GetHeight(Double.MaxValue, Orientation);
                            var height2 = sec2.GetHeight(Double.MaxValue, Orientation);
                            sec1.HeightType = WBSectionHeightType.Absolute;
                            sec1.AbsoluteHeight = height1 + height2;
                        }
                        // After removing the merged neighbour, the index is decremented so the
                        // same section is compared with its new neighbour. Example: for A, A', A''
                        // all equal, both merge into A.
                        Sections.RemoveAt(i + 1);
                        i--;
                        result = true;
                    }
                }
            }
            finally
            {
                TilingSection.CompareBounds = true;
                WallTileBoardSection.EqualsCompareHeights = true;
            }

            return result;
        }

        /// <summary>
        /// Сдвинуть все секции, которые идут за указанной
        /// </summary>
        /// <param name="initialSection">Начальная секция</param>
        /// <param name="shift">Величина сдвигания</param>
        public void ShiftFromSection(WallTileBoardSection initialSection,
                                     Vector2D shift)
        {
            // Only sections after the given one in its own collection are shifted, and only those
            // with a custom starting point (non-NaN). For a bottom section the fill section is
            // shifted too, since it lies above all bottom sections. For a top section it is not. A
            // section found in neither collection causes no shift.
            var index = Sections.IndexOf(initialSection);
            var topIndex = TopSections.IndexOf(initialSection);
            if (index != -1)
            {
                for (int i = index + 1; i < Sections.Count; i++)
                {
                    if (!Sections[i].CustomStartingPoint.IsNaN())
                    {
                        Sections[i].CustomStartingPoint += shift;
                    }
                }
                if (!FillSection.CustomStartingPoint.IsNaN())
                {
                    FillSection.CustomStartingPoint += shift;
                }
            }
            else if (topIndex != -1)
            {
                for (int i = topIndex + 1; i < TopSections.Count; i++)
                {
                    if (!TopSections[i].CustomStartingPoint.IsNaN())
                    {
                        TopSections[i].CustomStartingPoint += shift;
                    }
                }
            }
        }

        /// <summary>
        /// Сдвинуть все секции, которые идут за указанной
        /// </summary>
        /// <param name="section">Начальная секция</param>
        /// <param name="value">Величина сдвигания</param>
        public void ShiftFromSection(WallTileBoardSection section,
                                     double value)
        {
            // Turns a scalar into the shift vector: (0, value) for horizontal boards and (value,
            // value) for any other orientation.
            Vector2D shift = this.Orientation == WallBoardOrientation.Horizontal
                                 ? new Vector2D(0, value)
                                 : new Vector2D(value, value);
            this.ShiftFromSection(section, shift);
        }

        /// <summary>
        /// Moves only the given section, and only when it has a custom starting point; later
        /// sections stay where they are.
        /// </summary>
        public void ShiftSection(WallTileBoardSection section, double value)
        {
            Vector2D shift = this.Orientation == WallBoardOrientation.Horizontal
                                 ? new Vector2D(0, value)
                                 : new Vector2D(value, value);


            if (!section.CustomStartingPoint.IsNaN())
                section.CustomStartingPoint = section.CustomStartingPoint + shift;
        }

        /// <summary>
        /// Получить количество секций определенного типа на текущей доске
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int GetSectionTypeCount(WBSectionType type)
        {
            // OfType drops null entries and sections that are not tiling sections before the types
            // are counted.
            return AllSections.OfType<TilingSection>().Count(tilingSection => tilingSection.Type == type);
        }

        /// <summary>
        /// Returns where the section starts on a wall of the given rectangle's height. Unavailable
        /// sections are skipped and contribute no height. A section that is not on the board gives
        /// 0, and so does a section that is itself unavailable.
        /// </summary>
        public double GetSectionMountingHeight(WallTileBoardSection pSection, Rectangle2D wallRect)
        {
            if (pSection.IsUnavailable)
            {
                return 0;
            }

            double mountHeight = 0;

            // A bottom section starts at the summed height of the available bottom sections below
            // it. The fill section starts above all of them.
            foreach (WallTileBoardSection section in Sections)
            {
                if (section.IsUnavailable)
                {
                    continue;
                }

                if (section == pSection)
                {
                    return mountHeight;
                }

                mountHeight += section.GetHeight(wallRect.Height, Orientation);
            }

            if (FillSection == pSection)
            {
                return mountHeight;
            }

            // Top sections are measured down from the wall height, and each section's own height
            // is subtracted before the match is checked, so the result is its lower edge. Example:
            // wall 2500 with top sections of 200 and 300 gives 2000 for the second.
            mountHeight = wallRect.Height;
            foreach (WallTileBoardSection section in
                TopSections.Where(section => !section.IsUnavailable))
            {
                mountHeight -= section.GetHeight(wallRect.Height, Orientation);
                if (section == pSection)
                {
                    return mountHeight;
                }
            }

            return 0;
        }

        /// <summary>
        /// Проверить 2 доски НА РАВЕНСТВО ССТРУКТУРЫ
        /// </summary>
        /// <param name="board"></param>
        /// <returns></returns>
        public bool IsEqualStructure(WallTileBoard board)
        {
            // Compares all sections position by position with EqualsTo, unavailable ones included.
            // This relies on both boards yielding AllSections in the same order.
            WallTBoardSectionCollection sections = new WallTBoardSectionCollection(AllSections);
            WallTBoardSectionCollection sections2 = new WallTBoardSectionCollection(board.AllSections);
            if (sections.Count != sections2.Count)
            {
                return false;
            }
            if (Orientation != board.Orientation)
            {
                return false;
            }
            for (int i = 0; i < sections.Count; i++)
            {
                WallTileBoardSection section = sections[i];
                // A null entry, for example an unset fill section, makes the boards count as
                // unequal.
                if (section == null)
                {
                    return false;
                }

                WallTileBoardSection section2 = sections2[i];
                if (section2 == null)
                {
                    return false;
                }
                if (!section.EqualsTo(section2))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Проверить 2 доски на равенство
        /// </summary>
        /// <param name="board"></param>
        /// <returns></returns>
        public bool IsEqual(WallTileBoard board)
        {
            // Adds two checks to the structural check: the same used tiles, and the same
            // per-section tile data from CompareSectionsTileIDs.
            if (!IsEqualStructure(board))
            {
                return false;
            }
            TileCollection tiles1 = board.GetUsedTiles();
            TileCollection tiles2 = GetUsedTiles();
            // The tile check compares counts and requires every tile of the other board to be
            // contained here. Duplicates are not matched one for one.
            if (tiles1.Count != tiles2.Count)
            {
                return false;
            }
            if (tiles1.Any(tile => !tiles2.Contains(tile)))
            {
                return false;
            }
            if (!CompareSectionsTileIDs(board))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверить 2 доски НА РАВЕНСТВО ССТРУКТУРЫ
        /// </summary>
        /// <param name="board"></param>
        /// <returns></returns>
        public bool EqualsBoard(WallTileBoard board)
        {
            // Looser than IsEqual: the structure check ignores unavailable sections, and
            // per-section tile IDs are not compared.
            if (!this.EqualsStructure(board))
            {
                return false;
            }
            TileCollection tiles1 = board.GetUsedTiles();
            TileCollection tiles2 = this.GetUsedTiles();
            if (tiles1.Count != tiles2.Count)
            {
                return false;
            }
            if (tiles1.Any(tile => !tiles2.Contains(tile)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Like IsEqualStructure, but only available sections are collected from each board before
        /// the counts are compared and the pairs are checked by position.
        /// </summary>
        public bool EqualsStructure(WallTileBoard board)
        {
            var activeSections = new List<WallTileBoardSection>();
            foreach (WallTileBoardSection s in this.AllSections)
            {
                if (!s.IsUnavailable)
                    activeSections.Add(s);
            }
            WallTBoardSectionCollection sections = new WallTBoardSectionCollection(activeSections);

            activeSections = new List<WallTileBoardSection>();
            foreach (WallTileBoardSection s in board.AllSections)
                if (!s.IsUnavailable)
                    activeSections.Add(s);
            WallTBoardSectionCollection sections2 = new WallTBoardSectionCollection(activeSections);

            if (sections.Count != sections2.Count)
            {
                return false;
            }

            if (this.Orientation != board.Orientation)
            {
                return false;
            }

            for (int i = 0; i < sections.Count; i++)
            {
                WallTileBoardSection section = sections[i];
                if (section == null)
                {
                    return false;
                }

                WallTileBoardSection section2 = sections2[i];
                if (section2 == null)
                {
                    return false;
                }

                // Tiling sections are compared with EqualsSimple; all other section types use
                // EqualsTo.
                if (section is TilingSection)
                {
                    if (!(section as TilingSection).EqualsSimple(section2))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!section.EqualsTo(section2))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Indexes the other board's sections with this board's count, so it is called only after
        /// IsEqualStructure has confirmed equal counts.
        /// </summary>
        private bool CompareSectionsTileIDs(WallTileBoard board)
        {
            WallTBoardSectionCollection sections = new WallTBoardSectionCollection(AllSections);
            WallTBoardSectionCollection sections2 = new WallTBoardSectionCollection(board.AllSections);
            for (int i = 0; i < sections.Count; i++)
            {
                WallTileBoardSection s1 = sections[i];
                WallTileBoardSection s2 = sections2[i];
                // Material pairs must be Equal. Tiling pairs must match in type, main tile ID and
                // joint settings. Mixed pairs are not rejected here.
                if (s1 is MaterialSection && s2 is MaterialSection)
                {
                    if (!s1.Equals(s2))
                    {
                        return false;
                    }
                }
                else
                {
                    TilingSection ts1 = s1 as TilingSection;
                    TilingSection ts2 = s2 as TilingSection;
                    if (ts1 != null && ts2 != null)
                    {
                        if (ts1.Type != ts2.Type)
                        {
                            return false;
                        }

                        if (ts1.TilingSchema.MainTile.TileID != ts2.TilingSchema.MainTile.TileID)
                        {
                            return false;
                        }
                        if (!ts1.JointSettings.Equals(ts2.JointSettings))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public WallTileBoard Clone()
        {
            // Sections and the fill section are copied through their own Clone methods, and a
            // non-positive width or height falls back to the defaults. The TileSet reference is
            // not part of the copy. Because the two boards keep parallel section layouts,
            // FindEqualSection can map sections between an original and its clone.
            return new WallTileBoard(Rules)
            {
                Orientation = this.Orientation,
                FillSection = FillSection?.Clone(),
                MainSeries = this.MainSeries,
                Name = this.Name,
                Sections = this.Sections.Clone(),
                TopSections = this.TopSections.Clone(),
                SourceTileSetId = this.SourceTileSetId,
                UniqueBorderTilesCount = this.UniqueBorderTilesCount,
                UniqueUniTilesCount = this.UniqueUniTilesCount,
                Width = this.Width > 0 ? this.Width : DefaultWidth,
                Height = this.Height > 0 ? this.Height : DefaultHeight,
                ViewPart = this.ViewPart,
                IsFixedSize = this.IsFixedSize
            };
        }

        /// <summary>
        /// Получить используемые в данный момент тайлы
        /// </summary>
        /// <returns></returns>
        public override TileCollection GetUsedTiles()
        {
            // Collects tiles from each available tiling section's schema. Tiles shared by several
            // sections are added once per section.
            TileCollection result = new TileCollection();
            foreach (WallTileBoardSection section in AllSections)
            {
                if (section.IsUnavailable)
                {
                    continue;
                }
                TilingSection tilingSection = section as TilingSection;
                if (tilingSection == null)
                {
                    continue;
                }
                result.AddRange(tilingSection.TilingSchema.GetUsedTiles());
            }
            return result;
        }

        public override List<RegionMaterial> GetUsedMaterials()
        {
            List<RegionMaterial> result = new List<RegionMaterial>();
            // Unavailable sections are filtered before OfType keeps material sections; sections
            // with a null material are skipped.
            foreach (MaterialSection section in AllSections.Where(section => !section.IsUnavailable).OfType<MaterialSection>())
            {
                if (section.Material != null)
                {
                    result.Add(section.Material);
                }
            }
            return result;
        }

        /// <summary>
        /// Each tiling section receives its own clone of the settings, so the sections never share
        /// one instance; other section types are left unchanged.
        /// </summary>
        public void ApplyDefaultJointSettings(JointSettings js)
        {
            if (js == null)
            {
                throw new ArgumentNullException("js");
            }

            foreach (WallTileBoardSection section in AllSections)
            {
                (section as TilingSection)?.SetJointSettings(js.Clone());
            }
        }

        /// <summary>
        /// Does nothing for a section that is not on the board (checked by reference). Otherwise it
        /// records the section's old resolved height and applies the new height type. It then
        /// normalises and clamps the height and shifts the following sections by the change in
        /// height. The isHorizontal argument is not read.
        /// </summary>
        public void SetSectionHeight(WallTileBoardSection section,
                                     WBSectionHeightType heightType,
                                     bool isHorizontal,
                                     double height,
                                     RegionMaterial defaultTexture)
        {
            if (AllSections.Any(boardSection => ReferenceEquals(boardSection, section)))
            {
                double oldShift = section.GetHeight(Double.MaxValue, this.Orientation);
                WBSectionHeightType previousHeightType = section.HeightType;
                section.HeightType = heightType;
                // Switching to Fill moves the section into the fill slot, replacing the previous
                // fill section, and takes it out of its bottom or top collection.
                if (heightType == WBSectionHeightType.Fill)
                {
                    section.HeightType = WBSectionHeightType.Fill;
                    this.FillSection = section;
                    if (Sections.IndexOf(section) != -1)
                    {
                        this.Sections.Remove(section);
                    }
                    else
                    {
                        this.TopSections.Remove(section);
                    }
                }
                else if (previousHeightType == WBSectionHeightType.Fill)
                {
                    Sections.Add(section);
                    FillSection = new MaterialSection(defaultTexture, 0.0)
                    {
                        HeightType = WBSectionHeightType.Fill
                    };
                }

                // Wall-type heights are divided by 100 before clamping. Example: 25 becomes 0.25.
                if (heightType == WBSectionHeightType.Wall)
                {
                    height /= 100;
                }

                // The height is clamped to the range 0 to 10000 after that division.
                if (height > 10000)
                {
                    height = 10000;
                }

                if (height < 0)
                {
                    height = 0;
                }
                section.AbsoluteHeight = height;

                // The shift is the difference between the new and old resolved heights. Example:
                // 300 to 500 shifts later sections by +200. A section now in the fill slot is in
                // neither collection, so nothing moves.
                double shift = section.GetHeight(double.MaxValue, Orientation) - oldShift;

                ShiftFromSection(section, shift);
            }
        }

        public RegionMaterial GetCeilMaterial()
        {
            // Returns the material of the first material section with the Fill height type, or
            // null when there is none.
            RegionMaterial result =
                AllSections.Select(section => section as MaterialSection).Where(
                    mSection => mSection != null && mSection.HeightType == WBSectionHeightType.Fill).Select(
                        mSection => mSection.Material).FirstOrDefault();
            return result;
        }

        /// <summary>
        /// Passes the call to every rule in Rules; the sections are not touched.
        /// </summary>
        public void DisconnectFromTheRoom()
        {
            foreach (TilingRule rule in this.Rules)
            {
                rule.DisconnectFromTheRoom();
            }
        }

        /// <summary>
        /// Builds the union of all section bounds. The first rectangle is copied, so Add never
        /// changes a section's own bounds. A board that contributes no section returns a new
        /// Rectangle2D.
        /// </summary>
        public Rectangle2D GetBounds()
        {
            Rectangle2D bounds = null;
            foreach (WallTileBoardSection section in AllSections)
            {
                Rectangle2D sectionBounds = section.GetBounds();
                if (bounds == null)
                {
                    bounds = new Rectangle2D(sectionBounds.X, sectionBounds.Y, sectionBounds.Width, sectionBounds.Height);
                }
                else
                {
                    bounds.Add(sectionBounds);
                }
            }
            return bounds ?? new Rectangle2D();
        }

        /// <summary>
        /// Получить секцию по координатам точки
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public WallTileBoardSection GetSectionByPoint(Point2D point)
        {
            // Unlike GetSection(Point2D), this tests only each region's own Area and does not look
            // into regions nested in containers.
            return AllSections.SelectMany(section => section.SectionRegions, (section, sectionRegion) =>
                            new { section, sectionRegion })
                .Where(a => a.sectionRegion.Area.Contains(point))
                .Select(a => a.section).FirstOrDefault();
        }

        /// <summary>
        /// Получить коллекцию линий, которые составляют верхжние грани данной секции
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public Line2DCollection GetSectionTopLines(WallTileBoardSection section)
        {
            // Returns the edges where the section meets the next one: the top edge (MaxY) for
            // horizontal boards and the left edge (MinX) for vertical boards.
            var bounds = section.GetBounds();
            if (this.Orientation == WallBoardOrientation.Horizontal)
            {
                return new Line2DCollection
                {
                    new Line2D(bounds.MinX, bounds.MaxY, bounds.MaxX, bounds.MaxY)
                };
            }

            if (this.Orientation == WallBoardOrientation.Vertical)
            {
                return new Line2DCollection
                {
                    new Line2D(bounds.MinX, bounds.MinY, bounds.MinX, bounds.MaxY)
                };
            }
            // For SymmetricEdges, the bounds are shrunk by the section's height (resolved with a
            // wall size of 0), and the four sides of the inner rectangle are returned.
            if (this.Orientation == WallBoardOrientation.SymmetricEdges)
            {
                var height = section.GetHeight(0, this.Orientation);
                var innerBounds = bounds.Reduce(height);

                return new Line2DCollection
                {
                    new Line2D(innerBounds.Min, new Point2D(innerBounds.MinX, innerBounds.MaxY)),
                    new Line2D(innerBounds.MinX, innerBounds.MaxY, innerBounds.MaxX, innerBounds.MaxY),
                    new Line2D(innerBounds.Max, new Point2D(innerBounds.MaxX, innerBounds.MinY)),
                    new Line2D(innerBounds.MaxX, innerBounds.MinY, innerBounds.MinX, innerBounds.MinY)
                };
            }
            // Any other orientation throws.
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns a half-width, half-height window positioned by ViewPart, with larger Y treated
        /// as the top. Centre returns a copy of the full bounds. Example: bounds (0, 0, 1800, 2500)
        /// with Top gives (450, 1250, 900, 1250).
        /// </summary>
        public Rectangle2D GetViewPartBounds(Rectangle2D bounds)
        {
            double w = bounds.Width;
            double h = bounds.Height;

            double halfW = w / 2;
            double halfH = h / 2;

            double quarterW = w / 4;
            double quarterH = h / 4;
            switch (ViewPart)
            {
                case BoardViewPart.TopLeft:
                    return new Rectangle2D(bounds.MinX, bounds.MinY + halfH, halfW, halfH);
                case BoardViewPart.Top:
                    return new Rectangle2D(bounds.MinX + quarterW, bounds.MinY + halfH, halfW, halfH);
                case BoardViewPart.TopRight:
                    return new Rectangle2D(bounds.MinX + halfW, bounds.MinY + halfH, halfW, halfH);
                case BoardViewPart.Left:
                    return new Rectangle2D(bounds.MinX, bounds.MinY + quarterH, halfW, halfH);
                case BoardViewPart.Center:
                    return bounds.Clone();
                case BoardViewPart.Right:
                    return new Rectangle2D(bounds.MinX + halfW, bounds.MinY + quarterH, halfW, halfH);
                case BoardViewPart.BottomLeft:
                    return new Rectangle2D(bounds.MinX, bounds.MinY, halfW, halfH);
                case BoardViewPart.Bottom:
                    return new Rectangle2D(bounds.MinX + quarterW, bounds.MinY, halfW, halfH);
                case BoardViewPart.BottomRight:
                    return new Rectangle2D(bounds.MinX + halfW, bounds.MinY, halfW, halfH);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Получить главную серию на текущей доске (серию одной из плиток)
        /// </summary>
        /// <returns></returns>
        public Series GetMainSeries()
        {
            // Returns the series of the first available tiling section whose main tile has one, in
            // AllSections order, or null.
            foreach (WallTileBoardSection section in AllSections)
            {
                if (section.IsUnavailable)
                {
                    continue;
                }

                TilingSection tilingSection = section as TilingSection;
                if (tilingSection == null)
                {
                    continue;
                }

                Series mainSeries = tilingSection.TilingSchema.MainTile.Series;
                if (mainSeries != null)
                {
                    return mainSeries;
                }
            }

            return null;
        }

        public void CreateFillSectionIfNecessary(RegionMaterial defaultTexture)
        {
            // Replaces the fill slot when it is empty or holds a section whose height type is not
            // Fill.
            if (this.FillSection == null || this.FillSection.HeightType != WBSectionHeightType.Fill)
            {
                this.FillSection = WallTileBoardSection.GetDefaultSection(defaultTexture);
            }
        }

        /// <summary>
        /// Runs after deserialization. It replaces sections whose runtime type is exactly the base
        /// WallTileBoardSection with the result of ConvertToConcreteSection; sections that are
        /// already subclasses are kept.
        /// </summary>
        private void ConvertSections()
        {
            if (this.FillSection != null && this.FillSection.GetType() == typeof(WallTileBoardSection))
            {
                // The fill slot is assigned the conversion result directly, whatever it is.
                this.FillSection = this.FillSection.ConvertToConcreteSection();
            }
            this.ConvertSections(this.Sections);
            this.ConvertSections(this.TopSections);
        }

        private void ConvertSections(WallTBoardSectionCollection sections)
        {
            for (int i = 0; i < sections.Count; i++)
            {
                WallTileBoardSection section = sections[i];
                if (section.GetType() == typeof(WallTileBoardSection))
                {
                    // The base section is removed first and its concrete version inserted at the
                    // same index. When the conversion gives null, the index is decremented so the
                    // next section, which has moved into this index, is not skipped.
                    sections.RemoveAt(i);
                    WallTileBoardSection concreteSection = section.ConvertToConcreteSection();
                    if (concreteSection != null)
                    {
                        sections.Insert(i, concreteSection);
                    }
                    else
                    {
                        i--;
                    }
                }
            }
        }
        #endregion

        #region Сериализация

        protected WallTileBoard(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {            
            #region Извращение для десериализации секций различных типов

            // Reads through SerializationInfoEx so that keys with a fallback can be missing from
            // the stream. The keys must match those written by GetObjectData.
            SerializationInfoEx infoMod = new SerializationInfoEx(info);
            this.Orientation = infoMod.GetValue<WallBoardOrientation>("Orientation", WallBoardOrientation.Horizontal);
            this.Width = infoMod.GetValue<double>("Width", DefaultWidth);
            this.Height = infoMod.GetValue<double>("Height", DefaultHeight);

            this.UniqueBorderTilesCount = infoMod.GetValue<int>("m_borderTilesCount");
            this.FillSection = infoMod.GetValue<WallTileBoardSection>("m_fillSection");
            this.Sections = infoMod.GetValue<WallTBoardSectionCollection>("m_sections");
            this.TopSections = infoMod.GetValue<WallTBoardSectionCollection>("m_topSections");
            this.SourceTileSetId = infoMod.GetValue<int>("m_sourceTileSetID", -1);
            this.UniqueUniTilesCount = infoMod.GetValue<int>("m_uniTilesCount");
            this.ViewPart = infoMod.GetValue("ViewPart", BoardViewPart.Center);
            this.m_isFixedSize = infoMod.GetValue("m_isFixedSize", false);

            #endregion

            // Conversion must follow the reads above, since it works on the collections they just
            // filled.
            this.ConvertSections();
        }

        /// <summary>
        /// Writes the same keys the deserializing constructor reads. TileSet is not written.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Orientation", this.Orientation);
            info.AddValue("m_borderTilesCount", this.UniqueBorderTilesCount);
            info.AddValue("m_fillSection", this.FillSection);
            info.AddValue("m_sections", this.Sections);
            info.AddValue("m_sourceTileSetID", this.SourceTileSetId);
            info.AddValue("m_topSections", this.TopSections);
            info.AddValue("m_uniTilesCount", this.UniqueUniTilesCount);
            info.AddValue("Width", this.Width);
            info.AddValue("Height", this.Height);
            info.AddValue("ViewPart", this.ViewPart);
            info.AddValue("m_isFixedSize", this.m_isFixedSize);
        }

        #endregion
    }

}
