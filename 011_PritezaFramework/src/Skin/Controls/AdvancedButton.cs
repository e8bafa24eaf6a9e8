/*
 * A Windows Forms button that paints itself in one of several skin styles, with optional icons, a
 * checked state, separators, hover indicators and a repeating Pressed event while held down.
 * OnPaint collects every property and hands them to the public static DrawButton, which picks a
 * private per-style routine. Each routine fills the background, then calls DrawIcon, which draws
 * the icon and shrinks a shared text rectangle by reference, and then DrawText, which draws the
 * caption inside what is left. Mouse enter, leave, down and up handlers update the hover flag and
 * invalidate, so the next paint reflects the new state. Because the static DrawButton overloads
 * take any ButtonBase, other controls can be painted with the same look.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedButton : Button, IListBoxDescription, IPriteZaControlUniqueID, IPriteZaLiteControl
    {
        /// <summary>
        /// Drives the repeating Pressed event: OnMouseDown starts it, and OnMouseUp or OnLostFocus
        /// stops it. Each tick raises Pressed again, every 100 ms as set in the constructor.
        /// </summary>
        readonly Timer pressTimer = new Timer();

        bool checkedState;
        bool autoCheck;
        Icon icon;
        string iconId;
        Icon disabledIcon;
        bool advancedMode;
        bool activeTextColor;
        Color darkShadeColor = Color.FromArgb(168, 155, 140);
        Color foreColorGradient = ColorSchema.ButtonBackColor;
        Color backColorGradient = Color.White;
        ButtonStyles style = ButtonStyles.Gradient;
        /// <summary>
        /// Left as Color.Empty, this makes DrawGradient use a single two-colour gradient built from
        /// BackColorGradient and ForeColorGradient. Any other value switches to the two-band skin
        /// gradient from ColorSchema, and then the colour itself is not drawn.
        /// </summary>
        Color bottomColorGradient = Color.Empty;
        StringAlignment textLineAlignment = StringAlignment.Center;
        /// <summary>
        /// A hidden zero-size child label that only stores the Description text. OnMouseEnter reads
        /// that text for the tooltip.
        /// </summary>
        Label labelDescription;
        bool showSettingsIndicator;
        bool showMenuIndicator;
        string id;
        bool useOverline;
        bool autoScaleIcon;
        bool useRightLine;	
        bool showDialogIndicator;
        bool oneLine;
        int textOffset;
        bool textAntiAlias;
        Orientation orientation = Orientation.Horizontal;
        BorderStyles borderStyleLeft = BorderStyles.None;
        BorderStyles borderStyleRight = BorderStyles.None;
        bool hideInLiteMode;
        bool ignoreSkin = false;
        /// <summary>
        /// Shows Description on hover. It is switched on in OnMouseEnter, switched off in
        /// OnMouseLeave and disposed in Dispose.
        /// </summary>
        ToolTip toolTip = new ToolTip();
        /// <summary>
        /// True between OnMouseEnter and OnMouseLeave. OnPaint passes it as the mouseOver flag that
        /// selects hover fills, hover icons and the settings and menu indicators.
        /// </summary>
        bool mouseEntered;
        
        public AdvancedButton()
        {
            // Double buffering together with AllPaintingInWmPaint makes all drawing happen in one
            // buffered pass, so the layered fills of the style routines do not flicker.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Opaque, false);
            InitializeComponent();

            // The interval is used twice: as the timer period and as the blocking delay in
            // OnMouseDown before the timer starts.
            pressTimer.Interval = 100;
            pressTimer.Tick += new EventHandler(PressTimer_Tick);
        }

        #region Getter_Setter_Methods
        [Category("Action")]
        public event EventHandler CheckedChanged;

        [Category("Action")]
        public event EventHandler RightClick;

        [Category("Action")]
        public event EventHandler Pressed;

        /// <summary>
        /// The setter always invalidates and always raises CheckedChanged, even when the new value
        /// equals the old one. Assigning the same value twice therefore notifies listeners twice.
        /// </summary>
        public bool Checked
        {
            get
            {
                return checkedState;
            }
            set
            {
                checkedState = value;
                Invalidate();

                if (CheckedChanged != null)
                {
                    CheckedChanged.Invoke(this, new EventArgs());
                }
            }
        }

        public bool AutoCheck
        {
            get
            {
                return autoCheck;
            }
            set
            {
                autoCheck = value;
            }
        }

        public Icon Icon
        {
            get
            {
                return icon;
            }
            set
            {
                icon = value;
                Invalidate();
            }
        }

        public string IconID
        {
            get
            {
                return iconId;
            }
            set
            {
                iconId = value;
            }
        }

        public Icon IconMouseOver { get; set; }
        public Icon IconMouseDown { get; set; }

        public Icon DisabledIcon
        {
            get
            {
                return disabledIcon;
            }
            set
            {
                disabledIcon = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Restores a transparent background for styles that paint their own fill. Assigning
        /// Transparent raises this handler once more, but then the colour is already Transparent,
        /// so the check does not change it again and the recursion stops.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            if (IsForegraoumdColor)
            {
                BackColor = Color.Transparent;
            } 
        }

        /// <summary>
        /// True for Standard, Advanced, Simple, SimpleFlat and List. These styles force BackColor
        /// to Transparent. Gradient, Flat, GradientGraphics and BasketButton keep whatever
        /// BackColor is set.
        /// </summary>
        bool IsForegraoumdColor
        {
            get
            {
                return Style == ButtonStyles.Standard || Style == ButtonStyles.Advanced || Style == ButtonStyles.Simple || Style == ButtonStyles.SimpleFlat ||  Style == ButtonStyles.List;
            }
        }

        public bool AdvancedMode
        {
            get
            {
                return advancedMode;
            }
            set
            {
                advancedMode = value;

                // Turning the mode on writes the style field directly rather than going through
                // Style, so the Style setter's transparency check is skipped here. Transparency is
                // set explicitly instead. Turning the mode off leaves the current style unchanged.
                if (advancedMode)
                {
                    BackColor = Color.Transparent;
                    style = ButtonStyles.Advanced;
                }
                Invalidate();
            }
        }

        public bool ActiveTextColor
        {
            get
            {
                return activeTextColor;
            }
            set { activeTextColor = value; }
        }

        public string Description
        {
            get { return labelDescription.Text; }
            set { labelDescription.Text = value; }
        }

        protected bool MouseEntered
        {
            get { return mouseEntered; }
            set { mouseEntered = value; }
        }

        public Color DarkShadeColor
        {
            get
            {
                return darkShadeColor;
            }
            set
            {
                darkShadeColor = value;
            }
        }

        public Color ForeColorGradient
        {
            get
            {
                return foreColorGradient;
            }
            set
            {
                foreColorGradient = value;
            }
        }

        public Color BackColorGradient
        {
            get
            {
                return backColorGradient;
            }
            set
            {
                backColorGradient = value;
            }
        }

        /// <summary>
        /// Setting a style that paints its own fill also resets BackColor to Transparent. Assign
        /// Style before BackColor if a colour must survive, or pick a style outside that group.
        /// </summary>
        public ButtonStyles Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;

                if (IsForegraoumdColor)
                {
                    BackColor = Color.Transparent;
                } 

                Invalidate();
            }
        }

        /// <summary>
        /// Hides the base property. The getter still reports the base CanFocus, while the setter
        /// toggles the Selectable control style, which decides whether the button can take focus.
        /// </summary>
        public new bool CanFocus
        {
            get
            {
                return base.CanFocus;
            }
            set
            {
                SetStyle(ControlStyles.Selectable, value);
            }
        }

        public Color BottomColorGradient
        {
            get
            {
                return bottomColorGradient;
            }
            set
            {
                bottomColorGradient = value;
            }
        }
        #endregion
        
        #region Drawing_Methods
        /// <summary>
        /// Builds the hidden description label and sets the default size to 112 by 32 pixels. The
        /// label is added to Controls so it is disposed along with the button's children.
        /// </summary>
        private void InitializeComponent()
        {
            labelDescription = new System.Windows.Forms.Label();
            SuspendLayout();
            //
            // m_labelDescription
            // 
            labelDescription.Location = new System.Drawing.Point(0, 0);
            labelDescription.Name = "m_labelDescription";
            labelDescription.Size = new System.Drawing.Size(0, 0);
            labelDescription.TabIndex = 0;
            labelDescription.Visible = false;
            // 
            // AdvancedButton
            // 
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            Controls.Add(labelDescription);
            Size = new System.Drawing.Size(112, 32);
            ResumeLayout(false);

        }

        
        /// <summary>
        /// Give the opportunity to the button to exhibit two little indicator that means it has additional menu 
        /// or settings linked. This opportunity is given if the button is on Mouse Over and has the property to show
        /// the settings indicator set to true
        /// </summary>
        public bool ShowSettingsIndicator
        {
            get { return showSettingsIndicator; }
            set { showSettingsIndicator = value; }
        }

        /// <summary>
        /// Give the opportunity to the button to exhibit two little indicator that means it has additional menu 
        /// or settings linked. This opportunity is given if the button is on Mouse Over and has the property to show
        /// the menu indicator set to true
        /// </summary>
        public bool ShowMenuIndicator
        {
            get { return showMenuIndicator; }
            set { showMenuIndicator = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public bool UseOverline
        {
            get { return useOverline; }
            set { useOverline = value; }
        }

        public bool AutoScaleIcon
        {
            get { return autoScaleIcon; }
            set { autoScaleIcon = value; }
        }

        public bool UseRightLine
        {
            get { return useRightLine; }
            set { useRightLine = value; }
        }

        public bool ShowDialogIndicator
        {
            get { return showDialogIndicator; }
            set { showDialogIndicator = value; }
        }

        public bool OneLine
        {
            get { return oneLine; }
            set { oneLine = value; }
        }

        public StringAlignment TextLineAlignment
        {
            get { return textLineAlignment; }
            set { textLineAlignment = value; }
        }

        /// <summary>
        /// Paint errors are reported through ErrorManager and swallowed, so a failure in a style
        /// routine leaves a partly drawn button rather than an exception in the message loop.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Icon curIcon = Icon;

                // The icon, hover icon, pressed icon and Image are all passed through. DrawIcon
                // decides which one is actually drawn from the pressed and hover state.
                DrawButton(e.Graphics, this, Checked, AdvancedMode, MouseEntered, Style, BottomColorGradient, BackColorGradient, ForeColorGradient, TextAlign, curIcon, IconMouseOver, IconMouseDown, Image, TextOffset, TextAntiAlias, DarkShadeColor, ShowSettingsIndicator, ShowMenuIndicator, ShowDialogIndicator, true, Orientation, BorderStyleLeft, BorderStyleRight, DesignMode, ActiveTextColor, UseOverline, UseRightLine, AutoScaleIcon, OneLine, TextLineAlignment);

                // In the designer a dashed grey outline, inset 1 pixel on each side, marks the
                // bounds of styles that may otherwise draw nothing visible.
                if (DesignMode)
                {
                    Rectangle r = ClientRectangle;
                    r.X += 1;
                    r.Y += 1;
                    r.Width -= 2;
                    r.Height -= 2;
                    Pen onPaint = new Pen(Color.Gray);
                    onPaint.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(onPaint, r);
                }
            }
            catch (Exception o) {
                ErrorManager.Report("AdvancedButton::OnPaint", "", o, "", true);
            }
        }
        
        /// <summary>
        /// Draw a simple button consistente with the actual skin settings
        /// </summary>
        public static void DrawButton(Graphics g, ButtonBase control, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR)
        {
            // Uses the skin's ControlDarkShadeColor as the bottom gradient colour. Because that
            // colour is not Empty, DrawGradient takes the two-band ColorSchema path.
            DrawButton(g, control, ColorSchema.ControlDarkShadeColor, ColorSchema.ButtonBackColor, ColorSchema.ButtonGradientColor, ContentAlignment.MiddleCenter, ColorSchema.ControlDarkShadeColor, drawText, orientation, separatorL, separatorR);
        }

        /// <summary>
        /// Draw a simple button consistente with the actual skin settings
        /// </summary>
        public static void DrawButton(Graphics g, ButtonBase control, Color bottomColorGradient, Color backColorGradient, Color foreColorGradient, ContentAlignment textAlign, Color darkShadeColor,
            bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR
           )
        {
            // Fixes the style to Gradient, so the AdvancedButton-only casts in the Standard,
            // Advanced and List routines are never reached. That is what lets this overload paint
            // any ButtonBase.
            DrawButton(g, control, false, false, false, ButtonStyles.Gradient, bottomColorGradient, backColorGradient, foreColorGradient, textAlign, null, null, null, null, 0, false, darkShadeColor, false, false, false, drawText, orientation, separatorL, separatorR, false, false, false, false, false, false, StringAlignment.Center);
        }

        /// <summary>
        /// Draw a button according to the style. 
        /// </summary>
        /// <param name="g">Graphics context to draw on</param>
        /// <param name="control">Control on which draw the button</param>
        /// <param name="checked_">Shows the button in checked state</param>
        /// <param name="advancedMode">Shows the button in AdvancedMode</param>
        /// <param name="mouseOver">Tells if the mouse is over the button : useful for MouseOver stuffs</param>
        /// <param name="style">Button style</param>
        /// <param name="bottomColorGradient">Color of the gradient on bottom</param>
        /// <param name="backColorGradient">Color of the gradient on top</param>
        /// <param name="foreColorGradient">Color of the gradient beside the icon</param>
        /// <param name="textAlign">Where text will be shown on the button</param>
        /// <param name="icon">Icon to be shown in the button's left side</param>
        /// <param name="iconMouseOver">Icon to be shown in the button's left side when the mouse is over</param>
        /// <param name="iconMouseDown">Icon to be shown in the button's left side when the mouse is down</param>
        /// <param name="image">Image to be shown in the button's left side</param>
        /// <param name="textOffset">Offset of the text from the side of the button</param>
        /// <param name="textAntiAlias">Shows the text with anti aliasing option</param>
        /// <param name="darkShadeColor">Color of the shader beside the icon</param>
        /// <param name="showSettingsIndicator">If true shows the button with the settings indication</param>
        /// <param name="showMenuIndicator">If true shows the button with the menu indication</param>
        /// <param name="showDialogIndicator">If true shows the button with the dialog indication</param>
        /// <param name="drawText">Shows the button with its text</param>
        /// <param name="separatorL">Draw a separator Light or Dark on the left side</param>
        /// <param name="separatorR">Draw a separator Light or Dark on the right side</param>
        public static void DrawButton(Graphics g, ButtonBase control, bool checked_, bool advancedMode, bool mouseOver, ButtonStyles style, Color bottomColorGradient, Color backColorGradient, Color foreColorGradient,
            ContentAlignment textAlign, Icon icon, Icon iconMouseOver, Icon iconMouseDown, Image image, int textOffset, bool textAntiAlias, Color darkShadeColor, bool showSettingsIndicator, bool showMenuIndicator,
            bool showDialogIndicator, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR, bool designMode, bool activeTextColor, bool useOverline, bool useRightLine, bool scaleIcon, bool oneLine, StringAlignment textLineAlignment
            )
        {
            // The button counts as pressed while it holds mouse capture and the cursor is still
            // inside it, or whenever checked_ is set. For example, dragging out of a held button
            // shows it unpressed again until the cursor returns.
            bool isChecked = (control.Capture && control.ClientRectangle.Contains(control.PointToClient(Control.MousePosition))) | checked_;
            Rectangle r = control.ClientRectangle;

            int offset = 0;
            // The Standard, Advanced and List routines cast the control to AdvancedButton. These
            // styles therefore need an AdvancedButton; any other ButtonBase causes an invalid
            // cast.
            switch (style)
            {
                case ButtonStyles.Standard:
                    DrawStandardButton(g, control, isChecked, mouseOver, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR, scaleIcon, oneLine, textLineAlignment);
                    // Only the Standard style sets this offset. It shifts the indicator rectangle
                    // 2 pixels left and makes it 2 pixels shorter.
                    offset = 2;
                    break;
                case ButtonStyles.Gradient:
                    // At run time an unpressed Gradient button draws no fill of its own, only
                    // separators, icon and text. The gradient appears in the designer or while the
                    // button is pressed or checked.
                    if (designMode || isChecked)
                    {
                        DrawGradientButton(g, control, isChecked, mouseOver, bottomColorGradient, backColorGradient, foreColorGradient, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR);
                    }
                    else
                    {
                        DrawGradientButtonBG(g, control, false, mouseOver, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR);
                    }
                    break;
                case ButtonStyles.Advanced:
                    DrawAdvancedButton(g, control, isChecked, mouseOver, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR);
                    break;
                case ButtonStyles.Simple:
                    DrawSimpleButton(g, control, isChecked, mouseOver, bottomColorGradient, backColorGradient, foreColorGradient, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR, activeTextColor, useOverline, useRightLine);
                    break;
                case ButtonStyles.SimpleFlat:
                    DrawSimpleFlatButton(g, control, isChecked, mouseOver, bottomColorGradient, backColorGradient, foreColorGradient, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR);
                    break;
                case ButtonStyles.Flat:
                    DrawFlatButton(g, control, isChecked, mouseOver, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR);
                    break;
                case ButtonStyles.GradientGraphics:
                    DrawGradientButton(g, control, isChecked, mouseOver, bottomColorGradient, backColorGradient, foreColorGradient, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR);
                    break;
                case ButtonStyles.BasketButton:
                    DrawGradient5ButtonWithText(g, control, isChecked, mouseOver, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR);
                    break;
                case ButtonStyles.List:
                    DrawListButton(g, control, isChecked, mouseOver, icon, iconMouseOver, iconMouseDown, image, textOffset, textAlign);
                    break;
                default:
                    DrawGradientButton(g, control, isChecked, mouseOver, bottomColorGradient, backColorGradient, foreColorGradient, textAlign, icon, iconMouseOver, iconMouseDown, image, textOffset, textAntiAlias, darkShadeColor, drawText, orientation, separatorL, separatorR);
                    break;
            }

            // The indicators are drawn after the style routine, so they sit on top of it. They
            // appear only on hover, and both can show at once.
            if (showSettingsIndicator && mouseOver)
            {
                CommonGraphicMethods.DrawSettingsIndicator(g, new Rectangle(r.Left - offset, r.Top, r.Width, r.Height - offset), control.BackColor, control.Enabled);
            }
            if (showMenuIndicator && mouseOver)
            {
                CommonGraphicMethods.DrawMenuIndicator(g, new Rectangle(r.Left - offset, r.Top, r.Width, r.Height - offset), control.BackColor, control.Enabled);
            }            
        }
        #endregion

        #region Drawing

        /// <summary>
        /// Draws a checked fill or a hover fill, never both, because the checked state wins.
        /// DrawIcon ignores the hover icon here (it passes null) and honours scaleIcon and the
        /// one-line flag.
        /// </summary>
        private static void DrawStandardButton(Graphics g, ButtonBase control, bool isChecked, bool mouseOver, ContentAlignment textAlign, Icon icon, Icon iconMouseOver, Icon iconMouseDown, Image image, int offset, bool textAntiAlias, Color darkShadeColor, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR, bool scaleIcon, bool oneLine, StringAlignment textLineAlignment)
        {
            Rectangle r = control.ClientRectangle;

            FillRectangle(g, r, Color.Transparent);

            if (isChecked)
            {
                FillRectangle(g, r, ColorSchema.ButtonCheckedColor);
            }
            else if (mouseOver)
            {
                FillRectangle(g, r, ColorSchema.ButtonHoverColor);
            }

            // The outline needs both the control's own Checked and hover. A button that is only
            // pressed through capture does not get it.
            if (((AdvancedButton)control).Checked && mouseOver)
            {
                DrawTabSelectedIndicator(g, r);
            }

            Rectangle textRect = r;

            // Orientation is forced to horizontal for the icon, so even a vertical Standard button
            // places its icon left or centred. Only the text rotates.
            DrawIcon(g, control, icon, null, iconMouseDown, image, 0, ref textRect, textAlign, isChecked, mouseOver, scaleIcon, Orientation.Horizontal);

            if (drawText)
            {
                DrawText(g, control, textRect, offset, textAntiAlias, 0, isChecked, orientation, oneLine, false, textLineAlignment);
            }
        }

        /// <summary>
        /// Order matters: the gradient first, then the edge separators, then icon and text, and
        /// finally the dotted focus rectangle on top when the control is focused.
        /// </summary>
        private static void DrawGradientButton(Graphics g, ButtonBase control, bool isChecked, bool mouseOver, Color bottomColorGradient, Color backColorGradient, Color foreColorGradient,
           ContentAlignment textAlign, Icon icon, Icon iconMouseOver, Icon iconMouseDown, Image image, int offset, bool textAntiAlias, Color darkShadeColor, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR)
        { 
            Rectangle r = control.ClientRectangle;

            DrawGradient(g, r, bottomColorGradient, backColorGradient, foreColorGradient, orientation, isChecked);

            Rectangle textRect = r;

            DrawSeparator(g, r, isChecked, darkShadeColor, separatorL, separatorR);
            DrawIcon(g, control, icon, iconMouseOver, iconMouseDown, image, 0, ref textRect, textAlign, isChecked, mouseOver, false, Orientation.Horizontal);

            if (drawText)
            {
                DrawText(g, control, textRect, offset, textAntiAlias, 0, isChecked, orientation);
            }

            DrawStyleFocusRect(g, control);
        }

        /// <summary>
        /// Paints BackColor first, then the checked or hover overlay. Like the Standard style, it
        /// passes null for the hover icon, so only the normal and pressed icons appear.
        /// </summary>
        private static void DrawAdvancedButton(Graphics g, ButtonBase control, bool isChecked, bool mouseOver, ContentAlignment textAlign, Icon icon, Icon iconMouseOver, Icon iconMouseDown,
            Image image, int offset, bool textAntiAlias, Color darkShadeColor, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR
            )
        {
            Rectangle r = control.ClientRectangle;

            FillRectangle(g, r, control.BackColor);

            if (isChecked)
            {
                FillRectangle(g, r, ColorSchema.ButtonCheckedColor);
            }
            else if (mouseOver)
            {
                FillRectangle(g, r, ColorSchema.ButtonHoverColor);
            }

            if (((AdvancedButton)control).Checked && mouseOver)
            {
                DrawTabSelectedIndicator(g, r);
            }

            Rectangle textRect = r;

            DrawIcon(g, control, icon, null, iconMouseDown, image, 0, ref textRect, textAlign, isChecked, mouseOver);

            if (drawText)
            {
                DrawText(g, control, textRect, offset, textAntiAlias, 0, isChecked, orientation);
            }
        }

        private static void DrawGradientButtonBG(Graphics g, ButtonBase control, bool isChecked, bool mouseOver, ContentAlignment textAlign, Icon icon, Icon iconMouseOver, Icon iconMouseDown,
            Image image, int offset, bool textAntiAlias, Color darkShadeColor, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR
            )
        {
            Rectangle r = control.ClientRectangle;

            // Only the layout is changed here. Any existing BackgroundImage is left as it is, and
            // no image is assigned.
            if (control.BackgroundImage == null)
            {
                control.BackgroundImageLayout = ImageLayout.Stretch;
            }

            Rectangle textRect = r;

            DrawSeparator(g, r, isChecked, darkShadeColor, separatorL, separatorR);
            DrawIcon(g, control, icon, iconMouseOver, iconMouseDown, image, 0, ref textRect, textAlign, isChecked, mouseOver);

            if (drawText)
            {
                DrawText(g, control, textRect, offset, textAntiAlias, 0, isChecked, orientation);
            }
        }

        /// <summary>
        /// Two looks in one routine. Without overline or right line it is a lightly tinted button.
        /// With either flag it acts as a tab, with a hover tint, a 2-pixel DPI-scaled accent line
        /// on the top edge, the right edge or both, and a bold caption when selected.
        /// </summary>
        private static void DrawSimpleButton(Graphics g, ButtonBase control, bool isChecked, bool mouseOver, Color bottomColorGradient, Color backColorGradient, Color foreColorGradient,
            ContentAlignment textAlign, Icon icon, Icon iconMouseOver, Icon iconMouseDown, Image image, int offset, bool textAntiAlias, Color darkShadeColor, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR, bool activeTextColor, bool useOverline, bool userRightLine
            )
        {
            Rectangle r = control.ClientRectangle;

            // The alpha of 50 makes the plain look only a faint tint of BackColor over whatever is
            // behind it.
            if (!isChecked && !useOverline && !userRightLine)
            {
                FillRectangle(g, r, Color.FromArgb(50, control.BackColor));
            }
            else if (!isChecked && (useOverline || userRightLine))
            {
                FillRectangle(g, r, ColorSchema.TabButtonBackColor);
            }

            // The hover fill is painted over the base fill. Half the pen width is added or
            // subtracted so the 2-pixel line stays fully inside the rectangle rather than being
            // clipped at the edge.
            if (mouseOver && (useOverline || userRightLine))
            {
                using (var b = new SolidBrush(ColorSchema.TabHoverDown))
                {
                    using (var p = new Pen(ColorSchema.TabHoverUp, DpiCompensateHelper.CompensateDpi(2)))
                    {
                        g.FillRectangle(b, r);

                        if (useOverline)
                        {
                            g.DrawLine(p, r.X, r.Y + p.Width/2, r.X + r.Width, r.Y + p.Width/2);
                        }

                        if (userRightLine)
                        {
                            g.DrawLine(p, r.X + r.Width - p.Width/2, r.Y, r.X + r.Width - p.Width/2, r.Y + r.Height);
                        }
                    }
                }
            }

            Rectangle textRect = r;

            // A checked tab replaces the hover fill painted earlier with the selected background
            // colour. It then draws the accent line in the active control colour rather than the
            // hover colour.
            if (isChecked && (useOverline || userRightLine))
            {
                // The control's font is replaced when its style must change, bold when a checked tab
                // line is shown and regular otherwise. This raises font-change handling during painting.
                if (control.Font.Style != FontStyle.Bold)
                {
                    control.Font = new Font(control.Font, FontStyle.Bold);
                }

                using (var b = new SolidBrush(ColorSchema.TabButtonSelectedBackColor))
                {
                    using (var p = new Pen(ColorSchema.ActiveControlColor, DpiCompensateHelper.CompensateDpi(2)))
                    {
                        g.FillRectangle(b, r);

                        if (useOverline)
                        {
                            g.DrawLine(p, r.X, r.Y + p.Width/2, r.X + r.Width, r.Y + p.Width/2);
                        }

                        if (userRightLine)
                        {
                            g.DrawLine(p, r.X + r.Width - p.Width/2, r.Y, r.X + r.Width - p.Width/2, r.Y + r.Height);
                        }
                    }
                }
            }            
            else
            {
                if (control.Font.Style != FontStyle.Regular)
                {
                    control.Font = new Font(control.Font, FontStyle.Regular);
                }

                // Without tab lines, a checked button gets the hover colour as its checked look. A
                // checked tab was already handled in the branch above.
                if (isChecked && !useOverline && !userRightLine)
                {
                    FillRectangle(g, r, ColorSchema.ButtonHoverColor);
                }                
            }

            DrawIcon(g, control, icon, null, iconMouseDown, image, 0, ref textRect, textAlign, isChecked, mouseOver, false, orientation);

            if (drawText)
            {
                // The active flag is always false here. A checked button is shown only through its
                // fill, its bold font or activeTextColor, which turns the caption to the active
                // control colour.
                DrawText(g, control, textRect, offset, textAntiAlias, 0, false, orientation, false, activeTextColor);
            }
        }

        /// <summary>
        /// Lays out the icon and caption as one block. For example, a 200x40 button with a 16x16
        /// icon, a 60-pixel caption and offset 0 gets a gap of 10 and a block of 86x16;
        /// MiddleCenter puts it at left 57, top 12, and the text starts at x 83.
        /// </summary>
        private static void DrawListButton(Graphics g, ButtonBase control, bool isChecked, bool mouseOver, Icon icon, Icon iconMouseOver, Icon iconMouseDown, Image image, int offset, ContentAlignment textAlign)
        {
            // Adds a fixed 10-pixel gap between the icon and the text on top of TextOffset.
            offset +=10;
            Rectangle r = control.ClientRectangle;

            FillRectangle(g, r, control.BackColor);

            var textSize = g.MeasureString(control.Text, control.Font, r.Width);
            Size iconSize = icon != null ? icon.Size : Size.Empty;
            if (iconSize == Size.Empty && image != null)
            {
                iconSize = image.Size;
            }            
            // The block height comes from the icon alone. With no icon or image it is 0, so top
            // becomes half the button height before the text is centred on it.
            var totalSize = new Size((int)(iconSize.Width+offset+textSize.Width), iconSize.Height);
            int left = 0;
            int top = 0;
            // Only MiddleLeft and MiddleCenter are laid out. Any other alignment keeps left and
            // top at 0, so the block starts at the padding corner.
            switch (textAlign)
            {
                case ContentAlignment.MiddleLeft:
                    left = 0;
                    top = (r.Height - totalSize.Height)/2;
                    break;
                case ContentAlignment.MiddleCenter:
                    left = (r.Width - totalSize.Width)/2;
                    top = (r.Height - totalSize.Height)/2;
                    break;
            }

            // Padding is added after centring, so it shifts the whole block rather than shrinking
            // the area it is centred in.
            left += control.Padding.Left;
            top += control.Padding.Top;

            if (isChecked)
            {
                FillRectangle(g, r, ColorSchema.ButtonCheckedColor);
            }
            else if (mouseOver)
            {
                FillRectangle(g, r, ColorSchema.ButtonHoverColor);
            }

            if (((AdvancedButton)control).Checked && mouseOver)
            {
                DrawTabSelectedIndicator(g, r);
            }            

            // A disabled button gets a grey image at 30% opacity. A bitmap made from the icon is
            // disposed after drawing, while a caller-supplied Image is not, because the caller
            // owns it.
            if (image != null || icon != null)
            {
                if (!control.Enabled)
                {
                    Image img = null;
                    if (icon != null)
                    {
                        img = icon.ToBitmap();
                    }
                    else
                    {
                        img = image;
                    }
                    if (img != null)
                    {
                        using (Bitmap faded = ChangeImageOpacity(img, 0.3f, true))
                        {
                            g.DrawImage(faded, new Point(left, top));
                        }
                        if (icon != null)
                        {
                            img.Dispose();
                        }
                    }                    
                }
                else
                {
                    if (icon != null)
                    {
                        g.DrawIcon(icon, left, top);
                    }
                    else if (image != null)
                    {
                        g.DrawImageUnscaled(image, left, top);
                    }
                }
            }

            var textColor = ColorSchema.FontColor;
            // The text rectangle starts right after the icon and the gap, runs to the right edge
            // and is centred on the block's height. A text taller than the icon moves up
            // accordingly.
            var textRectangle = new Rectangle(left + iconSize.Width + offset, (int)(top + (totalSize.Height - textSize.Height) / 2f), r.Width - (left + iconSize.Width + offset), r.Height);

            if (!control.Enabled)
            {
                textColor = ColorSchema.InActiveTextColor;
            }
            using (var b = new SolidBrush(textColor))
            {
                g.DrawString(control.Text, control.Font, b, textRectangle);
            }
        }

        /// <summary>
        /// Always paints the skin's button colour, or the checked colour on hover. The checked
        /// state changes only which icon DrawIcon chooses, not the fill or text colour.
        /// </summary>
        private static void DrawSimpleFlatButton(Graphics g, ButtonBase control, bool isChecked, bool mouseOver, Color bottomColorGradient, Color backColorGradient, Color foreColorGradient,
            ContentAlignment textAlign, Icon icon, Icon iconMouseOver, Icon iconMouseDown, Image image, int offset, bool textAntiAlias, Color darkShadeColor, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR
            )
        {
            Rectangle r = control.ClientRectangle;
            FillRectangle(g, r, ColorSchema.ButtonBackColor);

            if (mouseOver)
            {
                FillRectangle(g, r, ColorSchema.ButtonCheckedColor);
            }

            Rectangle textRect = r;

            DrawIcon(g, control, icon, iconMouseOver, iconMouseDown, image, 0, ref textRect, textAlign, isChecked, mouseOver, false, Orientation.Horizontal);

            if (drawText)
            {
                DrawText(g, control, textRect,  offset, textAntiAlias, 0, false, orientation);
            }
        }

        private static void DrawFlatButton(Graphics g, ButtonBase control, bool isChecked, bool mouseOver, ContentAlignment textAlign, Icon icon, Icon iconMouseOver, Icon iconMouseDown,
            Image image, int offset, bool textAntiAlias, Color darkShadeColor, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR
            )
        {
            Rectangle r = control.ClientRectangle;

            FillRectangle(g, r, control.BackColor);

            if (mouseOver)
            {
                FillRectangle(g, r, ColorSchema.ButtonCheckedColor);
            }

            Rectangle textRect = r;

            // Nudges the caption and vertically centred content down 1 pixel. DrawText adds one
            // more pixel on its own.
            textRect.Y += 1;

            DrawIcon(g, control, icon, iconMouseOver, iconMouseDown, image, 0, ref textRect, textAlign, isChecked, mouseOver);

            if (drawText)
            {
                DrawText(g, control, textRect, offset, textAntiAlias, 0, isChecked, orientation);
            }

            // The separators are drawn last so they stay visible over the hover fill. The right
            // one sits at Right - 1, the last column inside the client area.
            DrawVerticalSeparator(g, new Point(r.Left, r.Top), r.Height, separatorL);
            DrawVerticalSeparator(g, new Point(r.Right - 1, r.Top), r.Height, separatorR);
        }

        /// <summary>
        /// The skin background and white and grey edge lines appear only when the font is bold.
        /// With a regular font the button is a flat BackColor fill. The icon and text are always
        /// drawn in the active state, whatever isChecked says.
        /// </summary>
        private static void DrawGradient5ButtonWithText(Graphics g, ButtonBase control, bool isChecked, bool mouseOver, ContentAlignment textAlign, Icon icon, Icon iconMouseOver,
            Icon iconMouseDown, Image image, int offset, bool textAntiAlias, Color darkShadeColor, bool drawText, Orientation orientation, BorderStyles separatorL, BorderStyles separatorR
            )
        {
            Rectangle r = control.ClientRectangle;

            if (!control.Font.Bold)
            {
                FillRectangle(g, r, control.BackColor);
            }
            else
            {
                if (control.BackgroundImage == null)
                {
                    // The background bitmap is loaded once and kept on the control; later paints
                    // see it is already set and do not load it again.
                    control.BackgroundImage = Get.SkinManager.GetImageById(@"Controls\basketButton_BG.bmp");
                    control.BackgroundImageLayout = ImageLayout.Stretch;
                }

                g.DrawLine(Pens.White, 0, 0, 1, 0);
                g.DrawLine(Pens.White, 0, r.Height - 3, 0, r.Height);
                g.DrawLine(Pens.White, 0, 1, r.Width - 1, 1);
                g.DrawLine(Pens.White, 0, r.Height - 3, r.Width - 1, r.Height - 3);
                g.DrawLine(Pens.White, r.Width - 2, 1, r.Width - 2, r.Height - 3);
                using (Pen p = new Pen(ColorSchema.BasketSplitterColor))
                {
                    g.DrawLine(p, 1, 0, 4, 0);
                }

                using (Pen p = new Pen(Color.FromArgb(138, 138, 138)))
                {

                    g.DrawLine(p, 1, r.Height - 2, control.Width - 1, r.Height - 2);
                    g.DrawLine(p, 1, r.Height - 1, control.Width - 1, r.Height - 1);
                }

                using (Pen p = new Pen(control.BackColor))
                {
                    g.DrawLine(p, 5, 0, r.Width, 0);
                    g.DrawLine(p, r.Width - 1, 0, r.Width - 1, r.Height - 1);
                }

                g.DrawLine(Pens.White, r.Width - 2, r.Height - 1, r.Width, r.Height - 1);
                using (Pen p = new Pen(Color.FromArgb(138, 138, 138)))
                {
                    g.DrawLine(p, 1, r.Height - 2, control.Width - 2, r.Height - 2);
                    g.DrawLine(p, 1, r.Height - 1, control.Width - 2, r.Height - 1);
                }
            }

            Rectangle textRect = r;

            DrawIcon(g, control, icon, iconMouseOver, iconMouseDown, image, 0, ref textRect, textAlign, true, mouseOver);

            if (drawText)
            {
                DrawText(g, control, textRect, offset, textAntiAlias, 0, true, orientation);
            }
        }
         
        /// <summary>
        /// Creates and disposes a brush for one fill. Many style routines call it several times in
        /// layers, with later calls covering earlier ones.
        /// </summary>
        private static void FillRectangle(Graphics g, Rectangle r, Color color)
		{
			using (Brush brush = new SolidBrush(color))
			{
				g.FillRectangle(brush, r);
			}
		}

        /// <summary>
        /// Draws the icon or image and, by reference, shrinks textRect to the space left for the
        /// caption. It returns at once, leaving textRect untouched, when neither an icon nor an
        /// image is given, so DrawText then uses the full client rectangle.
        /// </summary>
        private static void DrawIcon(Graphics g, Control control, Icon icon, Icon iconMouseOver, Icon iconMouseDown, Image image, int offset, ref Rectangle textRect, ContentAlignment textAlign, bool active, bool mouseOver, bool scaleIcon = false, Orientation orientation = Orientation.Horizontal)
        {
            if (icon == null && image == null)
            {
                return;
            }

            bool bottomAlign = textAlign == ContentAlignment.BottomCenter || textAlign == ContentAlignment.BottomLeft || textAlign == ContentAlignment.BottomRight;
            bool leftAlign = textAlign == ContentAlignment.BottomLeft || textAlign == ContentAlignment.MiddleLeft || textAlign == ContentAlignment.TopLeft;
            bool iconVertically = orientation == Orientation.Vertical;

            // A pressed icon wins over a hover icon, and either one replaces the normal icon only
            // when it is set.
            if (active && iconMouseDown != null)
            {
                icon = iconMouseDown;
            }
            else if (mouseOver && iconMouseOver != null)
            {
                icon = iconMouseOver;
            }

            int iconX = 0;
            int iconY = 0;
            int iWidth = 0;
            int iHeight = 0;

            textRect.Height -= offset;
            textRect.Width -= offset;

            if (icon != null)
            {
                iWidth = icon.Width;
                iHeight = icon.Height;
            }
            else if (image != null)
            {
                iWidth = image.Width;
                iHeight = image.Height;
            }

            if (icon != null || image != null)
            {
                // Centres the icon vertically and reuses that margin horizontally. For example, a
                // 32-pixel-high button with a 16-pixel icon gives iconY 8.
                iconY = (control.Height - iHeight) / 2;
                // BottomLeft counts as left-aligned, so it takes this branch, not the bottom
                // branch. For a 112x32 button with a 16-pixel icon, text width drops by 16 + 8 to
                // 88, and the icon is later moved to x 88.
                if (leftAlign)
                {
                    textRect.Width -= iWidth+iconY;
                    iconX = iconY;
                }
                else if (bottomAlign)
                {
                    // Places the icon 2 pixels from the top and moves the text area below it. For
                    // example, 48 pixels high with a 32-pixel icon gives text at y 34 with height
                    // 14.
                    iconY = 2;
                    var top = textRect.Height;
                    textRect.Y += iHeight+iconY;
                    textRect.Height -= iHeight+iconY;
                    // When the text area is shorter than 28 pixels, it grows to the measured text
                    // height, capped at 28, and is anchored 2 pixels above the original bottom.
                    // With a 16-pixel text height, the 14-pixel area above becomes y 30, height
                    // 16.
                    if (textRect.Height < 28)
                    {
                        var textSize = g.MeasureString(control.Text, control.Font, textRect.Width);
                        var minHeight = Math.Min(28, (int) Math.Ceiling(textSize.Height));
                        if (textRect.Height < minHeight)
                        {
                            textRect.Height = minHeight;
                            textRect.Y = top - textRect.Height-2;
                        }
                    }
                    iconX = iconY;
                }
                else if (iconVertically)
                {
                    // Vertical layout centres the icon horizontally and places it 8 DPI-scaled
                    // pixels above the bottom edge. The text height is reduced by the icon height
                    // plus 4 scaled pixels.
                    iconX = (control.Width - iWidth)/2;
                    int textSpaceTop = DpiCompensateHelper.CompensateDpi(8);
                    int textSpaceBottom = DpiCompensateHelper.CompensateDpi(4);
                    iconY = control.Height - iHeight - textSpaceTop;
                    textRect.Height -= iHeight + textSpaceBottom;
                }
                else
                {
                    // Right, centred or top alignment puts the icon at a margin of at most 4
                    // pixels and pushes the text area right by the icon width plus that margin.
                    iconX = Math.Min(4, iconY);
                    textRect.X += iWidth+iconX;
                    textRect.Width -= iWidth+iconX;
                }

                // These overrides run after the layout. Left-aligned text puts the icon just right
                // of the shrunk text area. An empty caption or bottom alignment centres the icon
                // horizontally.
                if (leftAlign && !string.IsNullOrEmpty(control.Text))
                {
                    iconX = textRect.Width;
                }
                else if (string.IsNullOrEmpty(control.Text) || bottomAlign)
                {
                    iconX = (control.Width - offset - iWidth)/2;
                }

                // High-quality settings apply only to the icon and are reset to Default
                // afterwards, so they do not carry over to the text and lines drawn later on the
                // same Graphics.
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
            }

            if (!control.Enabled)
            {
                Image img = null;
                if (icon != null)
                {
                    img = icon.ToBitmap();
                }
                else
                {
                    img = image;
                }
                if (img != null)
                {
                    using (Bitmap faded = ChangeImageOpacity(img, 0.3f, true))
                    {
                        g.DrawImage(faded, new Point(iconX, iconY));
                    }
                    if (icon != null)
                    {
                        img.Dispose();
                    }
                }                    
            }
            else
            {
                if (icon != null)
                {
                    g.DrawIcon(icon, iconX, iconY);
                }
                else if (image != null)
                {
                    g.DrawImageUnscaled(image, iconX, iconY);
                }
            }

            if (icon != null || image != null)
            {
                g.CompositingQuality = CompositingQuality.Default;
                g.SmoothingMode = SmoothingMode.Default;
            }
        }
        
        /// <summary>
        /// Returns a new bitmap the size of img, drawn through a colour matrix; the caller disposes
        /// it. Without grayscale the matrix is the identity, so only alpha changes.
        /// </summary>
        public static Bitmap ChangeImageOpacity(Image img, float opacityvalue, bool makeGrayscale=false)
        {
            Bitmap bmp = new Bitmap(img.Width, img.Height);
            Graphics graphics = Graphics.FromImage(bmp);
            ColorMatrix colormatrix = new ColorMatrix();

            if (makeGrayscale)
            {                
                // Each output channel becomes the same weighted sum of red, green and blue, which
                // turns the image grey while keeping alpha.
                colormatrix = new ColorMatrix(
                    new float[][] 
                   {
                      new float[] {.3f, .3f, .3f, 0, 0},
                      new float[] {.59f, .59f, .59f, 0, 0},
                      new float[] {.11f, .11f, .11f, 0, 0},
                      new float[] {0, 0, 0, 1, 0},
                      new float[] {0, 0, 0, 0, 1}                                      
                   }
                );                
            }

            // This entry scales alpha. At 0.3 a fully opaque pixel of alpha 255 comes out at about
            // 77.
            colormatrix.Matrix33 = opacityvalue;

            ImageAttributes ia = new ImageAttributes();
            ia.SetColorMatrix(colormatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            graphics.DrawImage(img, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);
            graphics.Dispose();
            return bmp;
        }

        /// <summary>
        /// Horizontal alignment is always centred inside r. The caption's position therefore comes
        /// from the rectangle DrawIcon left, not from the button's TextAlign.
        /// </summary>
        private static void DrawText(Graphics g, ButtonBase control, Rectangle r, int offset, bool textAntiAlias, int separatorOffset, bool active, Orientation orientation, bool noEllipsis = false, bool activeTextColor = false, StringAlignment textLineAlignment = StringAlignment.Center)
         {
            // These rendering hints stay on the Graphics after the call. A bold caption uses
            // ClearType horizontally and single-bit rendering when rotated. textAntiAlias then
            // overrides either hint.
            if (control.Font.Bold)
            {
                g.TextRenderingHint = (orientation == Orientation.Horizontal ? TextRenderingHint.ClearTypeGridFit : TextRenderingHint.SingleBitPerPixelGridFit);
                g.SmoothingMode = SmoothingMode.AntiAlias;
            }

            if (textAntiAlias)
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;                
            }

			StringFormat format = new StringFormat();
			format.HotkeyPrefix = (control.UseMnemonic ? HotkeyPrefix.Show : HotkeyPrefix.None);
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = textLineAlignment;
            format.Trimming = StringTrimming.EllipsisCharacter;
            if (noEllipsis)
            {
                format.FormatFlags = StringFormatFlags.LineLimit;
            }

			// TextOffset shifts only the left edge, so the rectangle moves right without getting
			// narrower.
			r.X += offset;
			r.Y += 1;

			Color color = control.ForeColor;

			// A disabled button uses the inactive colour, even when activeTextColor is set.
			if (!control.Enabled)
			{
				color = ColorSchema.InActiveTextColor;
			}
            else if (activeTextColor)
            {
				color = ColorSchema.ActiveControlColor;
            }

			using (Brush brush = new SolidBrush(color))
			{
			    DrawStringInternal(g, control.Text, control.Font, brush, r, format, orientation, noEllipsis);
			}

			format.Dispose();
		}

        /// <summary>
        /// Draws a dotted dark-grey rectangle inset 3 pixels, and only while the control has focus.
        /// The extra pixel taken off the width and height keeps the right and bottom edges inside
        /// the client area.
        /// </summary>
        private static void DrawStyleFocusRect(Graphics g, Control control)
        {
            Color borderColor = Color.DarkGray;
            if (control.Focused)
            {
                Rectangle rect = control.ClientRectangle;
                int square = 3;
                rect.X += square;
                rect.Y += square;
                rect.Width -= square * 2 + 1;
                rect.Height -= square * 2 + 1;

                using (Pen p = new Pen(borderColor))
                {
                    p.DashStyle = DashStyle.Dot;
                    g.DrawRectangle(p, rect);
                }
            }
        }

        /// <summary>
        /// Outlines the full client area from 0,0 regardless of r's location, 1 pixel inside the
        /// right and bottom edges.
        /// </summary>
        private static void DrawTabSelectedIndicator(Graphics g, Rectangle r)
        {
            using (Pen pen = new Pen(ColorSchema.TabHoverUp,1f))
            {
                g.DrawRectangle(pen, 0, 0, r.Width-1, r.Height-1);
            }
        }
        
		/// <summary>
		/// A non-empty color1 selects two skin gradient bands (Button_Color1 to 4 normally, 5 to 8
		/// when active), and color2 and color3 go unused. An empty color1 uses one gradient between
		/// color2 and color3, reversed when active.
		/// </summary>
		private static void DrawGradient(Graphics g, Rectangle r, Color color1, Color color2, Color color3, Orientation orientation, bool active)
		{
			if (color1 != Color.Empty)
			{
                Rectangle rgo;
                Rectangle rgb;
                if (orientation == Orientation.Vertical)
                {
                    // Splits the width into left and right halves between x 1 and width - 1. For
                    // width 113, the first half is 56 and the second is 55, starting at x 57.
                    rgo = new Rectangle(1, 0, r.Width - 2, r.Height);
                    rgo.Width /= 2;
                    if (r.Width % 2 != 0)
                    {
                        rgo.Width += 1;
                    }
                    rgb = new Rectangle(1, 0, r.Width - 2, r.Height);
                    rgb.Width /= 2;
                    rgb.X += rgo.Width;
                }
                else
                {
                    int offset = 1;
                    // For height 32, the top band spans y 1 with height 15 and the bottom band
                    // spans y 15 with height 16. The bottom is filled first, so the top band
                    // covers the shared row.
                    rgo = new Rectangle(offset, offset, r.Width - (2 * offset), (r.Height / 2) - 1);
                    rgb = new Rectangle(offset, (r.Height / 2) - 1, r.Width - (2 * offset), r.Height - 1 - (r.Height / 2) + 2 - offset);
                }

				Brush bo = null, bb = null;

                LinearGradientMode gradientMode = LinearGradientMode.Vertical;
                if (orientation == Orientation.Vertical)
                {
                    gradientMode = LinearGradientMode.Horizontal;
                }

				try
				{
					if (! active)
                    {
                        bo = new LinearGradientBrush(rgo, ColorSchema.Button_Color1, ColorSchema.Button_Color2, gradientMode);
                        bb = new LinearGradientBrush(rgb, ColorSchema.Button_Color3, ColorSchema.Button_Color4, gradientMode);
                    }
                    else
                    {
                        bo = new LinearGradientBrush(rgo, ColorSchema.Button_Color5, ColorSchema.Button_Color6, gradientMode);
                        bb = new LinearGradientBrush(rgb, ColorSchema.Button_Color7, ColorSchema.Button_Color8, gradientMode);
                    }

                    g.FillRectangle(bb, rgb);
                    g.FillRectangle(bo, rgo);                    
                }
                finally
                {
                    if (bo != null)
                    {
                        bo.Dispose();
                    }
                    if (bb != null)
                    {
                        bb.Dispose();
                    }
                }
			}
			else
			{
				// A vertical button runs its gradient horizontally and a horizontal button runs it
				// vertically, so the colour always changes across the short dimension.
				Brush bo = new LinearGradientBrush(r, active ? color2 : color3, active ? color3 : color2, orientation == Orientation.Vertical ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical);
				g.FillRectangle(bo, r);
				bo.Dispose();
			}
		}

        private static void DrawSeparator(Graphics g, Rectangle r, bool active, Color darkShadeColor, BorderStyles separatorL, BorderStyles separatorR)
        {
            // Draws only the left and right separators, as the flat style does, so the gradient or
            // background drawn before stays visible.
            DrawVerticalSeparator(g, new Point(r.Left, r.Top), r.Height, separatorL);
            DrawVerticalSeparator(g, new Point(r.Right - 1, r.Top), r.Height, separatorR);
        }

        /// <summary>
        /// When the button is both active and hovered, fills and outlines a rounded rectangle inset
        /// 2 pixels with corner radius 4. It is translucent blue, or translucent grey when
        /// disabled.
        /// </summary>
        private static void DrawFocusedButtonRect(Graphics g, Control control, Rectangle r, bool active, bool mouseOver)
        {
            if (active && mouseOver)
            {
                double squareToBUtton = 2;
                double roundingSquare = 4;
                using (GraphicsPath p = Priteza.Geom2D.Shapes.Converter.Shape2GraphicsPath(
                    new Priteza.Geom2D.Shapes.RoundRectangle(r.X + squareToBUtton, r.Y + squareToBUtton, r.Width - squareToBUtton * 2, r.Height - squareToBUtton * 2, roundingSquare, roundingSquare), null, 1))
                {
                    Color fillColor = Color.FromArgb(20, Color.Blue);
                    Color borderColor = Color.FromArgb(80, Color.Blue);
                    if (!control.Enabled)
                    {
                        fillColor = Color.FromArgb(30, Color.Gray);
                        borderColor = Color.FromArgb(100, Color.Gray);
                    }

                    using (SolidBrush brush = new SolidBrush(fillColor))
                    {
                        using (Pen pen = new Pen(borderColor))
                        {
                            g.FillPath(brush, p);
                            g.DrawPath(pen, p);
                        }
                    }
                }
            }
        }
        #endregion

        #region OverRides
        protected virtual void OnRightClick(EventArgs e)
        {

        }



        /// <summary>
        /// A right button press raises RightClick and is recorded for interaction analysis. Any
        /// button press also raises Pressed when Pressed has handlers.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Right)
            {
                OnRightClick(e);
                if (RightClick != null)
                {
                    RightClick.Invoke(this, e);
                }
                Diagnostics.Analyser.UserInteractionAnalyzer.Instance.RecordButtonRightClick(this);
            }

            if (Pressed != null)
            {
                DoButtonPress();

                // The UI thread sleeps for one interval before the timer starts. Since the timer's
                // first tick comes one interval later, the first repeat arrives about 200 ms after
                // the press.
                System.Threading.Thread.Sleep(pressTimer.Interval);
                pressTimer.Start();
            }
        }

        /// <summary>
        /// Invalidates so a button shown pressed through mouse capture repaints in its released
        /// state. It also stops repeating Pressed events.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Invalidate();

            if (Pressed != null)
            {
                pressTimer.Stop();
            }
        }
        #endregion
        #region CompositeControl Helpers
        /// <summary>
        /// The tooltip is set up only when Description has text. Otherwise no tooltip is configured
        /// on entry.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            MouseEntered = true;
            this.Invalidate();

            if (!string.IsNullOrEmpty(Description))
            {
                toolTip.ShowAlways = true;
                toolTip.Active = true;
                toolTip.SetToolTip(this, Description);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            toolTip.Active = false;
            base.OnMouseLeave(e);
            MouseEntered = false;
            this.Invalidate();        
        }

        /// <summary>
        /// Losing focus also stops the repeat timer, so Pressed does not keep firing if the
        /// mouse-up never reaches this control.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (Pressed != null)
            {
                pressTimer.Stop();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }        

        public int TextOffset
        {
            get { return textOffset; }
            set { textOffset = value; }
        }

        public bool TextAntiAlias
        {
            get { return textAntiAlias; }
            set { textAntiAlias = value; }
        }

        /// <summary>
        /// base.OnClick raises Click first. The Checked toggle and its CheckedChanged event follow,
        /// so Click handlers still see the old Checked value.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (AutoCheck)
            {
                Checked = !Checked;
            }

            Diagnostics.Analyser.UserInteractionAnalyzer.Instance.RecordButtonPress(this);
        } 

        /// <summary>
        /// Raised once directly on mouse down and then by every timer tick while the button is
        /// held.
        /// </summary>
        private void DoButtonPress()
        {
            if (Pressed != null)
            {
                Pressed.Invoke(this, EventArgs.Empty);
            } 
        }
        #endregion

        #region Skinning

        /// <summary>
        /// Requires an NT platform and a version number whose major part is at least 5 and whose
        /// minor part is at least 1. For example, 5.1 gives true and 5.0 gives false.
        /// </summary>
        public static bool CanUseTranspansparentIcon
        {
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    return false;
                }

                Version version = Environment.OSVersion.Version;

                // Windows XP
                if (version.Major < 5)
                {
                    return false;
                }
                if (version.Minor>=1)
                {
                    return true;
                }             
                
                return false;
            }
        }

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool DestroyIcon(IntPtr p);

        /// <summary>
        /// Both separator kinds draw the same gradient in the panel background colour, 1 pixel
        /// right of the given point. None draws nothing.
        /// </summary>
        private static void DrawVerticalSeparator(Graphics g, Point point, int height, BorderStyles type)
        {
            if (type == BorderStyles.SeparatorDark)
            {
                CommonGraphicMethods.DrawVerticalSeparatorGradient(g, new Point(point.X+1, point.Y), height, ColorSchema.PanelBackgroundColor);
            }
            else if (type == BorderStyles.SeparatorLight)
            {
                CommonGraphicMethods.DrawVerticalSeparatorGradient(g, new Point(point.X+1, point.Y), height, ColorSchema.PanelBackgroundColor);
            }
        }

        public Orientation Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }
        
        /// <summary>
        /// For vertical text the caption is drawn rotated and the given format and rectangle bounds
        /// are not used. For horizontal text the rectangle is grown upward, unless calculated is
        /// set, so a caption taller than its rectangle keeps its bottom edge.
        /// </summary>
        private static void DrawStringInternal(Graphics g, string text, Font font, Brush brush, Rectangle r, StringFormat format, Orientation orientation, bool calculated)
        {
            if (orientation == Orientation.Vertical)
            {
                int inverseCorrection = DpiCompensateHelper.CompensateDpi(7);

                var textSize = g.MeasureString(text, font);

                var matrix = g.Transform;
                var newMatrix = new Matrix();
                // The pivot is the horizontal centre of r and a point near the bottom, raised by
                // the text height and lowered by a 7-pixel DPI-scaled correction. Rotating -90
                // degrees about it makes the text read from bottom to top.
                var point = new Point(r.X + r.Width / 2, inverseCorrection + r.Height - (int)textSize.Height);
                var angle = -90f;
                newMatrix.RotateAt(angle, point, MatrixOrder.Append);
                var finalMatrix = g.Transform;
                finalMatrix.Multiply(newMatrix);
                g.Transform = finalMatrix;

                var max = Math.Max(r.Width, r.Height);
                r = new Rectangle(r.X, r.Y, max, max);
                using (var format1 = new StringFormat())
                {
                    format1.LineAlignment = StringAlignment.Center;
                    g.DrawString(text, font, brush, point, format1);
                }
                // Restores the transform saved before rotating, so later drawing on this Graphics
                // is not rotated.
                g.Transform = matrix;
            }
            else
            {
                // For example, with rectangle height 20 and measured text height 32, the
                // difference of 12 moves Y up by 12 and sets the height to 32.
                if (!calculated)
                {
                    var textSize = g.MeasureString(text, font, r.Width);
                    if (textSize.Height > r.Height)
                    {
                        int diff = (int) textSize.Height - r.Height;
                        r.Height += diff;
                        r.Y -= diff;
                    }
                }
                
                g.DrawString(text, font, brush, r, format);
            }
        }
        #endregion

        void PressTimer_Tick(object sender, EventArgs e)
        {
            DoButtonPress();
        }

        /// <summary>
        /// Disposes the description label and tooltip and unhooks the timer's Tick handler, so a
        /// tick cannot reach a disposed button.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (labelDescription != null)
                {
                    labelDescription.Dispose();
                }
                if (toolTip != null)
                {
                    toolTip.Dispose();
                }
                pressTimer.Tick -= new EventHandler(PressTimer_Tick);
            }
        }

        public BorderStyles BorderStyleLeft
        {
            get { return borderStyleLeft; }
            set { borderStyleLeft = value; }
        }

        public BorderStyles BorderStyleRight
        {
            get { return borderStyleRight; }
            set { borderStyleRight = value; }
        }

        /// <summary>
        /// Initialize the button passed, for use a as an utility Previous\Next button
        /// </summary>
        public static void InitPrevNextButton(AdvancedButton button, string iconId)
        {
            // Loads the icon as iconId plus ".ico" at 16 pixels. An empty or null iconId keeps the
            // current icon. BackColor is set before Style, and since Flat does not force
            // transparency, the colour stays.
            if (!string.IsNullOrEmpty(iconId))
            {
                button.Icon = Get.SkinManager.GetIconById(iconId + ".ico", 16);
            }
            button.BackColor = ColorSchema.ButtonBackColor;
            button.Style = ButtonStyles.Flat;
        }

        /// <summary>
        /// Allow you to ignore the Skin Change even if set to true
        /// </summary>
        public bool IgnoreSkin
        {
            get { return ignoreSkin; }
            set { ignoreSkin = value; }
        }


        public string PriteZaControlUniqueID
        {
            get;set;
        }


        public bool HideInLiteMode
        {
            get { return hideInLiteMode; }
            set { hideInLiteMode = value; }
        }
    }
}
