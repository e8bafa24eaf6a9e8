using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Sani;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using ObjectViewer;

namespace SanitaryBrowser {
  public partial class ConnectionPointDialog : PritezaDialog {

    #region Variables

    private System.ComponentModel.Container components;
    private Panel panelForViews;
    public FrontView PlanView;
    public PlanView SecondaryView;

    private Panel panelForView3D;
    private Splitter splitterBetweenViews2;
    private Panel panelForView2D;
    private Splitter splitterBetweenViews;
    public AdvancedCheckBox OptionCheckBox;
    private Panel ToolsPanel;
    private AdvancedButton buttonSaveConPoint;
    private AdvancedButton buttonSearch;
    private AdvancedButton buttonOK;
    private System.Windows.Forms.Label labelControl;
    private AdvancedRadioButton checkBoxPointControl;
    private AdvancedRadioButton checkBoxConnPointControl;
    private AdvancedButton buttonAction;
    private AdvancedButton buttonZoomOut2;
    private AdvancedButton buttonZoomIn2;
    private AdvancedButton buttonZoomOut3;
    private AdvancedButton buttonZoomIn3;
    private GroupBox groupBoxLocation;
    private NumericUpDownEx numericUpDownRotate;
    private System.Windows.Forms.Label labelR;
    private System.Windows.Forms.Label labelY;
    private System.Windows.Forms.Label labelX;
    private Panel panel1;
    private Panel panel2;
    private Panel panel3;
    private System.Windows.Forms.Label labelZ1;
    private System.Windows.Forms.Label labelZ2;
    private AdvancedButton buttonLocZ1Up;
    private NumericUpDownEx numericUpDownLocZ;
    private System.Windows.Forms.Label labelYtip;
    private AdvancedButton buttonZoomSet3D;
    private AdvancedButton buttonZoomSetCP;
    private AdvancedButton buttonCancel;
    private NumericUpDownEx numericUpDownLocation;
    private NumericUpDownEx numericUpDownLocationX;
    private NumericUpDownEx numericUpDownLocationY;
    private GroupBox groupBoxZone;
    private AdvancedRadioButton radioButtonZone1;
    private AdvancedRadioButton radioButtonZone2;
    private AdvancedRadioButton radioButtonZone3;
    private AdvancedRadioButton radioButtonZone4;
    private AdvancedRadioButton radioButtonZone5;
    private AdvancedRadioButton radioButtonZone6;
    private AdvancedPanel thirdPanel;
    private AdvancedButton buttonYes;
    private AdvancedButton buttonNo;
    private double _scale;
    private bool _rotationEnabled;
    public bool IntegrationToolMode { get; private set; }
    /// <summary>
    /// In tool mode the third panel is hidden and the tool buttons and zone group are shown;
    /// passing false does the reverse.
    /// </summary>
    public void SetToolMode( bool toolMode ) {
      thirdPanel.Visible = !toolMode;
      buttonSearch.Visible = toolMode;
      buttonOK.Visible = toolMode;
      buttonAction.Visible = toolMode;
      buttonLocZ1Up.Visible = toolMode;
      buttonSaveConPoint.Visible = toolMode;
      buttonCancel.Visible = toolMode;
      groupBoxZone.Visible = toolMode;
      IntegrationToolMode = toolMode;
    }
    public bool MountingPivotMode { get; private set; }
    public void SetPivotMode( bool pivotMode ) {
      MountingPivotMode = pivotMode;
    }

    private Object3D MountingObject {
      get; set;
    }

    public SceneModel Scene {
      get;
    }

    public SanitaryObjectFilter2 Selection {
      get {
        return _objectContext;
      }
    }

    public double Scale {
      get {
        return _scale;
      }
      set {
        _scale = value;
      }
    }

    private bool RotationEnabled {
      get {
        return _rotationEnabled;
      }
      set {
        _rotationEnabled = value;
      }
    }

    private ISanitary Object { get; set; }

    private bool ModalMode { get; set; }

    private InternalObjectConnection InternalObjectConnection { get; set; }

    public delegate void ConnectionPointHandler( ConnectionPoint connectionPoint );

    public event ConnectionPointHandler SaveConnectionPoint;
    public event EventHandler<Punkt> SavePunktObject;

    private ConnectionPointTypes _connectionPointType;
    private SanitaryObjectFilter2 _objectContext;

    private Punkt PunktObject { get; set; }

    private Object3DViewerControl objectViewer;

    #endregion

    #region Constructors & Destructors

