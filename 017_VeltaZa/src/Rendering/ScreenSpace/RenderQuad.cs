/*
 * Holds the placement, texture-coordinate bounds and rotate/flip flags of a full-screen quad, and
 * draws it as a two-triangle strip with identity transforms. Each Draw builds a fresh vertex
 * buffer: the four-corner template array gets clip-space positions and texture bounds, the flags
 * then swap texture coordinates between corners, and the buffer is disposed once the draw is
 * issued. SetSize returns every setting except the size to its default, so after it the quad maps
 * the whole texture upright.
 */
using VeltaZa.Core.CustomVertices;
using SlimDX;
using SlimDX.Direct3D9;
using System;

namespace VeltaZa.Rendering.ScreenSpace
{
    public class RenderQuad : IDisposable
    {
        /// <summary>
        /// Device that each Draw uses to create its vertex buffer and issue the draw.
        /// </summary>
        protected Device m_device;

        #region Geometric params.

        protected float m_x;
        protected float m_y;
        protected int m_width;
        protected int m_height;

        #endregion

        #region Texture params.

        /// <summary>
        /// Texture-coordinate bounds written to the corners; SetSize resets them to 0 and 1, which
        /// covers the whole texture.
        /// </summary>
        protected float m_tuMin;
        protected float m_tuMax;
        protected float m_tvMin;
        protected float m_tvMax;

        #endregion

        #region Rotate & clip params.

        /// <summary>
        /// These flags are applied in CreateVertexBuffer in the order CW, CCW, flip. CW and CCW set
        /// together undo each other, since their swaps are exact inverses.
        /// </summary>
        protected bool m_rotateCW;
        protected bool m_rotateCCW;
        protected bool m_flipVertical;

        #endregion

        /// <summary>
        /// We need to save template vertices for speed updates.
        /// </summary>
        protected PositionTexturedVertex[] m_vertices;

        #region Geometric params.

        /// <summary>
        /// Window position.
        /// </summary>
        public float X 
        {
            get { return m_x; }
            // An equal value returns early, so only a real change raises m_needUpdate; every
            // setter below follows the same rule.
            set
            {
                if (m_x == value)
                    return;
                m_x = value;
                m_needUpdate = true;
            }
        }

        /// <summary>
        /// Window position.
        /// </summary>
        public float Y 
        {
            get { return m_y; }
            set
            {
                if (m_y == value)
                    return;
                m_y = value;
                m_needUpdate = true;
            }
        }

        /// <summary>
        /// Window width.
        /// </summary>
        public int Width 
        {
            get { return m_width; }
            set
            {
                if (m_width == value)
                    return;
                m_width = value;
                m_needUpdate = true;
            }
        }

        /// <summary>
        /// Window height.
        /// </summary>
        public int Height 
        {
            get { return m_height; }
            set
            {
                if (m_height == value)
                    return;
                m_height = value;
                m_needUpdate = true;
            }
        }

        #endregion

        #region Texture params.

        public float TuMin
        {
            get { return m_tuMin; }
            set
            {
                if (m_tuMin == value)
                    return;
                m_tuMin = value;
                m_needUpdate = true;
            }
        }

        public float TuMax
        {
            get { return m_tuMax; }
            set
            {
                if (m_tuMax == value)
                    return;
                m_tuMax = value;
                m_needUpdate = true;
            }
        }

        public float TvMin
        {
            get { return m_tvMin; }
            set
            {
                if (m_tvMin == value)
                    return;
                m_tvMin = value;
                m_needUpdate = true;
            }
        }

        public float TvMax
        {
            get { return m_tvMax; }
            set
            {
                if (m_tvMax == value)
                    return;
                m_tvMax = value;
                m_needUpdate = true;
            }
        }

        #endregion

        #region Rotate & clip params.

        public bool RotateCW
        {
            get { return m_rotateCW; }
            set
            {
                if (m_rotateCW == value)
                    return;
                m_rotateCW = value;
                m_needUpdate = true;
            }
        }

        public bool RotateCCW
        {
            get { return m_rotateCCW; }
            set
            {
                if (m_rotateCCW == value)
                    return;
                m_rotateCCW = value;
                m_needUpdate = true;
            }
        }

