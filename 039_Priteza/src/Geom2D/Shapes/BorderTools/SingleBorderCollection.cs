/*
 * List of SingleBorder with a shallow Clone, which shares the same border objects, and a
 * wrap-around GetNext lookup.
 */
using System.Collections.Generic;

namespace Priteza.Geom2D.Shapes.BorderTools
{
    public class SingleBorderCollection : List<SingleBorder>
    {
        public SingleBorderCollection Clone()
        {
            var col = new SingleBorderCollection();
            col.AddRange(this);
            return col;
        }

        /// <summary>
        /// Finds the border by reference-equality IndexOf. Returns null if the border is absent or
        /// alone in the list, and wraps from the last border to the first.
        /// </summary>
        public SingleBorder GetNext(SingleBorder border)
        {
            int index = IndexOf(border);
            if (index < 0)
                return null;

            if (Count == 1)
                return null;

            if (index == Count - 1)
                return this[0];

            return this[index + 1];
        }
    }
}
