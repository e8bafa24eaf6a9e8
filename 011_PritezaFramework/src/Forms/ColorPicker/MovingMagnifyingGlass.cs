/*
 * Borderless, 75% opaque form, hidden from the taskbar, that hosts one MagnifyingGlass control and
 * keeps its own size equal to the control's size. The constructor sets up the control's pixel
 * size, range, colours and a 50 ms update timer, and gives it this form as MovingForm. Show and
 * Hide replace Form's methods through new, so calls made through a Form reference run the base
 * versions and skip the timer, cursor and hook handling. Show starts colour listening, the timer
 * and cursor hiding; Hide reverses them and then disposes the control's low-level mouse hook,
 * which it expects to be non-null.
 */
using System.Windows.Forms;

namespace Priteza.Framework.Forms.ColorPicker
{
    /// <summary>
    /// Moving magnifying glass
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MovingMagnifyingGlass : System.Windows.Forms.Form
    {
        #region Private members

        private MagnifyingGlass _mag = new MagnifyingGlass(false);

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public MovingMagnifyingGlass()
        {
            this.Opacity = 0.75;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.FormBorderStyle = FormBorderStyle.None;
            MagnifyingGlass.PixelSize = 10;
            MagnifyingGlass.PixelRange = 5;
            MagnifyingGlass.BackColor = System.Drawing.Color.Black;
            MagnifyingGlass.ForeColor = System.Drawing.Color.White;
            MagnifyingGlass.UpdateTimer.Interval = 50;
            MagnifyingGlass.MovingForm = this;
            MagnifyingGlass.ColorUnderMouse = true;
            MagnifyingGlass.BorderStyle = BorderStyle.FixedSingle;
            MagnifyingGlass.Resize += new System.EventHandler(MagnifyingGlass_Resize);
            Controls.Add(MagnifyingGlass);
            // The form is sized to the glass once here, and MagnifyingGlass_Resize keeps them
            // matched afterwards.
            this.Size = MagnifyingGlass.Size;
            this.Text = "Moving magnifying glass";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts the magnifying glass
        /// </summary>
        public new void Show()
        {
            // Colour listening is set up before the form appears and the timer starts.
            MagnifyingGlass.SetColorListening();
            base.Show();
            MagnifyingGlass.UpdateTimer.Start();
            // Cursor.Hide and Cursor.Show are reference-counted by Windows, so each Show needs
            // exactly one matching Hide to bring the cursor back.
            System.Windows.Forms.Cursor.Hide();
        }
        /// <summary>
        /// Hides the magnifying glass
        /// </summary>
        public new void Hide()
        {
            base.Hide();
            MagnifyingGlass.UpdateTimer.Stop();
            System.Windows.Forms.Cursor.Show();
            MagnifyingGlass._lowLevelMouseHook.Dispose();
            // Clearing the field after disposal leaves the control with no hook until the next
            // Show.
            MagnifyingGlass._lowLevelMouseHook = null;
        }

        private void MagnifyingGlass_Resize(object sender, System.EventArgs e)
        {
            Size = MagnifyingGlass.Size;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The magnifying glass object
        /// </summary>
        [System.ComponentModel.Description("The magnifying glass object")]
        public MagnifyingGlass MagnifyingGlass
        {
            get
            {
                return _mag;
            }
        }
        #endregion
    }
}
