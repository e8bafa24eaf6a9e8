/*
 * A tool window that hosts the basket browser control while it is floating, plus two comparers
 * that put RECENT first, then FAVORITES, then the rest by name or numeric ID. Closing the form
 * cancels the close, saves its location and size to ModuleProperties, hides it and switches the
 * browser back to the left panel; OnLoad restores the saved bounds. AddBasketBrowser and
 * RemoveBasketBrowser move the control in and out and tell it through SetBasketBrowserInForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using System.Linq;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.BasketBrowser
{
  /// <summary>
  /// Order is RECENT, then FAVORITES, then ordinal, case-sensitive comparison of names, so "B"
  /// sorts before "a".
  /// </summary>
  internal class DBCommonPropertiesComparer : Comparer<IDBCommonProperties>
  {
    public override int Compare(IDBCommonProperties p1, IDBCommonProperties p2)
    {
      if (p1.Name == FrameworkStrings.RECENT)
      {
        return p2.Name == FrameworkStrings.RECENT ? 0 : -1;
      }
      else if (p2.Name == FrameworkStrings.RECENT)
      {
        return 1;
      }
      else if (p1.Name == FrameworkStrings.FAVORITES)
      {
        return p2.Name == FrameworkStrings.FAVORITES ? 0 : -1;
      }
      else if (p2.Name == FrameworkStrings.FAVORITES)
      {
        return 1;
      }
      return string.CompareOrdinal(p1.Name, p2.Name);
    }
  }

  /// <summary>
  /// After the two special entries, it compares IDs as numbers when both parse, so "9" sorts before
  /// "10" where ordinal order would put "10" first. If either ID is not an integer, it compares
  /// names.
  /// </summary>
  internal class IDMDBCommonPropertiesComparer : Comparer<IDBCommonProperties>
  {
    public override int Compare(IDBCommonProperties p1, IDBCommonProperties p2)
    {
      if (p1.Name == FrameworkStrings.RECENT)
      {
        return p2.Name == FrameworkStrings.RECENT ? 0 : -1;
      }
      else if (p2.Name == FrameworkStrings.RECENT)
      {
        return 1;
      }
      else if (p1.Name == FrameworkStrings.FAVORITES)
      {
        return p2.Name == FrameworkStrings.FAVORITES ? 0 : -1;
      }
      else if (p2.Name == FrameworkStrings.FAVORITES)
      {
        return 1;
      }

      int id1, id2;
      if (int.TryParse(p1.ID, out id1) && int.TryParse(p2.ID, out id2))
      {
        return id1.CompareTo(id2);
      }
      return string.CompareOrdinal(p1.Name, p2.Name);
    }
  }

  ///<summary>
  ///Description for BasketBrowserForm.
  ///</summary>
  public class BasketBrowserForm : Form
  {
    private System.ComponentModel.IContainer components = null;

    #region Private query

    #region Private query

    #endregion

    #region Events

    private void ChangeLanguage()
    {
      this.Text = ControlsStrings.DATABASE_BROWSER;
    }

    /// <summary>
    /// Saves the bounds when the system closes, since this form never really closes.
    /// </summary>
    private void OnHide(object sender, CancelEventArgs e)
    {
      SaveFormState();
    }

    /// <summary>
    /// Hides the window when the application is minimized.
    /// </summary>
    private void OnMinimize(object sender, EventArgs e)
    {
      this.Hide();
    }
    #endregion

    #region Constructor

    /// <summary>
    /// Regular constructor.
    /// </summary>
    public BasketBrowserForm()
    {
      InitializeComponent();

      this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);

      Get.UIManager.ApplicationMinimized += OnMinimize;
      Get.UIManager.SystemClosingEvent += new EventHandler<System.ComponentModel.CancelEventArgs>(OnHide);
      ChangeLanguage();
      // Renames the title on every language change.
      Get.UIManager.ChangeLanguageEvent += ChangeLanguage;
    }

    #endregion

    #endregion

    protected override void OnLoad(System.EventArgs e)
    {
      base.OnLoad(e);
      Location = ModuleProperties.Instance.BasketBrowserFormLocation;
      Size = ModuleProperties.Instance.BasketBrowserFormSize;
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      // Cancelling keeps the form alive to be shown again, and the browser control goes back to
      // the left panel.
      e.Cancel = true;
      base.OnClosing(e);
      SaveFormState();
      this.Hide();
      MainPritezaOperations.SwitchBasketBrowserBetweenFormAndLeftPanel();
    }

    private void SaveFormState()
    {
      ModuleProperties.Instance.BasketBrowserFormLocation = Location;
      ModuleProperties.Instance.BasketBrowserFormSize = Size;
    }

    public bool ContainBasketBrowser(Control basketBrowser)
    {
      return Controls.Contains(basketBrowser);
    }

    public void RemoveBasketBrowser(BasketBrowserControl basketBrowser)
    {
      if (Controls.Contains(basketBrowser))
      {
        Controls.Remove(basketBrowser);
        basketBrowser.SetBasketBrowserInForm(false);
      }
    }

    public void AddBasketBrowser(BasketBrowserControl basketBrowser)
    {
      // Layout is suspended while the control is docked to fill and sized. The control is told it
      // is in the form only after layout resumes.
      SuspendLayout();
      if (Controls.Contains(basketBrowser))
      {
        Controls.Remove(basketBrowser);
      }
      basketBrowser.BackColor = ColorSchema.PanelBackgroundColor;
      basketBrowser.Dock = DockStyle.Fill;
      basketBrowser.Location = new Point(0, 0);
      basketBrowser.Size = new Size(287, 445);
      basketBrowser.TabIndex = 0;
      Controls.Add(basketBrowser);
      ResumeLayout(false);

      basketBrowser.SetBasketBrowserInForm(true);
    }

    protected override bool ProcessDialogKey(Keys keyData)
    {
      switch (keyData)
      {
        // Ctrl+Y redoes, a plain B opens the database selector, and Ctrl+Z undoes. Every key still
        // goes to the base method afterwards.
        case (Keys.Control | Keys.Y):
          ModuleImpl.MainForm.Redo();
          break;
        case (Keys.B):
          SystemDialogController.Instance.BasketBrowserControl.ShowDatabaseSelectorForm();
          break;
        case (Keys.Control | Keys.Z):
          ModuleImpl.MainForm.Undo();
          break;
      }
      return base.ProcessDialogKey(keyData);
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
      this.SuspendLayout();
      // 
      // BasketBrowserForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.ClientSize = new System.Drawing.Size(287, 445);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "BasketBrowserForm";
      this.ShowInTaskbar = false;
      this.Text = "Basket Browser";
      this.TopMost = true;
      this.ResumeLayout(false);
    }
  }
}