    public ConnectionPointDialog() {
      InitializeComponent();
      initializeViewer();
    }

    /// <summary>
    /// The views: the front view on the left, the plan view with the object's 3D view below it on the right,
    /// the tools on the far right and the Yes/No bar at the bottom; the tool buttons and zones show in tool
    /// mode only.
    /// </summary>
    private void InitializeComponent() {
      this.panelForViews = new Panel();
      this.PlanView = new FrontView();
      this.splitterBetweenViews = new Splitter();
      this.panelForView3D = new Panel();
      this.SecondaryView = new PlanView();
      this.splitterBetweenViews2 = new Splitter();
      this.panelForView2D = new Panel();
      this.objectViewer = new Object3DViewerControl( true );
      this.ToolsPanel = new Panel();
      this.thirdPanel = new AdvancedPanel();
      this.buttonYes = new AdvancedButton();
      this.buttonNo = new AdvancedButton();
      this.buttonOK = new AdvancedButton();
      this.buttonCancel = new AdvancedButton();
      this.buttonSaveConPoint = new AdvancedButton();
      this.buttonSearch = new AdvancedButton();
      this.buttonAction = new AdvancedButton();
      this.buttonLocZ1Up = new AdvancedButton();
      this.buttonZoomIn2 = new AdvancedButton();
      this.buttonZoomOut2 = new AdvancedButton();
      this.buttonZoomSetCP = new AdvancedButton();
      this.buttonZoomIn3 = new AdvancedButton();
      this.buttonZoomOut3 = new AdvancedButton();
      this.buttonZoomSet3D = new AdvancedButton();
      this.groupBoxZone = new GroupBox();
      this.radioButtonZone1 = new AdvancedRadioButton();
      this.radioButtonZone2 = new AdvancedRadioButton();
      this.radioButtonZone3 = new AdvancedRadioButton();
      this.radioButtonZone4 = new AdvancedRadioButton();
      this.radioButtonZone5 = new AdvancedRadioButton();
      this.radioButtonZone6 = new AdvancedRadioButton();
      this.labelR = new System.Windows.Forms.Label();
      this.numericUpDownRotate = new NumericUpDownEx();
      this.OptionCheckBox = new AdvancedCheckBox();
      this.labelX = new System.Windows.Forms.Label();
      this.labelY = new System.Windows.Forms.Label();
      this.labelZ1 = new System.Windows.Forms.Label();
      this.panel1 = new Panel();
      this.panel2 = new Panel();
      this.panel3 = new Panel();
      this.SuspendLayout();

      // the zoom buttons stand in the upper left corner of their view
      AdvancedButton[] zoomButtons = { this.buttonZoomIn2, this.buttonZoomOut2, this.buttonZoomSetCP, this.buttonZoomIn3, this.buttonZoomOut3, this.buttonZoomSet3D };
      for ( int i = 0 ; i < zoomButtons.Length ; i++ ) {
        zoomButtons[ i ].Size = new Size( 32, 32 );
        zoomButtons[ i ].Location = new Point( 4 + ( i % 3 ) * 36, 4 );
      }
      this.buttonZoomIn2.Click += this.buttonZoomIn_Click;
      this.buttonZoomOut2.Click += this.buttonZoomOut_Click;
      this.buttonZoomSetCP.Click += this.buttonZoomSet_Click;
      this.buttonZoomIn3.Click += this.buttonZoomIn3D_Click;
      this.buttonZoomOut3.Click += this.buttonZoomOut3D_Click;
      this.buttonZoomSet3D.Click += this.buttonZoomSet3D_Click;

      // front view
      this.PlanView.Dock = DockStyle.Left;
      this.PlanView.Width = 400;
      this.PlanView.Name = "PlanView";
      this.PlanView.Controls.AddRange( new Control[] { this.buttonZoomIn2, this.buttonZoomOut2, this.buttonZoomSetCP } );
      this.PlanView.SizeChanged += this.planView_SizeChanged;
      this.PlanView.MouseUp += this.updatePosition;
      this.PlanView.KeyDown += this.numericUpDownLocationZ_KeyDown;
      this.splitterBetweenViews.Dock = DockStyle.Left;
      // plan view over the 3D view
      this.SecondaryView.Dock = DockStyle.Fill;
      this.SecondaryView.Name = "SecondaryView";
      this.SecondaryView.MouseUp += this.updatePosition;
      this.SecondaryView.KeyDown += this.numericUpDownLocationZ_KeyDown;
      this.objectViewer.Dock = DockStyle.Fill;
      this.objectViewer.Name = "objectViewer";
      this.panelForView2D.Dock = DockStyle.Bottom;
      this.panelForView2D.Height = 250;
      this.panelForView2D.Controls.Add( this.objectViewer );
      this.splitterBetweenViews2.Dock = DockStyle.Bottom;
      this.panelForView3D.Dock = DockStyle.Fill;
      this.panelForView3D.Controls.AddRange( new Control[] { this.SecondaryView, this.splitterBetweenViews2, this.panelForView2D } );
      this.buttonZoomIn3.Parent = this.SecondaryView;
      this.buttonZoomOut3.Parent = this.SecondaryView;
      this.buttonZoomSet3D.Parent = this.SecondaryView;
      this.panelForViews.Dock = DockStyle.Fill;
      this.panelForViews.Controls.AddRange( new Control[] { this.panelForView3D, this.splitterBetweenViews, this.PlanView } );

      // tools: the buttons, the zones, the rotation and the axes' colours
      this.ToolsPanel.Dock = DockStyle.Right;
      this.ToolsPanel.Width = 200;
      AdvancedButton[] toolButtons = { this.buttonOK, this.buttonCancel, this.buttonSaveConPoint, this.buttonSearch, this.buttonAction, this.buttonLocZ1Up };
      string[] toolTexts = { "OK", "Cancel", "Save", "Search", "Rotate", "Up" };
      for ( int i = 0 ; i < toolButtons.Length ; i++ ) {
        toolButtons[ i ].Text = toolTexts[ i ];
        toolButtons[ i ].Style = ButtonStyles.IconAndText;
        toolButtons[ i ].Size = new Size( 92, 40 );
        toolButtons[ i ].Location = new Point( 4 + ( i % 2 ) * 96, 4 + ( i / 2 ) * 44 );
        toolButtons[ i ].Visible = false;
      }
      this.buttonOK.Click += this.buttonOK_Click;
      this.buttonCancel.Click += this.buttonNo_Click;
      this.buttonSaveConPoint.Click += this.buttonLegend_Click;
      this.buttonAction.Click += this.RotateButton_Click;
      this.groupBoxZone.Text = "Zone";
      this.groupBoxZone.Location = new Point( 4, 140 );
      this.groupBoxZone.Size = new Size( 188, 140 );
      this.groupBoxZone.Visible = false;
      AdvancedRadioButton[] zones = { this.radioButtonZone1, this.radioButtonZone2, this.radioButtonZone3, this.radioButtonZone4, this.radioButtonZone5, this.radioButtonZone6 };
      for ( int i = 0 ; i < zones.Length ; i++ ) {
        zones[ i ].Text = ( i + 1 ).ToString();
        zones[ i ].Location = new Point( 8 + ( i % 2 ) * 90, 20 + ( i / 2 ) * 36 );
        zones[ i ].Size = new Size( 80, 30 );
        this.groupBoxZone.Controls.Add( zones[ i ] );
      }
      this.labelR.Text = "R";
      this.labelR.Location = new Point( 4, 292 );
      this.labelR.AutoSize = true;
      this.numericUpDownRotate.Location = new Point( 28, 288 );
      this.numericUpDownRotate.Size = new Size( 92, 20 );
      this.numericUpDownRotate.Minimum = -360;
      this.numericUpDownRotate.Maximum = 360;
      this.numericUpDownRotate.ValueChanged += this.numericUpDownRotateValueChanged;
      this.numericUpDownRotate.KeyDown += this.numericUpDownLocationZ_KeyDown;
      this.OptionCheckBox.Location = new Point( 4, 320 );
      this.OptionCheckBox.Size = new Size( 188, 24 );
      this.OptionCheckBox.CheckedChanged += this.optionCheckBox_CheckedChanged;
      System.Windows.Forms.Label[] axes = { this.labelX, this.labelY, this.labelZ1 };
      Panel[] colours = { this.panel1, this.panel2, this.panel3 };
      for ( int i = 0 ; i < axes.Length ; i++ ) {
        axes[ i ].Text = "XYZ".Substring( i, 1 );
        axes[ i ].AutoSize = true;
        axes[ i ].Location = new Point( 4 + i * 60, 356 );
        colours[ i ].Size = new Size( 24, 12 );
        colours[ i ].Location = new Point( 20 + i * 60, 358 );
      }
      this.ToolsPanel.Controls.AddRange( toolButtons );
      this.ToolsPanel.Controls.AddRange( new Control[] { this.groupBoxZone, this.labelR, this.numericUpDownRotate, this.OptionCheckBox,
        this.labelX, this.labelY, this.labelZ1, this.panel1, this.panel2, this.panel3 } );

      // Yes/No
      this.thirdPanel.Dock = DockStyle.Bottom;
      this.thirdPanel.Height = 48;
      this.buttonYes.Name = "buttonYes";
      this.buttonYes.Text = "Yes";
      this.buttonYes.Size = new Size( 92, 40 );
      this.buttonYes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.buttonYes.DialogResult = DialogResult.OK;
      this.buttonYes.Click += this.buttonOK_Click;
      this.buttonNo.Name = "buttonNo";
      this.buttonNo.Text = "No";
      this.buttonNo.Size = new Size( 92, 40 );
      this.buttonNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.buttonNo.Click += this.buttonNo_Click;
      this.thirdPanel.Controls.AddRange( new Control[] { this.buttonYes, this.buttonNo } );

      this.ClientSize = new Size( 1000, 700 );
      this.Controls.AddRange( new Control[] { this.panelForViews, this.ToolsPanel, this.thirdPanel } );
      this.buttonYes.Location = new Point( this.ClientSize.Width - 200, 4 );
      this.buttonNo.Location = new Point( this.ClientSize.Width - 100, 4 );
      this.Name = "ConnectionPointDialog";
      this.Text = "Connection point";
      this.Load += this.ConnectionPointDialog_Load;
      this.ResumeLayout( false );
    }

