/*
 * Holds a data-model camera alongside the renderer camera converted from it. The conversion runs
 * lazily and its result is cached until the camera or any conversion setting changes. Reading
 * Ve2Camera is what first evaluates the lazy render view, and on the window path that read may
 * also update the view's info.
 */
using System;
using Priteza.Geom3D;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;

namespace VeltaZa.Exporter.EvdaNor
{
	public class CameraPair
	{
		private bool isCameraDirty = true;
		private Camera camera = new Camera();
		private readonly Lazy<RenderView> renderView;
		private BaseCamera ve2Camera;

		public CameraPair(Lazy<RenderView> renderView)
		{
			this.renderView = renderView;
		}

		public Camera DmCamera
		{
			get => camera;
			// Assignment always marks the pair dirty, even when the same object is assigned again;
			// changes made inside the current camera object are not detected.
			set
			{
				camera = value;
				isCameraDirty = true;
			}
		}

		public BaseCamera Ve2Camera
		{
			get
			{
				if (isCameraDirty)
				{
					ve2Camera = isOffscreen
						? DmCamera.ConvertForOffscreenRendering(this.renderView.Value)
						: DmCamera.ConvertForWindowControl(this.renderView.Value, StereoscopicMode, StereoDepthAmount);
					isCameraDirty = false;
				}

				return ve2Camera;
			}
		}
		
		private StereoscopicMode stereoscopicMode;
		public StereoscopicMode StereoscopicMode
		{
			get => stereoscopicMode;
			set
			{
				if (stereoscopicMode != value)
				{
					stereoscopicMode = value;
					isCameraDirty = true;
				}
			}
		}

		private float stereoDepthAmount;

		public float StereoDepthAmount
		{
			get => stereoDepthAmount;
			set
			{
				if (stereoDepthAmount != value)
				{
					stereoDepthAmount = value;
					isCameraDirty = true;
				}
			}
		}

		private bool isOffscreen;
		public bool IsOffscreen
		{
			get => isOffscreen;
			set
			{
				if (isOffscreen != value)
				{
					isOffscreen = value;
					isCameraDirty = true;
				}
			}
		}

		/// <summary>
		/// The copy starts dirty, so its first Ve2Camera read converts against the new render view;
		/// a null override keeps this pair's offscreen flag.
		/// </summary>
		public CameraPair Duplicate(Lazy<RenderView> renderView, bool? isOffscreenOverride = null)
		{
			var dupplicate = new CameraPair(renderView)
			{
				DmCamera = camera,
				StereoscopicMode = stereoscopicMode,
				StereoDepthAmount = stereoDepthAmount,
				IsOffscreen = isOffscreenOverride ?? isOffscreen,
			};
			return dupplicate;
		}
	}
}
