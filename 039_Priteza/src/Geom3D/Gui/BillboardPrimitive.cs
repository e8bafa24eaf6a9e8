/*
 * Describes a camera-facing text label as a plain settable record: size, scale, position, colours,
 * an optional background texture, text, font and rotation axis. Nothing here draws it. The only
 * behaviour is a constructor that sets both scale factors to one, and a hash that folds every
 * property onto the base primitive's hash.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Geom3D.Gui
{
    /// <summary>
    /// Полигональный текст.
    /// </summary>
    public class BillboardPrimitive : GuiPrimitive
    {
        #region Public properties

        /// <summary>
        /// Полигональный текст. Ширина.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Полигональный текст. Высота.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Масштаб.
        /// </summary>
        public float Scale { get; set; }

        /// <summary>
        /// Позиция.
        /// </summary>
        public Point3D Position { get; set; }

        /// <summary>
        /// ForegroundColor.
        /// </summary>
        public Color ForegroundColor { get; set; }

        /// <summary>
        /// BackgroundColor.
        /// </summary>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Полигональный текст. BackgroundTexture.
        /// </summary>
        public ITextureSource BackgroundTexture { get; set;}

        /// <summary>
        /// Текст.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Шрифт.
        /// </summary>
        public Font Font { get; set; }

        /// <summary>
        /// Масштаб шрифта.
        /// </summary>
        public float FontScale { get; set; }

        /// <summary>
        /// Ось вращения.
        /// </summary>
        public Vector3D RotationAxis { get; set; }

        /// <summary>
        /// Сохранение порядка букв при преобразованиях биллбордов.
        /// </summary>
        public bool KeepTextRightOrder { get; set; }

        #endregion

        public BillboardPrimitive()
        {
            // Scale and FontScale start at 1 rather than the float default of 0, so a label built
            // without setting them has unit scale instead of zero.
            Scale = 1.0f;
            FontScale = 1.0f;
        }

        public override int GetHashCode()
        {
            // Starting from the base hash makes the shared primitive state part of the result
            // (enabled flag, ZOrder, pick settings, pool and blending). Each later step multiplies
            // by 23 and adds one property's hash.
            int hash = base.GetHashCode();
            hash = hash * 23 + Width.GetHashCode();
            hash = hash * 23 + Height.GetHashCode();
            hash = hash * 23 + Scale.GetHashCode();
            hash = hash * 23 + Position.GetHashCode();
            hash = hash * 23 + ForegroundColor.GetHashCode();
            hash = hash * 23 + BackgroundColor.GetHashCode();
            // A null texture is skipped rather than hashed, so the chain simply has one step
            // fewer.
            if (BackgroundTexture != null)
            {
                hash = hash * 23 + BackgroundTexture.GetHashCode();
            }
            // Null, empty and whitespace-only text all skip this step, so a label reading "  "
            // hashes the same as one with no text.
            if (!String.IsNullOrWhiteSpace(Text))
            {
                hash = hash * 23 + Text.GetHashCode();
            }
            if (Font != null)
            {
                hash = hash * 23 + Font.GetHashCode();
            }
            hash = hash * 23 + FontScale.GetHashCode();
            hash = hash * 23 + RotationAxis.GetHashCode();
            hash = hash * 23 + KeepTextRightOrder.GetHashCode();

            return hash;
        }
    }
}
