using System.Collections;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.MiroTo.OnlineServices;
using System.Drawing;
using System;

namespace SanitaryBrowser
{
    /// <summary>
    /// Base for the plan and front tools that draw the move arrows of a connection point.
    /// Subclasses supply the 3D-to-2D projection for their view plane.
    /// </summary>
    public abstract class ConnectionTool : Tool
    {
        private bool isMouseInNormalArrow = false;

        protected abstract Point2D ProjectPoint(Point3D p);
#if OTHER_VERSION // the tools' halves that implement it are not in the commit; nothing calls it
        protected abstract void MoveConnectionPoint(Point2D mousePointOnPlane);
#endif

        protected bool IsSelectionActive
        {
            get
            {
                return isMouseInNormalArrow;
            }
            set
            {
                isMouseInNormalArrow = value;
            }
        }

        protected Axis PointMoveMode { get; set; }
        private double PointShiftX { get; set; }
        private double PointShiftY { get; set; }
        protected SceneModel CurrentConnectionPoint { get; }
        private ConnectionView PlaneView
        {
            get { return (ConnectionView)View; }
        }
        public ConnectionTool(ToolManager toolManager) : base(toolManager)
        {
            Cursor = Cursors.Arrow;
        }

        public GeneralPath CreateAxisXArrow(Punkt refPoint, ConnectionView view)
        {
            double scale = view.GetGraphics().Scale;
            // 55 device pixels, adjusted for DPI, are divided by the view scale so the arrow keeps
            // the same on-screen length at any zoom. At 96 DPI and scale 2 it is 27.5 model units
            // long.
            double arrowLenght = DpiCompensateHelper.CompensateDpi(55) / scale;
            Point2D ptXStart = new Priteza.Geom2D.Point2D();
            Point2D ptXEnd = new Priteza.Geom2D.Point2D();
            // The plan view draws the X/Z plane and the front view draws the X/Y plane, matching
            // ProjectPoint in the two tool subclasses. Any other view kind leaves both points at
            // their default values.
            if (view.GetViewKind() == Alignment.Top)
            {
                ptXStart = new Point2D(refPoint.Location.X, refPoint.Location.Z);
                ptXEnd = new Point2D(ptXStart.X + refPoint.OrtX.X * arrowLenght, ptXStart.Y + refPoint.OrtX.Z * arrowLenght);
            }
            else if (view.GetViewKind() == Alignment.Side)
            {
                ptXStart = new Point2D(refPoint.Location.X, refPoint.Location.Y);
                ptXEnd = new Point2D(ptXStart.X + refPoint.OrtX.X * arrowLenght, ptXStart.Y + refPoint.OrtX.Y * arrowLenght);
            }
            return CreateConnectionMovingArrow(ptXStart, ptXEnd, arrowLenght);
        }

        public GeneralPath CreateNormalArrow(Punkt refPoint, ConnectionView view)
        {
            double scale = view.GetGraphics().Scale;
            double arrowLenght = DpiCompensateHelper.CompensateDpi(55) / scale;
            Point2D ptYStart = new Priteza.Geom2D.Point2D();
            Point2D ptYEnd = new Priteza.Geom2D.Point2D();
            Vector3D ortBaker = new Vector3D();
            if (view.GetViewKind() == Alignment.Top)
            {
                ptYStart = new Point2D(refPoint.Location.X, refPoint.Location.Z);
                // The normal arrow points along OrtZ × OrtX, the third axis of the connection
                // frame, projected onto the view plane.
                ortBaker = refPoint.OrtZ.VectorProduct(refPoint.OrtX);
                ptYEnd = new Point2D(ptYStart.X + ortBaker.X * arrowLenght, ptYStart.Y + ortBaker.Z * arrowLenght);
            }
            else if (view.GetViewKind() == Alignment.Side)
            {
                ptYStart = new Point2D(refPoint.Location.X, refPoint.Location.Y);
                ortBaker = refPoint.OrtZ.VectorProduct(refPoint.OrtX);
                ptYEnd = new Point2D(ptYStart.X + ortBaker.X * arrowLenght, ptYStart.Y + ortBaker.Y * arrowLenght);
            }

            return CreateConnectionMovingArrow(ptYStart, ptYEnd, arrowLenght);
        }

