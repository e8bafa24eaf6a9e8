/*
 * Turns a data-model camera into a renderer camera, choosing the camera kind from the projection
 * type and, for window rendering, from the stereoscopic mode. The window path first makes the
 * render view's multi-viewport mode match that camera, replacing the view info through the global
 * render view manager only when it differs. The offscreen path leaves the view info alone and uses
 * a tiled perspective camera when output is split into tiles. Every builder sets position through
 * the right-up-forward conversion and orientation from tilt and pan.
 */
using System;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using Priteza.Wrapper3D;
using GalmeRel;

namespace VeltaZa.Exporter.EvdaNor
{
	public static class CameraConverter
	{
		public static BaseCamera ConvertForWindowControl(this Priteza.Geom3D.Camera dmCamera, RenderView renderView,
			StereoscopicMode stereoscopicMode, float stereoDepthAmount)
		{
			// Only window render views are accepted here; any other info type throws before the
			// view or camera is touched.
			if (!(renderView.Info is WindowRenderViewInfo renderViewInfo))
			{
				throw new ArgumentException("Unexpected type of render info.", nameof(renderView));
			}

			switch (dmCamera.Projection)
			{
				case Priteza.Geom3D.Camera.ProjectionType.Perspective:
					#region Perspective

					switch (stereoscopicMode)
					{

						case StereoscopicMode.None:
							// Rebuilds the view info with the same size, handle, flags and quality
							// but a monoscopic viewport mode, so the view matches a single
							// perspective camera; nothing is updated when the mode already
							// matches.
							if (renderViewInfo.MultiViewportMode != MultiViewportMode.Monoscopic)
							{
								var renderInfo = new WindowRenderViewInfo(renderViewInfo.Width, renderViewInfo.Height,
									renderViewInfo.Handle, renderView.Info.Flags, renderView.Info.Quality,
									MultiViewportMode.Monoscopic);

								global::Priteza.JALRILIO.Core.Evdanor.Instance.RenderViewManager.UpdateRenderView(renderView, renderInfo);
							}

							return ToPerspectiveCamera(dmCamera, renderView);

						case StereoscopicMode.SideBySideAspectRatioPerFrame:
							if (renderViewInfo.MultiViewportMode != MultiViewportMode.StereoscopicSideBySide)
							{
								var renderInfo = new WindowRenderViewInfo(renderViewInfo.Width, renderViewInfo.Height,
									renderViewInfo.Handle, renderView.Info.Flags, renderView.Info.Quality,
									MultiViewportMode.StereoscopicSideBySide);

								global::Priteza.JALRILIO.Core.Evdanor.Instance.RenderViewManager.UpdateRenderView(renderView, renderInfo);
							}

							// The two booleans are isHorizontal and keepAspectRatio. Side-by-side
							// modes pass true for the first and per-frame modes pass true for the
							// second, so this case gives (true, true).
							return ToStereoscopicCamera(dmCamera, renderView, stereoDepthAmount, true, true);

						case StereoscopicMode.SideBySideAspectRatioPerSide:
							if (renderViewInfo.MultiViewportMode != MultiViewportMode.StereoscopicSideBySide)
							{
								var renderInfo = new WindowRenderViewInfo(renderViewInfo.Width, renderViewInfo.Height,
									renderViewInfo.Handle, renderView.Info.Flags, renderView.Info.Quality,
									MultiViewportMode.StereoscopicSideBySide);

								global::Priteza.JALRILIO.Core.Evdanor.Instance.RenderViewManager.UpdateRenderView(renderView, renderInfo);
							}

							// Per-side variant: horizontal layout without keeping the aspect
							// ratio, giving (true, false).
							return ToStereoscopicCamera(dmCamera, renderView, stereoDepthAmount, true, false);

						case StereoscopicMode.TopAndBottomAspectRatioPerFrame:
							if (renderViewInfo.MultiViewportMode != MultiViewportMode.StereoscopicTopAndBottom)
							{
								var renderInfo = new WindowRenderViewInfo(renderViewInfo.Width, renderViewInfo.Height,
									renderViewInfo.Handle, renderView.Info.Flags, renderView.Info.Quality,
									MultiViewportMode.StereoscopicTopAndBottom);

								global::Priteza.JALRILIO.Core.Evdanor.Instance.RenderViewManager.UpdateRenderView(renderView, renderInfo);
							}

							// Top-and-bottom is the vertical layout, so isHorizontal is false;
							// per-frame keeps the aspect ratio.
							return ToStereoscopicCamera(dmCamera, renderView, stereoDepthAmount, false, true);
						case StereoscopicMode.TopAndBottomAspectRatioPerSide:
							if (renderViewInfo.MultiViewportMode != MultiViewportMode.StereoscopicTopAndBottom)
							{
								var renderInfo = new WindowRenderViewInfo(renderViewInfo.Width, renderViewInfo.Height,
									renderViewInfo.Handle, renderView.Info.Flags, renderView.Info.Quality,
									MultiViewportMode.StereoscopicTopAndBottom);

								global::Priteza.JALRILIO.Core.Evdanor.Instance.RenderViewManager.UpdateRenderView(renderView, renderInfo);
							}

							return ToStereoscopicCamera(dmCamera, renderView, stereoDepthAmount, false, false);
						
						
						default:
							throw new ArgumentOutOfRangeException();
					}
					#endregion
				
				// Orthogonal projections ignore the stereoscopic mode and always force a
				// monoscopic view.
				case Priteza.Geom3D.Camera.ProjectionType.Orthogonal:
					if (renderViewInfo.MultiViewportMode != MultiViewportMode.Monoscopic)
					{
						var renderInfo = new WindowRenderViewInfo(renderViewInfo.Width, renderViewInfo.Height,
							renderViewInfo.Handle, renderView.Info.Flags, renderView.Info.Quality,
							MultiViewportMode.Monoscopic);

						global::Priteza.JALRILIO.Core.Evdanor.Instance.RenderViewManager.UpdateRenderView(renderView, renderInfo);
					}

					// Width and height are truncated to int, so 12.9 by 8.4 becomes 12 by 8.
					return ToOrthogonalCamera(dmCamera, renderView, (int)dmCamera.Width, (int)dmCamera.Height);

				case Priteza.Geom3D.Camera.ProjectionType.OrthogonalReversed:
					if (renderViewInfo.MultiViewportMode != MultiViewportMode.Monoscopic)
					{
						var renderInfo = new WindowRenderViewInfo(renderViewInfo.Width, renderViewInfo.Height,
							renderViewInfo.Handle, renderView.Info.Flags, renderView.Info.Quality,
							MultiViewportMode.Monoscopic);

						global::Priteza.JALRILIO.Core.Evdanor.Instance.RenderViewManager.UpdateRenderView(renderView, renderInfo);
					}

					var orthogonalCamera = ToOrthogonalCamera(dmCamera, renderView, (int)dmCamera.Width, (int)dmCamera.Height);
					orthogonalCamera.IsReversed = true;
					return orthogonalCamera;
				
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Offscreen conversion never changes the view info. Only the perspective case reads it, to
		/// choose between a tiled camera and a plain one.
		/// </summary>
		public static BaseCamera ConvertForOffscreenRendering(this Priteza.Geom3D.Camera dmCamera, RenderView renderView)
		{
			var projectionType = dmCamera.Projection;
			switch (projectionType)
			{
				case Priteza.Geom3D.Camera.ProjectionType.Perspective:

					// Direct cast: a perspective camera on a view whose info is not offscreen
					// throws InvalidCastException here, while the orthogonal cases never read the
					// info.
					var offscreenRVInfo = (OffscreenRenderViewInfo)renderView.Info;
					// Only the first entry of each tile count is checked. For example, 2
					// horizontal by 1 vertical selects the tiled camera, while 1 by 1 selects the
					// plain one.
					if(offscreenRVInfo.NumTilesH[0] > 1 || offscreenRVInfo.NumTilesV[0] > 1)
						return ToOffscreenPerspectiveTiledCamera(dmCamera, renderView);
					return ToPerspectiveCamera(dmCamera, renderView);

				case Priteza.Geom3D.Camera.ProjectionType.Orthogonal:
					return ToOrthogonalCamera(dmCamera, renderView, (int) dmCamera.Width, (int) dmCamera.Height);

				case Priteza.Geom3D.Camera.ProjectionType.OrthogonalReversed:
					var orthogonalCamera = ToOrthogonalCamera(dmCamera, renderView, (int) dmCamera.Width, (int) dmCamera.Height);
					orthogonalCamera.IsReversed = true;
					return orthogonalCamera;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private static PerspectiveCamera ToPerspectiveCamera(Priteza.Geom3D.Camera dmCamera, RenderView renderView)
		{
			var camera = new PerspectiveCamera(renderView)
			{
				Position = dmCamera.Location.ToGalmeRelFloat3RightUpForward()
			};

			camera.SetSetOrientationByTiltAndPan((float)dmCamera.Tilt,(float) dmCamera.Pan);

			// Clamps the angle of view to at least 0.017453294, so a zero or negative source angle
			// is raised to that floor.
			camera.AngleOfView = MathF.Max((float)dmCamera.AngleOfView, 0.017453294f);
			camera.Offset = (float)dmCamera.Offset;
			return camera;
		}

		/// <summary>
		/// Takes the orthogonal extent as separate integers instead of reading it from the camera,
		/// so callers can supply other sizes.
		/// </summary>
		public static OrthogonalCamera ToOrthogonalCamera(Priteza.Geom3D.Camera dmCamera, RenderView renderView,
			int othogonalWidth, int orthogonalHeight)
		{
			var camera = new OrthogonalCamera(renderView)
			{
				Position = dmCamera.Location.ToGalmeRelFloat3RightUpForward()
			};

			camera.SetSetOrientationByTiltAndPan((float)dmCamera.Tilt, (float)dmCamera.Pan);
			
			camera.OrthogonalWidth = othogonalWidth;
			camera.OrthogonalHeight = orthogonalHeight;
			// A NaN near or far plane counts as unset, and the camera keeps the value it was
			// constructed with.
			if (!float.IsNaN(dmCamera.Near))
			{
				camera.Near = dmCamera.Near;
			}

			if (!float.IsNaN(dmCamera.Far))
			{
				camera.Far = dmCamera.Far;
			}

			// Reversal follows the source projection: Orthogonal yields false and
			// OrthogonalReversed yields true.
			camera.IsReversed = dmCamera.Projection == Priteza.Geom3D.Camera.ProjectionType.OrthogonalReversed;

			return camera;
		}

		/// <summary>
		/// The depth amount comes from the caller, not from the data-model camera, and
		/// ConvertForWindowControl derives the layout flags from the stereoscopic mode.
		/// </summary>
		public static StereoscopicCamera ToStereoscopicCamera(Priteza.Geom3D.Camera dmCamera, RenderView renderView,
			float depthAmount, bool isHorizontal, bool keepAspectRatio)
		{
			var camera = new StereoscopicCamera(renderView)
			{
				Position = dmCamera.Location.ToGalmeRelFloat3RightUpForward()
			};
			
			camera.SetSetOrientationByTiltAndPan((float)dmCamera.Tilt,(float) dmCamera.Pan);

			camera.AngleOfView = (float)dmCamera.AngleOfView;
			camera.Offset = (float)dmCamera.Offset;
			camera.DepthAmount = depthAmount;
			camera.IsHorizontal = isHorizontal;
			camera.KeepAspectRatio = keepAspectRatio;
			return camera;
		}

		/// <summary>
		/// Takes the same settings as ToPerspectiveCamera, including the angle floor, but builds
		/// the camera type used for tiled offscreen output.
		/// </summary>
		public static OffscreenPerspectiveTiledCamera ToOffscreenPerspectiveTiledCamera(Priteza.Geom3D.Camera dmCamera, RenderView renderView)
		{
			var camera = new OffscreenPerspectiveTiledCamera(renderView)
			{
				Position = dmCamera.Location.ToGalmeRelFloat3RightUpForward()
			};

			camera.SetSetOrientationByTiltAndPan((float)dmCamera.Tilt,(float) dmCamera.Pan);

			camera.AngleOfView = MathF.Max((float)dmCamera.AngleOfView, 0.017453294f);
			camera.Offset = (float)dmCamera.Offset;

			return camera;
		}
	}
}
