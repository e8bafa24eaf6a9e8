/*
 * Pairs two identically described render textures as a ping-pong chain: the target is written
 * while the source is read, and Flip swaps the roles. Both textures are created in the constructor
 * and released by Dispose, so the chain owns them.
 */
using SharpDX.Direct3D11;
using System;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public class RenderChain : IRenderBuffer, IDisposable
    {
        const int NUMBER_LINKS = 2;
        const int BIT_MASK_ONE = 0x1;

        private readonly RenderTexture2D[] m_buffers;
        private int m_target = 0;
        private int m_source = 1;

        /// <summary>
        /// Reads only the first texture's name. Setting it gives both textures the same value,
        /// replacing the numbered names from the constructor.
        /// </summary>
        public string DebugName
        {
            get { return m_buffers[0].DebugName; }
            set { m_buffers[0].DebugName = m_buffers[1].DebugName = value; }
        }

        public RenderChain(Device device, RenderBuffer2DDescription desc, string debugName = null)
        {
            m_buffers = new RenderTexture2D[NUMBER_LINKS];
            for (int i = 0; i < NUMBER_LINKS; ++i)
            {
                // Each texture is named with its index and the given name, e.g. "RC#0:blur" and
                // "RC#1:blur".
                m_buffers[i] = new RenderTexture2D(device, desc, $"RC#{i}:{debugName}");
            }
        }

        /// <summary>
        /// Toggles the target between 0 and 1 and makes the source the other index. From target 0
        /// and source 1, one call gives target 1 and source 0, and a second restores the start.
        /// </summary>
        public void Flip()
        {
            m_target++;
            m_target &= BIT_MASK_ONE;
            m_source = (m_target + 1) & BIT_MASK_ONE;
        }

        public Texture2D GetSourceTexture()
        {
            return m_buffers[m_source].Texture;
        }

        public RenderTargetView GetSourceRTV()
        {
            return m_buffers[m_source].GetRTV();
        }

        public UnorderedAccessView GetSourceUAV()
        {
            return m_buffers[m_source].GetUAV();
        }

        public ShaderResourceView GetSourceSRV()
        {
            return m_buffers[m_source].GetSRV();
        }

        public ShaderResourceView GetSourceSRVElement(int arrayIndex)
        {
            return m_buffers[m_source].GetSRVElement(arrayIndex);
        }

        public Texture2D GetTargetTexture()
        {
            return m_buffers[m_target].Texture;
        }

        public RenderTargetView GetTargetRTV()
        {
            return m_buffers[m_target].GetRTV();
        }

        public UnorderedAccessView GetTargetUAV()
        {
            return m_buffers[m_target].GetUAV();
        }

        public ShaderResourceView GetTargetSRV()
        {
            return m_buffers[m_target].GetSRV();
        }

        public ShaderResourceView GetTargetSRVElement(int arrayIndex)
        {
            return m_buffers[m_target].GetSRVElement(arrayIndex);
        }

        public void Dispose()
        {
            for (int i = 0; i < NUMBER_LINKS; ++i)
            {
                m_buffers[i].Dispose();
            }
        }
    }
}