    /// <summary>
    /// The object whose connection point the dialog shows: its model in the views, and its first connection
    /// point (a plumbing or snapping point, else its pin) as the point handed on when saved.
    /// </summary>
    public void LoadObject( ISanitary sanitary ) {
      Object = sanitary;
      MountingObject = SanitaryGeometryBuilder.GetObject3DCopy( sanitary );
      PunktObject = (Punkt)sanitary.SanitaryConnectionPoints?.FirstOrDefault() ?? sanitary.Pin;
    }

    /// <summary>
    /// Only the designer container is disposed here; controls created outside it are released by
    /// the base dispose.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if ( disposing && this.components != null ) {
        this.components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void updatePosition( object sender, MouseEventArgs e ) {
      refreshObjectView();
    }

    private void buttonOK_Click( object sender , EventArgs e ) {
      using ( new WaitCursor() ) {
        verifyDialog();
      }
      this.Close();
    }

    private void buttonNo_Click( object sender , EventArgs e ) {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }


    #endregion

    #region Methods

    private void ConnectionPointDialog_Load( object sender , EventArgs e ) {
      applySkin();
    }

    private void applySkin() {
      this.buttonZoomOut3.Icon = SkinManager.GetIconById( "\\Main\\ZoomOut.ico" , 32 );
      this.buttonZoomIn3.Icon = SkinManager.GetIconById( "\\Main\\ZoomIn.ico" , 32 );
      this.buttonZoomOut2.Icon = SkinManager.GetIconById( "\\Main\\ZoomOut.ico" , 32 );
      this.buttonZoomIn2.Icon = SkinManager.GetIconById( "\\Main\\ZoomIn.ico" , 32 );
      this.buttonSaveConPoint.Icon = SkinManager.GetIconById( "\\Main\\SaveDocument.ico" , 32 );
      this.buttonZoomSet3D.Icon = SkinManager.GetIconById( "\\Main\\Zooming.ico" , 32 );
      this.buttonZoomSetCP.Icon = SkinManager.GetIconById( "\\Main\\Zooming.ico" , 32 );
      this.buttonCancel.Icon = SkinManager.GetIconById( "\\Main\\Cancel.ico" , 32 );
      this.buttonSearch.Icon = SkinManager.GetIconById( "\\Main\\SearchSmall.ico" , 32 );
      this.buttonYes.Icon = SkinManager.GetOkIcon();
      this.buttonNo.Icon = SkinManager.GetCancelIcon();
      SkinManager.Skin.ProcessControlHirerarchy( this , new List<Type>() );
      this.panel1.BackColor = Color.Red;
      this.panel3.BackColor = Color.FromArgb( 0 , 192 , 0 );
      this.panel2.BackColor = Color.Blue;
    }

