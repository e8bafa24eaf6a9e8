using System;
using System.Threading;
using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Base class for operations that execute commands with optional delays and support undo and redo.
    /// </summary>
    public abstract class UndoableOperation
    {
        private int delayMilliseconds;

        /// <summary>
        /// Init new instance of operation.
        /// </summary>
        protected UndoableOperation()
        {
        }

        /// <summary>
        /// Operation body.
        /// </summary>
        protected abstract void ExecuteCore();

        /// <summary>
        /// Executes the operation.
        /// </summary>
        public void Execute()
        {
            ExecuteCore();
        }

        /// <summary>
        /// Invokes a command and waits if a delay is set.
        /// </summary>
        /// <param name="command">Command to invoke.</param>
        protected void InvokeCommand(Priteza.Framework.Command.Command command)
        {
            // Each step runs and then pauses, so a set delay lets the user watch the script build
            // step by step.
            command.Invoke(true);
            this.WaitIfDelayed();
        }

        /// <summary>
        /// Refreshes the main form.
        /// </summary>
        protected static void RefreshMainForm2()
        {
            // The refresh goes through the operation manager by signature string, so this text
            // must match a registered operation exactly.
            Get.OperationManager.Execute("void RefreshMainForm(void)", Array.Empty<object>());
        }

        /// <summary>
        /// Delay after each step in milliseconds.
        /// </summary>
        protected int DelayMilliseconds
        {
            get { return this.delayMilliseconds; }
            set { this.delayMilliseconds = value; }
        }

        /// <summary>
        /// Refreshes the main form and sleeps.
        /// </summary>
        /// <param name="milliseconds">Sleep time in milliseconds.</param>
        protected static void SleepWithRefresh(int milliseconds)
        {
            RefreshMainForm2();
            // The refresh runs before the sleep so the screen shows the result of the step during
            // the pause; the sleep blocks the calling thread.
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Waits if a delay is set.
        /// </summary>
        protected void WaitIfDelayed()
        {
            // A delay of zero or below means no pause and no refresh.
            if (DelayMilliseconds > 0)
            {
                SleepWithRefresh(DelayMilliseconds);
            }
        }

        /// <summary>
        /// Undoes the last command and waits if a delay is set.
        /// </summary>
        protected void UndoWithDelay()
        {
            // Undo and redo go through the shared command processor, so they act on the last
            // command of the whole application, not only this operation.
            Priteza.Framework.Command.Command.Processor.Undo(true);
            this.WaitIfDelayed();
        }

        /// <summary>
        /// Redoes the last command and waits if a delay is set.
        /// </summary>
        protected void RedoWithDelay()
        {
            Priteza.Framework.Command.Command.Processor.Redo(true);
            this.WaitIfDelayed();
        }
    }
}
