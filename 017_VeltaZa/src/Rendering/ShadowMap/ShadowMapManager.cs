/*
 * Creates one shadow map for each enabled, shadow-casting scene light and renders the scene into
 * each. RenderShadowMaps discards and rebuilds all maps on every call, switches the device and
 * effect wrapper into shadow-map mode, draws opaque, transparent and dynamic effects once per
 * face, and restores the earlier device and wrapper state whether it succeeds or fails. During
 * that pass CanBeDrawn filters drawing objects; outside it, it returns null. Turning Enabled on or
 * off releases the existing maps, and the next render call either rebuilds them or returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaZa.Core.Rendering;
using VeltaZa.Core.Components;
using VeltaZa.Rendering.DrawingEffects;
using VeltaZa.Scene;
using GalmeRel;
using Light = VeltaZa.Scene.Light;
using PointLight = VeltaZa.Scene.PointLight;

namespace VeltaZa.Rendering.ShadowMap
{
	public class ShadowMapManager : IResource, IDisposable, IDrawingDecider
	{
		private readonly SceneGraph m_sceneGraph;
		private readonly AdvancedWrapper m_wrapper;
		private GraphicsDeviceManager m_graphicsDeviceManager;
		/// <summary>
		/// True only inside RenderShadowMaps; it turns CanBeDrawn from having no opinion into a
		/// filter.
		/// </summary>
		private bool m_makeDrawingDecision;
		public List<ShadowMap> ShadowMaps { get { return m_shadowMaps; } }
		private readonly List<ShadowMap> m_shadowMaps;
		private bool m_enabled;

		public bool Enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled != value)
				{
					m_enabled = value;
					ReleaseShadowMaps();
				}
			}
		}

		public ShadowMapManager(AdvancedWrapper wrapper, SceneGraph sceneGraph)
		{
			m_wrapper = wrapper;
			m_sceneGraph = sceneGraph;
			m_shadowMaps = new List<ShadowMap>();
		}

		#region IResource Members
		public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
		{
			m_graphicsDeviceManager = graphicsDeviceManager;
		}
		public void OnLoadContent()
		{

		}

		public void OnUnloadContent()
		{
			ReleaseShadowMaps();
		}
		#endregion

		private bool InitializeShadowMaps()
		{
			float totalBrightness = 0;
			var acceptedLights = new List<Light>();
			var brightnesses = new List<float>();
			var sceneBounds = m_sceneGraph.CalculateSceneBounds();

			foreach (var l in m_sceneGraph.Lights)
			{
				if (l.Enabled && l.ShadowSource)
				{
					acceptedLights.Add(l);
					var brightness = VeltaZa.Tools.Util.GetBrightness(l.Color);
					// Directional lights count double when the density is split.
					if (l is DirectionalLight)
						brightness *= 2;
					brightnesses.Add(brightness);
					totalBrightness += brightness;
				}
			}

			for (int i = 0; i < acceptedLights.Count; ++i)
			{
				var light = acceptedLights[i];
				// Each light's share of the settings density is proportional to its brightness.
				// Example: a point light of 0.5 and a directional light of 0.5 (doubled to 1.0)
				// give a total of 1.5, so the point light gets one third and the directional light
				// two thirds.
				var density = brightnesses[i] / totalBrightness * this.m_sceneGraph.Settings.ShadowsDensity;
				try
				{
					ShadowMap map = null;
					if (light is PointLight)
					{
						var pl = (PointLight) light;
						map = ShadowMap.FromPointLight(this.m_graphicsDeviceManager.Direct3D9, pl, density);
					}
					else if (light is SpotLight)
					{
						var sl = (SpotLight)light;
						map = ShadowMap.FromSpotLight(this.m_graphicsDeviceManager.Direct3D9, sl, density);
					}
					else if (light is DirectionalLight)
					{
						var dl = (DirectionalLight)light;
						map = ShadowMap.FromDirctionalLight(this.m_graphicsDeviceManager.Direct3D9, dl, density, sceneBounds, this.m_sceneGraph.Camera);
					}
					this.m_shadowMaps.Add(map);
				}
				catch (SlimDX.Direct3D9.Direct3D9Exception e)
				{
					// Running out of video memory frees every map created so far and reports
					// failure; any other Direct3D error is rethrown.
					if (Direct3D9Manager.IsOutOfVideoMemory(e))
					{
						ReleaseShadowMaps();
						return false;
					}
					else
						throw;
				}
			}
			return true;
		}

		public void ReleaseShadowMaps()
		{
			foreach (var map in ShadowMaps)
				map.Dispose();
			ShadowMaps.Clear();
		}

		public bool RenderShadowMaps()
		{
			if (!Enabled)
				return false;

			ReleaseShadowMaps();
			var initialized = InitializeShadowMaps();

			if (!initialized)
				return false;
			// Having no shadow-casting lights still counts as success, with nothing to draw.
			if (ShadowMaps.Count <= 0)
				return true;

			var device = m_graphicsDeviceManager.Direct3D9.Device;
			// The previous render target, depth surface and permitted attributes are captured so
			// the finally block can restore them.
			var prevRenderTarget = device.GetRenderTarget(0);
			var prevDepthStencilSurface = device.DepthStencilSurface;
			var prevMask = this.m_wrapper.PermittedAttributes;
			// The world box and sphere effects are switched off for this pass and back on in
			// finally.
			var box = (WorldBox)this.m_sceneGraph.DrawingEffects.FirstOrDefault(e => e is WorldBox);

			if (box != null)
				box.Enabled = false;

			var sphere = (WorldSphere)this.m_sceneGraph.DrawingEffects.FirstOrDefault(e => e is WorldSphere);

			if (sphere != null)
				sphere.IsEnabled = false;

			SlimDX.Direct3D9.Surface depthStencilSurface = null;
			try
			{
				SlimDX.Performance.BeginEvent(new SlimDX.Color4(0, 1, 0), "ShadowMapManager::RenderShadowMaps()");
				// This depth buffer matches the 2048 shadow map size and exists only for this
				// call.
				depthStencilSurface = this.m_graphicsDeviceManager.Direct3D9.CreateDepthBuffer(2048, 2048, false);
				device.DepthStencilSurface = depthStencilSurface;
				m_makeDrawingDecision = true;

				this.m_wrapper.PermittedAttributes = (AdvancedEffectAttributes.Texture | AdvancedEffectAttributes.AlphaChannel);
				this.m_wrapper.ObsessiveAttributes = AdvancedEffectAttributes.MakeShadowMap;

				foreach (var map in this.ShadowMaps)
				{
					SlimDX.Direct3D9.Texture renderTargetTexture = null;
					for (int i = 0; i < map.NumberFaces; ++i)
					{
						var mapTexture = map.GetTextureByFace(i);
						// Faces that share a texture keep its earlier channels: the colour (to 0)
						// and depth (to 1) are cleared only when the target changes, and later
						// faces clear only depth.
						if (renderTargetTexture != mapTexture)
						{
							using (var mapSurface = mapTexture.GetSurfaceLevel(0))
								device.SetRenderTarget(0, mapSurface);
							renderTargetTexture = mapTexture;
							device.Clear(SlimDX.Direct3D9.ClearFlags.Target | SlimDX.Direct3D9.ClearFlags.ZBuffer, 0, 1.0f, 0);
						}
						else
							device.Clear(SlimDX.Direct3D9.ClearFlags.ZBuffer, 0, 1.0f, 0);

						// Writes are masked to this face's channel, so each face lands in its own
						// channel of the shared texture.
						m_graphicsDeviceManager.Direct3D9.ColorWriteEnable = ShadowMap.GetColorChannelByFace(i);
						this.m_wrapper.SetAttributes(AdvancedEffectAttributes.MakeShadowMap);
						this.m_wrapper.SetShadowMapTransformation(this.m_sceneGraph, map.ViewProjections[i]);
						this.m_sceneGraph.DrawingEffects.OnRender(map.Frustums[i], DrawingEffectKind.Opaque);
						this.m_sceneGraph.DrawingEffects.OnRender(map.Frustums[i], DrawingEffectKind.Transparent);
						this.m_sceneGraph.DrawingEffects.OnRender(map.Frustums[i], DrawingEffectKind.Dynamic);
					}
				}
				return true;
			}
			catch (Exception)
			{
				// Any failure while drawing drops all maps, so a partly rendered set is not kept.
				ReleaseShadowMaps();
				return false;
			}
			finally
			{
				if (depthStencilSurface != null)
					depthStencilSurface.Dispose();
				// Permitted attributes return to the captured value, while ObsessiveAttributes is
				// reset to Unknown rather than to an earlier value.
				this.m_wrapper.PermittedAttributes = prevMask;
				this.m_wrapper.ObsessiveAttributes = AdvancedEffectAttributes.Unknown;
				device.SetRenderTarget(0, prevRenderTarget);
				device.DepthStencilSurface = prevDepthStencilSurface;
				// The references to the previous target and depth surface taken above are released
				// after being set back on the device.
				prevRenderTarget.Dispose();
				if (prevDepthStencilSurface != null)
					prevDepthStencilSurface.Dispose();
				m_graphicsDeviceManager.Direct3D9.ColorWriteEnable = SlimDX.Direct3D9.ColorWriteEnable.All;

				if (box != null)
					box.Enabled = true;

				if (sphere != null) sphere.IsEnabled = true;
				m_makeDrawingDecision = false;
				SlimDX.Performance.EndEvent();
			}
		}

		public void Dispose()
		{
			this.ReleaseShadowMaps();
		}

		public bool? CanBeDrawn(VeltaZa.Scene.DrawingObject drawingObject)
		{
			// During the pass, only objects that cast shadows and whose material alpha is above
			// 0.7 are drawn.
			if (!m_makeDrawingDecision)
				return null;
			return drawingObject.CastShadow && drawingObject.Material.Color.A > 0.7f;
		}
	}
}
