/*
 * Wraps a WinForms ProgressBar so work can advance it and poll for cancellation. PerformStep
 * marshals each step onto the bar's UI thread, and CheckCancelation asks the supplied
 * CancelEventHandler whether to stop.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Priteza.Framework.Document.Thumbnails
{
    public class ProgressHandler
    {
        public ProgressHandler(ProgressBar progressBar)
        {
            proBar = progressBar;
            proBar.Minimum = 0;
            proBar.Step = 1;
            proBar.Value = 0;
        }

        public ProgressHandler(ProgressBar progressBar, CancelEventHandler cancelEventHandler, int initialStepsCount = 1) : this(progressBar)
        {
            this.cancelEventHandler = cancelEventHandler;
            InitialStepsCount = initialStepsCount;
        }

        public int InitialStepsCount { get; private set; } = 1;

        public void SetMaxValue(int maxValue)
        {
            proBar.Maximum = maxValue;
        }

        public void PerformStep()
        {
            // BeginInvoke cannot post without a window handle, so in that case the step is dropped
            // rather than queued.
            if (!proBar.IsHandleCreated) return;

            proBar.BeginInvoke(new Action(() =>
            {
                if (proBar.Value < proBar.Maximum)
                {
                    if (proBar.Style == ProgressBarStyle.Marquee) proBar.Style = ProgressBarStyle.Blocks;
                    proBar.PerformStep();
                }


                // The bar shows blocks only when the value is strictly between 0 and Maximum; at 0
                // or once full it goes back to marquee. With Maximum 3, values 1 and 2 show as
                // blocks and 3 as marquee.
                if (proBar.Value > 0 && proBar.Value < proBar.Maximum)
                {
                    if (proBar.Style != ProgressBarStyle.Blocks) proBar.Style = ProgressBarStyle.Blocks;
                }
                else proBar.Style = ProgressBarStyle.Marquee;
                proBar.Refresh();
                Application.DoEvents();
            }));
        }

        public bool CheckCancelation()
        {
            if (cancelEventHandler == null) return false;

            var arguments = new CancelEventArgs();
            // All subscribers share one CancelEventArgs, so the Cancel value left by the last one
            // decides the result.
            cancelEventHandler(this, arguments);
            return arguments.Cancel;
        }

        #region Variables

        private readonly ProgressBar proBar;
        private readonly CancelEventHandler cancelEventHandler;

        #endregion

    }
}
