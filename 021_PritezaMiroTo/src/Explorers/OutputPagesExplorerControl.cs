/*
 * Output pages explorer that hosts a Windows Forms control fetched by name from the operation
 * manager, not a WPF list. InitColtrol must run before ShowExplorer or HideExplorer, as both
 * toggle the fetched control together with this one. SetExplorerInForm only records whether the
 * explorer sits in the floating form.
 */
using System;
using System.Windows.Forms;
using CommonClasses;
using Priteza.Framework;
using Priteza.Datamodel;
using Priteza.MiroTo;

using WPFControls.Explorers;

namespace Priteza.MiroTo.Explorers
{
  public class OutputPagesExplorerControl : UserControl,  IExplorer
  {
      public OutputPagesExplorerControl()
      {
          InitializeComponent();
      }

      /// <summary>
      /// Only SetExplorerInForm writes this; derived classes can read it.
      /// </summary>
      protected bool IsExplorerInForm { get; set; }
      private UserControl m_controlOutputPages;
      private System.ComponentModel.IContainer components;

      #region Implementation of IExplorer
      public void InitColtrol()
      {
          // The operation result is cast to UserControl; a result of another type throws
          // InvalidCastException here.
          m_controlOutputPages = (UserControl)Get.OperationManager.Execute( "UserControl Output::GetOutputPageControl()" );
          m_controlOutputPages.AutoSize = true;
          // Filling docking makes the control take this control's whole area, whatever size is set
          // below.
          m_controlOutputPages.Dock = DockStyle.Fill;
          m_controlOutputPages.Location = new System.Drawing.Point(0, 0);
          m_controlOutputPages.Margin = new System.Windows.Forms.Padding(0);
          m_controlOutputPages.Name = "m_controlOutputPages";
          m_controlOutputPages.Size = new System.Drawing.Size(584, 562);
          m_controlOutputPages.TabIndex = 0;
          m_controlOutputPages.Text = "m_controlOutputPages";
          this.Controls.Add(m_controlOutputPages);
      }

      public ExplorerType Type
      {
          get
          {
              return ExplorerType.OutputPages;
          }
      }

      public void ShowExplorer()
      {
          this.Visible = true;
          m_controlOutputPages.Visible = true;
          this.BringToFront();
          this.Update();
      }

      public void HideExplorer()
      {
          // The inner control is hidden first, then this container.
          m_controlOutputPages.Visible = false;
          this.Visible = false;
      }

      #endregion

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
      components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }

    #endregion

      public void SetExplorerInForm(bool value)
      {
          IsExplorerInForm = value;
      }
  }
}
