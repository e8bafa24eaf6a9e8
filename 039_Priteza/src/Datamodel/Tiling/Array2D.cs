/*
 * Stores integers on a square grid centred on (0,0) that can be indexed with negative coordinates.
 * The cells live in one flat row-major array whose side is 2*radius+1. Any read or write outside
 * the current radius grows the array, and the old square is copied into the centre of the new one.
 * Reads can therefore allocate too. The grid supports binary serialization and deep cloning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiling {
    [Serializable]
    internal class Array2D : DeepCloneable, ISerializable {
        private int radius = 1;
        private int[] m_arr = new int[9];

        internal Array2D() { }
        public int this[int x, int y] {
            get {
                EnsureAllocated(x, y);
                return m_arr[GetAbsoluteIndex(x, y)];
            }
            set {
                EnsureAllocated(x, y);
                m_arr[GetAbsoluteIndex(x, y)] = value;
            }
        }
        private int GetAbsoluteIndex(int x, int y) {
            int diag = GetDiagonal(radius);
            // x picks the column and y picks the row, both shifted by radius. With radius 1 (side
            // 3), (-1,-1) maps to 0, (0,0) maps to 1+0+1*3=4 and (1,1) maps to 8.
            return radius + x + (radius + y) * diag;
        }

        private static int GetDiagonal(int radius) { return 2 * radius + 1; }

        private void EnsureAllocated(int x, int y) {
            int newRadius = Math.Max(Math.Abs(x), Math.Abs(y));
            if (newRadius <= radius) return;
            int oldC = GetDiagonal(radius);
            int newC = GetDiagonal(newRadius);
            int[] arr = new int[newC * newC];
            int src = 0;
            // The old square's top-left cell moves down d=newRadius-radius rows and right d
            // columns, which is d*newC+d. Growing from radius 1 to 2 gives newC=5 and dest=6, that
            // is row 1, column 1.
            int dest = (newRadius - radius) * (newC + 1);
            for (int i = -radius; i <= radius; i++) {
                Array.Copy(m_arr, src, arr, dest, oldC);
                src += oldC;
                dest += newC;
            }
            m_arr = arr;
            radius = newRadius;
        }
        protected Array2D(SerializationInfo info, StreamingContext context) {
            m_arr = (int[])info.GetValue("m_arr", typeof(int[]));
            radius = info.GetInt32("radius");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("m_arr", m_arr);
            info.AddValue("radius", radius);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
            return new Array2D(this, mapDict);
        }

        private Array2D(Array2D s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base((DeepCloneable)s, mapDict) {
            this.m_arr = new int[s.m_arr.Length];
            s.m_arr.CopyTo(this.m_arr, 0);
            this.radius = s.radius;
        }
    }
}
