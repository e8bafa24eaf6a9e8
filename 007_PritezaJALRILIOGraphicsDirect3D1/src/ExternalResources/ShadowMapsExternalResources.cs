using SharpDX.Direct3D11;
using System;
using SharpDX.DXGI;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
using Priteza.JALRILIO.Portals;
using Priteza.JALRILIO.Views;
using GalmeRel;
using System.Linq;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
	/// <summary>
	/// One depth texture array holds every shadow map, along with per-map data in both a
	/// high-quality and a low-quality layout.
	/// </summary>
	public class ShadowMapsExternalResources : Direct3D11ExternalResources
	{
		/// <summary>
		/// Basic resolution of Low Quality shadow maps.
		/// </summary>
		public const int TEXTURE_SIZE_LQ = 1024;
		/// <summary>
		/// Basic resolution of High Quality shadow maps.
		/// </summary>
		public const int TEXTURE_SIZE_HQ = 2048;

		/// <summary>
		/// Structured buffer containing all required infromation about shadow maps.
		/// Used in High Quality mode only.
		/// </summary>
		public StructuredBuffer<ShadowMapDataShaderStruct> HqDataBuffer { get; }

		/// <summary>
		/// Structured buffer containing matrix transformation matricies for each shadow map.
		/// Used in Low Quality mode only.
		/// </summary>
		public StructuredBuffer<Float4x4> LqDataBuffer { get; }

		/// <summary>
		/// Depth buffer in which shadow maps are stored.
		/// </summary>
		public RenderDepthBuffer ShadowMapsBuffer => m_resourceManager.RenderDepthBufferCache[m_shadowMapsBufferToken];
		private ICachedResourceToken m_shadowMapsBufferToken;

		/// <summary>
		/// Amount of shadow maps stored in structured buffers and render texture.
		/// </summary>
		public int NumberMaps { get; }

		/// <summary>
		/// Specifies what form of data is to be used for lighting phase shadow test.
		/// </summary>
		public bool HighQuality { get; set; }

		/// <summary>
		/// Specifies quality of the shadow maps.
		/// </summary>
		public readonly ResourceQuality Quality;

		/// <summary>
		/// Last light source data used to calculate maps.
		/// </summary>
		public LightSourceInfo[] LastLightSourceInfo { get; private set; }
		/// <summary>
		/// Last shadow map data used to calculate maps.
		/// </summary>
		public ShadowMapDataShaderStruct[] LastShadowMapData { get; private set; }
		/// <summary>
		/// Id of the scene at the time of last storage.
		/// </summary>
		public int SceneEditID { get; private set; }

		public ShadowMapsExternalResources(Direct3D11ResourceManager resourceManager, int numberMaps, bool highQuality, ResourceQuality quality) : base(resourceManager, viewports : null)
		{
			Quality = quality;

			// Both buffers are always created, whatever the quality mode, so the mode can switch
			// without reallocating them.
			HqDataBuffer = new StructuredBuffer<ShadowMapDataShaderStruct>(m_resourceManager.Device, BindFlags.ShaderResource, true, numberMaps);
			HqDataBuffer.Buffer.DebugName = nameof(HqDataBuffer);
			LqDataBuffer = new StructuredBuffer<Float4x4>(m_resourceManager.Device, BindFlags.ShaderResource, true, numberMaps);
			LqDataBuffer.Buffer.DebugName = nameof(LqDataBuffer);

			RenderBuffer2DDescription desc = GetMapDesc(numberMaps,Quality, highQuality);
			// This priority is near int.MaxValue so the cache ranks it well above the Bokeh
			// textures.
			m_shadowMapsBufferToken = m_resourceManager.RenderDepthBufferCache.Allocate(desc, uniqueIndex: int.MaxValue - 36, debugName: "ShadowMaps");

			NumberMaps = numberMaps;
			HighQuality = highQuality;

			// Starts with empty arrays rather than null so UpdateDataBuffers works before the
			// first update.
			LastLightSourceInfo = new LightSourceInfo[0];
			LastShadowMapData = new ShadowMapDataShaderStruct[0];
		}

		public static RenderBuffer2DDescription GetMapDesc(int numberMaps, ResourceQuality quality, bool highQuality)
		{
			CalculateTextureSize(quality, out var sizeLQ, out var sizeHQ);
			// With Low quality, HQ maps are 1024 and LQ maps are 512.
			int size = highQuality ? sizeHQ : sizeLQ;

			// The storage format is typeless so one texture can be both a D32 depth target and an
			// R32 float shader input.
			Format textureStorageFormat = Format.R32_Typeless;
			Format textureViewFormat = Format.R32_Float;
			Format depthStencilFormat = Format.D32_Float;

			RenderBuffer2DDescription desc = RenderBuffer2DDescription.Default;
			desc.Width = size;
			desc.Height = size;
			desc.ArraySize = numberMaps;
			desc.ResourceFormat = textureStorageFormat; //Typeless
			desc.SrvFormat = textureViewFormat;
			desc.RtvDimension = RenderTargetViewDimension.Texture2DArray;
			desc.SrvDimension = SharpDX.Direct3D.ShaderResourceViewDimension.Texture2DArray;
			desc.DsvFormat = depthStencilFormat;
			desc.MipLevels = 1;
			desc.DsvDimension = DepthStencilViewDimension.Texture2DArray;
			desc.BindFlags = BindFlags.ShaderResource | BindFlags.DepthStencil;

			return desc;
		}

		public void UpdateLastModificationInfo(LightSourceInfo[] lightSourceInfo, ShadowMapDataShaderStruct[] shadowMapData, int sceneEditID)
		{
			if (LastLightSourceInfo == null) throw new ArgumentNullException(nameof(lightSourceInfo));
			// More lights than maps would not fit in the array. A null lightSourceInfo is
			// accepted.
			if (lightSourceInfo != null && lightSourceInfo.Length > NumberMaps) throw new ArgumentOutOfRangeException(nameof(lightSourceInfo));

			if (shadowMapData == null) throw new ArgumentNullException(nameof(shadowMapData));

			LastLightSourceInfo = lightSourceInfo ?? new LightSourceInfo[0];
			LastShadowMapData = shadowMapData;
			SceneEditID = sceneEditID;
		}

		public void UpdateDataBuffers()
		{
			HqDataBuffer.Write(m_resourceManager.Context, LastShadowMapData);
			// The low-quality path needs only each map's light view-projection matrix.
			Float4x4[] transformData = LastShadowMapData.Select(shaderStruct => shaderStruct.lightViewProjMatrix).ToArray();
			LqDataBuffer.Write(m_resourceManager.Context, transformData);
		}

		public override void Dispose()
		{
			m_resourceManager.RenderDepthBufferCache.Free(m_shadowMapsBufferToken);
			m_shadowMapsBufferToken = null;

			LqDataBuffer.Dispose();
			HqDataBuffer.Dispose();
		}

		/// <summary>
		/// Sizes are capped by quality level; High and Ultra both use the full base sizes.
		/// </summary>
		private static void CalculateTextureSize(ResourceQuality quality, out int sizeLQ, out int sizeHQ)
		{
			switch (quality)
			{
				case ResourceQuality.Low:
					sizeLQ = Math.Min(TEXTURE_SIZE_LQ, 512);
					sizeHQ = Math.Min(TEXTURE_SIZE_HQ, 512);
					break;
				case ResourceQuality.Medium:
					sizeLQ = Math.Min(TEXTURE_SIZE_LQ, 512);
					sizeHQ = Math.Min(TEXTURE_SIZE_HQ, TEXTURE_SIZE_LQ);
					break;
				case ResourceQuality.High:
				case ResourceQuality.Ultra:
					sizeLQ = Math.Min(TEXTURE_SIZE_LQ, TEXTURE_SIZE_LQ);
					sizeHQ = Math.Min(TEXTURE_SIZE_HQ, TEXTURE_SIZE_HQ);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}

	public class ShadowMapsExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
	{
		private readonly Direct3D11ResourceManager m_resourceManager;
		private readonly int m_amount;

		/// <summary>
		/// amount fixes the texture array length and the structured buffer capacity for every view
		/// this allocator serves.
		/// </summary>
		public ShadowMapsExternalResourcesAllocator(Direct3D11ResourceManager resourceManager, int amount)
		{
			m_resourceManager = resourceManager;
			m_amount = amount;
		}

		public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
		{
			try
			{
				if (AreResourcesAvailable(info))
				{
					externalResources = new ShadowMapsExternalResources(m_resourceManager, m_amount, ((RenderViewFlags)info.Flags).HasShadowMapHqFlag(), info.Quality);
					return true;
				}
			}
			catch (Exception ex)
			{
				Tools.VE2Logger.WriteLine("ShadowMapsExternalResources creation failed. Error: " + ex.Message);
			}

			externalResources = null;
			return false;
		}

		protected override bool AreResourcesAvailable(IRenderViewInfo info)
		{
			RenderViewFlags flags = (RenderViewFlags)info.Flags;
			return flags.HasAdvancedRenderingFlag() && flags.HasAnyShadowMapFlag();
		}

		protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources) => resources is ShadowMapsExternalResources;

		protected override RenderViewResourceRelativityState GetRelativityStateForResoucesAllocatedByMyself(IRenderViewInfo info, IRenderViewExternalResources resources)
		{
			ShadowMapsExternalResources specificResources = (ShadowMapsExternalResources)resources;
			// A change in the HQ flag or in view quality would change the texture size, so the old
			// resources are marked conflicting.
			if (specificResources.HighQuality != ((RenderViewFlags)info.Flags).HasShadowMapHqFlag() ||
				specificResources.Quality != info.Quality)
			{
				return RenderViewResourceRelativityState.ReallocationRequired;
			}

			return RenderViewResourceRelativityState.NoChangesRequired;
		}
	}
}
