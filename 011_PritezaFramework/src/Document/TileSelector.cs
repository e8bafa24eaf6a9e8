/*
 * Holds a document's current tile choices: the main, border, border-corner and decoration tiles,
 * the wall and floor tile sets, the boards and the tiling schemas. Each sits behind a property
 * that raises its own change event. The tile getters fall back to a built-in default tile set,
 * which CreateDefaults builds; it must run before those getters or the CurrentTilingSchema setter
 * are used. RebuildCurrentTilingSchema and SelectTileInCurrentMorkMode send a chosen tile into the
 * schema, or into the property that matches the UI work mode, through the TileSelector reached via
 * Get. The class also owns the favorites, loads the per-user tile history and picks the initial
 * tile orientation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.Diagnostics;
using TileBoard = Priteza.Datamodel.Tiling.Boards.FloorTileBoard;
using WallTileBoard = Priteza.Datamodel.Tiling.Boards.WallTileBoard;
using TBObjects = Priteza.Framework.DB.Tile.TBObjects;
using WorkModes = Priteza.Framework.UI.WorkModes;
using TileReuseData = Priteza.Datamodel.Tiles.Tiling.TileOffcuts.TileReuseData;

namespace Priteza.Framework.Document
{
    /// <summary>
    /// Класс содержит выделенные плитки, связанные события, favorites и история плиток 
    /// </summary>
    [Serializable]
    public class TileSelector
    {
        //===========События==========================================
        #region Events

        public delegate void TileChangeHandler();
		
		//---Delegates------------
		public delegate void BorderTilingSchemaChangeHandler(TilingSchema schema);
		//---------------------------------------------
		public delegate void WallBoardUpdateHandler(WallTileBoard wallBoard, TileSet tileSet);

        public event TileChangeHandler CurrentTileChangedEvent;

        /// <summary>
        /// Raised by both the wall and the floor tile-set setters, before their own specific event,
        /// so its listeners cannot tell which of the two changed.
        /// </summary>
        public event TileChangeHandler CurrentTileSetChangedEvent;

        public event TileChangeHandler CurrentBorderTileChangedEvent;

        public event TileChangeHandler CurrentBorderCornerTileChangedEvent;

        public event TileChangeHandler CurrentDecoTileChangedEvent;

        /// <summary>
        /// Raised by the CurrentWallTileBoard setter on every assignment, and by
        /// PerformWallBoardChanged without any assignment.
        /// </summary>
        public event TileChangeHandler CurrentWallBoardChangedEvent;

        public event TileChangeHandler CurrentFloorBoardChangedEvent;

        /// <summary>
        /// Raised only through TilingSchemaChanged, which the CurrentTilingSchema setter and the
        /// end of RebuildCurrentTilingSchema both call.
        /// </summary>
        public event TileChangeHandler CurrentTilingSchemaChangedEvent;

        public event TileChangeHandler CurrentWallTileSetChangedEvent;

        public event TileChangeHandler CurrentFloorTileSetChangedEvent;

        /// <summary>
        /// Unlike the other events, this one carries data: a board and the tile set passed to
        /// PerformWallBoardUpdated.
        /// </summary>
        public event WallBoardUpdateHandler CurrentWallBoardUpdatedEvent;

        //==================================================================

        public void PerformWallBoardUpdated(WallTileBoard wallBoard, TileSet tileSet)
        {
            // Subscribers get the result of wallBoard.Clone() rather than the passed board; Clone
            // is called only when there is a subscriber, so a null board fails only then.
            if (CurrentWallBoardUpdatedEvent != null)
                CurrentWallBoardUpdatedEvent(wallBoard.Clone(), tileSet);
        }

        //---------------------------------------------
        public void PerformWallBoardChanged()
        {
            // Raises the wall-board event without reassigning CurrentWallTileBoard.
            if (CurrentWallBoardChangedEvent != null)
                CurrentWallBoardChangedEvent();
        }

        //-----------------------------------------------------
        public void TilingSchemaChanged()
        {
            // The one place that raises CurrentTilingSchemaChangedEvent; the schema setter and
            // RebuildCurrentTilingSchema both end here.
            if (CurrentTilingSchemaChangedEvent != null)
                CurrentTilingSchemaChangedEvent();
        }
        #endregion

        //------Поля---------------------------------------

        #region Fields

        private Tile currentTile;

        private Tile currentBorderTile;

        /// <summary>
        /// Unlike the tile fields, this has no default fallback, so its getter returns null until a
        /// schema is assigned.
        /// </summary>
        private TilingSchema currentBorderTilingSchema;
		
		

        private Tile currentBorderCornerTile;

        private Tile currentDecorTile;

        private TileSet currentWallTileSet;

        private TileSet currentFloorTileSet;

        /// <summary>
        /// Built by CreateDefaultTile. Every Default getter and the null fallbacks of the tile and
        /// tile-set getters read it, so it must be built before any of them is used.
        /// </summary>
        private TileSet defaultTileSet;

        private TileBoard currentFloorTileBoard;

        private WallTileBoard currentWallTileBoard;

        /// <summary>
        /// CreateDefaults writes it directly, without an event; the public setter needs it to be
        /// non-null because it calls EqualSchema on it.
        /// </summary>
        private TilingSchema currentTilingSchema;

        private TileDBModes currentTileDBMode;

        private TBObjects currentTBTargetSelection;

        #endregion

        //-------CurrentTileSelecting-------------------------------------
        #region CurrentTileSelecting

        public Tile CurrentTile
		{
			get
            {
			    // A null field means nothing has been chosen yet, so the default tile is returned;
			    // assigning null while a tile is set still raises the change event.
			    if (this.currentTile == null)
                    return this.DefaultTile;

                return this.currentTile;
            }
			set
			{
				// CurrentTileChangedEvent fires only when the != comparison reports a difference,
				// so assigning the same tile again is silent; the other tile setters follow the
				// same rule.
				if( this.currentTile != value )
				{
					this.currentTile = value;

				    if( this.CurrentTileChangedEvent != null  )
                        this.CurrentTileChangedEvent();
                }
			}
		}

        public Tile CurrentBorderTile
		{
			get
            {
			    if (this.currentBorderTile == null)
                    return this.DefaultBorderTile;

                return this.currentBorderTile;
            }
			set
			{
				if( this.currentBorderTile != value )
				{
					this.currentBorderTile = value;

				    if( this.CurrentBorderTileChangedEvent != null )
                        this.CurrentBorderTileChangedEvent();
				}
			}
		}
		//----------------------
		public event BorderTilingSchemaChangeHandler CurrentBorderTilingSchemaChanged;
		public TilingSchema CurrentBorderTilingSchema
		{
			get
            {
                return this.currentBorderTilingSchema;
            }
			set
			{
				if( value != this.currentBorderTilingSchema )
				{
					this.currentBorderTilingSchema = value;
				    if( this.CurrentBorderTilingSchemaChanged != null )
                        this.CurrentBorderTilingSchemaChanged(value);
                }
			}
		}


		public Tile CurrentBorderCornerTile
		{
			get
            {
			    if (this.currentBorderCornerTile == null)
                    return this.DefaultBorderCornerTile;

                return this.currentBorderCornerTile;
            }
			set
			{
				if( this.currentBorderCornerTile != value )
				{
					this.currentBorderCornerTile = value;
				    if( this.CurrentBorderCornerTileChangedEvent != null  )
                        this.CurrentBorderCornerTileChangedEvent();
				}
			}
		}

		//-------------------------------------------
		public Tile CurrentDecoTile
		{
            get
            {
			    if (this.currentDecorTile == null)
                    return this.DefaultDecoTile;

                return this.currentDecorTile;
            }
			set
			{
				if( this.currentDecorTile != value )
				{
					this.currentDecorTile = value;
				    if( this.CurrentDecoTileChangedEvent != null  )
                        this.CurrentDecoTileChangedEvent();
				}
			}
		}

		//normal tile view
		public TileSet CurrentWallTileSet
		{
			get
            {
			    // The wall and floor getters fall back to the same default set.
			    if ( this.currentWallTileSet == null)
                    return this.defaultTileSet;

                return this.currentWallTileSet;
            }
			set
			{
				// A change raises the shared CurrentTileSetChangedEvent first and the
				// wall-specific event second.
				if(this.currentWallTileSet != value )
				{
					this.currentWallTileSet = value;

                    if( this.CurrentTileSetChangedEvent != null )
                        this.CurrentTileSetChangedEvent();

                    if ( CurrentWallTileSetChangedEvent != null)
                        CurrentWallTileSetChangedEvent();
				}
			}
		}
        public TileSet CurrentFloorTileSet
        {
            get
            {
                if (this.currentFloorTileSet == null)
                    return this.defaultTileSet;

                return this.currentFloorTileSet;
            }
            set
            {
                // Same order as the wall setter: the shared event first, then the floor-specific
                // one.
                if (this.currentFloorTileSet != value)
                {
                    this.currentFloorTileSet = value;

                    if (this.CurrentTileSetChangedEvent != null)
                        this.CurrentTileSetChangedEvent();

                    if (CurrentFloorTileSetChangedEvent != null)
                        CurrentFloorTileSetChangedEvent();
                }
            }
        }

		//------------------------------------
		public TileBoard CurrentFloorTileBoard
		{
			get
            {
                return this.currentFloorTileBoard;
            }
			set
			{
				// There is no equality check here, so every assignment raises
				// CurrentFloorBoardChangedEvent, even of the same board or of null.
				this.currentFloorTileBoard = value;
			    if (this.CurrentFloorBoardChangedEvent != null)
                    this.CurrentFloorBoardChangedEvent();
			}
		}

		public WallTileBoard CurrentWallTileBoard
		{
			get
            {
                return this.currentWallTileBoard;
            }
			set
			{
				// As with the floor board, every assignment raises the event, with no equality
				// check.
				this.currentWallTileBoard = value;

			    if( this.CurrentWallBoardChangedEvent != null  )
                    this.CurrentWallBoardChangedEvent();
			}
		}

		public TilingSchema CurrentTilingSchema
		{
			get
            {
                return this.currentTilingSchema;
            }
			set
			{
			    // EqualSchema decides sameness here, not reference equality, so an equal but
			    // distinct schema is ignored and the old instance is kept. The call reads the
			    // current schema, so CreateDefaults must have run first.
			    if (this.currentTilingSchema.EqualSchema(value))
			        return;

				this.currentTilingSchema = value;

			    this.TilingSchemaChanged();
			}
		}
		#endregion

		//----Default  пока винтажная---
		#region Default

		public string DefaultSeriesName
		{
			get{ return "Priteza Default"; }
		}

		public Tile DefaultTile
		{
			// Index 0 is the first tile added in CreateDefaultTile, the 300x300 uni1 tile; these
			// indices match only while that order of adds is kept.
			get{ return this.defaultTileSet.Tiles.Tiles[0 ]; }
		}

		public Tile DefaultBorderTile
		{
			// Counting the adds gives uni1, uni2, uni3, border2 and then border1 at index 4, the
			// 300x60 border tile.
			get{ return this.defaultTileSet.Tiles.Tiles[ 4 ]; }
		}

		public Tile DefaultBorderCornerTile
		{
			// Index 6 is the last add, the 60x60 border_corner tile.
			get{ return this.defaultTileSet.Tiles.Tiles[6 ]; }
		}

		public Tile DefaultDecoTile
		{
			// Index 5 is the decoration tile, added between border1 and border_corner.
			get{ return this.defaultTileSet.Tiles.Tiles[5 ]; }
		}

		public TileSet DefaultTileSet
		{
			get{ return this.defaultTileSet; }
		}

        #endregion

        //--------TileDB Mode...---------------------------
        #region TileDB

        public enum TileDBModes
        {
            None = 0,
            MainTile,
            BorderTile,
            BorderCorner,
            PatternLibrary,
            FreeBorderTile,
            WallBoardAssistant,
            FloorBoardAssistant,
            ModuleAssistant,
            ModifyWallboard,
            WallTileSet,
            FloorTileSet,
            BoardsLibrary,
            NaturalStoneAssistant,
            DecorTile,
            PatternAssistant,
            /// <summary>The plain tile browser, opened to pick one tile (the basket's "replace from browser").</summary>
            Simple,
            /// <summary>Tiles of the project, the mode the basket returns to.</summary>
            Project,
        }

        public TileDBModes CurrentTileDBMode
        {
            get { return this.currentTileDBMode; }
            set { this.currentTileDBMode = value; }
        }

        //----------------------------
        public TBObjects CurrentTBTargetSelection
        {
            get { return this.currentTBTargetSelection; }
            set { this.currentTBTargetSelection = value; }
        }

        #endregion
        //================Defaults=====================

        #region Defaults

        public void CreateDefaults()
        {
            // Order matters here: the SimpleSchema is built from DefaultTile, which reads the
            // default set created on the line before. The schema goes straight into the field, so
            // no change event is raised and EqualSchema is never called on a null schema.
            this.CreateDefaultTile();
            this.currentTilingSchema = new SimpleSchema(this.DefaultTile);
        }

        private void CreateDefaultTile()
        {
            this.defaultTileSet = new TileSet();
            var defaultSeries = new Series {Name = this.DefaultSeriesName, FolderName = "Defaults"};
            defaultSeries.Brand = new Brand {Name = "PriteZa", FolderName = ""};
            this.defaultTileSet.Series.Add(defaultSeries);
            this.defaultTileSet.MainSeries = defaultSeries;
            this.defaultTileSet.Description = "Default system TileSet";
            this.defaultTileSet.Name = "Default";
            this.defaultTileSet.TileSetID = 0;
            // Tiles are added in a fixed order that the Default getters index into; reordering the
            // adds or inserting a new one shifts which tile those getters return.
            var tiles = new TSetTileContainerCollection();
            var tile = new Tile(0) 
                   {
                       Series = defaultSeries, 
                       OrderNumber = "uni1", Width = 300, Height = 300, Thickness = 8, JointSize = 3,
                       Description = "Default uni-tile 1", 
                       ImageFileName = "Tiles\\uni1.jpg", 
                       TileType = new TileType(TileTypes.UNI)
                   };
            var tsTile = new TSetTileContainer(tile);
            tiles.Add( tsTile );

            // Reuses the first tile's TileType object instead of making a new one; uni3 below does
            // the same.
            tsTile = new TSetTileContainer(new Tile(1)
                               {
                                   Series = defaultSeries, 
                                   OrderNumber = "uni2", Width = 300,
                                   Height = 300, Thickness = 8, JointSize = 3, 
                                   Description = "Default uni-tile 1", 
                                   ImageFileName = "Tiles\\uni2.jpg",
                                   TileType = tile.TileType
                               });
            tiles.Add(tsTile);
            tsTile = new TSetTileContainer(new Tile(2)
                                               {
                                                   Series= defaultSeries, OrderNumber = "uni3", Width = 300,
                                                   Height= 300, Thickness= 8, JointSize= 3, 
                                                   Description= "Default uni-tile 3", 
                                                   ImageFileName= "Tiles\\uni3.jpg", 
                                                   TileType= tile.TileType
                                               });
            tiles.Add(tsTile);

            // border2 is added before border1, so border1 lands at index 4, where
            // DefaultBorderTile looks.
            tsTile = new TSetTileContainer( new Tile(11)
                                                {
                                                    Series = defaultSeries, OrderNumber = "border2", Width = 300,
                                                    Height = 30, Thickness = 8, JointSize = 3, 
                                                    Description = "Default border-tile 2", 
                                                    ImageFileName = "Tiles\\border2.jpg", 
                                                    TileType = new TileType(TileTypes.BOR)
                                                });
            tiles.Add(tsTile);

            tsTile = new TSetTileContainer( new Tile(10)
                                                {
                                                    Series = defaultSeries, OrderNumber = "border1", Width = 300,
                                                    Height = 60, Thickness = 8, JointSize = 3, 
                                                    Description = "Default border-tile 1", 
                                                    ImageFileName = "Tiles\\border1.jpg", 
                                                    TileType = new TileType(TileTypes.BOR)
                                                });
            tiles.Add(tsTile);
            
            tsTile = new TSetTileContainer( new Tile(20)
                                                {
                                                    Series= defaultSeries, 
                                                    OrderNumber= "decoration", Width= 300, Height= 300, Thickness= 8, JointSize= 3, 
                                                    Description= "Default decoration-tile", ImageFileName= "Tiles\\deko1.jpg", 
                                                    TileType= new TileType(TileTypes.DEK)
                                                });
            tiles.Add(tsTile);

            tsTile = new TSetTileContainer( new Tile(30) 
                                                {
                                                    Series= defaultSeries, 
                                                    OrderNumber= "border_corner", Width= 60, Height= 60, Thickness= 8, JointSize= 3, 
                                                    Description= "Default border-corner tile", ImageFileName= "Tiles\\bordercorner.jpg",
                                                    TileType= new TileType(TileTypes.ECK)
                                                });
            tiles.Add(tsTile);
			
			//соединяем
			this.defaultTileSet.SetTiles(tiles);
        }
		//-----------end  Default---------------
        #endregion

        public void RebuildCurrentTilingSchema(bool resetBandage = true)
        {
            // Works on the TileSelector reached through Get, not on this instance. The current
            // schema's tile list is emptied and refilled with a clone of the current tile.
            Get.TileSelector.CurrentTilingSchema.Tiles.Clear();
            Get.TileSelector.CurrentTilingSchema.Tiles.Add(Get.TileSelector.CurrentTile.Clone());
            // Pattern and module schemas are replaced by a new SimpleSchema of the current tile.
            // The assignment goes through the setter, which may raise the schema event before the
            // final one below.
            if (Get.TileSelector.CurrentTilingSchema is PatternSchema || Get.TileSelector.CurrentTilingSchema is ModuleSchema)
            {
                // Это два исключения, когда мы начинаем работать с простой плиткой,
                Get.TileSelector.CurrentTilingSchema = new SimpleSchema(Get.TileSelector.CurrentTile);
            }
            //добавляем сочетаемые
            var tmpTiles = Get.TileDBManager.FindCompatibleTiles(Get.TileSelector.CurrentTile);
            // Compatible tiles are appended to whichever schema is current at this point, which is
            // the new SimpleSchema if one was just made; a null result adds nothing.
            if (tmpTiles != null)
            {
                Get.TileSelector.CurrentTilingSchema.Tiles.AddRange(tmpTiles);
            }

            // Only a SimpleSchema that has a main tile is reset; other kinds of schema keep their
            // settings.
            var scheme = Get.TileSelector.CurrentTilingSchema as SimpleSchema;
            if (scheme != null && scheme.MainTile != null)
            {
                // The cut size goes back to the full tile size, for example 300x300 for the
                // default tile.
                scheme.CuttedWidth = scheme.MainTile.Width;
                scheme.CuttedHeight = scheme.MainTile.Height;
                if (resetBandage)
                {
                    scheme.Bandage = 0;
                }
                scheme.InsertedTile = null;
                // здесь мы учитываем, что плитку могли вращать раньше, а при обращении к этой функции планируется создать начальную схему
                if (Math.Abs(scheme.TileAngle*(180/Math.PI)%90) < 1) // учитывам, что плитку могли повернуть 90 180 270
                {
                    scheme.TileAngle = 0;
                }
            }
            // Raised unconditionally, even when the setter above has already raised it.
            Get.TileSelector.TilingSchemaChanged();
        }

        public void SelectTileInCurrentMorkMode(Tile tile)
        {
            // A null tile changes nothing.
            if( tile == null)
            {
                return;
            }
            // Work modes other than the ones listed leave every selection untouched.
            switch(Get.UIManager.WorkMode)
            {
                case WorkModes.Choose:
                case WorkModes.Regions:
                case WorkModes.Parquet:
                {
                    // A parquet goes to the parquet selector instead of CurrentTile, so
                    // CurrentTileChangedEvent does not fire for it.
                    if (tile is Parquet)
                    {
                        Get.ParquetSelector.CurrentParquet = tile as Parquet;
                    }
                    else
                    {
                        Get.TileSelector.CurrentTile = tile;
                    }
                    break;
                }
                case WorkModes.Decor:
                {
                    Get.TileSelector.CurrentDecoTile = tile;
                    break;
                }
                case WorkModes.Borders:
                {
                    Get.TileSelector.CurrentBorderTile = tile;
                    break;
                }
            }
        }
        public bool EnabledStartTool { get; set; } = true;
        #region TilesFavorites

        /// <summary>
        /// Created together with the selector and never replaced; its contents load lazily on first
        /// access.
        /// </summary>
        private readonly TilesFavorites favorites = new TilesFavorites();


        //-----------Property-----------------
        public TilesFavorites Favorites
        {
            get { return this.favorites; }
        }

        #endregion

        //<<<<<<<<<<<<<<<<<<Tile History>>>>>>>>>>>>>>>>>>>>>>>>>>>

        private HistoryOfDayCollection history = new HistoryOfDayCollection();
		/// <summary>
		/// LoadHistory replaces it with a HistoryOfDay built for DateTime.Today.
		/// </summary>
		private HistoryOfDay todayHistory = new HistoryOfDay();
		public HistoryOfDayCollection History
		{
			get{ return this.history; }
		}

		public HistoryOfDay HistoryOfSession
		{
			get{ return this.todayHistory; }
		}

        #region Methods

        public void LoadHistory()
        {
            try
            {
                // The History folder under the user data path is created, if missing, before any
                // file is read.
                var histDir = new DirectoryInfo(Path.Combine(Get.PritezaSettings.UserDataPath, "History"));
                if (!histDir.Exists)
                {
                    histDir.Create();
                }
                // The per-user file is preferred; when it is absent, the shared TileHistory file
                // without a user suffix is read instead.
                if (!File.Exists(GetTileHistoryPath()))
                {
                    history = Serializer.LoadTileHistory(Get.PritezaSettings.UserDataPath + "\\History\\TileHistory");
                }
                else
                {
                    history = Serializer.LoadTileHistory(GetTileHistoryPath());
                }
            }
            catch (Exception)
            {
                //ошибка чтения - создаем новую историю
                history = new HistoryOfDayCollection();
            }
            // This runs after the try, so the session history starts fresh for today whether or
            // not loading succeeded, and the previous session object is dropped.
            todayHistory = new HistoryOfDay(DateTime.Today);
        }


        public static string GetTileHistoryPath()
        {
            // The backslash in the Windows account name is replaced, so DOMAIN\name becomes
            // DOMAIN_name. That is appended with no separator, giving
            // ...\History\TileHistoryDOMAIN_name.
            string currentUser = WindowsIdentity.GetCurrent().Name.Replace("\\", "_");
            return Get.PritezaSettings.UserDataPath + "\\History\\TileHistory" + currentUser;
        }

        #endregion

        public TilesOrientationPattern GetInitialTilesOrientation(Tile tile)
        {
            // Random orientation is chosen only when the tile has several images and the user
            // setting allows it; in every other case the user's default orientation applies.
            return TileImageManager.IsMultipleTileImages(tile) && Get.PritezaSettings.CurrentUserSettings.UseRandomOrientationForMultitiles 
                ? TilesOrientationPattern.Random
                : Get.PritezaSettings.CurrentUserSettings.DefaultTilesOrientation;
        }

        /// <summary>
        /// An auto-property with no initializer, so it stays null until assigned.
        /// </summary>
        public Dictionary<UInt32, List<TileReuseData>> TileReuseData { get; set; }
    }
}
