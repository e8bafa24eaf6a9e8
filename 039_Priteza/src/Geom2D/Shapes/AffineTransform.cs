using System;
using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// 2D affine transformation
    /// <code>
    /// [ x' ]   [ m00 m01 m02 ] [ x ]
    /// [ y' ] = [ m10 m11 m12 ] [ y ]
    /// [ 1  ]   [  0   0   1  ] [ 1 ]
    /// </code>
    /// It is mutable: Translate, Rotate, Scale, Concatenate and PreConcatenate change it.
    /// Used as a texture (UV) transform it maps a point of the surface to texture coordinates:
    /// uv = S(1/Width, 1/Height) * R(Angle) * T(Offset) * p, so the texture origin lies at -Offset
    /// and one texture repeat covers Width x Height.
    /// </summary>
    [Serializable]
    public class AffineTransform
    {
        private double m00;
        private double m10;
        private double m01;
        private double m11;
        private double m02;
        private double m12;

        /// <summary>
        /// A new identity transform on every read, so it may be changed freely.
        /// </summary>
        public static AffineTransform Empty
        {
            get { return new AffineTransform(); }
        }

        /// <summary>
        /// Identity transform.
        /// </summary>
        public AffineTransform()
        {
            m00 = m11 = 1.0;
        }

        public AffineTransform(AffineTransform tx)
        {
            SetTransform(tx);
        }

        public AffineTransform(double m00, double m10, double m01, double m11, double m02, double m12)
        {
            SetTransform(m00, m10, m01, m11, m02, m12);
        }

        /// <summary>
        /// From the elements m00, m10, m01, m11, m02, m12 in that order.
        /// </summary>
        public AffineTransform(double[] flatMatrix)
        {
            SetTransform(flatMatrix[0], flatMatrix[1], flatMatrix[2], flatMatrix[3], flatMatrix[4], flatMatrix[5]);
        }

        /// <summary>
        /// From a GDI+ matrix, whose elements are m00, m10, m01, m11, m02, m12 in that order.
        /// </summary>
        public AffineTransform(Matrix matrix)
        {
            float[] e = matrix.Elements;
            SetTransform(e[0], e[1], e[2], e[3], e[4], e[5]);
        }

        #region factories

        public static AffineTransform GetTranslateInstance(double tx, double ty)
        {
            return new AffineTransform(1.0, 0.0, 0.0, 1.0, tx, ty);
        }

        public static AffineTransform GetTranslateInstance(Vector2D vector)
        {
            return GetTranslateInstance(vector.X, vector.Y);
        }

        public static AffineTransform GetScaleInstance(double sx, double sy)
        {
            return new AffineTransform(sx, 0.0, 0.0, sy, 0.0, 0.0);
        }

        /// <summary>
        /// Rotation by theta radians; positive angles turn the X axis towards the Y axis.
        /// </summary>
        public static AffineTransform GetRotateInstance(double theta)
        {
            AffineTransform result = new AffineTransform();
            result.SetToRotation(theta);
            return result;
        }

        /// <summary>
        /// Rotation by theta radians around the point (x, y).
        /// </summary>
        public static AffineTransform GetRotateInstance(double theta, double x, double y)
        {
            AffineTransform result = GetRotateInstance(theta);
            result.m02 = x - x * result.m00 + y * result.m10;
            result.m12 = y - x * result.m10 - y * result.m00;
            return result;
        }

        /// <summary>
        /// Texture transform whose origin lies at (x, y) and whose one repeat covers w x h; a
        /// negative size mirrors that axis.
        /// </summary>
        public static AffineTransform BuildUVTransform(double x, double y, double w, double h)
        {
            return new AffineTransform(1.0 / w, 0.0, 0.0, 1.0 / h, -x / w, -y / h);
        }

        public static AffineTransform BuildUVTransform(System.Drawing.SizeF textureSize)
        {
            return BuildUVTransform(0, 0, textureSize.Width, textureSize.Height);
        }

        /// <summary>
        /// Texture transform for the default texture size of 500 x 500.
        /// </summary>
        public static AffineTransform BuildDefaultUVTransform()
        {
            return BuildUVTransform(0, 0, 500, 500);
        }

        #endregion

        #region matrix

        public void SetTransform(double m00, double m10, double m01, double m11, double m02, double m12)
        {
            this.m00 = m00;
            this.m10 = m10;
            this.m01 = m01;
            this.m11 = m11;
            this.m02 = m02;
            this.m12 = m12;
        }

        public void SetTransform(AffineTransform tx)
        {
            SetTransform(tx.m00, tx.m10, tx.m01, tx.m11, tx.m02, tx.m12);
        }

        public void SetToIdentity()
        {
            SetTransform(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
        }

        public void SetToRotation(double theta)
        {
            double sin = Math.Sin(theta);
            double cos = Math.Cos(theta);
            // Exact values for the right angles keep rotated rectangles axis aligned.
            if (Math.Abs(sin) < 1E-15)
            {
                sin = 0.0;
            }
            if (Math.Abs(cos) < 1E-15)
            {
                cos = 0.0;
            }
            SetTransform(cos, sin, -sin, cos, 0.0, 0.0);
        }

        public bool IsIdentity()
        {
            return m00 == 1.0 && m10 == 0.0 && m01 == 0.0 && m11 == 1.0 && m02 == 0.0 && m12 == 0.0;
        }

        public double GetDeterminant()
        {
            return m00 * m11 - m01 * m10;
        }

        /// <summary>
        /// this = this * tx: tx is applied first, then this transform.
        /// </summary>
        public void Concatenate(AffineTransform tx)
        {
            SetTransform(
                m00 * tx.m00 + m01 * tx.m10,
                m10 * tx.m00 + m11 * tx.m10,
                m00 * tx.m01 + m01 * tx.m11,
                m10 * tx.m01 + m11 * tx.m11,
                m00 * tx.m02 + m01 * tx.m12 + m02,
                m10 * tx.m02 + m11 * tx.m12 + m12);
        }

        /// <summary>
        /// this = tx * this: this transform is applied first, then tx.
        /// </summary>
        public void PreConcatenate(AffineTransform tx)
        {
            SetTransform(
                tx.m00 * m00 + tx.m01 * m10,
                tx.m10 * m00 + tx.m11 * m10,
                tx.m00 * m01 + tx.m01 * m11,
                tx.m10 * m01 + tx.m11 * m11,
                tx.m00 * m02 + tx.m01 * m12 + tx.m02,
                tx.m10 * m02 + tx.m11 * m12 + tx.m12);
        }

        /// <summary>
        /// Concatenates a translation: it acts before the current transform.
        /// </summary>
        public void Translate(double tx, double ty)
        {
            Concatenate(GetTranslateInstance(tx, ty));
        }

        public void Translate(Vector2D vector)
        {
            Translate(vector.X, vector.Y);
        }

        /// <summary>
        /// Concatenates a rotation: it acts before the current transform.
        /// </summary>
        public void Rotate(double theta)
        {
            Concatenate(GetRotateInstance(theta));
        }

        public void Rotate(double theta, double x, double y)
        {
            Concatenate(GetRotateInstance(theta, x, y));
        }

        /// <summary>
        /// Concatenates a scaling: it acts before the current transform.
        /// </summary>
        public void Scale(double sx, double sy)
        {
            Concatenate(GetScaleInstance(sx, sy));
        }

        /// <summary>
        /// The inverse transform.
        /// </summary>
        /// <exception cref="NoninvertibleTransformException">The determinant is zero or not a number.</exception>
        public AffineTransform CreateInverse()
        {
            double det = GetDeterminant();
            if (det == 0.0 || double.IsNaN(det) || double.IsInfinity(det))
            {
                throw new NoninvertibleTransformException("Determinant is " + det);
            }
            return new AffineTransform(
                m11 / det, -m10 / det,
                -m01 / det, m00 / det,
                (m01 * m12 - m11 * m02) / det,
                (m10 * m02 - m00 * m12) / det);
        }

        /// <summary>
        /// The inverse transform (a new object).
        /// </summary>
        public AffineTransform Inverse
        {
            get { return CreateInverse(); }
        }

        public AffineTransform Clone()
        {
            return new AffineTransform(this);
        }

        /// <summary>
        /// The transform as a GDI+ matrix.
        /// </summary>
        public Matrix GetMatrix()
        {
            return new Matrix((float)m00, (float)m10, (float)m01, (float)m11, (float)m02, (float)m12);
        }

        #endregion

        #region transforming

        public Point2D Transform(Point2D p)
        {
            return new Point2D(m00 * p.X + m01 * p.Y + m02, m10 * p.X + m11 * p.Y + m12);
        }

        /// <summary>
        /// Transforms a direction: the translation does not act on it.
        /// </summary>
        public Vector2D Transform(Vector2D v)
        {
            return new Vector2D(m00 * v.X + m01 * v.Y, m10 * v.X + m11 * v.Y);
        }

        /// <summary>
        /// Transforms numPts points stored as x, y pairs. Source and destination may be the same
        /// array.
        /// </summary>
        public void Transform(double[] srcPts, int srcOff, double[] dstPts, int dstOff, int numPts)
        {
            if (ReferenceEquals(srcPts, dstPts) && dstOff > srcOff && dstOff < srcOff + numPts * 2)
            {
                Array.Copy(srcPts, srcOff, dstPts, dstOff, numPts * 2);
                srcOff = dstOff;
            }
            for (int i = 0; i < numPts; i++)
            {
                double x = srcPts[srcOff++];
                double y = srcPts[srcOff++];
                dstPts[dstOff++] = m00 * x + m01 * y + m02;
                dstPts[dstOff++] = m10 * x + m11 * y + m12;
            }
        }

        /// <summary>
        /// The shape's outline after this transform, as a new path.
        /// </summary>
        public Shape CreateTransformedShape(Shape shape)
        {
            if (shape == null)
            {
                return null;
            }
            GeneralPath result = new GeneralPath();
            result.Append(shape.GetPathIterator(this), false);
            return result;
        }

        public Area CreateTransformedArea(Area area)
        {
            return area.CreateTransformedArea(this);
        }

        #endregion

        #region texture parameters

        /// <summary>
        /// Texture rotation in radians (see the class summary).
        /// </summary>
        public double Angle
        {
            get { return Math.Atan2(m10, m11); }
            set { SetUVParameters(Width, Height, value, Offset); }
        }

        /// <summary>
        /// Texture size along U; negative when U is mirrored.
        /// </summary>
        public double Width
        {
            get
            {
                double angle = Angle;
                return 1.0 / (m00 * Math.Cos(angle) - m01 * Math.Sin(angle));
            }
            set { SetUVParameters(value, Height, Angle, Offset); }
        }

        /// <summary>
        /// Texture size along V.
        /// </summary>
        public double Height
        {
            get { return 1.0 / Math.Sqrt(m10 * m10 + m11 * m11); }
            set { SetUVParameters(Width, value, Angle, Offset); }
        }

        /// <summary>
        /// Shift applied to surface points before rotation and scaling: the texture origin lies
        /// at -Offset.
        /// </summary>
        public Vector2D Offset
        {
            get
            {
                double det = GetDeterminant();
                return new Vector2D((m11 * m02 - m01 * m12) / det, (m00 * m12 - m10 * m02) / det);
            }
            set { SetUVParameters(Width, Height, Angle, value); }
        }

        public double OffsetX
        {
            get { return Offset.X; }
            set { SetUVParameters(Width, Height, Angle, new Vector2D(value, Offset.Y)); }
        }

        public double OffsetY
        {
            get { return Offset.Y; }
            set { SetUVParameters(Width, Height, Angle, new Vector2D(Offset.X, value)); }
        }

        private void SetUVParameters(double width, double height, double angle, Vector2D offset)
        {
            AffineTransform result = GetScaleInstance(1.0 / width, 1.0 / height);
            result.Rotate(angle);
            result.Translate(offset.X, offset.Y);
            SetTransform(result);
        }

        #endregion

        public override string ToString()
        {
            return "AffineTransform[[" + m00 + ", " + m01 + ", " + m02 + "], [" + m10 + ", " + m11 + ", " + m12 + "]]";
        }
    }
}
