using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Module.Operations;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.MiroTo.ProjectBrowser;
using Priteza.Wrapper3D;
using VeltaZa.Exporter;
using Viewer3D;

namespace Priteza.MiroTo.LivingWall
{
    /// <summary>
    /// The living wall (the PriteZa Live add-on): a window on a screen of its own that shows the room's 3D view, or, in
    /// selection mode, what the other parts hand it: an object or a door turning in the object viewer, an ambient
    /// picture, a video. The parts reach it through the LivingWall:: operations, after their own add-on checks.
    /// </summary>
    public class LivingWallForm : Form
    {
        private static LivingWallForm ms_instance;

        private readonly ToolStrip m_toolBar = new ToolStrip();
        private readonly ToolStripButton m_buttonScene = new ToolStripButton("3D");
        private readonly ToolStripButton m_buttonSelection = new ToolStripButton(FrameworkStrings.SELECT);
        private readonly Panel m_panelContent = new Panel { Dock = DockStyle.Fill };
        private readonly Panel m_sceneView = new Panel { Dock = DockStyle.Fill };
        private readonly SpinningObject3DViewer m_objectViewer = new SpinningObject3DViewer { Dock = DockStyle.Fill };
        private readonly PictureBox m_pictureBox = new PictureBox { Dock = DockStyle.Fill, BackColor = Color.Black };
        private VideoView m_videoView;
        private LevelViewAdapter m_levelView;
        private LevelWrapper m_levelWrapper;
        private Camera m_camera;
        // What the parts handed last, shown again when the wall goes back to selection mode.
        private Control m_selection;

        public LivingWallForm()
        {
            Text = "Living Wall";
            Name = "LivingWallForm";
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Black;
            m_buttonScene.Click += (sender, e) => Show3DView();
            m_buttonSelection.Click += (sender, e) => SetSelectedMode();
            m_toolBar.Items.AddRange(new ToolStripItem[] { m_buttonScene, m_buttonSelection });
            Controls.Add(m_panelContent);
            Controls.Add(m_toolBar);
        }

        /// <summary>The wall, made on first use.</summary>
        public static LivingWallForm Instance => ms_instance ?? (ms_instance = new LivingWallForm());