    private void initializeViewer() {
      ( (Control)this.objectViewer ).BackColor = Priteza.Framework.Skin.ColorSchema.Object3DViewerBackgroundColor;
      ( (IObject3DViewer)this.objectViewer ).Reset( 0.3926991f , -0.3926991f , 600f );
    }

    public void ShowModeless() {
      ModalMode = false;
      base.Show();
    }

    public void ShowModal() {
      ModalMode = true;
      base.ShowDialog();
    }

    /// <summary>
    /// A modal dialog pulls itself to the front whenever its owner is activated, so it never sits
    /// behind the window it blocks.
    /// </summary>
    protected override void OnOwnerActivated( object sender , EventArgs e ) {
      if ( ModalMode ) {
        Activate();
      }
    }

#if OTHER_VERSION // the six plumbing connection types are not in this version's ConnectionPointTypes; nothing calls it
    /// <summary>
    /// Types not listed in the switch leave the current zone radio button unchanged.
    /// </summary>
    private void selectZone( ConnectionPointTypes connectionPointType ) {
      switch ( connectionPointType ) {
        case ConnectionPointTypes.Pressure:
          this.radioButtonZone6.Checked = true;
          break;
        case ConnectionPointTypes.Overfow:
          this.radioButtonZone2.Checked = true;
          break;

        case ConnectionPointTypes.Level:
          this.radioButtonZone5.Checked = true;
          break;
        case ConnectionPointTypes.Circulation:
          this.radioButtonZone4.Checked = true;
          break;
        case ConnectionPointTypes.CWSupply:
          this.radioButtonZone1.Checked = true;
          break;
        case ConnectionPointTypes.CWReturn:
          this.radioButtonZone3.Checked = true;
          break;
      }
    }

#endif
    /// <summary>
    /// Connection points are rebuilt before the views are fitted so that FitToAll measures the
    /// current content.
    /// </summary>
    protected override void OnVisibleChanged( System.EventArgs e ) {
      base.OnVisibleChanged( e );
      if ( Visible ) {
        UpdateConectionPoints();
        refreshObjectView();
        this.PlanView.FitToAll();
        this.SecondaryView.FitToAll();
      }
    }

