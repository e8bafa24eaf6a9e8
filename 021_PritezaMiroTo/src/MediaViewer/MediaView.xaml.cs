/*
 * Hosts a WPF viewer window that shows one item at a time from an ordered, wrapping list of media
 * files. It switches between a still-picture view, a video view and a panorama view according to
 * file type. Init builds the linked list and sets current, and navigation by arrows, keys, wheel,
 * thumbnail list or watermarking moves current and then funnels into UpdateMedia, which refreshes
 * the cache window and shows the file. Pictures are zoomed through a 20-step index held in val and
 * mirrored in the slider, and are panned with a clamped TranslateTransform once enlarged past
 * their frame. A background worker decodes up to 21 nearby pictures into visualCache, which it
 * shares with the eviction pass under a lock. In full-screen mode a 0.8 second timer hides the
 * header, side arrows, thumbnail strip and cursor when the mouse leaves their edge bands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.ProjectBrowser;
using DrawingPoint = System.Drawing.Point;
using Forms = System.Windows.Forms;
using MediaDataProcessor = Priteza.MiroTo.ProjectBrowser.MediaDataProcessor;

namespace Priteza.MiroTo.MediaViewer
{
    /// <summary>
    /// Interaction logic for MediaView.xaml
    /// </summary>
    public partial class MediaView : Window
    {
        /// <summary>
        /// When true, FormatViewWindow fills the screen working area with a borderless maximized
        /// window and lays the media over all grid rows; Init, double-click, Enter and the
        /// full-screen button set or toggle it.
        /// </summary>
        public bool FullScreenMode { get; set; }
        /// <summary>
        /// Cleared around each code-driven slider.Value assignment so OnTextSliderValueChanged
        /// refreshes the percentage label without zooming again.
        /// </summary>
        bool canProcessSlider = true;
        /// <summary>
        /// True while the zoomed picture is larger than its frame in either dimension; DragImage
        /// pans only then, and OnMoveMouse shows the hand cursor for it.
        /// </summary>
        bool isMaxSize;
        /// <summary>
        /// Node of picturesList for the media on screen; null before Init and after the window
        /// closes, which the navigation and menu handlers check first.
        /// </summary>
        LinkedListNode<string> current;
        /// <summary>
        /// Sizes in window units, passed through DpiCompensateHelper.CompensateDpi when compared
        /// with screen-pixel cursor positions: headerSize is the top band, buttonWidth each side
        /// band, listHeight the thumbnail strip.
        /// </summary>
        const int headerSize = 40;
        const int buttonWidth = 60;
        const int listHeight = 112;
        /// <summary>
        /// Seconds handed to AnimationHelper for sliding the thumbnail strip in or out.
        /// </summary>
        const float animationDuration = 0.2f;
        /// <summary>
        /// Ordered media paths; navigation wraps from last to first and back, so the list acts as a
        /// ring.
        /// </summary>
        LinkedList<string> picturesList = new LinkedList<string>();
        /// <summary>
        /// Decoded pictures keyed by path, filled by the background worker in ManagePritezaCache
        /// and read by ShowPicture; entries outside the current cache window are evicted.
        /// </summary>
        readonly Dictionary<string, System.Drawing.Image> visualCache = new Dictionary<string, System.Drawing.Image>();
        /// <summary>
        /// Node that was current when the cache window was last rebuilt; NeedCaching measures how
        /// far current has moved from it.
        /// </summary>
        LinkedListNode<string> previousItem;
        /// <summary>
        /// Restarted by every mouse move; when 0.8 seconds pass without one, hideTimer_Tick decides
        /// which overlays to hide.
        /// </summary>
        readonly DispatcherTimer hideTimer;
        /// <summary>
        /// Created once in shareButton_Click to wrap this window's handle as a Windows Forms owner
        /// for the publish call.
        /// </summary>
        Forms.NativeWindow nativeWindow;
        /// <summary>
        /// Set by OnMediaMouseDown and cleared after each arrow step; while false,
        /// ViewWindow_PreviewMouseWheel turns wheel movement into navigation and handles the event.
        /// </summary>
        bool canProcessMouseWheel;
        /// <summary>
        /// Holds the Win32 owner link set in the ShowDialog overloads; OnClosingMediaView resets
        /// its owner to zero when the window hides.
        /// </summary>
        WindowInteropHelper windowInteropHelper;
        /// <summary>
        /// Zoom step index from 0 to 19 that ZoomPicture maps to a scale factor; ShowPicture may
        /// leave it fractional, such as 4.5, and the wheel truncates it before stepping.
        /// </summary>
        double val;

        /// <summary>
        /// Guards MediaView_Loaded so button images, tooltips and customer-specific hiding are
        /// applied on the first Loaded event only.
        /// </summary>
        bool initialized = false;

        /// <summary>
        /// Busy flags for the thumbnail strip animations; each is cleared for 200 ms while an
        /// animation starts so overlapping mouse moves and timer ticks do not restart it, unless
        /// the caller forces it.
        /// </summary>
        bool canAnimateListViewOut = true;
        bool canAnimateListViewIn = true;

        public MediaView()
        {
            // Wires the visibility, load, closing, skin and thumbnail selection events, creates
            // the hide timer and applies DPI compensation to the context menu; media is shown only
            // after Init and once the window becomes visible.
            this.InitializeComponent();
            IsVisibleChanged += MediaView_IsVisibleChanged;
            hideTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.8) };
            hideTimer.Tick += hideTimer_Tick;

            this.Loaded += MediaView_Loaded;
            Closing += MediaView_Closing;
            LayoutUtils.CompensateDpiScaling(this, zoomContextMenu, false);
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            mediaListView.SelectedItemChanged += OnMediaListViewSelectedItemChanged;
        }

        public string CurrentFileName
        {
            // Path of the media on screen, or null when nothing is selected.
            get { return current?.Value; }
        }

        private void MediaView_Closing(object sender, CancelEventArgs e)
        {
            // Stops any background decoding, then drops the decoded images and the list so a
            // reused window starts empty until the next Init.
            CancellationTokenSource?.Cancel();
            visualCache.Clear();
            current = null;
            picturesList.Clear();
        }

        private void MediaView_Loaded(object sender, RoutedEventArgs e)
        {
            //
            // Prevent multiple execution of the below code
            //
            if (initialized)
                return;
            initialized = true;

            //First call after load, initializes images
            AddContentToButtons();
            SetTooltips();

            // Certain customer ids hide the share button and the video publish item, and another
            // hides the publish, e-mail, watermark and save-as items. ContextMenuOpened applies
            // similar rules again because it resets visibility on every open.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                shareButton.Visibility = Visibility.Collapsed; ;
                publishToYouTubeMenuItem.Visibility = Visibility.Collapsed; ;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                publishToYouTubeMenuItem.Visibility = Visibility.Collapsed;
                sendByEmailMenuItem.Visibility = Visibility.Collapsed;
                addWatermarkMenuItem.Visibility = Visibility.Collapsed;
                saveAsMenuItem.Visibility = Visibility.Collapsed;
            }
        }

        //Adds texts or tooltips to the buttons
        private void SetTooltips()
        {
            // Reads FullScreenMode at load time; FormatViewWindow and the full-screen button
            // overwrite this label on each toggle.
            fullScreenLbl.Content = FullScreenMode ? ControlsStrings.EXIT_FULLSCREEN : ControlsStrings.FULLSCREEN;
            openFolderLbl.Content = ControlsStrings.OPEN_FOLDER;
            // The share label varies by customer id: two ids get their own publish text, and all
            // others get the generic share text.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                shareLabel.Content = FrameworkStrings.PUBLISH_TO_BRIVALIA_PRITEZA360;
            }
            else if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                shareLabel.Content = FrameworkStrings.PUBLISH_TO_PELVABEX_PRITEZA360;
            }
            else
            {
                shareLabel.Content = ControlsStrings.SHARE;
            }

            zoomLbl.Content = FrameworkStrings.ZOOM;
            moreLbl.Content = FrameworkStrings.MORE;
            saveAsMenuItem.Header = ControlsStrings.SAVE_AS;
            publishToYouTubeMenuItem.Header = ControlsStrings.PUBLISH_TO_YOUTUBE;
            sendByEmailMenuItem.Header = ControlsStrings.SEND_BY_EMAIL;
            addWatermarkMenuItem.Header = ControlsStrings.ADD_WATERMARK;
            printMenuItem.Header = ControlsStrings.PRINT_PICTURE;

            startAnimationMenuItem.Header = FrameworkStrings.PLAY_ANIMATION;
            stopAnimationMenuItem.Header = FrameworkStrings.STOP_ANIMATION;
        }

        //Context menu opened and shared for all media items. 
        //Depending on the media type, collapse or expand visibility for the used items.
        private void ContextMenuOpened(object sender, RoutedEventArgs e)
        {
            // With no current item the menu keeps whatever visibility it had before.
            if (string.IsNullOrEmpty(current?.Value))
            {
                return;
            }

            // The three type checks run in sequence and each sets every item it handles, so if a
            // file matched more than one type the last match would win; video and panorama both
            // show the play and stop items.
            if (MediaDataProcessor.IsVideo(current?.Value))
            {
                saveAsMenuItem.Visibility = Visibility.Visible;
                publishToYouTubeMenuItem.Visibility = Visibility.Visible;
                sendByEmailMenuItem.Visibility = Visibility.Visible;
                addWatermarkMenuItem.Visibility = Visibility.Collapsed;
                printMenuItem.Visibility = Visibility.Collapsed;
                startAnimationMenuItem.Visibility = Visibility.Visible;
                stopAnimationMenuItem.Visibility = Visibility.Visible;
            }

            if (MediaDataProcessor.IsPanorama(current?.Value))
            {
                saveAsMenuItem.Visibility = Visibility.Visible;
                publishToYouTubeMenuItem.Visibility = Visibility.Collapsed;
                sendByEmailMenuItem.Visibility = Visibility.Visible;
                addWatermarkMenuItem.Visibility = Visibility.Collapsed;
                printMenuItem.Visibility = Visibility.Collapsed;
                startAnimationMenuItem.Visibility = Visibility.Visible;
                stopAnimationMenuItem.Visibility = Visibility.Visible;
                // Only one of play and stop is enabled, based on the persisted auto-rotate flag
                // that the two animation menu handlers update.
                startAnimationMenuItem.IsEnabled = !ModuleProperties.Instance.AutoRotate;
                stopAnimationMenuItem.IsEnabled = ModuleProperties.Instance.AutoRotate;
            }

            if (MediaDataProcessor.IsPicture(current?.Value))
            {
                saveAsMenuItem.Visibility = Visibility.Visible;
                publishToYouTubeMenuItem.Visibility = Visibility.Collapsed;
                sendByEmailMenuItem.Visibility = Visibility.Visible;
                addWatermarkMenuItem.Visibility = Visibility.Visible;
                printMenuItem.Visibility = Visibility.Visible;
                startAnimationMenuItem.Visibility = Visibility.Collapsed;
                stopAnimationMenuItem.Visibility = Visibility.Collapsed;
            }

            // Customer rules run after the type rules so they can collapse items the type branch
            // just made visible.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() ||
                Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                publishToYouTubeMenuItem.Visibility = Visibility.Collapsed;
                sendByEmailMenuItem.Visibility = Visibility.Collapsed;
                addWatermarkMenuItem.Visibility = Visibility.Collapsed;
                saveAsMenuItem.Visibility = Visibility.Collapsed;
            }

            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                publishToYouTubeMenuItem.Visibility = Visibility.Collapsed;
            }

            //Preserve rounded corners on the menu expand
            double height = 0;
            // Height is summed over visible items only, each adding its ActualHeight plus one
            // DPI-compensated unit; three 30-unit items give 90 plus three such units, and
            // collapsed items add nothing, so the menu shrinks to fit.
            foreach (MenuItem item in zoomContextMenu.Items)
            {
                if (item.Visibility == Visibility.Visible)
                {
                    height += item.ActualHeight + DpiCompensateHelper.CompensateDpi(1);
                }
            }

            zoomContextMenu.Height = height;
        }

        //recompute controls size after a resize
        private void ViewNormalSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Layout while hidden is skipped; MediaView_IsVisibleChanged reformats the window when
            // it shows again.
            if (!IsVisible)
            {
                return;
            }

            // Centres the zoom slider horizontally over the image frame: a 1200-wide frame and
            // 400-wide button panel give a left margin of 400; a frame narrower than the panel
            // clamps the margin to 0.
            double sliderOffset = (viewboxImageBorder.ActualWidth - buttonsPanel.ActualWidth) / 2;
            if (sliderOffset < 0)
            {
                sliderOffset = 0;
            }

            sliderBorder.Margin = new Thickness(sliderOffset, 0, 0, 0);

            // After a resize the frame may be smaller or larger than the zoomed picture, so
            // panning mode and the hand cursor are re-evaluated.
            if (viewbox.Width > viewboxImageBorder.ActualWidth ||
                viewbox.Height > viewboxImageBorder.ActualHeight)
            {
                isMaxSize = true;
                Mouse.OverrideCursor = Cursors.Hand;
            }
            else
            {
                isMaxSize = false;
                Mouse.OverrideCursor = null;
            }
        }

        //Zooms in and out the picture
        private void ViewNormalMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Zooming needs Ctrl with the wheel and a picture; plain wheel turns are navigation
            // handled by the window wheel handlers.
            if (!IsMediaAnImage())
            {
                return;
            }

            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            // Steps the index by one within 0..19; a fractional val such as 4.5 goes to 5 on
            // zoom-in and to 3 on zoom-out because the cast truncates first.
            if (e.Delta > 0 && val < 19)
            {
                int treatedVal = (int)val + 1;
                if (treatedVal > 19)
                {
                    treatedVal = 19;
                }

                val = treatedVal;
                ZoomPicture(treatedVal);
            }

            if (e.Delta < 0 && val > 0)
            {
                int treatedVal = (int)val - 1;
                if (treatedVal < 0)
                {
                    treatedVal = 0;
                }

                val = treatedVal;
                ZoomPicture(treatedVal);
            }

            //Recompute current value for slider
            canProcessSlider = false;
            // Syncing the slider raises OnTextSliderValueChanged; with canProcessSlider false it
            // only updates the percentage text.
            slider.Value = val;
            canProcessSlider = true;
        }

        //Verifies if the current media is an image
        private bool IsMediaAnImage()
        {
            // False when nothing is current, so the zoom, drag and slider handlers do nothing for
            // video, panorama or an empty list.
            if (!string.IsNullOrEmpty(current?.Value))
            {
                return MediaDataProcessor.IsPicture(current?.Value);
            }

            return false;
        }

        /// <summary>
        /// Press position in viewbox coordinates and the transform in effect at that moment;
        /// DragImage measures each move from these so a drag continues from the previous pan
        /// offset.
        /// </summary>
        private Point mousePosition;
        private Transform renderTransform;

        //Memorize the coordinates where the mouse was pressed
        private void ViewBoxMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any press on the picture also closes the zoom slider panel.
            sliderBorder.Visibility = Visibility.Collapsed;
            mousePosition = Mouse.GetPosition(viewbox);
            renderTransform = ImageTV.RenderTransform;
        }

        //drag and move image
        private void DragImage(object sender, MouseEventArgs e)
        {
            if (!IsMediaAnImage())
            {
                return;
            }

            if (!isMaxSize)
            {
                return;
            }

            if (e.LeftButton == MouseButtonState.Released)
            {
                return;
            }

            Point p = Mouse.GetPosition(viewbox);

            // Movement under 10 units in both axes is ignored, so a plain click does not shift the
            // picture.
            double dX = p.X - mousePosition.X;
            double dY = p.Y - mousePosition.Y;

            if ((dX > 10 || dX < -10) || (dY > 10 || dY < -10))
            {
                if (renderTransform != null)
                {
                    // Adds the offset from before the drag, so the new offset is the old one plus
                    // the pointer travel.
                    dX += renderTransform.Value.OffsetX;
                    dY += renderTransform.Value.OffsetY;
                }

                // The leftmost allowed offset keeps the frame's right edge on the picture: with
                // ImageTV 1000 wide, viewbox 2000 and frame 1500, maxX = -1000 * (1 - 0.75) =
                // -250; offsets are then clamped to the range maxX..0.
                double maxX = -ImageTV.ActualWidth * (1 - viewboxImageBorder.ActualWidth / viewbox.ActualWidth);
                if (dX < maxX)
                {
                    dX = maxX;
                }

                double viewboxImageBorderHeight = viewboxImageBorder.ActualHeight;

                // In windowed mode with the thumbnail strip visible, the strip covers the bottom
                // of the frame, so its height is taken off the usable height.
                if (!FullScreenMode && mediaListView.Visibility == Visibility.Visible)
                {
                    viewboxImageBorderHeight -= DpiCompensateHelper.CompensateDpi(listHeight);
                }

                double maxY = -ImageTV.ActualHeight * (1 - viewboxImageBorderHeight / viewbox.ActualHeight);
                if (dY < maxY)
                {
                    dY = maxY;
                }

                // Positive offsets would open a gap at the top or left, so both are capped at 0.
                if (dX > 0)
                {
                    dX = 0;
                }

                if (dY > 0)
                {
                    dY = 0;
                }

                ImageTV.RenderTransform = new TranslateTransform(dX, dY);
            }
        }

        //show/hide the slider panel
        private void OnMagnifyingGlassButtonClicked(object sender, RoutedEventArgs e)
        {
            if (!IsMediaAnImage())
            {
                return;
            }

            // Toggles the slider panel; other buttons, a press on the picture and UpdateMedia
            // collapse it.
            if (sliderBorder.Visibility == Visibility.Collapsed)
            {
                sliderBorder.Visibility = Visibility.Visible;
            }
            else
            {
                sliderBorder.Visibility = Visibility.Collapsed;
            }
        }

        //Recompute value for the current image and shows the new size using a label
        private void OnTextSliderValueChanged(
            object sender,
            RoutedPropertyChangedEventArgs<double> e)
        {
            if (!string.IsNullOrEmpty(current?.Value))
            {
                if (MediaDataProcessor.IsPicture(current?.Value))
                {
                    if (ImageTV.Source == null)
                    {
                        return;
                    }

                    //
                    // Always refresh the zoom value even if slider is not enabled
                    //
                    int calcZoom = (int)((viewbox.Width / ImageTV.Source.Width) * 100);
                    // Percentage is viewbox width over the bitmap's own width, so 1000 over 2000
                    // gives 50%.
                    textSlider.Content = $"{calcZoom}%";

                    // Code-driven slider changes stop here, after the label update.
                    if (!canProcessSlider)
                    {
                        return;
                    }

                    // Changes within the same whole step, such as 4.2 to 4.8, do not re-zoom.
                    if ((int)e.NewValue - (int)e.OldValue == 0)
                    {
                        return;
                    }

                    int newValue = (int)e.NewValue;
                    val = newValue;
                    ZoomPicture(newValue);
                    
                    // After zooming, the label is recomputed against ImageTV.ActualWidth instead
                    // of the bitmap width.
                    textSlider.Content = $"{(int)(viewbox.Width / ImageTV.ActualWidth * 100)}%";
                }
            }
        }

        //zoom picture to current value in percents
        private void ZoomPicture(int newValue)
        {
            // Maps steps 0..9 to factors 0.1..1.0 in tenths, 10..14 to 1.2..2.0 in fifths, 15..18
            // to 2.5..4 in halves and 19 to 5; any other value leaves the zoom unchanged. Step 9
            // is factor 1, which ShowPicture uses for pictures shown at their own size.
            switch (newValue)
            {
                case 0:
                    ZoomIn(0.1);
                    break;
                case 1:
                    ZoomIn(0.2);
                    break;
                case 2:
                    ZoomIn(0.3);
                    break;
                case 3:
                    ZoomIn(0.4);
                    break;
                case 4:
                    ZoomIn(0.5);
                    break;
                case 5:
                    ZoomIn(0.6);
                    break;
                case 6:
                    ZoomIn(0.7);
                    break;
                case 7:
                    ZoomIn(0.8);
                    break;
                case 8:
                    ZoomIn(0.9);
                    break;
                case 9:
                    ZoomIn(1);
                    break;
                case 10:
                    ZoomIn(1.2);
                    break;
                case 11:
                    ZoomIn(1.4);
                    break;
                case 12:
                    ZoomIn(1.6);
                    break;
                case 13:
                    ZoomIn(1.8);
                    break;
                case 14:
                    ZoomIn(2);
                    break;
                case 15:
                    ZoomIn(2.5);
                    break;
                case 16:
                    ZoomIn(3);
                    break;
                case 17:
                    ZoomIn(3.5);
                    break;
                case 18:
                    ZoomIn(4);
                    break;
                case 19:
                    ZoomIn(5);
                    break;
            }
        }

        //zoom in and recenter the picture at the center of the panel
        private void ZoomIn(double factor)
        {
            // Scales the viewbox from ImageTV's laid-out size, so factor 2 on a 1000 by 600 image
            // gives 2000 by 1200.
            viewbox.Width = ImageTV.ActualWidth * factor;
            viewbox.Height = ImageTV.ActualHeight * factor;

            // When the scaled picture overflows the frame in either dimension it is centred by
            // translating to half of the furthest allowed offset: with ImageTV 1000 wide, viewbox
            // 2000 and frame 1500, maxWidthX is -250 and the offset -125. A dimension that still
            // fits yields a positive value, clamped to 0.
            if (viewbox.Width > viewboxImageBorder.ActualWidth || 
                viewbox.Height > viewboxImageBorder.ActualHeight)
            {
                double maxWidthX = -ImageTV.ActualWidth * (1 - viewboxImageBorder.ActualWidth / viewbox.Width);
                double viewboxBorderActualHeight = viewboxImageBorder.ActualHeight;
                if (!FullScreenMode && mediaListView.Visibility == Visibility.Visible)
                {
                    viewboxBorderActualHeight -= DpiCompensateHelper.CompensateDpi(listHeight);
                }

                double maxHeightY = -ImageTV.ActualHeight * (1 - viewboxBorderActualHeight / viewbox.Height);

                if (maxWidthX > 0)
                {
                    maxWidthX = 0;
                }

                if (maxHeightY > 0)
                {
                    maxHeightY = 0;
                }

                isMaxSize = true;

                ImageTV.RenderTransform = new TranslateTransform(maxWidthX / 2, maxHeightY / 2);
                Mouse.OverrideCursor = Cursors.Hand;
            }
            else
            {
                // A picture that fits again loses any pan offset and panning is disabled.
                isMaxSize = false;
                if (ImageTV.RenderTransform.Value.OffsetX != 0 || ImageTV.RenderTransform.Value.OffsetY != 0)
                {
                    ImageTV.RenderTransform = new TranslateTransform(0, 0);
                }

                Mouse.OverrideCursor = null;
            }
        }

        //open the context menu at the mouse position
        private void DropArrowClick(object sender, MouseButtonEventArgs e)
        {
            // Opens the menu at the mouse pointer, unlike moreButton_Click, which opens it below
            // the button.
            zoomContextMenu.PlacementTarget = moreButton;
            zoomContextMenu.Placement = PlacementMode.MousePoint;
            zoomContextMenu.IsOpen = true;
        }

        //Opens the selected media into a separate windows. Called by media events.
        public void Init(ArrayList files, string filename, bool fullScreen = false)
        {
            FullScreenMode = fullScreen;
            FormatViewWindow();

            // Rebuilds the ring: if filename is not among files it goes first, then files follow
            // in their given order, so files [a, b] with filename c give c, a, b. Duplicate paths
            // are kept, and Find selects the first node holding filename.
            picturesList.Clear();
            if (!files.Contains(filename))
            {
                picturesList.AddFirst(filename);
            }

            foreach (string file in files)
            {
                if (picturesList.Count == 0)
                {
                    picturesList.AddFirst(file);
                }
                else
                {
                    picturesList.AddAfter(picturesList.Last, file);
                }
            }

            current = picturesList.Find(filename);

            // Applies the persisted auto-rotate setting to the panorama view.
            mediaView.SetAutorotate(ModuleProperties.Instance.AutoRotate);

            mediaListView.SetMediaFiles(files);
            // The thumbnail list is shown only when the ring has more than one item.
            mediaListView.Visibility = picturesList.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            // Starts decoding the pictures around the selected one.
            ManagePritezaCache();
        }

        //Return must-cache strings, items with 10 previous and 10 next items
        private List<string> RetrieveFilesToBeCached()
        {
            List<string> filesToBeCached = new List<string>();
            if (current == null)
            {
                return filesToBeCached;
            }

            // Under 21 items the whole list is kept; from 21 up the window is current plus 10
            // steps each way, wrapping at the ends, giving 21 entries. With 30 items and current
            // at index 2, the backward side visits 1, 0, 29 and on down to 22.
            if (picturesList.Count < 21)
            {
                foreach (string file in picturesList)
                {
                    filesToBeCached.Add(file);
                }

                return filesToBeCached;
            }

            LinkedListNode<string> next = current;
            LinkedListNode<string> prev = current;
            filesToBeCached.Add(current.Value);
            for (int j = 0; j < 10; j++)
            {
                if (next.Next != null)
                {
                    next = next.Next;
                }
                else
                {
                    next = picturesList.First;
                }

                if (prev.Previous != null)
                {
                    prev = prev.Previous;
                }
                else
                {
                    prev = picturesList.Last;
                }

                filesToBeCached.Add(next.Value);
                filesToBeCached.Add(prev.Value);
            }

            return filesToBeCached;
        }

        //Add images to the cache
        private System.Drawing.Image AddImageToCache(string hlObjFileName)
        {
            // The lock covers the check and the insert together, so one file is not decoded twice.
            // The background worker, through this method, and the eviction pass take it.
            lock (visualCache)
            {
                // A path already present returns the stored image without decoding it again.
                if (!visualCache.ContainsKey(hlObjFileName))
                {
                    System.Drawing.Image im = ImageUtil.DecodeVsJpeg(hlObjFileName, false);
                    visualCache.Add(hlObjFileName, im);
                    return im;
                }

                return visualCache[hlObjFileName];
            }
        }

        /// <summary>
        /// Source for the running background cache pass; each pass gets a new one, and the previous
        /// one is cancelled, as is the current one when the window closes.
        /// </summary>
        private CancellationTokenSource CancellationTokenSource { get; set; }

        //Runs a cache thread in background to load in memory the must-cache items
        private void ManagePritezaCache()
        {
            // Cancels the previous pass before computing a new window, so it stops before its next
            // file.
            if (CancellationTokenSource != null)
            {
                CancellationTokenSource.Cancel();
            }

            if (current == null)
            {
                return;
            }

            // Records the centre of this cache window; NeedCaching compares later moves against
            // it.
            previousItem = current;
            List<string> files = RetrieveFilesToBeCached();

            //Remove from cache not needed items
            List<string> toRemove = new List<string>();
            // Eviction runs on the UI thread under the cache lock.
            lock (visualCache)
            {
                // Keys are collected first and removed after the loop, since a Dictionary cannot
                // be modified while it is being enumerated.
                foreach (var obj in visualCache)
                {
                    if (!files.Contains(obj.Key))
                    {
                        toRemove.Add(obj.Key);
                    }
                }

                foreach (string key in toRemove)
                {
                    if (visualCache.ContainsKey(key))
                    {
                        visualCache.Remove(key);
                    }
                }
            }

            // BackgroundWorker runs DoWork on a thread-pool thread, so decoding does not block the
            // UI thread.
            CancellationTokenSource = new CancellationTokenSource();
            BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.DoWork += (sender, args) =>
            {
                // The token is read once when the work starts and checked before each file.
                CancellationToken cancellationToken = CancellationTokenSource.Token;

                foreach (string file in files)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // Only pictures are decoded; videos and panoramas in the window are skipped,
                    // and the 100 ms pause spaces out the decodes.
                    if (MediaDataProcessor.IsPicture(file))
                    {
                        AddImageToCache(file);
                        Thread.Sleep(100);
                    }
                }
            };
            backgroundWorker1.RunWorkerAsync();
        }

        private void OnMediaListViewSelectedItemChanged(string file)
        {
            // Ignores selections that are not in the ring, then moves current to the first node
            // holding the path.
            if (picturesList.Contains(file) == false)
                return;

            current = picturesList.Find(file);
            UpdateMedia(current?.Value);
        }

        //Display the current media and cache the other ones
        private void UpdateMedia(string filename)
        {
            // Cache maintenance comes first and uses current rather than filename, so callers set
            // current before calling.
            if (NeedCaching())
            {
                ManagePritezaCache();
            }

            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            if (ImageTV.Source != null)
            {
                ImageTV.Source = null;
            }

            // Any panorama is cleared before switching, whatever the new type.
            mediaView.ClearPanorama();

            // Each type branch shows one of the three views and hides the other two; the zoom
            // slider button is enabled only for pictures. A file matching none of the checks
            // leaves the views as they were.
            if (MediaDataProcessor.IsVideo(filename))
            {
                ImageTV.Visibility = Visibility.Hidden;
                simpleVideoView.Visibility = Visibility.Visible;
                mediaView.Visibility = Visibility.Hidden;
                simpleVideoView.SetSelectedMaterial(filename);
                sliderButton.IsEnabled = false;
            }

            if (MediaDataProcessor.IsPanorama(filename))
            {
                ImageTV.Visibility = Visibility.Hidden;
                simpleVideoView.Visibility = Visibility.Hidden;
                mediaView.Visibility = Visibility.Visible;
                mediaView.SetPanorama(filename, false);
                bool singleVariation = mediaView.NumberVariations == 1;
                // A panorama with more than one variation gets 50 units of side margin; a single
                // variation fills the width.
                mediaView.Margin = singleVariation ? new Thickness(0, 0, 0, 0) : new Thickness(50, 0, 50, 0);
                sliderButton.IsEnabled = false;
            }

            if (MediaDataProcessor.IsPicture(filename))
            {
                mediaView.Visibility = Visibility.Hidden;
                ImageTV.Visibility = Visibility.Visible;
                simpleVideoView.Visibility = Visibility.Hidden;
                ShowPicture(filename);
                sliderButton.IsEnabled = true;
            }

            // The slider panel closes on every switch, and the thumbnail list highlights the new
            // file.
            sliderBorder.Visibility = Visibility.Collapsed;
            mediaListView.SetSelectedMaterial(filename);
        }

        //Cache must be updated when there are less then 5 items in cache, menaing user pressed next/previous more than 5 times or clicked an item in the listview
        private bool NeedCaching()
        {
            // With no recorded centre, or no current item, the window is rebuilt.
            if (previousItem == null || current == null)
            {
                return true;
            }

            // Compares paths, not nodes, so duplicate paths count as the same item.
            if (previousItem.Value == current.Value)
            {
                return false;
            }

            // Walks up to 5 steps each way with wrap-around, looking for the old centre. Moving
            // from item 10 to item 13 finds 10 on the third backward step and returns false, while
            // moving to item 16 finds nothing within 5 steps and returns true.
            LinkedListNode<string> next = current;
            LinkedListNode<string> prev = current;
            for (int j = 0; j < 5; j++)
            {
                if (next.Next != null)
                {
                    next = next.Next;
                }
                else
                {
                    next = picturesList.First;
                }

                if (next.Value == previousItem.Value)
                {
                    return false;
                }

                if (prev.Previous != null)
                {
                    prev = prev.Previous;
                }
                else
                {
                    prev = picturesList.Last;
                }

                if (prev.Value == previousItem.Value)
                {
                    return false;
                }
            }

            return true;
        }

        //Show the current media from memory cache or directly load it
        private void ShowPicture(string filename)
        {
            // A missing file returns with the view left empty, since UpdateMedia has already
            // cleared the source.
            if (!File.Exists(filename))
            {
                return;
            }

            try
            {
                ImageTV.Source = null;
                System.Drawing.Image im;
                // Uses the decoded cache entry when present, otherwise decodes on the UI thread.
                if (visualCache.ContainsKey(filename))
                {
                    im = visualCache[filename];
                }
                else
                {
                    im = ImageUtil.DecodeVsJpeg(filename, false);
                }

                // A failed decode shows a message and falls back to the skin's placeholder image.
                if (im == null)
                {
                    PritezaMessageBox.Show(FrameworkStrings.ERROR_WHILE_LOADING_IMAGE, PritezaMessageBoxTypes.Exclamation);
                    im = Get.SkinManager.GetImageById("NothingFound.png");
                }

                double viewboxBorderHeight;
                double viewboxBorderWidth;
                // Before the first layout the frame has no size, so 90 percent of the screen
                // working area divided by CompensateDpi(1d) is used instead, the same size
                // FormatViewWindow gives the windowed mode.
                if (viewboxImageBorder.ActualWidth == 0)
                {
                    Forms.Screen screen = GetScreen();
                    viewboxBorderWidth = screen.WorkingArea.Width * 0.9 / DpiCompensateHelper.CompensateDpi(1d);
                    viewboxBorderHeight = screen.WorkingArea.Height * 0.9 / DpiCompensateHelper.CompensateDpi(1d);
                }
                else
                {
                    viewboxBorderHeight = viewboxImageBorder.ActualHeight;
                    viewboxBorderWidth = viewboxImageBorder.ActualWidth;
                }

                if (!FullScreenMode && mediaListView.Visibility == Visibility.Visible)
                {
                    viewboxBorderHeight -= DpiCompensateHelper.CompensateDpi(listHeight);
                }

                // A picture smaller than the frame in both dimensions is shown at its own size at
                // step 9, factor 1. Otherwise the viewbox takes the frame size and val is the
                // width ratio times 10 minus 1: a 4000-wide picture in a 2000-wide frame gives 0.5
                // * 10 - 1 = 4, the step for factor 0.5.
                if (im.Height < viewboxBorderHeight && im.Width < viewboxBorderWidth)
                {
                    viewbox.Width = im.Width;
                    viewbox.Height = im.Height;
                    val = 9;
                }
                else
                {
                    viewbox.Width = viewboxBorderWidth;
                    viewbox.Height = viewboxBorderHeight;
                    val = viewbox.Width / im.Width * 10 - 1;
                }

                // Each new picture starts without a pan offset, and the slider is moved to val
                // without triggering a zoom.
                ImageTV.Source = im.ToImageSource();
                ImageTV.RenderTransform = new TranslateTransform(0, 0);
                isMaxSize = false;
                canProcessSlider = false;
                slider.Value = val;
                canProcessSlider = true;
            }
            catch (Exception e)
            {
                // Any load or layout failure is reported and the placeholder image is shown
                // instead.
                ErrorManager.Report("MediaView::ShowPicture", e.Message, true, true);
                ImageTV.Source = Get.SkinManager.GetImageById("NothingFound.png").ToImageSource();
            }
        }

        //Open a picture in full screen mode when double clicked in picture
        private void OnMediaDoubleClicked(object sender, MouseButtonEventArgs e)
        {
            // Double-click toggles full-screen mode and lays the window out again.
            FullScreenMode = !FullScreenMode;
            FormatViewWindow();
        }

        private void MediaView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Mouse.OverrideCursor applies to the whole application, so the hand or hidden cursor
            // is dropped whenever the window appears or disappears.
            if (Mouse.OverrideCursor != null)
            {
                Mouse.OverrideCursor = null;
            }

            // Window state and style are reset on both show and hide; FormatViewWindow then
            // reapplies the mode when the window is shown.
            WindowState = WindowState.Normal;
            WindowStyle = WindowStyle.SingleBorderWindow;
            if (!IsVisible)
            {
                return;
            }

            // Side arrows stay hidden until the mouse moves over the window.
            leftPanel.Visibility = Visibility.Hidden;
            rightPanel.Visibility = Visibility.Hidden;
            FormatViewWindow();
            UpdateMedia(current?.Value);
        }

        //sets the size for the media viewer, full screen or normal size mode
        private void FormatViewWindow()
        {
            // Video is tested once, before the layout changes, using the current item.
            bool isVideo = !string.IsNullOrEmpty(current?.Value) && MediaDataProcessor.IsVideo(current?.Value);

            if (FullScreenMode)
            {
                // The window leaves Maximized before its bounds are set to the screen from
                // GetScreen and is then maximized again. Working-area pixels are divided by
                // CompensateDpi(1d) to get window units.
                WindowStyle = WindowStyle.None;
                WindowState = WindowState.Normal;
                Forms.Screen screen = GetScreen();
                Top = screen.WorkingArea.Top / DpiCompensateHelper.CompensateDpi(1d);
                Left = screen.WorkingArea.Left / DpiCompensateHelper.CompensateDpi(1d);
                Width = screen.WorkingArea.Width / DpiCompensateHelper.CompensateDpi(1d);
                Height = screen.WorkingArea.Height / DpiCompensateHelper.CompensateDpi(1d);
                WindowState = WindowState.Maximized;

                closeProgramButton.Visibility = Visibility.Visible;
                // The header buttons are collapsed in full screen for pictures and panoramas;
                // video keeps them, and the timer shows them again when the mouse reaches the top
                // band.
                if (isVideo == false)
                {
                    frontViewButtonPanel.Visibility = Visibility.Collapsed;
                }

                // In full screen the picture and panorama span rows 0 to 2, lying under the header
                // and thumbnail strip.
                Grid.SetRow(viewbox, 0);
                Grid.SetRow(mediaView, 0);
                Grid.SetRowSpan(viewbox, 3);
                Grid.SetRowSpan(mediaView, 3);

                mediaListView.Visibility = picturesList.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
                // The strip animation is forced so it runs even if an earlier one still holds the
                // busy flag.
                ManageAnimationOut(false, true);

                fullScreenImg.Source = Get.SkinManager.GetIconById("MediaViewer\\FullScreenExit.ico", 24).ToImageSource();
                fullScreenLbl.Content = ControlsStrings.EXIT_FULLSCREEN;
            }
            else
            {
                WindowState = WindowState.Normal;
                WindowStyle = WindowStyle.SingleBorderWindow;
                Forms.Screen screen = GetScreen();
                // Windowed mode is 90 percent of the working area, offset 5 percent from the top
                // and left; a 1920 by 1040 area gives a 1728 by 936 window at 96, 52 before the
                // DPI division.
                Top = (screen.WorkingArea.Top + screen.WorkingArea.Height * 0.05) / DpiCompensateHelper.CompensateDpi(1d);
                Left = (screen.WorkingArea.Left + screen.WorkingArea.Width * 0.05) / DpiCompensateHelper.CompensateDpi(1d);
                Width = screen.WorkingArea.Width * 0.9 / DpiCompensateHelper.CompensateDpi(1d);
                Height = screen.WorkingArea.Height * 0.9 / DpiCompensateHelper.CompensateDpi(1d);

                closeProgramButton.Visibility = Visibility.Collapsed;
                frontViewButtonPanel.Visibility = Visibility.Visible;

                // Windowed media starts at row 1, below the header, and also covers row 2 when
                // there is no thumbnail strip.
                Grid.SetRow(viewbox, 1);
                Grid.SetRow(mediaView, 1);
                if (picturesList.Count > 1)
                {
                    Grid.SetRowSpan(viewbox, 1);
                    Grid.SetRowSpan(mediaView, 1);
                    mediaListView.Visibility = Visibility.Visible;
                }
                else
                {
                    Grid.SetRowSpan(viewbox, 2);
                    Grid.SetRowSpan(mediaView, 2);
                    mediaListView.Visibility = Visibility.Collapsed;
                }

                ManageAnimationIn(true);
                fullScreenImg.Source = Get.SkinManager.GetIconById("MediaViewer\\FullScreen2.ico", 24).ToImageSource();
                fullScreenLbl.Content = ControlsStrings.FULLSCREEN;
            }

            // With several items the video sits in the middle column of its row; with one it spans
            // three columns and two rows.
            if (picturesList.Count > 1)
            {
                Grid.SetRowSpan(simpleVideoView, 1);
                Grid.SetColumnSpan(simpleVideoView, 1);
                Grid.SetColumn(simpleVideoView, 1);
            }
            else
            {
                Grid.SetColumn(simpleVideoView, 0);
                Grid.SetRowSpan(simpleVideoView, 2);
                Grid.SetColumnSpan(simpleVideoView, 3);
            }

            // Video keeps the header buttons visible and brings the thumbnail strip in.
            if (isVideo)
            {
                frontViewButtonPanel.Visibility = Visibility.Visible;
                ManageAnimationIn(true);
            }
            // Ends by showing the current item so its sizing uses the new frame.
            UpdateMedia(current?.Value);
        }

        //Identifies user screen size
        private Forms.Screen GetScreen()
        {
            return UIManager.GetMainFormScreen();
        }

        private void OnClosingMediaView(object sender, CancelEventArgs e)
        {
            // Closing is cancelled and the window hidden, so the instance can be shown again; the
            // Win32 owner link is removed while hidden.
            e.Cancel = true;
            Hide();
            if (windowInteropHelper != null)
            {
                windowInteropHelper.Owner = IntPtr.Zero;
            }
        }

        private void CloseMediaViewer(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        private void MediaView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //Keyboard events
            if (e.Key == Key.Escape)
            {
                // Escape hides the window rather than closing it.
                Hide();
            }

            if (e.Key == Key.Left)
            {

                PressLeftArrow();
            }

            if (e.Key == Key.Right)
            {
                PressRightArrow();
            }

            if (e.Key == Key.Return)
            {
                // Enter toggles full screen and is marked handled so it goes no further.
                FullScreenMode = !FullScreenMode;
                FormatViewWindow();
                e.Handled = true;
            }

            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.S)
            {
                // The Ctrl shortcuts call the menu handlers directly with null arguments; none of
                // them uses its arguments.
                saveAsMenuItem_Click(null, null);
            }

            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.P)
            {
                printMenuItem_Click(null, null);
            }

            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.O)
            {
                OpenMediaFolder(null, null);
            }
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            // Reloads every button icon from the new skin.
            AddContentToButtons();
        }

        //Adds images for the buttons from the skin
        private void AddContentToButtons()
        {
            closeProgramImg.Source = Get.SkinManager.GetIconById("MediaViewer\\closeProgram.ico", 24).ToImageSource();
            // This is the enter-full-screen icon; FormatViewWindow sets the exit icon while in
            // full screen.
            fullScreenImg.Source = Get.SkinManager.GetIconById("MediaViewer\\FullScreen2.ico", 24).ToImageSource();
            openFolderImg.Source = Get.SkinManager.GetIconById("MediaViewer\\OpenFolder_32.ico", 24).ToImageSource();
            shareImg.Source = Get.SkinManager.GetIconById("MediaViewer\\Share.ico", 24).ToImageSource();
            moreImg.Source = Get.SkinManager.GetIconById("MediaViewer\\3dots.ico", 24).ToImageSource();
            zoomImg.Source = Get.SkinManager.GetIconById("MediaViewer\\Zooming_24.ico", 24).ToImageSource();
            nextPictureImg.Source = Get.SkinManager.GetImageById("MediaViewer\\right_72.png").ToImageSource();
            previousPictureImg.Source = Get.SkinManager.GetImageById("MediaViewer\\left_72.png").ToImageSource();
            saveAsMenuItem.Icon = new Image { Source = Get.SkinManager.GetIconById("MediaViewer\\saveAs.ico", 32).ToImageSource() };
            publishToYouTubeMenuItem.Icon = new Image { Source = Get.SkinManager.GetIconById("MediaViewer\\YouTube.ico", 32).ToImageSource() };
            sendByEmailMenuItem.Icon = new Image { Source = Get.SkinManager.GetIconById("MediaViewer\\message.ico", 32).ToImageSource() };
            addWatermarkMenuItem.Icon = new Image { Source = Get.SkinManager.GetIconById("MediaViewer\\watermark.ico", 32).ToImageSource() };
            printMenuItem.Icon = new Image { Source = Get.SkinManager.GetIconById("MediaViewer\\PrintCurrentView.ico", 32).ToImageSource() };
            startAnimationMenuItem.Icon = new Image { Source = Get.SkinManager.GetIconById("MediaViewer\\Play.ico", 32).ToImageSource() };
            stopAnimationMenuItem.Icon = new Image { Source = Get.SkinManager.GetIconById("MediaViewer\\Stop.ico", 32).ToImageSource() };
        }

        private void ViewWindow_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            //Scrool between pictures
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                return;
            }

            // A positive wheel delta moves to the next item, a negative one to the previous.
            if (e.Delta > 0)
            {
                PressRightArrow();
                return;
            }

            PressLeftArrow();
        }

        private void ViewWindow_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            //Scrool between pictures
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                return;
            }

            // Until the media has been clicked, the preview handler takes over the wheel,
            // navigates and marks the event handled so inner controls do not receive it.
            if (!canProcessMouseWheel)
            {
                if (e.Delta > 0)
                {
                    PressRightArrow();
                }
                else
                {
                    PressLeftArrow();
                }

                e.Handled = true;
            }
        }

        private void OnMediaMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The first press after a navigation step is consumed and enables wheel handling by
            // the media itself; later presses pass through.
            if (!canProcessMouseWheel)
            {
                canProcessMouseWheel = true;
                e.Handled = true;
            }
        }

        internal void ShowDialog(Forms.Form owner)
        {
            if (owner != null)
            {
                // The owner becomes a new Windows Forms form that is itself owned by the given
                // form. Reading Handle creates that form's native window, whose handle then owns
                // this window.
                Forms.Form random = new Forms.Form();
                random.Owner = owner;
                if (windowInteropHelper == null)
                {
                    windowInteropHelper = new WindowInteropHelper(this);
                }

                windowInteropHelper.Owner = random.Handle;
            }

            // ShowDialog blocks until the window is hidden or closed.
            ShowDialog();
        }

        internal void ShowDialog(Forms.IWin32Window owner)
        {
            if (owner != null)
            {
                // Centres on the given Win32 owner; a new interop helper replaces any earlier one.
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
                windowInteropHelper = new WindowInteropHelper(this);
                windowInteropHelper.Owner = owner.Handle;
            }
            ShowDialog();
        }

        private void OpenMediaFolder(object sender, RoutedEventArgs e)
        {
            sliderBorder.Visibility = Visibility.Collapsed;

            if (string.IsNullOrEmpty(current?.Value))
            {
                return;
            }

            // Opening the folder needs the file to exist; failures from Process.Start are ignored.
            if (!File.Exists(current?.Value))
            {
                return;
            }

            try
            {
                string folderName =
                    Path.GetDirectoryName(current?.Value);
                Process.Start(folderName);
            }
            catch (Exception)
            {
            }
        }

        private void shareButton_Click(object sender, RoutedEventArgs e)
        {
            sliderBorder.Visibility = Visibility.Collapsed;

            if (string.IsNullOrEmpty(current?.Value))
            {
                return;
            }
            // The Forms wrapper is created once and reused for later publishes.
            if(nativeWindow == null)
                {
                nativeWindow = new Forms.NativeWindow();
                nativeWindow.AssignHandle(new WindowInteropHelper(this).Handle);
            }

            //Uploads an image to the web and retrieves a link and a QR code 
            Priteza360Helper.PublishOnTheWeb(
                nativeWindow,
                new List<string> { current.Value });
        }

        private void moreButton_Click(object sender, RoutedEventArgs e)
        {
            sliderBorder.Visibility = Visibility.Collapsed;
            zoomContextMenu.PlacementTarget = moreButton;
            zoomContextMenu.Placement = PlacementMode.Bottom;
            zoomContextMenu.IsOpen = true;
        }

        private void moreButton_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Suppresses the button's own right-click context menu.
            e.Handled = true;
        }

        private void saveAsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            string filename = current?.Value;
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            // Hands the current path to the shared save-as operation.
            ProjectMediaOperations.SaveMediaAs("Media", new List<string> { filename });
        }

        private void publishToYouTubeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            string filename = current?.Value;
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            // Runs the upload through the operation manager by its signature string.
            Get.OperationManager.Execute("void MiroTo::UploadToYoutube(string)", filename);
        }

        private void sendByEmailMenuItem_Click(object sender, RoutedEventArgs e)
        {
            string filename = current?.Value;
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            // Sends the single current file with fixed subject and body text.
            MainPritezaOperations.SendByMail(new List<string> { filename }, "Priteza media", "Priteza media");
        }

        private void addWatermarkMenuItem_Click(object sender, RoutedEventArgs e)
        {
            string filename = current?.Value;
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            // Only the first returned path is used: it is inserted before current in the ring and
            // added to the thumbnail list next to the source, then PressLeftArrow moves onto it.
            List<string> watermark = ProjectMediaOperations.ProcessItemsToAddWatermark(new List<string> { filename });
            if (watermark != null && watermark.Count > 0 && !string.IsNullOrEmpty(watermark[0]))
            {
                // A single-item view had no strip, so the rows shrink and the strip appears now
                // that there will be two items.
                if (picturesList.Count == 1)
                {
                    Grid.SetRowSpan(viewbox, 1);
                    Grid.SetRowSpan(mediaView, 1);
                    mediaListView.Visibility = Visibility.Visible;
                }

                picturesList.AddBefore(current, watermark[0]);
                mediaListView.AddMediaFile(filename, watermark[0]);
                PressLeftArrow();
            }
        }

        private void printMenuItem_Click(object sender, RoutedEventArgs e)
        {
            string filename = current?.Value;
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            // Printing applies only to pictures.
            if (!MediaDataProcessor.IsPicture(filename))
            {
                return;
            }

            ProjectMediaOperations.PrintMedia(new List<string> { filename });
        }

        private void startAnimationMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The flag is stored in ModuleProperties, so later context menus and Init use it.
            mediaView.SetAutorotate(true);
            ModuleProperties.Instance.AutoRotate = true;
        }

        private void stopAnimationMenuItem_Click(object sender, RoutedEventArgs e)
        {
            mediaView.SetAutorotate(false);
            ModuleProperties.Instance.AutoRotate = false;
        }

        private void fullScreenButton_Click(object sender, RoutedEventArgs e)
        {
            FullScreenMode = !FullScreenMode;
            FormatViewWindow();
            //get the fullscreen image to be the opposite of the window state
            fullScreenImg.Source = FullScreenMode ? Get.SkinManager.GetIconById("MediaViewer\\FullScreenExit.ico", 24).ToImageSource() : Get.SkinManager.GetIconById("MediaViewer\\FullScreen2.ico", 24).ToImageSource();
            // Icon and label are set again here from the new mode after FormatViewWindow has run.
            fullScreenLbl.Content = FullScreenMode ? ControlsStrings.EXIT_FULLSCREEN : ControlsStrings.FULLSCREEN;

            UpdateMedia(current?.Value);
        }

        private void closeProgramButton_Click(object sender, RoutedEventArgs e)
        {
            // Close raises the window's Closing handlers.
            Close();
        }

        private void MediaView_MouseLeave(object sender, MouseEventArgs e)
        {
            leftPanel.Visibility = Visibility.Hidden;
            rightPanel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Always true in windowed mode. In full screen it is true only when the cursor lies in the
        /// bottom band, listHeight tall, of the window; hideTimer_Tick and ManageAnimationIn use it
        /// to decide whether the thumbnail strip stays shown.
        /// </summary>
        bool CanHideRow(DrawingPoint p)
        {
            if (!FullScreenMode)
                return true;

            if (p.Y <= Top + DpiCompensateHelper.CompensateDpi(Height) &&
                p.Y >= Top + DpiCompensateHelper.CompensateDpi(Height) - DpiCompensateHelper.CompensateDpi(listHeight))
                return true;

            return false;
        }

        /// <summary>
        /// Full screen: true when the cursor is within headerSize of the window top, both sides in
        /// screen pixels.
        /// </summary>
        bool CanShowTopRow(DrawingPoint p)
        {
            if (!FullScreenMode)
                return true;

            if (p.Y >= DpiCompensateHelper.CompensateDpi(Top) && p.Y <= DpiCompensateHelper.CompensateDpi(Top) + DpiCompensateHelper.CompensateDpi(headerSize))
                return true;

            return false;
        }

        /// <summary>
        /// Full screen: true when the cursor is within buttonWidth of the right edge; cursor
        /// positions are screen pixels, so each window value is DPI compensated before comparing.
        /// </summary>
        bool CanHideRightPanel(DrawingPoint p)
        {
            if (!FullScreenMode)
                return true;

            if (p.X >= DpiCompensateHelper.CompensateDpi(Left) + DpiCompensateHelper.CompensateDpi(Width) - DpiCompensateHelper.CompensateDpi(buttonWidth) &&
                p.X <= DpiCompensateHelper.CompensateDpi(Left) + DpiCompensateHelper.CompensateDpi(Width))
                return true;

            return false;
        }

        /// <summary>
        /// Full screen: true when the cursor is within buttonWidth of the left edge.
        /// </summary>
        bool CanHideLeftPanel(DrawingPoint p)
        {
            if (!FullScreenMode)
                return true;

            if (p.X >= DpiCompensateHelper.CompensateDpi(Left) && p.X <= DpiCompensateHelper.CompensateDpi(Left) + DpiCompensateHelper.CompensateDpi(buttonWidth))
                return true;

            return false;
        }

        private void LeftRowMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A click on a side band navigates and stops the event there.
            PressLeftArrow();
            e.Handled = true;
        }

        private void RightRowMouseUp(object sender, MouseButtonEventArgs e)
        {
            PressRightArrow();
            e.Handled = true;
        }

        private async void hideTimer_Tick(object sender, EventArgs e)
        {
            // The timer stops on every tick and OnMoveMouse restarts it, so each tick follows a
            // pause in mouse movement.
            hideTimer.Stop();

            if (zoomContextMenu.IsOpen) //Do not switch off menu visibility if is open
            {
                return;
            }

            var p = Forms.Cursor.Position;
            bool showTop = CanShowTopRow(p);
            bool isVideo = !string.IsNullOrEmpty(current?.Value) && MediaDataProcessor.IsVideo(current?.Value);

            // Video keeps the header visible.
            if (isVideo)
                showTop = true;

            frontViewButtonPanel.Visibility = showTop ? Visibility.Visible : Visibility.Hidden;

            bool isLeftPanelHidden = CanHideLeftPanel(p);
            // With one item there is nothing to step to, so the side arrows are hidden.
            if (picturesList.Count == 1)
                isLeftPanelHidden = false;

            bool isRightPanelHidden = CanHideRightPanel(p);
            if (picturesList.Count == 1)
                isRightPanelHidden = false;

            if (isVideo || isRightPanelHidden || isLeftPanelHidden)
            {
                leftPanel.Visibility = Visibility.Visible;
                rightPanel.Visibility = Visibility.Visible;
            }
            else
            {
                leftPanel.Visibility = Visibility.Hidden;
                rightPanel.Visibility = Visibility.Hidden;
            }

            bool showListView = CanHideRow(p);

            // The cursor is hidden only in full screen, with the window active and the mouse
            // outside every band.
            if (!showTop && !isLeftPanelHidden && !isRightPanelHidden && !showListView && FullScreenMode && IsActive)
            {
                Mouse.OverrideCursor = Cursors.None;
            }

            // The strip slides out unless the cursor is in its band.
            await ManageAnimationOut(showListView);
        }

        private async Task ManageAnimationOut(bool showListView, bool force = false)
        {
            // Skipped while a previous call is within its 200 ms window, unless forced.
            if (!canAnimateListViewOut && !force)
            {
                return;
            }
            // Video keeps the strip in view.
            if (!string.IsNullOrEmpty(current?.Value))
            {
                if (MediaDataProcessor.IsVideo(current?.Value))
                {
                    return;
                }
            }
            this.canAnimateListViewOut = false;
            // Animates only with more than one item, when AnimationHelper reports the current
            // margin allows it, and when the strip is not meant to stay.
            if (this.picturesList.Count > 1 && AnimationHelper.CanAnimateOut(mediaListView.Margin, listHeight) && !showListView)
            {
                AnimationHelper.AnimateOut(mediaListView, animationDuration, listHeight);
            }

            // The busy flag is held for 200 ms, matching the 0.2 second animation duration.
            await Task.Delay(200);

            this.canAnimateListViewOut = true;
        }

        private async Task ManageAnimationIn(bool force = false)
        {
            if (!canAnimateListViewIn && !force)
            {
                return;
            }
            canAnimateListViewIn = false;
            // Slides the strip back in when there are several items and the cursor is in its band,
            // which is always the case in windowed mode.
            if (this.picturesList.Count > 1 && CanHideRow(Forms.Cursor.Position) && AnimationHelper.CanAnimateIn(mediaListView.Margin, listHeight))
            {
                AnimationHelper.AnimateIn(mediaListView, animationDuration, listHeight);
            }

            await Task.Delay(200);

            this.canAnimateListViewIn = true;
        }

        private async void OnMoveMouse(object sender, MouseEventArgs e)
        {
            // Any movement restores the normal cursor, or the hand while the picture can be
            // panned.
            if (Mouse.OverrideCursor != null)
                Mouse.OverrideCursor = null;
            if (isMaxSize)
                Mouse.OverrideCursor = Cursors.Hand;

            // In full screen, movement brings back the header and may bring in the strip; when
            // that call proceeds, the rest of this handler runs after its 200 ms delay.
            if (FullScreenMode)
            {
                frontViewButtonPanel.Visibility = Visibility.Visible;
                await ManageAnimationIn();
            }

            bool isVideo = !string.IsNullOrEmpty(current?.Value) && MediaDataProcessor.IsVideo(current?.Value);
            bool hasMoreItems = picturesList.Count > 1;

            // Side arrows show when there is another item to step to or the item is a video.
            leftPanel.Visibility = hasMoreItems || isVideo ? Visibility.Visible : Visibility.Hidden;
            rightPanel.Visibility = hasMoreItems || isVideo ? Visibility.Visible : Visibility.Hidden;

            // Stop then Start restarts the 0.8 second countdown from this move.
            hideTimer.Stop();
            hideTimer.Start();
        }

        private void PressRightArrow()
        {
            if (current == null)
            {
                return;
            }

            // Wraps from the last item to the first.
            if (current.Next == null)
            {
                current = picturesList.First;
            }
            else
            {
                current = current.Next;
            }

            UpdateMedia(current.Value);
            // Re-arms wheel navigation until the media is clicked again.
            canProcessMouseWheel = false;
        }

        private void PressLeftArrow()
        {
            if (current == null)
            {
                return;
            }

            // Wraps from the first item to the last.
            if (current.Previous == null)
            {
                current = picturesList.Last;
            }
            else
            {
                current = current.Previous;
            }

            UpdateMedia(current.Value);
            canProcessMouseWheel = false;
        }
    }
}
