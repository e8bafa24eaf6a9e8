using System.Linq;
using AxWMPLib;
using Priteza.MiroTo.ProjectBrowser;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The project browser's video view: built from its designer state it hosts the media player (no
    /// "not installed" notice); ShowVideo hands the player the clip, StopPlayer leaves none loaded.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class VideoViewTests
    {
        [Fact]
        public void ShowVideoLoadsTheClipAndStopPlayerClearsIt()
        {
            using (var view = new VideoView())
            {
                AxWindowsMediaPlayer player = view.Controls.OfType<AxWindowsMediaPlayer>().Single();
                Assert.Single(view.Controls);
                Assert.False(player.settings.autoStart);

                view.ShowVideo("/tmp/clip.avi");
                Assert.Equal("/tmp/clip.avi", player.currentMedia.sourceURL);

                view.StopPlayer();
                Assert.Null(player.currentMedia);
            }
        }
    }
}