    private void numericUpDownRotateValueChanged( object sender , EventArgs e ) {
      this.PlanView.Invalidate();
      this.UpdateConectionPoints();
    }

    private void optionCheckBox_CheckedChanged( object sender,EventArgs e ) {
      this.SecondaryView.Invalidate();
      this.UpdateConectionPoints();
    }

    private void buttonLegend_Click( object sender , EventArgs e ) {
      using ( new WaitCursor() ) {
        verifyDialog();
      }
    }

    private bool findAllPin( PunktCollection pointCollection ) {
      foreach ( Punkt punkt in pointCollection ) {
        if ( punkt is Pin ) {
          return true;
        }
      }
      return false;
    }

    private void buttonZoomOut_Click( object sender , EventArgs e ) {
      this.PlanView.ZoomOut();
      return;
    }

    private void buttonZoomIn_Click( object sender , EventArgs e ) {
      this.PlanView.ZoomIn();
      return;
    }

    private void buttonZoomIn3D_Click( object sender , EventArgs e ) {
      this.SecondaryView.ZoomIn();
      return;
    }

    private void buttonZoomOut3D_Click( object sender , EventArgs e ) {
      this.SecondaryView.ZoomOut();
      return;
    }

    /// <summary>
    /// Below 140 pixels of width the zoom buttons would crowd the view, so they are hidden until it
    /// grows again.
    /// </summary>
    private void planView_SizeChanged( object sender , EventArgs e ) {
      if ( this.PlanView.Right - this.PlanView.Left < 140 ) {
        this.buttonZoomIn2.Visible = false;
        this.buttonZoomOut2.Visible = false;
        this.buttonZoomSetCP.Visible = false;
      } else {
        this.buttonZoomIn2.Visible = true;
        this.buttonZoomOut2.Visible = true;
        this.buttonZoomSetCP.Visible = true;
      }
    }

    private void buttonZoomSet3D_Click( object sender , EventArgs e ) {
      this.SecondaryView.FitToAll();
    }

    private void buttonZoomSet_Click( object sender , EventArgs e ) {
      this.PlanView.FitToAll();
    }

