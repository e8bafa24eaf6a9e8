/*
 * Shows a small borderless popup with nineteen radio buttons, each carrying the integer in the
 * label beneath it, and reports which one is chosen. The constructor builds the controls, then
 * stores each button's number in its Tag. SelectValue, GetSelectedValue and the remove button all
 * read that Tag by scanning Controls. The form hides itself when it loses activation, and 0 means
 * no choice.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    public class PositionPickerForm : Form
    {
        private System.ComponentModel.IContainer components;
        private AdvancedRadioButton radioButton1;
        private AdvancedLabel label1;
        private AdvancedLabel label20;
        private AdvancedRadioButton radioButton20;
        private AdvancedLabel label2;
        private AdvancedRadioButton radioButton2;
        private AdvancedLabel label21;
        private AdvancedRadioButton radioButton21;
        private AdvancedLabel label3;
        private AdvancedRadioButton radioButton3;
        private AdvancedLabel label4;
        private AdvancedRadioButton radioButton4;
        private AdvancedLabel label6;
        private AdvancedRadioButton radioButton6;
        private AdvancedLabel label9;
        private AdvancedRadioButton radioButton9;
        private AdvancedLabel label11;
        private AdvancedRadioButton radioButton11;
        private AdvancedLabel label5;
        private AdvancedRadioButton radioButton5;
        private AdvancedLabel label8;
        private AdvancedRadioButton radioButton8;
        private AdvancedLabel label10;
        private AdvancedRadioButton radioButton10;
        private AdvancedLabel label13;
        private AdvancedRadioButton radioButton13;
        private AdvancedLabel label22;
        private AdvancedRadioButton radioButton22;
        private AdvancedLabel label7;
        private AdvancedRadioButton radioButton7;
        private AdvancedLabel label23;
        private AdvancedRadioButton radioButton23;
        private AdvancedLabel label24;
        private AdvancedRadioButton radioButton24;
        private AdvancedLabel label12;
        private AdvancedRadioButton radioButton12;
        private AdvancedLabel label25;
        private AdvancedRadioButton radioButton25;
        private AdvancedButton removeButton;
        public PositionPickerForm()
        {
            InitializeComponent();
            // Losing activation hides the form rather than closing it, so the same instance and
            // its button states remain for the next showing.
            this.Deactivate += new EventHandler(OnFormDeactivate);
            // Must follow InitializeComponent, because the buttons are only created there.
            this.AssignTags();
        }
        /// <summary>
        /// Each Tag matches its label text. The scans below unbox Tag to int, so every radio button
        /// added to Controls needs an int Tag here.
        /// </summary>
        private void AssignTags()
        {
            this.radioButton1.Tag = 1;
            this.radioButton20.Tag = 20;
            this.radioButton2.Tag = 2;
            this.radioButton21.Tag = 21;
            this.radioButton3.Tag = 3;
            this.radioButton4.Tag = 4;
            this.radioButton5.Tag = 5;
            this.radioButton6.Tag = 6;
            this.radioButton22.Tag = 22;
            this.radioButton7.Tag = 7;
            this.radioButton23.Tag = 23;
            this.radioButton8.Tag = 8;
            this.radioButton9.Tag = 9;
            this.radioButton10.Tag = 10;
            this.radioButton11.Tag = 11;
            this.radioButton24.Tag = 24;
            this.radioButton12.Tag = 12;
            this.radioButton25.Tag = 25;
            this.radioButton13.Tag = 13;
        }
        private void OnFormDeactivate(Object sender, EventArgs e)
        {
            this.Hide();
        }
        /// <summary>
        /// Clears every radio button and resets Value to 0, the same value GetSelectedValue returns
        /// when nothing is checked.
        /// </summary>
        private void RemoveButton_Click(Object sender, EventArgs e)
        {
            foreach (Object control in this.Controls)
            {
                AdvancedRadioButton radioButton = control as AdvancedRadioButton;
                if (radioButton != null)
                {
                    radioButton.Checked = false;
                }
            }
            this.Value = 0;
        }
        /// <summary>
        /// Changes only through SelectValue and the remove button. A user clicking a radio button
        /// updates its Checked state, which GetSelectedValue reads, but not this property.
        /// </summary>
        public int Value { get; private set; }
        internal void SelectValue(int value)
        {
            this.Value = value;

            foreach (Object control in this.Controls)
            {
                AdvancedRadioButton radioButton = control as AdvancedRadioButton;
                if (radioButton != null)
                {
                    // Checks only the button whose Tag equals value and clears the rest; for
                    // example, 7 checks radioButton7. A value with no button, such as 0, leaves
                    // all unchecked.
                    radioButton.Checked = ((int)radioButton.Tag) == value;

                }
            }
        }
        /// <summary>
        /// Returns the Tag of the first checked radio button in Controls order, or 0 when none is
        /// checked.
        /// </summary>
        public int GetSelectedValue()
        {
            foreach (Object control in this.Controls)
            {
                AdvancedRadioButton candidate = control as AdvancedRadioButton;
                AdvancedRadioButton radioButton = candidate;
                if (candidate != null && radioButton.Checked)
                {
                    return (int)radioButton.Tag;
                }
            }
            return 0;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays the buttons out in five rows 46 pixels apart, with each label 21 pixels below its
        /// button and the remove button at the bottom. Every control is added to Controls, which
        /// the scans above depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButton1 = new AdvancedRadioButton();
            this.label1 = new AdvancedLabel();
            this.label20 = new AdvancedLabel();
            this.radioButton20 = new AdvancedRadioButton();
            this.label2 = new AdvancedLabel();
            this.radioButton2 = new AdvancedRadioButton();
            this.label21 = new AdvancedLabel();
            this.radioButton21 = new AdvancedRadioButton();
            this.label3 = new AdvancedLabel();
            this.radioButton3 = new AdvancedRadioButton();
            this.label4 = new AdvancedLabel();
            this.radioButton4 = new AdvancedRadioButton();
            this.label6 = new AdvancedLabel();
            this.radioButton6 = new AdvancedRadioButton();
            this.label9 = new AdvancedLabel();
            this.radioButton9 = new AdvancedRadioButton();
            this.label11 = new AdvancedLabel();
            this.radioButton11 = new AdvancedRadioButton();
            this.label5 = new AdvancedLabel();
            this.radioButton5 = new AdvancedRadioButton();
            this.label8 = new AdvancedLabel();
            this.radioButton8 = new AdvancedRadioButton();
            this.label10 = new AdvancedLabel();
            this.radioButton10 = new AdvancedRadioButton();
            this.label13 = new AdvancedLabel();
            this.radioButton13 = new AdvancedRadioButton();
            this.label22 = new AdvancedLabel();
            this.radioButton22 = new AdvancedRadioButton();
            this.label7 = new AdvancedLabel();
            this.radioButton7 = new AdvancedRadioButton();
            this.label23 = new AdvancedLabel();
            this.radioButton23 = new AdvancedRadioButton();
            this.label24 = new AdvancedLabel();
            this.radioButton24 = new AdvancedRadioButton();
            this.label12 = new AdvancedLabel();
            this.radioButton12 = new AdvancedRadioButton();
            this.label25 = new AdvancedLabel();
            this.radioButton25 = new AdvancedRadioButton();
            this.removeButton = new AdvancedButton();
            this.SuspendLayout();
            // 
            // m_radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(12, 12);
            this.radioButton1.Name = "m_radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(17, 17);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = " ";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // m_label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 33);
            this.label1.Name = "m_label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_label20
            // 
            this.label20.Location = new System.Drawing.Point(39, 33);
            this.label20.Name = "m_label20";
            this.label20.Size = new System.Drawing.Size(20, 13);
            this.label20.TabIndex = 4;
            this.label20.Text = "20";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton20
            // 
            this.radioButton20.Location = new System.Drawing.Point(41, 12);
            this.radioButton20.Name = "m_radioButton20";
            this.radioButton20.Size = new System.Drawing.Size(17, 17);
            this.radioButton20.TabIndex = 3;
            this.radioButton20.TabStop = true;
            this.radioButton20.Text = " ";
            this.radioButton20.UseVisualStyleBackColor = true;
            // 
            // m_label2
            // 
            this.label2.Location = new System.Drawing.Point(68, 33);
            this.label2.Name = "m_label2";
            this.label2.Size = new System.Drawing.Size(20, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(70, 12);
            this.radioButton2.Name = "m_radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(17, 17);
            this.radioButton2.TabIndex = 5;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = " ";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // m_label21
            // 
            this.label21.Location = new System.Drawing.Point(97, 33);
            this.label21.Name = "m_label21";
            this.label21.Size = new System.Drawing.Size(20, 13);
            this.label21.TabIndex = 8;
            this.label21.Text = "21";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton21
            // 
            this.radioButton21.Location = new System.Drawing.Point(99, 12);
            this.radioButton21.Name = "m_radioButton21";
            this.radioButton21.Size = new System.Drawing.Size(17, 17);
            this.radioButton21.TabIndex = 7;
            this.radioButton21.TabStop = true;
            this.radioButton21.Text = " ";
            this.radioButton21.UseVisualStyleBackColor = true;
            // 
            // m_label3
            // 
            this.label3.Location = new System.Drawing.Point(126, 33);
            this.label3.Name = "m_label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "3";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(128, 12);
            this.radioButton3.Name = "m_radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(17, 17);
            this.radioButton3.TabIndex = 9;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = " ";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // m_label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 79);
            this.label4.Name = "m_label4";
            this.label4.Size = new System.Drawing.Size(20, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "4";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton4
            // 
            this.radioButton4.Location = new System.Drawing.Point(12, 58);
            this.radioButton4.Name = "m_radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(17, 17);
            this.radioButton4.TabIndex = 11;
            this.radioButton4.TabStop = true;
            this.radioButton4.Text = " ";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // m_label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 125);
            this.label6.Name = "m_label6";
            this.label6.Size = new System.Drawing.Size(20, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "6";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton6
            // 
            this.radioButton6.Location = new System.Drawing.Point(12, 104);
            this.radioButton6.Name = "m_radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(17, 17);
            this.radioButton6.TabIndex = 13;
            this.radioButton6.TabStop = true;
            this.radioButton6.Text = " ";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // m_label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 171);
            this.label9.Name = "m_label9";
            this.label9.Size = new System.Drawing.Size(20, 13);
            this.label9.TabIndex = 16;
            this.label9.Text = "9";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton9
            // 
            this.radioButton9.Location = new System.Drawing.Point(12, 150);
            this.radioButton9.Name = "m_radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(17, 17);
            this.radioButton9.TabIndex = 15;
            this.radioButton9.TabStop = true;
            this.radioButton9.Text = " ";
            this.radioButton9.UseVisualStyleBackColor = true;
            // 
            // m_label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 217);
            this.label11.Name = "m_label11";
            this.label11.Size = new System.Drawing.Size(20, 13);
            this.label11.TabIndex = 18;
            this.label11.Text = "11";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton11
            // 
            this.radioButton11.Location = new System.Drawing.Point(12, 196);
            this.radioButton11.Name = "m_radioButton11";
            this.radioButton11.Size = new System.Drawing.Size(17, 17);
            this.radioButton11.TabIndex = 17;
            this.radioButton11.TabStop = true;
            this.radioButton11.Text = " ";
            this.radioButton11.UseVisualStyleBackColor = true;
            // 
            // m_label5
            // 
            this.label5.Location = new System.Drawing.Point(126, 79);
            this.label5.Name = "m_label5";
            this.label5.Size = new System.Drawing.Size(20, 13);
            this.label5.TabIndex = 20;
            this.label5.Text = "5";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton5
            // 
            this.radioButton5.Location = new System.Drawing.Point(128, 58);
            this.radioButton5.Name = "m_radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(17, 17);
            this.radioButton5.TabIndex = 19;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = " ";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // m_label8
            // 
            this.label8.Location = new System.Drawing.Point(126, 125);
            this.label8.Name = "m_label8";
            this.label8.Size = new System.Drawing.Size(20, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "8";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton8
            // 
            this.radioButton8.Location = new System.Drawing.Point(128, 104);
            this.radioButton8.Name = "m_radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(17, 17);
            this.radioButton8.TabIndex = 21;
            this.radioButton8.TabStop = true;
            this.radioButton8.Text = " ";
            this.radioButton8.UseVisualStyleBackColor = true;
            // 
            // m_label10
            // 
            this.label10.Location = new System.Drawing.Point(126, 171);
            this.label10.Name = "m_label10";
            this.label10.Size = new System.Drawing.Size(20, 13);
            this.label10.TabIndex = 24;
            this.label10.Text = "10";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton10
            // 
            this.radioButton10.Location = new System.Drawing.Point(128, 150);
            this.radioButton10.Name = "m_radioButton10";
            this.radioButton10.Size = new System.Drawing.Size(17, 17);
            this.radioButton10.TabIndex = 23;
            this.radioButton10.TabStop = true;
            this.radioButton10.Text = " ";
            this.radioButton10.UseVisualStyleBackColor = true;
            // 
            // m_label13
            // 
            this.label13.Location = new System.Drawing.Point(126, 217);
            this.label13.Name = "m_label13";
            this.label13.Size = new System.Drawing.Size(20, 13);
            this.label13.TabIndex = 26;
            this.label13.Text = "13";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton13
            // 
            this.radioButton13.Location = new System.Drawing.Point(128, 196);
            this.radioButton13.Name = "m_radioButton13";
            this.radioButton13.Size = new System.Drawing.Size(17, 17);
            this.radioButton13.TabIndex = 25;
            this.radioButton13.TabStop = true;
            this.radioButton13.Text = " ";
            this.radioButton13.UseVisualStyleBackColor = true;
            // 
            // m_label22
            // 
            this.label22.Location = new System.Drawing.Point(40, 125);
            this.label22.Name = "m_label22";
            this.label22.Size = new System.Drawing.Size(20, 13);
            this.label22.TabIndex = 28;
            this.label22.Text = "22";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton22
            // 
            this.radioButton22.Location = new System.Drawing.Point(42, 104);
            this.radioButton22.Name = "m_radioButton22";
            this.radioButton22.Size = new System.Drawing.Size(17, 17);
            this.radioButton22.TabIndex = 27;
            this.radioButton22.TabStop = true;
            this.radioButton22.Text = " ";
            this.radioButton22.UseVisualStyleBackColor = true;
            // 
            // m_label7
            // 
            this.label7.Location = new System.Drawing.Point(69, 125);
            this.label7.Name = "m_label7";
            this.label7.Size = new System.Drawing.Size(20, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "7";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton7
            // 
            this.radioButton7.Location = new System.Drawing.Point(71, 104);
            this.radioButton7.Name = "m_radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(17, 17);
            this.radioButton7.TabIndex = 29;
            this.radioButton7.TabStop = true;
            this.radioButton7.Text = " ";
            this.radioButton7.UseVisualStyleBackColor = true;
            // 
            // m_label23
            // 
            this.label23.Location = new System.Drawing.Point(97, 125);
            this.label23.Name = "m_label23";
            this.label23.Size = new System.Drawing.Size(20, 13);
            this.label23.TabIndex = 32;
            this.label23.Text = "23";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton23
            // 
            this.radioButton23.Location = new System.Drawing.Point(99, 104);
            this.radioButton23.Name = "m_radioButton23";
            this.radioButton23.Size = new System.Drawing.Size(17, 17);
            this.radioButton23.TabIndex = 31;
            this.radioButton23.TabStop = true;
            this.radioButton23.Text = " ";
            this.radioButton23.UseVisualStyleBackColor = true;
            // 
            // m_label24
            // 
            this.label24.Location = new System.Drawing.Point(39, 217);
            this.label24.Name = "m_label24";
            this.label24.Size = new System.Drawing.Size(20, 13);
            this.label24.TabIndex = 34;
            this.label24.Text = "24";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton24
            // 
            this.radioButton24.Location = new System.Drawing.Point(41, 196);
            this.radioButton24.Name = "m_radioButton24";
            this.radioButton24.Size = new System.Drawing.Size(17, 17);
            this.radioButton24.TabIndex = 33;
            this.radioButton24.TabStop = true;
            this.radioButton24.Text = " ";
            this.radioButton24.UseVisualStyleBackColor = true;
            // 
            // m_label12
            // 
            this.label12.Location = new System.Drawing.Point(70, 217);
            this.label12.Name = "m_label12";
            this.label12.Size = new System.Drawing.Size(20, 13);
            this.label12.TabIndex = 36;
            this.label12.Text = "12";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton12
            // 
            this.radioButton12.Location = new System.Drawing.Point(72, 196);
            this.radioButton12.Name = "m_radioButton12";
            this.radioButton12.Size = new System.Drawing.Size(17, 17);
            this.radioButton12.TabIndex = 35;
            this.radioButton12.TabStop = true;
            this.radioButton12.Text = " ";
            this.radioButton12.UseVisualStyleBackColor = true;
            // 
            // m_label25
            // 
            this.label25.Location = new System.Drawing.Point(97, 217);
            this.label25.Name = "m_label25";
            this.label25.Size = new System.Drawing.Size(20, 13);
            this.label25.TabIndex = 38;
            this.label25.Text = "25";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_radioButton25
            // 
            this.radioButton25.Location = new System.Drawing.Point(99, 196);
            this.radioButton25.Name = "m_radioButton25";
            this.radioButton25.Size = new System.Drawing.Size(17, 17);
            this.radioButton25.TabIndex = 37;
            this.radioButton25.TabStop = true;
            this.radioButton25.Text = " ";
            this.radioButton25.UseVisualStyleBackColor = true;
            // 
            // m_removeButton
            // 
            this.removeButton.ActiveTextColor = false;
            this.removeButton.AdvancedMode = false;
            this.removeButton.AutoCheck = false;
            this.removeButton.AutoScaleIcon = false;
            this.removeButton.BackColorGradient = System.Drawing.Color.White;
            this.removeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.removeButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Complete;
            this.removeButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Complete;
            this.removeButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.removeButton.Checked = false;
            this.removeButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.removeButton.Description = "";
            this.removeButton.DisabledIcon = null;
            this.removeButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.removeButton.Icon = null;
            this.removeButton.IconMouseDown = null;
            this.removeButton.IconMouseOver = null;
            this.removeButton.Id = null;
            this.removeButton.IgnoreSkin = false;
            this.removeButton.Location = new System.Drawing.Point(70, 236);
            this.removeButton.Name = "m_removeButton";
            this.removeButton.OneLine = false;
            this.removeButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.removeButton.ShowDialogIndicator = false;
            this.removeButton.ShowMenuIndicator = false;
            this.removeButton.ShowSettingsIndicator = false;
            this.removeButton.Size = new System.Drawing.Size(70, 20);
            this.removeButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Rectangular;
            this.removeButton.TabIndex = 39;
            this.removeButton.Text = "Remove";
            this.removeButton.TextAntiAlias = false;
            this.removeButton.TextOffset = 0;
            this.removeButton.UseOverline = false;
            this.removeButton.UseRightLine = false;
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new EventHandler(this.RemoveButton_Click);
            // 
            // IDMHandlePositionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(157, 264);
            this.ControlBox = false;
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.radioButton25);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.radioButton12);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.radioButton24);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.radioButton23);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.radioButton7);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.radioButton22);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.radioButton13);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.radioButton10);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.radioButton8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.radioButton5);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.radioButton11);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.radioButton9);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.radioButton6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.radioButton4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.radioButton21);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.radioButton20);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IDMHandlePositionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Handle position";
            this.ResumeLayout(false);

        }
    }
}
