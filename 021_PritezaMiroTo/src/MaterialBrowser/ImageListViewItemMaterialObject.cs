/*
 * A list-view item wraps a library entry and keeps the entry itself in Tag. Its image file is the
 * material's thumbnail, or else a file under the library path named after the diffuse map, and is
 * cleared if that file is not on disk. When no image has been loaded yet, GetImage decodes the
 * diffuse map for a material or uses a folder icon for a brand and keeps the result. Refresh drops
 * the loaded image and redoes the file choice, so the next GetImage reloads it.
 */
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.Util;
using Priteza.Framework;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.MaterialBrowser
{
    /// <summary>
    /// This class is the ImageListViewItemMaterialObject a Tag is a object's material object.
    /// </summary>
    class ImageListViewItemMaterialObject : ImageListViewItem
    {
        /// <summary>
        /// Initializes a new instance of the ImageListViewItemMaterialObject class.
        /// </summary>
        /// <param name="libraryListItem"></param>
        public ImageListViewItemMaterialObject(IMaterialLibraryListItem libraryListItem)
        {
            // A non-material entry keeps only its name here, and the file check below runs against
            // whatever image file name the item already has.
            this.Text = libraryListItem.Name;
            
            if (libraryListItem is MaterialObject)
            {
                MaterialObject materialObject = libraryListItem as MaterialObject;

                if (!string.IsNullOrEmpty(materialObject.ThumbnailFileName))
                {
                    SetImageFileName(materialObject.ThumbnailFileName);
                }
                else if (materialObject.Material.DiffuseMap != null)
                {
                    SetImageFileName(PritezaSettings.MaterialLibraryPath + "\\" 
                        + materialObject.Material.DiffuseMap.GetPreferredExportFilename());
                }
            }

            // A file name pointing at a missing file is cleared, so GetImage falls back to
            // decoding the diffuse map instead.
            if (!File.Exists(this.ImageFileName))
            {
                SetImageFileName(string.Empty);
            }

            this.Tag = libraryListItem;
        }

        /// <summary>
        /// Gets the image of the item.
        /// </summary>
        /// <returns>The image of the item.</returns>
        public override Image GetImage()
        {
            // The base image comes from the image file when one is set; the fallbacks below run
            // only when it yields nothing.
            Image image = base.GetImage();

            if (image == null)
            {
                MaterialObject materialObject = this.Tag as MaterialObject;
                if (materialObject != null)
                {
                    // The decoded image is kept with SetImage so the diffuse map is not decoded
                    // again on the next call.
                    SetImage(image = GetImage(materialObject));
                }

                MaterialBrand database = this.Tag as MaterialBrand;
                if (database != null)
                {
                    SetImage(image = SkinManager.GetImageById("\\ImageListView\\Pack_folder_256.png"));
                }
            }

            return image;
        }

        /// <summary>
        /// Gets the image of the given material object..
        /// </summary>
        /// <param name="materialObject">The Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary.MaterialObject to get the image from.</param>
        /// <returns>The image of the material object.</returns>
        public static Image GetImage(MaterialObject materialObject)
        {
            // Returns null when the material has no diffuse map.
            Image image = null;
            if (materialObject.Material.DiffuseMap != null)
            {
                Stream diffuseMapStream = materialObject.Material.DiffuseMap.GetStream();
                Image diffuseMap = null;
                // DecodeStream may return null, and then the original stream is read directly.
                Stream decompressStream = ImageUtil.DecodeStream(diffuseMapStream);

                // Only a stream created by decoding belongs to this method, so only that one is
                // disposed.
                bool needsDispose = decompressStream != null;
                if (decompressStream == null)
                {
                    decompressStream = diffuseMapStream;
                }
                try
                {
                    diffuseMap = ImageUtil.ReadImageFromStream(decompressStream, true);
                }
                finally
                {
                    // if there was decompression, the stream will be disposed here
                    if (needsDispose)
                    {
                        decompressStream.Dispose();
                    }
                }
                image = diffuseMap;
            }

            return image;
        }

        /// <summary>
        /// Refreshes the item.
        /// </summary>
        public void Refresh()
        {
            // Clearing the image first makes the next GetImage reload it, even when the tag is not
            // a material object.
            SetImage(null);
            MaterialObject materialObject = this.Tag as MaterialObject;
            if (materialObject == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(materialObject.ThumbnailFileName))
            {
                SetImageFileName(materialObject.ThumbnailFileName);
            }
            else if (materialObject.Material.DiffuseMap != null)
            {
                SetImageFileName(PritezaSettings.MaterialLibraryPath + "\\" 
                    + materialObject.Material.DiffuseMap.GetPreferredExportFilename());
            }

            if (!File.Exists(this.ImageFileName))
            {
                SetImageFileName(string.Empty);
            }
        }
    }
}
