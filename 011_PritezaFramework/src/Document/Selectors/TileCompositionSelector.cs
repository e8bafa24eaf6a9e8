/*
 * Holds the tiles chosen for the main wall, accent wall and floor, plus the tile collections to
 * choose from, and copies the chosen tiles into the current TilingComposition. SetCurrentTileSet
 * fills the tiles and collections from a TileSet and then calls UpdateTile. UpdateTile writes the
 * three tiles into the composition and raises CurrentTilesChangedEvent. The property setters only
 * store values, so a caller that changes a tile directly must call UpdateTile itself.
 */
using System;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;

namespace Priteza.Framework.Document.Selectors
{
    public class TileCompositionSelector
    {
        #region Fields

        private Tile currentMainTile;
        private Tile currentAccentTile;
        private Tile currentFloorTile;
        private TilingComposition currentTilingComposition;
        private TileSet _tileSet;
        #endregion

        #region Public Properties

        /// <summary>
        /// These three collections are replaced each time SetCurrentTileSet runs.
        /// </summary>
        public TileCollection MainTileCollection { get; set; }
        public TileCollection AccentTileCollection { get; set; }
        public TileCollection FloorTileCollection { get; set; }
        /// <summary>
        /// The comparison only skips a redundant assignment; nothing is notified either way.
        /// </summary>
        public Tile CurrentMainTile
        {
            get
            {
                return this.currentMainTile;
            }
            set
            {
                if (this.currentMainTile != value)
                {
                    this.currentMainTile = value;
                }
            }
        }
        public Tile CurrentAccentTile
        {
            get
            {
                return this.currentAccentTile;
            }
            set
            {
                if (this.currentAccentTile != value)
                {
                    this.currentAccentTile = value;
                }
            }
        }
        public Tile CurrentFloorTile
        {
            get
            {
                return this.currentFloorTile;
            }
            set
            {
                if (this.currentFloorTile != value)
                {
                    this.currentFloorTile = value;
                }
            }
        }
        public TilingComposition CurrentTilingComposition
        {
            get
            {
                return this.currentTilingComposition;
            }
            set
            {
                if (this.currentTilingComposition != value)
                {
                    this.currentTilingComposition = value;
                }
            }
        }

        #endregion
        
        public event Action CurrentTilesChangedEvent;
        public event Action ApplyCompositionEvent;
        /// <summary>
        /// Item1, Item2 and Item3 of GetTilesFormSet are taken as the main, accent and floor tiles.
        /// UpdateTile runs before ApplyCompositionEvent, so apply handlers see a composition that
        /// already holds the new tiles.
        /// </summary>
        public void SetCurrentTileSet(TileSet tileSet, bool applyComposition)
        {
            var mainAccentFloor = TilingComposition.GetTilesFormSet(tileSet);
            this.CurrentMainTile = mainAccentFloor.Item1;
            this.CurrentAccentTile = mainAccentFloor.Item2;
            this.CurrentFloorTile = mainAccentFloor.Item3;

            this._tileSet = tileSet;

            this.MainTileCollection = this._tileSet.GetWallMainTile();
            this.AccentTileCollection = this._tileSet.GetWallAccentTile();
            this.FloorTileCollection = this._tileSet.GetFloorTile();

            this.UpdateTile();

            if (applyComposition)
            {
                ApplyCompositionEvent?.Invoke();
            }
        }

        public void UpdateTile()
        {
            // When no composition is set, only the change event fires.
            if (this.CurrentTilingComposition != null)
            {
                // Turned off so that the composition uses the individual tiles assigned below.
                this.CurrentTilingComposition.UseTileSet = false;

                this.CurrentTilingComposition.MainTile = this.CurrentMainTile;
                this.CurrentTilingComposition.FloorTile = this.currentFloorTile;
                this.CurrentTilingComposition.AccentTile = this.currentAccentTile;
            }

            CurrentTilesChangedEvent?.Invoke();
        }
    }
}
