/*
 * Base for Direct3D11 frame stages, adding two helpers to the generic frame stage. A static helper
 * builds a camera info provider. When the render view's flags and an enabled TAA scene entity call
 * for it, the helper attaches velocity info that carries a jitter mode and scale read from that
 * entity's parameters. An instance helper scans the render view's external resources once. It
 * stores the first instance of each known resource type in the shared Direct3D11 common data, so
 * stages can read those fields instead of searching the list.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11
{
	using System.Collections.Generic;
	using Scene;
	using Views;
	using FrameStages;
	using ExternalResources;

	/// <summary>
	/// Базовый класс для стадий кадра, работающих на Direct3D11.
	/// </summary>
	public abstract class Direct3D11FrameStage<TResources, TCommonData> : FrameStage<TResources, TCommonData>
		where TResources : IFrameStageResources
		where TCommonData : class, IFrameStagesCommonData
	{
		/// <summary>
		/// Создает Direct3D11ом обработчик кадра.
		/// </summary>
		/// <param name="typeSpecifiedStageResources">
		/// Ресурсы, обрабатываемые данным обработчиком.
		/// </param>
		protected Direct3D11FrameStage(TResources typeSpecifiedStageResources)
			: base(typeSpecifiedStageResources)
		{ }

		/// <summary>
		/// Создаёт провайдер информации о камере для основанной на TAA реализации антиалиасинга.
		/// Создание провайдера необходимо для передачи данных о том, каким образом шейдеру
		/// нужно модифицировать проекционную матрицу.
		/// </summary>
		/// <param name="scene">Сцена, для которой создается провайдер информации о камере.</param>
		/// <param name="camera">Камера, для которой создается провайдер информации о камере.</param>
		/// <param name="frameIndex">Индекс кадра, для которого создается провайдер информации о камере.</param>
		/// <returns>Созданный провайдер информации о камере.</returns>
		public static CameraInfoProvider CreateTaaBasedCameraInfoProvider(Scene scene, BaseCamera camera, ulong frameIndex)
		{
			// The provider is created for the camera in every case, and the steps below only add
			// velocity info to it, so every path returns a usable provider.
			CameraInfoProvider result = new CameraInfoProvider(camera);

			// Velocity info is considered only when the bit with value 65536 is set in the render
			// view's flags; otherwise the plain provider is returned.
			if((camera.RenderView.Info.Flags & 65536u) != 0)
			{
				SceneEntity taaEntity = null;
				// The loop iterates a list built from the scene's entities rather than the scene
				// collection itself.
				List<SceneEntity> entities = new List<SceneEntity>(scene.Entities);

				for(int i = 0; i < entities.Count; i++)
				{
					// The search stops at the start of the iteration after a match, so the first
					// entity whose SE_TYPE is SE_TAA wins and any later ones are ignored.
					if(taaEntity != null)
					{
						break;
					}

					string type;

					// Entities without an SE_TYPE parameter are skipped.
					if(entities[i].Parameters.TryGetParameter("SE_TYPE", out type))
					{
						if(type == "SE_TAA")
						{
							taaEntity = entities[i];
						}
					}
				}

				// A missing or disabled TAA entity leaves the provider without velocity info.
				if(taaEntity != null && taaEntity.IsEnabled)
				{
					// The default of 1 applies when the parameter is missing or holds a value not
					// listed below. For example, TAA_JM_H8x yields 4, while an unrecognized string
					// keeps 1.
					uint jitterMode = 1u;
					string jitterModeString;

					if(taaEntity.Parameters.TryGetParameter("TAA_JitterMode", out jitterModeString))
					{
						switch(jitterModeString)
						{
							case "TAA_JM_None":
								jitterMode = 1u;
								break;
							case "TAA_JM_U2x":
								jitterMode = 2u;
								break;
							case "TAA_JM_H4x":
								jitterMode = 3u;
								break;
							case "TAA_JM_H8x":
								jitterMode = 4u;
								break;
							case "TAA_JM_H16x":
								jitterMode = 5u;
								break;
						}
					}

					// The scale is passed to the velocity info unchanged, together with the mode
					// and the frame index.
					float jitterScale = taaEntity.Parameters.GetParameterFloat("TAA_JitterScale");

					// Only the first VelocityExternalResources among the view's resources is used.
					// If there is none, no velocity info is attached even though TAA is enabled.
					foreach(IRenderViewExternalResources externalResources in camera.RenderView.Resources.ExternalResources)
					{
						VelocityExternalResources velocityExternalResources;

						if((velocityExternalResources = externalResources as VelocityExternalResources) != null)
						{
							result.VelocityInfo = new D3D11VelocityInfo(
								jitterMode,
								jitterScale,
								camera.RenderView,
								frameIndex,
								velocityExternalResources);

							break;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Устанавливает указатели на структуры ресурсов, используемыми в Direct3D11FrameStage.
		/// </summary>
		/// <param name="commonData">Данные, разделённые между стадиями кадра.</param>
		/// <param name="renderView">RenderView.</param>
		public void SetupExternalResourcesOnce(Direct3D11FrameStagesCommonData commonData, RenderView renderView)
		{
			// The cached flag lives in the shared data, so only the first call fills the fields,
			// using whatever render view it receives. Later calls return immediately, even when
			// they pass a different render view.
			if(!commonData.ExternalResourcesCached)
			{
				foreach(IRenderViewExternalResources externalResources in renderView.Resources.ExternalResources)
				{
					// Each check assigns only while its field is still null, so the first resource
					// of each type is kept. When the cast fails, the assignment stores null into a
					// field that was already null, leaving it unchanged.
					if(commonData.DepthBufferExternalResources == null
						&& (commonData.DepthBufferExternalResources = externalResources as DepthBufferExternalResources) != null)
					{
						// Once a resource has been stored, the remaining type checks are skipped
						// for it.
						continue;
					}

					if(commonData.GBufferExternalResources == null
						&& (commonData.GBufferExternalResources = externalResources as GBufferExternalResources) != null)
					{
						continue;
					}

					if(commonData.HdrRenderChainExternalResources == null
						&& (commonData.HdrRenderChainExternalResources = externalResources as HdrRenderChainExternalResources) != null)
					{
						continue;
					}

					if(commonData.LdrRenderChainExternalResources == null
						&& (commonData.LdrRenderChainExternalResources = externalResources as LdrRenderChainExternalResources) != null)
					{
						continue;
					}

					if(commonData.TonemapperExternalResources == null
						&& (commonData.TonemapperExternalResources = externalResources as TonemapperExternalResources) != null)
					{
						continue;
					}

					if(commonData.ReflectionBlendSatBoxExternalResources == null
						&& (commonData.ReflectionBlendSatBoxExternalResources = externalResources as ReflectionBlendSatBoxExternalResources) != null)
					{
						continue;
					}

					if(commonData.ReflectionBlendBokehExternalResources == null
						&& (commonData.ReflectionBlendBokehExternalResources = externalResources as ReflectionBlendBokehExternalResources) != null)
					{
						continue;
					}

					if(commonData.ShadowMapsExternalResources == null
						&& (commonData.ShadowMapsExternalResources = externalResources as ShadowMapsExternalResources) != null)
					{
						continue;
					}

					if(commonData.HbaoExternalResources == null
						&& (commonData.HbaoExternalResources = externalResources as HbaoExternalResources) != null)
					{
						continue;
					}

					if(commonData.CubeReflectionMapsExternalResources == null
						&& (commonData.CubeReflectionMapsExternalResources = externalResources as CubeReflectionMapsExternalResources) != null)
					{
						continue;
					}

					if(commonData.LinearDepthExternalResources == null
						&& (commonData.LinearDepthExternalResources = externalResources as LinearDepthExternalResources) != null)
					{
						continue;
					}

					if(commonData.SslrExternalResources == null
						&& (commonData.SslrExternalResources = externalResources as SslrExternalResources) != null)
					{
						continue;
					}

					if(commonData.DiagnosticsBufferExternalResources == null
						&& (commonData.DiagnosticsBufferExternalResources = externalResources as DiagnosticsBufferExternalResources) != null)
					{
						continue;
					}

					if(commonData.VelocityExternalResources == null
						&& (commonData.VelocityExternalResources = externalResources as VelocityExternalResources) != null)
					{
						continue;
					}

					if(commonData.TaaExternalResources == null
						&& (commonData.TaaExternalResources = externalResources as TaaExternalResources) != null)
					{
						continue;
					}

					if(commonData.FxaaExternalResources == null
						&& (commonData.FxaaExternalResources = externalResources as FxaaExternalResources) != null)
					{
						continue;
					}

					if(commonData.RenderingStylesExternalResources == null
						&& (commonData.RenderingStylesExternalResources = externalResources as RenderingStylesExternalResources) != null)
					{
						continue;
					}
				}

				// The flag is set even when some types were not found. Those fields stay null and
				// are never searched for again, so stages must handle null for resources the view
				// lacks.
				commonData.ExternalResourcesCached = true;
			}
		}
	}
}
