using System;
using System.Collections.Generic;
using System.Drawing;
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
    public void SetToolMode( bool b ) {
      thirdPanel.Visible = !b;
      buttonSearch.Visible = b;
      buttonOK.Visible = b;
      buttonAction.Visible = b;
      buttonLocZ1Up.Visible = b;
      buttonSaveConPoint.Visible = b;
      buttonCancel.Visible = b;
      groupBoxZone.Visible = b;
      IntegrationToolMode = b;
    }
    public bool MountingPivotMode { get; private set; }
    public void SetPivotMode( bool b ) {
      MountingPivotMode = b;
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
    private void selectZone( ConnectionPointTypes a ) {
      switch ( a ) {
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
