using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;

namespace MelneNix.Controls
{
	/// <summary>
	/// Shown modally while the viewer opens a project, a panorama or a 3D object: once on screen it
	/// runs OperationMethod on the UI thread (the operations build the scene and the 3D view), keeps
	/// its result, and closes. The method is used once and then cleared.
	/// </summary>
	public class LoadingProgressForm : Form
	{
		private readonly Label m_labelLoading;

		public LoadingProgressForm()
		{
			m_labelLoading = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = FrameworkStrings.LOADING_STRING };
			Controls.Add(m_labelLoading);
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Size = new Size(300, 80);
		}

		/// <summary>The operation to run when the form is next shown.</summary>
		public Func<object> OperationMethod { get; set; }

		/// <summary>What the last operation returned (null when it failed).</summary>
		public object OperationResult { get; private set; }

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Update();
			Func<object> operation = OperationMethod;
			OperationMethod = null;
			OperationResult = null;
			try
			{
				if (operation != null)
				{
					using (new WaitCursor())
					{
						OperationResult = operation();
					}
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("LoadingProgressForm::OnShown", ex);
			}
			Close();
		}
	}
}
