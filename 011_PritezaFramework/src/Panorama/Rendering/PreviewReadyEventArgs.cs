using System;

namespace Priteza.Framework.Panorama.Rendering
{
    /// <summary>
    /// One rendered rectangle of a cube face: Width x Height pixels placed at (LocationX,
    /// LocationY) on the face given by Piece. Data holds the pixels as packed Float4 values, row by
    /// row.
    /// </summary>
    public class PreviewReadyEventArgs : EventArgs
    {
        public PreviewReadyEventArgs(PanoramaPiece piece, byte[] data, int locationX, int locationY, int width, int height)
        {
            this.Piece = piece;
            this.Data = data;
            this.LocationX = locationX;
            this.LocationY = locationY;
            this.Width = width;
            this.Height = height;
        }

        public PanoramaPiece Piece { get; private set; }
        public byte[] Data { get; private set; }
        public int LocationX { get; private set; }
        public int LocationY { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
