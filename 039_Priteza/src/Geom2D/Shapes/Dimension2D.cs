/*
 * Holds a mutable width and height as two doubles. The parameterless constructor leaves both at
 * zero, and SetSize replaces both together without checking sign or range.
 */
using System;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// A width and a height.
    /// </summary>
    [Serializable]
    public class Dimension2D
    {
        private double m_width;
        private double m_height;

        public Dimension2D()
        {
        }

        public Dimension2D(double width, double height)
        {
            m_width = width;
            m_height = height;
        }

        public double GetWidth()
        {
            return m_width;
        }

        public double GetHeight()
        {
            return m_height;
        }

        public void SetSize(double width, double height)
        {
            m_width = width;
            m_height = height;
        }
    }
}
