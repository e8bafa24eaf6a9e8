/*
 * Keeps the current joint settings: grout colours for wall and floor, whether joint widths come
 * from the tile database or from user-entered widths, and a per-brand cache of grout lists.
 * CreateDefaults fills the fields, and Initialise copies them into a JointSettings.
 * CreateJointSettings(Tile) then replaces the default grout with GetGrout's pick. GetGrout reads a
 * tile's dominant colours, chooses one reference colour, and returns the grout of the
 * SelectedJointsDB brand whose colour is nearest to it. It falls back to Grout.DefaultGrout
 * whenever data is missing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Framework.Document
{
    public class JointSelector
    {
        #region Fields

        private Grout _CurrentWallJointColor;
        private uint _SelectedJointsDB;
        private Grout _CurrentFloorJointColor;
        private bool _UseTileJointFromDatabase;
        private double _CurrentUserJointInsideRegion;
        private double _CurrentUserJointEdgeRegion;
        private double _CurrentUserJointFloor;
        private double _CurrentUserJointWall;
        private double _CurrentUserJointMuralEdge;
        private double _CurrentUserJointDoorWindow;

        /// <summary>
        /// Grout lists keyed by brand id, filled lazily by GetGrouts. Entries are never removed, so
        /// each found brand is read from the grout database at most once per selector.
        /// </summary>
        private Dictionary<uint, List<Grout>> _DictionaryJoints = new Dictionary<uint, List<Grout>>();

        #endregion

        #region Manufactory & Constructors

        public JointSelector() : base()
        {
            // Defaults are set before any subscriber can attach, so the wall-colour event raised
            // inside CreateDefaults reaches no one here.
            CreateDefaults();
        }

        /// <summary>
        /// Resets all joint values: width 3 for inside, floor and wall, and 1.5 for edge, mural
        /// edge and door/window. A later call raises JointColorChangedEvent through the wall colour
        /// setter, but the floor colour setter raises nothing.
        /// </summary>
        public void CreateDefaults()
        {
            CurrentWallJointColor = this.DefaultJointColor;
            CurrentFloorJointColor = this.DefaultJointColor;

            _UseTileJointFromDatabase = true;
            _CurrentUserJointInsideRegion = 3;
            _CurrentUserJointEdgeRegion = 1.5;
            _CurrentUserJointFloor = 3;
            _CurrentUserJointWall = 3;
            _CurrentUserJointMuralEdge = 1.5;
            _CurrentUserJointDoorWindow = 1.5;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only by the CurrentWallJointColor setter, on every assignment, even when the
        /// value is unchanged.
        /// </summary>
        public event JointColorChangeHandler JointColorChangedEvent;
        public delegate void JointColorChangeHandler();

        #endregion

        #region Properties

        public Grout CurrentWallJointColor
        {
            get { return _CurrentWallJointColor; }
            set
            {
                _CurrentWallJointColor = value;
                if (JointColorChangedEvent != null)
                {
                    JointColorChangedEvent();
                }
            }
        }

        /// <summary>
        /// Brand id used by GetGrout to choose the grout list. An id with no brand makes GetGrout
        /// return the default grout.
        /// </summary>
        public uint SelectedJointsDB
        {
            get { return _SelectedJointsDB; }
            set { _SelectedJointsDB = value; }
        }

        public Grout CurrentFloorJointColor
        {
            get { return _CurrentFloorJointColor; }
            set { _CurrentFloorJointColor = value; }
        }

        public bool UseTileJointFromDatabase
        {
            get { return _UseTileJointFromDatabase; }
            set { _UseTileJointFromDatabase = value; }
        }

        public double CurrentUserJointInsideRegion
        {
            get { return _CurrentUserJointInsideRegion; }
            set { _CurrentUserJointInsideRegion = value; }

        }

        /// <summary>
        /// In database mode this returns tile.JointSize, so tile must not be null then. User mode
        /// ignores tile and returns the inside-region width.
        /// </summary>
        public double GetTileJoint(Tile tile)
        {
            if (this.UseTileJointFromDatabase)
            {
                return tile.JointSize;
            }
            else
            {
                return CurrentUserJointInsideRegion;
            }
        }

        public double CurrentUserJointEdgeRegion
        {
            get { return _CurrentUserJointEdgeRegion; }
            set { _CurrentUserJointEdgeRegion = value; }
        }


        public double CurrentUserJointFloor
        {
            get { return _CurrentUserJointFloor; }
            set { _CurrentUserJointFloor = value; }
        }

        public double CurrentUserJointWall
        {
            get { return _CurrentUserJointWall; }
            set { _CurrentUserJointWall = value; }
        }

        public double CurrentUserJointMuralEdge
        {
            get { return _CurrentUserJointMuralEdge; }
            set { _CurrentUserJointMuralEdge = value; }
        }

        public double CurrentUserJointDoorWindow
        {
            get { return _CurrentUserJointDoorWindow; }
            set { _CurrentUserJointDoorWindow = value; }
        }

        public Grout DefaultJointColor
        {
            get { return Grout.DefaultGrout; }
        }

        public Grout SelectedGrout
        {
            get;
            set;
        }

        #endregion

        #region Methods

        public JointSettings CreateJointSettings()
        {
            JointSettings settings = new JointSettings();
            Initialise(settings);
            return settings;
        }
        /// <summary>
        /// A null tile keeps the default grout set by Initialise.
        /// </summary>
        public JointSettings CreateJointSettings(Tile mainTile)
        {
            JointSettings settings = new JointSettings();
            Initialise(settings);
            if (mainTile == null)
            {
                return settings;
            }
            settings.Grout = GetGrout(mainTile);

            return settings;
        }

        /// <summary>
        /// Returns the default grout when the tile is null, the tile has no dominant colours, the
        /// brand is unknown, or the brand has no grouts.
        /// </summary>
        public Grout GetGrout(Tile mainTile)
        {
            if (mainTile == null)
            {
                return this.DefaultJointColor;
            }

            List<TileDominantColor> dominatnColors = Get.TileDBManager.GetTileDominantColors(mainTile.TileID);

            TileDominantColor max = null;

            KeyValuePair<double, TileDominantColor>? minDistance = null;

            // One pass finds both the heaviest colour and, among colours whose weight times the
            // colour count exceeds 70, the one nearest to Color.Gray. On equal weights the first
            // heaviest colour is kept.
            foreach (TileDominantColor dominantColor in dominatnColors)
            {
                if (max == null)
                {
                    max = dominantColor;
                }
                if (dominantColor.ColorWeight > max.ColorWeight)
                {
                    max = dominantColor;
                }

                // Example with three colours weighted 30, 20 and 50: the products are 90, 60 and
                // 150. Only the first and third are candidates, and the one of those two closer to
                // gray becomes the reference.
                if (dominantColor.ColorWeight * dominatnColors.Count > 70)
                {
                    double dis = Utils.PictureColorProcessor.GetColorDistance(Color.FromArgb(dominantColor.ColorRgb), Color.Gray);
                    if (minDistance == null || minDistance.Value.Key > dis)
                    {
                        minDistance = new KeyValuePair<double, TileDominantColor>(dis, dominantColor);
                    }
                }
            }

            // Any qualifying colour overrides the heaviest one; max stays the heaviest colour only
            // when no colour passes the threshold.
            if (minDistance != null)
            {
                max = minDistance.Value.Value;
            }


            if (max == null)
            {
                return this.DefaultJointColor;
            }
            List<Grout> grouts = GetGrouts(SelectedJointsDB);

            if (grouts == null)
            {
                return this.DefaultJointColor;
            }

            

            List<KeyValuePair<double,Grout>> sorted = new List<KeyValuePair<double,Grout>>();

            foreach (Grout grout in grouts)
            {
                sorted.Add(new KeyValuePair<double, Grout>(Utils.PictureColorProcessor.GetColorDistance(Color.FromArgb(max.ColorRgb), grout.RGB), grout));
            }

            // Sorted by ascending distance, so index 0 holds the grout nearest to the reference
            // colour.
            sorted.Sort((a, b) => a.Key.CompareTo(b.Key));

            // An empty grout list for the brand also falls back to the default grout.
            if (sorted.Count == 0)
            {
                return this.DefaultJointColor;
            }
            return sorted[0].Value;
        }

        private List<KeyValuePair<double, Grout>> sortGroutPysicalColor(TileDominantColor mainColor,List<Grout> grouts)
        {
            List<KeyValuePair<double, Grout>> sorted = new List<KeyValuePair<double, Grout>>();

            foreach (Grout grout in grouts)
            {
                sorted.Add(new KeyValuePair<double, Grout>(GetColorDistanceNew(Color.FromArgb(mainColor.ColorRgb), grout.RGB), grout));
            }

            sorted.Sort((a, b) => a.Key.CompareTo(b.Key));

            return sorted;
        }

        /// <summary>
        /// Returns the cached list on repeat calls. An unknown brand returns null and is not
        /// cached, so the database is asked again on the next call.
        /// </summary>
        private List<Grout> GetGrouts(uint id)
        {
            if (_DictionaryJoints.ContainsKey(id))
            {
                return _DictionaryJoints[id];
            }
            else
            {
                GroutBrand brand = Get.GroutDBManager.GetBrandByID(id);
                if (brand == null)
                {
                    return null;
                }

                List<Grout> grouts = Get.GroutDBManager.GetGrouts(brand);
                _DictionaryJoints.Add(id, grouts);

                return _DictionaryJoints[id];
            }

        }

        /// <summary>
        /// Distance is the absolute product of the per-channel differences, where a zero difference
        /// counts as 1 unless all three are zero. Example: (100,50,20) against (90,50,25) gives 10,
        /// 0→1 and -5, so the result is |10·1·-5| = 50.
        /// </summary>
        private double GetColorDistanceNew(Color original, Color compare)
        {
            int fR = original.R - compare.R;
            int fG = original.G - compare.G;
            int fB = original.B - compare.B;

            if (fR == 0 && fG == 0 && fB == 0)
            {
                return 0;
            }

            if (fR == 0)
            {
                fR = 1;
            }
            if (fG == 0)
            {
                fG = 1;
            }
            if (fB == 0)
            {
                fB = 1;
            }


            return Math.Abs(fR * fG * fB);
        }

        /// <summary>
        /// Database mode sets inside coefficient 1 and outside coefficient 0.5, with no extra
        /// width. User mode zeroes both coefficients and puts the user inside and edge widths into
        /// the extra fields.
        /// </summary>
        public void Initialise(JointSettings s)
        {
            if (this.UseTileJointFromDatabase)
            {
                s.InsideJointKoef = 1;
                s.InsideExtraJoint = 0;
                s.OutsideJointKoef = 0.5;
                s.OutsideExtraJoint = 0;
            }
            else
            {
                s.InsideJointKoef = 0;
                s.InsideExtraJoint = CurrentUserJointInsideRegion;
                s.OutsideJointKoef = 0;
                s.OutsideExtraJoint = CurrentUserJointEdgeRegion;
            }

            // Grout is always reset to the default here; CreateJointSettings(Tile) overwrites it
            // afterwards when a tile is given.
            s.Grout = Grout.DefaultGrout;

            // Both the default external joint and the to-wall joint take the wall width.
            s.DefaultExternalJoint = CurrentUserJointWall;
            s.ToWallJoint = CurrentUserJointWall;
            s.ToFloorJoint = CurrentUserJointFloor;
            s.ToMuralJoint = CurrentUserJointMuralEdge;
            s.ToHalfApertureJoint = CurrentUserJointDoorWindow;
        }
        #endregion
    }
}