        public bool FlipVertical
        {
            get { return m_flipVertical; }
            set
            {
                if (m_flipVertical == value)
                    return;
                m_flipVertical = value;
                m_needUpdate = true;
            }
        }
        #endregion

        /// <summary>
        /// Starts true and is raised by any setter whose value changes.
        /// </summary>
        protected bool m_needUpdate = true;

        /// <summary>
        /// SetSize also resets offsets, texture bounds and flags, so a new quad starts unrotated
        /// over the full texture. The template array is allocated here and reused by every Draw.
        /// </summary>
        public RenderQuad(Device device, int width, int height)
        {
            m_device = device;
            Width = width;
            SetSize(width, height);
            m_vertices = new PositionTexturedVertex[4];
            m_needUpdate = true;
        }

        /// <summary>
        /// Fills the template array and copies it into a new write-only buffer in the default pool;
        /// the caller owns the returned buffer and must dispose it.
        /// </summary>
        protected VertexBuffer CreateVertexBuffer()
        {
            // What we need is a quad mapped 1 to 1 to pixels, lying in the z = 1 plane.
            var dX = 1f / Width;
            var dY = 1f / Height;

            // Offset by half a pixel to map texels to pixels.
            var left = -1f - dX;
            // Clip space spans 2 units across Width pixels, so 1/Width is half a pixel. For 800 by
            // 600, dX is 0.00125 and dY is about 0.00167, which gives left -1.00125, right
            // 0.99875, top 1.00167 and bottom -0.99833. A Width or Height of 0 makes these values
            // infinite rather than throwing.
            var right = +1f - dX;
            var top = 1f + dY;   
            var bottom = -1f + dY;

            // Corners go left-bottom, left-top, right-bottom, right-top, the order a triangle
            // strip needs for triangles 0-1-2 and 1-2-3 to cover the quad. Bottom corners take
            // TvMax because v grows downward in the texture.
            m_vertices[0].X = left;
            m_vertices[0].Y = bottom;
            m_vertices[0].Z = 1.0f;
            m_vertices[0].Tu = TuMin;
            m_vertices[0].Tv = TvMax;

            m_vertices[1].X = left;
            m_vertices[1].Y = top;
            m_vertices[1].Z = 1.0f;
            m_vertices[1].Tu = TuMin;
            m_vertices[1].Tv = TvMin;

            m_vertices[2].X = right;
            m_vertices[2].Y = bottom;
            m_vertices[2].Z = 1.0f;
            m_vertices[2].Tu = TuMax;
            m_vertices[2].Tv = TvMax;

            m_vertices[3].X = right;
            m_vertices[3].Y = top;
            m_vertices[3].Z = 1.0f;
            m_vertices[3].Tu = TuMax;
            m_vertices[3].Tv = TvMin;

            // Each transform only swaps texture coordinates between corners; the positions stay
            // where they are.
            if (RotateCW)
                InternalRotate90CW();
            if (RotateCCW)
                InternalRotate90CCW();
            if (FlipVertical)
                InternalFlipVertical();

            var vb = new VertexBuffer(m_device, 4 * PositionTexturedVertex.SizeInBytes, Usage.WriteOnly, PositionTexturedVertex.Format, Pool.Default);
            // A lock with offset 0 and size 0 covers the whole buffer, and Unlock runs before the
            // stream is disposed.
            using (var stream = vb.Lock(0, 0, LockFlags.None))
            {
                stream.WriteRange(m_vertices);
                vb.Unlock();
            }

            return vb;
        }

        /// <summary>
        /// Identity world, view and projection transforms pass the clip-space corners straight
        /// through. Two triangles are drawn from the four vertices, and the buffer is disposed when
        /// the using block ends.
        /// </summary>
        public virtual void Draw()
        {
            using (var vb = CreateVertexBuffer())
            {
                m_device.SetTransform(TransformState.World, Matrix.Identity);
                m_device.SetTransform(TransformState.View, Matrix.Identity);
                m_device.SetTransform(TransformState.Projection, Matrix.Identity);
                m_device.SetStreamSource(0, vb, 0, PositionTexturedVertex.SizeInBytes);
                m_device.VertexFormat = PositionTexturedVertex.Format;
                m_device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
            }
        }

