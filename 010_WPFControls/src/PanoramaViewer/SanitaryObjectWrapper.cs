using System;
using System.Windows.Media.Imaging;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace WPFControls.PanoramaViewer
{
    /// <summary>
    /// This class serves as a container for a specific sanitary object harbouring icons and designations.
    /// </summary>
    [NineRays.Obfuscator.NotObfuscate]
    public sealed class SanitaryObjectWrapper
    {
        /// <summary>
        /// Parameterless constructor used for design-time or sample data; Sanitary and Name stay
        /// null.
        /// </summary>
        public SanitaryObjectWrapper()
        {
            // Absolute file path; BitmapFrame.Create throws if that file is missing.
            Thumbnail = BitmapFrame.Create(new Uri(@"d:\1\Jolly_03_Brass.png", UriKind.Absolute));
        }

        public SanitaryObjectWrapper(ISanitary sanitary, string name, BitmapFrame thumbnail)
        {
            this.Sanitary = sanitary;
            Thumbnail = thumbnail;
            Name = name;
        }

        public ISanitary Sanitary { get; private set; }        
        public string Name { get; private set; }
        public BitmapFrame Thumbnail { get; private set; }
    }
}
