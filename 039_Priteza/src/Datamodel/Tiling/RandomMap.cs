/*
 * Lazily gives each grid cell a random value in [0, MaxValue), storing the values in an Array2D.
 * Cells are filled one square ring at a time, outward from the origin. Reading a cell first fills
 * every ring up to its Chebyshev distance. Random draws always happen in ring order, so a given
 * seed and MaxValue yield the same map whatever order cells are read in. When AllowSameTilesNear
 * is off, each new cell is redrawn until it differs from the neighbours that are already placed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiling {
    [Serializable]
    internal class RandomMap : DeepCloneable, ISerializable {
        private Random m_rnd;
        private int m_randomSeed;
        private int m_maxValue;
        private bool m_allowNearTiles = true;
        /// <summary>
        /// Radius of the outermost filled ring, where -1 means nothing has been generated yet.
        /// </summary>
        private int r = -1;
        private readonly Array2D m_map = new Array2D();

        public RandomMap() { }

        public bool AllowSameTilesNear {
            get { return m_allowNearTiles; }
            set { m_allowNearTiles = value; }
        }
        private Random Rnd {
            get { return m_rnd; }
        }

        public int this[int x, int y] {
            get {
                // With MaxValue 1 every cell is 0, and the map is never touched.
                if (MaxValue < 2) {
                    return MaxValue - 1;
                }
                FillMapUpTo(x, y);
                return Map[x, y];
            }
        }

        public void Init(int seed, int maxValue) {
            m_randomSeed = seed;
            m_rnd = new Random(seed);
            m_maxValue = maxValue;
            // Resetting r makes the next read regenerate from the origin, overwriting earlier
            // cells with the new sequence.
            r = -1;
        }

        public int MaxValue {
            get { return m_maxValue; }
            set { m_maxValue = value; }
        }

        private Array2D Map {
            get { return m_map; }
        }

        private static int Abs(int x, int y) {
            return Math.Max(Math.Abs(x), Math.Abs(y));
        }

        private void FillMapUpTo(int x, int y) {
            // (3,-5) gives 5, so rings 0 through 5 get filled.
            int d = Abs(x, y);
            while (r < d) {
                AddNextCircle();
            }
        }

        //  N E
        //  S W
        private void AddNextCircle() {
            if (r == -1) {
                r = 0;
                Map[0, 0] = Rnd.Next(MaxValue);
            }
            else {
                // For r=0, the first four calls fill (0,1), (0,-1), (1,0) and (-1,0), each checked
                // against the origin. The loop body does not run, and after r++ the corners
                // follow, so (1,1) is checked against (1,0) and (0,1).
                int E = r + 1;
                int W = -(r + 1);
                int N = -r;

                AddRndColorAt(N, E, Map[N, E - 1]);
                AddRndColorAt(N, W, Map[N, W + 1]);
                AddRndColorAt(E, N, Map[E - 1, N]);
                AddRndColorAt(W, N, Map[W + 1, N]);

                // Each further edge cell avoids its inner neighbour and the edge cell placed just
                // before it.
                while (++N <= r) {
                    AddRndColorAt(N, E, Map[N, E - 1], Map[N - 1, E]);
                    AddRndColorAt(N, W, Map[N, W + 1], Map[N - 1, W]);
                    AddRndColorAt(E, N, Map[E - 1, N], Map[E, N - 1]);
                    AddRndColorAt(W, N, Map[W + 1, N], Map[W, N - 1]);
                }
                r++;

                // Corners come last, after r++, because both adjacent edge cells must already
                // exist. A ring adds 8*r cells in all.
                AddRndColorAt(r, r, Map[r, r - 1], Map[r - 1, r]);
                AddRndColorAt(r, -r, Map[r, -(r - 1)], Map[r - 1, -r]);
                AddRndColorAt(-r, r, Map[-r, r - 1], Map[-(r - 1), r]);
                AddRndColorAt(-r, -r, Map[-r, -(r - 1)], Map[-(r - 1), -r]);
            }
        }

        private void AddRndColorAt(int x, int y, int notColor1, int notColor2) {
            // With only two values, two neighbours holding 0 and 1 would leave nothing to draw,
            // and the loop would never end, so avoidance is skipped.
            if (AllowSameTilesNear || MaxValue == 2) {
                Map[x, y] = Rnd.Next(MaxValue);
            }
            else {
                // Starting at notColor1 forces at least one draw.
                int newColor = notColor1;
                while (newColor == notColor1 || newColor == notColor2)
                    newColor = Rnd.Next(MaxValue);
                Map[x, y] = newColor;
            }
        }

        private void AddRndColorAt(int x, int y, int notColor) {
            AddRndColorAt(x, y, notColor, notColor);
        }

        protected RandomMap(SerializationInfo info, StreamingContext context) {
            m_allowNearTiles = info.GetBoolean("m_allowNearTiles");
            m_maxValue = info.GetInt32("m_maxValue");
            r = info.GetInt32("r");
            m_map = (Array2D)info.GetValue("m_map", typeof(Array2D));
            m_randomSeed = info.GetInt32("m_randomSeed");
            // Only the seed is stored, so the generator is rebuilt from it.
            m_rnd = new Random(m_randomSeed);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("m_allowNearTiles", m_allowNearTiles);
            info.AddValue("m_maxValue", m_maxValue);
            info.AddValue("r", r);
            info.AddValue("m_randomSeed", m_randomSeed);
            info.AddValue("m_map", m_map);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
            return new RandomMap(this, mapDict);
        }

        private RandomMap(RandomMap s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base((DeepCloneable)s, mapDict) {
            this.m_allowNearTiles = s.m_allowNearTiles;
            this.m_maxValue = s.m_maxValue;
            this.m_map = CopyIfNotNull(s.m_map, mapDict);
            this.m_randomSeed = s.m_randomSeed;
            this.r = s.r;
            this.m_rnd = new Random(m_randomSeed);
        }
    }
}
