// Stand-in for AxWMPLib.AxWindowsMediaPlayer and the WMPLib interfaces it hands out (the Windows
// Media Player ActiveX interop is served by no registry): a plain player control that keeps the
// media it is given and plays nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly Player player = new Player();

        public AxHost.State OcxState { get; set; }

        public WMPLib.IWMPSettings settings => player;

        public WMPLib.IWMPControls Ctlcontrols => player;

        public WMPLib.IWMPMedia currentMedia { get; set; }

        public WMPLib.IWMPMedia newMedia(string bstrURL)
        {
            return new Media { sourceURL = bstrURL };
        }

        public void close()
        {
            player.stop();
            currentMedia = null;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private class Player : WMPLib.IWMPSettings, WMPLib.IWMPControls
        {
            public bool autoStart { get; set; } = true;

            public void play()
            {
            }

            public void stop()
            {
            }
        }

        private class Media : WMPLib.IWMPMedia
        {
            public string sourceURL { get; set; }
        }
    }
}

namespace WMPLib
{
    public interface IWMPSettings
    {
        bool autoStart { get; set; }
    }

    public interface IWMPControls
    {
        void play();
        void stop();
    }

    public interface IWMPMedia
    {
        string sourceURL { get; }
    }
}
