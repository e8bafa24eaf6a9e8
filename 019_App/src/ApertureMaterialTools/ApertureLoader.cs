using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Framework.Diagnostics;
using Priteza.LevelEditor.ApertureConstructor.XMLDescriptor;
namespace ApertureMaterialTools
{
	/// <summary>
    /// .CAP Utility class that handles .CAP loading tasks.
    /// based on XML serialization / deserialization.
	/// </summary>
    static class ApertureLoader
    {
        /// <summary>
        /// Loads all APERTURES in the   specified directory.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="ot"></param>
        /// <returns></returns>
        public static List<Tuple<Image, ListViewItem>> LoadApertureItems(string directory, OpeningType ot)
        {
            // The result holds one entry per aperture that LoadApertures accepted, in the same
            // order; an empty or missing directory gives an empty list.
            var items = new List<Tuple<Image, ListViewItem>>();
            var windows = LoadApertures(directory, ot);
                foreach (var window in windows)
                {
                    // The image may be null when no preview file sits next to the .cap file;
                    // callers get the tuple anyway.
                    var image = LoadCAPImage(window.OriginalFileName);
                    // The aperture itself rides in Tag so a selected list item leads straight back
                    // to its definition.
                    var item = new ListViewItem(window.Name) {Tag = window};
                    items.Add(new Tuple<Image, ListViewItem>(image, item));
                }
            return items;
        }

        /// <summary>
        /// Loads all APERTURES of a specified <see cref="OpeningType"/> in the specified directory
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="ot"></param>
        public static List<ConstructiveAperture> LoadApertures(string directory, OpeningType ot)
        {
            var apertures = new List<ConstructiveAperture>();
            // A missing directory is not an error here: the caller simply gets no apertures.
            if (!Directory.Exists(directory)) return apertures;
            string[] capFiles = Directory.GetFiles(directory, "*.cap");
            foreach (string file in capFiles)
            {
                try
                {
                    // A file that throws while loading is reported and skipped, so one bad file
                    // never stops the rest from loading.
                    ConstructiveAperture csAp = ApertureSerializer.Instance.LoadAperture(file); //work with/convert to CS file
                    // Only apertures of the requested opening type are kept; a null result is
                    // skipped silently with no report.
                    if (csAp == null || csAp.OpeningType != ot) continue;
                    // LoadApertureItems later swaps this path's extension to find the preview
                    // image, so it must be the real .cap path.
                    csAp.OriginalFileName = file; //save the file from which the aperture was loaded
                    apertures.Add(csAp);
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("CAPLoader::LoadCAPs", "error loading file: " + file, ex, "", true);
                }
            }
            return apertures;
        }


        /// <summary>
        /// Looks for a preview beside the .cap file in the order jpg, png, jpeg; "door.cap" tries
        /// "door.jpg" first. Image.FromFile keeps the file locked while the image lives.
        /// </summary>
        private static Image LoadCAPImage(string fileName)
        { //search for jpg first
            string imageFileName = Path.ChangeExtension(fileName, "jpg");
            if (File.Exists(imageFileName))
                return Image.FromFile(imageFileName);

            //search for png
            imageFileName = Path.ChangeExtension(fileName, "png");
            if (File.Exists(imageFileName))
                return Image.FromFile(imageFileName);

            //search for jpeg
            imageFileName = Path.ChangeExtension(fileName, "jpeg");
            if (File.Exists(imageFileName))
                return Image.FromFile(imageFileName);

            // Reaching here means none of the three extensions exist; the caller receives null.
            ErrorManager.Report("CAPLoader::LoadCAPImage", "image file for CAP wasn't found: " + fileName, true, true, "");
            return null;
        }
    }
}
