/*
 * Shows a start-up splash window on its own STA thread with its own dispatcher, showing a stage
 * text, a progress bar and the product version. The UI manager's text and hide events reach the
 * window through the static instance and are marshalled to that dispatcher. Hiding plays a
 * fade-out. When the fade-out completes, the window closes, the dispatcher shuts down so the
 * thread ends, and the event handlers are removed. Messages sent before the thread has created the
 * instance are dropped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

using Priteza.Framework;
using Priteza.Framework.Edition;

namespace LorleRelApplication
{
	/// <summary>
	/// Interaction logic for WpfSplashScreen.xaml
	/// </summary>
	public partial class WpfSplashScreen
	{
		/// <summary>
		/// Written on the splash thread and read from the threads raising UI manager events.
		/// </summary>
		static WpfSplashScreen s_splashScreen;

		// The fade-out storyboard is a resource of the window (x:Name in resources makes no field).
		System.Windows.Media.Animation.Storyboard FormFadeOut => (System.Windows.Media.Animation.Storyboard)Resources["FormFadeOut"];

		public WpfSplashScreen()
		{
			InitializeComponent();			

			Priteza.Utils.WPF.LayoutUtils.CompensateDpiScaling(this, m_dataGridRoot, true);

			// These handlers run on whichever thread raises the event, so they only forward to the
			// static methods that marshal the work.
			Priteza.Framework.Get.UIManager.SetSplashScreenText += UIManager_SetSplashScreenText;
			Priteza.Framework.Get.UIManager.HideSplashScreenEvent += UIManager_HideSplashScreenEvent;
		}

		void UIManager_HideSplashScreenEvent()
		{
			WpfSplashScreen.HideSplashScreen();
		}

		void UIManager_SetSplashScreenText(string obj)
		{
			WpfSplashScreen.SetStageMessage(obj);
		}
		
		private void SetTextImpl(string text)
		{

			this.m_text.Text = text;

			// Example with Maximum 3: the start value 1 becomes 2, then 3, and then stays at 3 for
			// any later stage text.
			if ((this.m_progressBar.Value + 1) <= (this.m_progressBar.Maximum))
				this.m_progressBar.Value = this.m_progressBar.Value + 1;
			else
				this.m_progressBar.Value = this.m_progressBar.Maximum;
		}

		private void StartHiding()
		{
			this.FormFadeOut.Begin();
		}

		private void OnFormFadeOut_Completed(object sender, EventArgs e)
		{
			Close();

			// Shutting down the dispatcher lets Dispatcher.Run return, which ends the splash
			// thread.
			this.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);

			CleanUpResources();
		}

		private void CleanUpResources()
		{
			Priteza.Framework.Get.UIManager.SetSplashScreenText -= UIManager_SetSplashScreenText;
			Priteza.Framework.Get.UIManager.HideSplashScreenEvent -= UIManager_HideSplashScreenEvent;
		}

		private void SetEventsNumber(uint n)
		{
			m_progressBar.Maximum = (int) n;
		}

public static void ShowSplashScreen(uint totalEvents, uint? screenIndex)
{
	System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.PrimaryScreen;
	// The index must be below the number of screens. With two screens, index 2 falls back to the
	// primary screen.
	if (screenIndex.HasValue && System.Windows.Forms.Screen.AllScreens.Length > screenIndex.Value)
	{
		screen = System.Windows.Forms.Screen.AllScreens[screenIndex.Value];
	}

	System.Threading.Thread t = new System.Threading.Thread( () => 
			{

				// The splash is owned by this 1×1 transparent, borderless window, which sits at
				// the chosen screen's top-left corner and stays off the taskbar.
				Window window = new Window();
				window.Top= screen.Bounds.Top;
				window.Left = screen.Bounds.Left;
				window.Width = 1.0;
				window.Height = 1.0;
				window.WindowStyle = WindowStyle.None;
				window.Background = System.Windows.Media.Brushes.Transparent;
				window.AllowsTransparency = true;
				window.ShowInTaskbar = false;
				
				window.Show();

				s_splashScreen = new WpfSplashScreen();
				s_splashScreen.m_logo.Source = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(LorleRelApplication.Properties.Resources.SplashScreen_Viewer_2);
				s_splashScreen.Owner = window;
				s_splashScreen.Show();
				s_splashScreen.SetEventsNumber(totalEvents);
				s_splashScreen.m_text.Text = "Initialization...";
				s_splashScreen.m_progressBar.Value = 1;
				s_splashScreen.m_text_Version.Text = @"Version " + ProductVersionInfo.ProductVersionShort;
				s_splashScreen.Activate();

				// Pumps this thread's messages until the fade-out completion shuts the dispatcher
				// down.
				System.Windows.Threading.Dispatcher.Run();
			}
		);
	// WPF windows need a single-threaded apartment. As a background thread it cannot keep the
	// process alive.
	t.SetApartmentState(System.Threading.ApartmentState.STA);
	t.Name = "SplashScreen thread.";
	t.IsBackground = true;
	t.Start();
}

private static void SetStageMessage(string text)
{

	if (s_splashScreen != null)
	{
		// Queued asynchronously, so the caller never waits on the splash thread.
		s_splashScreen.Dispatcher.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => { s_splashScreen.SetTextImpl(text); }));
	}
}

		private static void HideSplashScreen()
		{

			if (s_splashScreen != null)
				s_splashScreen.Dispatcher.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => { s_splashScreen.StartHiding(); }));
		}
	}//WpfSplashScreen
}
