/*
 * Cuts a large wrapper object into pieces that each hold at most maxPointsPerObject points.
 * Triangles are taken in order and their points renumbered into the current piece. When a
 * triangle's not-yet-mapped points would push the piece over the limit, the piece is emitted first
 * and mapping starts afresh, so a point shared across a cut is copied into both pieces. Each piece
 * keeps the source's material and associated object, and also its normals and texture coordinates
 * when the source has them.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom3D;
using GalmeRel;

namespace Priteza.Wrapper3D
{
    public class WrapperObjectSplitter
    {
        private WrapperObjectCollection wrapperCollection;
        /// <summary>
        /// Indexes of the current piece, already renumbered, three per triangle.
        /// </summary>
        private Int32Collection largeToSmall = new Int32Collection();
        /// <summary>
        /// Indexed by source point; holds that point's index in the current piece, or -1 while the
        /// point is not in the piece.
        /// </summary>
        private int[] smallToLarge;
        private int currentIndex;
        private long maxPointsPerObject;
        private WrapperObject larger;

        private WrapperObjectSplitter( WrapperObject large, WrapperObjectType type, long maxPointsPerObject )
        {
            this.maxPointsPerObject = maxPointsPerObject;
            this.larger = large;
            this.smallToLarge = new int[large.PointsCount];
            this.wrapperCollection = new WrapperObjectCollection( type );
            Reset();
        }

        public static WrapperObjectCollection Split( WrapperObject largeObj, WrapperObjectType type, long maxPointsPerObject )
        {
            WrapperObjectSplitter splitter = new WrapperObjectSplitter( largeObj, type, maxPointsPerObject );
            return splitter.Split();
        }

        private WrapperObjectCollection Split()
        {
            // An object already within the limit is returned unchanged as the only member.
            if (larger.PointsCount <= maxPointsPerObject)
            {
                this.wrapperCollection.Add(larger);
                return this.wrapperCollection;
            }

            int[] indexTemp = new int[3];

            for (int i = 0; i < this.larger.IndexesCount; i += 3)
            {
                int estimatedPolygonCount = 0;
                bool stop = false;
                for (int j = 0; j < 3; j++)
                {
                    int lgeIdx = this.larger.Indexes[i + j];
                    // A triangle containing -1 is skipped as a whole.
                    if (lgeIdx == -1)
                    {
                        stop = true;
                        break;
                    }
                    indexTemp[j] = lgeIdx;

                    if (smallToLarge[lgeIdx] == -1)
                        estimatedPolygonCount++;
                }

                if (stop)
                    continue;

                // For example, with limit 4 and triangles (0,1,2) then (2,3,4), the first maps
                // 0,1,2 to 0,1,2. The second needs 3 and 4, and 3 + 2 > 4, so a 3-point piece is
                // emitted and the second triangle starts a new piece as 0,1,2.
                if (currentIndex + estimatedPolygonCount > maxPointsPerObject)
                {
                    split(i);
                }

                for (int j = 0; j < 3; j++)
                {
                    int smlIdx = smallToLarge[indexTemp[j]];
                    if (smlIdx == -1)
                    {
                        smlIdx = currentIndex++;
                        smallToLarge[indexTemp[j]] = smlIdx;
                    }
                    largeToSmall.Add(smlIdx);
                }
            }
            // Emits the last, partly filled piece.
            split(this.larger.IndexesCount);

            return this.wrapperCollection;
        }

        private void split( int currentLargeIndex )
        {
            // Arrays are sized to this piece's point count, and each source point's data lands at
            // the slot that smallToLarge assigned to it.
            Float3[] newLarger = new Float3[currentIndex];
            Float3[] newNormals = this.larger.HasNormals ? new Float3[currentIndex] : null;
            Float2[] newTextures = this.larger.HasTexCoords ? new Float2[currentIndex] : null;

            int[] indexes = this.largeToSmall.ToArray();

            for (int i = 0; i < smallToLarge.Length; i++)
            {
                int idx = smallToLarge[i];
                if (idx != -1)
                {
                    newLarger[idx] = this.larger.Points[i];
                    if (newNormals != null)
                        newNormals[idx] = this.larger.Normals[i];
                    if (newTextures != null)
                        newTextures[idx] = this.larger.TexCoords[i];
                }
            }

            WrapperObject small = new WrapperObject( indexes, newLarger, newNormals, newTextures );
            small.AssociatedObject = this.larger.AssociatedObject;
            small.Material = this.larger.Material;
            this.wrapperCollection.Add( small );

            // Resets the mapping so the next piece starts empty at index 0.
            Reset();
            this.currentIndex = 0;
            this.largeToSmall.Clear();
        }

        private void Reset()
        {
            for (int i = 0; i < this.smallToLarge.Length; i++)
            {
                this.smallToLarge[i] = -1;
            }
        }
    }
}
