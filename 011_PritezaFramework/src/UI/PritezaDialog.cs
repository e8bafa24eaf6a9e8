/*
 * Base dialog form that imitates a modal dialog without the native modal loop. ShowDialog(owner)
 * shows the form modelessly and pumps messages itself until OK or Cancel sets DialogResult or the
 * form is hidden. ShowDialog(handler) shows the form and returns at once; the handler runs only
 * after a successful OK. OnClosing cancels the close and hides the form instead, so the same
 * instance can be shown again. OnVisibleChanged raises Load again on later showings and detaches
 * from the owner on hide. Subclasses fill in InitForm, the two validation hooks, FormResult and
 * OnFirstPaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI {
	public class PritezaDialog : PritezaBaseForm {
		private readonly Container dialogContainer;
		private EventHandler resultFormHandler;
		/// <summary>
		/// Stays true when OK fails validation, so OnClosing can swallow the close request that
		/// follows such a click.
		/// </summary>
		private bool doOkNow;
		private DialogResult closingResult;
		private bool centeringDependsOwner = true;
		/// <summary>
		/// Reset on every hide, so OnFirstPaint runs once per showing rather than once per
		/// instance.
		/// </summary>
		private bool forFirstPaint = true;
		private readonly ContextMenuFunctionality contextMenu = new ContextMenuFunctionality();

		/// <summary>
		/// Yields control to other threads until a new message is placed in the thread's message queue.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "WaitMessage", ExactSpelling = true)]
		public static extern void WaitMessage();

		public PritezaDialog() {
			CountOfLoad = 0;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && dialogContainer != null) {
				dialogContainer.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(282, 248);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PritezaDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PritezaDialog";
		}

		protected override void OnLoad(EventArgs e) {
			// The count is 0 only on the first load, so InitForm runs once per instance even
			// though OnVisibleChanged calls OnLoad again.
			if (CountOfLoad == 0) {
				CountOfLoad++;
				try {
					InitForm();
				}
				catch (Exception ex) {
					ErrorManager.Report("PritezaDialog::OnLoad", ex);
				}
			}
			base.OnLoad(e);
		}

		private int CountOfLoad {
			get; set;
		}

		protected virtual void InitForm() {
			try {
				Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
			}
			catch (Exception) {
			}
		}
		/// <summary>
		/// Clearing the handler means a cancelled dialog never reports a result to the
		/// ShowDialog(handler) caller.
		/// </summary>
		protected void OnCancelClick(Object sender, EventArgs e) {
			Hide();
			resultFormHandler = null;
			DialogResult = DialogResult.Cancel;
		}

		public void Show() {
			ShowDialog();
		}

		public void ShowDialog(EventHandler handler) {
			ViewPanel currentViewPanel = ViewPanelManager.Instance.GetCurrentViewPanel();
			if (currentViewPanel != null) {
				currentViewPanel.IsCurrent = false;
			}
			// This overload does not wait for the dialog to close, so the view panel is made
			// current again as soon as the dialog is shown.
			ShowDialog(Form.ActiveForm, handler);
			if (currentViewPanel != null) {
				currentViewPanel.IsCurrent = true;
			}
		}

		public bool UpdateOnStart {
			get; set;
		}

		public void ShowDialog(IWin32Window owner, EventHandler handler) {
			try {
				// An already visible dialog keeps its current handler and owner.
				if (Visible) {
					return;
				}

				Owner = GetWin32Form(owner);
				if (Owner != null) {
					TopMost = Owner.TopMost;
					Owner.Activated += OnOwnerActivated;
				}

				// The handler is replaced, not added to, so handlers from earlier showings are
				// dropped.
				resultFormHandler = null;
				if (handler != null) {
					resultFormHandler += handler;
				}

				if (CenteringDependsOwner) {
					CenterFormDependsOnOwner(Owner);
				}
				Get.UIManager.RaiseDialogShown();
				base.Show();

				BringToFront();
				Focus();
				if (UpdateOnStart) {
					this.Update();
				}
				return;
			}
			catch (Exception ex) {
				string message = FrameworkStrings.ERROR_IN_DIALOG + " \"" + Text + "\".";
				PritezaMessageBox.Show(message, PritezaMessageBoxTypes.Error);
				ErrorManager.Report("PritezaDialog::Show", message, ex, "");
				return;
			}
			finally {
				// Restores full opacity in case ChangeOpacityOnHide set it to 0 on the last hide.
				Opacity = 1.0;
			}
		}

		public bool CenteringDependsOwner {
			get {
				return centeringDependsOwner;
			}
			set {
				if (value) {
					StartPosition = FormStartPosition.Manual;
				}
				centeringDependsOwner = value;
			}
		}

		protected void CenterFormDependsOnOwner(Form owner) {
			if (owner == null) {
				return;
			}
			// With an owner at (100, 50) sized 600x400 and this 282x248 dialog, left = 100 + 159 =
			// 259 and top = 50 + 76 = 126.
			int left = owner.Location.X + (owner.Width - Width) / 2;
			int top = owner.Location.Y + (owner.Height - Height) / 2;
			Location = new Point(left, top);
		}

		protected virtual void OnOwnerActivated(object sender, EventArgs e) {
			Activate();
		}

		protected override void OnClosing(CancelEventArgs e) {
			// The close is always turned into a hide, so the form is never disposed by closing.
			e.Cancel = true;
			base.OnClosing(e);
			if (!doOkNow) {
				resultFormHandler = null;
				if (DialogResult == DialogResult.None)
					DialogResult = DialogResult.Cancel;
				// Mono sets DialogResult back to None once the close is cancelled; the modal loop
				// returns the result kept here.
				closingResult = DialogResult;
				Hide();
			}
			else {
				// OK failed validation, so the pending result is cleared and the dialog stays
				// open.
				DialogResult = DialogResult.None;
			}
			doOkNow = false;
		}

		protected void OnOkClick(object sender, EventArgs e) {
			doOkNow = true;
			DialogResult = DialogResult.None;
			// Both checks run before anything is hidden; on failure doOkNow stays true for
			// OnClosing.
			if (!CheckValidInputDataEx()) {
				return;
			}
			string s = CheckValidInputData();
			if (!string.IsNullOrEmpty(s)) {
				PritezaMessageBox.Show(s, PritezaMessageBoxTypes.Warning);
				return;
			}
			LastOkButton = sender;
			// Hiding first ends the modal loop, detaches the owner, and lets FormResult and the
			// handler run with the dialog off screen. DialogResult is set to OK only after all of
			// that, before the loop reads it.
			Hide();
			FormResult();
			if (resultFormHandler != null) {
				resultFormHandler(this, EventArgs.Empty);
			}
			resultFormHandler = null;
			DialogResult = DialogResult.OK;
			doOkNow = false;
		}

		public void PerformOkButtonClick() {
			OnOkClick(this, EventArgs.Empty);
		}

		public void PerformCancelButtonClick() {
			OnCancelClick(this, EventArgs.Empty);
		}

		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			if (DesignMode) {
				return;
			}
			if (Visible) {
				// Load comes before the first VisibleChanged, so on the first showing the count is
				// 1 and this call is skipped. Later showings raise Load again.
				if (CountOfLoad > 1) {
					OnLoad(e);
				}
				CountOfLoad++;
			}
			else {
				Form parent = Owner;
				// Clearing Owner and removing the Activated handler stop the hidden dialog from
				// being re-activated along with its former owner. The former owner then takes
				// focus back.
				Owner = null;
				if (parent != null) {
					parent.Activated -= OnOwnerActivated;
					parent.Activate();
					parent.Update();
				}

				forFirstPaint = true;
				if (ChangeOpacityOnHide) {
					Opacity = 0.0;
				}
			}
		}

		public bool ChangeOpacityOnHide {
			get; set;
		}

		public object LastOkButton {
			get; private set;
		}

		protected virtual void FormResult() {
		}

		protected override void OnPaint(PaintEventArgs e) {
			if (forFirstPaint) {
				forFirstPaint = false;
				OnFirstPaint();
			}
			base.OnPaint(e);
		}

		protected virtual void OnFirstPaint() {
		}

		protected virtual string CheckValidInputData() {
			return string.Empty;
		}

		protected virtual bool CheckValidInputDataEx() {
			return true;
		}

		public DialogResult ShowDialog(IWin32Window owner) {
			Form ownerWin32Form = GetWin32Form(owner);
			closingResult = DialogResult.None;

			try {
				if (Visible) {
					BringToFront();
					Activate();
					Focus();
				}
				else {
					using (new WaitCursor(ownerWin32Form)) {
						// The result is cleared so a result left over from the last showing does
						// not end the loop below at once.
						DialogResult = DialogResult.None;

						Application.DoEvents();

						if (ownerWin32Form != null) {
							TopMost = ownerWin32Form.TopMost;
							ownerWin32Form.Activated += OnOwnerActivated;
						}

						if (CenteringDependsOwner) {
							CenterFormDependsOnOwner(ownerWin32Form);
						}

						base.Show(ownerWin32Form);
						BringToFront();
						Focus();
					}
				}
				Get.UIManager.RaiseDialogShown();

				Application.DoEvents();
				if (Opacity != 1.0) {
					Opacity = 1.0;
				}

				// Runs a local modal loop: WaitMessage blocks until a message arrives, then
				// DoEvents pumps it, so the app stays responsive without a native modal loop. The
				// loop ends once OK or Cancel sets DialogResult, or the form is hidden. user32
				// exists only on Windows: elsewhere a short sleep stands for the wait.
				while (DialogResult == DialogResult.None && Visible) {
					try {
						if (Environment.OSVersion.Platform == PlatformID.Win32NT) WaitMessage(); else System.Threading.Thread.Sleep(10);
						Application.DoEvents();
					}
					catch (Exception ex) {
						ErrorManager.Report("PritezaDialog::ShowDialog", "Very strange exception in Application.DoEvents()", ex, "");
					}
				}
				// Uses closingResult when DialogResult has gone back to None after a cancelled
				// close.
				return DialogResult == DialogResult.None ? closingResult : DialogResult;
			}
			catch (Exception ex) {
				string message = FrameworkStrings.ERROR_IN_DIALOG + " \"" + Text + "\".";
				PritezaMessageBox.Show(message, PritezaMessageBoxTypes.Error);
				ErrorManager.Report("PritezaDialog::Show", message, ex, "");
				return DialogResult.None;
			}
			finally {
				// Runs after the return value is taken; Close routes through OnClosing, which
				// makes sure the form ends up hidden.
				Close();
				Application.DoEvents();
				Opacity = 1.0;
			}
		}

		private static Form GetWin32Form(IWin32Window win32Window) {
			if (win32Window == null) {
				return null;
			}
			if (win32Window is Form) {
				return (Form)win32Window;
			}
			// Any control other than a form resolves to the form that contains it; any other
			// window gives no owner.
			if (win32Window is Control) {
				return ((Control)win32Window).FindForm();
			}
			return null;
		}

		public DialogResult ShowDialog() {
			Form form = Form.ActiveForm;
			// The owner is taken from Form.ActiveForm, skipping this dialog itself and a
			// PritezaPanelForm, whose own owner is used in their place.
			if (form == this) {
				form = form.Owner;
			}
			if (form is PritezaPanelForm) {
				form = form.Owner;
			}
			return ShowDialog(form);
		}

		/// <summary>
		/// Для повторной установки Ctrl+Z/Ctrl+Y/Ctrl+C/Ctrl+X/Ctrl+V/Del в ContextMenu
		/// </summary>
		protected ContextMenuFunctionality MyContextMenu {
			get {
				return contextMenu;
			}
		}

		protected override void OnActivated(EventArgs e) {
			base.OnActivated(e);
			// The context menu is bound to the window handle on each activation and released on
			// each deactivation.
			MyContextMenu.Init(Handle);
		}

		protected override void OnDeactivate(EventArgs e) {
			base.OnDeactivate(e);
			MyContextMenu.Release();
		}
	}
}
