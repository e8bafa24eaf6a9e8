/*
 * Shows logger output in a read-only text box. Lines from VE2Logger are appended to a string
 * builder under a lock and are moved into the text box only when the application goes idle, so the
 * text box is only written from the idle handler. The form subscribes to the logger and to the
 * idle event only while it is visible. When the user closes it, it is hidden instead of disposed,
 * so it can be shown again with its text intact.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Priteza.JALRILIO.Tools;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    public class LogMessagesForm : Form
    {
        #region Constructors
        public LogMessagesForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only buffers the line; the text box is updated later, in Application_Idle.
        /// </summary>
        private void Ve2LoggerOnWrite(object sender, string s)
        {
            lock (m_lockObject)
            {
                m_stringBuilder.AppendLine(s);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            FormClosingEventArgs closingArgs = e as FormClosingEventArgs;
            // The form really closes only for reasons other than UserClosing or None, such as
            // application exit; otherwise the close is cancelled and the form hidden, and hiding
            // unsubscribes through OnVisibleChanged.
            if (closingArgs != null && closingArgs.CloseReason != CloseReason.UserClosing && closingArgs.CloseReason != CloseReason.None)
            {
                base.OnClosing(e);
                return;
            }
            e.Cancel = true;
            Hide();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // The flag keeps repeated Visible changes from adding the handlers twice or
                // removing handlers that were never added.
                if (!m_isSubscribed)
                {
                    VE2Logger.OnWrite += Ve2LoggerOnWrite;
                    Application.Idle += Application_Idle;
                    m_isSubscribed = true;
                }
            }
            else
            {
                if (m_isSubscribed)
                {
                    VE2Logger.OnWrite -= Ve2LoggerOnWrite;
                    Application.Idle -= Application_Idle;
                    m_isSubscribed = false;
                }                
            }
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            if (m_stringBuilder.Length > 0)
            {
                string text;
                // Copy and clear happen under one lock, so a line the logger appends between them
                // cannot be lost.
                lock (m_lockObject)
                {
                    text = m_stringBuilder.ToString();
                    m_stringBuilder.Clear();
                }
                m_textBoxMessages.AppendText(text);
            }
        }

        private void ClearToolStripMenuItemOnClick(object sender, EventArgs e)
        {
            m_textBoxMessages.Clear();
        }
        #endregion

        #region Protected Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_textBoxMessages = new System.Windows.Forms.TextBox();
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_clearToolStripMenuItem = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_textBoxMessages
            // 
            this.m_textBoxMessages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.m_textBoxMessages.ContextMenuStrip = this.m_contextMenuStrip;
            this.m_textBoxMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_textBoxMessages.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(2)))), ((int)(((byte)(225)))), ((int)(((byte)(72)))));
            this.m_textBoxMessages.Location = new System.Drawing.Point(0, 0);
            this.m_textBoxMessages.Multiline = true;
            this.m_textBoxMessages.Name = "m_textBoxMessages";
            this.m_textBoxMessages.ReadOnly = true;
            this.m_textBoxMessages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_textBoxMessages.Size = new System.Drawing.Size(622, 435);
            this.m_textBoxMessages.TabIndex = 0;
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_clearToolStripMenuItem});
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size(119, 30);
            // 
            // m_clearToolStripMenuItem
            // 
            this.m_clearToolStripMenuItem.Name = "m_clearToolStripMenuItem";
            this.m_clearToolStripMenuItem.Size = new System.Drawing.Size(118, 26);
            this.m_clearToolStripMenuItem.Text = "Clear";
            this.m_clearToolStripMenuItem.Click += new System.EventHandler(this.ClearToolStripMenuItemOnClick);
            // 
            // LogMessagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(622, 435);
            this.Controls.Add(this.m_textBoxMessages);
            this.Name = "LogMessagesForm";
            this.Text = "JALRILIO Logger";
            this.m_contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Fields
        private bool m_isSubscribed = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox m_textBoxMessages;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_clearToolStripMenuItem;
        private readonly object m_lockObject = new object();
        private readonly StringBuilder m_stringBuilder = new StringBuilder();
        #endregion
    }
}