        public GeneralPath CreateAxisZArrow(Punkt refPoint, ConnectionView view)
        {
            double scale = view.GetGraphics().Scale;
            double arrowLenght = DpiCompensateHelper.CompensateDpi(55) / scale;
            Priteza.Geom2D.Point2D ptZStart = new Priteza.Geom2D.Point2D();
            Point2D ptZEnd = new Point2D();
            if (view.GetViewKind() == Alignment.Top)
            {
                ptZStart = new Point2D(refPoint.Location.X, refPoint.Location.Z);
                ptZEnd = new Point2D(ptZStart.X + refPoint.OrtZ.X * arrowLenght, ptZStart.Y + refPoint.OrtZ.Z * arrowLenght);
            }
            else if (view.GetViewKind() == Alignment.Side)
            {
                ptZStart = new Point2D(refPoint.Location.X, refPoint.Location.Y);
                ptZEnd = new Point2D(ptZStart.X + refPoint.OrtZ.X * arrowLenght, ptZStart.Y + refPoint.OrtZ.Y * arrowLenght);
            }
            return CreateConnectionMovingArrow(ptZStart, ptZEnd, arrowLenght);
        }

        /// <summary>
        /// Builds only the triangular head at the end point, not the shaft. The unit direction from
        /// start to end is reversed and halved, then turned by +0.3 and -0.3 to give the two back
        /// corners. For start (0,0) and end (10,0), the reversed half vector is (-0.5,0), and each
        /// corner lies 0.5 model units behind the tip. The head size therefore stays fixed in model
        /// units whatever the zoom.
        /// </summary>
        static GeneralPath CreateConnectionMovingArrow(Point2D start, Point2D end, double arrowLenght)
        {
            GeneralPath arrow = new GeneralPath();
            // The path begins at the tip and is closed back to it after the two corners, which
            // makes a filled triangle.
            arrow.MoveTo(end);
            double cosValue = 0.5;
            double angle = 0.3;
            Vector2D vector1 = new Vector2D(start, end);
            Vector2D vector2 = new Vector2D(start, end);
            vector1.Normal();
            vector2.Normal();
            Vector2D p1 = (-vector1 * (cosValue)).Rotate(angle);
            Vector2D p2 = (-vector2 * (cosValue)).Rotate(-angle);
            arrow.LineTo(end + p1);
            arrow.LineTo(end + p2);
            arrow.ClosePath();
            return arrow;
        }
    }

    public partial class PlanConnectionTool : ConnectionTool
    {
        public PlanConnectionTool(ToolManager toolManager) : base(toolManager) { }

        /// <summary>
        /// Drops Y, so plan coordinates are (X, Z), the same mapping used for Alignment.Top arrows.
        /// </summary>
        protected override Point2D ProjectPoint(Point3D p)
        {
            return new Priteza.Geom2D.Point2D(p.X, p.Z);
        }
    }

    public partial class FrontConnectionTool : ConnectionTool
    {
        public FrontConnectionTool(ToolManager toolManager) : base(toolManager) { }

        /// <summary>
        /// Drops Z, so front coordinates are (X, Y), the same mapping used for Alignment.Side
        /// arrows.
        /// </summary>
        protected override Point2D ProjectPoint(Point3D p)
        {
            return new Priteza.Geom2D.Point2D(p.X, p.Y);
        }
    }

    public class PlanView : ConnectionView
    {
        public PlanView() 
        {
            // The tool is created without a manager and handed straight to the DefaultToolManager
            // that owns it for this view.
            base.ToolManager = new DefaultToolManager(this, new PlanConnectionTool(null), null); 
        }

        public override Alignment GetViewKind()
        {
            return Alignment.Top;
        }
    }
    /// <summary>
    /// Common base for the plan and front views. The area and the connection path are cached lazily
    /// and rebuilt after their Reset methods.
    /// </summary>
    public abstract class ConnectionView : ViewEx
    {
        private ToggleState m_avatarsKeeper;
        private bool m_selectionModeInvert;
        protected Rectangle2D area;
        private GeneralPath m_previewPath;
        protected GeneralPath connectionPath;
        private System.Collections.IList m_bestViewSizes;

