/*
 * Runs the tile-layout optimization algorithms for a room, with entry points for a room, mural,
 * aperture, surface or region. A lazily created single instance owns the algorithm list. Each
 * entry point picks the construction faces, and sometimes excluded regions, for its case and
 * passes them to OptimizeFaces, which re-reads the settings, runs the enabled algorithms in a
 * fixed order and raises OptimizationPerformed. Closing a document resets every algorithm and
 * clears the stored floor parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using tiledReg = Priteza.Datamodel.Regions.TiledRegion;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Document;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using static Priteza.Framework.Get;

namespace ApertureCommands
{
    public partial class TileOptimizer : IOnDocumentClosedListener
    {
        private static TileOptimizer instance;
        
        public const int AlgorithmDigit1 = 1;

        public const int AlgorithmDigit2 = 2;

        public const int AlgorithmDigit3 = 3;

        public const int AlgorithmDigit4 = 4;

        public const int AlgorithmDigit5 = 5;

        /// <summary>
        /// Order matters: the list must be filled before ApplySettings can enable entries by digit,
        /// and registration makes OnDocumentClosed run when a document closes.
        /// </summary>
        private TileOptimizer() // Singleton
        {
            this.Algorithms = new AlgorithmList();
            this.CreateAlgorithms();
            this.ApplySettings();

            OnDocumentClosedProxyListener<TileOptimizer>.Register(this);
        }

        public void OnDocumentClosed()
        {
            foreach (IFaceFilter algorithm in this.Algorithms)
            {
                algorithm.Reset();
            }

            this.CurrentOptimizedFloorParams = null;
        }

        public static TileOptimizer Instance
        {
            get { return instance ?? (instance = new TileOptimizer()); }
        }

        /// <summary>
        /// Raised with a null sender at the end of each OptimizeFaces run, after all passes.
        /// </summary>
        public event EventHandler OptimizationPerformed;

        public TilingStartPoint CurrentOptimizedFloorParams { get; set; }

        /// <summary>
        /// Called when wall or wallcluster is changed.
        /// </summary>
        public void OptimizeRoom(Room room)
        {
            // An empty face list and no excluded regions are passed here.
            this.OptimizeFaces(room, new System.Collections.Generic.List<ConstructionFace>(), null);
        }

        public void OptimizeMural(Mural mural)
        {
            var room = mural.Room;
            if (room == null)
            {
                return;
            }

            // optimize only walls without mural
            var murSurfaces = new List<Surface>(mural.AllSurfaces.Cast<Surface>());
            // Collects the face of each room surface that is not one of the mural's surfaces; for
            // example, four wall surfaces with the mural on one give three faces.
            var constructionFaces = room.AllSurfaces.Where((s) => !murSurfaces.Contains(s)).Select((s) => s.Face).ToList();

            this.OptimizeFaces(room, constructionFaces);
        }

        /// <summary>
        /// Called when aperture is changed. Then changes should be performed on surface in which is aperture placed.
        /// </summary>
        public void OptimizeAperture(HalfAperture aperture, Room room)
        {
            if (aperture == null || room == null)
            {
                return;
            }

            // optimize only walls without apertures
            var apertureSurfaces = new List<Surface>(aperture.AllSurfaces.Cast<Surface>());
            // Same selection as for murals: the faces of room surfaces that the aperture does not
            // own.
            var constructionFaces = room.AllSurfaces.Where((s) => !apertureSurfaces.Contains(s)).Select((s) => s.Face).ToList();
            this.OptimizeFaces(room, constructionFaces);
        }

        /// <summary>
        /// After surface's offests or angle changed.
        /// </summary>
        public void OptimizeSurface(Surface surface)
        {
            var room = surface.Room;

            // optimize only wall with changing offset or angle.
            var constructionFaces = room.AllSurfaces.Where((s) => s != surface).Select((s) => s.Face).ToList();
            // The list holds the faces of all room surfaces except the changed one.
            this.OptimizeFaces(room, constructionFaces);
        }

        public void OptimizeRegion(Region region)
        {
            var mainSurface = region.Surface;

            var room = mainSurface.Room;

            // optimize only wall with changing offset or angle.
            var constructionFaces = room.AllSurfaces.Where((s) => s != mainSurface).Select((s) => s.Face).ToList();
            var rem = new List<Region>();
            // Excluded regions are every region under the surface's main region except the changed
            // region and its own main region; the first round of joint, sanitary and bigger-tile
            // passes is told to skip them.
            rem.AddRange(mainSurface.MainRegion.RegionsInHiererhy.Where((rg) => rg != region && rg != region.GetMainRegion()));
            this.OptimizeFaces(room, constructionFaces, rem);
        }

        private void OptimizeFaces(Room room, List<ConstructionFace> constructionFaces, System.Collections.Generic.List<Region> rem = null)
        {

             // Settings are re-read on every run, so a TilingOptiConfig change made since the last
             // run is used.
             this.ApplySettings();

            {
                // Fixed order: mural height, then floor, then joint, sanitary and bigger-tile
                // passes with rem, then the same three again with no exclusions; RunAlgorithm
                // skips disabled ones.
                this.RunAlgorithm(typeof(MuralHeightOptimizer), room, constructionFaces, null);
            }
            {
                this.RunAlgorithm(typeof(FloorOptimizationAlgorithm), room, constructionFaces, null);
            }
            {
                this.RunAlgorithm(typeof(FollowingJointAlgorithm), room, constructionFaces, rem);
            }
            {
                this.RunAlgorithm(typeof(SanitaryMiddleOptimizer), room, constructionFaces, rem);
            }
            {
                this.RunAlgorithm(typeof(BiggerTilesStrategy), room, constructionFaces, rem);
            }
             {
                this.RunAlgorithm(typeof(FollowingJointAlgorithm), room, constructionFaces);
            }
            {
                this.RunAlgorithm(typeof(SanitaryMiddleOptimizer), room, constructionFaces);
            }
            {
                this.RunAlgorithm(typeof(BiggerTilesStrategy), room, constructionFaces);
            }

            // A final joint pass over every room face except aperture faces, whatever list the
            // caller chose.
            this.OptimizeAroundFaces(room);

            if (this.OptimizationPerformed != null)
            {
                this.OptimizationPerformed(null, EventArgs.Empty);
            }
        }


        private void OptimizeAroundFaces(Room room)
        {
            var constructionFaces = room.Faces.Where((cf) => !(cf.Construction is HalfAperture)).ToList();

            this.RunAlgorithm(typeof(FollowingJointAlgorithm), room, constructionFaces, null);
        }

        public AlgorithmList Algorithms { get; private set; }

        /// <summary>
        /// Runs the algorithm of the given type over the faces, skipping the excluded regions;
        /// an algorithm that the settings left disabled does nothing.
        /// </summary>
        private void RunAlgorithm(Type algorithmType, Room room, List<ConstructionFace> constructionFaces, List<Region> excludedRegions = null)
        {
            // FindByType matches the exact type, so the list order set by ApplySettings has no
            // effect here; only Enabled decides.
            IFaceFilter algorithm = this.Algorithms.FindByType(algorithmType);
            if (algorithm == null || !algorithm.Enabled)
            {
                return;
            }

            algorithm.FilterFaces(room, constructionFaces, excludedRegions);
        }

        /// <summary>
        /// Whether the floor optimization is switched on in the settings.
        /// </summary>
        public bool IsFloorOptimizationEnabled()
        {
            IFaceFilter algorithm = this.Algorithms.FindByType(typeof(FloorOptimizationAlgorithm));
            return algorithm != null && algorithm.Enabled;
        }

        private void CreateAlgorithms()
        {
            // One instance of each of the five algorithm types, so FindByType finds at most one of
            // each.
            this.Algorithms.Add(new BiggerTilesStrategy());
            this.Algorithms.Add(new FollowingJointAlgorithm());
            this.Algorithms.Add(new SanitaryMiddleOptimizer());
            this.Algorithms.Add(new FloorOptimizationAlgorithm());
            this.Algorithms.Add(new MuralHeightOptimizer());
        }

        public void ApplySettings()
        {

            // Set all algorithmts to false
            foreach (var v in this.Algorithms)
            {
                // Everything is switched off first, so only algorithms named by a digit end up
                // enabled.
                v.Enabled = false;
            }

            var position = PritezaSettings.CurrentUserSettings.TilingOptiConfig;
            // Digits are read from the least significant end and each match is moved to the front,
            // so the final order follows the digits from left to right. Example: 312 gives digits
            // 2, 1, 3, and the list then starts with priority 3, then 1, then 2. A value of zero
            // or below enables nothing.
            while (position > 0)
            {
                int number = position % 10;
                position = position / 10;
                var algorithm = this.Algorithms.FindByDigit(number);

                if (algorithm != null)
                {
                    algorithm.Enabled = true;

                    this.Algorithms.Remove(algorithm);
                    this.Algorithms.Insert(0, algorithm);
                }
            }
        }

        /// <summary>
        /// One comparer shared by every instance; AssignRates uses it to decide when neighbouring
        /// points tie.
        /// </summary>
        private static System.Collections.Generic.IComparer<TilingStartPoint> comparer = new TileStartingPointComparer();

        public System.Collections.Generic.IComparer<TilingStartPoint> Comparer
        {
            get
            {
                return comparer;
            }
        }

        public void AssignRates(List<TilingStartPoint> points)
        {
            if (points == null)
            {
                return;
            }

            // Gives dense ranks over a list already sorted with Comparer: the rate rises by one
            // whenever a point compares unequal to the previous valid one. Example: valid points
            // A, B, C with A equal to B but not to C get rates 1, 1, 2.
            int rate = 0;
            TilingStartPoint previous = null;
            foreach (var point in points)
            {
                // Points with a NaN starting point are skipped, keep whatever Rate they had, and
                // do not break a run of equal neighbours.
                if (point.StartingPoint.IsNaN())
                {
                    continue;
                }

                if (previous == null || this.Comparer.Compare(previous, point) != 0)
                {
                    rate++;
                }

                point.Rate = rate;
                previous = point;

            }
        }
    }
}
