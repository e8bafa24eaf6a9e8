/*
 * Fills the learning-videos panel with two YouTube playlists, getting-started tutorials and recent
 * videos, chosen by the current user's language. InitControl starts the refresh. Each playlist is
 * fetched on its own background task, and the result is marshalled to the UI thread through the
 * Dispatcher before the matching video view is filled. Both tasks share the
 * CancellationTokenSource kept in TokenSource and check it before fetching and again before
 * touching the UI, so cancelling it drops results that arrive late. Each of the two labels opens
 * its playlist in the system's default handler on a left click.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.MiroTo.VideoServices;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// Interaction logic for LearnWithPriteZaControl.xaml
    /// </summary>
    public partial class LearnWithPriteZaControl : UserControl
    {
        public LearnWithPriteZaControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only starts the asynchronous refresh, so it returns before either video list has been
        /// filled.
        /// </summary>
        public void InitControl()
        {
            RefresVideoLists();
        }

        internal void InitStringResources()
        {
            m_openTrainingCenterLabel.Content = ControlsStrings.OPEN_TRAINING_CENTER;
            m_recentVideoView.SetHeaderText(ControlsStrings.RECENT_VIDEOS);
            m_recentVideoView.InitStringResources();
            m_gettingStartedVideoView.SetHeaderText(ControlsStrings.GET_STARTED);
            m_gettingStartedVideoView.InitStringResources();
        }

        public CancellationTokenSource TokenSource { get; set; }

        /// <summary>
        /// Returns at once when the customer-id check on the current user settings is true, and
        /// those users get no video lists. Otherwise it creates a fresh token source and starts two
        /// independent tasks. An exception while starting one task is swallowed, so it does not
        /// stop the other.
        /// </summary>
        internal void RefresVideoLists()
        {
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            { 
                return;
            }

            try
            {
                TokenSource = new CancellationTokenSource();
                // Each lambda captures a local copy rather than the property, so a later call that
                // replaces TokenSource does not change which source a running task checks.
                CancellationTokenSource token = TokenSource;
                System.Threading.Tasks.Task tutorialTask = new System.Threading.Tasks.Task(() => { RefreshVideoTutorialList(token); });
                tutorialTask.Start();
            }
            catch (Exception ) { }

            try
            {
                CancellationTokenSource token = TokenSource;
                System.Threading.Tasks.Task recentVidesTask = new System.Threading.Tasks.Task(() => { RefreshRecentVideosList(token); });
                recentVidesTask.Start();
            }
            catch(Exception ) { }
        }

        private void RefreshVideoTutorialList(CancellationTokenSource token)
        {
            if(token.IsCancellationRequested)
            {
                return;
            }

            string tutorialPlaylistId = YoutubeServiceHelper.GetTutorialPlayListID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
            List<VideoInfoItem> _tutorialItems = YoutubeServiceHelper.GetPlaylistItems(tutorialPlaylistId);
            // The playlist fetch runs on a pool thread, but the view controls belong to the
            // Dispatcher's thread, so filling them is queued there. The token is checked again
            // because cancellation can happen while the network call is in progress.
            Dispatcher.BeginInvoke((Delegate)(Action)(() =>
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                m_gettingStartedVideoView.Fill(_tutorialItems);
                m_gettingStartedVideoView.ShowList(1);
            }));
        }

        private void RefreshRecentVideosList(CancellationTokenSource token)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }
            string recentVideosPlaylistId = YoutubeServiceHelper.GetRecentVideosPlayListID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
            List<VideoInfoItem> _recentVideositems = YoutubeServiceHelper.GetPlaylistItems(recentVideosPlaylistId);
            // Same UI-thread hand-off and second cancellation check as the tutorial list, here
            // applied to the recent-videos view.
            Dispatcher.BeginInvoke((Delegate)(Action)(() =>
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                m_recentVideoView.Fill(_recentVideositems);
                m_recentVideoView.ShowList(1);
            }));
        }

        /// <summary>
        /// Only a left-button press acts. The YouTube playlist address is built from the same
        /// language-based playlist id the panel loads, and Process.Start hands it to the system's
        /// default handler.
        /// </summary>
        private void OnLabelOpenTrainingCenter_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                return;
            string tutorialPlaylistId = YoutubeServiceHelper.GetTutorialPlayListID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
            string tutueolaListPath = "http://www.youtube.com/playlist?list=" + tutorialPlaylistId;
            Process.Start(tutueolaListPath);
        }

        private void OnLabelMoreVideos_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                return;
            string recentVideosPlaylistId = YoutubeServiceHelper.GetRecentVideosPlayListID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
            string videosListPath = "http://www.youtube.com/playlist?list=" + recentVideosPlaylistId;
            Process.Start(videosListPath);
        }
    }
}
