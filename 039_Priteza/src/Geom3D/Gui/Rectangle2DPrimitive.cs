using GalmeRel;

namespace Priteza.Geom3D.Gui
{
    /// <summary>
    /// GUI примитив,представляющий собой прямоугольник.
    /// </summary>
    /// <remarks>
    /// Координаты и размеры прямоугольника - в пикселях. 
    /// </remarks>
    public class Rectangle2DPrimitive : GuiPrimitive
    {
        /// <summary>
        /// Позиция X прямоугольника - в пикселях.
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Позиция Y прямоугольника - в пикселях.
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// Ширина прямоугольника - в пикселях.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Высота прямоугольника - в пикселях.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Цвет заливки прямоугольника.
        /// </summary>
        public Float4 Color { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="x">Позиция X.</param>
        /// <param name="y">Позиция Y.</param>
        /// <param name="width">Ширина прямоугольника.</param>
        /// <param name="height">Высота прямоугольника.</param>
        /// <param name="color">Цвет заливки прямоугольника.</param>
        public Rectangle2DPrimitive(int x , int y, int width, int height, Float4 color)
        {
            // All values are in pixels; no check is made on negative width or height.
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
            this.Color = color;
        }

        /// <summary>
        /// Only the rectangle fields and colour are hashed, not the base primitive settings.
        /// </summary>
        public override int GetHashCode()
        {
            return ((((17 * 23 + X.GetHashCode()) * 23 + Y.GetHashCode()) * 23 + Width.GetHashCode()) * 23 + Height.GetHashCode()) * 23 + Color.GetHashCode();
        }
    }
}
