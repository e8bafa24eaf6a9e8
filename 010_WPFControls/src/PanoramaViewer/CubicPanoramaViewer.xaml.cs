/*
 * Shows a cube-mapped panorama in a 3D viewport. The camera turns when the user drags with the
 * mouse, zooms with the wheel and spins by itself after an idle delay. Pan and tilt are kept in
 * radians in m_phi and m_theta. The mouse handlers and the per-frame rendering handler change
 * them, ClampPhiAndDelta wraps and limits them, and UpdateCameraTransform turns them into the
 * camera matrix. A DispatcherTimer, restarted after each drag or wheel step, sets the auto-rotate
 * flag that the rendering handler reads. A slider crossfades day and night faces, and Snapshot
 * renders the control into a GDI+ bitmap.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Media.Imaging;

using Priteza.Utils.WPF;        // for WpfImageUtils
using Priteza.Framework.Panorama;        // for PanoramaImagesSet

namespace WPFControls.PanoramaViewer
{
    public partial class CubicPanoramaViewer : UserControl
    {
        #region resources initialization

        private const string URI_PATH_TO_RESOURCES_FORMAT = "pack://application:,,,/{0};component/Resources/";
        /// <summary>
        /// Pack URI prefix of the Resources folder in the executing assembly, built once in the
        /// constructor; the file name of each icon is appended to it in InitializeResources.
        /// </summary>
        private readonly string m_uriPathToResources;

        #endregion

        #region -------------------  Constants -------------------------------

        /// <summary>
        /// Speed gained per elapsed millisecond while auto-rotating. At about 16 ms per frame the
        /// speed rises by 0.016 each frame and reaches MAX_SPEED after roughly 63 frames.
        /// </summary>
        private const double ACCELERATION = 0.001;
        private const double MAX_SPEED = 1.0;

        /// <summary>
        /// Share of the current tilt removed each auto-rotate frame, scaled by the speed. At full
        /// speed a tilt of 0.4 rad becomes 0.398 after one frame, so the view eases back to the
        /// horizon.
        /// </summary>
        private const double T = 0.005;

        #endregion

        #region -------------------  Private Data Members  -------------------

        private bool m_leftMouseDown;
        private Point m_lastMousePoint;
        /// <summary>
        /// Pan angle in radians, kept in [-π, π] by ClampPhiAndDelta; m_theta is the tilt, kept in
        /// [-π/2, π/2].
        /// </summary>
        private double m_phi;
        private double m_theta;

        private DispatcherTimer m_idleTimer;
        private bool m_autoRotating;
        /// <summary>
        /// Restarted at the end of every rendering callback, so its Elapsed is the time since the
        /// previous frame. It is null until the first frame, and that first frame skips the
        /// animation.
        /// </summary>
        private Stopwatch m_frameTimeStopwatch;

        /// <summary>
        /// Ramps from 0, set on each idle timer tick, up to MAX_SPEED and scales both the pan step
        /// and the tilt decay.
        /// </summary>
        private double m_currentAutoRotateSpeed;

        private const double FOV_MAX = 120.0;
        private const double FOV_MIN = 40.0;

        #endregion

        #region -------------------  Initializer  ----------------------------
        public CubicPanoramaViewer()
        {
            try
            {
                // The pack URI needs the assembly name, so it is built before InitializeResources
                // uses it.
                m_uriPathToResources = String.Format(URI_PATH_TO_RESOURCES_FORMAT, Assembly.GetExecutingAssembly().GetName().Name);

                InitializeResources();
                InitializeComponent();

                // Runs once per rendered frame while the control is loaded; the auto-rotate
                // animation is driven from here.
                CompositionTarget.Rendering += OnCompositionTarget_Rendering;
                // Unsubscribing on Unloaded lets the control be collected once it leaves the tree;
                // OnCubicPanoramaViewer_Loaded subscribes again when the control is loaded anew.
                Unloaded += (s, args) => CompositionTarget.Rendering -= OnCompositionTarget_Rendering;

                // With Forever, StartIdleTimer never arms the timer, so nothing rotates until
                // AutoRotateUntilUserInput or the property supplies a finite delay.
                AutoRotateDelay = Duration.Forever;
            }
            catch (Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("CubicPanoramaViewer::CubicPanoramaViewer()", ex);
            }
        }
        #endregion
        #region resources initialization

        /// <summary>
        /// Adds the four button icons to the control's resources under keys that the sun and moon
        /// handlers read back. Adding the same key twice would throw, so this runs once per
        /// instance.
        /// </summary>
        private void InitializeResources()
        {
            BitmapImage image = new BitmapImage(new Uri(m_uriPathToResources + "SunWeb-Selected-01.png"));
             this.Resources.Add("SunWeb-Selected-01", image);
            image = new BitmapImage(new Uri(m_uriPathToResources + "MoonWeb-Selected-01.png"));
             this.Resources.Add("MoonWeb-Selected-01", image);
            image = new BitmapImage(new Uri(m_uriPathToResources + "SunWeb-01.png"));
             this.Resources.Add("SunWeb-01", image);
            image = new BitmapImage(new Uri(m_uriPathToResources + "MoonWeb-01.png"));
             this.Resources.Add("MoonWeb-01", image);
        }

        #endregion
        #region -------------------  Properties  -----------------------------

        public Duration AutoRotateDelay { get; set; }
        public bool StopRotateAfterFirstMove { get; set; }

        /// <summary>
        /// Angles are in radians and are only stored here; the camera moves only after
        /// UpdateCameraTransform, ideally preceded by ClampPhiAndDelta, as ResetCameraPosition and
        /// the preview generator do.
        /// </summary>
        public double CameraTilt { get { return m_theta; } set { m_theta = value; } }
        public double CameraPan { get { return m_phi; } set { m_phi = value; } }
        /// <summary>
        /// Writes straight to the camera with no range check; only the wheel handler clamps to
        /// FOV_MIN..FOV_MAX.
        /// </summary>
        public double CameraFov { get { return m_camera.FieldOfView; } set { m_camera.FieldOfView = value; } }

        #endregion

        #region -------------------  Interface  ------------------------------

        /// <summary>
        /// Sets a 90 degree view looking at pan 0, tilt 0, then pushes it to the camera at once.
        /// </summary>
        public void ResetCameraPosition()
        {
            CameraFov = 90;
            CameraTilt = 0;
            CameraPan = 0;
            UpdateCameraTransform();
        }

        #endregion

        #region -------------------  Event handlers  -------------------------

        private void OnCompositionTarget_Rendering(object sender, EventArgs eventArgs)
        {
            // Runs only after the idle timer has ticked and after at least one earlier frame
            // started the stopwatch. For a 16 ms frame at full speed the pan drops by 16 × 0.0001
            // × 1 = 0.0016 rad.
            if (m_autoRotating && m_frameTimeStopwatch != null)
            {
                // causes the camera to spin back to theta=0
                if (m_theta > 0.0)
                {
                    // At most one of these two branches applies each frame, since the step is a
                    // small share of the tilt's own size and never crosses zero.
                    m_theta -= (Math.Abs(m_theta)) * T * m_currentAutoRotateSpeed;
                }
                if (m_theta < 0.0)
                {
                    m_theta += (Math.Abs(m_theta)) * T * m_currentAutoRotateSpeed;
                }

                // continues to update phi
                m_phi -= m_frameTimeStopwatch.Elapsed.TotalMilliseconds * 0.0001 * m_currentAutoRotateSpeed;

                // accelerates the rotation speed until reaches maximum speed
                if (m_currentAutoRotateSpeed < MAX_SPEED)
                    m_currentAutoRotateSpeed += m_frameTimeStopwatch.Elapsed.TotalMilliseconds * ACCELERATION;
                else
                    m_currentAutoRotateSpeed = MAX_SPEED;

                // The speed may overshoot MAX_SPEED by one step, e.g. 0.99 + 0.016 = 1.006; the
                // next frame sets it back to exactly 1.0.
                ClampPhiAndDelta();
                UpdateCameraTransform();
            }

            // Restarting here, whether or not the control is rotating, keeps the next frame's
            // elapsed time short even after a long idle pause.
            m_frameTimeStopwatch = Stopwatch.StartNew();
        }

        private void OnViewport_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount 1 ignores the second press of a double click.
            if (e.ChangedButton == MouseButton.Left && e.ClickCount == 1)
            {
                this.Cursor = Cursors.SizeAll;

                // Capture keeps move and up events coming when the drag leaves the viewport, so
                // the drag ends cleanly.
                Mouse.Capture(m_viewport);
                m_viewport.Focus();

                m_leftMouseDown = true;

                // we need to reset the idle timer for auto-spin
                m_autoRotating = false;
                // Dropping the timer stops any pending auto-rotate start while the button is held;
                // OnViewport_MouseUp creates a new one.
                if (m_idleTimer != null)
                {
                    m_idleTimer.Stop();
                    m_idleTimer = null;
                }
            }
        }

        private void OnViewport_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && e.ClickCount == 1)
            {
                Mouse.Capture(null);

                // Setting the delay to Forever before StartIdleTimer means auto-rotation never
                // comes back after this first interaction.
                if (StopRotateAfterFirstMove == true)
                    AutoRotateDelay = Duration.Forever;

                m_leftMouseDown = false;

                // reinitializes the idle timer for auto-spin
                StartIdleTimer();
                // The SizeAll cursor set on mouse down is reset here.
                this.Cursor = Cursors.Arrow;
            }
        }

        private void OnViewport_MouseMove(object sender, MouseEventArgs e)
        {
            Point currPoint = e.GetPosition(m_viewport);

            if (m_leftMouseDown == true)
            {
                double deltaX = currPoint.X - m_lastMousePoint.X;
                double deltaY = currPoint.Y - m_lastMousePoint.Y;

                // Drag sensitivity grows with the field of view: at 90 degrees lambda2 is 0.002 ×
                // 2 = 0.004 rad per pixel, so a 100 pixel drag turns 0.4 rad; at 45 degrees the
                // same drag turns 0.2 rad.
                double lambda = m_camera.FieldOfView / 45.0;
                double lambda2 = 0.002 * lambda;

                // Subtracting makes the scene follow the pointer: dragging right lowers the pan
                // and dragging down lowers the tilt.
                m_phi -= deltaX * lambda2;
                m_theta -= deltaY * lambda2;

                ClampPhiAndDelta();

                UpdateCameraTransform();
            }

            // Updated on every move, not only while dragging, so the first drag step is measured
            // from the last hover point.
            m_lastMousePoint = currPoint;
        }

        /// <summary>
        /// Throws away any running timer and creates a new one, so the countdown starts from zero
        /// after each interaction. When it is armed, the timer fires once after AutoRotateDelay.
        /// </summary>
        public void StartIdleTimer()
        {
            if (m_idleTimer != null)
            {
                m_idleTimer.Stop();
            }
            m_idleTimer = new DispatcherTimer();
            if (this.AutoRotateDelay != Duration.Forever)
            {
                m_idleTimer.Interval = AutoRotateDelay.TimeSpan;
                m_idleTimer.Tick += OnIdleTimer_Tick;
                m_idleTimer.Start();
            }
            else
            {
                // With no finite delay, auto-rotation is also switched off here, so a Loaded event
                // or a mouse release with a Forever delay stops any ongoing spin.
                m_idleTimer.Stop();
                m_autoRotating = false;
            }
        }

        /// <summary>
        /// Does a single wrap step, so it assumes the pan strays less than 2π past the range: 3.3
        /// becomes 3.3 − 6.283 = −2.983. Tilt is clamped rather than wrapped, so the view cannot
        /// pass straight up or straight down.
        /// </summary>
        public void ClampPhiAndDelta()
        {
            // calculate phi and theta in degrees and clamp values
            if (m_phi > Math.PI)
                m_phi = -2.0 * Math.PI + m_phi;
            if (m_phi < -Math.PI)
                m_phi = 2.0 * Math.PI + m_phi;

            if (m_theta >= Math.PI / 2.0)
                m_theta = Math.PI / 2.0;
            if (m_theta <= -Math.PI / 2.0)
                m_theta = -Math.PI / 2.0;
        }

        public void UpdateCameraTransform()
        {
            // Quaternion takes degrees, hence the conversion from radians; tilt goes about the X
            // axis and pan about the Y axis.
            Matrix3D m1 = CalculateRotationMatrix(m_theta * 180.0 / Math.PI, m_phi * 180.0 / Math.PI);

            m_camera.Transform = new MatrixTransform3D(m1);
        }

        /// <summary>
        /// Stops its own timer so the tick fires once, then restarts the spin from zero speed so it
        /// accelerates smoothly.
        /// </summary>
        private void OnIdleTimer_Tick(object sender, EventArgs eventArgs)
        {
            ((DispatcherTimer)sender).Stop();
            m_currentAutoRotateSpeed = 0.0;
            m_autoRotating = true;
        }

        /// <summary>
        /// Each wheel step also counts as user input: it cancels auto-rotation and restarts the
        /// idle countdown, the same way a click and release would.
        /// </summary>
        private void OnViewport_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Mouse.Capture(m_viewport);
            m_viewport.Focus();

            m_leftMouseDown = true;

            // we need to reset the idle timer for auto-spin
            m_autoRotating = false;
            if (m_idleTimer != null)
            {
                m_idleTimer.Stop();
                m_idleTimer = null;
            }

            double cumulativeZoom = 1.0;

            // Integer division counts whole 120-unit notches: a delta of 240 gives 1.05² = 1.1025,
            // and a delta below 120 in size gives no zoom.
            for (int i = 0; i < Math.Abs(e.Delta / 120); i++)
                cumulativeZoom *= 1.05;

            // Scrolling forward narrows the view to zoom in: 90 / 1.1025 ≈ 81.6 degrees; scrolling
            // back widens it by the same factor.
            if (e.Delta > 0)
                m_camera.FieldOfView /= cumulativeZoom;
            else if (e.Delta < 0)
                m_camera.FieldOfView *= cumulativeZoom;

            // Keeps the wheel zoom between 40 and 120 degrees.
            if (m_camera.FieldOfView > FOV_MAX) m_camera.FieldOfView = FOV_MAX;
            if (m_camera.FieldOfView < FOV_MIN) m_camera.FieldOfView = FOV_MIN;


            Mouse.Capture(null);

            if (StopRotateAfterFirstMove == true)
                AutoRotateDelay = Duration.Forever;

            m_leftMouseDown = false;

          // reinitializes the idle timer for auto-spin
            StartIdleTimer();
        }

        #endregion

        #region -------------------  Helper methods  -------------------------

        /// <summary>
        /// Matrix3D.Rotate appends each rotation, so the tilt about X applies first and the pan
        /// about Y second; this keeps the tilt level however far the view has panned.
        /// </summary>
        private Matrix3D CalculateRotationMatrix( double x, double y )
        {
            Matrix3D m;
            m = new Matrix3D();

            m.Rotate(new Quaternion(new Vector3D(1, 0, 0), x));
            m.Rotate(new Quaternion(new Vector3D(0, 1, 0), y));

            return m;
        }

        /// <summary>
        /// FlipXY mirrors the tile edges for day and night face images; the ImageSource overload of
        /// SetImages uses plain brushes.
        /// </summary>
        private ImageBrush MakeBrush(ImageSource source)
        {
            return new ImageBrush(source) { TileMode = TileMode.FlipXY };
        }

        #endregion

        #region -------------------  image loading  -------------------------
        /// <summary>
        /// Each face of the day set goes to its own material. Passing null for the night set clears
        /// the night faces and hides the day/night controls.
        /// </summary>
        public void SetImages(PanoramaImagesSet imagesSet, PanoramaImagesSet nightImageSet)
        {
            m_frontMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(imagesSet.Front.AsIoStream));
            m_rightMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(imagesSet.Right.AsIoStream));
            m_backMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(imagesSet.Back.AsIoStream));
            m_leftMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(imagesSet.Left.AsIoStream));
            m_topMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(imagesSet.Top.AsIoStream));
            m_bottomMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(imagesSet.Bottom.AsIoStream));

            if (nightImageSet != null)
            {
                m_nightfrontMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(nightImageSet.Front.AsIoStream));
                m_nightrightMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(nightImageSet.Right.AsIoStream));
                m_nightbackMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(nightImageSet.Back.AsIoStream));
                m_nightleftMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(nightImageSet.Left.AsIoStream));
                m_nighttopMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(nightImageSet.Top.AsIoStream));
                m_nightbottomMaterial.Brush = MakeBrush(WpfImageUtils.LoadFromStream(nightImageSet.Bottom.AsIoStream));
                
                // Moving the slider up and back raises ValueChanged, which applies the current
                // slider opacity to the day brushes just created.
                m_sliderDayNight.Value = m_sliderDayNight.Value + 0.1; // force day night sliders to update
                m_sliderDayNight.Value = m_sliderDayNight.Value - 0.1; 
                m_dayNightControlsContainer.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                // Clears the night faces so no earlier night images remain behind the new day set.
                m_nightfrontMaterial.Brush = null;
                m_nightrightMaterial.Brush = null;
                m_nightbackMaterial.Brush = null;
                m_nightleftMaterial.Brush = null;
                m_nighttopMaterial.Brush = null;
                m_nightbottomMaterial.Brush = null;

                m_dayNightControlsContainer.Visibility = System.Windows.Visibility.Hidden;
            }
        }


        /// <summary>
        /// Paints all six day faces one flat color and leaves the night faces and the slider as
        /// they are.
        /// </summary>
        public void FillWithColor(Color color)
        {
            m_frontMaterial.Brush = new SolidColorBrush(color);
            m_rightMaterial.Brush = new SolidColorBrush(color);
            m_backMaterial.Brush = new SolidColorBrush(color);
            m_leftMaterial.Brush = new SolidColorBrush(color);
            m_topMaterial.Brush = new SolidColorBrush(color);
            m_bottomMaterial.Brush = new SolidColorBrush(color);
        }

        public void SetImages(ImageSource front, ImageSource right, ImageSource back, ImageSource left, ImageSource top, ImageSource bottom)
        {
            m_frontMaterial.Brush = new ImageBrush(front);
            m_rightMaterial.Brush = new ImageBrush(right);
            m_backMaterial.Brush = new ImageBrush(back);
            m_leftMaterial.Brush = new ImageBrush(left);
            m_topMaterial.Brush = new ImageBrush(top);
            m_bottomMaterial.Brush = new ImageBrush(bottom);

            // Collapsed, unlike Hidden, also frees the layout space of the day/night controls.
            m_dayNightControlsContainer.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion
        #region Day night control helpers
        /// <summary>
        /// Toggles the controls between Visible and Hidden and returns true when they end up
        /// visible.
        /// </summary>
        public bool InvertDayNightSlider() {
            m_dayNightControlsContainer.Visibility = m_dayNightControlsContainer.Visibility == System.Windows.Visibility.Visible ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
            return m_dayNightControlsContainer.Visibility == System.Windows.Visibility.Visible;
        }
        
        public void SetDayNightSliderVisibility(bool value) {
            m_dayNightControlsContainer.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        } 

        #endregion    
        #region day/night transition
        private void OnSliderDayNight_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Maps the slider to day opacity: a value of 0 gives full day, 10 gives 0, and 3 gives
            // 0.7. Each brush gets its own assignment because every face has its own brush.
            m_frontMaterial.Brush.Opacity = 1.0 - e.NewValue / 10.0;
            m_rightMaterial.Brush.Opacity = 1.0 - e.NewValue / 10.0;
            m_backMaterial.Brush.Opacity = 1.0 - e.NewValue / 10.0;
            m_leftMaterial.Brush.Opacity = 1.0 - e.NewValue / 10.0;
            m_topMaterial.Brush.Opacity = 1.0 - e.NewValue / 10.0;
            m_bottomMaterial.Brush.Opacity = 1.0 - e.NewValue / 10.0;
        }
        #endregion
        #region scene controls Event handlers

        /// <summary>
        /// A sun click moves the slider one unit toward day and shows the pressed icon; Handled
        /// keeps the click from reaching the viewport below.
        /// </summary>
        private void OnImageSun_LeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_sliderDayNight.Value -= 1.0;
            m_dayButton.Source = (BitmapImage)this.Resources["SunWeb-Selected-01"];
            e.Handled = true;
        }

        private void OnImageMoon_LeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_sliderDayNight.Value += 1.0;
            m_nightButton.Source = (BitmapImage)this.Resources["MoonWeb-Selected-01"];
            e.Handled = true;
        }

        private void OnImageSun_LeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_dayButton.Source = (BitmapImage)this.Resources["SunWeb-01"];
        }

        private void OnImageMoon_LeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_nightButton.Source = (BitmapImage)this.Resources["MoonWeb-01"];
        }

        /// <summary>
        /// If the button is still held when the pointer leaves, the up event will not reach this
        /// image, so the normal icon is restored here.
        /// </summary>
        private void OnImageSun_MouseLeave(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed) 
                m_dayButton.Source = (BitmapImage)this.Resources["SunWeb-01"];
        }

        private void OnImageMoon_MouseLeave(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                m_nightButton.Source = (BitmapImage)this.Resources["MoonWeb-01"];
        }

        #endregion
        #region control startup

        private void OnCubicPanoramaViewer_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing first keeps the handler from being attached twice, because the constructor
            // has already subscribed it.
            CompositionTarget.Rendering -= OnCompositionTarget_Rendering;
            CompositionTarget.Rendering += OnCompositionTarget_Rendering;
            StartIdleTimer();
        }
        #endregion
        #region public controls
        /// <summary>
        /// Both branches start spinning at once and set a 5 second idle delay. With true, the first
        /// drag or wheel step stops rotation for good; with false, it resumes after 5 idle seconds.
        /// </summary>
        public void AutoRotateUntilUserInput(bool value)
        {
            if (value)
            {
                AutoRotateDelay = new Duration(new TimeSpan(0, 0, 5));
                m_autoRotating = true;
                StopRotateAfterFirstMove = true;
            }
            else
            {
                AutoRotateDelay = new Duration(new TimeSpan(0, 0, 5));
                m_autoRotating = true;
                StopRotateAfterFirstMove = false;
            }
        }
#endregion
        #region take screenshot of control
        public System.Drawing.Bitmap Snapshot(int width, int height) {
            //Create SNAPSHOT in declared size
            //We need update size of declared windows to requested size and after that we need reset it to default
            Rect rec = new Rect(0, 0, width, height);
            // Measure and Arrange lay the control out at the requested size so the render covers
            // exactly width by height pixels.
            this.Measure(new Size(width, height));
            this.Arrange(rec);
            // At 96 dpi one device-independent unit is one pixel, so the bitmap matches the layout
            // size.
            RenderTargetBitmap renderBitmap =
             new RenderTargetBitmap(
             width, height,         //width
             96,                 //dpiX
             96,                 //dpiY
             PixelFormats.Pbgra32 // pixelformat
             );

            renderBitmap.Render(this);

            //create bitmapENCODER and select png format
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            // add new page
            encoder.Frames.Add(BitmapFrame.Create(renderBitmap));

            //Now save to memory stream and we return it for printing  use..!
            using (MemoryStream stream = new MemoryStream()) {
                encoder.Save(stream);
                // GDI+ images read from a stream need that stream to stay open, so the image is
                // copied into a new Bitmap that remains valid after both are disposed.
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream)) {
                    return new System.Drawing.Bitmap(image);
                }
            }
        }
        #endregion
    }
}
