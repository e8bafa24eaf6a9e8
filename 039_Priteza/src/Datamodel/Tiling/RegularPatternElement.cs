/*
 * Holds the byte matrix of tile indexes that RegularPattern repeats and reports its size, with
 * dimension 0 as width and dimension 1 as height. The matrix is serialized and copied when cloned.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiling
{
    [Serializable]
    public class RegularPatternElement : DeepCloneable
    {
        private byte[,] m_patternMatrix;

        public RegularPatternElement()
            : base()
        {
            // The default is a 2 by 2 matrix.
            m_patternMatrix = new byte[,] { { 0, 0 }, { 1, 0 } };
        }

        public byte[,] PatternElementMatrix
        {
            get { return m_patternMatrix; }
            // Any matrix is accepted; a dimension of length zero gives a zero ElementSize, and
            // RegularPattern.GetTileIndexAt then divides by zero.
            set
            {
                m_patternMatrix = value;
            }
        }

        public Size ElementSize
        {
            get
            {
                // Computed from the matrix on each read, so it follows a replaced matrix.
                return new Size(m_patternMatrix.GetLength(0), m_patternMatrix.GetLength(1));
            }
        }

        #region Serealization code
        protected RegularPatternElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            this.m_patternMatrix = (byte[,])info.GetValue("m_patternMatrix", typeof(byte[,]));
        }

        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("m_patternMatrix", this.m_patternMatrix);
        }
        #endregion

        #region DeepCloning
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RegularPatternElement(this, mapDict);
        }

        private RegularPatternElement(RegularPatternElement s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            :
            base(s, mapDict)
        {
            // The byte matrix is cloned, so the copy shares no entries with the source; a null
            // matrix stays null in the clone.
            if (s.m_patternMatrix != null)
                m_patternMatrix = (byte[,])s.m_patternMatrix.Clone();
        }
        #endregion
    }
}
