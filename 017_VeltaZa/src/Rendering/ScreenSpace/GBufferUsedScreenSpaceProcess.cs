namespace VeltaZa.Rendering.ScreenSpace
{
   using System.Collections.Generic;
   using System.Linq;
   using Sas.Parameters;
   using SlimDX.Direct3D9;

   /// <summary>
   /// Represents the screen space process, using the G-buffer.
   /// </summary>
   public class GBufferUsedScreenSpaceProcess : ScreenSpaceProcess
   {
      /// <summary>
      /// SAS render color target.
      /// </summary>
      private const string SEMANTIC_RENDERCOLORTARGET = "RENDERCOLORTARGET";

      /// <summary>
      /// The annotation name of the variable holding the G-buffer's map.
      /// </summary>
      private const string ANNOTATION_NAME_GBUFFERMAP = "GBufferMap";

      /// <summary>
      /// The None G-buffer map value.
      /// </summary>
      private const int GBUFFER_MAP_NONE = 0;

      /// <summary>
      /// The Color G-buffer map value.
      /// </summary>
      private const int GBUFFER_MAP_COLOR = 1;

      /// <summary>
      /// The Position G-buffer map value.
      /// </summary>
      private const int GBUFFER_MAP_POSITION = 2;

      /// <summary>
      /// The Normal G-buffer map value.
      /// </summary>
      private const int GBUFFER_MAP_NORMAL = 3;

      /// <summary>
      /// G-buffer holder.
      /// </summary>
      private readonly IGBufferHolderable m_gBufferHolder;
      
      /// <summary>
      /// Value indicating whether color, position and normal map parameters have been collected.
      /// </summary>
      private bool m_areMapParametersCollected;

      /// <summary>
      /// G-buffer's color map parameters.
      /// </summary>
      protected readonly List<SasParameter> m_colorMapParameters = new List<SasParameter>();

      /// <summary>
      /// G-buffer's position map parameters.
      /// </summary>
      protected readonly List<SasParameter> m_positionMapParameters = new List<SasParameter>();
      
      /// <summary>
      /// G-buffer's normal map parameters.
      /// </summary>
      protected readonly List<SasParameter> m_normalMapParameters = new List<SasParameter>(); 

      /// <summary>
      /// Initializes an instance of the <see cref="GBufferUsedScreenSpaceProcess"/>.
      /// </summary>
      /// <param name="gBufferHolder">
      /// G-buffer holder.
      /// </param>
      /// <param name="effectName">
      /// Name of the effect file, used in this process.
      /// </param>
      /// <param name="techniqueName">
      /// Name of the technique of the effect, used in this process.
      /// </param>
      public GBufferUsedScreenSpaceProcess(IGBufferHolderable gBufferHolder, string effectName, string techniqueName)
         : base(effectName, techniqueName, DrawingOrderType.NeverMind)
      {
         m_gBufferHolder = gBufferHolder;
         // The effect and technique names are passed to the base class. The drawing order type
         // NeverMind may be overridden by subclasses.
         UseGBuffer = true;
      }

      /// <summary>
      /// Loads the content of the process.
      /// </summary>
      public override void OnLoadContent()
      {
         base.OnLoadContent();

         // Parameters are collected only on the first load, so reloading content does not add
         // duplicate entries. The collected SasParameter objects are kept across reloads.
         if (!m_areMapParametersCollected)
         {
            // Only render-color-target parameters whose GBufferMap annotation equals 1, 2 or 3 get
            // a G-buffer texture. A value of 0 (None), any other value, or a missing annotation
            // leaves the parameter alone.
            foreach (SasParameter sasParameter in SasEffect.Parameters.Where(parameter => parameter.Semantic == SEMANTIC_RENDERCOLORTARGET))
            {
               using (EffectHandle annotation = SasEffect.Effect.GetAnnotation(sasParameter.Handle, ANNOTATION_NAME_GBUFFERMAP))
               {
                  if (annotation != null)
                  {
                     switch (SasEffect.Effect.GetValue<int>(annotation))
                     {
                        case GBUFFER_MAP_COLOR:
                           m_colorMapParameters.Add(sasParameter);
                           break;
                        case GBUFFER_MAP_POSITION:
                           m_positionMapParameters.Add(sasParameter);
                           break;
                        case GBUFFER_MAP_NORMAL:
                           m_normalMapParameters.Add(sasParameter);
                           break;
                     }
                  }
               }
            }

            m_areMapParametersCollected = true;
         }
      }

      /// <summary>
      /// Performs the process with the render quad.
      /// </summary>
      /// <param name="renderQuad">
      /// The render quad to perform process with.
      /// </param>
      public override void Perform(RenderQuad renderQuad)
      {
         // The G-buffer is refreshed first so that the textures bound below hold this frame's back
         // buffer and, under MSAA, the resolved targets.
         m_gBufferHolder.GBuffer.Update();

         foreach (SasParameter colorMapParameter in m_colorMapParameters)
         {
            colorMapParameter.SetTexture(m_gBufferHolder.GBuffer.Color);
         }

         foreach (SasParameter positionMapParameter in m_positionMapParameters)
         {
            positionMapParameter.SetTexture(m_gBufferHolder.GBuffer.Position);
         }

         foreach (SasParameter normalMapParameter in m_normalMapParameters)
         {
            normalMapParameter.SetTexture(m_gBufferHolder.GBuffer.Normal);
         }

         base.Perform(renderQuad);
      }
   }
}
