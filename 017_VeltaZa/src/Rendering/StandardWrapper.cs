/*
 * Fixed-function Direct3D 9 version of the effect wrapper. OnLoadContent fetches the device
 * manager and sets specular, blend and sampler state, and it must run before Begin, which uses
 * that manager. Begin sends scene-wide state (lighting on, shaders reset, lights, global ambient)
 * only when the scene graph ID differs from the cached one. It then sets the world transform,
 * texture and material for each object. The public Set* overrides act only for the scene graph
 * bound by the last Begin. Light updates put each scene light in the device slot of its list index
 * and change only the selected fields, rewriting the whole light when a partial update fails.
 */
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;
using VeltaZa.Mediate;
using VeltaZa.Scene;
using VeltaZa.Tools;
using GalmeRel;
using Device=SlimDX.Direct3D9.Device;
using Light=SlimDX.Direct3D9.Light;
using SceneLight=VeltaZa.Scene.Light;
using Material=VeltaZa.Scene.Material;

namespace VeltaZa.Rendering
{
	public class StandardWrapper : EffectWrapper
	{
		/// <summary>
		/// Null until OnLoadContent assigns it, and Begin dereferences it.
		/// </summary>
		private Direct3D9Manager m_d3D9Manager;
		private Device m_device;
		/// <summary>
		/// Number of device light slots in use; scene lights at a list index at or above this are
		/// ignored.
		/// </summary>
		private readonly int m_maxLights;

		public StandardWrapper()
			: base("FFP")
		{
			// The device is read here only to query light capabilities; OnLoadContent assigns it
			// again from the manager.
			m_device = PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device;
			m_maxLights = m_device.Capabilities.MaxActiveLights;

			// 0 lights crash
			if (m_maxLights < 1)
				m_maxLights = 8;
		}

		public override void Begin(SceneGraph sceneGraph, DrawingObject drawingObject)
		{
			base.Begin(sceneGraph, drawingObject);

			// Scene-wide state is sent once per change of scene graph: drawing three objects of
			// the same graph in a row sends the lights only before the first.
			if (m_lastSceneGraphId != sceneGraph.ID)
			{
				// ResetCache must come before the ID is stored, because it sets the cached ID back
				// to -1.
				ResetCache();
				m_lastSceneGraphId = sceneGraph.ID;

				m_d3D9Manager.Lighting = true;

				m_d3D9Manager.ResetShaders();

				SetLightsInternal(sceneGraph);
				SetGlobalAbmientColorInternal(sceneGraph.Settings.GlobalAmbient);
			}

			// With a null object only the scene-wide state is applied.
			if (drawingObject != null)
			{
				SetTransformation(drawingObject.GetWorldSpaceFinalTransform(sceneGraph.Camera));

				bool isTexturedWork;
				bool isAllmostInvisible;
				Util.DetermineWorkModeOptions(sceneGraph, drawingObject, out isTexturedWork, out isAllmostInvisible);

				// In textured work mode the object's texture is unbound rather than bound. The
				// same flag is passed to the material builder as its gray-draw mode.
				SetTextureInternal(isTexturedWork ? null : drawingObject.TextureHolder);
				SetMaterialInternal(sceneGraph, drawingObject, isTexturedWork, isAllmostInvisible);
			}
		}

		/// <summary>
		/// Has no effect unless this scene graph is the one bound by the last Begin.
		/// </summary>
		public override void SetTexture(SceneGraph sceneGraph, Texture2DHolder holder)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
				SetTextureInternal(holder);
		}

		/// <summary>
		/// Sets all three fixed-function transforms. Unlike the overridden setters, it does not
		/// check the scene graph ID.
		/// </summary>
		public void SetTransformation(Float4x4 world, Float4x4 view, Float4x4 projection)
		{
			SetTransformation(world);
			m_device.SetTransform(TransformState.View, view.ToSlimDXMatrix());
			m_device.SetTransform(TransformState.Projection, projection.ToSlimDXMatrix());
		}

		private void SetTransformation(Float4x4 world)
		{
			m_device.SetTransform(TransformState.World, world.ToSlimDXMatrix());
		}

