/*
 * Immutable display item pairing a sanitary object with its name, description, image file name and
 * decoded image.
 */
using System.Windows.Media;

using Priteza.Datamodel.Architect.SanitaryObjects;
using WPFControls.Utils;

namespace WPFControls.ObjectTypesViewer
{
    public sealed class SaniObject
    {
        public SaniObject(ISanitary sanitary, string nameText, string description, string imageFilename)
        {
            Sanitary = sanitary;
            NameText = nameText;
            Description = description;
            ImageFileName = imageFilename;

            // The image is decoded once in the constructor, so reading Image later does no further
            // decoding.
            Image = ImageUtils.GetDecodedImage(imageFilename);
        }

        public ISanitary Sanitary { get; private set; }
        public string NameText { get; private set; }
        public string Description { get; private set; }
        public ImageSource Image { get; private set; }
        public string ImageFileName { get; private set; }
    }
}
