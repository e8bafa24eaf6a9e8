/*
 * Wraps a WinForms form so the engine can react to window changes: the constructor hooks the
 * form's load, resize, activation and size events, and the handlers turn them into this class's
 * Suspend, Resume, UserResized, ScreenChanged and activation events. The engine subscribes its
 * clock's suspend and resume to Suspend and Resume, and skips drawing while IsMinimized is set.
 * Cached size, cached window state and the drag flag are shared between handlers, so SizeChanged
 * only acts when the state really differs from the last one it handled. The screen is chosen at
 * construction by largest overlap and rechecked after resizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeltaZa.Core.Win32;
using System.Diagnostics;

namespace VeltaZa.Core
{
    public class Window3DWrapper
    {
        /// <summary>
        /// Size recorded on load and at the start of a drag-resize; the Normal branch of
        /// SizeChanged compares against it to decide whether the size really changed.
        /// </summary>
        private Size m_cachedSize;
        /// <summary>
        /// Window state recorded on load and after each handled SizeChanged; SizeChanged does
        /// nothing while the form's state still equals it.
        /// </summary>
        private FormWindowState m_cachedState;
        /// <summary>
        /// True between ResizeBegin and ResizeEnd, so SizeChanged leaves the UserResized notice to
        /// ResizeEnd during a drag.
        /// </summary>
        private bool m_inSizeMove;
        private bool m_minimized;
        private bool m_maximized;

        public event EventHandler Suspend;
        public event EventHandler Resume;
        public event EventHandler UserResized;
        public event EventHandler ScreenChanged;
        public event EventHandler ApplicationActivated;
        public event EventHandler ApplicationDeactivated;
        public bool IsMinimized => m_minimized;

        public bool IsMaximized => m_maximized;

        public int Height => m_form.Height;

        public int Width => m_form.Width;

        public bool Visible => m_form.Visible;

        public bool TopMost
        {
            get { return m_form.TopMost; }
            set { m_form.TopMost = value; }
        }

        /// <summary>
        /// Associated window handle for this control
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                // Reading Handle on a disposed form throws ObjectDisposedException, so callers get
                // IntPtr.Zero instead.
                return m_form.IsDisposed ? IntPtr.Zero : m_form.Handle;
            }
        }

        /// <summary>
        /// Gets the screen the window is displayed on.
        /// </summary>
        public Screen Screen { get; private set; }
        public Form m_form;

        public Window3DWrapper(Form form)
        {
            this.m_form = form;
            this.m_form.MinimumSize = new Size(200, 200);
            this.m_form.Load += OnForm_Load;
            this.m_form.ResizeBegin += OnForm_ResizeBegin;
            this.m_form.ResizeEnd += OnForm_ResizeEnd;
            this.m_form.Activated += OnForm_Activated;
            this.m_form.Deactivate += OnForm_Deactivate;
            this.m_form.SizeChanged += OnForm_SizeChanged;

            // Reading form.Handle creates the native window if it does not exist yet, so the
            // screen can be found before the form is shown.
            this.Screen = ScreenFromHandle(form.Handle);
        }

        /// <summary>
        /// Gets the process MainForm if available.
        /// </summary>
        /// <returns>MainForm or default new form.</returns>
        /// <remarks>
        /// If the process name contains "viewer", a new form is created.
        /// Otherwise the open form whose handle matches the main window handle of the
        /// current process is used, or if not found, the first form from
        /// <see cref="Application.OpenForms"/>, or a new form.
        /// </remarks>
        public static Window3DWrapper GetMainForm()
        {
            Form  form = null;            
            // The lowercased process name is searched, so any process whose name contains "viewer"
            // in any casing gets a new form instead of an existing one.
            if (Process.GetCurrentProcess().ProcessName.ToLower().Contains("viewer"))
            {
                form = new Form();
                return new Window3DWrapper(form);
            }

            if (Application.OpenForms.Count > 0)
            {
                var handle = Process.GetCurrentProcess().MainWindowHandle;
                foreach (Form openForm in Application.OpenForms)
                {
                    // InvokeRequired is true for forms made on another thread; reading their
                    // Handle from here would be a cross-thread call, so they are skipped.
                    if (openForm.InvokeRequired)
                        continue;

                    if (openForm.Handle == handle)
                    {
                        form = openForm;
                        break;
                    }
                }
            }

            if (form == null)
            {
                // Fallback when no form matches the main window handle: the first open form if it
                // belongs to this thread, else a new form. With two open forms and no match, the
                // first one is used.
                if (Application.OpenForms.Count > 0 && !Application.OpenForms[0].InvokeRequired)
                {
                    form = Application.OpenForms[0];
                }
                else
                {
                    form = new Form();
                }
            }
            return new Window3DWrapper(form);
        }

        protected virtual void OnSuspend(EventArgs e)
        {
            if (Suspend != null)
                Suspend(this, e);
        }

        protected virtual void OnResume(EventArgs e)
        {
            if (Resume != null)
                Resume(this, e);
        }

        protected virtual void OnUserResized(EventArgs e)
        {
            if (UserResized != null)
                UserResized(this, e);
        }

        protected virtual void OnScreenChanged(EventArgs e)
        {
            if (ScreenChanged != null)
                ScreenChanged(this, e);
        }

        protected virtual void OnApplicationActivated(EventArgs e)
        {
            if (ApplicationActivated != null)
                ApplicationActivated(this, e);
        }

        protected virtual void OnApplicationDeactivated(EventArgs e)
        {
            if (ApplicationDeactivated != null)
                ApplicationDeactivated(this, e);
        }

        private void OnForm_Load(object sender, EventArgs e)
        {
            m_cachedSize = m_form.Size;
            m_cachedState = m_form.WindowState;
        }

        private void OnForm_ResizeBegin(object sender, EventArgs e)
        {
            m_inSizeMove = true;
            // Caching the size here lets the SizeChanged Normal branch compare against the size
            // from before the drag.
            m_cachedSize = m_form.Size;
            OnSuspend(EventArgs.Empty);
        }

        private void OnForm_ResizeEnd(object sender, EventArgs e)
        {
            // UserResized and the screen check run before the drag flag is cleared and Resume is
            // raised, so listeners see the new size while still suspended.
            OnUserResized(EventArgs.Empty);
            UpdateScreen();

            m_inSizeMove = false;
            OnResume(EventArgs.Empty);
        }

        private void OnForm_SizeChanged(object sender, EventArgs e)
        {
            // Events are ignored while the client area has zero height or the state has not
            // changed since the last handled event.
            if (Win32.NativeMethods.GetClientRectangle(this.m_form.Handle).Height != 0 && this.m_cachedState != this.m_form.WindowState)
            {
                // The branch is chosen by the cached state, which at this point still holds the
                // state from the previous handled event.
                switch (m_cachedState)
                {
                    case FormWindowState.Normal:
                        {
                            // Logic for restoring to a normal window
                            if (m_minimized)
                            {
                                // Restoring from minimized state?
                                OnResume(EventArgs.Empty);
                            }

                            m_minimized = false;
                            m_maximized = false;

                            // check for move
                            if (!m_inSizeMove && m_form.Size != m_cachedSize)
                            {
                                // A new window size will be created
                                OnUserResized(EventArgs.Empty);
                                // The screen is rechecked and the size recached so a later
                                // SizeChanged with the same size does not raise UserResized again.
                                UpdateScreen();
                                m_cachedSize = m_form.Size;
                            }
                        }
                        break;

                    case FormWindowState.Maximized:
                        if (m_minimized)
                        {
                            // Restoring from minimized state?
                            OnResume(EventArgs.Empty);
                        }

                        m_minimized = false;
                        m_maximized = true;

                        // A new window size will be created
                        OnUserResized(EventArgs.Empty);
                        UpdateScreen();
                        break;

                    case FormWindowState.Minimized:
                        m_minimized = true;
                        m_maximized = false;

                        OnSuspend(EventArgs.Empty);
                        break;
                }

                // Recording the new state here is what makes the next SizeChanged with the same
                // state a no-op.
                m_cachedState = m_form.WindowState;
            }
        }

        private void OnForm_Activated(object sender, EventArgs e)
        {
            OnApplicationActivated(EventArgs.Empty);
        }

        private void OnForm_Deactivate(object sender, EventArgs e)
        {
            OnApplicationDeactivated(EventArgs.Empty);
        }

        private void UpdateScreen()
        {
            var newScreen = Screen.FromHandle(m_form.Handle);

            // Screens are compared by DeviceName; ScreenChanged is raised only when the device
            // differs, or when no screen was known before.
            if (Screen == null ||
                Screen.DeviceName != newScreen.DeviceName)
            {
                Screen = newScreen;

                if (Screen != null)
                    OnScreenChanged(EventArgs.Empty);
            }
        }

        private static Screen ScreenFromHandle(IntPtr windowHandle)
        {
            // The screen with the largest intersection area wins. A window 800x600 with 600
            // columns on screen A and 200 on screen B gives 360000 against 120000, so A. On equal
            // areas the earlier screen stays, because the test is strict.
            Rectangle windowRect = Win32.NativeMethods.GetWindowRectangle(windowHandle);

            Screen result = null;

            var maximumArea = 0;
            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle intersectRect = Rectangle.Intersect(windowRect, screen.Bounds);
                int area = intersectRect.Width * intersectRect.Height;

                if (area > maximumArea)
                {
                    maximumArea = area;
                    result = screen;
                }
            }

            // If the result is still unknown, default to the primary screen.
            if (result == null)
                result = Screen.PrimaryScreen;

            return result;
        }

        /// <summary>
        /// Hide and Show call the form directly; neither touches the cached state, the flags or
        /// raises any event of this class.
        /// </summary>
        public void Hide()
        {
            this.m_form.Hide();   
        }

        public void Show()
        {
            this.m_form.Show();
        }
    }
}