        private void InternalFlipVertical()
        {
            // Swapping corners 0 and 1, and then 3 and 2, exchanges bottom and top corners on each
            // side. That is a pure vertical mirror of the texture coordinates.
            var tmpTu = m_vertices[0].Tu;
            var tmpTv = m_vertices[0].Tv;

            m_vertices[0].Tu = m_vertices[1].Tu;
            m_vertices[0].Tv = m_vertices[1].Tv;
            m_vertices[1].Tu = tmpTu;
            m_vertices[1].Tv = tmpTv;

            tmpTu = m_vertices[3].Tu;
            tmpTv = m_vertices[3].Tv;

            m_vertices[3].Tu = m_vertices[2].Tu;
            m_vertices[3].Tv = m_vertices[2].Tv;
            m_vertices[2].Tu = tmpTu;
            m_vertices[2].Tv = tmpTv;
        }

        /// <summary>
        /// Moves each corner's coordinates one corner clockwise: left-bottom gets right-bottom's,
        /// left-top gets left-bottom's, right-top gets left-top's and right-bottom gets
        /// right-top's. With default bounds, left-bottom changes from (0,1) to (1,1).
        /// </summary>
        private void InternalRotate90CW()
        {
            var tmpTu = m_vertices[0].Tu;
            var tmpTv = m_vertices[0].Tv;

            m_vertices[0].Tu = m_vertices[2].Tu;
            m_vertices[0].Tv = m_vertices[2].Tv;

            var tempTu2 = m_vertices[1].Tu;
            var tempTv2 = m_vertices[1].Tv;

            m_vertices[1].Tu = tmpTu;
            m_vertices[1].Tv = tmpTv;

            tmpTu = m_vertices[3].Tu;
            tmpTv = m_vertices[3].Tv;

            m_vertices[3].Tu = tempTu2;
            m_vertices[3].Tv = tempTv2;

            m_vertices[2].Tu = tmpTu;
            m_vertices[2].Tv = tmpTv;
        }

        /// <summary>
        /// Exact inverse of InternalRotate90CW: left-bottom gets left-top's coordinates, left-top
        /// gets right-top's, right-top gets right-bottom's and right-bottom gets left-bottom's.
        /// </summary>
        private void InternalRotate90CCW()
        {
            var tmpTu = m_vertices[3].Tu;
            var tmpTv = m_vertices[3].Tv;

            m_vertices[3].Tu = m_vertices[2].Tu;
            m_vertices[3].Tv = m_vertices[2].Tv;

            var tempTu2 = m_vertices[1].Tu;
            var tempTv2 = m_vertices[1].Tv;

            m_vertices[1].Tu = tmpTu;
            m_vertices[1].Tv = tmpTv;

            tmpTu = m_vertices[0].Tu;
            tmpTv = m_vertices[0].Tv;

            m_vertices[0].Tu = tempTu2;
            m_vertices[0].Tv = tempTv2;

            m_vertices[2].Tu = tmpTu;
            m_vertices[2].Tv = tmpTv;
        }

        /// <summary>
        /// There is nothing to release here, because the only vertex buffer is created and disposed
        /// inside Draw.
        /// </summary>
        public void Dispose()
        {
        }

        public override string ToString()
        {
            // Doubled braces print literal braces, so a default quad shows as Tu:{0,1} Tv:{0,1}.
            return string.Format("X:{0} Y:{1} Width:{2} Height:{3} Tu:{{{4},{5}}} Tv:{{{6},{7}}}", X, Y, Width, Height, TuMin, TuMax, TvMin, TvMax);
        }

        /// <summary>
        /// Sets this quad size.
        /// </summary>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        public void SetSize(int width, int height)
        {
            // The flags and offsets go through the setters, so any change from the current value
            // raises m_needUpdate.
            RotateCCW = FlipVertical = RotateCW = false;
            X = Y = TuMin = TvMin = 0f;
            TvMax = TuMax = 1f;
            Width = width;
            Height = height;
        }
    }
}
