/*
 * Keeps up to four preview thumbnails of the current room in static fields that both getters
 * share, each paired with the viewpoint that rendered it. GetBigImageControlPreviews renders one
 * main image at one size and three extra images at a second size. GetSmallImageControlPreviews
 * renders three images at a single size into the same fields. A cached image is reused unless
 * RegeneratePreview is set, the image is missing, or it is narrower than the requested width. When
 * the room does not enable the wash-basin side view or the from-door view, a left or right
 * viewpoint is rendered in its place.
 */
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Document.Thumbnails;
using static Priteza.Framework.Get;
using System.Collections.Generic;
using System.Drawing;

namespace Priteza.MiroTo.Configurator
{
    public class PreviewGenerator
    {
        /// <summary>
        /// Forces a re-render on the next getter call; that call resets it to false, so a later
        /// call to the other getter sees false and may reuse images it would not have rendered
        /// itself.
        /// </summary>
        public static bool RegeneratePreview { get; set; }

        /// <summary>
        /// The Key stays null until a getter first fills the slot. The big getter writes all four
        /// slots and the small getter writes three, so a slot may hold an image rendered at either
        /// getter's size.
        /// </summary>
        private static KeyValuePair<Image, Viewpoint> _sideViewOfWashBasinImage;
        private static KeyValuePair<Image, Viewpoint> _topViewImage;
        private static KeyValuePair<Image, Viewpoint> _fromDoorImage;
        private static KeyValuePair<Image, Viewpoint> _leftViewImage;

        /// <summary>
        /// Returns images for controls
        /// </summary>
        public static List<KeyValuePair<Image, Viewpoint>> GetBigImageControlPreviews(Size mainImageSize, Size edditionalImageSize)
        {
            // Only a narrower image forces a re-render; a cached image 400 wide serves a request
            // for 300 and is returned at 400, not resized.
            if (RegeneratePreview || _sideViewOfWashBasinImage.Key == null || _sideViewOfWashBasinImage.Key.Size.Width < mainImageSize.Width)
            {
                SideViewOfWashBasin viewPoint = new SideViewOfWashBasin();
                if (viewPoint.IsEnabled(Priteza.Framework.Get.CurRoom))
                {
                    _sideViewOfWashBasinImage = new KeyValuePair<Image, Viewpoint>(ProjectThumbnailMaker.GetThumbnail(mainImageSize, viewPoint, false),viewPoint);
                }
                else
                {
                    // The slot named for the wash basin may hold a left view here; callers can
                    // tell which from the pair's Value.
                    LeftViewpoint viewPoint2 = new LeftViewpoint();
                    _sideViewOfWashBasinImage = new KeyValuePair<Image, Viewpoint>(ProjectThumbnailMaker.GetThumbnail(mainImageSize, viewPoint2, false), viewPoint2);
                }
            }

            // All three extra images come from one batch call below, so if any one of them is
            // stale, all three are rendered again.
            if (RegeneratePreview || _topViewImage.Key == null || _topViewImage.Key.Size.Width < edditionalImageSize.Width || _fromDoorImage.Key == null || _fromDoorImage.Key.Size.Width < edditionalImageSize.Width || _leftViewImage.Key == null || _leftViewImage.Key.Size.Width < edditionalImageSize.Width)
            {
                List<Viewpoint> Viewpoints = new List<Viewpoint>();
                Viewpoints.Add(new TopViewpoint());
                FromDoorViewpoint fromDoorViewpoint = new FromDoorViewpoint();
                if (fromDoorViewpoint.IsEnabled(Priteza.Framework.Get.CurRoom))
                {
                    Viewpoints.Add(fromDoorViewpoint);
                }
                else
                {
                    Viewpoints.Add(new RightViewpoint());
                }
                Viewpoints.Add(new LeftViewpoint());
                // Results are read by index, so the order in which viewpoints were added above
                // (top, from-door or right, left) must match the assignments below.
                List<Image> edditionalImages = ProjectThumbnailMaker.GetThumbnail(edditionalImageSize, Viewpoints, true); // Get images
                _topViewImage = new KeyValuePair<Image, Viewpoint>(edditionalImages[0],Viewpoints[0]);
                _fromDoorImage = new KeyValuePair<Image, Viewpoint>(edditionalImages[1], Viewpoints[1]);
                _leftViewImage = new KeyValuePair<Image, Viewpoint>(edditionalImages[2], Viewpoints[2]);
            }
            // Cleared even when nothing was rendered.
            RegeneratePreview = false;
            // Order is main, top, from-door (or right), left.
            return new List<KeyValuePair<Image, Viewpoint>>() { _sideViewOfWashBasinImage, _topViewImage, _fromDoorImage, _leftViewImage };
        }

        /// <summary>
        /// Returns images for controls
        /// </summary>
        public static List<KeyValuePair<Image, Viewpoint>> GetSmallImageControlPreviews(Size imageSize)
        {
            // An image the big getter left in the side slot at the main size passes this check as
            // long as it is at least as wide as imageSize.
            if (RegeneratePreview || _topViewImage.Key == null || _topViewImage.Key.Size.Width < imageSize.Width || _sideViewOfWashBasinImage.Key == null || _sideViewOfWashBasinImage.Key.Size.Width < imageSize.Width || _fromDoorImage.Key == null || _fromDoorImage.Key.Size.Width < imageSize.Width)
            {
                List<Viewpoint> Viewpoints = new List<Viewpoint>();
                Viewpoints.Add(new TopViewpoint());
                SideViewOfWashBasin viewpoint = new SideViewOfWashBasin();
                if (viewpoint.IsEnabled(Priteza.Framework.Get.CurRoom))
                {
                    Viewpoints.Add(viewpoint);
                }
                else
                {
                    Viewpoints.Add(new LeftViewpoint());
                }
                FromDoorViewpoint viewpoint1 = new FromDoorViewpoint();
                if (viewpoint1.IsEnabled(Priteza.Framework.Get.CurRoom))
                {
                    Viewpoints.Add(viewpoint1);
                }
                else
                {
                    Viewpoints.Add(new RightViewpoint());
                }
                List<Image> previewImages = ProjectThumbnailMaker.GetThumbnail(imageSize, Viewpoints, false); // Get images
                // Indexes 0 to 2 follow the add order above: top, side (or left), from-door (or
                // right).
                _topViewImage = new KeyValuePair<Image, Viewpoint>(previewImages[0], Viewpoints[0]); ;
                _sideViewOfWashBasinImage = new KeyValuePair<Image, Viewpoint>(previewImages[1], Viewpoints[1]);
                _fromDoorImage = new KeyValuePair<Image, Viewpoint>(previewImages[2], Viewpoints[2]);
            }
            RegeneratePreview = false;
            // The left slot is neither refreshed nor returned here.
            return new List<KeyValuePair<Image, Viewpoint>>() { _topViewImage, _sideViewOfWashBasinImage, _fromDoorImage };
        }

        /// <summary>
        /// Returns true if any style preview was generated
        /// </summary>
        public static bool IsPreviewGenerated()
        {
            // Returns true once either getter has filled any slot; nothing in this class sets a
            // slot back to null.
            if (_topViewImage.Key != null)
            {
                return true;
            }
            if (_sideViewOfWashBasinImage.Key != null)
            {
                return true;
            }
            if (_fromDoorImage.Key != null)
            {
                return true;
            }
            if (_leftViewImage.Key != null)
            {
                return true;
            }
            return false;
        }
    }
}