		private void SetMaterialInternal(SceneGraph sceneGraph,
			DrawingObject drawingObject, bool isGrayDrawMode, bool allmostInvisible)
		{
			// The device material is built from the object's material and texture, the gray and
			// near-invisible flags, and the scene's transparency setting.
			m_device.Material = Material.ToSlimDxMaterial(drawingObject.Material,
				drawingObject.TextureHolder, isGrayDrawMode, allmostInvisible,
				sceneGraph.Settings.SanitaryTransparensy);
		}

		/// <summary>
		/// Cache for stage 0: null unbinds only if a texture was recorded, and a holder is bound
		/// only when its ID differs from the cached one. After ResetCache the -2 marker lets the
		/// next call through either branch.
		/// </summary>
		private void SetTextureInternal(Texture2DHolder holder)
		{
			if (holder == null)
			{
				if (m_lastTextureId[0] != -1)
				{
					m_device.SetTexture(0, null);
					m_lastTextureId[0] = -1;
				}
            }
			else if (holder.ID != m_lastTextureId[0])
			{
				m_device.SetTexture(0, holder.Texture);
				m_lastTextureId[0] = holder.ID;
			}
		}

		public void SetCubeMap(CubeTextureHolder holder)
		{
		}

		public override void SetGlobalAbmientColor(SceneGraph sceneGraph, Float4 color4)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
				SetGlobalAbmientColorInternal(color4);
		}

		public override void SetLights(SceneGraph sceneGraph)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
				SetLightsInternal(sceneGraph);
		}

		private void SetLightsInternal(SceneGraph sceneGraph)
		{
			// Every slot below m_maxLights is written. With 3 scene lights and 8 slots, slots 0-2
			// get full light data and 3-7 are disabled, so slots used by a previous scene graph do
			// not stay lit.
			int lc = sceneGraph.Lights.Count;

			for (int i = 0; i < m_maxLights; i++)
			{
				if (i < lc)
					SetLightInternal(sceneGraph, sceneGraph.Lights[i], LightData.Whole);
				else
					SetLightEnabledInternal(i, false);
			}
		}

		private void SetGlobalAbmientColorInternal(Float4 globalAmbient)
		{
			// The device ambient render state takes a packed ARGB integer.
			m_d3D9Manager.Ambient = globalAmbient.ToArgb(false);
		}

		public override void SetLight(SceneGraph sceneGraph, SceneLight light, LightData lightData)
		{
			if (m_lastSceneGraphId == sceneGraph.ID)
				SetLightInternal(sceneGraph, light, lightData);
		}

		/// <summary>
		/// Dispatches on the runtime type; a light of any other type is ignored without error.
		/// </summary>
		private void SetLightInternal(SceneGraph sceneGraph, SceneLight light, LightData lightData)
		{
			PointLight pointLight = light as PointLight;

			if (pointLight != null)
			{
				SetPointLight(sceneGraph, pointLight, lightData);
				return;
			}

			DirectionalLight directionalLight = light as DirectionalLight;

			if (directionalLight != null)
			{
				SetDirectionalLight(sceneGraph, directionalLight, lightData);
				return;
			}

			SpotLight spotLight = light as SpotLight;

			if (spotLight != null)
				SetSpotLight(sceneGraph, spotLight, lightData);
		}

		private void SetPointLight(SceneGraph sceneGraph, PointLight pointLight, LightData data)
		{
			// The device slot is the light's position in the scene list, so reordering the list
			// moves lights between slots. Lights missing from the list, or at or beyond
			// m_maxLights, are skipped.
			int li = sceneGraph.Lights.IndexOf(pointLight);
			if (li >= 0 && li < m_maxLights)
			{
				// Whole rewrites every field. Otherwise each flag present in data updates one
				// field by read-modify-write, and a failed update falls back to rewriting the
				// whole light.
				if (data == LightData.Whole)
				{
					SetWholePointLight(pointLight, li);
					return;
				}

				// (data & X) == X holds only when every bit of X is set in data.
				if (((data & LightData.Type) == LightData.Type) &&
					!SetLightTypeInternal(li, LightType.Point)) SetWholePointLight(pointLight, li);
				if (((data & LightData.Enabled) == LightData.Enabled) &&
					!SetLightEnabledInternal(li, pointLight.Enabled)) SetWholePointLight(pointLight, li);
				if (((data & LightData.Color) == LightData.Color) && !SetLightDiffuseInternal(li, pointLight.Color))
					SetWholePointLight(pointLight, li);
				if (((data & LightData.Position) == LightData.Position) &&
					!SetLightPositionInternal(li, pointLight.Position)) SetWholePointLight(pointLight, li);
				if (((data & LightData.ConstAttenuation) == LightData.ConstAttenuation) &&
					!SetLightConstAttenuationInternal(li, pointLight.ConstAttenuation)) SetWholePointLight(pointLight, li);
				if (((data & LightData.LinearAttenuation) == LightData.LinearAttenuation) &&
					!SetLightLinearAttenuationInternal(li, pointLight.LinearAttenuation)) SetWholePointLight(pointLight, li);
				if (((data & LightData.QuadraticAttenuation) == LightData.QuadraticAttenuation) &&
					!SetLightQuadraticAttenuationInternal(li, pointLight.QuadraticAttenuation)) SetWholePointLight(pointLight, li);
			}
		}

		private void SetWholePointLight(PointLight pointLight, int index)
        {
            // One color feeds the ambient, diffuse and specular terms. The very large Range means
            // falloff with distance comes from the three attenuation terms.
            var light = new Light();
            light.Type = LightType.Point;
            light.Ambient = pointLight.Color.ToSlimDXColor4();
            light.Diffuse = pointLight.Color.ToSlimDXColor4();
            light.Specular = pointLight.Color.ToSlimDXColor4();
            light.Position = pointLight.Position.ToSlimDXVector3();
            light.Range = 10000000;
            light.Attenuation0 = pointLight.ConstAttenuation;
            light.Attenuation1 = pointLight.LinearAttenuation;
            light.Attenuation2 = pointLight.QuadraticAttenuation;

			m_device.SetLight(index, light);
			m_device.EnableLight(index, pointLight.Enabled);
		}

		/// <summary>
		/// Same slot mapping and partial-update scheme as point lights, with direction and the cone
		/// angles added.
		/// </summary>
		private void SetSpotLight(SceneGraph sceneGraph, SpotLight spotLight, LightData data)
		{
			int li = sceneGraph.Lights.IndexOf(spotLight);
			if (li >= 0 && li < m_maxLights)
			{
				if (data == LightData.Whole)
				{
					SetWholeSpotLight(spotLight, li);
					return;
				}

				if (((data & LightData.Type) == LightData.Type) &&
					!SetLightTypeInternal(li, LightType.Spot)) SetWholeSpotLight(spotLight, li);
				if (((data & LightData.Enabled) == LightData.Enabled) &&
					!SetLightEnabledInternal(li, spotLight.Enabled)) SetWholeSpotLight(spotLight, li);
				if (((data & LightData.Color) == LightData.Color) && !SetLightDiffuseInternal(li, spotLight.Color))
					SetWholeSpotLight(spotLight, li);
				if (((data & LightData.Position) == LightData.Position) && SetLightPositionInternal(li, spotLight.Position))
					SetWholeSpotLight(spotLight, li);
				if (((data & LightData.Direction) == LightData.Direction) &&
					!SetLightDirectionInternal(li, spotLight.Direction)) SetWholeSpotLight(spotLight, li);
				if (((data & LightData.ConstAttenuation) == LightData.ConstAttenuation) &&
					!SetLightConstAttenuationInternal(li, spotLight.ConstAttenuation)) SetWholeSpotLight(spotLight, li);
				if (((data & LightData.LinearAttenuation) == LightData.LinearAttenuation) &&
					!SetLightLinearAttenuationInternal(li, spotLight.LinearAttenuation)) SetWholeSpotLight(spotLight, li);
				if (((data & LightData.QuadraticAttenuation) == LightData.QuadraticAttenuation) &&
					!SetLightQuadraticAttenuationInternal(li, spotLight.QuadraticAttenuation)) SetWholeSpotLight(spotLight, li);
				if (((data & LightData.InnerConeAngle) == LightData.InnerConeAngle) &&
					!SetLightInnerConeAngleInternal(li, spotLight.InnerConeAngle)) SetWholeSpotLight(spotLight, li);
				if (((data & LightData.OuterConeAngle) == LightData.OuterConeAngle) &&
					!SetLightOuterConeAngleInternal(li, spotLight.OuterConeAngle)) SetWholeSpotLight(spotLight, li);
			}
		}

		private void SetWholeSpotLight(SpotLight spotLight, int index)
        {
            // Theta and Phi take the inner and outer cone angles directly, and Falloff 1.0 makes
            // intensity fall off evenly between the two cones.
            var light = new Light();
            light.Type = LightType.Spot;
            light.Ambient = spotLight.Color.ToSlimDXColor4();
            light.Diffuse = spotLight.Color.ToSlimDXColor4();
            light.Specular = spotLight.Color.ToSlimDXColor4();
            light.Position = spotLight.Position.ToSlimDXVector3();
            light.Direction = spotLight.Direction.ToSlimDXVector3();
            light.Range = 10000000;
            light.Falloff = 1.0f;
            light.Attenuation0 = spotLight.ConstAttenuation;
            light.Attenuation1 = spotLight.LinearAttenuation;
            light.Attenuation2 = spotLight.QuadraticAttenuation;
            light.Theta = spotLight.InnerConeAngle;
            light.Phi = spotLight.OuterConeAngle;

			m_device.SetLight(index, light);
			m_device.EnableLight(index, spotLight.Enabled);
		}

		private void SetDirectionalLight(SceneGraph sceneGraph, DirectionalLight directionalLight, LightData data)
		{
			// Directional lights have no position or attenuation, so only type, enabled, color and
			// direction can be patched.
			int li = sceneGraph.Lights.IndexOf(directionalLight);
			if (li >= 0 && li < m_maxLights)
			{
				if (data == LightData.Whole)
				{
					SetWholeDirectionalLight(directionalLight, li);
					return;
				}

				if (((data & LightData.Type) == LightData.Type) &&
					!SetLightTypeInternal(li, LightType.Directional)) SetWholeDirectionalLight(directionalLight, li);
				if (((data & LightData.Enabled) == LightData.Enabled) &&
					!SetLightEnabledInternal(li, directionalLight.Enabled)) SetWholeDirectionalLight(directionalLight, li);
				if (((data & LightData.Color) == LightData.Color) &&
					!SetLightDiffuseInternal(li, directionalLight.Color)) SetWholeDirectionalLight(directionalLight, li);
				if (((data & LightData.Direction) == LightData.Direction) &&
					!SetLightDirectionInternal(li, directionalLight.Direction))
					SetWholeDirectionalLight(directionalLight, li);
			}
		}

		protected void SetWholeDirectionalLight(DirectionalLight directionalLight, int index)
        {
            // Range and attenuation keep their defaults because the fixed pipeline ignores them
            // for directional lights.
            var light = new Light
            {
                Type = LightType.Directional,
                Ambient = directionalLight.Color.ToSlimDXColor4(),
                Diffuse = directionalLight.Color.ToSlimDXColor4(),
                Specular = directionalLight.Color.ToSlimDXColor4(),
                Direction = directionalLight.Direction.ToSlimDXVector3()
            };

            m_device.SetLight(index, light);
            m_device.EnableLight(index, directionalLight.Enabled);
		}

		/// <summary>
		/// The patch helpers share one pattern: read the slot's current light, change one field,
		/// and write it back. They return false only if GetLight throws Direct3D9Exception, and the
		/// caller answers that with a whole-light rewrite. SetLight itself is not wrapped, so its
		/// exceptions propagate.
		/// </summary>
		private bool SetLightTypeInternal(int li, LightType type)
		{
		    Light light;

            try
            {
                light = m_device.GetLight(li);
            }
            catch (Direct3D9Exception)
			{
				return false;
			}

            light.Type = type;
            m_device.SetLight(li, light);
			return true;
		}

		/// <summary>
		/// Returns false if EnableLight throws; SetLightsInternal ignores that result when
		/// disabling unused slots.
		/// </summary>
		private bool SetLightEnabledInternal(int li, bool enabled)
		{
			try
			{
				m_device.EnableLight(li, enabled);
			}
			catch (Direct3D9Exception)
			{
				return false;
			}

			return true;
		}

		private bool SetLightDiffuseInternal(int li, Float4 diffuse)
		{
		    Light light;

            try
            {
                light = m_device.GetLight(li);
            }
            catch (Direct3D9Exception)
			{
				return false;
			}

            // Only Diffuse changes here, whereas a whole rewrite would also set ambient and
            // specular from the same color.
            light.Diffuse = diffuse.ToSlimDXColor4();

			m_device.SetLight(li, light);
			return true;
		}

		private bool SetLightPositionInternal(int li, Float3 position)
        {
            Light light;
            try
            {
                light = m_device.GetLight(li);
            }
            catch (Direct3D9Exception)
			{
				return false;
			}
            light.Position = position.ToSlimDXVector3();

			m_device.SetLight(li, light);
			return true;
		}

		private bool SetLightDirectionInternal(int li, Float3 direction)
        {
            Light light;
            try
            {
                light = m_device.GetLight(li);
            }
            catch (Direct3D9Exception)
			{
				return false;
			}
            light.Direction = direction.ToSlimDXVector3();

			m_device.SetLight(li, light);
			return true;
		}

        private bool SetLightInnerConeAngleInternal(int li, float innerConeAngle)
        {
            Light light;

            try
            {
                light = m_device.GetLight(li);
            }
            catch (Direct3D9Exception)
            {
                return false;
            }

            light.Theta = innerConeAngle;

            m_device.SetLight(li, light);
            return true;
        }

        private bool SetLightOuterConeAngleInternal(int li, float outerConeAngle)
        {
            Light light;

            try
            {
                light = m_device.GetLight(li);
            }
            catch (Direct3D9Exception)
            {
                return false;
            }

            light.Phi = outerConeAngle;

            m_device.SetLight(li, light);
            return true;
        }

        private bool SetLightConstAttenuationInternal(int li, float constAttenuation)
		{
            Light light;

            try
			{
                light = m_device.GetLight(li);
			}
			catch (Direct3D9Exception)
			{
				return false;
			}

            light.Attenuation0 = constAttenuation;

            m_device.SetLight(li, light);
			return true;
		}

		private bool SetLightLinearAttenuationInternal(int li, float linearAttenuation)
		{
            Light light;

            try
            {
                light = m_device.GetLight(li);
            }
			catch (Direct3D9Exception)
			{
				return false;
			}

            light.Attenuation1 = linearAttenuation;

            m_device.SetLight(li, light);
			return true;
		}

		private bool SetLightQuadraticAttenuationInternal(int li, float qudraticAttenuation)
		{
            Light light;

            try
            {
                light = m_device.GetLight(li);
            }
            catch (Direct3D9Exception)
			{
				return false;
			}
            light.Attenuation2 = qudraticAttenuation;

            m_device.SetLight(li, light);
			return true;
		}

		/// <summary>
		/// The base is not called, so Disposed is left as it was.
		/// </summary>
		public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
		{
		}

		public override void OnLoadContent()
		{
			// The base call resets the shared caches, so the next Begin sends all state again
			// after a content load.
			base.OnLoadContent();

			// Render states set here stay on the device and apply to every later draw. Alpha on
			// texture stage 0 is disabled, and stage 0 samples with linear min, mag and mip
			// filtering.
			m_d3D9Manager = PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9;
			m_device = m_d3D9Manager.Device;
			m_d3D9Manager.SpecularEnable = true;
			m_d3D9Manager.SpecularMaterialSource = ColorSource.Material;
			// These factors give result = source * alpha + destination * (1 - alpha) whenever
			// blending is on.
			m_d3D9Manager.SourceBlend = Blend.SourceAlpha;
			m_d3D9Manager.DestinationBlend = Blend.InverseSourceAlpha;
			m_device.SetTextureStageState(0, TextureStage.AlphaOperation, TextureOperation.Disable);
			m_device.SetSamplerState(0, SamplerState.MagFilter, TextureFilter.Linear);
			m_device.SetSamplerState(0, SamplerState.MinFilter, TextureFilter.Linear);
			m_device.SetSamplerState(0, SamplerState.MipFilter, TextureFilter.Linear);
		}

		/// <summary>
		/// The base is not called, so Disposed stays false and Begin keeps working after Dispose.
		/// </summary>
		public override void Dispose()
		{
			// does nothing
		}
	}
}
