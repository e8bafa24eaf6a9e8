/*
 * Floating top-most window holding explorer controls, with its position and size kept in
 * ModuleProperties: read on load, written back on close and on system shutdown. A user close never
 * disposes the form; it hides, sends the explorer back to the left panel and refreshes the dialog
 * controller's explorer. Minimising the application hides it, and Ctrl+Y and Ctrl+Z go to the main
 * form's redo and undo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Framework;
using WPFControls.Explorers;

namespace Priteza.MiroTo.Explorers
{
  /// <summary>
  /// Form koji sadrzi explorere, ima custom Close metodu i custom Location i Size.
  /// </summary>
  public class ExplorerForm : Form
  {
    private System.ComponentModel.IContainer components;

    public ExplorerForm()
      : base()
      {
      InitializeComponent();

      this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);

      // Both handlers are tied to application-wide UIManager events, so they run even while the
      // form is hidden.
      Get.UIManager.ApplicationMinimized += UIManager_ApplicationMinimized;
      Get.UIManager.SystemClosingEvent += UIManager_SystemClosingEvent;
      }

      private void UIManager_SystemClosingEvent(object sender, CancelEventArgs e)
      {
        OnCustomClosing();
      }

      void UIManager_ApplicationMinimized(object sender, EventArgs e)
      {
        this.Hide();
      }

      #region Overrides
      protected override void OnLoad(EventArgs e)
      {
        base.OnLoad(e);

        this.Location = ModuleProperties.Instance.ExplorerFormLocation;
        this.Size = ModuleProperties.Instance.ExplorerFormSize;
      }

      protected override void OnClosing(CancelEventArgs e)
      {
        // Cancel is set before the base raises Closing, so the form is kept and can be shown again
        // later.
        e.Cancel = true;
        base.OnClosing (e);

        // Location and size are saved before hiding, while they still match what the user left.
        OnCustomClosing();

        this.Hide();

        MainPritezaOperations.MoveExplorerToLeftPanel();

        SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl();
      }

      private void OnCustomClosing()
      {
        ModuleProperties.Instance.ExplorerFormLocation = this.Location;
        ModuleProperties.Instance.ExplorerFormSize = this.Size;
      }

      public bool ContainExplorer(Control explorer)
      {
        return this.Controls.Contains(explorer);
      }

      public void RemoveExplorer(Control explorer)
      {
        if (this.Controls.Contains(explorer))
        {
          this.Controls.Remove(explorer);
        }
      }

      /// <summary>
      /// An explorer already here is removed first, so it is never listed twice, and layout is
      /// suspended while it is re-added.
      /// </summary>
      public void AddExplorer(ExplorerControl explorer)
      {
        this.SuspendLayout();

        if (this.Controls.Contains(explorer))
        {
          this.Controls.Remove(explorer);
        }

        explorer.Dock = DockStyle.Fill;
        explorer.Location = new Point(0, 0);
        explorer.Size = new Size(287, 445);
        explorer.TabIndex = 0;

        this.Controls.Add(explorer);
        this.ResumeLayout(false);

        // After it is placed, the explorer refreshes and is told it now sits in this form.
        explorer.UpdateExplorerControl();
        explorer.SetExplorerInForm(true);
      }
      #endregion Overrides

      protected override bool ProcessDialogKey(Keys keyData)
      {
          // Undo and redo run here, but the key is still passed to the base so normal dialog key
          // handling goes on.
          if (keyData == (Keys.Control | Keys.Y))
          {
              ModuleImpl.MainForm.Redo();
          }
          else if (keyData == (Keys.Control | Keys.Z))
          {
              ModuleImpl.MainForm.Undo();
          }

          return base.ProcessDialogKey(keyData);
      }

      #region Windows Form Designer generated code

      protected override void Dispose(bool disposing)
      {
        if( disposing )
          if (components != null)
            components.Dispose();
        base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
        this.SuspendLayout();
        
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.ClientSize = new System.Drawing.Size(287, 445);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ExplorerForm";
        this.ShowInTaskbar = false;
        this.Text = "PriteZa Explorer";
        this.TopMost = true;


        this.ResumeLayout(false);
      }

      #endregion
  }
}
