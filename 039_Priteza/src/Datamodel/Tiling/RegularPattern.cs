/*
 * Wraps a RegularPatternElement matrix and maps any cell coordinate, negative ones included, to
 * the entry at that coordinate modulo the matrix size. The matrix therefore repeats across the
 * plane, and it is serialized and deep-copied with the pattern.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiling
{
    [Serializable]
    public class RegularPattern : DeepCloneable
    {
        private RegularPatternElement m_patternElement = new RegularPatternElement();

        public RegularPattern() : base()
        {
        }

        public RegularPatternElement PatternElement
        {
            get { return m_patternElement; }
            set { m_patternElement = value; }
        }

        /// <summary>
		/// Calculate a tile number by pattern
		/// </summary>
        public int GetTileIndexAt(int x, int y)
        {
            // Negative coordinates are shifted into range: with width 2, x = -3 gives -1 + 2 = 1,
            // while x = -2 gives 0 + 2 = 2, which the modulo below turns into 0.
            if (x < 0)
                x = x % (int)PatternElement.ElementSize.Width + (int)PatternElement.ElementSize.Width;
            if (y < 0)
                y = y % (int)PatternElement.ElementSize.Height + (int)PatternElement.ElementSize.Height;
            int ix = x % (int)PatternElement.ElementSize.Width;
            int iy = y % (int)PatternElement.ElementSize.Height;
            // The matrix is indexed [x, y], matching ElementSize, whose width is dimension 0.
            return PatternElement.PatternElementMatrix[ix, iy];
        }

        #region Serealization code
        protected RegularPattern(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            this.m_patternElement = (RegularPatternElement)info.GetValue("m_patternElement", typeof(RegularPatternElement));
        }

        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("m_patternElement", this.m_patternElement);
        }
        #endregion

        #region DeepCloning
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RegularPattern(this, mapDict);
        }

        private RegularPattern(RegularPattern s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            // The clone gets its own copy of the element through mapDict.
            this.m_patternElement = (RegularPatternElement)DeepCloneable.CopyIfNotNull(s.m_patternElement, mapDict);
        }
        #endregion
    }
}