    /// <summary>
    /// Keys 1 and 2 step the rotation by 45 degrees and apply it at once; Ctrl+S verifies as the OK
    /// button does, but keeps the dialog open.
    /// </summary>
    private void numericUpDownLocationZ_KeyDown( object sender,System.Windows.Forms.KeyEventArgs e ) {
      if ( e.KeyData == Keys.D1 ) {
        // The value is set before RotateButton_Click runs, so the click handler sees the new
        // angle.
        this.numericUpDownRotate.Value = this.numericUpDownRotate.Value - 45m;
        this.RotateButton_Click( this , new EventArgs() );
      }

      if ( e.KeyData == Keys.D2 ) {
        this.numericUpDownRotate.Value = this.numericUpDownRotate.Value + 45m;
        this.RotateButton_Click( this , new EventArgs() );
      }

      if ( e.KeyData == ( Keys.S | Keys.Control ) ) {
        using ( new WaitCursor() ) {
          using ( new WaitCursor() ) {
            verifyDialog();
          }
        }
      }
      // Alt+W or F toggles the view under focus between docked-fill and full-size; only
      // ConnectionView senders are handled.
      if ( e.KeyData == ( Keys.W | Keys.Alt ) || e.KeyData == ( Keys.F ) ) {
        ConnectionView c = sender as ConnectionView;
        if ( c == null ) {
          return;
        }
        switch ( c.GetViewKind() ) {
          case Alignment.Front:
            if ( c.Dock == DockStyle.Fill ) {
              // Layout is suspended on both the form and the view so the undock, move and resize
              // happen in a single layout pass.
              this.SuspendLayout();
              c.SuspendLayout();
              c.Dock = DockStyle.None;
              c.Location = new System.Drawing.Point( 0 , 0 );
              // Undocked, the view spans the form width minus the tools panel, e.g. 1000 - 200 =
              // 800 pixels.
              c.Size = new System.Drawing.Size( this.Width - this.ToolsPanel.Width , this.Height );
              c.ResumeLayout();
              this.ResumeLayout();
            } else {
              this.SuspendLayout();
              c.SuspendLayout();
              c.Dock = DockStyle.Fill;
              c.ResumeLayout();
              this.ResumeLayout();
              // Refit after redocking so the content matches the new, smaller client area.
              c.FitToAll();
            }
            break;
          case Alignment.Plan:
            if ( c.Dock == DockStyle.Fill ) {
              this.SuspendLayout();
              c.SuspendLayout();
              // Hiding the other view and the splitter gives the plan-kind view the whole width
              // left of the tools panel.
              this.PlanView.Visible = false;
              this.splitterBetweenViews.Visible = false;
              this.panelForView3D.Width = this.Width - this.ToolsPanel.Width;

              c.Dock = DockStyle.None;
              c.Location = new System.Drawing.Point( 0 , 0 );
              c.Size = new System.Drawing.Size( this.Width - this.ToolsPanel.Width , this.Height );
              c.ResumeLayout();
              this.ResumeLayout();
            } else {
              this.SuspendLayout();
              c.SuspendLayout();
              // Restores the split: remaining width after the other view, tools panel and
              // splitter, less 18 pixels, e.g. 1000 - 300 - 200 - 4 - 18 = 478.
              this.panelForView3D.Width = this.Width - this.PlanView.Width - this.ToolsPanel.Width - this.splitterBetweenViews.Width - 18;
              this.splitterBetweenViews.Visible = true;
              this.PlanView.Visible = true;
              c.Dock = DockStyle.Fill;
              // The zoom buttons are brought to the front after the view so they stay drawn above
              // it once it fills the panel.
              c.BringToFront();
              this.buttonZoomIn3.BringToFront();
              this.buttonZoomOut3.BringToFront();
              this.buttonZoomSet3D.BringToFront();
              c.ResumeLayout();
              this.ResumeLayout();
              c.FitToAll();
            }
            break;
        }
      }
    }

    /// <summary>
    /// Shows the mounted object in the 3D view.
    /// </summary>
    private void refreshObjectView() {
      ( (IObject3DViewer)this.objectViewer ).ShowObject( MountingObject );
    }

    /// <summary>
    /// Hands the edited point to whoever saves it.
    /// </summary>
    private void verifyDialog() {
      if ( PunktObject != null && SavePunktObject != null ) {
        SavePunktObject( this , PunktObject );
      }
    }

    /// <summary>
    /// Both views rebuild their connection arrows and redraw.
    /// </summary>
    private void UpdateConectionPoints() {
      this.PlanView.ResetConnectionPath();
      this.SecondaryView.ResetConnectionPath();
      this.PlanView.Invalidate();
      this.SecondaryView.Invalidate();
    }

    private void RotateButton_Click( object sender , EventArgs e ) {
      UpdateConectionPoints();
      refreshObjectView();
    }
    #endregion
  }
}
