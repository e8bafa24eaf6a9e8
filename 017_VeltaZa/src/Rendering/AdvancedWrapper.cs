/*
 * Drives a family of shader variants compiled from one effect file, where each variant is chosen
 * by an attribute flag set and built by defining one preprocessor macro per set flag. A requested
 * set is first masked by PermittedAttributes, which Initialize derives from device capabilities,
 * and then gets ObsessiveAttributes added; each effective set is compiled once and cached.
 * Initialize compiles the Position variant first and binds every parameter wrapper against it, and
 * this variant is also the fallback for later compile failures. Begin pushes per-object
 * transforms, textures, material and extra values, and re-uploads lights, sampler states and
 * global ambient only when it sees a new scene graph. The public light setters act only for the
 * scene graph last seen by Begin, and they map scene light indices to packed shader slots that
 * skip disabled lights.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SlimDX.Direct3D9;
using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;
using VeltaZa.Mediate;
using VeltaZa.Scene;
using VeltaZa.Scene.Settings;
using VeltaZa.Tools;
using GalmeRel;
using Light = VeltaZa.Scene.Light;
using Material = VeltaZa.Scene.Material;
using LightType = SlimDX.Direct3D9.LightType;

namespace VeltaZa.Rendering
{
	/// <summary>
	/// Holds the variant cache, the currently selected variant and all parameter wrappers. Every
	/// value setter writes through CurrentAttributes, so SetAttributes should select the variant
	/// before values are pushed for a draw.
	/// </summary>
	public class AdvancedWrapper : EffectWrapper
	{
		/// <summary>
		/// Every variant compiles this same file; the variants differ only in the macro list from
		/// GetEffectMacros.
		/// </summary>
		public const string EFFECT_FILE_NAME = "Advanced.fx";

		/// <summary>
		/// Texture stage indices passed to Device.SetTexture. SetSamplerStates gives stages 0 to 3
		/// wrap addressing with mipmaps and stage 4 clamp addressing, so moving an index also
		/// changes which sampler setup that map gets.
		/// </summary>
		public const int DIFFUSE_MAP_INDEX = 0;
		public const int ENVIRONMENT_MAP_INDEX = 1;
		public const int REFLECTION_MAP_INDEX = 2;
		public const int BUMP_MAP_INDEX = 3;
		public const int STENCIL_REFLECTION_MAP_INDEX = 4;

		/// <summary>
		/// Number of shader light slots. Initialize binds gLights[0] through gLights[7],
		/// SetLightsInternal stops packing at this count, and every slot setter ignores packed
		/// indices outside 0 to 7.
		/// </summary>
		private const int MAX_LIGHTS = 8;

		/// <summary>
		/// Macro names that GetEffectMacros defines with empty definitions, one for each attribute
		/// flag that is set.
		/// </summary>
		private const string EFFECT_ATTRIBUTE_POSITION = "EFFECT_ATTRIBUTE_POSITION";
		private const string EFFECT_ATTRIBUTE_NORMAL = "EFFECT_ATTRIBUTE_NORMAL";
		private const string EFFECT_ATTRIBUTE_TEXTURE = "EFFECT_ATTRIBUTE_TEXTURE";
		private const string EFFECT_ATTRIBUTE_ENVIRONMENT_MAP = "EFFECT_ATTRIBUTE_ENVIRONMENT_MAP";
		private const string EFFECT_ATTRIBUTE_BUMP_MAP = "EFFECT_ATTRIBUTE_BUMP_MAP";
		private const string EFFECT_ATTRIBUTE_REFLECTION_MAP = "EFFECT_ATTRIBUTE_REFLECTION_MAP";
		private const string EFFECT_ATTRIBUTE_STENCIL_MIRROR = "EFFECT_ATTRIBUTE_STENCIL_MIRROR";
		private const string EFFECT_ATTRIBUTE_MAKE_SHADOW_MAP = "EFFECT_ATTRIBUTE_MAKE_SHADOW_MAP";

		/// <summary>
		/// The three G-buffer macro names map to three separate attribute flags.
		/// GetAvailableAttributes grants two of them only with floating-point MRT support, while
		/// the normal-map one is in the shared base set.
		/// </summary>
		private const string EFFECT_ATTRIBUTE_GBUFFER_POSITION_OBJID_NORMAL_MAP = "EFFECT_ATTRIBUTE_GBUFFER_POSITION_OBJID_NORMAL_MAP";
		private const string EFFECT_ATTRIBUTE_GBUFFER_POSITION_OBJID_MAP = "EFFECT_ATTRIBUTE_GBUFFER_POSITION_OBJID_MAP";
		private const string EFFECT_ATTRIBUTE_GBUFFER_NORMAL_MAP = "EFFECT_ATTRIBUTE_GBUFFER_NORMAL_MAP";

		private const string EFFECT_ATTRIBUTE_ALPHACHANNEL = "EFFECT_ATTRIBUTE_ALPHACHANNEL";
		private const string EFFECT_ATTRIBUTE_NORMALS = "EFFECT_ATTRIBUTE_NORMALS";
		private const string EFFECT_ATTRIBUTE_WIREFRAME = "EFFECT_ATTRIBUTE_WIREFRAME";
		private const string EFFECT_ATTRIBUTE_TRASPARENCY_VOLUME = "EFFECT_ATTRIBUTE_TRASPARENCY_VOLUME";

		#region Fields

		/// <summary>
		/// Stored by Initialize and used for every direct device call: sampler states, texture
		/// binds and the stencil reflection map.
		/// </summary>
		private GraphicsDeviceManager m_graphicsDeviceManager;
		/// <summary>
		/// A single pool is passed to every variant compile. It is created in Initialize and
		/// disposed in Dispose.
		/// </summary>
		private EffectPool m_effectPool;
		/// <summary>
		/// The variant returned by the last SetAttributes. GetPassDescription reads its technique
		/// and passes, and OnLoadContent sets its technique.
		/// </summary>
		private Effect m_currEffect;

		/// <summary>
		/// The count of packed slots written by the last SetLightsInternal, which is also the value
		/// sent to gNumberLights.
		/// </summary>
		private int m_numberLights;

		/// <summary>
		/// Each wrapper pairs a shader parameter name with an attribute mask. Every SetValue call
		/// receives CurrentAttributes, and a few callers test the wrapper's Usage against it before
		/// computing a value.
		/// </summary>
		private AdvancedParameter m_gWorldXfParameter;
		private AdvancedParameter m_gViewTXfParameter;
		private AdvancedParameter m_gViewXfParameter;
		private AdvancedParameter m_gShadowMapViewProjXfParameter;
		private AdvancedParameter m_gWvpXfParameter;

		private AdvancedParameter m_gTimerParameter;
		private AdvancedParameter m_gGlobalHighlightParameter;
		private AdvancedParameter m_gCMCenterParameter;
		private AdvancedParameter m_gNumberLightsParameter;
		private AdvancedParameter m_gObjectIDParameter;
		private AdvancedParameter m_gClearColorParameter;
		private AdvancedParameter m_gTextureDimsParameter;
		private AdvancedParameter m_gViewportPixelSizeParameter;
		private AdvancedParameter m_gShadowDensityParameter;

		/// <summary>
		/// Fields of the shader's gMaterial structure, written by SetMaterialInternal.
		/// </summary>
		private AdvancedParameter m_gMaterial_TypeParameter;
		private AdvancedParameter m_gMaterial_ColorParameter;
		private AdvancedParameter m_gMaterial_AmbientParameter;
		private AdvancedParameter m_gMaterial_EmissiveParameter;
		private AdvancedParameter m_gMaterial_ReflectionParameter;
		private AdvancedParameter m_gMaterial_Brdf0DegreeParameter;
		private AdvancedParameter m_gMaterial_Brdf90DegreeParameter;
		private AdvancedParameter m_gMaterial_BrdfCurveParameter;
		private AdvancedParameter m_gMaterial_ParallaxFactorParameter;
		private AdvancedParameter m_gMaterial_GlossinessParameter;
		private AdvancedParameter m_gMaterial_SpecularParameter;
		private AdvancedParameter m_gMaterial_TranslucencyParameter;
		private AdvancedParameter m_gMaterial_ClampColorKoefParameter;

		/// <summary>
		/// Cache keyed by the full effective attribute set. When a compile fails and falls back,
		/// the Position effect is stored under the failing key, so one Effect object can sit under
		/// several keys and the compile is not retried.
		/// </summary>
		private readonly Dictionary<AdvancedEffectAttributes, Effect> m_effects = new Dictionary<AdvancedEffectAttributes, Effect>();
		/// <summary>
		/// Cache of pass descriptions. The key packs the attribute set and the pass index, as built
		/// in GetPassDescription.
		/// </summary>
		private readonly Dictionary<long, PassDescription> m_passDescriptionMap = new Dictionary<long, PassDescription>();
		/// <summary>
		/// Owns every wrapper made by the GetParameter overloads, so they are initialized, loaded,
		/// unloaded and disposed together with this wrapper.
		/// </summary>
		private readonly ResourceCollection<AdvancedParameter> m_parametersCollection = new ResourceCollection<AdvancedParameter>();

		/// <summary>
		/// Seven arrays, one per light field, each with one wrapper per slot. The wrapper at index
		/// i addresses gLights[i], and Initialize fills all of them.
		/// </summary>
		private readonly AdvancedParameter[] m_gLights_TypeParameters = new AdvancedParameter[MAX_LIGHTS];
		private readonly AdvancedParameter[] m_gLights_ColorParameters = new AdvancedParameter[MAX_LIGHTS];
		private readonly AdvancedParameter[] m_gLights_PositionParameters = new AdvancedParameter[MAX_LIGHTS];
		private readonly AdvancedParameter[] m_gLights_DirectionParameters = new AdvancedParameter[MAX_LIGHTS];
		private readonly AdvancedParameter[] m_gLights_InnerConeAngleParameters = new AdvancedParameter[MAX_LIGHTS];
		private readonly AdvancedParameter[] m_gLights_OuterConeAngleParameters = new AdvancedParameter[MAX_LIGHTS];
		private readonly AdvancedParameter[] m_gLights_AttenuationParameters = new AdvancedParameter[MAX_LIGHTS];
		#endregion

		/// <summary>
		/// Applied as a mask in SetAttributes, so flags the device cannot support are dropped from
		/// every request. Initialize sets it from GetAvailableAttributes.
		/// </summary>
		public AdvancedEffectAttributes PermittedAttributes { get; set; }
		/// <summary>
		/// ORed in after the permitted mask is applied, so these flags are present in every
		/// effective set, even when they are not permitted.
		/// </summary>
		public AdvancedEffectAttributes ObsessiveAttributes { get; set; }
		/// <summary>
		/// The effective set of the selected variant. Only SetAttributes changes it, and only after
		/// a variant for that set has been obtained.
		/// </summary>
		public AdvancedEffectAttributes CurrentAttributes { get; private set; }

		/// <summary>
		/// Holds no device resources until Initialize runs.
		/// </summary>
		public AdvancedWrapper(string name) : base(name)
		{}

		/// <summary>
		/// Prepares shader and device state for one draw. Scene-wide state is written only on a
		/// scene graph change, and per-object state is written on every call that has an object.
		/// </summary>
		public override void Begin(SceneGraph sceneGraph, DrawingObject drawingObject)
		{
			base.Begin(sceneGraph, drawingObject);

			// Scene-wide values are written only when the scene graph ID differs from the last one
			// recorded and the current variant includes Position. If a new scene first arrives
			// with a variant lacking Position, the ID is not recorded, so the upload happens on a
			// later call that has Position.
			if (m_lastSceneGraphId != sceneGraph.ID && ((CurrentAttributes & AdvancedEffectAttributes.Position) != 0))
			{
				ResetCache();

				// Recording the ID here is what enables the public light and ambient setters for
				// this scene graph.
				m_lastSceneGraphId = sceneGraph.ID;
				// Fixed-function device lighting is switched off. The lights are written into the
				// shader's gLights array by the next call.
				PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Lighting = false;

				SetLightsInternal(sceneGraph);
				SetSamplerStates(sceneGraph);
				// Scene-wide ambient comes from the settings here. SetGlobalAbmientColor can
				// replace it later for the same scene.
				SetGlobalAbmientColorInternal(sceneGraph.Settings.GlobalAmbient);
			}


			// A null object leaves only the scene-wide state in place. Transforms, textures and
			// material from the previous object stay bound.
			if (drawingObject == null) return;

			// The world transform depends on the camera, so the object's final transform is asked
			// for in camera context.
			Float4x4 world = drawingObject.GetWorldSpaceFinalTransform(sceneGraph.Camera);
			Float4x4 view = sceneGraph.Camera.ViewMatrix;
			Float4x4 projection = sceneGraph.Camera.ProjectionMatrix;
			SetTransformation(ref world, ref view, ref projection);

			bool isGrayDrawMode, allmostInvisible;
			// Gray mode replaces every map with nothing and the material color with a fixed gray.
			// The almost-invisible flag caps alpha in SetMaterialInternal.
			Util.DetermineWorkModeOptions(sceneGraph, drawingObject, out isGrayDrawMode, out allmostInvisible);

			// Passing null unbinds the stage, so in gray mode only the flat material color
			// remains.
			SetTexture(isGrayDrawMode ? null : drawingObject.TextureHolder, DIFFUSE_MAP_INDEX);
			SetEnvironmentMap(drawingObject, isGrayDrawMode);
			SetTexture(isGrayDrawMode ? null : drawingObject.ReflectionMapHolder, REFLECTION_MAP_INDEX);
			SetTexture(isGrayDrawMode ? null : drawingObject.BumpMapHolder, BUMP_MAP_INDEX);

			// The scene's SanitaryTransparensy setting is the alpha ceiling used when the object
			// counts as almost invisible.
			SetMaterialInternal(drawingObject, isGrayDrawMode, allmostInvisible, sceneGraph.Settings.SanitaryTransparensy);

			SetAdditionalParameters(sceneGraph, drawingObject);
		}

		/// <summary>
		/// Detailed quality uses an anisotropic min filter with level min(device maximum, 16). For
		/// example, a device maximum of 8 gives 8 and a maximum of 32 gives 16. Any other quality
		/// uses a linear min filter with level 1.
		/// </summary>
		private void SetSamplerStates(SceneGraph sceneGraph)
		{
			Device device = m_graphicsDeviceManager.Direct3D9.Device;
			TextureFilter filter;
			int anisoLevel;

			VisualisationQuality quality = sceneGraph.Settings.VisualisationQuality;
			if (quality == VisualisationQuality.Detailed)
			{
				filter = TextureFilter.Anisotropic;
				anisoLevel = Math.Min(m_graphicsDeviceManager.Direct3D9.MaxAnisotropy, 16);
			}
			else
			{
				filter = TextureFilter.Linear;
				anisoLevel = 1;
			}

			// Stages 0 to 3 hold the object's diffuse, environment, reflection and bump maps: they
			// wrap on U, V and W, use linear mip and mag filters and the chosen min filter. Stage
			// 4, the stencil reflection map, clamps on U and V, has no mip filtering and leaves W
			// and anisotropy untouched.
			for (int i = 0; i < 5; i++)
			{
				if (i < 4)
				{
					device.SetSamplerState(i, SamplerState.AddressU, TextureAddress.Wrap);
					device.SetSamplerState(i, SamplerState.AddressV, TextureAddress.Wrap);
					device.SetSamplerState(i, SamplerState.AddressW, TextureAddress.Wrap);

					device.SetSamplerState(i, SamplerState.MipFilter, TextureFilter.Linear);
					device.SetSamplerState(i, SamplerState.MagFilter, TextureFilter.Linear);
					device.SetSamplerState(i, SamplerState.MinFilter, filter);
					device.SetSamplerState(i, SamplerState.MaxAnisotropy, anisoLevel);
				}
				else
				{
					device.SetSamplerState(i, SamplerState.AddressU, TextureAddress.Clamp);
					device.SetSamplerState(i, SamplerState.AddressV, TextureAddress.Clamp);

					device.SetSamplerState(i, SamplerState.MipFilter, TextureFilter.None);
					device.SetSamplerState(i, SamplerState.MagFilter, TextureFilter.Linear);
					device.SetSamplerState(i, SamplerState.MinFilter, TextureFilter.Linear);
				}
			}
		}

		/// <summary>
		/// Only Chrome and Ceramics materials can get a cube map on stage 1. Other materials, and
		/// gray mode, pass null, which unbinds the stage.
		/// </summary>
		private void SetEnvironmentMap(DrawingObject drawingObject, bool isGrawDrawMode)
		{
			CubeTextureHolder cubeMapHolder = null;
			if (!isGrawDrawMode)
			{
				switch (drawingObject.Material.Type)
				{
					case MaterialType.Chrome:
						// Chrome always gets a cube map. It falls back to the engine's chrome cube
						// when the object has none, its holder has failed, or the current variant
						// lacks EnvironmentMap.
						cubeMapHolder = drawingObject.CubeTextureHolder == null || drawingObject.CubeTextureHolder.IsFailed || ((CurrentAttributes & AdvancedEffectAttributes.EnvironmentMap) == 0) ? PritezaEngine.Instance.TextureManager.ChromeCubeTexture : drawingObject.CubeTextureHolder;
						break;

					case MaterialType.Ceramics:
						// Ceramics uses the object's own cube, possibly null, and only when the
						// variant has EnvironmentMap. Otherwise the stage is unbound.
						if ((CurrentAttributes & AdvancedEffectAttributes.EnvironmentMap) != 0)
						{
							cubeMapHolder = drawingObject.CubeTextureHolder;
						}
						break;
				}
			}
			SetTexture(cubeMapHolder, ENVIRONMENT_MAP_INDEX);
		}

		/// <summary>
		/// Returns the effect for the effective set. For example, a request of Texture|BumpMap on a
		/// device without BumpMap permitted, with ObsessiveAttributes set to Wireframe, becomes
		/// Texture|Wireframe.
		/// </summary>
		public Effect SetAttributes(AdvancedEffectAttributes attributes)
		{
			attributes &= PermittedAttributes;
			attributes |= ObsessiveAttributes;

			// An unchanged effective set returns the current effect with no dictionary lookup or
			// compile.
			if (CurrentAttributes != attributes)
			{
				if (m_effects.ContainsKey(attributes))
				{
					m_currEffect = m_effects[attributes];
				}
				else
				{
					try
					{
						// The macros derived from the effective set select the variant. All
						// variants share m_effectPool.
						m_currEffect = PritezaEngine.Instance.EffectManager.Compile(EFFECT_FILE_NAME, m_effectPool, GetEffectMacros(attributes));
					}
					catch
					{
						Effect defaultEffect;
						// The error is rethrown when the Position variant itself failed or when no
						// Position variant is cached yet. Otherwise the cached Position effect
						// stands in for the failed variant.
						if (attributes == AdvancedEffectAttributes.Position || !m_effects.TryGetValue(AdvancedEffectAttributes.Position, out defaultEffect)) throw;

						m_currEffect = defaultEffect;
					}

					// Both successful compiles and fallbacks are cached, so a failing set is
					// compiled only once.
					m_effects.Add(attributes, m_currEffect);
				}

				// The current set becomes the requested set even when a fallback effect was used.
				CurrentAttributes = attributes;
			}

			return m_currEffect;
		}

		/// <summary>
		/// Writes values not covered by transforms, textures or material. The texture size and
		/// shadow density are sent only for objects with a bump map, and the viewport size and cube
		/// center only when the variant uses them.
		/// </summary>
		private void SetAdditionalParameters(SceneGraph sceneGraph, DrawingObject drawingObject)
		{
			// The engine time and the object ID are converted to float before they reach the
			// shader.
			m_gTimerParameter.SetValue(CurrentAttributes, (float)sceneGraph.LastUpdateTime.TotalEngineTime);

			m_gObjectIDParameter.SetValue(CurrentAttributes, (float)drawingObject.ID);

			if (drawingObject.BumpMapHolder != null)
			{
				// Only objects with a bump map update these two values. Otherwise the last
				// bump-mapped object's values stay set.
				m_gTextureDimsParameter.SetValue(CurrentAttributes, drawingObject.BumpMapHolder.Dimensions);
				m_gShadowDensityParameter.SetValue(CurrentAttributes, sceneGraph.Settings.ShadowsDensity);
			}

			SetClearColor(sceneGraph.Settings.ClearColor);

			// The device viewport is queried only when the current set shares a flag with this
			// parameter's Usage. In Initialize that mask is StencilMirror.
			if ((CurrentAttributes & m_gViewportPixelSizeParameter.Usage) != 0)
			{
				Viewport vp = PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device.Viewport;
				// The shader gets the viewport size in pixels, for example (1920, 1080).
				m_gViewportPixelSizeParameter.SetValue(CurrentAttributes, new Float2(vp.Width, vp.Height));
			}

			if ((CurrentAttributes & m_gCMCenterParameter.Usage) != 0)
			{
				// An object without a cube map sends the origin as the cube center.
				m_gCMCenterParameter.SetValue(CurrentAttributes, drawingObject.CubeTextureHolder == null ? Float3.Zero : drawingObject.CubeTextureHolder.Position);
			}
		}

		/// <summary>
		/// Also called from SetAdditionalParameters for every object with the scene's clear color,
		/// so a value set here lasts only until the next Begin with an object.
		/// </summary>
		public void SetClearColor(Float4 clearColor)
		{
			m_gClearColorParameter.SetValue(CurrentAttributes, clearColor);
		}

		/// <summary>
		/// Builds the color the shader sees and writes all gMaterial fields. Gray mode uses a fixed
		/// gray of 0.7 with alpha 1.
		/// </summary>
		private void SetMaterialInternal(DrawingObject drawingObject, bool isGrayDrawMode, bool allmostInvisible, float allmostInvisibleTransparensy)
		{
			Material material = drawingObject.Material;

			Float4 actualColor = isGrayDrawMode ? new Float4(0.7f, 0.7f, 0.7f, 1f) : material.Color;
			if (allmostInvisible)
			{
				// Alpha can only go down here. For example, alpha 0.9 with a ceiling of 0.3
				// becomes 0.3, while alpha 0.2 stays 0.2.
				actualColor.A = MathF.Min(actualColor.A, allmostInvisibleTransparensy);
			}

			m_gMaterial_TypeParameter.SetValue(CurrentAttributes, (int)material.Type);
			// Ambient is the adjusted color scaled by material.Ambient, so gray mode and the alpha
			// ceiling carry into it.
			m_gMaterial_AmbientParameter.SetValue(CurrentAttributes, actualColor * material.Ambient);
			m_gMaterial_ColorParameter.SetValue(CurrentAttributes, actualColor);
			m_gMaterial_EmissiveParameter.SetValue(CurrentAttributes, material.Emissive);
			m_gMaterial_ReflectionParameter.SetValue(CurrentAttributes, material.Reflection);
			m_gMaterial_Brdf0DegreeParameter.SetValue(CurrentAttributes, material.Brdf0Degree);
			m_gMaterial_Brdf90DegreeParameter.SetValue(CurrentAttributes, material.Brdf90Degree);
			m_gMaterial_BrdfCurveParameter.SetValue(CurrentAttributes, material.BrdfCurve);
			m_gMaterial_ParallaxFactorParameter.SetValue(CurrentAttributes, material.ParallaxFactor);
			m_gMaterial_GlossinessParameter.SetValue(CurrentAttributes, material.Glossiness);
			m_gMaterial_SpecularParameter.SetValue(CurrentAttributes, material.Specular);
			// Translucency is doubled before upload. For example, a material value of 0.25 reaches
			// the shader as 0.5.
			m_gMaterial_TranslucencyParameter.SetValue(CurrentAttributes, material.Translucency * 2);
			m_gMaterial_ClampColorKoefParameter.SetValue(CurrentAttributes, material.ClampColorKoef);
		}

		/// <summary>
		/// Ignored unless this scene graph was the last one begun. A new scene gets its ambient
		/// from settings in Begin.
		/// </summary>
		public override void SetGlobalAbmientColor(SceneGraph sceneGraph, Float4 color4)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				SetGlobalAbmientColorInternal(color4);
			}
		}

		private void SetGlobalAbmientColorInternal(Float4 color4)
		{
			m_gGlobalHighlightParameter.SetValue(CurrentAttributes, color4);
		}

		/// <summary>
		/// An Enabled change repacks every light, because disabling or enabling one light shifts
		/// the slots of all later lights. Other changes update only the fields named by data in the
		/// light's own slot.
		/// </summary>
		private void SetLightInternal(SceneGraph sceneGraph, Light light, LightData data)
		{
			if (data == LightData.Enabled)
			{
				SetLightsInternal(sceneGraph);
			}
			else
			{
				// A light missing from the list gives IndexOf -1. GetActualIndex then runs zero
				// iterations and returns -1, which every slot setter rejects.
				int lightIndex = GetActualIndex(sceneGraph, sceneGraph.Lights.IndexOf(light));

				PointLight pointLight = light as PointLight;
				if (pointLight != null)
				{
					SetPointLightInternal(lightIndex, pointLight, data);
					return;
				}

				DirectionalLight directionalLight = light as DirectionalLight;
				if (directionalLight != null)
				{
					SetDirectionalLightInternal(lightIndex, directionalLight, data);
					return;
				}

				// A light that is none of the three handled types is ignored here.
				SpotLight spotLight = light as SpotLight;
				if (spotLight != null)
				{
					SetSpotLightInternal(lightIndex, spotLight, data);
					return;
				}
			}
		}

		/// <summary>
		/// Packs enabled lights into consecutive slots in list order. Disabled lights take no slot,
		/// and packing stops at MAX_LIGHTS. For example, lights [on, off, on] fill slots 0 and 1
		/// and send a count of 2.
		/// </summary>
		private void SetLightsInternal(SceneGraph sceneGraph)
		{
			m_numberLights = 0;
			foreach (Light light in sceneGraph.Lights)
			{
				// The cap is checked before the Enabled test, so a ninth enabled light and all
				// after it are dropped.
				if (m_numberLights >= MAX_LIGHTS) break;
				if (!light.Enabled) continue;

				PointLight pointLight = light as PointLight;
				if (pointLight != null) SetPointLightInternal(m_numberLights, pointLight, LightData.Whole);
				else
				{
					DirectionalLight directionalLight = light as DirectionalLight;
					if (directionalLight != null) SetDirectionalLightInternal(m_numberLights, directionalLight, LightData.Whole);
					else
					{
						SpotLight spotLight = light as SpotLight;
						if (spotLight != null) SetSpotLightInternal(m_numberLights, spotLight, LightData.Whole);
					}
				}

				// An enabled light of a type not handled above still takes a slot index, and
				// nothing is written to that slot.
				m_numberLights++;
			}

			// The shader loops over this many slots. Values in higher slots from an earlier pack
			// are left as they were.
			m_gNumberLightsParameter.SetValue(CurrentAttributes, m_numberLights);
		}

		/// <summary>
		/// World, view and transposed view are written on every call. The world-view-projection
		/// product is computed only when the current set shares a flag with its Usage.
		/// </summary>
		public void SetTransformation(ref Float4x4 world, ref Float4x4 view, ref Float4x4 projection)
		{
			m_gWorldXfParameter.SetValue(CurrentAttributes, world);
			m_gViewXfParameter.SetValue(CurrentAttributes, view);

			Float4x4 transposedView;
			Float4x4.Transpose(ref view, out transposedView);
			m_gViewTXfParameter.SetValue(CurrentAttributes, transposedView);

			if ((CurrentAttributes & m_gWvpXfParameter.Usage) != 0)
			{
				Float4x4 wv;
				// The product order is world, then view, then projection, matching the row-vector
				// convention SlimDX uses.
				Float4x4.Multiply(ref world, ref view, out wv);
				Float4x4 wvp;
				Float4x4.Multiply(ref wv, ref projection, out wvp);
				m_gWvpXfParameter.SetValue(CurrentAttributes, wvp);
			}
		}

		/// <summary>
		/// Keeps the last texture ID per stage in m_lastTextureId and skips device calls when
		/// nothing changed, with -1 marking an empty stage. For example, binding the same holder
		/// twice in a row makes one device call.
		/// </summary>
		private void SetTexture(BaseTextureHolder mapHolder, int mapIndex)
		{
			if (mapHolder == null)
			{
				// Unbinding an empty stage is skipped, so repeated null calls cost nothing.
				if ((m_lastTextureId[mapIndex] != -1))
				{
					m_graphicsDeviceManager.Direct3D9.Device.SetTexture(mapIndex, null);
					m_lastTextureId[mapIndex] = -1;
				}
			}
			else if (mapHolder.ID != m_lastTextureId[mapIndex])
			{
				while (mapHolder.IsLocked) Util.YieldCpu(); // set only unlocked textures !!!!!!!!

				// The device call happens only after the holder is unlocked, and the stage's
				// cached ID is updated to match.
				m_graphicsDeviceManager.Direct3D9.Device.SetTexture(mapIndex, mapHolder.BaseTexture);
				m_lastTextureId[mapIndex] = mapHolder.ID;
			}
		}

		/// <summary>
		/// Like the other public light setters, this one ignores scene graphs other than the last
		/// one begun.
		/// </summary>
		public override void SetLights(SceneGraph sceneGraph)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				SetLightsInternal(sceneGraph);
			}
		}

		public override void SetLight(SceneGraph sceneGraph, Light light, LightData lightData)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				SetLightInternal(sceneGraph, light, lightData);
			}
		}

		/// <summary>
		/// Converts a scene list index to a packed slot by subtracting the disabled lights up to
		/// and including that index. For example, with lights [on, off, on, on], index 3 gives 3 -
		/// 1 = 2 and index 2 gives 1. Indices past the list end count disabled lights only within
		/// the list.
		/// </summary>
		private static int GetActualIndex(SceneGraph sceneGraph, int index)
		{
			int actualIndex = index;
			for (int i = 0; i < Math.Min(sceneGraph.Lights.Count, index + 1); i++)
			{
				if (!sceneGraph.Lights[i].Enabled) actualIndex--;
			}
			return actualIndex;
		}

		/// <summary>
		/// Out-of-range slots are ignored. Whole writes every point-light field. Otherwise each
		/// flag in data selects one field.
		/// </summary>
		private void SetPointLightInternal(int lightIndex, PointLight light, LightData data)
		{
			if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
			{
				if (data == LightData.Whole)
				{
					SetWholeLight(lightIndex, light);
				}
				else
				{
					if ((data & LightData.Type) == LightData.Type) SetLightTypeInternal(lightIndex, LightType.Point);
					if ((data & LightData.Color) == LightData.Color) SetLightColorInternal(lightIndex, light.Color);
					if ((data & LightData.Position) == LightData.Position) SetLightPositionInternal(lightIndex, light.Position);

					// Any one of the three attenuation flags rewrites all three terms, because
					// they are stored together as one Float3.
					if ((data & LightData.ConstAttenuation) == LightData.ConstAttenuation ||
						(data & LightData.LinearAttenuation) == LightData.LinearAttenuation ||
						(data & LightData.QuadraticAttenuation) == LightData.QuadraticAttenuation)
					{
						SetLightAttenuationInternal(lightIndex, light.ConstAttenuation, light.LinearAttenuation, light.QuadraticAttenuation);
					}
				}
			}
		}

		/// <summary>
		/// Writes type, color, position and attenuation for a point light. Direction and cone
		/// fields of the slot are left untouched.
		/// </summary>
		private void SetWholeLight(int lightIndex, PointLight light)
		{
			SetLightTypeInternal(lightIndex, LightType.Point);
			SetLightColorInternal(lightIndex, light.Color);
			SetLightPositionInternal(lightIndex, light.Position);
			SetLightAttenuationInternal(lightIndex, light.ConstAttenuation, light.LinearAttenuation, light.QuadraticAttenuation);
		}

		/// <summary>
		/// Same flag handling as the point light, plus direction and the two cone angles.
		/// </summary>
		private void SetSpotLightInternal(int lightIndex, SpotLight light, LightData data)
		{
			if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
			{
				if (data == LightData.Whole)
				{
					SetWholeSpotLight(lightIndex, light);
				}
				else
				{
					if ((data & LightData.Type) == LightData.Type) SetLightTypeInternal(lightIndex, LightType.Spot);

					if ((data & LightData.Color) == LightData.Color) SetLightColorInternal(lightIndex, light.Color);
					if ((data & LightData.Position) == LightData.Position) SetLightPositionInternal(lightIndex, light.Position);
					if ((data & LightData.Direction) == LightData.Direction) SetLightDirectionInternal(lightIndex, light.Direction);

					if ((data & LightData.ConstAttenuation) == LightData.ConstAttenuation ||
						(data & LightData.LinearAttenuation) == LightData.LinearAttenuation ||
						(data & LightData.QuadraticAttenuation) == LightData.QuadraticAttenuation)
					{
						SetLightAttenuationInternal(lightIndex, light.ConstAttenuation, light.LinearAttenuation, light.QuadraticAttenuation);
					}

					if ((data & LightData.InnerConeAngle) == LightData.InnerConeAngle) SetLightInnerConeAngleInternal(lightIndex, light.InnerConeAngle);
					if ((data & LightData.OuterConeAngle) == LightData.OuterConeAngle) SetLightOuterConeAngleInternal(lightIndex, light.OuterConeAngle);
				}
			}
		}

		/// <summary>
		/// Writes all seven light fields for a spot light.
		/// </summary>
		private void SetWholeSpotLight(int lightIndex, SpotLight light)
		{
			SetLightTypeInternal(lightIndex, LightType.Spot);

			SetLightPositionInternal(lightIndex, light.Position);
			SetLightColorInternal(lightIndex, light.Color);
			SetLightPositionInternal(lightIndex, light.Position);
			SetLightDirectionInternal(lightIndex, light.Direction);
			SetLightAttenuationInternal(lightIndex, light.ConstAttenuation, light.LinearAttenuation, light.QuadraticAttenuation);
			SetLightInnerConeAngleInternal(lightIndex, light.InnerConeAngle);
			SetLightOuterConeAngleInternal(lightIndex, light.OuterConeAngle);
		}

		/// <summary>
		/// Directional lights use only type, color and direction. Position, attenuation and cone
		/// flags are ignored, and the slot keeps earlier values for those fields.
		/// </summary>
		private void SetDirectionalLightInternal(int lightIndex, DirectionalLight light, LightData data)
		{
			if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
			{
				if (data == LightData.Whole)
				{
					SetWholeDirectionalLight(lightIndex, light);
				}
				else
				{
					if ((data & LightData.Type) == LightData.Type) SetLightTypeInternal(lightIndex, LightType.Directional);
					if ((data & LightData.Color) == LightData.Color) SetLightColorInternal(lightIndex, light.Color);
					if ((data & LightData.Direction) == LightData.Direction) SetLightDirectionInternal(lightIndex, light.Direction);
				}
			}
		}

		private void SetWholeDirectionalLight(int lightIndex, DirectionalLight light)
		{
			SetLightTypeInternal(lightIndex, LightType.Directional);
			SetLightColorInternal(lightIndex, light.Color);
			SetLightDirectionInternal(lightIndex, light.Direction);
		}

		/// <summary>
		/// li is a scene list index. It is converted to a packed slot and dropped when it falls
		/// outside 0 to 7.
		/// </summary>
		public void SetLightType(SceneGraph sceneGraph, int li, LightType type)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				int lightIndex = GetActualIndex(sceneGraph, li);
				if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
				{
					SetLightTypeInternal(lightIndex, type);
				}
			}
		}

		private void SetLightTypeInternal(int li, LightType type)
		{
			m_gLights_TypeParameters[li].SetValue(CurrentAttributes, (int)type);
		}

		/// <summary>
		/// When the index maps to a valid slot, all lights are repacked from the scene's current
		/// Enabled flags, because one change shifts the slots of later lights.
		/// </summary>
		public void SetLightEnabled(SceneGraph sceneGraph, int li, bool enabled)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				int lightIndex = GetActualIndex(sceneGraph, li);
				if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
				{
					SetLightEnableInternal(sceneGraph);
				}
			}
		}

		private void SetLightEnableInternal(SceneGraph sceneGraph)
		{
			// A full repack also rewrites gNumberLights.
			SetLightsInternal(sceneGraph);
		}

		public void SetLightColor(SceneGraph sceneGraph, int li, Float4 color)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				int lightIndex = GetActualIndex(sceneGraph, li);
				if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
				{
					SetLightColorInternal(lightIndex, color);
				}
			}
		}

		private void SetLightColorInternal(int li, Float4 color)
		{
			m_gLights_ColorParameters[li].SetValue(CurrentAttributes, color);
		}

		public void SetLightPosition(SceneGraph sceneGraph, int li, Float3 position)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				int lightIndex = GetActualIndex(sceneGraph, li);
				if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
				{
					SetLightPositionInternal(lightIndex, position);
				}
			}
		}

		private void SetLightPositionInternal(int li, Float3 position)
		{
			// Position is widened to Float4 before upload.
			m_gLights_PositionParameters[li].SetValue(CurrentAttributes, position.ToFloat4());
		}

		public void SetLightDirection(SceneGraph sceneGraph, int li, Float3 direction)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				int lightIndex = GetActualIndex(sceneGraph, li);
				if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
				{
					SetLightDirectionInternal(lightIndex, direction);
				}
			}
		}

		private void SetLightDirectionInternal(int li, Float3 direction)
		{
			// Direction is also widened to Float4 before upload.
			m_gLights_DirectionParameters[li].SetValue(CurrentAttributes, direction.ToFloat4());
		}

		public void SetLightAttenuation(SceneGraph sceneGraph, int li, float constAttenuation, float linearAttenuation, float quadraticAttenuation)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				int lightIndex = GetActualIndex(sceneGraph, li);
				if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
				{
					SetLightAttenuationInternal(lightIndex, constAttenuation, linearAttenuation, quadraticAttenuation);
				}
			}
		}

		private void SetLightAttenuationInternal(int li, float constAttenuation, float linearAttenuation, float quadraticAttenuation)
		{
			// Packed as (constant, linear, quadratic), in that order.
			m_gLights_AttenuationParameters[li].SetValue(CurrentAttributes, new Float3(constAttenuation, linearAttenuation, quadraticAttenuation));
		}

		public void SetLightInnerConeAngle(SceneGraph sceneGraph, int li, float innerConeAngle)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				int lightIndex = GetActualIndex(sceneGraph, li);
				if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
				{
					SetLightInnerConeAngleInternal(lightIndex, innerConeAngle);
				}
			}
		}

		private void SetLightInnerConeAngleInternal(int li, float innerConeAngle)
		{
			// The shader gets the cosine of half the full cone angle, in radians. For example, an
			// inner angle of π/2 is stored as cos(π/4), about 0.707.
			m_gLights_InnerConeAngleParameters[li].SetValue(CurrentAttributes, (float)Math.Cos(innerConeAngle / 2));
		}

		public void SetLightOuterConeAngle(SceneGraph sceneGraph, int li, float outerConeAngle)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
			{
				int lightIndex = GetActualIndex(sceneGraph, li);
				if (lightIndex >= 0 && lightIndex < MAX_LIGHTS)
				{
					SetLightOuterConeAngleInternal(lightIndex, outerConeAngle);
				}
			}
		}

		private void SetLightOuterConeAngleInternal(int li, float outerConeAngle)
		{
			// Same conversion as the inner angle. For example, an outer angle of π is stored as
			// cos(π/2) = 0.
			m_gLights_OuterConeAngleParameters[li].SetValue(CurrentAttributes, (float)Math.Cos(outerConeAngle / 2));
		}

		public void SetShadowMapTransformation(SceneGraph sceneGraph, Float4x4 shadowViewProjection)
		{
			// Written only through the current set. Its mask in Initialize is MakeShadowMap.
			m_gShadowMapViewProjXfParameter.SetValue(CurrentAttributes, shadowViewProjection);
		}

		public void SetStencilReflectionMap(Texture stencilReflectionMap)
		{
			// Bound straight to stage 4, bypassing the per-stage ID cache used by SetTexture.
			m_graphicsDeviceManager.Direct3D9.Device.SetTexture(STENCIL_REFLECTION_MAP_INDEX, stencilReflectionMap);
		}

		/// <summary>
		/// The order matters. GetParameter binds to m_currEffect, so the Position variant must be
		/// compiled before any wrapper is created, and the collection is initialized only after
		/// every wrapper has been added.
		/// </summary>
		public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
		{
			base.Initialize(graphicsDeviceManager);

			m_graphicsDeviceManager = graphicsDeviceManager;
			m_effectPool = new EffectPool();

			PermittedAttributes = GetAvailableAttributes();
			// No fallback exists yet, so a failure to compile the Position variant propagates out
			// of Initialize.
			SetAttributes(AdvancedEffectAttributes.Position);

			// Each wrapper gets its shader name and the mask of attribute flags it is tied to.
			m_gWorldXfParameter = GetParameter("gWorldXf", AdvancedEffectAttributes.Position | AdvancedEffectAttributes.MakeShadowMap | AdvancedEffectAttributes.GBufferPositionObjIDNormalMap | AdvancedEffectAttributes.GBufferPositionObjIDMap | AdvancedEffectAttributes.GBufferNormalMap);
			m_gViewXfParameter = GetParameter("gViewXf", AdvancedEffectAttributes.Normal);
			m_gViewTXfParameter = GetParameter("gViewTXf", AdvancedEffectAttributes.Normal);
			m_gShadowMapViewProjXfParameter = GetParameter("gShadowViewProjXf", AdvancedEffectAttributes.MakeShadowMap);
			m_gWvpXfParameter = GetParameter("gWvpXf", AdvancedEffectAttributes.Position | AdvancedEffectAttributes.StencilMirror | AdvancedEffectAttributes.GBufferPositionObjIDNormalMap | AdvancedEffectAttributes.GBufferPositionObjIDMap | AdvancedEffectAttributes.GBufferNormalMap);
			m_gTimerParameter = GetParameter("gTimer", AdvancedEffectAttributes.Unknown);
			m_gGlobalHighlightParameter = GetParameter("gGlobalHighlight", AdvancedEffectAttributes.Position);
			m_gCMCenterParameter = GetParameter("gCMCenter", AdvancedEffectAttributes.EnvironmentMap);
			m_gNumberLightsParameter = GetParameter("gNumberLights", AdvancedEffectAttributes.Position);
			m_gObjectIDParameter = GetParameter("gObjectID", AdvancedEffectAttributes.GBufferPositionObjIDNormalMap | AdvancedEffectAttributes.GBufferNormalMap);
			m_gClearColorParameter = GetParameter("gClearColor", AdvancedEffectAttributes.StencilMirror | AdvancedEffectAttributes.MakeShadowMap);
			m_gViewportPixelSizeParameter = GetParameter("gViewportPixelSize", AdvancedEffectAttributes.StencilMirror);
			m_gTextureDimsParameter = GetParameter("g_vTextureDims", AdvancedEffectAttributes.BumpMap);
			m_gShadowDensityParameter = GetParameter("gShadowDensity", AdvancedEffectAttributes.BumpMap);

			#region Material parameters

			// This overload addresses Type as a field of the gMaterial structure. The other
			// material wrappers follow the same pattern.
			m_gMaterial_TypeParameter = GetParameter("Type", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_ColorParameter = GetParameter("Color", "gMaterial", AdvancedEffectAttributes.Position | AdvancedEffectAttributes.MakeShadowMap | AdvancedEffectAttributes.GBufferPositionObjIDNormalMap | AdvancedEffectAttributes.GBufferPositionObjIDMap | AdvancedEffectAttributes.GBufferNormalMap);
			m_gMaterial_AmbientParameter = GetParameter("Ambient", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_EmissiveParameter = GetParameter("Emissive", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_ReflectionParameter = GetParameter("Reflection", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_Brdf0DegreeParameter = GetParameter("Brdf0Degree", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_Brdf90DegreeParameter = GetParameter("Brdf90Degree", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_BrdfCurveParameter = GetParameter("BrdfCurve", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_ParallaxFactorParameter = GetParameter("ParallaxFactor", "gMaterial", AdvancedEffectAttributes.BumpMap);
			m_gMaterial_GlossinessParameter = GetParameter("Glossiness", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_SpecularParameter = GetParameter("Specular", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_TranslucencyParameter = GetParameter("Translucency", "gMaterial", AdvancedEffectAttributes.Position);
			m_gMaterial_ClampColorKoefParameter = GetParameter("ClampColorKoef", "gMaterial", AdvancedEffectAttributes.Position);

			#endregion

			#region Lights parameters

			// Every light field uses the Position mask. The element index i picks gLights[i].
			const AdvancedEffectAttributes sharedSignificantAttributesForLights = AdvancedEffectAttributes.Position;
			for (int i = 0; i < MAX_LIGHTS; i++)
			{
				m_gLights_TypeParameters[i] = GetParameter("Type", "gLights", i, sharedSignificantAttributesForLights);
				m_gLights_ColorParameters[i] = GetParameter("Color", "gLights", i, sharedSignificantAttributesForLights);
				m_gLights_PositionParameters[i] = GetParameter("Position", "gLights", i, sharedSignificantAttributesForLights);
				m_gLights_DirectionParameters[i] = GetParameter("Direction", "gLights", i, sharedSignificantAttributesForLights);
				m_gLights_InnerConeAngleParameters[i] = GetParameter("CosInnerConeAngle", "gLights", i, sharedSignificantAttributesForLights);
				m_gLights_OuterConeAngleParameters[i] = GetParameter("CosOuterConeAngle", "gLights", i, sharedSignificantAttributesForLights);
				m_gLights_AttenuationParameters[i] = GetParameter("Attenuation", "gLights", i, sharedSignificantAttributesForLights);
			}

			#endregion

			// Starts the collection once it holds all scalar, material and light wrappers.
			m_parametersCollection.Initialize(graphicsDeviceManager);
		}

		/// <summary>
		/// Starts from a base set every device gets and adds flags by capability. For example, a
		/// device that executes only 1024 pixel shader instructions gets no BumpMap.
		/// </summary>
		private AdvancedEffectAttributes GetAvailableAttributes()
		{
			const AdvancedEffectAttributes sharedAttributes = AdvancedEffectAttributes.Position | AdvancedEffectAttributes.Normal | AdvancedEffectAttributes.Texture | AdvancedEffectAttributes.ReflectionMap | AdvancedEffectAttributes.GBufferNormalMap | AdvancedEffectAttributes.AlphaChannel | AdvancedEffectAttributes.Normals | AdvancedEffectAttributes.Wireframe | AdvancedEffectAttributes.TransparencyVolume;
			AdvancedEffectAttributes availableAttributes = sharedAttributes;

			if (PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.MaxPShaderInstructionsExecuted >= 2048) availableAttributes |= AdvancedEffectAttributes.BumpMap;
			if (PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.StencilAvailable) availableAttributes |= AdvancedEffectAttributes.StencilMirror;
			if (PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.FlotingPointCubeMapAvailable) availableAttributes |= AdvancedEffectAttributes.EnvironmentMap;
			// Shadow-map creation and the two position G-buffer flags all depend on floating-point
			// MRT support.
			if (PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.FlotingPointMrtAvailable) availableAttributes |= AdvancedEffectAttributes.MakeShadowMap | AdvancedEffectAttributes.GBufferPositionObjIDNormalMap | AdvancedEffectAttributes.GBufferPositionObjIDMap;

			return availableAttributes;
		}

		/// <summary>
		/// Resets every cached variant, reselects Position and sets its technique to "Main". Other
		/// variants do not get their technique set here.
		/// </summary>
		public override void OnLoadContent()
		{
			base.OnLoadContent();

			foreach (Effect effect in m_effects.Values) effect.OnResetDevice();
			// If Position is already current, this returns the current effect unchanged.
			SetAttributes(AdvancedEffectAttributes.Position);

			m_currEffect.Technique = m_currEffect.GetTechnique("Main");

			m_parametersCollection.OnLoadContent();
		}

		public override void OnUnloadContent()
		{
			base.OnUnloadContent();

			// Every cached effect is told the device was lost before the parameter collection
			// unloads.
			foreach (Effect effect in m_effects.Values) effect.OnLostDevice();

			m_parametersCollection.OnUnloadContent();
		}

		/// <summary>
		/// The three overloads bind a wrapper to the current effect and register it in the
		/// collection, which then owns its lifetime. This one addresses a top-level parameter, the
		/// next a structure field, and the last a field of an array element.
		/// </summary>
		private AdvancedParameter GetParameter(string parameterName, AdvancedEffectAttributes attributes)
		{
			AdvancedParameter parameter = new AdvancedParameter(m_currEffect, parameterName, attributes);
			m_parametersCollection.Add(parameter);
			return parameter;
		}

		private AdvancedParameter GetParameter(string parameterName, string structureName, AdvancedEffectAttributes attributes)
		{
			AdvancedParameter parameter = new AdvancedParameter(m_currEffect, parameterName, structureName, attributes);
			m_parametersCollection.Add(parameter);
			return parameter;
		}

		private AdvancedParameter GetParameter(string parameterName, string structureName, int elementIndex, AdvancedEffectAttributes attributes)
		{
			AdvancedParameter parameter = new AdvancedParameter(m_currEffect, parameterName, structureName, elementIndex, attributes);
			m_parametersCollection.Add(parameter);
			return parameter;
		}

		/// <summary>
		/// Adds one macro with an empty definition for each set flag, in a fixed order. For
		/// example, Position|Texture|Wireframe yields the position, texture and wireframe macros,
		/// in that order. Flags without a mapping, such as Unknown, add nothing.
		/// </summary>
		private static SlimDX.Direct3D9.Macro[] GetEffectMacros(AdvancedEffectAttributes attributes)
		{
			List<SlimDX.Direct3D9.Macro> macros = new List<SlimDX.Direct3D9.Macro>();

			if ((attributes & AdvancedEffectAttributes.Position) == AdvancedEffectAttributes.Position) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_POSITION, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.Normal) == AdvancedEffectAttributes.Normal) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_NORMAL, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.Texture) == AdvancedEffectAttributes.Texture) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_TEXTURE, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.EnvironmentMap) == AdvancedEffectAttributes.EnvironmentMap) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_ENVIRONMENT_MAP, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.StencilMirror) == AdvancedEffectAttributes.StencilMirror) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_STENCIL_MIRROR, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.ReflectionMap) == AdvancedEffectAttributes.ReflectionMap) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_REFLECTION_MAP, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.BumpMap) == AdvancedEffectAttributes.BumpMap) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_BUMP_MAP, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.MakeShadowMap) == AdvancedEffectAttributes.MakeShadowMap) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_MAKE_SHADOW_MAP, Definition = String.Empty });

			if ((attributes & AdvancedEffectAttributes.GBufferPositionObjIDNormalMap) == AdvancedEffectAttributes.GBufferPositionObjIDNormalMap) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_GBUFFER_POSITION_OBJID_NORMAL_MAP, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.GBufferPositionObjIDMap) == AdvancedEffectAttributes.GBufferPositionObjIDMap) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_GBUFFER_POSITION_OBJID_MAP, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.GBufferNormalMap) == AdvancedEffectAttributes.GBufferNormalMap) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_GBUFFER_NORMAL_MAP, Definition = String.Empty });

			if ((attributes & AdvancedEffectAttributes.AlphaChannel) == AdvancedEffectAttributes.AlphaChannel) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_ALPHACHANNEL, Definition = String.Empty }); 
			if ((attributes & AdvancedEffectAttributes.Normals) == AdvancedEffectAttributes.Normals) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_NORMALS, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.Wireframe) == AdvancedEffectAttributes.Wireframe) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_WIREFRAME, Definition = String.Empty });
			if ((attributes & AdvancedEffectAttributes.TransparencyVolume) == AdvancedEffectAttributes.TransparencyVolume) macros.Add(new SlimDX.Direct3D9.Macro { Name = EFFECT_ATTRIBUTE_TRASPARENCY_VOLUME, Definition = String.Empty }); 

			return macros.ToArray();
		}

		public override void Dispose()
		{
			// Disposes the base state, then the pool, every cached effect and finally the
			// parameter wrappers. The effect cache is emptied afterwards.
			base.Dispose();

			m_effectPool.Dispose();

			foreach (Effect effect in m_effects.Values) effect.Dispose();
			m_effects.Clear();

			m_parametersCollection.Dispose();
		}

		public void SetObjectID(int id)
		{
			// Writes the same parameter that SetAdditionalParameters fills from drawingObject.ID,
			// so the next Begin with an object overwrites it.
			m_gObjectIDParameter.SetValue(CurrentAttributes, (float)id);
		}

		/// <summary>
		/// Pass descriptions are cached per attribute set and pass index. The attribute set fills
		/// the upper 32 bits of the key and the pass index the lower 32 bits, so each pair has
		/// its own key.
		/// </summary>
		public PassDescription GetPassDescription(int passIndex)
		{
			PassDescription result;

			// The attribute set is cast to int before the 32-bit shift.
			long attributes = (long)(int)CurrentAttributes << 32;
			// The pass index goes through uint so a negative value cannot sign-extend into the
			// upper half. For example, set 0x5 with pass 2 gives the key 0x0000000500000002.
			attributes |= (uint)passIndex;

			if (!m_passDescriptionMap.TryGetValue(attributes, out result))
			{
				// The pass handle is disposed right after its description is read. Only the
				// description is cached.
				using (EffectHandle passHandle = m_currEffect.GetPass(m_currEffect.Technique, passIndex))
				{
					result = m_currEffect.GetPassDescription(passHandle);
					m_passDescriptionMap.Add(attributes, result);
				}
			}

			return result;
		}
	}
}
