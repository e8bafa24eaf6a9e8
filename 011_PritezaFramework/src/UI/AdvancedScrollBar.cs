/*
 * Custom-drawn scroll bar for a vertical or horizontal track; its Value is the thumb's pixel
 * offset along the track, not a content position. Maximum is the total content length. SetValue
 * and GetValue convert between content offsets and thumb pixels, and the thumb length is the track
 * length scaled by the visible fraction. Wheel, track clicks and thumb drags all go through
 * UpdateValue, which clamps the offset and sets HasValueChanged. The render callback then consumes
 * that flag, repainting and raising ScrollPositionChanged. The horizontal paths mirror the
 * vertical ones, using X and Width instead of Y and Height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Framework.Settings;

namespace Priteza.Framework.UI {
    public class AdvancedScrollBar : UserControl {
        /// <summary>
        /// Determines if the scrollbar is horizontal or vertical
        /// </summary>
        public ScrollBarViews ScrollBarView { get; set; } = ScrollBarViews.Vertical;

        /// <summary>
        /// Track colour used when UseBackgroundColor is false; it defaults to Color.Empty.
        /// </summary>
        protected Color backgroundColor = Color.Empty;

        /// <summary>
        /// Drag state captured in OnMouseDown: the distance from the thumb's start edge to the
        /// pointer, and from the pointer to the thumb's end edge. The horizontal view stores its X
        /// distances in these same fields.
        /// </summary>
        private int _thumbOfsetY;
        private int _thumbOfsetDownY;
        private int _maximum;
        private int _value;
        private bool _mouseIsDownOnThumb = false;
        /// <summary>
        /// Pointer coordinate from the previous drag step; each move applies only the change since
        /// then.
        /// </summary>
        private int _dragOfset;
        /// <summary>
        /// ThumbDown is raised when a press lands on the thumb, and ThumbUp on every mouse release.
        /// </summary>
        public Action ThumbDown;
        public Action ThumbUp;
        /// <summary>
        /// Receives the thumb pixel offset (Value), not a content position; GetValue converts it.
        /// </summary>
        public Action<int> ScrollPositionChanged;
        /// <summary>
        /// Set by UpdateValue and OnMouseUp, and cleared by CompositionTarget_Rendering when it
        /// repaints and notifies.
        /// </summary>
        private bool HasValueChanged = false;
        private bool IsMouseOnTop = false;
        private System.ComponentModel.IContainer components;

        public AdvancedScrollBar() {
            InitializeComponent();
            this.SetStyle( ControlStyles.DoubleBuffer, true );
            this.SetStyle( ControlStyles.UserPaint, true );
            this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
            this.SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
            this.MouseWheel += AdvancedScrollBar_MouseWheel;
            // Scroll notifications are batched through the WPF render loop, with at most one per
            // frame; see CompositionTarget_Rendering. The control unsubscribes from this static
            // event in Dispose.
            // Where WPF does not exist (Mono) a 16 ms WinForms timer stands in for the render loop.
            try { SubscribeToRenderLoop(); }
            catch (Exception e) when (e is TypeLoadException || e is System.IO.FileNotFoundException)
            {
                new Timer { Interval = 16, Enabled = true }.Tick += CompositionTarget_Rendering;
            }
        }

        /// <summary>
        /// The WPF reference sits in its own method so it is only resolved when this method is
        /// JIT-compiled, inside the constructor's try. If it sat in the constructor body, a missing
        /// assembly would fail before the catch could run.
        /// </summary>
        private void SubscribeToRenderLoop() {
            System.Windows.Media.CompositionTarget.Rendering += CompositionTarget_Rendering;
        }

        private void UnsubscribeFromRenderLoop() {
            System.Windows.Media.CompositionTarget.Rendering -= CompositionTarget_Rendering;
        }

        private void AdvancedScrollBar_MouseWheel( object sender, MouseEventArgs e ) {
            // The wheel delta (usually 120 per notch) moves the thumb directly in pixels;
            // scrolling down gives a negative delta and so increases Value.
            UpdateValue( this.Value - e.Delta );
        }

        /// <summary>
        /// Gets or sets the Maximum.
        /// </summary>
        ///
        /// <value>
        /// The current Maximum
        /// </value>
        [Category( "Behavior" )]
        [Description( "Maximum" )]
        [EditorBrowsable( EditorBrowsableState.Always )]
        [Browsable( true )]
        [DefaultValue( false )]
        public Int32 Maximum {
            // Total content length in the units GetValue returns; changing it only repaints and
            // does not re-clamp Value.
            get { return _maximum; }
            set {
                _maximum = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        ///
        /// <value>
        /// The value.
        /// </value>
        [Description( "Value" )]
        [Browsable( true )]
        [Category( "Behavior" )]
        [EditorBrowsable( EditorBrowsableState.Always )]
        [DefaultValue( false )]
        public Int32 Value {
            get { return _value; }
            // Raw thumb offset in pixels. Unlike UpdateValue, setting it neither clamps, repaints
            // nor flags a change.
            set {
                _value = value;
            }
        }

        /// <summary>
        /// Converts a content offset to a thumb offset. At or below 0 the thumb pins to the start;
        /// at or beyond Maximum minus the visible length it pins to the end; otherwise the offset
        /// is scaled by track/Maximum. For example, with Height 200 and Maximum 1000, val 300 gives
        /// 60, and val 800 or more gives 200 - 40 = 160.
        /// </summary>
        internal void SetValue( int val ) {
            if (this.ScrollBarView == ScrollBarViews.Vertical) {
                if (val <= 0) {
                    this.Value = 0;
                } else if (val >= this.Maximum - this.Height) {
                    this.Value = this.Height - GetComputedThumbHeight();
                } else {
                    this.Value = (int)(( val * 1.0 / this.Maximum ) * this.Height);
                }
            }
            if (this.ScrollBarView == ScrollBarViews.Horizontal) {
                if (val <= 0) {
                    this.Value = 0;
                } else {
                    if (val >= this.Maximum - this.Width) {
                        this.Value = this.Width - GetComputedThumbWidth();
                    } else {
                        this.Value = (int)(( val * 1.0 / this.Maximum ) * this.Width);
                    }
                }
            }
        }

        /// <summary>
        /// Inverse of SetValue's scaling: Value 60 with Maximum 1000 and Height 200 gives 300.
        /// Integer truncation can make a round trip differ by a unit.
        /// </summary>
        public int GetValue() {
            if (this.ScrollBarView == ScrollBarViews.Horizontal) {
                return (int)(this.Value * this.Maximum * 1.0 / this.Width);
            } else {
                return (int)(this.Value * this.Maximum * 1.0 / this.Height);
            }
        }

        /// <summary>
        /// Reports whether a content offset plus the visible length reaches Maximum; the horizontal
        /// test uses &gt;= and the vertical one exact equality.
        /// </summary>
        public bool IsMax( int value ) {
            if (this.ScrollBarView == ScrollBarViews.Horizontal) {
                return value + this.Width >= this.Maximum;
            } else {
                return value + this.Height == this.Maximum;
            }
        }

        public bool UseBackgroundColor { get; set; }

        /// <summary>
        /// Handles the Paint event of the dScrollBar control.
        /// </summary>
        ///
        /// <param name="e">Paint event information.</param>
        [Description( "Up Arrow Graphic" )]
        [Browsable( true )]
        [Category( "Skin" )]
        [EditorBrowsable( EditorBrowsableState.Always )]
        [DefaultValue( false )]
        protected override void OnPaint( PaintEventArgs e ) {
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            // Brushes are built on each paint from the current skin, so colour changes show on the
            // next repaint.
            Brush backGroundBrush = null;
            if (UseBackgroundColor) {
                backGroundBrush = new SolidBrush( ColorSchema.BackgroundColor );
            } else {
                backGroundBrush = new SolidBrush( backgroundColor );
            }
            Brush thumbColor = GetThumbBrush();
            e.Graphics.FillRectangle( backGroundBrush, new Rectangle( 0, 0, this.Width, this.Height ) );

            // When the drawn thumb is raised to its minimum length, its draw position is pulled
            // back by the extra length in proportion to the scroll fraction, so the larger thumb
            // still ends near the track end. For example, Height 200 and Maximum 4000 give a
            // 10-pixel thumb; with a 30-pixel minimum, diff is 20, and at Value 190 (content 3800)
            // the thumb is drawn at 190 - 19 = 171.
            int computedValue = Value;
            int diff = this.ScrollBarView == ScrollBarViews.Horizontal ? GetComputedThumbWidth( true ) - GetComputedThumbWidth() : GetComputedThumbHeight( true ) - GetComputedThumbHeight();
            if (diff > 0) {
                computedValue = Value - (int)( diff * ( ( double ) GetValue() / ( double ) Maximum ) );
            }
            if (this.ScrollBarView == ScrollBarViews.Vertical) {
                // The thumb is 5 DPI-scaled pixels thick; under the pointer it widens to the
                // control's thickness, capped at 10.
                int thumbWidth = DpiCompensateHelper.CompensateDpi( 5 );
                if (IsMouseOnTop) {
                    thumbWidth = this.Width;
                    if (thumbWidth > DpiCompensateHelper.CompensateDpi( 10 )) {
                        thumbWidth = DpiCompensateHelper.CompensateDpi( 10 );
                    }
                }
                // The corner radius is half the thickness less one scaled pixel, which gives a
                // near-pill shape; the path is disposed after filling.
                using (var thumbPath = RoundedRect( new Rectangle( ( Width - thumbWidth ) / 2, computedValue, thumbWidth, GetComputedThumbHeight( true ) ), ( thumbWidth / 2 ) - DpiCompensateHelper.CompensateDpi( 1 ) )) {
                    e.Graphics.FillPath( thumbColor, thumbPath );
                }
            }

            if (this.ScrollBarView == ScrollBarViews.Horizontal) {
                int thumbWidth = DpiCompensateHelper.CompensateDpi( 5 );
                if (IsMouseOnTop) {
                    thumbWidth = this.Height;
                    if (thumbWidth > DpiCompensateHelper.CompensateDpi( 10 )) {
                        thumbWidth = DpiCompensateHelper.CompensateDpi( 10 );
                    }
                }
                var y = ( this.Height - thumbWidth ) / 2;
                using (var thumbPath = RoundedRect( new Rectangle( computedValue, y, GetComputedThumbWidth( true ), thumbWidth ), ( thumbWidth / 2 ) - DpiCompensateHelper.CompensateDpi( 1 ) )) {
                    e.Graphics.FillPath( thumbColor, thumbPath );
                }
            }
        }

        private Brush GetThumbBrush() {
            if (_mouseIsDownOnThumb || IsMouseOnTop) {
                // The skin is identified by its URL value. While the thumb is hovered or dragged,
                // the dark skin gets a more opaque highlight of the active control colour (alpha
                // 200 instead of 125).
                if (PritezaSettings.Get?.CurrentUserSettings?.CurrentSkin != null && PritezaSettings.Get.CurrentUserSettings.CurrentSkin.URL == "Dark") {
                    return new SolidBrush( Color.FromArgb( 200, ColorSchema.ActiveControlColor.R, ColorSchema.ActiveControlColor.G, ColorSchema.ActiveControlColor.B ) );
                } else {
                    return new SolidBrush( Color.FromArgb( 125, ColorSchema.ActiveControlColor.R, ColorSchema.ActiveControlColor.G, ColorSchema.ActiveControlColor.B ) );
                }
            }
            return new SolidBrush( ColorSchema.ScrollBarThumbColor );
        }

        /// <summary>
        /// Builds a rounded rectangle from four corner arcs of diameter 2×radius, traced clockwise
        /// from the top-left. AddArc joins consecutive arcs with straight lines, and CloseFigure
        /// joins the last arc to the first. Radius 0 gives a plain rectangle. The caller owns the
        /// returned path.
        /// </summary>
        public static GraphicsPath RoundedRect( Rectangle bounds, int radius ) {
            int diameter = radius * 2;
            Size size = new Size( diameter, diameter );
            Rectangle arc = new Rectangle( bounds.Location, size );

            GraphicsPath path = new GraphicsPath();

            if (radius == 0) {
                path.AddRectangle( bounds );
                return path;
            }

            // top left arc
            path.AddArc( arc, 180, 90 );

            // top right arc
            arc.X = bounds.Right - diameter;
            path.AddArc( arc, 270, 90 );

            // bottom right arc
            arc.Y = bounds.Bottom - diameter;
            path.AddArc( arc, 0, 90 );

            // bottom left arc
            arc.X = bounds.Left;
            path.AddArc( arc, 90, 90 );

            path.CloseFigure();
            return path;
        }

        protected override void OnMouseDown( MouseEventArgs e ) {
            base.OnMouseDown( e );
            // The pointer is read from Cursor.Position and hit-tested against the thumb as drawn:
            // at its minimum length and at the shifted position computed as in OnPaint.
            var position = PointToClient( Cursor.Position );

            int computedValue = Value;
            int diff = this.ScrollBarView == ScrollBarViews.Horizontal ? GetComputedThumbWidth( true ) - GetComputedThumbWidth() : GetComputedThumbHeight( true ) - GetComputedThumbHeight();
            if (diff > 0) {
                computedValue = Value - (int)( diff * ( ( double ) GetValue() / ( double ) Maximum ) );
            }
            if (this.ScrollBarView == ScrollBarViews.Vertical) {
                int height = GetComputedThumbHeight( true );
                var rect = new Rectangle( new Point( 0, computedValue ), new Size( this.Width, height ) );
                if (rect.Contains( position )) {
                    // These offsets are measured from Value rather than the drawn position, so
                    // they describe the thumb's logical edges that OnMouseMove snaps against.
                    _dragOfset = e.Y;
                    _thumbOfsetY = position.Y - Value;
                    _thumbOfsetDownY = Value + height - position.Y;
                    _mouseIsDownOnThumb = true;
                    ThumbDown?.Invoke();
                    Invalidate();
                } else {
                    // A click off the thumb pages toward the click, in steps of the proportional
                    // thumb length.
                    if (position.Y < Value) {
                        ScrollUp( position.Y );
                    } else {
                        ScrollDown( position.Y );
                    }
                }
            }
            if (this.ScrollBarView == ScrollBarViews.Horizontal) {
                int width = GetComputedThumbWidth( true );
                var rect = new Rectangle( new Point( computedValue, 0 ), new Size( width, this.Height ) );
                if (rect.Contains( position )) {
                    _dragOfset = e.X;
                    _thumbOfsetY = position.X - Value;
                    _thumbOfsetDownY = Value + width - position.X;
                    _mouseIsDownOnThumb = true;
                    ThumbDown?.Invoke();
                    Invalidate();
                } else if (position.X < Value) {
                    ScrollLeft( position.X );
                } else {
                    ScrollRight( position.X );
                }
            }
        }

        /// <summary>
        /// Walks left from the end-aligned slot in thumb-sized steps and moves to the first slot
        /// that starts left of the click. For example, with width 200, a 40-pixel thumb and a click
        /// at 50, the walk goes 160, 120, 80, 40 and sets 40. At most 100 steps are tried; if none
        /// matches, nothing changes.
        /// </summary>
        private void ScrollLeft( int positionX ) {
            int dest = this.Width - GetComputedThumbWidth();

            for (int i = 0; i < 100; i++) {
                if (dest < positionX) {
                    UpdateValue( dest );
                    return;
                }
                dest -= GetComputedThumbWidth();
            }
        }

        /// <summary>
        /// Walks right from 0 in thumb-sized steps and moves to the slot containing the click. For
        /// example, with a 40-pixel thumb and a click at 130, slots 0, 40 and 80 fail, and 120 + 40
        /// &gt; 130, so Value becomes 120.
        /// </summary>
        private void ScrollRight( int positionX ) {
            int dest = 0;

            for (int i = 0; i < 100; i++) {
                if (dest + GetComputedThumbWidth() > positionX) {
                    UpdateValue( dest );
                    return;
                }
                dest += GetComputedThumbWidth();
            }
        }

        /// <summary>
        /// Vertical counterpart of ScrollLeft, walking up from the bottom-aligned slot.
        /// </summary>
        private void ScrollDown( int positionY ) {
            int dest = this.Height - GetComputedThumbHeight();

            for (int i = 0; i < 100; i++) {
                if (dest < positionY) {
                    UpdateValue( dest );
                    return;
                }
                dest -= GetComputedThumbHeight();
            }
        }

        /// <summary>
        /// Vertical counterpart of ScrollRight, walking down from 0.
        /// </summary>
        private void ScrollUp( int positionY ) {
            int dest = 0;

            for (int i = 0; i < 100; i++) {
                if (dest + GetComputedThumbHeight() > positionY) {
                    UpdateValue( dest );
                    return;
                }
                dest += GetComputedThumbHeight();
            }
        }

        /// <summary>
        /// The thumb length is Height² / Maximum, that is, the track length times the visible
        /// fraction: Height 200 and Maximum 1000 give 40. asMin raises it to the DPI-scaled
        /// 30-pixel minimum for drawing and hit testing, while clamping and paging use the unraised
        /// value.
        /// </summary>
        private int GetComputedThumbHeight( bool asMin = false ) {
            int computedThumbHeight = ( int ) ( this.Height / ( Maximum * 1.0 / this.Height ) );
            if (asMin && computedThumbHeight < DpiCompensateHelper.CompensateDpi( 30 )) {
                return DpiCompensateHelper.CompensateDpi( 30 );
            }
            return computedThumbHeight;
        }

        /// <summary>
        /// Horizontal counterpart of GetComputedThumbHeight, using Width.
        /// </summary>
        private int GetComputedThumbWidth( bool asMin = false ) {
            int computedThumbwidth = ( int ) ( this.Width / ( Maximum * 1.0 / this.Width ) );
            if (asMin && computedThumbwidth < DpiCompensateHelper.CompensateDpi( 30 )) {
                return DpiCompensateHelper.CompensateDpi( 30 );
            }
            return computedThumbwidth;
        }

        protected override void OnMouseUp( MouseEventArgs e ) {
            base.OnMouseUp( e );
            // HasValueChanged is set on every release, so the next frame repaints the thumb out of
            // its pressed colour and reports the final position.
            _mouseIsDownOnThumb = false;
            ThumbUp?.Invoke();
            HasValueChanged = true;
        }

        /// <summary>
        /// Clamps to the range from 0 to the track length minus the proportional thumb length; for
        /// example, Height 200 with a 40-pixel thumb limits Value to 160. With updateUI false, the
        /// repaint is left to the render callback.
        /// </summary>
        private void UpdateValue( int value, bool updateUI = true ) {
            if (value <= 0) {
                value = 0;
            }
            if (this.ScrollBarView == ScrollBarViews.Vertical && value >= this.Height - GetComputedThumbHeight()) {
                value = this.Height - GetComputedThumbHeight();
            }
            if (this.ScrollBarView == ScrollBarViews.Horizontal && value >= this.Width - GetComputedThumbWidth()) {
                value = this.Width - GetComputedThumbWidth();
            }
            Value = value;
            if (updateUI)
                this.Invalidate();
            HasValueChanged = true;
        }

        protected override void OnMouseMove( MouseEventArgs e ) {
            base.OnMouseMove( e );
            // During a drag, if the pointer goes past the point where the thumb would reach an
            // end, the thumb snaps to that end; otherwise Value moves by the pointer's change
            // since the last move.
            if (_mouseIsDownOnThumb) {
                if (this.ScrollBarView == ScrollBarViews.Vertical) {
                    var position = PointToClient( Cursor.Position );
                    if (position.Y < _thumbOfsetY) {
                        if (Value > 0) {
                            UpdateValue( 0, false );
                        }
                    } else if (position.Y > this.Height - _thumbOfsetDownY) {
                        if (Value < this.Height - GetComputedThumbHeight()) {
                            UpdateValue( this.Height - GetComputedThumbHeight(), false );
                        }
                    } else {
                        var diff = ( _dragOfset - e.Y );
                        _dragOfset = e.Y;
                        UpdateValue( Value - diff, false );
                    }
                }
                if (this.ScrollBarView == ScrollBarViews.Horizontal) {
                    var position = PointToClient( Cursor.Position );
                    if (position.X < _thumbOfsetY) {
                        if (Value > 0) {
                            UpdateValue( 0, false );
                        }
                    } else if (position.X > this.Width - _thumbOfsetDownY) {
                        if (Value < this.Width - GetComputedThumbWidth()) {
                            UpdateValue( this.Width - GetComputedThumbWidth(), false );
                        }
                    } else {
                        var diff = ( _dragOfset - e.X );
                        _dragOfset = e.X;
                        UpdateValue( Value - diff, false );
                    }
                }
            }
        }

        private void CompositionTarget_Rendering( object sender, EventArgs e ) {
            // The flag is cleared before the callback runs, so a change made inside
            // ScrollPositionChanged is picked up on the next frame.
            if (HasValueChanged) {
                HasValueChanged = false;
                this.Invalidate();
                ScrollPositionChanged?.Invoke( Value );
            }
        }

        /// <summary>
        /// Hover widens the thumb and changes its colour, so both entering and leaving repaint.
        /// </summary>
        protected override void OnMouseEnter( EventArgs e ) {
            base.OnMouseEnter( e );
            this.IsMouseOnTop = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave( EventArgs e ) {
            base.OnMouseLeave( e );
            this.IsMouseOnTop = false;
            this.Invalidate();
        }

        protected override void Dispose( bool disposing ) {
            if (disposing) {
                // The same missing-WPF exceptions caught in the constructor are swallowed here.
                try { UnsubscribeFromRenderLoop(); }
                catch (Exception e) when (e is TypeLoadException || e is System.IO.FileNotFoundException) { }
            }
            if (disposing && ( components != null )) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
