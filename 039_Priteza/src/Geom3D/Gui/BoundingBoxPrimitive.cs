using System.Drawing;
using global::Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D.Gui
{
    /// <summary>
    /// GUI примитив, который описывает ограничительную рамку.
    /// </summary>
    public class BoundingBoxPrimitive : GuiPrimitive
    {
        /// <summary>
        /// Ограничивающая рамка.
        /// </summary>
        public BoundingBox BoundingBox { get; set; }

        /// <summary>
        /// Цвет примитива.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Если задать TRUE, то примитив будет всегда видимым.
        /// </summary>
        public bool IsVisibleBehindObjectsInSpace { get; set; }

        /// <summary>
        /// A null box is skipped; colour and visibility are always folded in.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            if (BoundingBox != null)
            {
                hash = hash * 23 + BoundingBox.GetHashCode();
            }
            hash = hash * 23 + Color.GetHashCode();
            hash = hash * 23 + IsVisibleBehindObjectsInSpace.GetHashCode();

            return hash;
        }
    }
}
