using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Util.ViewPoint;
using View3DCore;

namespace MelneNix
{
	/// <summary>
	/// Flies the camera through its viewpoints, one after the other (or in random order), moving
	/// and turning it at the given velocities. Start runs the tour and returns when it ends or
	/// Stop is called; the window keeps working meanwhile.
	/// </summary>
	public class VisualAnimator
	{
		private bool m_running;

		public event Action<Viewpoint> PriteZaViewpointReached;

		/// <summary>Raised when the tour has gone through its viewpoints (never with Loop).</summary>
		public event EventHandler AnimationEnded;

		public List<Viewpoint> Viewpoints { get; } = new List<Viewpoint>();

		public bool RandomSwitchObjects { get; set; }

		public bool Loop { get; set; }

		/// <summary>Millimetres per second.</summary>
		public double VelocityCameraMovement { get; set; } = VisualAnimatorPerformance.DefaultCameraVelocity;

		/// <summary>Degrees per second.</summary>
		public double VelocityCameraRotation { get; set; } = VisualAnimatorPerformance.DefaultCameraRotationDegreesPerSecond;

		/// <summary>Where the camera stands now.</summary>
		public Viewpoint CurrentViewpoint
		{
			get { return ViewpointsUtil.GetCurrentViewpoint(); }
		}

		public void Start()
		{
			if (m_running || Viewpoints.Count == 0)
				return;
			m_running = true;
			Random random = new Random();
			int index = 0;
			while (m_running)
			{
				Viewpoint viewpoint = Viewpoints[RandomSwitchObjects ? random.Next(Viewpoints.Count) : index];
				if (!MoveTo(viewpoint))
					return;
				PriteZaViewpointReached?.Invoke(viewpoint);
				index++;
				if (index == Viewpoints.Count)
				{
					if (!Loop)
						break;
					index = 0;
				}
			}
			if (!m_running)
				return;
			m_running = false;
			AnimationEnded?.Invoke(this, EventArgs.Empty);
		}

		public void Stop()
		{
			m_running = false;
		}

		/// <summary>
		/// Moves the camera from where it stands to the viewpoint, a frame at a time; the viewpoint
		/// itself is activated at the end. False when stopped on the way.
		/// </summary>
		private bool MoveTo(Viewpoint end)
		{
			Viewpoint start = CurrentViewpoint;
			double distance = start.Location.Distance(end.Location);
			double turn = Math.Max(Math.Abs(Angle(end.Pan - start.Pan)), Math.Abs(end.Tilt - start.Tilt)) * 180d / Math.PI;
			double seconds = Math.Max(VelocityCameraMovement > 0 ? distance / VelocityCameraMovement : 0d,
				VelocityCameraRotation > 0 ? turn / VelocityCameraRotation : 0d);

			Stopwatch watch = Stopwatch.StartNew();
			for (double t = 0d; t < 1d; t = watch.Elapsed.TotalSeconds / seconds)
			{
				Viewpoint step = end.Shallowcopy();
				step.Location = start.Location + (end.Location - start.Location) * t;
				step.Pan = start.Pan + Angle(end.Pan - start.Pan) * t;
				step.Tilt = start.Tilt + (end.Tilt - start.Tilt) * t;
				step.AngleOfView = start.AngleOfView + (end.AngleOfView - start.AngleOfView) * t;
				Show(step);
				Application.DoEvents();
				if (!m_running)
					return false;
				Thread.Sleep(20);
			}

			if (Get.CurRoom != null)
			{
				ApertureCommands.ViewpointManager.Instance.ActivateViewpoint(end, Get.CurRoom);
				View3DManager.GetMainView()?.SyncViewpoint();
			}
			else
				Show(end);
			return m_running;
		}

		private static void Show(Viewpoint viewpoint)
		{
			viewpoint.Apply(Get.Camera);
			Updator.Invalidate(Get.Camera);
			Updator.FireUpdate();
			View3DManager.GetMainView()?.SyncViewpoint();
		}

		/// <summary>The same turn between -180 and 180 degrees (in radians).</summary>
		private static double Angle(double angle)
		{
			return Math.IEEERemainder(angle, 2d * Math.PI);
		}
	}

	/// <summary>The viewer's one animator.</summary>
	public class VisualAnimatorInitializer
	{
		public static VisualAnimatorInitializer Current { get; } = new VisualAnimatorInitializer();

		public VisualAnimator VisualAnimator { get; } = new VisualAnimator();
	}

	/// <summary>The animator's velocities at speed 1.</summary>
	public static class VisualAnimatorPerformance
	{
		/// <summary>Millimetres per second.</summary>
		public const double DefaultCameraVelocity = 250d;

		public const double DefaultCameraRotationDegreesPerSecond = 15d;
	}
}
