using GalmeRel;

namespace HDFormatReading
{
    /// <summary>
    /// Reader and writer of one high dynamic range file format. Data holds RGBA floats row by row,
    /// top row first, so pixel (x, y) sits at index y * Width + x.
    /// </summary>
    public abstract class BaseReader
    {
        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Pixel count, Width * Height.
        /// </summary>
        public int Size { get; set; }

        public Float4[] Data { get; set; }

        public abstract void FromFile(string fileName);

        public abstract void Save(string fileName);

        protected void Allocate(int width, int height)
        {
            Width = width;
            Height = height;
            Size = width * height;
            Data = new Float4[Size];
        }
    }
}
