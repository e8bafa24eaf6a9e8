using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// TrackBar whose tick marks are drawn in TickColor (the native control draws them in the
    /// system text color). The parts listed in OwnerDrawParts are drawn by this class through the
    /// control's custom-draw notification; where the platform sends none, the native look stays.
    /// </summary>
    public class CustomTrackBar : TrackBar
    {
        // The slider's designer gives the track bar a transparent background.
        public CustomTrackBar() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }

        private const int WM_NOTIFY = 0x004E;
        private const int WM_REFLECT = 0x2000;
        private const int NM_CUSTOMDRAW = -12;
        private const int CDDS_PREPAINT = 0x00000001;
        private const int CDDS_ITEMPREPAINT = 0x00010001;
        private const int CDRF_DODEFAULT = 0x00000000;
        private const int CDRF_SKIPDEFAULT = 0x00000004;
        private const int CDRF_NOTIFYITEMDRAW = 0x00000020;
        private const int TBCD_TICS = 0x0001;
        private const int TBM_GETCHANNELRECT = 0x041A;

        private Color tickColor = SystemColors.ControlText;
        private TrackBarOwnerDrawParts ownerDrawParts = TrackBarOwnerDrawParts.Ticks;

        [StructLayout(LayoutKind.Sequential)]
        private struct NMHDR
        {
            public IntPtr hwndFrom;
            public IntPtr idFrom;
            public int code;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct NMCUSTOMDRAW
        {
            public NMHDR hdr;
            public int dwDrawStage;
            public IntPtr hdc;
            public RECT rc;
            public IntPtr dwItemSpec;
            public int uItemState;
            public IntPtr lItemlParam;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref RECT lParam);

        [Category("Appearance")]
        public Color TickColor
        {
            get { return tickColor; }
            set
            {
                tickColor = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Editor(typeof(TrackDrawModeEditor), typeof(UITypeEditor))]
        public TrackBarOwnerDrawParts OwnerDrawParts
        {
            get { return ownerDrawParts; }
            set
            {
                ownerDrawParts = value;
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (WM_REFLECT | WM_NOTIFY) && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                NMHDR header = (NMHDR)Marshal.PtrToStructure(m.LParam, typeof(NMHDR));
                if (header.code == NM_CUSTOMDRAW)
                {
                    m.Result = (IntPtr)OnCustomDraw((NMCUSTOMDRAW)Marshal.PtrToStructure(m.LParam, typeof(NMCUSTOMDRAW)));
                    return;
                }
            }
            base.WndProc(ref m);
        }

        private int OnCustomDraw(NMCUSTOMDRAW draw)
        {
            if (draw.dwDrawStage == CDDS_PREPAINT)
            {
                return CDRF_NOTIFYITEMDRAW;
            }
            if (draw.dwDrawStage == CDDS_ITEMPREPAINT && (int)draw.dwItemSpec == TBCD_TICS
                && (ownerDrawParts & TrackBarOwnerDrawParts.Ticks) == TrackBarOwnerDrawParts.Ticks)
            {
                using (Graphics g = Graphics.FromHdc(draw.hdc))
                {
                    DrawTicks(g);
                }
                return CDRF_SKIPDEFAULT;
            }
            return CDRF_DODEFAULT;
        }

        /// <summary>
        /// One tick per TickFrequency step from Minimum to Maximum, on the sides TickStyle names.
        /// </summary>
        private void DrawTicks(Graphics g)
        {
            if (TickStyle == TickStyle.None || Maximum <= Minimum)
            {
                return;
            }
            RECT channel = new RECT();
            SendMessage(Handle, TBM_GETCHANNELRECT, IntPtr.Zero, ref channel);
            int thumbHalf = (Orientation == Orientation.Horizontal ? ClientSize.Height : ClientSize.Width) / 8;
            int step = Math.Max(TickFrequency, 1);
            using (Pen pen = new Pen(tickColor))
            {
                for (int value = Minimum; ; value += step)
                {
                    if (value > Maximum)
                    {
                        value = Maximum;
                    }
                    double fraction = (double)(value - Minimum) / (Maximum - Minimum);
                    if (Orientation == Orientation.Horizontal)
                    {
                        int x = channel.Left + thumbHalf + (int)Math.Round(fraction * (channel.Right - channel.Left - (2 * thumbHalf)));
                        if (TickStyle == TickStyle.TopLeft || TickStyle == TickStyle.Both)
                        {
                            g.DrawLine(pen, x, 2, x, 5);
                        }
                        if (TickStyle == TickStyle.BottomRight || TickStyle == TickStyle.Both)
                        {
                            g.DrawLine(pen, x, ClientSize.Height - 6, x, ClientSize.Height - 3);
                        }
                    }
                    else
                    {
                        int y = channel.Top + thumbHalf + (int)Math.Round(fraction * (channel.Bottom - channel.Top - (2 * thumbHalf)));
                        if (TickStyle == TickStyle.TopLeft || TickStyle == TickStyle.Both)
                        {
                            g.DrawLine(pen, 2, y, 5, y);
                        }
                        if (TickStyle == TickStyle.BottomRight || TickStyle == TickStyle.Both)
                        {
                            g.DrawLine(pen, ClientSize.Width - 6, y, ClientSize.Width - 3, y);
                        }
                    }
                    if (value == Maximum)
                    {
                        break;
                    }
                }
            }
        }
    }
}
