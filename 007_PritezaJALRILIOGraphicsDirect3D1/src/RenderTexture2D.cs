/*
 * Wraps one Direct3D 11 2D texture together with the views that let it be rendered to, written
 * from compute shaders and sampled. The constructor creates the texture from a
 * RenderBuffer2DDescription. Then, for each kind of view whose format is known and whose bind flag
 * is set, it builds a view over the whole resource plus one view per element. An element is a
 * group of ArrayStride consecutive array slices, and per-mip variants are also kept for each
 * element. The getters hand out these prebuilt views, and Dispose releases every view before the
 * texture.
 */
using System;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public class RenderTexture2D : IRenderBuffer
    {
        /// <summary>
        /// Whole-resource views. Each stays null unless its format is not Unknown and the matching
        /// bind flag is set, which is why Dispose checks them for null.
        /// </summary>
        private readonly RenderTargetView m_renderTargetView;
        private readonly UnorderedAccessView m_unorderedAccessView;
        private readonly ShaderResourceView m_shaderResource;

        /// <summary>
        /// Indexed [element, mip]. Each element spans ArrayStride array slices, so there are
        /// ArraySize / ArrayStride rows.
        /// </summary>
        private readonly RenderTargetView[,] m_renderTargetElements;
        private readonly UnorderedAccessView[,] m_unorderedAccessElements;
        /// <summary>
        /// One view per element covering all mips; for cube arrays there is one per cube instead.
        /// </summary>
        private readonly ShaderResourceView[] m_shaderResourceElements;
        private readonly ShaderResourceView[,] m_shaderSubresourceElements;

        public Texture2D Texture { get; }

        /// <summary>
        /// Forwards to the texture, so it returns the debugName passed to the constructor until it
        /// is changed.
        /// </summary>
        public string DebugName
        {
            get => Texture.DebugName;
            set => Texture.DebugName = value;
        }

        public RenderTexture2D(SharpDX.Direct3D11.Device device, RenderBuffer2DDescription description, string debugName = null)
        {
            // This is integer division: ArraySize 12 with ArrayStride 6 gives 2 elements. A
            // remainder is left out of the per-element views, and an ArrayStride of 0 throws
            // DivideByZeroException.
            var arrayCount = description.ArraySize / description.ArrayStride;
            var miscFlags = ResourceOptionFlags.None;
            // Any mip count other than 1, including 0 for a full chain, adds GenerateMipMaps.
            if (description.MipLevels != 1)
                miscFlags = ResourceOptionFlags.GenerateMipMaps;
            // Cube SRV dimensions require the texture to be created with the TextureCube option.
            if (description.SrvDimension == ShaderResourceViewDimension.TextureCube ||
                description.SrvDimension == ShaderResourceViewDimension.TextureCubeArray)
                miscFlags |= ResourceOptionFlags.TextureCube;

            // Default usage with no CPU access keeps the texture on the GPU only, so reads go
            // through a staging copy, as in FrameBufferBase.CopyToBitmap.
            var textureDescription = new Texture2DDescription
            {
                Format = description.ResourceFormat,
                Width = description.Width,
                Height = description.Height,
                ArraySize = description.ArraySize,
                MipLevels = description.MipLevels,
                BindFlags = description.BindFlags,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                SampleDescription =
                    new SampleDescription(description.SampleCount, description.SampleQuality),
                OptionFlags = miscFlags
            };

            var texture = new Texture2D(device, textureDescription)
            {
                DebugName = debugName
            };
            Texture = texture;

            // With MipLevels 0, Direct3D builds the full chain. The count it chose is read back so
            // the per-mip loops below iterate over real levels. Example: a 256x256 texture gets 9
            // levels.
            if (description.MipLevels == 0)
                description.MipLevels = Texture.Description.MipLevels; // Gets the actual number of mip list

            // Refreshed from the created texture so that the SRV MipLevels below use the actual
            // mip count.
            textureDescription = Texture.Description;

            // Render target views are built only with a known RtvFormat and the RenderTarget bind
            // flag; otherwise both render target fields stay null.
            if (description.RtvFormat != Format.Unknown && (description.BindFlags & BindFlags.RenderTarget) != 0)
            {
                var rtsvDesc = new RenderTargetViewDescription
                {
                    Dimension = description.RtvDimension,
                    Format = description.RtvFormat
                };
                // The whole-resource view starts at mip 0 and, for arrays, spans all ArraySize
                // slices. Any RtvDimension other than these four throws.
                switch (description.RtvDimension)
                {
                    case RenderTargetViewDimension.Texture2D:
                        rtsvDesc.Texture2D = new RenderTargetViewDescription.Texture2DResource
                        {
                            MipSlice = 0
                        };
                        break;
                    case RenderTargetViewDimension.Texture2DArray:
                        rtsvDesc.Texture2DArray = new RenderTargetViewDescription.Texture2DArrayResource
                        {
                            MipSlice = 0,
                            FirstArraySlice = 0,
                            ArraySize = description.ArraySize
                        };
                        break;
                    case RenderTargetViewDimension.Texture2DMultisampled:
                        rtsvDesc.Texture2DMS = new RenderTargetViewDescription.Texture2DMultisampledResource();
                        break;
                    case RenderTargetViewDimension.Texture2DMultisampledArray:
                        rtsvDesc.Texture2DMSArray = new RenderTargetViewDescription.Texture2DMultisampledArrayResource
                        {
                            FirstArraySlice = 0,
                            ArraySize = description.ArraySize
                        };
                        break;
                    default:
                        throw new ArgumentException("Unexpected value.", "description.RtvDimension");
                }

                m_renderTargetView = new RenderTargetView(device, Texture, rtsvDesc);

                // Example: ArraySize 12, ArrayStride 6 and MipLevels 3 give a 2×3 grid, where
                // element 1 at mip 2 views slices 6–11 of mip 2.
                m_renderTargetElements = new RenderTargetView[arrayCount, description.MipLevels];

                for (var i = 0; i < arrayCount; i++)
                {
                    for (var j = 0; j < description.MipLevels; j++)
                    {
                        switch (description.RtvDimension)
                        {
                            // The description is reused across iterations, so each case overwrites
                            // every field it depends on; Texture2DMultisampled falls through
                            // unchanged, giving identical views for every element and mip.
                            case RenderTargetViewDimension.Texture2D:
                            {
                                var dimDesc = rtsvDesc.Texture2D;
                                dimDesc.MipSlice = j;
                                rtsvDesc.Texture2D = dimDesc;
                                break;
                            }
                            case RenderTargetViewDimension.Texture2DArray:
                            {
                                var dimDesc = rtsvDesc.Texture2DArray;
                                dimDesc.MipSlice = j;
                                dimDesc.FirstArraySlice = i * description.ArrayStride;
                                dimDesc.ArraySize = description.ArrayStride;
                                rtsvDesc.Texture2DArray = dimDesc;
                                break;
                            }
                            case RenderTargetViewDimension.Texture2DMultisampledArray:
                            {
                                var dimDesc = rtsvDesc.Texture2DMSArray;
                                dimDesc.FirstArraySlice = i * description.ArrayStride;
                                dimDesc.ArraySize = description.ArrayStride;
                                rtsvDesc.Texture2DMSArray = dimDesc;
                                break;
                            }
                        }

                        m_renderTargetElements[i, j] = new RenderTargetView(device, Texture, rtsvDesc);
                    }
                }
            }

            // Unordered access views follow the same rule, using UavFormat and the UnorderedAccess
            // bind flag.
            if (description.UavFormat != Format.Unknown && (description.BindFlags & BindFlags.UnorderedAccess) != 0)
            {
                var uavDesc = new UnorderedAccessViewDescription()
                {
                    Dimension = description.UavDimension,
                    Format = description.UavFormat,
                };

                // The UAV layout is picked from RtvDimension, not UavDimension. Both array RTV
                // dimensions get an array UAV over all slices at mip 0; every other dimension gets
                // a single-texture UAV at mip 0.
                switch (description.RtvDimension)
                {
                    case RenderTargetViewDimension.Texture2DArray:
                    case RenderTargetViewDimension.Texture2DMultisampledArray:
                        uavDesc.Texture2DArray = new UnorderedAccessViewDescription.Texture2DArrayResource
                        {
                            MipSlice = 0,
                            FirstArraySlice = 0,
                            ArraySize = description.ArraySize
                        };
                        break;
                    default:
                        uavDesc.Texture2D = new UnorderedAccessViewDescription.Texture2DResource()

                        {
                            MipSlice = 0
                        };
                        break;
                }

                m_unorderedAccessView = new UnorderedAccessView(device, Texture, uavDesc);

                m_unorderedAccessElements = new UnorderedAccessView[arrayCount, description.MipLevels];

                for (var i = 0; i < arrayCount; i++)
                {
                    for (var j = 0; j < description.MipLevels; j++)
                    {
                        // For each element and mip, array layouts cover ArrayStride slices
                        // starting at i × ArrayStride, while Texture2D varies only the mip. Any
                        // other RtvDimension, such as Texture2DMultisampled, throws here.
                        switch (description.RtvDimension)
                        {
                            case RenderTargetViewDimension.Texture2DArray:
                            case RenderTargetViewDimension.Texture2DMultisampledArray:
                            {
                                var dimDesc = uavDesc.Texture2DArray;
                                dimDesc.MipSlice = j;
                                dimDesc.FirstArraySlice = i * description.ArrayStride;
                                dimDesc.ArraySize = description.ArrayStride;
                                uavDesc.Texture2DArray = dimDesc;
                                break;
                            }
                            case RenderTargetViewDimension.Texture2D:
                            {
                                var dimDesc = uavDesc.Texture2D;
                                dimDesc.MipSlice = j;
                                uavDesc.Texture2D = dimDesc;
                                break;
                            }
                            default: throw new ArgumentException("Unexpected value.", "description.SrvDimension");
                        }

                        m_unorderedAccessElements[i, j] = new UnorderedAccessView(device, Texture, uavDesc);
                    }
                }
            }

            // Shader resource views need SrvFormat and the ShaderResource bind flag. Their
            // whole-resource view covers every mip of the texture.
            if (description.SrvFormat != Format.Unknown && (description.BindFlags & BindFlags.ShaderResource) != 0)
            {
                var shaderResourceViewDescription = new ShaderResourceViewDescription
                {
                    Dimension = description.SrvDimension,
                    Format = description.SrvFormat
                };

                switch (description.SrvDimension)
                {
                    case ShaderResourceViewDimension.Texture2D:
                        shaderResourceViewDescription.Texture2D = new ShaderResourceViewDescription.Texture2DResource
                        {
                            MostDetailedMip = 0,
                            MipLevels = textureDescription.MipLevels
                        };
                        break;
                    case ShaderResourceViewDimension.Texture2DArray:
                        shaderResourceViewDescription.Texture2DArray = new ShaderResourceViewDescription.Texture2DArrayResource
                        {
                            MostDetailedMip = 0,
                            MipLevels = textureDescription.MipLevels,
                            FirstArraySlice = 0,
                            ArraySize = description.ArraySize
                        };
                        break;
                    case ShaderResourceViewDimension.Texture2DMultisampled:
                        shaderResourceViewDescription.Texture2DMS = new ShaderResourceViewDescription.Texture2DMultisampledResource();
                        break;
                    case ShaderResourceViewDimension.Texture2DMultisampledArray:
                        shaderResourceViewDescription.Texture2DMSArray =
                            new ShaderResourceViewDescription.Texture2DMultisampledArrayResource
                            {
                                FirstArraySlice = 0,
                                ArraySize = description.ArraySize
                            };
                        break;
                    case ShaderResourceViewDimension.TextureCube:
                        shaderResourceViewDescription.TextureCube = new ShaderResourceViewDescription.TextureCubeResource
                        {
                            MostDetailedMip = 0,
                            MipLevels = textureDescription.MipLevels
                        };
                        break;
                    // A cube has six faces, so ArraySize 12 gives CubeCount 2.
                    case ShaderResourceViewDimension.TextureCubeArray:
                        shaderResourceViewDescription.TextureCubeArray = new ShaderResourceViewDescription.TextureCubeArrayResource
                        {
                            MostDetailedMip = 0,
                            MipLevels = textureDescription.MipLevels,
                            First2DArrayFace = 0,
                            CubeCount = description.ArraySize / 6
                        };
                        break;
                    default:
                        throw new ArgumentException("Unexpected value.", "description.SrvDimension");
                }

                m_shaderResource = new ShaderResourceView(device, Texture, shaderResourceViewDescription);

                // Cube arrays get one element per cube; other dimensions get one per element.
                // Example: ArraySize 12 with ArrayStride 1 gives arrayCount 12, so w = 2 cubes.
                var w = (description.SrvDimension == ShaderResourceViewDimension.TextureCubeArray) ? (arrayCount / 6) : arrayCount;

                m_shaderResourceElements = new ShaderResourceView[w];

                m_shaderSubresourceElements = new ShaderResourceView[w, description.MipLevels];

                for (var i = 0; i < w; i++)
                {
                    // Only array dimensions need a new range per element. Texture2D,
                    // Texture2DMultisampled and TextureCube keep the whole-resource description,
                    // so each of their element views sees the full resource.
                    switch (description.SrvDimension)
                    {
                        case ShaderResourceViewDimension.Texture2DArray:
                            shaderResourceViewDescription.Texture2DArray = new ShaderResourceViewDescription.Texture2DArrayResource
                            {
                                MostDetailedMip = 0,
                                MipLevels = textureDescription.MipLevels,
                                FirstArraySlice = i * description.ArrayStride,
                                ArraySize = description.ArrayStride
                            };

                            break;
                        case ShaderResourceViewDimension.Texture2DMultisampledArray:
                            shaderResourceViewDescription.Texture2DMSArray =
                                new ShaderResourceViewDescription.Texture2DMultisampledArrayResource
                                {
                                    FirstArraySlice = i * description.ArrayStride,
                                    ArraySize = description.ArrayStride
                                };
                            break;
                        case ShaderResourceViewDimension.TextureCubeArray:

                            // Cube i starts at face i × ArrayStride × 6, so with ArrayStride 1 the
                            // two cubes in the example start at faces 0 and 6.
                            shaderResourceViewDescription.TextureCubeArray = new ShaderResourceViewDescription.TextureCubeArrayResource
                            {
                                MostDetailedMip = 0,
                                MipLevels = textureDescription.MipLevels,
                                First2DArrayFace = i * description.ArrayStride * 6,
                                CubeCount = 1
                            };

                            break;
                    }

                    m_shaderResourceElements[i] = new ShaderResourceView(device, Texture, shaderResourceViewDescription);

                    // Per-mip views narrow MostDetailedMip to j with a single level.
                    // Texture2DMultisampled and TextureCube have no case, so their per-mip views
                    // repeat the element view, and multisampled arrays only reset the slice range.
                    for (var j = 0; j < description.MipLevels; j++)
                    {
                        switch (description.SrvDimension)
                        {
                            case ShaderResourceViewDimension.Texture2D:
                                shaderResourceViewDescription.Texture2D = new ShaderResourceViewDescription.Texture2DResource
                                {
                                    MostDetailedMip = j,
                                    MipLevels = 1
                                };
                                break;
                            case ShaderResourceViewDimension.Texture2DArray:
                                shaderResourceViewDescription.Texture2DArray = new ShaderResourceViewDescription.Texture2DArrayResource
                                {
                                    MostDetailedMip = j,
                                    MipLevels = 1,
                                    FirstArraySlice = i * description.ArrayStride,
                                    ArraySize = description.ArrayStride
                                };
                                break;
                            case ShaderResourceViewDimension.Texture2DMultisampledArray:
                                shaderResourceViewDescription.Texture2DMSArray =
                                    new ShaderResourceViewDescription.Texture2DMultisampledArrayResource
                                    {
                                        FirstArraySlice = i * description.ArrayStride,
                                        ArraySize = description.ArrayStride
                                    };
                                break;
                            case ShaderResourceViewDimension.TextureCubeArray:

                                shaderResourceViewDescription.TextureCubeArray = new ShaderResourceViewDescription.TextureCubeArrayResource
                                {
                                    MostDetailedMip = j,
                                    MipLevels = 1,
                                    First2DArrayFace = i * description.ArrayStride * 6,
                                    CubeCount = 1
                                };

                                break;
                        }

                        m_shaderSubresourceElements[i, j] = new ShaderResourceView(device, Texture, shaderResourceViewDescription);
                    }
                }
            }

        }

        /// <summary>
        /// Returns null when no render target views were built; GetUAV and GetSRV behave the same
        /// for their kinds.
        /// </summary>
        public RenderTargetView GetRTV()
        {
            return m_renderTargetView;
        }

        public  UnorderedAccessView GetUAV()
        {
            return m_unorderedAccessView;
        }

        public ShaderResourceView GetSRV()
        {
            return m_shaderResource;
        }

        /// <summary>
        /// When no render target views were built, the grid is null and indexing throws
        /// NullReferenceException. Out-of-range indices throw IndexOutOfRangeException.
        /// </summary>
        public RenderTargetView GetRTVElement(int arrayIndex, int mipLevel = 0)
        {
            return m_renderTargetElements[arrayIndex, mipLevel];
        }

        public UnorderedAccessView GetUAVElement(int arrayIndex, int mipLevel = 0)
        {
            return m_unorderedAccessElements[arrayIndex, mipLevel];
        }

        /// <summary>
        /// For cube arrays, arrayIndex counts cubes, not elements.
        /// </summary>
        public ShaderResourceView GetSRVElement(int arrayIndex)
        {
            return m_shaderResourceElements[arrayIndex];
        }

        public ShaderResourceView GetSRVSubresourceElement(int arrayIndex, int mipLevel = 0)
        {
            return m_shaderSubresourceElements[arrayIndex, mipLevel];
        }


        /// <summary>
        /// Element and per-mip views are released first, then the whole-resource views, then the
        /// texture. The null checks cover views whose format or bind flag was not requested.
        /// </summary>
        public void Dispose()
        {
            if (m_renderTargetElements != null)
            {
                for (var x = 0; x < m_renderTargetElements.GetLength(0); x++)
                {
                    for (var y = 0; y < m_renderTargetElements.GetLength(1); y++)
                        m_renderTargetElements[x, y]?.Dispose();
                }
            }

            if (m_unorderedAccessElements != null)
            {
                for (var x = 0; x < m_unorderedAccessElements.GetLength(0); x++)
                {
                    for (var y = 0; y < m_unorderedAccessElements.GetLength(1); y++)
                        m_unorderedAccessElements[x, y]?.Dispose();
                }
            }


            if (m_shaderResourceElements != null)
            {
                for (var i = 0; i < m_shaderResourceElements.Length; i++)
                    m_shaderResourceElements[i]?.Dispose();
            }

            if (m_shaderSubresourceElements != null)
            {
                for (var x = 0; x < m_shaderSubresourceElements.GetLength(0); x++)
                {
                    for (var y = 0; y < m_shaderSubresourceElements.GetLength(1); y++)
                        m_shaderSubresourceElements[x, y]?.Dispose();
                }
            }

            m_renderTargetView?.Dispose();
            m_unorderedAccessView?.Dispose();
            m_shaderResource?.Dispose();
            // Texture is assigned before any view is created, so it needs no null check.
            Texture.Dispose();
        }
    }
}
