/*
 * A symbol drawn from an image. It keeps the image's file path, its original bounds and separate X
 * and Y scale factors. The Bitmap is held in memory only and is never serialized or copied. Width
 * and Height are always derived as original size times scale. Changing a scale by more than 0.001,
 * or setting the original bounds, sets Bitmap to null. MinScale keeps the smaller scaled side at 5
 * units or more.
 */
using System;
using System.Diagnostics.Contracts;
using System.Text;
using System.Drawing;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

using ArgumentException = System.ArgumentException;
using System.Runtime.Serialization;
using Math = System.Math;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.DraftElements.OutputSymbols
{
    [Serializable]
    public class PictureOutputSymbol : OutputSymbol
    {
        #region private fields

        string                      m_filepath;
        [NonSerialized]
        Bitmap                      m_bitmap;
        Rectangle2D                 m_originalBounds;
        double                      m_scaleX = double.NaN;
        double                      m_scaleY = double.NaN;

        #endregion

        #region Ctor
        public PictureOutputSymbol(AssociatedMode associatedMode, Bitmap bitmap, string filepath, Rectangle2D originalBounds, double scale)
          : base(associatedMode)
        {
            m_filepath      = filepath;
            m_bitmap        = bitmap;
            m_originalBounds = originalBounds;
            var bounds = originalBounds.Clone();
            bounds.Translate(-bounds.X, -bounds.Y);
           
            scale = Math.Max(scale, MinScale);

            bounds.Width *= scale;
            bounds.Height *= scale;

            bounds.Translate(-bounds.Width / 2, -bounds.Height / 2);

            Location = new Point2D(bounds.X, bounds.Y);

            m_scaleX = scale;
            m_scaleY = scale;
        }

        #endregion

        #region Copy Ctor

        /// <summary>
        /// The bitmap is not carried over, so a copy starts with a null Bitmap.
        /// </summary>
        protected PictureOutputSymbol(PictureOutputSymbol symbol)
          : base(symbol)
        {
            m_filepath = symbol.Filepath;
            m_originalBounds = symbol.OriginalBounds;
            m_scaleX = symbol.ScaleX;
            m_scaleY = symbol.ScaleY;
        }

        #endregion

        #region Properties

        public string Filepath
        {
            get { return m_filepath; }
            private set { m_filepath = value; }
        }
 
        public override DraftElement Copy()
        {
            return new PictureOutputSymbol(this);
        }

        public Bitmap       Bitmap                                     
        { 
            get { return m_bitmap;  }
            set { m_bitmap = value; } 
        }

        public virtual double ScaleX
        {
            get { return m_scaleX;}
            set
            {
                // The tolerance test uses the value before clamping. Going from 2.0 to 2.0005
                // keeps the bitmap, and going to 2.01 drops it.
                if (Math.Abs(m_scaleX - value) > 0.001)
                {
                    Bitmap = null;
                }

                if (value < MinScale)
                {
                    value = MinScale;
                }

                m_scaleX = value;
            }
        }

        /// <summary>
        /// Five divided by the smaller original side; for a 40 by 20 original, the result is 0.25.
        /// </summary>
        public double MinScale
        {
            get { return 5d / Math.Min(OriginalBounds.Width, OriginalBounds.Height); }
        }

        public virtual double ScaleY
        {
            get { return m_scaleY;}
            set
            {
                if (Math.Abs(m_scaleY - value) > 0.001)
                {
                    Bitmap = null;
                }
                if (value < MinScale)
                {
                    value = MinScale;
                }
                m_scaleY = value;
            }
        }

        /// <summary>
        /// Goes through both setters, so the clamp and the bitmap drop apply to each axis.
        /// </summary>
        public void SetScale(double scale)
        {
            ScaleX = scale;
            ScaleY = scale;
        }

        /// <summary>
        /// Only the getter is overridden; the size follows OriginalBounds and the scale, not the
        /// base width field.
        /// </summary>
        public override double Width
        {
            get { return m_originalBounds.Width * ScaleX; }
        }

        public override double Height
        {
            get { return m_originalBounds.Height * ScaleY; }
        }

        /// <summary>
        /// The rectangle sits at the origin with the scaled size, the same shape that
        /// GetTransformation() uses in the base class.
        /// </summary>
        public Rectangle2D Shape
        {
            get { return new Rectangle2D(0, 0, Width, Height); }
        }

        /// <summary>
        /// Setting a value always drops the bitmap, even when the bounds are equal.
        /// </summary>
        public virtual Rectangle2D OriginalBounds
        {
            get { return m_originalBounds; }
            set
            {
                m_originalBounds = value;
                Bitmap = null;
            }
        }

        #endregion

        #region Serlization

        /// <summary>
        /// The scales are read as stored without the MinScale clamp, and the bitmap stays null
        /// after loading.
        /// </summary>
        protected PictureOutputSymbol(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
            m_filepath = info.GetString("m_filepath");
            m_originalBounds = (Rectangle2D)info.GetValue("m_originalBounds", typeof(Rectangle2D));
            m_scaleX = info.GetDouble("m_scaleX");
            m_scaleY = info.GetDouble("m_scaleY");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_filepath", m_filepath);
            info.AddValue("m_originalBounds", m_originalBounds);
            info.AddValue("m_scaleX", m_scaleX);
            info.AddValue("m_scaleY", m_scaleY);
        }

        #endregion
    }
}