        /// <summary>
        /// As the geometry view: the renderer is set before anything draws, and the zoom presets before the
        /// first resize reads them.
        /// </summary>
        protected ConnectionView()
        {
            TargetGraphic = new SanitaryGraphicRenderer();
            InitBestViewSizes();
        }

        public abstract Alignment GetViewKind();

        public Object3D SourceObject
        {
            get;
        }
        public ToggleState Connection
        {
            get { return m_avatarsKeeper; }
            set
            {
                // Repaints so a changed connection shows at once.
                m_avatarsKeeper = value;
                Invalidate();
            }
        }
        public bool HasConnection
        {
            get { return m_selectionModeInvert; }
        }

        protected SanitaryGraphicRenderer TargetGraphic
        {
            get
            {
                return m_graphic2D as SanitaryGraphicRenderer;
            }
            set
            {
                m_graphic2D = value;
            }
        }
        public event ConnectionView.ConnectionPointHandler OnChangeConnectionPoint;

        public void RaiseConnectionPointChanged()
        {
            if (OnChangeConnectionPoint != null)
                OnChangeConnectionPoint(this, new EventArgs());
        }

        public double PickRadius
        {
            // A pick tolerance of 6 device pixels, DPI-adjusted and converted to model units, so
            // hit testing feels the same at every zoom.
            get { return DpiCompensateHelper.CompensateDpi(6) / GetScale(); }
        }

        public override Rectangle2D MercenaryArea
        {
            get
            {
                // The area is computed on first use. ResetArea clears it so the next read
                // recomputes it.
                if (area == null)
                    ComputeArea();
                return area;
            }
        }
        public void ResetArea()
        {
            area = null;
        }

        protected virtual void ComputeArea()
        {
        }

        protected virtual void OnConnectionChanged(object sender, EventArgs e)
        {
            ResetConnectionPath();
        }

        protected GeneralPath PreviewPath
        {
            get { return m_previewPath; }
            set
            {
                // Assigning null is ignored, so once set, the preview path can be replaced but
                // never cleared through this setter.
                if (value != null)
                    m_previewPath = value;
            }
        }

        protected GeneralPath ConnectionPath
        {
            get
            {
                // The path is built on demand. OnConnectionChanged and ResetConnectionPath drop it
                // so the next read rebuilds it.
                if ((object)connectionPath == null)
                    BuildConnectionPath();
                return connectionPath;
            }
        }

        protected virtual void BuildConnectionPath()
        {

        }

        public void ResetConnectionPath()
        {
            connectionPath = null;
        }

        public override System.Collections.IList BestViewSizes
        {
            get { return m_bestViewSizes; }
        }

        /// <summary>
        /// The zoom presets are listed in ascending order.
        /// </summary>
        private void InitBestViewSizes()
        {
            System.Collections.ArrayList sizes = new System.Collections.ArrayList();
            sizes.Add(25.00);
            sizes.Add(35.00);
            sizes.Add(50.00);
            sizes.Add(100.00);
            sizes.Add(175.00);
            sizes.Add(200.00);
            sizes.Add(250.00);
            sizes.Add(300.00);
            sizes.Add(500.00);
            sizes.Add(1000.00);
            sizes.Add(2000.00);
            sizes.Add(3000.00);
            sizes.Add(5000.00);
            m_bestViewSizes = sizes;
        }
        /// <summary>
        /// The first argument is the view that raised the event.
        /// </summary>
        public delegate void ConnectionPointHandler(object topView, EventArgs args);

    }

    public class FrontView : ConnectionView
    {
        public FrontView() 
        {
            base.ToolManager = new DefaultToolManager(this, new FrontConnectionTool(null), null); 
        }

        public override Alignment GetViewKind()
        {
            return Alignment.Side;
        }
    }

