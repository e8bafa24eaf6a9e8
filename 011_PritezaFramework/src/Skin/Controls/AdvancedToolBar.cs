/*
 * Implements a floating tool panel that lives inside an AdvancedToolBarFrame. Setting the panel's
 * bounds or text is redirected to the frame, and showing or hiding the panel shows or hides the
 * frame while keeping an optional toggle button's check state in step. The panel registers with
 * ChangeManager through a PanelUpdator. When it becomes visible, it runs the InitControl hook
 * once, raises Activating and refreshes through OnUpdateControls. Subclasses fill in InitControl,
 * OnUpdateControls, OnFirstStarting and OnClosed, and can read m_NoEvents to ignore control events
 * fired during a refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls
{
	public class AdvancedToolBar : System.Windows.Forms.UserControl, IPanelObservable
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private PanelUpdator m_mcPanel;

		#region Fields
		private Control m_parent;

		/// <summary>
		/// Where the frame is placed the first time the panel is shown; later shows leave the frame
		/// where it is.
		/// </summary>
		private Point m_startingLocation = new Point(0, 0);
		private bool m_firstShow = true;
		private AdvancedToolBarFrame m_frame;
		private AdvancedButton m_showMeButton;
		private bool m_fistInit = true;
		#endregion

		public AdvancedToolBar()
		{
			// The frame must exist before InitializeComponent runs. That method's Text and Size
			// assignments go through the Text override and SetBoundsCore, and both use Frame.
			Frame = new AdvancedToolBarFrame(this);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.Selectable, false);
			Hide();
			
			m_mcPanel = new PanelUpdator(this);
			// Registration lets shared data changes reach this panel; UnregistrUpdates undoes it.
			ChangeManager.Register(m_mcPanel);
		}

		protected PanelUpdator mcg
		{
			get { return m_mcPanel; }
		}

		/// <summary>
		/// Stops shared data changes from reaching this panel, e.g. once its frame is closed.
		/// </summary>
		public void UnregistrUpdates()
		{
			ChangeManager.UnRegister(m_mcPanel);
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "AdvancedToolBar";
            this.Text = "ToolBar";
			this.Size = new System.Drawing.Size(344, 136);
		}
		#endregion

		public Point StartingLocation
		{
			get { return m_startingLocation; }
			set { m_startingLocation = value; }
		}
		public void SetDefaultStartingPointLocation()
		{
			StartingLocation = GetDefaultStartingPointLocation();
		}
		public virtual Point GetDefaultStartingPointLocation()
		{
			return Get.UIManager.DefaultToolBarLocation;
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				Frame.Text = value;
			}
		}

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
             if (this.DesignMode)
            {
                base.SetBoundsCore(x, y, width, height, specified);
                return;
            }

            Point point = new Point(x, y);
            // The requested bounds are applied to the frame, and the panel then takes the frame's
            // client rectangle, so callers are in effect sizing the whole frame.
            Frame.SetFrameBounds(point.X, point.Y, width, height, specified);
            Rectangle rectangle = Frame.ClientRectangle;
            base.SetBoundsCore(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, specified);
            }
        
		public AdvancedToolBarFrame Frame
		{
			get{ return m_frame;}
			set{ m_frame=value;}
		}

		public AdvancedButton ShowMeButton
		{
			get { return m_showMeButton; }
			set
			{
				// The handler moves from the old button to the new one, so only the current button
				// toggles this panel. Reassigning the same button still leaves a single
				// subscription.
				if (m_showMeButton != null)
				{
					m_showMeButton.Click -= new EventHandler(m_showMeButton_Click);
				}
				m_showMeButton = value;
				if (m_showMeButton != null)
				{
					m_showMeButton.Click += new EventHandler(m_showMeButton_Click);
				}
			}
		}

		public new void Show()
		{
			Form mainForm = Get.OperationManager.Execute("Form GetMainFormInstance()") as Form;
			// Uses the main form when the operation manager returns a Form, and otherwise the
			// currently active form.
			Show(mainForm ?? Form.ActiveForm);
		}

		public void Show(Control parent)
		{
			// The starting location and OnFirstStarting apply only on the first show, not after a
			// later hide and show.
			if (m_firstShow)
			{
				m_firstShow = false;
				Frame.Location = StartingLocation;
				OnFirstStarting();
			}
			Frame.Parent = parent;
			Frame.BringToFront();
			Frame.Show();
			Focus();
			if ((ShowMeButton != null) && (!ShowMeButton.Checked)) ShowMeButton.Checked = true;
		}

		protected virtual void OnFirstStarting()
		{ }

		public new void Hide()
		{
			// Hiding while the frame is already hidden does nothing, and no visibility event is
			// raised.
			if (!Frame.Visible) return;
			Frame.Hide();
			base.Hide();
			if ((ShowMeButton != null) && (ShowMeButton.Checked)) ShowMeButton.Checked = false;
			OnVisibleChanged(EventArgs.Empty);
		}

		internal void OnClose()
		{
			OnClosed();
		}
		protected virtual void OnClosed()
		{ }

		private void m_showMeButton_Click(object sender, EventArgs e)
		{
			if (ShowMeButton != null)
			{
				// An unchecked button shows the panel and a checked one hides it; Show and Hide
				// then set the check state to match.
				if (!ShowMeButton.Checked)
				{
					Show();
				}
				else
				{
					Hide();
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
            base.OnMouseDown(e);
            // A mouse press on the panel raises its frame above other frames.
            this.Frame.BringToFront();
		}

		private bool m_noEvents;
		protected bool m_NoEvents
		{
			get { return m_noEvents; }
			set { m_noEvents = value; }
		}

		protected void FroceUdpdateNumerValue(NumericUpDownEx num, double val)
		{
			// NaN marks a value that is not available: the control is disabled and keeps its
			// previous value.
			if (!double.IsNaN(val))
			{
				num.Value = (decimal)val;
				num.Enabled = true;
			}
			else
			{
				num.Enabled = false;
			}
		}

		public void UpdateControls()
		{
			// Hidden panels skip refreshes; OnVisibleChanged refreshes again when the panel is
			// shown.
			if (!this.Visible) { return; }
			// m_NoEvents stays true while OnUpdateControls sets control values, so subclass
			// handlers can tell these changes apart from user edits.
			m_NoEvents = true;
			OnUpdateControls();
			m_NoEvents = false;
		}

		protected virtual void OnUpdateControls()
		{ }

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// m_fistInit makes InitControl run only once, and always before the first refresh.
			if (Visible && m_fistInit)
			{
				m_fistInit = false;
				InitControl();
			}
			if (Visible)
			{
				if (this.Activating != null)
					this.Activating(this, EventArgs.Empty);
				UpdateControls();
			}
		}

		protected virtual void InitControl()
		{ }

		public WorkModes WorkMode { get { return Get.UIManager.WorkMode; } }
		public ViewModes ViewMode { get { return Get.UIManager.ViewMode; } }
		public bool IsActive { get { return Visible; } }

		public void UpdateAll() { UpdateControls(); }

		public DataRepresentation Data { get { return null; } }

		public event EventHandler Activating;

		/// <summary>
		/// By default, no change asks this panel to refresh.
		/// </summary>
		public virtual PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect) { return PanelRefreshTypes.none; }
	}
}
