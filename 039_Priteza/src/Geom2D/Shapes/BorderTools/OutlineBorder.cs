/*
 * Linked chain of outline parts plus their combined area. Shape throws ArgumentException until
 * SetShape has stored a non-null area, which OutlineBorderMaker.GetOutline does.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
namespace Priteza.Geom2D.Shapes.BorderTools
{
    public sealed class OutlineBorder : LinkedList<OutlineBorderPart>
    {
        private Shape m_shape;

        public Shape Shape
        {
            get
            {
                if (m_shape == null)
                    throw new System.ArgumentException("Outline was not calculated.");
                return m_shape;
            }
        }

        public void SetShape(Shape shape)
        {
            m_shape = shape;
        }
    }
}
