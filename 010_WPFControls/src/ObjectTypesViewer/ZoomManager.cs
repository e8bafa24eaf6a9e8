using System.Windows;

namespace WPFControls.ObjectTypesViewer {
	/// <summary>
	/// Stores the zoom (size of model image when in list)
	/// </summary>
	internal sealed class ZoomManager {
		private ZoomManager() {
			// Default thumbnail size in pixels, between MinZoom and MaxZoom.
			this.CurrentZoom = new Size(96, 96);
		}

		#region Singleton

		public static ZoomManager Instance {
			get {
				return m_instance ?? (m_instance = new ZoomManager());
			}
		}

		private static ZoomManager m_instance;
		#endregion Singleton
		#region Zoom
		private const double ZoomStep = 16.0;
		private const double MaxZoom = 192.0;
		private const double MinZoom = 64.0;

		/// <summary>
		/// Gets the zoom value. (Size of the image in type list)
		/// </summary>
		public Size CurrentZoom {
			get;
			private set;
		}

		/// <summary>
		/// Zoom +
		/// </summary>
		public void ZoomIn() {
			this.CurrentZoom = new Size(this.CurrentZoom.Width + ZoomStep, this.CurrentZoom.Height + ZoomStep);
			// The step goes past the maximum and then snaps back: from 192, 192 + 16 = 208 becomes
			// 192.
			if (this.CurrentZoom.Width > MaxZoom || this.CurrentZoom.Height > MaxZoom) {
				this.CurrentZoom = new Size(MaxZoom, MaxZoom);
			}
		}

		/// <summary>
		/// Zoom -
		/// </summary>
		public void ZoomOut() {
			this.CurrentZoom = new Size(this.CurrentZoom.Width - ZoomStep, this.CurrentZoom.Height - ZoomStep);
			// Uses <=, so a step that lands exactly on 64 resets to 64 as well.
			if (this.CurrentZoom.Width <= MinZoom || this.CurrentZoom.Height <= MinZoom) {
				this.CurrentZoom = new Size(MinZoom, MinZoom);
			}
		}

		/// <summary>
		/// Set current zoom to a specified value.
		/// </summary>
		public void SetCurrentZoom(double width, double height) {
			this.CurrentZoom = new Size(width, height);
		}
		#endregion Zoom
	}
}
