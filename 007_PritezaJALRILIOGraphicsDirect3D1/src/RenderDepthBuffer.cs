/*
 * Wraps a depth texture and its views, either as one texture or as an array split into equal
 * elements. The constructor builds the texture with a single mip and then, for each view type
 * enabled by the bind flags, one view over the whole resource plus one view per element of
 * ArrayStride slices. Callers pick the whole-resource view or an element view through the getters.
 * Dispose releases all views before the texture.
 */
using System;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Device = SharpDX.Direct3D11.Device;
using Format = SharpDX.DXGI.Format;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public class RenderDepthBuffer : IRenderBuffer, IDisposable
    {
        public Texture2D Texture { get; }

        public string DebugName
        {
            get { return Texture.DebugName; }
            set { Texture.DebugName = value; }
        }

        readonly DepthStencilView m_depthStencilView;
        readonly ShaderResourceView m_shaderResource;

        readonly DepthStencilView[] m_depthStencilElements;
        readonly ShaderResourceView[] m_shaderResourceElements;

        public RenderDepthBuffer(Device device, RenderBuffer2DDescription description, string debugName = null)
        {
            // Number of elements, each ArrayStride slices long: ArraySize 12 with ArrayStride 6
            // gives 2. Integer division drops leftover slices, and an ArrayStride of 0 throws
            // DivideByZeroException.
            int arraySize = description.ArraySize / description.ArrayStride;

            // One mip level only. The per-element shader views below take their mip count from
            // this description.
            var desc = new Texture2DDescription
            {
                Format = description.ResourceFormat,
                Width = description.Width,
                Height = description.Height,
                ArraySize = description.ArraySize,
                MipLevels = 1,
                BindFlags = description.BindFlags,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                SampleDescription = new SampleDescription(description.SampleCount, description.SampleQuality)
            };

            var texture = new Texture2D(device, desc);
            texture.DebugName = debugName;
            Texture = texture;

            // Depth views exist only when the DepthStencil bind flag is set. Otherwise
            // m_depthStencilView and m_depthStencilElements stay null.
            if ((description.BindFlags & BindFlags.DepthStencil) != 0)
            {
                var dsvDescription = new DepthStencilViewDescription
                {
                    Dimension = description.DsvDimension,
                    Format = description.DsvFormat
                };

                // The first view covers all ArraySize slices. Any dimension other than these four
                // throws before a view is created, but the texture already created above is not
                // released here.
                switch (description.DsvDimension)
                {
                    case DepthStencilViewDimension.Texture2D:
                        dsvDescription.Texture2D = new DepthStencilViewDescription.Texture2DResource { MipSlice = 0 };
                        break;
                    case DepthStencilViewDimension.Texture2DArray:
                        dsvDescription.Texture2DArray = new DepthStencilViewDescription.Texture2DArrayResource { MipSlice = 0, FirstArraySlice = 0, ArraySize = description.ArraySize };
                        break;
                    case DepthStencilViewDimension.Texture2DMultisampled:
                        dsvDescription.Texture2DMS = new DepthStencilViewDescription.Texture2DMultisampledResource { };
                        break;
                    case DepthStencilViewDimension.Texture2DMultisampledArray:
                        dsvDescription.Texture2DMSArray = new DepthStencilViewDescription.Texture2DMultisampledArrayResource { FirstArraySlice = 0, ArraySize = description.ArraySize };
                        break;
                    default:
                        throw new ArgumentException("Unexpected value.", "dsvDimension");
                }

                m_depthStencilView = new DepthStencilView(device, Texture, dsvDescription);
                // Reuses dsvDescription. Array dimensions narrow it to slices i*ArrayStride to
                // i*ArrayStride+ArrayStride-1; with stride 6, element 1 covers slices 6 to 11.
                // Non-array dimensions keep the whole-resource description, so every element view
                // matches the main view.
                m_depthStencilElements = new DepthStencilView[arraySize];
                for (int i = 0; i < arraySize; ++i)
                {
                    switch (description.DsvDimension)
                    {
                        case DepthStencilViewDimension.Texture2DArray:
                            dsvDescription.Texture2DArray = new DepthStencilViewDescription.Texture2DArrayResource { MipSlice = 0, FirstArraySlice = i * description.ArrayStride, ArraySize = description.ArrayStride };
                            break;
                        case DepthStencilViewDimension.Texture2DMultisampledArray:
                            dsvDescription.Texture2DMSArray = new DepthStencilViewDescription.Texture2DMultisampledArrayResource { FirstArraySlice = i * description.ArrayStride, ArraySize = description.ArrayStride };
                            break;
                    }

                    m_depthStencilElements[i] = new DepthStencilView(device, Texture, dsvDescription);
                }
            }

            // Shader views follow the same pattern and exist only when the ShaderResource bind
            // flag is set.
            if ((description.BindFlags & BindFlags.ShaderResource) != 0)
            {
                var srvDescription = new ShaderResourceViewDescription
                {
                    Dimension = description.SrvDimension,
                    Format = description.SrvFormat
                };

                switch (description.SrvDimension)
                {
                    case ShaderResourceViewDimension.Texture2D:
                        srvDescription.Texture2D = new ShaderResourceViewDescription.Texture2DResource { MostDetailedMip = 0, MipLevels = 1 };
                        break;
                    case ShaderResourceViewDimension.Texture2DArray:
                        srvDescription.Texture2DArray = new ShaderResourceViewDescription.Texture2DArrayResource { MostDetailedMip = 0, MipLevels = 1, FirstArraySlice = 0, ArraySize = description.ArraySize };
                        break;
                    case ShaderResourceViewDimension.Texture2DMultisampled:
                        srvDescription.Texture2DMS = new ShaderResourceViewDescription.Texture2DMultisampledResource { };
                        break;
                    case ShaderResourceViewDimension.Texture2DMultisampledArray:
                        srvDescription.Texture2DMSArray = new ShaderResourceViewDescription.Texture2DMultisampledArrayResource { FirstArraySlice = 0, ArraySize = description.ArraySize };
                        break;
                    case ShaderResourceViewDimension.TextureCube:
                        srvDescription.TextureCube = new ShaderResourceViewDescription.TextureCubeResource { MostDetailedMip = 0, MipLevels = 1 };
                        break;
                    case ShaderResourceViewDimension.TextureCubeArray:
                        // Six faces per cube, so ArraySize 12 gives CubeCount 2. Slices past a
                        // multiple of 6 are left out.
                        srvDescription.TextureCubeArray = new ShaderResourceViewDescription.TextureCubeArrayResource { MostDetailedMip = 0, MipLevels = 1, First2DArrayFace = 0, CubeCount = description.ArraySize / 6 };
                        break;
                    default:
                        throw new ArgumentException("Unexpected value.", "srvDimension");
                }

                m_shaderResource = new ShaderResourceView(device, Texture, srvDescription);
                m_shaderResourceElements = new ShaderResourceView[arraySize];
                for (int i = 0; i < arraySize; ++i)
                {
                    switch (description.SrvDimension)
                    {
                        case ShaderResourceViewDimension.Texture2DArray:
                            // desc.MipLevels is 1, so this matches the single-mip whole-resource
                            // view.
                            srvDescription.Texture2DArray = new ShaderResourceViewDescription.Texture2DArrayResource { MostDetailedMip = 0, MipLevels = desc.MipLevels, FirstArraySlice = i * description.ArrayStride, ArraySize = description.ArrayStride };
                            break;
                        case ShaderResourceViewDimension.Texture2DMultisampledArray:
                            srvDescription.Texture2DMSArray = new ShaderResourceViewDescription.Texture2DMultisampledArrayResource { FirstArraySlice = i * description.ArrayStride, ArraySize = description.ArrayStride };
                            break;
                        case ShaderResourceViewDimension.TextureCubeArray:
                            // Each element is one cube starting at face i*ArrayStride. With a
                            // stride of 6, element 1 starts at face 6. The cube boundaries only
                            // line up when ArrayStride is 6.
                            srvDescription.TextureCubeArray = new ShaderResourceViewDescription.TextureCubeArrayResource { MostDetailedMip = 0, MipLevels = desc.MipLevels, First2DArrayFace = i * description.ArrayStride, CubeCount = 1 };
                            break;
                    }

                    m_shaderResourceElements[i] = new ShaderResourceView(device, Texture, srvDescription);
                }
            }
        }

        /// <summary>
        /// Null when the texture was created without the DepthStencil bind flag.
        /// </summary>
        public DepthStencilView GetDSV()
        {
            return m_depthStencilView;
        }
        /// <summary>
        /// arrayIndex must be in 0 to elements-1 (ArraySize / ArrayStride). Without the
        /// DepthStencil flag the array is null and this throws.
        /// </summary>
        public DepthStencilView GetDSVElement(int arrayIndex)
        {
            return m_depthStencilElements[arrayIndex];
        }
        public ShaderResourceView GetSRV()
        {
            return m_shaderResource;
        }
        /// <summary>
        /// Same index range as GetDSVElement, and null array without the ShaderResource flag.
        /// </summary>
        public ShaderResourceView GetSRVElement(int arrayIndex)
        {
            return m_shaderResourceElements[arrayIndex];
        }

        /// <summary>
        /// Element views are released before the whole-resource views and the texture they
        /// reference. The null checks cover view types that were never created.
        /// </summary>
        public void Dispose()
        {
            if (m_depthStencilElements != null)
            {
                for (int i = 0; i < m_depthStencilElements.Length; ++i)
                    m_depthStencilElements[i].Dispose();
            }
            if (m_shaderResourceElements != null)
            {
                for (int i = 0; i < m_shaderResourceElements.Length; ++i)
                    m_shaderResourceElements[i].Dispose();
            }

            m_shaderResource?.Dispose();
            m_depthStencilView?.Dispose();

            Texture.Dispose();
        }
    }
}
