using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.MiroTo.SearchBrandSeries;

namespace Priteza.MiroTo.BasketBrowser
{

    /// <summary> A textbox that fires events on every single key up event. </summary>
    public class SearchObjectTextBoxControl : SearchTextBoxControl
    {
        #region Declarations

        /// <summary>   Timer for the text box.  </summary>
        private readonly Timer m_searchTimer;

        /// <summary>
        /// Set when a key-up arrives while the search timer is running, so the event is held back
        /// until the text settles.
        /// </summary>
        private Boolean m_keyUpPending;
        /// <summary>
        /// Only the last held key-up is kept; earlier ones in the same wait are overwritten and
        /// never raised.
        /// </summary>
        private KeyEventArgs m_pendingKeyUpArgs;

        #endregion

        /// <summary>   Gets a value indicating whether the search box is focused.   </summary>
        ///
        /// <value> True if focused, false if not.   </value>

        public Boolean Focused
        {
            get
            {
                return _textBoxSearch.Focused;
            }
        }

        /// <summary>
        /// Raised only after typing pauses for the timer interval, not on each keystroke.
        /// </summary>
        public event EventHandler TextChanged;

        #region Constructors

        /// <summary>   Default constructor. </summary>
        public SearchObjectTextBoxControl()
        {
            _textBoxSearch.Hint = FrameworkStrings.SEARCH;
            m_searchTimer = new Timer();
            m_searchTimer.Enabled = false;
            // 600 ms of quiet after the last change before TextChanged and any held KeyUp are
            // raised.
            m_searchTimer.Interval = 600;
            m_searchTimer.Tick += BasketTimerOnTick;

            _textBoxSearch.KeyUp += TextBoxKeyUpEvents;
        }
        #endregion

        /// <summary>   Event handler. Called by TextBoxKeyUpEvents for key up events.   </summary>
        ///
        /// <param name="a">    Source of the event. </param>
        /// <param name="b">    Key event information.  </param>

        private void TextBoxKeyUpEvents(Object sender, KeyEventArgs e)
        {
            // The timer is still running after the last change, so a search is pending; raising
            // KeyUp now would act on text the listeners have not seen yet.
            if (m_searchTimer.Enabled)
            {
                m_keyUpPending = true;
                m_pendingKeyUpArgs = e;
                return;
            }

            if (KeyUp != null)
            {
                KeyUp(this, e);
            }
        }

        public event KeyEventHandler KeyUp;

        public void SetHint(string text)
        {
            _textBoxSearch.Hint = text;
        }

        public string Text
        {
            get
            {
                return _textBoxSearch.Text;
            }

            set
            {
                _textBoxSearch.Text = value;
            }
        }

        protected override void _textBoxSearch_TextChanged(Object sender, System.EventArgs e)
        {
            // Stop before Start restarts the full interval, so each new change pushes the delayed
            // events back.
            m_searchTimer.Stop();
            m_searchTimer.Start();
        }

        /// <summary>   Event handler. Called by the search timer for tick events.   </summary>
        ///
        /// <param name="a">    Source of the event.    </param>
        /// <param name="b">        Event information.  </param>
        private void BasketTimerOnTick(Object sender, EventArgs e)
        {
            // Stopped first so one pause raises the events once rather than on every interval.
            m_searchTimer.Stop();

            RaiseDelayedEvents(sender, e);
        }


        private void RaiseDelayedEvents(Object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(Text) && _pictureBoxReset.Visible)
            {
                _pictureBoxReset.Visible = false;
            }
            else if (!String.IsNullOrEmpty(Text) && !_pictureBoxReset.Visible)
            {
                _pictureBoxReset.Visible = true;
            }

            if (TextChanged != null)
            {
                TextChanged(sender, e);
            }

            // KeyUp comes after TextChanged so listeners handle the key against the updated text.
            if (m_keyUpPending && m_pendingKeyUpArgs != null)
            {
                m_keyUpPending = false;

                if (KeyUp != null)
                {
                    KeyUp(this, m_pendingKeyUpArgs);
                }
            }
        }
    }
}