    /// <summary>
    /// Dialog that builds a setup package for the loaded sanitary database, either to a chosen file
    /// or into a temporary folder for upload. Work runs on a pool thread, and every UI update goes
    /// through BeginInvoke.
    /// </summary>
    public class DatabaseSetupForm: Form
    {
        private ISanitaryDatabase _database;
        private System.ComponentModel.IContainer components;
        private AdvancedButton m_buttonCreateSetupFile;
        private AdvancedButton m_buttonCreateAndPublishSetupFile;
        private AdvancedProgressBar m_progressBarCurrent;
        private AdvancedProgressBar m_progressBarTotal;
        private Label m_labelBrandNume;
        private Label m_labelCurrentStatus;
        private Label m_labelVersion;
        private System.Windows.Forms.TextBox m_textBoxVersion;

        public DatabaseSetupForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the dialog is shown, because both build actions read _database.
        /// </summary>
        public void LoadDatabase(ISanitaryDatabase brnachData)
        {
            this._database = brnachData;
            m_labelBrandNume.Text = brnachData.BrandName;
            m_progressBarCurrent.Value = 0;
            m_progressBarCurrent.Style = ProgressBarStyle.Blocks;
            m_progressBarTotal.Value = 0;
            m_labelCurrentStatus.Text = "";
        }

        private System.Threading.Tasks.Task CurrentTask { get; set; }

        private System.Threading.CancellationTokenSource CancellationTokenSource { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_buttonCreateSetupFile.Icon = Get.SkinManager.GetIconById("\\Main\\saveAs.ico", 32);
            m_buttonCreateAndPublishSetupFile.Icon = Get.SkinManager.GetIconById("\\Main\\Send2Server.ico", 32);

            m_progressBarCurrent.ProgressBarColor = ColorSchema.ActiveControlColor;
            m_progressBarTotal.ProgressBarColor = ColorSchema.ActiveControlColor;
        }

