/*
 * Holds the single shared editing state for a wallboard: the current board, the selected section,
 * the draw mode and the size type, each raising change events when set. Static helpers rearrange a
 * board's section lists when a section is dragged onto it, shifting the sections beyond it by the
 * change in height. Changes to the board structure are pushed onto a history of at most ten cloned
 * snapshots, which the undo and redo buttons or PerformUndo/PerformRedo walk back and forth.
 * InitUndoRedoFunctionality has to run before any snapshot is stored, because storing reads the
 * view's tile set and refreshes the buttons. While a snapshot is being restored, storing is
 * switched off, so events raised by the setters during the restore do not record new history
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework
{
    /// <summary>
    /// The undo/redo state lives on the one instance reached through Instance, while the
    /// board-editing helpers are static and work on whatever board is passed to them.
    /// </summary>
    public sealed class BoardManager
    {
        private static BoardManager instance;

        /// <summary>
        /// Created on first access and reused for the life of the process.
        /// </summary>
        public static BoardManager Instance => instance ?? (instance = new BoardManager());

        /// <summary>
        /// Public backing field; assigning it directly bypasses the DrawBoardMode setter, so no
        /// PropertyChanged event is raised.
        /// </summary>
        public DrawBoardMode m_drawBoardMode;

        public void RaisePropertyChangedEvent()
        {
            // The sender passed is null, not this instance, so handlers cannot identify the source
            // from the sender argument.
            this.PropertyChanged?.Invoke(null, EventArgs.Empty);
        }

        public event EventHandler PropertyChanged;

        public DrawBoardMode DrawBoardMode
        {
            get => this.m_drawBoardMode;
            set
            {
                // Only a real change of mode raises PropertyChanged; assigning the current mode
                // again does nothing.
                if (value != this.m_drawBoardMode)
                {
                    this.m_drawBoardMode = value;
                    this.RaisePropertyChangedEvent();
                }
            }
        }

        public event EventHandler WallboardStructureChanged;

        /// <summary>
        /// Order matters: subscribers are notified first, then the current board is passed to the
        /// operation named by its signature string, and only then is a snapshot stored, so the
        /// history holds the state after that operation.
        /// </summary>
        public void RaiseWallboardStructureChanged()
        {
            this.WallboardStructureChanged?.Invoke(null, EventArgs.Empty);

            Get.OperationManager.Execute("void TilingFunctionality::SetSelectedWallTileBoard(WallTileBoard)", new object[] { this.Wallboard });
            this.StoreBoardForUndoRedo();
        }

        public delegate void WallboardChangedHandler(WallTileBoard board);

        public event WallboardChangedHandler WallboardChanged;

        private WallTileBoard board;

        public WallTileBoard Wallboard
        {
            get => this.board;
            set
            {
                // Assigning the board that is already set raises neither WallboardChanged nor
                // PropertyChanged.
                if (this.board == value)
                {
                    return;
                }

                this.board = value;

                // WallboardChanged receives the new board and fires before the general
                // PropertyChanged.
                this.WallboardChanged?.Invoke(this.board);

                this.RaisePropertyChangedEvent();
            }
        }

        public delegate void WallSectionChangedHandler(WallTileBoardSection section);

        public event WallSectionChangedHandler WallSectionChanged;

        private WallTileBoardSection section;

        public WallTileBoardSection WallSection
        {
            get => this.section;
            set
            {
                // Unlike Wallboard, there is no equality check, so assigning the same section
                // still raises both events.
                this.section = value;
                this.RaiseWallSectionChanged();

                this.RaisePropertyChangedEvent();
            }
        }

        public void RaiseWallSectionChanged()
        {
            this.WallSectionChanged?.Invoke(this.section);
        }

        private WallboardSize wallboardSizeType;

        public WallboardSize WallboardSizeType
        {
            get => this.wallboardSizeType;
            set
            {
                // Raises PropertyChanged on every assignment, even when the size type is
                // unchanged.
                this.wallboardSizeType = value;
                this.RaisePropertyChangedEvent();
            }
        }

        public SizeF GetBiggestWallSize()
        {
            // A fixed size that does not depend on the current board.
            return new SizeF(2000, 2500);
        }

        /// <summary>
        /// For vertical boards, AbsoluteHeight is truncated and returned as the count, the same
        /// field that InsertSectionBetweenTiles fills with a tile count for Fixed sections. For
        /// other boards, the bounds height is divided by the tile size including joints and
        /// truncated, e.g. 1000 / 300 gives 3.
        /// </summary>
        public static int GetNumberOfFullTiles(TilingSection tiling, WallTileBoard board)
        {
            if (board.Orientation == WallBoardOrientation.Vertical)
            {
                return (int)tiling.AbsoluteHeight;
            }

            var bounds = tiling.GetBounds();
            var tileSize = tiling.TilingSchema.TileSize(tiling.JointSettings);
            return (int)(bounds.Height / tileSize.Height);
        }

        /// <summary>
        /// Returns null when nothing is done and for the add and insert-between-section cases. It
        /// returns the trailing tiling from a split between tiles, or the new section itself for a
        /// fill-section split and for ChangeTiles.
        /// </summary>
        public static WallTileBoardSection MoveSection(WallTileBoard board, WallTileBoardSection section, DragSectionLine dragLine, Point2D dropPoint)
        {
            if (board == null || section == null || dragLine == null) return null;

            WallTileBoardSection tiledSection = null;

            var shape = section.GetShape();
            // Dropping the section back inside its own current shape is treated as no move.
            if (shape.Contains(dropPoint)) return tiledSection;

            // The section is taken out of the board first, so moving it within the same board does
            // not leave a second copy; default joint settings and the default wall surface
            // material are passed to the removal.
            if (board.ContainsSection(section))
            {
                board.RemoveSection(section, Get.JointSelector.CreateJointSettings(), MaterialsHelper.GetDefaultWallSurfaceMaterial());
            }

            // A section that took all remaining height cannot keep that in a new slot. A material
            // section keeps its current height as an absolute value, and any other section becomes
            // Fixed with a count of one tile row.
            if (section.HeightType == WBSectionHeightType.AllLeft)
            {
                if (section is MaterialSection)
                {
                    section.HeightType = WBSectionHeightType.Absolute;
                    section.AbsoluteHeight = shape.GetBounds().Height;
                }
                else
                {
                    section.HeightType = WBSectionHeightType.Fixed;
                    section.AbsoluteHeight = 1;
                }
            }

            // Insert before first section
            if (dragLine.DragType == DragSectionType.AddNewTile)
            {
                board.Sections.Add(section);
            }
            // Insert after first section
            else if (dragLine.DragType == DragSectionType.InsertBetweenSection)
            {
                // The custom starting point is cleared because the section now sits in a different
                // place on the board.
                section.CustomStartingPoint = Point2D.NaN;

                // The section goes after the drag-line section in Sections, but before it when
                // that section is in TopSections. If the section is in neither list, it goes to
                // the start of Sections.
                var dragLineIndex = board.Sections.IndexOf(dragLine.Section);
                if (dragLineIndex >= 0)
                {
                    board.Sections.Insert(dragLineIndex + 1, section);
                }
                else
                {
                    dragLineIndex = board.TopSections.IndexOf(dragLine.Section);
                    if (dragLineIndex >= 0)
                    {
                        board.TopSections.Insert(dragLineIndex, section);
                    }
                    else
                    {
                        board.Sections.Insert(0, section);
                    }
                }

                ShiftBoardApart(board, section, true);
            }
            // take place between two tiles
            else if (dragLine.DragType == DragSectionType.InsertBetweenTiles)
            {
                section.CustomStartingPoint = Point2D.NaN;

                tiledSection = InsertSectionBetweenTiles(board, section, dragLine);

                ShiftBoardApart(board, section, true);
            }
            // Add on top
            else if (dragLine.DragType == DragSectionType.AddTopSection)
            {
                section.CustomStartingPoint = Point2D.NaN;

                board.TopSections.Add(section);

                ShiftBoardApart(board, section, false);
            }
            // change tiles
            else if (dragLine.DragType == DragSectionType.ChangeTiles)
            {
                // The old height is measured before ReplaceTiles runs, because that call can swap
                // dragLine.Section out of the board.
                var oldHeight = dragLine.Section.GetHeight(double.MaxValue, board.Orientation);

                ReplaceTiles(board, section, dragLine, dropPoint);

                // The difference is how far later sections must move, e.g. an old height of 600
                // and a new one of 400 gives -200, pulling them back by 200.
                var height = section.GetHeight(double.MaxValue, board.Orientation) - oldHeight;

                // Horizontal boards move only along Y, while vertical boards get the same amount
                // on both axes.
                var delta = board.Orientation == WallBoardOrientation.Horizontal ? new Vector2D(0, height) : new Vector2D(height, height);

                board.ShiftFromSection(section, delta);

                tiledSection = section;
            }

            return tiledSection;
        }

        private static void ShiftBoardApart(WallTileBoard board, WallTileBoardSection section, bool isAfter)
        {
            // The full height of the section is used, with unlimited available height, e.g. 250
            // gives (0, 250) on a horizontal board.
            var shift = section.GetHeight(double.MaxValue, board.Orientation);
            var delta = board.Orientation == WallBoardOrientation.Horizontal ? new Vector2D(0, shift) : new Vector2D(shift, shift);
            if (!isAfter)
            {
                // Top sections are shifted the opposite way, so the same example becomes (0,
                // -250).
                delta *= -1;
            }

            board.ShiftFromSection(section, delta);
        }

        // when a user drag a tile, search if the place is between two tiles,
        // if yes append and insert this section
        public static WallTileBoardSection InsertSectionBetweenTiles(WallTileBoard board, WallTileBoardSection newSection, DragSectionLine dragLine)
        {
            // Both casts throw if the drag line does not carry a Line2D search shape and a
            // TilingSection.
            var line = (Line2D)dragLine.SearchShape;
            var tiling = (TilingSection)dragLine.Section;
            var dragLineBounds = tiling.GetBounds();

            // The new section's height is resolved against the height of the section being split
            // as the available height.
            var newSectionHeight = newSection.GetHeight(dragLineBounds.Height, board.Orientation);

            // Lower part of the split, from the bottom of the bounds up to the drag line, e.g.
            // MinY 0 and line at 400 gives height 400.
            var shapeOne = new Rectangle2D(dragLineBounds.MinX, dragLineBounds.MinY, dragLineBounds.Width, line.Y1 - dragLineBounds.MinY);

            WallTileBoardSection tiling2;
            // The fill section is not split. An absolute section of the lower height and the new
            // section are appended to Sections, the fill section stays as it is, and the new
            // section is returned.
            if (tiling == board.FillSection)
            {
                var sectionOne = new TilingSection(tiling.JointSettings.Clone(), tiling.TilingSchema.Clone(), tiling.Type)
                {
                    HeightType = WBSectionHeightType.Absolute,
                    AbsoluteHeight = shapeOne.Height,
                    TilingAlign = tiling.TilingAlign,
                    CustomStartingPoint = tiling.CustomStartingPoint
                };

                board.Sections.Add(sectionOne);
                board.Sections.Add(newSection);

                return newSection;
            }

            WallTBoardSectionCollection topSections = null;

            if (board.TopSections.Contains(tiling))
            {
                topSections = board.TopSections;
            }
            else if (board.Sections.Contains(tiling))
            {
                topSections = board.Sections;
            }

            // A tiling found in neither list leaves the board untouched and returns null.
            if (topSections == null) return null;

            var index = topSections.IndexOf(tiling);

            // Upper remainder, starting above the new section: with MaxY 1000 and line at 400 its
            // height is 600.
            var shape = new Rectangle2D(dragLineBounds.MinX, line.Y1 + newSectionHeight, dragLineBounds.Width, dragLineBounds.MaxY - line.Y1);

            // A Fixed section keeps whole tiles, so its AbsoluteHeight becomes a tile count, e.g.
            // 400 / 150 truncates to 2. Only the main tile height is used, without joints.
            if (tiling.HeightType == WBSectionHeightType.Fixed)
            {
                // calculate the right height for sections, that the section still has full tiles
                var heightForOneTile = tiling.TilingSchema.MainTile.Height;
                var tilesCount = (int)(shapeOne.Height / heightForOneTile);
                tiling.AbsoluteHeight = tilesCount;
            }
            else
            {
                // Any other height type is pinned to the lower part's measured height.
                tiling.HeightType = WBSectionHeightType.Absolute;
                tiling.AbsoluteHeight = shapeOne.Height;
            }

            // Copy of the original tiling that covers the remainder above the inserted section,
            // with the same alignment and vertical starting point.
            tiling2 = new TilingSection(tiling.JointSettings.Clone(), tiling.TilingSchema.Clone(), tiling.Type)
            {
                TilingSchema = tiling.TilingSchema.Clone(),
                HeightType = WBSectionHeightType.Absolute,
                AbsoluteHeight = shape.Height,
                TilingAlign = tiling.TilingAlign,
                VertStartingPoint = tiling.VertStartingPoint
            };

            // Both inserts use index + 1, so the second pushes tiling2 one place further, giving
            // the order tiling, newSection, tiling2.
            topSections.Insert(index + 1, tiling2);
            topSections.Insert(index + 1, newSection);

            return tiling2;
        }

        /// <summary>
        /// Snapshots oldest first; the current state is undoRedoStack[undoRedoPointer - 1], so a
        /// pointer of 0 means an empty history.
        /// </summary>
        private readonly List<BoardManagerUndoRedoItem> undoRedoStack = new List<BoardManagerUndoRedoItem>();
        private const int UndoListMaxSize = 10;
        private int undoRedoPointer;

        /// <summary>
        /// Switched off while a snapshot is restored.
        /// </summary>
        private bool storeBoardsForUndoEnabled = true;

        private Button undoButton;
        private Button redoButton;

        private IWallboardView view;

        /// <summary>
        /// The views and buttons given here are used by every later store, undo and redo.
        /// </summary>
        public void InitUndoRedoFunctionality(Button undoButton, Button redoButton, IWallboardView view)
        {
            this.undoButton = undoButton;
            this.redoButton = redoButton;
            this.undoButton.Click += this.UndoButtonClicked;
            this.redoButton.Click += this.RedoButtonClicked;

            this.view = view;
        }

        public void PerformUndo()
        {
            UndoButtonClicked(null, EventArgs.Empty);
        }

        public void PerformRedo()
        {
            RedoButtonClicked(null, EventArgs.Empty);
        }

        public void StoreBoardForUndoRedo()
        {
            if (!this.storeBoardsForUndoEnabled)
            {
                return;
            }

            var wallBoard = this.Wallboard;
            if (wallBoard == null)
            {
                return;
            }

            // A board whose first section is null is taken as incomplete and is not recorded.
            if (wallBoard.AllSections.First() == null)
            {
                //  WallTileBoard is incomplete
                return;
            }

            // The duplicate check only runs when the pointer is at the top of the history. After
            // an undo, an equal board is stored anyway and the redo entries are discarded.
            if (this.undoRedoPointer > 0 && this.undoRedoPointer >= this.undoRedoStack.Count)
            {
                // Avoid add duplicate when a change event is executed many time when
                // undoRedoPointer is same there will be no change on the result code
                var lastItem = this.undoRedoStack[this.undoRedoPointer - 1];
                if (wallBoard.IsEqual(lastItem.WallTileBoard) && lastItem.TileSet == this.view.CurrentTileSet)
                {
                    return;
                }
            }

            var item = new BoardManagerUndoRedoItem(wallBoard.Clone(), this.view.CurrentTileSet, this.WallSection);
            this.undoRedoPointer++;

            // When the history is full the oldest entry is dropped, e.g. 10 entries with the
            // pointer moved to 11 become 9 entries with the pointer at 10, and the item is then
            // appended.
            if (this.undoRedoStack.Count == UndoListMaxSize)
            {
                this.undoRedoStack.RemoveAt(0);
                this.undoRedoPointer--;
            }

            // After an undo the pointer is below the top, so the slot is overwritten and every
            // redo entry above it is removed, e.g. 5 entries with the pointer at 3 end as 4
            // entries with the pointer at 4.
            if (this.undoRedoStack.Count > this.undoRedoPointer - 1)
            {
                this.undoRedoStack[this.undoRedoPointer - 1] = item;

                if (this.undoRedoStack.Count > this.undoRedoPointer)
                {
                    this.undoRedoStack.RemoveRange(this.undoRedoPointer, this.undoRedoStack.Count - this.undoRedoPointer);
                }
            }
            else
            {
                this.undoRedoStack.Add(item);
            }

            this.RefreshUndoRedoButtons();
        }

        /// <summary>
        /// The button states are not refreshed here.
        /// </summary>
        public void ClearUndoRedoStack()
        {
            this.undoRedoStack.Clear();
            this.undoRedoPointer = 0;
        }

        private void RefreshUndoRedoButtons()
        {
            // The first snapshot is the base state, so undo needs at least two entries and a
            // pointer above 1; redo needs entries above the pointer.
            this.undoButton.Enabled = this.undoRedoStack.Count > 1 && this.undoRedoStack.Count >= this.undoRedoPointer && this.undoRedoPointer > 1;
            this.redoButton.Enabled = this.undoRedoPointer < this.undoRedoStack.Count;
        }

        private void UndoButtonClicked(object sender, EventArgs e)
        {
            // A pointer of 1 or less means the oldest snapshot, or none, is current.
            if (this.undoRedoPointer <= 1)
            {
                return;
            }

            this.undoRedoPointer--;

            // After the decrement, pointer - 1 indexes the snapshot to restore.
            var item = this.undoRedoStack[this.undoRedoPointer - 1];
            this.loadFromDataBase(item);
        }

        private void RedoButtonClicked(object sender, EventArgs e)
        {
            if (this.undoRedoPointer >= this.undoRedoStack.Count)
            {
                return;
            }

            this.undoRedoPointer++;

            var item = this.undoRedoStack[this.undoRedoPointer - 1];
            this.loadFromDataBase(item);
        }

        private void loadFromDataBase(BoardManagerUndoRedoItem item)
        {
            this.storeBoardsForUndoEnabled = false;

            // A snapshot without a tile set leaves the view's current tile set as it is.
            if (item.TileSet != null)
            {
                this.view.CurrentTileSet = item.TileSet;
            }

            // A clone is loaded, so edits to the restored board do not change the stored snapshot.
            this.Wallboard = item.WallTileBoard.Clone();

            WallTileBoardSection section = null;

            if (item.SelectedSection != null)
            {
                // The selection is found by its position in the stored board's sections, and the
                // section at the same position on the newly loaded board is selected.
                var i = item.WallTileBoard.GetAllSections().IndexOf(item.SelectedSection);
                section = Instance.Wallboard.GetAllSections()[i];
            }

            this.WallSection = section;

            this.RefreshUndoRedoButtons();

            this.storeBoardsForUndoEnabled = true;
        }

        /// <summary>
        /// A non-tiling target is replaced only when it is a material section. A material dropped
        /// on a tiling replaces it, and so does a tile of a different format or into a single-tile
        /// schema. Otherwise only the tile under the drop point changes.
        /// </summary>
        public static void ReplaceTiles(WallTileBoard board, WallTileBoardSection newSection, DragSectionLine dragLine, Point2D dropPoint)
        {
            var tiledSection1 = dragLine.Section as TilingSection;
            if (tiledSection1 == null)
            {
                if (dragLine.Section is MaterialSection materialSection_)
                {
                    ChangeSection(board, materialSection_, newSection);
                }

                return;
            }

            var materialSection = newSection as MaterialSection;
            if (materialSection != null)
            {
                // A material section takes over the target's height type. Unless the target is the
                // fill section, it is pinned to the target's current height.
                materialSection.HeightType = dragLine.Section.HeightType;

                if (board.FillSection != dragLine.Section)
                {
                    materialSection.HeightType = WBSectionHeightType.Absolute;
                    materialSection.AbsoluteHeight = dragLine.Section.GetHeight(double.MaxValue, board.Orientation);
                }

                ChangeSection(board, dragLine.Section, materialSection);
                return;
            }

            var tile = GetTileFromTiledSection(tiledSection1, dropPoint);
            var tilePosition = tiledSection1.TilingSchema.Tiles.IndexOf(tile);
            var newMainTile = (newSection as TilingSection)?.TilingSchema.MainTile;
            // With a tile of the same format dropped onto a schema of more than one tile, the tile
            // is swapped or overwritten in place and the board structure is untouched.
            if (newMainTile != null && tilePosition != -1 && tiledSection1.TilingSchema.MainTile != null && tiledSection1.TilingSchema.MainTile.Format == newMainTile.Format && tiledSection1.TilingSchema.Tiles.Count > 1)
            {
                var indexOfNewMainTile = tiledSection1.TilingSchema.Tiles.IndexOf(newMainTile);
                if (indexOfNewMainTile != -1)
                {
                    tiledSection1.TilingSchema.Tiles.SwapValues(tilePosition, indexOfNewMainTile);
                }
                else
                {
                    tiledSection1.TilingSchema.Tiles[tilePosition] = newMainTile;
                }
            }
            else
            {
                // The old schema is cloned before ChangeSection, so it can be compared with the
                // new one after the swap.
                var oldTilingSchema = tiledSection1.TilingSchema.Clone();
                var newTilingSchema = ((TilingSection)newSection).TilingSchema;

                newSection.HeightType = tiledSection1.HeightType;
                newSection.AbsoluteHeight = tiledSection1.AbsoluteHeight;
                ChangeSection(board, tiledSection1, newSection);

                newSection.CustomStartingPoint = tiledSection1.CustomStartingPoint;

                // The starting point is kept only if both schemas are of the same type and their
                // main tiles share a format ID.
                if (oldTilingSchema.GetType() != newTilingSchema.GetType() || oldTilingSchema.MainTile?.Format == null || newTilingSchema.MainTile?.Format == null || oldTilingSchema.MainTile.Format.FormatID != newTilingSchema.MainTile.Format.FormatID)
                {
                    newSection.CustomStartingPoint = Point2D.NaN;
                }
            }
        }

        /// <summary>
        /// The fill section is checked first and keeps its height type on the replacement. A
        /// section found in neither list leaves the board unchanged.
        /// </summary>
        public static void ChangeSection(WallTileBoard board, WallTileBoardSection section, WallTileBoardSection newSection)
        {
            var index = board.Sections.IndexOf(section);
            var index2 = board.TopSections.IndexOf(section);

            if (board.FillSection == section)
            {
                newSection.HeightType = section.HeightType;
                board.FillSection = newSection;
            }
            else if (index >= 0)
            {
                board.Sections[index] = newSection;
            }
            else if (index2 >= 0)
            {
                board.TopSections[index2] = newSection;
            }
        }

        private static Tile GetTileFromTiledSection(WallTileBoardSection section, Point2D p)
        {
            // Only the first region is searched; null comes back if it is not a TiledRegion or no
            // tile area contains the point.
            if (section.SectionRegions[0] is TiledRegion tiledRegion)
            {
                return tiledRegion.TileRegions.Where(a => a.Area.Contains(p)).Select(a => a.Tile).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// One history entry: a cloned board, the tile set shown at the time, and the selected
        /// section when it is found among the passed board's sections, otherwise null.
        /// </summary>
        private sealed class BoardManagerUndoRedoItem
        {
            public BoardManagerUndoRedoItem(WallTileBoard wtBoard, TileSet tileset, WallTileBoardSection selectedSection)
            {
                this.WallTileBoard = wtBoard.Clone();
                this.TileSet = tileset;

                WallTileBoardSection selected = null;
                if (selectedSection != null)
                {
                    var sections = wtBoard.GetAllSections();
                    var index = sections.IndexOf(selectedSection);
                    if (index >= 0 && index <= sections.Count - 1)
                    {
                        selected = sections[index];
                    }
                }

                this.SelectedSection = selected;
            }

            public WallTileBoard WallTileBoard { get; }

            public TileSet TileSet { get; }

            public WallTileBoardSection SelectedSection { get; }
        }
    }
}
