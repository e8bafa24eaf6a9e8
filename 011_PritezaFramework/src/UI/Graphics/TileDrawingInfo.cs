/*
 * Carries the brush for drawing one tile: either a texture brush with its image size, or a solid
 * diffuse brush, and each constructor rejects null.
 */
using System;
using System.Drawing;

namespace Priteza.Framework.UI.Graphics
{
    public sealed class TileDrawingInfo
    {
        public TileDrawingInfo(TextureBrush textureBrush, int imageWidth, int imageHeight) 
        {
            if (textureBrush == null)
                throw new ArgumentNullException("textureBrush");

            TextureBrush = textureBrush;
            ImageWidth = imageWidth;
            ImageHeight = imageHeight;
        }

        /// <summary>
        /// The texture brush stays null and both image sizes stay 0 here.
        /// </summary>
        public TileDrawingInfo(SolidBrush diffuseBrush)
        {
            if (diffuseBrush == null)
                throw new ArgumentNullException("diffuseBrush");

            DiffuseBrush = diffuseBrush;
        }

        public TextureBrush TextureBrush { get; private set; }

        public SolidBrush DiffuseBrush { get; private set; }

        public int ImageWidth { get; private set; }

        public int ImageHeight { get; private set; }
    }
}