        protected override void OnShown(EventArgs e)
        {
            CancellationTokenSource = null;
            SetControlsEnabled(true);

            DateTime today = DateTime.Now;
            // Default version in year.month.day form with no zero padding. GetVersionDate parses
            // it back.
            m_textBoxVersion.Text = today.Year + "." + today.Month + "." + today.Day;

            base.OnShown(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // A non-null token source means a build is running. Closing then needs confirmation,
            // and declining keeps the form open.
            base.OnClosing(e);

            if (CancellationTokenSource != null)
            {
                if (PritezaMessageBox.Show(FrameworkStrings.DO_YOU_WANT_TO_STOP_CREATING_DATABASE_INSTALLER_SETUP, PritezaMessageBoxTypes.Confirmation) == DialogResult.Yes)
                {
                    CancellationTokenSource?.Cancel();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void SetControlsEnabled(bool enabled)
        {
            m_buttonCreateSetupFile.Enabled = enabled;
            m_buttonCreateAndPublishSetupFile.Enabled = enabled;
            m_textBoxVersion.Enabled = enabled;
        }

        private DateTime GetVersionDate()
        {
            // DateTime.MinValue signals a parse failure, after the user has been shown the error.
            // OnVersionLeave relies on this value.
            DateTime versionDate = DateTime.MinValue;
            try
            {
                versionDate = DateTime.Parse(m_textBoxVersion.Text);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(FrameworkStrings.WRONG_VERSION_OF_THE_DATABASE + " \n" + ex.Message, PritezaMessageBoxTypes.Stop);
            }

            return versionDate;
        }

        /// <summary>
        /// Runs on the worker thread, so messages are marshalled with BeginInvoke and only while
        /// the form is visible. Any exception counts as a failed check.
        /// </summary>
        private bool CheckSupportDate()
        {
            try
            {
                OnProcessingStatus(this, "Cheking end support date.");

                DateTime supportExpirationDate = ActivationHelper.GetSupportExpirationDate(true);
                if (supportExpirationDate < DateTime.Now)
                {
                    if (Visible)
                        BeginInvoke(new Action(() => PritezaMessageBox.Show(FrameworkStrings.SUPPORT_DATE_EXPARIED, PritezaMessageBoxTypes.Stop)));

                    return false;
                }
            }
            catch (Exception ex)
            {
                if (Visible)
                    BeginInvoke(new Action(() => PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Stop)));

                return false;
            }
            return true;
        }

        private void OnCreateSetupFileClick(object sender, EventArgs e)
        {
            SanitarySetupBuilder sSDatabaseSetupBuilderSingle = new SanitarySetupBuilder();
            sSDatabaseSetupBuilderSingle.ProcessinStatus += new EventHandler<string>(OnProcessingStatus);
            sSDatabaseSetupBuilderSingle.SetupFileCreated += new EventHandler(OnSetupFileCreated);

            // The save path is chosen on the UI thread before the worker starts. An empty or null
            // path means the user backed out, and nothing is disabled. The version is read here too, so
            // the worker never touches the text box.
            DateTime versionDate = GetVersionDate();
            if (versionDate == DateTime.MinValue)
                return;
            string path = sSDatabaseSetupBuilderSingle.ChooseSetupFilePath(_database, versionDate);
            if (string.IsNullOrEmpty(path))
                return;

            SetControlsEnabled(false);

            CurrentTask = System.Threading.Tasks.Task.Run(new System.Action(() =>
            {
                try
                {
                    if (!CheckSupportDate())
                        return;

                    // The token source exists only while the builder runs, so OnClosing asks for
                    // confirmation only during an actual build.
                    CancellationTokenSource = new System.Threading.CancellationTokenSource();
                    sSDatabaseSetupBuilderSingle.CreateSetup(_database, path, m_progressBarCurrent, m_progressBarTotal, versionDate, CancellationTokenSource.Token);
                    sSDatabaseSetupBuilderSingle.ProcessinStatus -= new EventHandler<string>(OnProcessingStatus);
                    sSDatabaseSetupBuilderSingle.SetupFileCreated -= new EventHandler(OnSetupFileCreated);
                }
                catch (Exception ex)
                {
                    if (Visible)
                        BeginInvoke(new Action(() => PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Stop)));
                }
                finally
                {
                    // Always re-enables the buttons, on success, failure or an early return from
                    // the support check.
                    CancellationTokenSource = null;
                    if (Visible)
                        BeginInvoke(new Action(() => SetControlsEnabled(true)));
                }

            }));
        }

        /// <summary>
        /// Raised by the builder off the UI thread. It shows the success message and then closes
        /// the dialog on the UI thread.
        /// </summary>
        private void OnSetupFileCreated(object sender, EventArgs e)
        {
            BeginInvoke(new Action(() =>
            {
                PritezaMessageBox.Show(this, FrameworkStrings.SETUP_FILE_CREATED_SUCCESSFULLY, PritezaMessageBoxTypes.Information);
                Close();
            }));
        }

        /// <summary>
        /// Status text can arrive from any thread, so the label is updated through BeginInvoke.
        /// </summary>
        private void OnProcessingStatus(object sender, string e)
        {
            BeginInvoke(new Action(() =>
            {
                m_labelCurrentStatus.Text = e;
            }));
        }

        private void OnCreateAndPublishClick(object sender, EventArgs e)
        {
            SanitarySetupBuilder sSDatabaseSetupBuilderSingle = new SanitarySetupBuilder();
            sSDatabaseSetupBuilderSingle.ProcessinStatus += new EventHandler<string>(OnProcessingStatus);
            sSDatabaseSetupBuilderSingle.SetupFileCreated += new EventHandler(OnSetupFileCreated);

            // The package is staged under SaniDatabasePath in _TempSetups\Uploads\<BrandID>. The
            // same relative folder name is passed to the upload.
            string uploadFolderName = System.IO.Path.Combine("_TempSetups", "Uploads", _database.BrandID);
            string directoryPath = System.IO.Path.Combine(PritezaSettings.SaniDatabasePath, uploadFolderName);
            DateTime versionDate = GetVersionDate();
            if (versionDate == DateTime.MinValue)
                return;
            string path = directoryPath + @"\" + SanitarySetupBuilder.BuildSetupFileName(_database, versionDate);

            SetControlsEnabled(false);

            CurrentTask = System.Threading.Tasks.Task.Run(new System.Action(() =>
            {
                try
                {
                    if (!CheckSupportDate())
                        return;

                    CancellationTokenSource = new System.Threading.CancellationTokenSource();

                    // The staging folder must exist before the builder writes the package into it.
                    if (!System.IO.Directory.Exists(directoryPath))
                        System.IO.Directory.CreateDirectory(directoryPath);

                    // Receives the whole token source rather than its token.
                    sSDatabaseSetupBuilderSingle.CreateAndUploadSetup(_database, path, uploadFolderName, m_progressBarCurrent, m_progressBarTotal, versionDate, CancellationTokenSource);
                }
                catch (Exception ex)
                {
                    if (Visible)
                        BeginInvoke(new Action(() => PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Stop)));
                }
                finally
                {
                    CancellationTokenSource = null;
                    sSDatabaseSetupBuilderSingle.ProcessinStatus -= new EventHandler<string>(OnProcessingStatus);
                    sSDatabaseSetupBuilderSingle.SetupFileCreated -= new EventHandler(OnSetupFileCreated);

                    try
                    {
                        // The staging folder and its contents are removed after every attempt. A
                        // failed delete is ignored so the buttons still get re-enabled.
                        System.IO.Directory.Delete(directoryPath, true);
                    }
                    catch { }
                    if (Visible)
                        BeginInvoke(new Action(() => SetControlsEnabled(true)));
                }

            }));
        }

        private void OnVersionLeave(object sender, EventArgs e)
        {
            DateTime versionDate = GetVersionDate();
            // Keeps the focus in the version box until it holds a parseable date.
            if (versionDate == DateTime.MinValue)
                m_textBoxVersion.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_progressBarCurrent = new Priteza.Framework.UI.AdvancedProgressBar();
            this.m_progressBarTotal = new Priteza.Framework.UI.AdvancedProgressBar();
            this.m_labelBrandNume = new System.Windows.Forms.Label();
            this.m_labelCurrentStatus = new System.Windows.Forms.Label();
            this.m_labelVersion = new System.Windows.Forms.Label();
            this.m_textBoxVersion = new System.Windows.Forms.TextBox();
            this.m_buttonCreateAndPublishSetupFile = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCreateSetupFile = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.SuspendLayout();
            // 
            // m_progressBarCurrent
            // 
            this.m_progressBarCurrent.Location = new System.Drawing.Point(55, 390);
            this.m_progressBarCurrent.Name = "m_progressBarCurrent";
            this.m_progressBarCurrent.Size = new System.Drawing.Size(840, 32);
            this.m_progressBarCurrent.TabIndex = 4;
            // 
            // m_progressBarTotal
            // 
            this.m_progressBarTotal.Location = new System.Drawing.Point(55, 447);
            this.m_progressBarTotal.Name = "m_progressBarTotal";
            this.m_progressBarTotal.Size = new System.Drawing.Size(840, 32);
            this.m_progressBarTotal.TabIndex = 5;
            // 
            // m_labelBrandNume
            // 
            this.m_labelBrandNume.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelBrandNume.Location = new System.Drawing.Point(34, 18);
            this.m_labelBrandNume.Name = "m_labelBrandNume";
            this.m_labelBrandNume.Size = new System.Drawing.Size(861, 58);
            this.m_labelBrandNume.TabIndex = 6;
            this.m_labelBrandNume.Text = "Brand Name";
            this.m_labelBrandNume.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_labelCurrentStatus
            // 
            this.m_labelCurrentStatus.AutoSize = true;
            this.m_labelCurrentStatus.Location = new System.Drawing.Point(50, 354);
            this.m_labelCurrentStatus.Name = "m_labelCurrentStatus";
            this.m_labelCurrentStatus.Size = new System.Drawing.Size(73, 25);
            this.m_labelCurrentStatus.TabIndex = 7;
            this.m_labelCurrentStatus.Text = "Status";
            // 
            // m_labelVersion
            // 
            this.m_labelVersion.AutoSize = true;
            this.m_labelVersion.Location = new System.Drawing.Point(50, 293);
            this.m_labelVersion.Name = "m_labelVersion";
            this.m_labelVersion.Size = new System.Drawing.Size(85, 25);
            this.m_labelVersion.TabIndex = 8;
            this.m_labelVersion.Text = "Version";
            // 
            // m_textBoxVersion
            // 
            this.m_textBoxVersion.Location = new System.Drawing.Point(151, 290);
            this.m_textBoxVersion.Name = "m_textBoxVersion";
            this.m_textBoxVersion.Size = new System.Drawing.Size(183, 31);
            this.m_textBoxVersion.TabIndex = 9;
            this.m_textBoxVersion.Leave += new System.EventHandler(this.OnVersionLeave);
            // 
            // m_buttonCreateAndPublishSetupFile
            // 
            this.m_buttonCreateAndPublishSetupFile.ActiveTextColor = false;
            this.m_buttonCreateAndPublishSetupFile.AdvancedMode = false;
            this.m_buttonCreateAndPublishSetupFile.AutoCheck = false;
            this.m_buttonCreateAndPublishSetupFile.AutoScaleIcon = false;
            this.m_buttonCreateAndPublishSetupFile.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCreateAndPublishSetupFile.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCreateAndPublishSetupFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCreateAndPublishSetupFile.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateAndPublishSetupFile.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateAndPublishSetupFile.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCreateAndPublishSetupFile.Checked = false;
            this.m_buttonCreateAndPublishSetupFile.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCreateAndPublishSetupFile.Description = "";
            this.m_buttonCreateAndPublishSetupFile.DisabledIcon =null;
            this.m_buttonCreateAndPublishSetupFile.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCreateAndPublishSetupFile.Icon =null;
            this.m_buttonCreateAndPublishSetupFile.IconMouseDown =null;
            this.m_buttonCreateAndPublishSetupFile.IconMouseOver =null;
            this.m_buttonCreateAndPublishSetupFile.Id =null;
            this.m_buttonCreateAndPublishSetupFile.IgnoreSkin = false;
            this.m_buttonCreateAndPublishSetupFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCreateAndPublishSetupFile.Location = new System.Drawing.Point(496, 112);
            this.m_buttonCreateAndPublishSetupFile.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCreateAndPublishSetupFile.Name = "m_buttonCreateSetupFileAndPublishToServer";
            this.m_buttonCreateAndPublishSetupFile.OneLine = false;
            this.m_buttonCreateAndPublishSetupFile.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCreateAndPublishSetupFile.ShowDialogIndicator = false;
            this.m_buttonCreateAndPublishSetupFile.ShowMenuIndicator = false;
            this.m_buttonCreateAndPublishSetupFile.ShowSettingsIndicator = false;
            this.m_buttonCreateAndPublishSetupFile.Size = new System.Drawing.Size(403, 138);
            this.m_buttonCreateAndPublishSetupFile.Style = Priteza.Framework.Skin.Controls.ButtonStyles.SquareNoTextCenter;
            this.m_buttonCreateAndPublishSetupFile.TabIndex = 3;
            this.m_buttonCreateAndPublishSetupFile.Text = "Create Setup and Upload to PriteZa Server";
            this.m_buttonCreateAndPublishSetupFile.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_buttonCreateAndPublishSetupFile.TextAntiAlias = false;
            this.m_buttonCreateAndPublishSetupFile.TextOffset = 0;
            this.m_buttonCreateAndPublishSetupFile.UseOverline = false;
            this.m_buttonCreateAndPublishSetupFile.UseRightLine = false;
            this.m_buttonCreateAndPublishSetupFile.UseVisualStyleBackColor = false;
            this.m_buttonCreateAndPublishSetupFile.Click += new System.EventHandler(this.OnCreateAndPublishClick);
            // 
            // m_buttonCreateSetupFile
            // 
            this.m_buttonCreateSetupFile.ActiveTextColor = false;
            this.m_buttonCreateSetupFile.AdvancedMode = false;
            this.m_buttonCreateSetupFile.AutoCheck = false;
            this.m_buttonCreateSetupFile.AutoScaleIcon = false;
            this.m_buttonCreateSetupFile.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCreateSetupFile.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCreateSetupFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCreateSetupFile.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateSetupFile.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateSetupFile.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCreateSetupFile.Checked = false;
            this.m_buttonCreateSetupFile.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCreateSetupFile.Description = "";
            this.m_buttonCreateSetupFile.DisabledIcon = null;
            this.m_buttonCreateSetupFile.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCreateSetupFile.Icon = null;
            this.m_buttonCreateSetupFile.IconMouseDown = null;
            this.m_buttonCreateSetupFile.IconMouseOver = null;
            this.m_buttonCreateSetupFile.Id = null;
            this.m_buttonCreateSetupFile.IgnoreSkin = false;
            this.m_buttonCreateSetupFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCreateSetupFile.Location = new System.Drawing.Point(55, 112);
            this.m_buttonCreateSetupFile.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCreateSetupFile.Name = "m_buttonCreateSetupFile";
            this.m_buttonCreateSetupFile.OneLine = false;
            this.m_buttonCreateSetupFile.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCreateSetupFile.ShowDialogIndicator = false;
            this.m_buttonCreateSetupFile.ShowMenuIndicator = false;
            this.m_buttonCreateSetupFile.ShowSettingsIndicator = false;
            this.m_buttonCreateSetupFile.Size = new System.Drawing.Size(403, 138);
            this.m_buttonCreateSetupFile.Style = Priteza.Framework.Skin.Controls.ButtonStyles.SquareNoTextCenter;
            this.m_buttonCreateSetupFile.TabIndex = 2;
            this.m_buttonCreateSetupFile.Text = "Create Setup File";
            this.m_buttonCreateSetupFile.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_buttonCreateSetupFile.TextAntiAlias = false;
            this.m_buttonCreateSetupFile.TextOffset = 0;
            this.m_buttonCreateSetupFile.UseOverline = false;
            this.m_buttonCreateSetupFile.UseRightLine = false;
            this.m_buttonCreateSetupFile.UseVisualStyleBackColor = false;
            this.m_buttonCreateSetupFile.Click += new System.EventHandler(this.OnCreateSetupFileClick);
            // 
            // SaniSingleSetupBuilderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(942, 523);
            this.Controls.Add(this.m_textBoxVersion);
            this.Controls.Add(this.m_labelVersion);
            this.Controls.Add(this.m_labelCurrentStatus);
            this.Controls.Add(this.m_labelBrandNume);
            this.Controls.Add(this.m_progressBarTotal);
            this.Controls.Add(this.m_progressBarCurrent);
            this.Controls.Add(this.m_buttonCreateAndPublishSetupFile);
            this.Controls.Add(this.m_buttonCreateSetupFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SaniSingleSetupBuilderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Database Setup ";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
    /// <summary>
    /// Keeps a text file of object IDs whose normals need rebuilding, one ID per line.
    /// </summary>
    public static class RebuildListWriter
    {
        public static bool AppendObjectId(string structureIDString, string normalsObjectsFolderName, out string errorMessage, string normalNeedRebuildFileName)
        {
            string normalsFilePath = Path.Combine(Path.Combine(PritezaSettings.DrametroDatabasePath, normalsObjectsFolderName), normalNeedRebuildFileName);
            // An empty file is created first so the read below always finds a file. The target
            // folder must already exist.
            if (!File.Exists(normalsFilePath))
                using (File.Create(normalsFilePath)) { };

            FileStream fileStream = File.OpenRead(normalsFilePath);
            StreamReader reader = new StreamReader(fileStream);
            string content = reader.ReadToEnd();
            reader.Close();
            fileStream.Close();

            // An ordinal comparison against each line of the file. Only a line equal to the ID
            // counts as already listed, and then nothing is written.
            if (Array.IndexOf(content.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None), structureIDString) != -1)
            {
                errorMessage = "Object ID already exists in the file";
                return false;
            }

            // Appends the ID followed by the platform newline, keeping one ID per line.
            File.AppendAllText(normalsFilePath, structureIDString + Environment.NewLine);
            errorMessage = "Object added to normals rebuild list";
            return true;
        }
    }
}
