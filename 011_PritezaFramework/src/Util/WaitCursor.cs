/*
 * Shows the wait cursor on a control for the lifetime of a using block, and puts the earlier
 * cursor back on Dispose. If the control already shows the wait cursor, alreadyWaiting is set and
 * SetCursor does nothing. This keeps a nested instance from undoing an outer one. Exceptions in
 * the constructors and Dispose are swallowed, leaving the cursor as it was.
 */
using System;
using System.Windows.Forms;
using static Priteza.Framework.Get;

namespace Priteza.Framework.Util
{
    public class WaitCursor : IDisposable
    {
        private bool alreadyWaiting;

        private Cursor previousCursor;

        private delegate void SetCursorDelegate(Cursor cursor);

        Control targetControl;

        public WaitCursor()
        {
            try
            {
                // Without a control argument, the active form is used, falling back to the main
                // form of the current edition.
                targetControl = Form.ActiveForm;
                if(targetControl == null && EditionManager.CurrentEdtion != null)
                {
                    targetControl = EditionManager.CurrentEdtion.MainForm;
                }

                if (targetControl != null)
                {
                    if (targetControl.Cursor == Cursors.WaitCursor)
                    {
                        alreadyWaiting = true;
                        return;
                    }
                    previousCursor = targetControl.Cursor;
                    SetCursor(Cursors.WaitCursor);
                }
            }
            catch (Exception)
            { }
        }

        public WaitCursor(Control control)
        {
            try
            {
                targetControl = control;
                if (targetControl != null)
                {
                    if (targetControl.Cursor == Cursors.WaitCursor)
                    {
                        alreadyWaiting = true;
                        return;
                    }
                    previousCursor = targetControl.Cursor;
                    SetCursor(Cursors.WaitCursor);
                }
            }
            catch (Exception)
            { }
        }

        public void Dispose()
        {
            try
            {
                if (targetControl != null)
                {
                    SetCursor(previousCursor);
                    // Setting the position to itself makes the shown pointer refresh without the
                    // user moving the mouse.
                    Cursor.Position = Cursor.Position;
                }
            }
            catch (Exception)
            { }
        }

        private void SetCursor(Cursor cursor)
        {
            if (alreadyWaiting)
            {
                return;
            }
            // Off the UI thread the change is posted with BeginInvoke, so it may take effect after
            // this call returns.
            if (targetControl.InvokeRequired)
            {
                SetCursorDelegate callback = SetCursor;
                targetControl.BeginInvoke(callback, cursor);
                return;
            }
            targetControl.Cursor = cursor;
        }
    }
}
