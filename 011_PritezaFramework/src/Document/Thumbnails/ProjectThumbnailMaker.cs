/*
 * Forwards project thumbnail and 3D screenshot requests to one IThumbnailMaker3D, registered once
 * through SetThMakerInstance. Most methods return null or do nothing while no maker is registered.
 * The three GetCurrent3DViewImage overloads call the maker directly, so they need registration
 * first. Offscreen rendering of several thumbnails is bracketed by EnterOffscreenRenderMode and
 * ExitOffscreenRenderMode.
 */
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Document.Thumbnails
{
    public class ProjectThumbnailMaker
    {
        private static IThumbnailMaker3D _builderThMaker;

        /// <summary>
        /// The first non-null maker stays; later calls are ignored.
        /// </summary>
        public static void SetThMakerInstance(IThumbnailMaker3D maker3D)
        {
            if (_builderThMaker == null)
            {
                _builderThMaker = maker3D;
            }
        }

        /// <summary>
        /// Uses a fixed top viewpoint and keeps the current rendering style.
        /// </summary>
        public static Image GetThumbnail(Size size)
        {
            return _builderThMaker == null ? null : _builderThMaker.GetThumbnail(size, new TopViewpoint(), false);
        }

        /// <summary>
        /// The level that the renders asked with useSetLevel show in place of the design's current level (a level of
        /// the renderer's own, such as a room's copy); null shows the design again.
        /// </summary>
        public static Level SetLevel { get; private set; }

        /// <summary>
        /// Stores the level for later renders; passing null clears it.
        /// </summary>
        public static void ShowOnLevel(Level level)
        {
            SetLevel = level;
        }

        public static Image GetThumbnail(Size size, Viewpoint viewpoint, bool resetRenderingStyle = false,
            bool useFastestEffectsQuality = true, bool useSetLevel = false)
        {
            return _builderThMaker == null ? null
                : _builderThMaker.GetThumbnail(size, viewpoint, resetRenderingStyle, useFastestEffectsQuality, useSetLevel);
        }

        /// <summary>
        /// One thumbnail per viewpoint, in the order of the list (the configurator's preview strip).
        /// </summary>
        public static System.Collections.Generic.List<Image> GetThumbnail(Size size, System.Collections.Generic.List<Viewpoint> viewpoints, bool resetRenderingStyle)
        {
            // The single-view overload's defaults apply, so each viewpoint renders with fastest
            // effects and without the set level. An empty list yields an empty list.
            return viewpoints.ConvertAll(viewpoint => GetThumbnail(size, viewpoint, resetRenderingStyle));
        }

        public static Image GetThumbnail3DViewSize(Size previewSize, Viewpoint viewpoint, bool resetRenderingStyle = false)
        {
            return _builderThMaker == null ? null
                : _builderThMaker.GetThumbnail3DView(previewSize, viewpoint, resetRenderingStyle);
        }

        /// <summary>
        /// Calls must pair with ExitOffscreenRenderMode; both do nothing without a maker.
        /// </summary>
        public static void EnterOffscreenRenderMode(int viewWidth, int viewHeight)
        {
            if (_builderThMaker != null)
            {
                _builderThMaker.BeginMultipleThumbnailsRendering(viewWidth, viewHeight);
            }
        }

        public static void ExitOffscreenRenderMode()
        {
            if (_builderThMaker != null)
            {
                _builderThMaker.EndMultipleThumbnailsRendering();
            }
        }

        #region 3D screenshot
        public static Image GetCurrent3DViewImage(Size size)
        {
            return _builderThMaker.GetCurrent3DViewImage(size);
        }

        public static Image GetCurrent3DViewImage()
        {
            return _builderThMaker.GetCurrent3DViewImage();
        }

        /// <summary>
        /// aax, aay and the progress handler go to the maker untouched; what they control is
        /// decided there.
        /// </summary>
        public static Image GetCurrent3DViewImage(Size size, int aax, int aay, ProgressHandler progressHandler)
        {
            return _builderThMaker.GetCurrent3DViewImage(size, aax, aay, progressHandler);
        }

        #endregion 3D screenshot

        /// <summary>
        /// False when no maker is registered; otherwise whatever the maker reports.
        /// </summary>
        public static bool IsCreatingThumbnail { get { return _builderThMaker != null && _builderThMaker.IsCreatingThumbnail; } }

        /// <summary>
        /// Returns a fixed 250 by 180, whatever size is passed in.
        /// </summary>
        public static Size GetViewProportionalSize(Size size)
        {
            return new Size(250, 180);
        }



    }
}
