/*
 * Hosts a Windows Media Player ActiveX control inside a user control. If the player cannot be
 * created, a centred label with a "not installed" message is shown instead. The constructor builds
 * the player by hand after InitializeComponent. ShowVideo stops any current clip, docks and raises
 * the player, loads the file and starts playback. StopPlayer stops, closes and clears the current
 * media. Both public methods return at once when the player field is null, which is the state the
 * constructor's fallback path leaves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;

namespace Priteza.MiroTo.ProjectBrowser
{
	public class VideoView : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Created only on the fallback path in the constructor; it stays null whenever the media
		/// player was built successfully.
		/// </summary>
		private System.Windows.Forms.Label m_noMoviePlayerInstalledLabel;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Null after a failed construction; the early returns in ShowVideo and StopPlayer rely on
		/// this to stay silent when no player exists.
		/// </summary>
		private AxWMPLib.AxWindowsMediaPlayer m_axWindowsMediaPlayer;		

		public VideoView()
		{
			InitializeComponent();
			
			try
			{
				// no need to manipulate the UI if we can create a windows media player instance
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoView));
				m_axWindowsMediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
				// Added to Controls before it is initialised, so that the catch block can find it
				// with Controls.Contains and remove it if any later step throws.
				Controls.Add(m_axWindowsMediaPlayer);
				SuspendLayout();
				try
				{
					((System.ComponentModel.ISupportInitialize)(m_axWindowsMediaPlayer)).BeginInit();
					m_axWindowsMediaPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
					m_axWindowsMediaPlayer.Enabled = true;
					m_axWindowsMediaPlayer.Location = new System.Drawing.Point(0, 0);
					m_axWindowsMediaPlayer.Name = "m_axWindowsMediaPlayer";
					// Restores the control's saved state from this type's resources; any exception
					// here or in the steps around it sends control to the catch block.
					m_axWindowsMediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("m_axWindowsMediaPlayer.OcxState")));

					((System.ComponentModel.ISupportInitialize)(m_axWindowsMediaPlayer)).EndInit();
					// With autoStart off, assigning currentMedia in SelectDialogMovieClip only
					// loads a clip, so playback begins only through the explicit play call in
					// ShowVideo.
					m_axWindowsMediaPlayer.settings.autoStart = false;
					// Forces the underlying control to be created now, so a failure surfaces
					// inside this try instead of later when the view is first shown.
					m_axWindowsMediaPlayer.CreateControl();
				}
				finally
				{
					ResumeLayout(false);
				}
			}
			catch
			{
				// remove the media player
				if (Controls.Contains(m_axWindowsMediaPlayer))
				{
					Controls.Remove(m_axWindowsMediaPlayer);
				}
				// A null player is the marker for the fallback state that every public method
				// checks.
				m_axWindowsMediaPlayer = null;

				// add a label instead
				m_noMoviePlayerInstalledLabel = new Label();
				m_noMoviePlayerInstalledLabel.AutoSize = false;
				m_noMoviePlayerInstalledLabel.Dock = System.Windows.Forms.DockStyle.Fill;
				m_noMoviePlayerInstalledLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                m_noMoviePlayerInstalledLabel.Text = FrameworkStrings.WINDOWS_MEDIA_PLAYER_NOT_INSTALLED;
				// Keeps the label's current font family but sets the size to 14 points.
				m_noMoviePlayerInstalledLabel.Font = new Font(m_noMoviePlayerInstalledLabel.Font.FontFamily, 14.0f);
				Controls.Add(m_noMoviePlayerInstalledLabel);
			}
		}

		public void ShowVideo(string filename)
		{
			if (m_axWindowsMediaPlayer == null)
			{
				return;
			}

			try
			{
				// Closes whatever clip was loaded before, so the new file replaces it rather than
				// queuing behind it.
				StopPlayer();

				// adjust the size of the player and show it when a movie is selected
				m_axWindowsMediaPlayer.Location = new System.Drawing.Point(0, 0);
				m_axWindowsMediaPlayer.Dock = DockStyle.Fill;
				m_axWindowsMediaPlayer.BringToFront();

				SelectDialogMovieClip(filename);
				m_axWindowsMediaPlayer.Ctlcontrols.play();
			}
			catch (System.Exception ex)
			{
				// After a failure the player is stopped, so a partly loaded clip does not keep
				// running.
				ErrorManager.Report("Priteza::LivingWall::VideoView::ShowVideo", ex.Message, true, true, "");
				m_axWindowsMediaPlayer.Ctlcontrols.stop();
			}
		}

		public void StopPlayer()
		{
			if (m_axWindowsMediaPlayer == null)
			{
				return;
			}

			try
			{
				m_axWindowsMediaPlayer.Ctlcontrols.stop();
				m_axWindowsMediaPlayer.close();
				// Passing null assigns an empty media item and then closes again, leaving no
				// current media.
				SelectDialogMovieClip(null);
			}
			catch (System.Exception ex)
			{
				ErrorManager.Report("ProjectBrowserForm::ResetMoviePlayer", "ResetMoviePlayer Failed", ex, "", true);
			}
		}

		 /// <summary>
		 /// Wraps the file in a new media item and makes it current; for a null filename the player
		 /// is closed afterwards so nothing stays loaded.
		 /// </summary>
		 void SelectDialogMovieClip(string filename)
		{
			m_axWindowsMediaPlayer.currentMedia = m_axWindowsMediaPlayer.newMedia(filename);
			if (filename == null)
			{
				m_axWindowsMediaPlayer.close();
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on an explicit Dispose, not when called from a
			// finaliser.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// VideoView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Name = "VideoView";
			this.Size = new System.Drawing.Size(497, 492);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
