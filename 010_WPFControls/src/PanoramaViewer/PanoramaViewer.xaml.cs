/*
 * Shows a panorama image on a 3D viewport and turns mouse drags, key presses and wheel steps into
 * camera animation or zoom, with the animations handed to a RotatorHelper. Drag state is shared
 * across the mouse handlers: mouse down sets m_isDragging and the start point, each move sends the
 * delta since the last point it acted on, and mouse up clears the flag. A 30-second timer starts
 * the helper's idle panorama, and the helper's IdleChanged event starts or stops that timer.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using Priteza.Utils.WPF;
using Priteza.WPF.PanoramaViewer.Helpers;
using Image = System.Drawing.Image;
using Point = System.Windows.Point;
using Size = System.Drawing.Size;

namespace WPFControls.PanoramaViewer
{
	public partial class PanoramaViewer : UserControl
	{
		private bool m_isDragging;
		private Point m_mousePosition;
		private Point m_prevPosition;
		private readonly RotatorHelper m_helper;
		private readonly DispatcherTimer m_idleTimer;
		/// <summary>
		/// Cap, in pixels, on the longer side of an image given to SetImage.
		/// </summary>
		private const int MAXIMUM_IMAGE_SIZE = 4048;

		public PanoramaViewer()
		{
			InitializeComponent();

			m_idleTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(30) };
			m_idleTimer.Tick += IdleTimer_Tick;
			m_idleTimer.Start();

			m_helper = new RotatorHelper((System.Windows.Media.Animation.Storyboard)Resources["rotsb"], panoramaViewPort);
			m_helper.IdleChanged += RotatorHelper_IdleChanged;
		}

		public void SetImage(Image image)
		{
			Size originalSize = image.Size;
			int maxImgDimension = Math.Max(originalSize.Width, originalSize.Height);
			if (maxImgDimension > MAXIMUM_IMAGE_SIZE)
			{
				// The ratio keeps the aspect: an 8096x4048 image gives downScale 2 and becomes
				// 4048x2024.
				double downScale = (double)maxImgDimension / MAXIMUM_IMAGE_SIZE;
				image = new Bitmap(image, (int)(originalSize.Width / downScale), (int)(originalSize.Height / downScale));
			}
			Bitmap bitmap = image as Bitmap;
			imageBrush.ImageSource = bitmap != null ? bitmap.ToImageSource() : image.ToImageSource();
		}

		private void RotatorHelper_IdleChanged(object sender, RotatorHelper.IdleEventArgs e)
		{
			// The idle countdown runs only while the helper reports idle, so user-driven motion
			// holds off the idle panorama.
			if (e.IsIdle)
				m_idleTimer.Start();
			else
				m_idleTimer.Stop();
		}

		private void IdleTimer_Tick(object sender, EventArgs e)
		{
			m_helper.IdlePanoramaBegin();
		}

		private void rotUp_Changed(object sender, EventArgs e)
		{
			// Only quaternion rotations are clamped; any other rotation type is left untouched.
			if (!(upTr.Rotation is QuaternionRotation3D)) return;

			Quaternion oldQuaternion = ((QuaternionRotation3D)upTr.Rotation).Quaternion;
			((QuaternionRotation3D)upTr.Rotation).Quaternion = m_helper.StopOnCeilOrFloor(oldQuaternion);
		}

		private void DockPanel_MouseWheel(object sender, MouseWheelEventArgs e)
		{
			//scroll mouse wheel up
			if (camera.FieldOfView > 30 && e.Delta > 0 ||
				// or scroll wheel down
				camera.FieldOfView <= 120 && e.Delta < 0)
			{
				// One notch (Delta 120) narrows the field of view by 12 degrees, which zooms in.
				// The limits are tested before the step, so a field of view of 35 becomes 23.
				camera.FieldOfView -= e.Delta / 10D;
			}
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			m_helper.StartKeyboardAnimation(e.Key);
		}

		private void DockPanel_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Events already handled by a child are left alone, so a drag does not start under
			// them.
			if (e.Handled) return;
			if (e.LeftButton != MouseButtonState.Pressed) return;

			// Takes keyboard focus so that later key presses can reach Window_KeyDown.
			Focus();
			panoramaViewPort.Cursor = Cursors.ScrollAll;
			m_isDragging = true;
			m_prevPosition = e.GetPosition(panoramaViewPort);
			e.Handled = true;
		}

		private void DockPanel_MouseMove(object sender, MouseEventArgs e)
		{
			if (!m_isDragging) return;

			m_mousePosition = e.GetPosition(panoramaViewPort);
			double panAngle = m_mousePosition.X - m_prevPosition.X;
			// Screen Y grows downward, so the subtraction is reversed to make an upward drag a
			// positive tilt.
			double tiltAngle = m_prevPosition.Y - m_mousePosition.Y;

			// Moves under 2 pixels on both axes are ignored without updating m_prevPosition, so
			// small moves add up until one axis passes the threshold.
			if (Math.Abs(panAngle) < 2 && Math.Abs(tiltAngle) < 2) return;

			const double speedCoefficient = 15;
			const bool isFull = false;
			// Pixel deltas are scaled by 15, so a 4-pixel drag asks for a 60-unit pan.
			m_helper.StartMouseAnimation(panAngle * speedCoefficient, tiltAngle * speedCoefficient, isFull, cameraGroup);
			m_prevPosition = m_mousePosition;
		}

		private void DockPanel_MouseUp(object sender, MouseButtonEventArgs e)
		{
			if (e.Handled) return;
			if (!m_isDragging) return;

			m_isDragging = false;
			e.Handled = true;
			panoramaViewPort.Cursor = Cursors.Arrow;
		}

		public void PerformMouseWheel(System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			// Wraps a Windows Forms wheel delta in a WPF event, with timestamp 0, so hosts can
			// reuse the zoom logic.
			DockPanel_MouseWheel(this, new MouseWheelEventArgs(Mouse.PrimaryDevice, 0, mouseEventArgs.Delta));
		}
	}
}
