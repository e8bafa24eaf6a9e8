/*
 * Value type describing a 2D texture resource together with the formats and dimensions of its
 * render target, depth stencil, shader resource and unordered access views. Equals, GetHashCode
 * and ToString each cover all seventeen fields. Two descriptions therefore compare equal only when
 * every setting matches, and equal descriptions always hash alike, which lets the struct serve as
 * a dictionary key.
 */
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System;
using System.Text;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public struct RenderBuffer2DDescription : IEquatable<RenderBuffer2DDescription>
    {
        public int Width;
        public int Height;
        public int ArraySize;
        public int MipLevels;
        /// <summary>
        /// Storage format of the texture itself; the four view formats below are stored and
        /// compared separately from it.
        /// </summary>
        public Format ResourceFormat;
        public Format RtvFormat;
        public Format DsvFormat;
        public Format SrvFormat;
        public Format UavFormat;
        public BindFlags BindFlags;
        public int ArrayStride;
        /// <summary>
        /// SampleCount and SampleQuality set multisampling; 1 and 0 mean none.
        /// </summary>
        public int SampleCount;
        public int SampleQuality;
        public RenderTargetViewDimension RtvDimension;
        public DepthStencilViewDimension DsvDimension;
        public UnorderedAccessViewDimension UavDimension;
        public ShaderResourceViewDimension SrvDimension;

        /// <summary>
        /// Returns a new value on each access: a 1x1 texture with one mip and one slice in RGBA8,
        /// bound as shader resource and render target. It has a 24-bit depth and 8-bit stencil DSV
        /// format, Texture2D view dimensions, and Unknown UAV format and dimension.
        /// </summary>
        public static RenderBuffer2DDescription Default
        {
            get
            {
                return new RenderBuffer2DDescription
                {
                    Width = 1,
                    Height = 1,
                    ArraySize = 1,
                    MipLevels = 1,
                    ResourceFormat = Format.R8G8B8A8_UNorm,
                    RtvFormat = Format.R8G8B8A8_UNorm,
                    DsvFormat = Format.D24_UNorm_S8_UInt,
                    SrvFormat = Format.R8G8B8A8_UNorm,
                    UavFormat = Format.Unknown,
                    BindFlags = BindFlags.ShaderResource | BindFlags.RenderTarget,
                    ArrayStride = 1,
                    SampleCount = 1,
                    SampleQuality = 0,
                    RtvDimension = RenderTargetViewDimension.Texture2D,
                    DsvDimension = DepthStencilViewDimension.Texture2D,
                    SrvDimension = ShaderResourceViewDimension.Texture2D,
                    UavDimension = UnorderedAccessViewDimension.Unknown,
                };
            }
        }

        /// <summary>
        /// Starts at 17 and, before each field is added, multiplies the running value by 23.
        /// SrvDimension is folded in before UavDimension, the reverse of declaration order.
        /// unchecked lets the products wrap instead of throwing under checked arithmetic.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = 17;

                result = (result * 23) + Width;
                result = (result * 23) + Height;
                result = (result * 23) + ArraySize;
                result = (result * 23) + MipLevels;
                result = (result * 23) + ResourceFormat.GetHashCode();
                result = (result * 23) + RtvFormat.GetHashCode();
                result = (result * 23) + DsvFormat.GetHashCode();
                result = (result * 23) + SrvFormat.GetHashCode();
                result = (result * 23) + UavFormat.GetHashCode();
                result = (result * 23) + BindFlags.GetHashCode();
                result = (result * 23) + ArrayStride;
                result = (result * 23) + SampleCount;
                result = (result * 23) + SampleQuality;
                result = (result * 23) + RtvDimension.GetHashCode();
                result = (result * 23) + DsvDimension.GetHashCode();
                result = (result * 23) + SrvDimension.GetHashCode();
                result = (result * 23) + UavDimension.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Exact field-by-field comparison; every field is an integer or an enum, so no
        /// floating-point tolerance is involved.
        /// </summary>
        public bool Equals(RenderBuffer2DDescription other)
        {
            return
               Width == other.Width &&
               Height == other.Height &&
               ArraySize == other.ArraySize &&
               MipLevels == other.MipLevels &&
               ResourceFormat == other.ResourceFormat &&
               RtvFormat == other.RtvFormat &&
               DsvFormat == other.DsvFormat &&
               SrvFormat == other.SrvFormat &&
               UavFormat == other.UavFormat &&
               BindFlags == other.BindFlags &&
               ArrayStride == other.ArrayStride &&
               SampleCount == other.SampleCount &&
               SampleQuality == other.SampleQuality &&
               RtvDimension == other.RtvDimension &&
               DsvDimension == other.DsvDimension &&
               SrvDimension == other.SrvDimension &&
               UavDimension == other.UavDimension;
        }

        /// <summary>
        /// Null or any other type returns false; a boxed description is unboxed and compared by
        /// value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is RenderBuffer2DDescription)) return false;

            return Equals((RenderBuffer2DDescription)obj);
        }

        /// <summary>
        /// Writes "Name:value" pairs separated by "; ". The default starts "Width:1; Height:1;
        /// ArraySize:1; MipLevels:1; ResourceFormat:R8G8B8A8_UNorm", and enum fields print their
        /// names.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("Width:");
            builder.Append(Width);
            builder.Append("; Height:");
            builder.Append(Height);
            builder.Append("; ArraySize:");
            builder.Append(ArraySize);
            builder.Append("; MipLevels:");
            builder.Append(MipLevels);
            builder.Append("; ResourceFormat:");
            builder.Append(ResourceFormat);
            builder.Append("; RtvFormat:");
            builder.Append(RtvFormat);
            builder.Append("; DsvFormat:");
            builder.Append(DsvFormat);
            builder.Append("; SrvFormat:");
            builder.Append(SrvFormat);
            builder.Append("; UavFormat:");
            builder.Append(UavFormat);
            builder.Append("; BindFlags:");
            builder.Append(BindFlags);
            builder.Append("; ArrayStride:");
            builder.Append(ArrayStride);
            builder.Append("; SampleCount:");
            builder.Append(SampleCount);
            builder.Append("; SampleQuality:");
            builder.Append(SampleQuality);
            builder.Append("; RtvDimension:");
            builder.Append(RtvDimension);
            builder.Append("; DsvDimension:");
            builder.Append(DsvDimension);
            builder.Append("; SrvDimension:");
            builder.Append(SrvDimension);
            builder.Append("; UavDimension:");
            builder.Append(UavDimension);
             
            return builder.ToString();
        }
    }
}
