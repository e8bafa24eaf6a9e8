namespace VeltaZa.Rendering.ScreenSpace
{
   using System;
   using System.Collections.Generic;
   using Scene;
   using Sas.Commands;
   using Sas.Parameters;
   using ShadowMap;
   using SlimDX.Direct3D9;
   using GalmeRel;

   /// <summary>
   /// Represents the screen space soft shadows effect.
   /// </summary>
   public class ScreenSpaceSoftShadows : GBufferUsedScreenSpaceProcess
   {
      /// <summary>
      /// Generation which owns this screen space process.
      /// </summary>
      private readonly AdvancedGeneration m_advancedGeneration;

      /// <summary>
      /// Value indicating whether the effect's parameters have been initialized.
      /// </summary>
      private bool m_areParamsInited;

      /// <summary>
      /// View matrix.
      /// </summary>
      private EffectHandle gViewXf;

      /// <summary>
      /// Point lights count variable.
      /// </summary>
      private EffectHandle gPointLightsCount;

      /// <summary>
      /// Spot lights count variable.
      /// </summary>
      private EffectHandle gSpotLightsCount;

      /// <summary>
      /// Sampling radius parameter.
      /// </summary>
      private SasParameter g_sample_rad;
      
      /// <summary>
      /// Intensity parameter.
      /// </summary>
      private SasParameter g_intensity;
      
      /// <summary>
      /// Scale parameter.
      /// </summary>
      private SasParameter g_scale;
      
      /// <summary>
      /// Bias parameter.
      /// </summary>
      private SasParameter g_bias;

      /// <summary>
      /// Shadow bias parameter.
      /// </summary>
      private SasParameter gShadBias;

      /// <summary>
      /// Shadow density parameter.
      /// </summary>
      private SasParameter gShadowDensity;

      /// <summary>
      /// Filter size parameter.
      /// </summary>
      private SasParameter gFilterSize;

      /// <summary>
      /// Light size parameter.
      /// </summary>
      private SasParameter gLightSize;

      /// <summary>
      /// Scene scale parameter.
      /// </summary>
      private SasParameter gSceneScale;

      /// <summary>
      /// Sharpness parameter.
      /// </summary>
      private SasParameter g_Sharpness;

      /// <summary>
      /// SSSS mode field.
      /// </summary>
      private SsssMode m_mode;

      /// <summary>
      /// Gets or sets the sampling radius.
      /// </summary>
      public float SamplingRadius
      {
         get
         {
            return g_sample_rad.GetValue<float>();
         }
         set
         {
            g_sample_rad.SetValue(value);
         }
      }

      /// <summary>
      /// Gets or sets the intensity.
      /// </summary>
      public float Intensity
      {
         get
         {
            return g_intensity.GetValue<float>();
         }
         set
         {
            g_intensity.SetValue(value);
         }
      }

      /// <summary>
      /// Gets or sets the scale distance.
      /// </summary>
      public float ScaleDistance
      {
         get
         {
            return g_scale.GetValue<float>();
         }
         set
         {
            g_scale.SetValue(value);
         }
      }

      /// <summary>
      /// Gets or sets the bias.
      /// </summary>
      public float Bias
      {
         get
         {
            return g_bias.GetValue<float>();
         }
         set
         {
            g_bias.SetValue(value);
         }
      }

      /// <summary>
      /// Gets or sets the shadow bias.
      /// </summary>
      public float ShadowBias
      {
         get
         {
            return gShadBias.GetValue<float>();
         }
         set
         {
            gShadBias.SetValue(value);
         }
      }

      /// <summary>
      /// Gets or sets the filter size.
      /// </summary>
      public float FilterSize
      {
         get
         {
            return gFilterSize.GetValue<float>();
         }
         set
         {
            gFilterSize.SetValue(value);
         }
      }

      /// <summary>
      /// Gets or sets the scene scale.
      /// </summary>
      public float SceneScale
      {
         get
         {
            return gSceneScale.GetValue<float>();
         }
         set
         {
            gSceneScale.SetValue(value);
         }
      }

      /// <summary>
      /// Gets or sets the sharpness.
      /// </summary>
      public float Sharpness
      {
         get
         {
            return g_Sharpness.GetValue<float>();
         }
         set
         {
            g_Sharpness.SetValue(value);
         }
      }

      /// <summary>
      /// Gets or sets the mode of SSSS shader.
      /// <remarks>
      /// Mode is used to choose the compared technique.
      /// </remarks>
      /// See Also: 
      ///    <see cref="SsssMode"/>
      /// </summary>
      public SsssMode Mode
      {
         get
         {
            return m_mode;
         }
         set
         {
            m_mode = value;
            UpdateTechnique();
         }
      }

      /// <summary>
      /// Gets a value indicating whether this process is available.
      /// </summary>
      public override bool IsAvailable
      {
         get
         {
            // Availability is computed once and cached. It requires floating-point 16-bit RGBA
            // render targets and at least 1024 pixel shader 3.0 instruction slots.
            if (m_isAvailable == null)
            {
               m_isAvailable = base.IsAvailable &&
                  Mediate.PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.SupportedRtFormats.Contains(Format.A16B16G16R16F) &&
                  Mediate.PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device.Capabilities.MaxPixelShader30InstructionSlots >= 1024;
            }

            return m_isAvailable.Value;
         }
      }

      /// <summary>
      /// SVP matrix for shadow maps.
      /// </summary>
      private readonly EffectHandle[] gSvpXf = new EffectHandle[6];

      /// <summary>
      /// Shadow maps.
      /// </summary>
      private readonly EffectHandle[] gShadMaps = new EffectHandle[2];

      /// <summary>
      /// Contains all available point lights.
      /// </summary>
      private readonly Stack<ShadowMap> m_pointLights = new Stack<ShadowMap>();
     
      /// <summary>
      /// Contains all available spot lights.
      /// </summary>
      private readonly Stack<ShadowMap> m_spotLights = new Stack<ShadowMap>();

      /// <summary>
      /// Initializes an instance of the <see cref="ScreenSpaceSoftShadows"/>.
      /// </summary>
      /// <param name="advancedGeneration">
      /// Generation, which owns this screen space process.
      /// </param>
      public ScreenSpaceSoftShadows(AdvancedGeneration advancedGeneration)
         : base(advancedGeneration, "SSSS.fx", "AmbientOcclusionSoftShadows")
      {
         m_advancedGeneration = advancedGeneration;
         // This overrides the base constructor's NeverMind order so that this process draws first.
         m_drawingOrderType = DrawingOrderType.First;
      }

      /// <summary>
      /// Shadow map setup method.
      /// See Also: <see cref="ShadowMap"/>
      /// </summary>
      private void OnSpotLightLoopByCountCommandLoop(object sender, EventArgs e)
      {
         // Pop throws if the effect loops more times than there are spot shadow maps. The loop
         // count is expected to match gSpotLightsCount.
         SetupShadowMap(m_spotLights.Pop());
      }
      
      /// <summary>
      /// Shadow map setup method.
      /// See Also: <see cref="ShadowMap"/>
      /// </summary>
      private void OnPointLightLoopByCountCommandLoop(object sender, EventArgs e)
      {
         SetupShadowMap(m_pointLights.Pop());
      }

      /// <summary>
      /// Begins the scene.
      /// </summary>
      public override void BeginScene()
      {
         int pointLightsCount = 0;
         int spotLightsCount = 0;

         m_pointLights.Clear();
         m_spotLights.Clear();

         foreach (ShadowMap shadowMap in m_advancedGeneration.ShadowMapManager.ShadowMaps)
         {
            // Directional lights share the spot path and its counter. Lights of any other type are
            // ignored.
            if (shadowMap.LightSource is PointLight)
            {
               pointLightsCount++;
               m_pointLights.Push(shadowMap);
            }
            else if (shadowMap.LightSource is SpotLight || shadowMap.LightSource is DirectionalLight)
            {
               spotLightsCount++;
               m_spotLights.Push(shadowMap);
            }
         }

         // The counts sent to the shader must equal the number of items pushed onto each stack, or
         // the loop handlers will underflow or leave maps behind.
         SasEffect.Effect.SetValue(gViewXf, m_advancedGeneration.SceneGraph.Camera.ViewMatrix);
         SasEffect.Effect.SetValue(gPointLightsCount, pointLightsCount);
         SasEffect.Effect.SetValue(gSpotLightsCount, spotLightsCount);

         base.BeginScene();
      }

      /// <summary>
      /// Performs the process with the render quad.
      /// </summary>
      /// <param name="renderQuad">
      /// The render quad to perform process with.
      /// </param>
      public override void Perform(RenderQuad renderQuad)
      {
         LoopByCountCommand pointLoopByCountCommand = null;
         LoopByCountCommand spotLoopByCountCommand = null;

         try
         {
            // The loop stops one short of the end because each command is paired with the one
            // after it. A LoopByCount command is found by the "Pass=SSPoint" or "Pass=SSSpot"
            // command that follows it.
            for (int i = 0; i < SasEffect.Technique.Script.Commands.Count - 1; i++)
            {
               switch (SasEffect.Technique.Script.Commands[i + 1].CommandString)
               {
                  case "Pass=SSPoint":
                     pointLoopByCountCommand = SasEffect.Technique.Script.Commands[i] as LoopByCountCommand;

                     if (pointLoopByCountCommand != null)
                     {
                        pointLoopByCountCommand.Loop += OnPointLightLoopByCountCommandLoop;
                     }

                     break;
                  case "Pass=SSSpot":
                     spotLoopByCountCommand = SasEffect.Technique.Script.Commands[i] as LoopByCountCommand;

                     if (spotLoopByCountCommand != null)
                     {
                        spotLoopByCountCommand.Loop += OnSpotLightLoopByCountCommandLoop;
                     }

                     break;
               }
            }

            // During base.Perform, each loop iteration fires the handler, which binds the next
            // light's shadow map before the pass draws.
            base.Perform(renderQuad);
         }
         finally
         {
            // Handlers are detached in finally so that repeated Perform calls never attach them
            // twice, even if rendering throws.
            if (pointLoopByCountCommand != null)
            {
               pointLoopByCountCommand.Loop -= OnPointLightLoopByCountCommandLoop;
            }
            
            if (spotLoopByCountCommand != null)
            {
               spotLoopByCountCommand.Loop -= OnSpotLightLoopByCountCommandLoop;
            }
         }
      }

      /// <summary>
      /// Sets the shadow map.
      /// </summary>
      /// <param name="shadowMap">
      /// The shadow map.
      /// </param>
      private void SetupShadowMap(ShadowMap shadowMap)
      {
         gShadowDensity.SetValue(shadowMap.Density);
         gLightSize.SetValue(shadowMap.LightSize);

         // The texture loop trusts shadowMap.Maps to have at most two entries, and the matrix loop
         // trusts NumberFaces to be at most six, to match the handle arrays.
         for (int i = 0; i < shadowMap.Maps.Length; i++)
         {
            SasEffect.Effect.SetTexture(gShadMaps[i], shadowMap.Maps[i]);
         }

         for (int i = 0; i < shadowMap.NumberFaces; i++)
         {
            SasEffect.Effect.SetValue(gSvpXf[i], shadowMap.ViewProjections[i]);
         }
      }

      /// <summary>
      /// Updates the technique depending on current SSSS mode.
      /// See Also: <see cref="ScreenSpaceSoftShadows.Mode"/>
      /// </summary>
      private void UpdateTechnique()
      {
         switch (m_mode)
         {
            case SsssMode.AmbientOcclusion:
               // This relies on the effect declaring its techniques in the order AmbientOcclusion,
               // SoftShadows, then AmbientOcclusionSoftShadows.
               SasEffect.Technique = SasEffect.Techniques[0];
               break;
            case SsssMode.SoftShadows:
               SasEffect.Technique = SasEffect.Techniques[1];
               break;
            case SsssMode.AmbientOcclusionSoftShadows:
               SasEffect.Technique = SasEffect.Techniques[2];
               break;
         }
      }

      /// <summary>
      /// Loads the content of the process.
      /// </summary>
      public override void OnLoadContent()
      {
         base.OnLoadContent();

         // Mode is reset to the combined technique on every load, so a mode chosen earlier is lost
         // after a reload.
         Mode = SsssMode.AmbientOcclusionSoftShadows;

         // The SasParameter references are kept across reloads, while the raw effect handles below
         // are fetched again each time because unloading releases them.
         if (!m_areParamsInited)
         {
            foreach (SasParameter parameter in SasEffect.Parameters)
            {
               switch (parameter.Name)
               {
                  case "g_sample_rad":
                     g_sample_rad = parameter;
                     break;
                  case "g_intensity":
                     g_intensity = parameter;
                     break;
                  case "g_scale":
                     g_scale = parameter;
                     break;
                  case "g_bias":
                     g_bias = parameter;
                     break;
                  case "gShadBias":
                     gShadBias = parameter;
                     break;
                  case "gShadowDensity":
                     gShadowDensity = parameter;
                     break;
                  case "gLightSize":
                     gLightSize = parameter;
                     break;
                  case "gFilterSize":
                     gFilterSize = parameter;
                     break;
                  case "gSceneScale":
                     gSceneScale = parameter;
                     break;
                  case "g_Sharpness":
                     g_Sharpness = parameter;
                     break;
               }
            }

            m_areParamsInited = true;
         }

         using (EffectHandle gSvpXfParameter = SasEffect.Effect.GetParameter(null, "gSvpXf"))
         {
            // The six entries of the gSvpXf array in the effect are fetched here, matching the six
            // slots of the handle array.
            for (int i = 0; i < 6; i++)
            {
               gSvpXf[i] = SasEffect.Effect.GetParameterElement(gSvpXfParameter, i);
            }
         }

         for (int i = 0; i < 2; i++)
         {
            gShadMaps[i] = SasEffect.Effect.GetParameter(null, "tShadMapFacesSet" + i);
         }

         gViewXf = SasEffect.Effect.GetParameter(null, "gViewXf");
         gPointLightsCount = SasEffect.Effect.GetParameter(null, "gPointLightsCount");
         gSpotLightsCount = SasEffect.Effect.GetParameter(null, "gSpotLightsCount");
      }

      /// <summary>
      /// Unloads the content of the process.
      /// </summary>
      public override void OnUnloadContent()
      {
         base.OnUnloadContent();
         ReleaseEffectHandles();
      }

      /// <summary>
      /// Disposes this process instance.
      /// </summary>
      public override void Dispose()
      {
         base.Dispose();
         ReleaseEffectHandles();
      }

      /// <summary>
      /// Releases effect handles.
      /// </summary>
      private void ReleaseEffectHandles()
      {
         // Each handle is nulled after disposal, so a call from both OnUnloadContent and Dispose
         // does not dispose it twice.
         for (int i = 0; i < 6; i++)
         {
            if (gSvpXf[i] != null)
            {
               gSvpXf[i].Dispose();
               gSvpXf[i] = null;
            }
         }

         for (int i = 0; i < 2; i++)
         {
            if (gShadMaps[i] != null)
            {
               gShadMaps[i].Dispose();
               gShadMaps[i] = null;
            }
         }

         if (gViewXf != null)
         {
            gViewXf.Dispose();
            gViewXf = null;
         }

         if (gPointLightsCount != null)
         {
            gPointLightsCount.Dispose();
            gPointLightsCount = null;
         }
         
         if (gSpotLightsCount != null)
         {
            gSpotLightsCount.Dispose();
            gSpotLightsCount = null;
         }
      }
   }
}
