using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D.Objects3d;

namespace View3DCore
{
	/// <summary>
	/// Opens and closes the movable parts of room objects (the transformable parts of their
	/// geometry: doors turned to their largest angle, drawers pulled out to their largest shift) in
	/// the main 3D view, a frame at a time; the window keeps working meanwhile. The parts are left
	/// as they were.
	/// </summary>
	internal class ElementAnimator
	{
		private const int FramesPerMove = 25;

		private bool m_running;

		/// <summary>Opens and closes the parts once, or again and again until stopped; returns when done or stopped.</summary>
		public void Animate(List<RoomObject> roomObjects, bool repeat)
		{
			List<TransformableObject3DPart> parts = roomObjects
				.SelectMany(roomObject => roomObject.GetTransformableGeometries().OfType<TransformableRoomObjectGeometry>())
				.Select(geometry => geometry.TransformablePart).ToList();
			if (m_running || parts.Count == 0)
				return;
			double[] angles = parts.Select(part => part.Angle).ToArray();
			double[] shifts = parts.Select(part => part.Shift).ToArray();
			m_running = true;
			do
			{
				for (int frame = 1; frame <= 2 * FramesPerMove && m_running; frame++)
				{
					// Out to the largest angle and shift in the first half, back in the second.
					double open = frame <= FramesPerMove ? (double)frame / FramesPerMove : 2d - (double)frame / FramesPerMove;
					for (int i = 0; i < parts.Count; i++)
					{
						parts[i].Angle = angles[i] + (parts[i].MaxAngle - angles[i]) * open;
						parts[i].Shift = shifts[i] + (parts[i].MaxShift - shifts[i]) * open;
					}
					Show(roomObjects);
					Application.DoEvents();
					Thread.Sleep(20);
				}
			}
			while (repeat && m_running);
			for (int i = 0; i < parts.Count; i++)
			{
				parts[i].Angle = angles[i];
				parts[i].Shift = shifts[i];
			}
			Show(roomObjects);
			m_running = false;
		}

		public void Stop()
		{
			m_running = false;
		}

		private static void Show(List<RoomObject> roomObjects)
		{
			View3D view = View3DManager.GetMainView();
			if (view == null)
				return;
			foreach (RoomObject roomObject in roomObjects)
				view.Transform(roomObject);
			view.Invalidate();
		}
	}
}