        internal static void RegisterOperations()
        {
            OperationManager operations = Get.OperationManager;
            operations.Register(new Operation("void LivingWall::Start(Form parent)", p => { Instance.Start(Arg(p, 0) as Form); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::AutoStart(Form parent)", p => { Instance.AutoStart(Arg(p, 0) as Form); return null; }, string.Empty));
            operations.Register(new Operation("bool LivingWall::IsVisible(void)", p => ms_instance != null && ms_instance.Visible, string.Empty));
            operations.Register(new Operation("void LivingWall::Close()", p => { ms_instance?.CloseWall(); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::HideLivingWallToolBar()", p => { Instance.m_toolBar.Visible = false; return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::SetSelectetModeInToolBar(void)", p => { Instance.SetSelectedMode(); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::Show3DView(void)", p => { Instance.Show3DView(); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::SuspendPaint3DView()", p => { ms_instance?.m_levelView?.SuspendInvalidate(); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::ResumePaint3DView()", p => { ms_instance?.m_levelView?.ResumeInvalidate(); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::ShowObject(Object3D,bool,float,bool)", p => { Instance.ShowObject(Arg(p, 0) as Object3D, Arg(p, 1) as bool? == true, Arg(p, 2) as float? ?? Instance.m_objectViewer.ViewDistance, Arg(p, 3) as bool? == true); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::ShowDoorWindow(Object3D,bool,ApertureTypes)", p => { Instance.ShowDoorWindow(Arg(p, 0) as Object3D, Arg(p, 1) as bool? == true); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::ShowAmbientPicture(string, bool)", p => { Instance.ShowAmbientPicture((string)Arg(p, 0), Arg(p, 1) as bool? != false); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::ShowVideo(string)", p => { Instance.ShowVideo((string)Arg(p, 0)); return null; }, string.Empty));
            operations.Register(new Operation("void LivingWall::StopPlayVideo(void)", p => { ms_instance?.m_videoView?.StopPlayer(); return null; }, string.Empty));
        }

        private static object Arg(object[] parameters, int index)
        {
            return parameters != null && parameters.Length > index ? parameters[index] : null;
        }

        /// <summary>Shows the wall on a screen other than the main one (the main one when there is no other), with the room's 3D view.</summary>
        public void Start(Form parent)
        {
            Screen screen = Screen.AllScreens.FirstOrDefault(s => !s.Primary) ?? Screen.PrimaryScreen;
            Bounds = screen.Bounds;
            if (!Visible)
                Show(parent);
            Show3DView();
        }

        /// <summary>At the program's start the wall comes up by itself when a screen of its own is attached.</summary>
        public void AutoStart(Form parent)
        {
            if (Screen.AllScreens.Length > 1)
                Start(parent);
        }

        public void CloseWall()
        {
            m_videoView?.StopPlayer();
            m_objectViewer.StopAnimation();
            Hide();
        }

        /// <summary>The room's 3D view: the current level handed to the engine, seen through the program's camera.</summary>
        public void Show3DView()
        {
            if (m_levelView == null)
            {
                m_levelView = new LevelViewAdapter();
                m_levelView.Initialize(m_sceneView);
                m_levelWrapper = new LevelWrapper { Acceptor = m_levelView };
            }
            m_levelWrapper.RemoveAll();
            if (Get.CurLevel != null)
                m_levelWrapper.ProcessLevel(Get.CurLevel);
            if (m_camera != Get.Camera)
            {
                if (m_camera != null)
                    m_camera.CameraViewChanged -= OnCameraViewChanged;
                m_camera = Get.Camera;
                if (m_camera != null)
                    m_camera.CameraViewChanged += OnCameraViewChanged;
            }
            if (m_camera != null)
                m_levelWrapper.SetCamera(m_camera);
            ShowContent(m_sceneView);
            m_buttonScene.Checked = true;
            m_buttonSelection.Checked = false;
        }

        private void OnCameraViewChanged(object sender, EventArgs e)
        {
            m_levelWrapper.SetCamera(m_camera);
        }

        /// <summary>Selection mode: the toolbar is shown, and what the parts handed last.</summary>
        public void SetSelectedMode()
        {
            m_toolBar.Visible = true;
            m_buttonScene.Checked = false;
            m_buttonSelection.Checked = true;
            if (m_selection != null)
                ShowContent(m_selection);
        }

        /// <summary>
        /// The object turns in the object viewer at the zoom distance, unless the animation is paused; one to one it
        /// stands still, facing the wall at its real size.
        /// </summary>
        public void ShowObject(Object3D object3D, bool oneToOne, float zoom, bool animationPaused)
        {
            ShowSelection(m_objectViewer);
            m_objectViewer.SetCameraDistance(zoom);
            m_objectViewer.SetObject3D(object3D);
            if (oneToOne)
                ShowOneToOne();
            if (animationPaused || oneToOne || object3D == null)
                m_objectViewer.StopAnimation();
            else
                m_objectViewer.StartAnimation();
        }

        /// <summary>A door or window stands still, seen from the front: at its real size one to one, else filling the wall.</summary>
        public void ShowDoorWindow(Object3D aperture, bool oneToOne)
        {
            ShowSelection(m_objectViewer);
            m_objectViewer.StopAnimation();
            m_objectViewer.SetObject3D(aperture);
            if (oneToOne)
                ShowOneToOne();
            else
            {
                m_objectViewer.ResetView();
                m_objectViewer.FitObject();
            }
        }

        /// <summary>From the front, at the distance where a millimetre of the object is a millimetre of the screen.</summary>
        private void ShowOneToOne()
        {
            float screenHeight;
            using (Graphics graphics = m_objectViewer.CreateGraphics())
                screenHeight = m_objectViewer.ClientSize.Height / graphics.DpiY * 25.4f;
            m_objectViewer.SetViewAngles(0f, 0f, (float)(screenHeight / 2.0 / Math.Tan(m_objectViewer.Camera.AngleOfView / 2.0)));
        }

        /// <summary>The picture fills the wall (fit), or stands at its own size in the middle.</summary>
        public void ShowAmbientPicture(string fileName, bool fit)
        {
            Image previous = m_pictureBox.Image;
            using (Image image = Image.FromFile(fileName))
                m_pictureBox.Image = new Bitmap(image);
            previous?.Dispose();
            m_pictureBox.SizeMode = fit ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.CenterImage;
            ShowSelection(m_pictureBox);
        }

        public void ShowVideo(string fileName)
        {
            if (m_videoView == null)
                m_videoView = new VideoView { Dock = DockStyle.Fill };
            ShowSelection(m_videoView);
            m_videoView.ShowVideo(fileName);
        }

        private void ShowSelection(Control content)
        {
            if (content != m_videoView)
                m_videoView?.StopPlayer();
            m_selection = content;
            ShowContent(content);
            m_buttonScene.Checked = false;
            m_buttonSelection.Checked = true;
        }

        private void ShowContent(Control content)
        {
            if (m_panelContent.Controls.Contains(content))
                return;
            m_panelContent.Controls.Clear();
            m_panelContent.Controls.Add(content);
        }
    }
}
