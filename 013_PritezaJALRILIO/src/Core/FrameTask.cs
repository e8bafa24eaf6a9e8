/*
 * Wraps a Task<TResult> that is created but not started around a callback. The callback receives
 * the stored args and a RenderTaskSynchronizationToken, whose CancellationToken is also bound to
 * the task. Start either runs the task on the calling thread (synchronous) or schedules it
 * (asynchronous); an asynchronous task with a blocker is held back until the blocker leaves
 * Created or Executing. Status maps the task's TaskStatus onto RenderTaskStatus. Dispose cancels
 * unfinished work, waits for it, then releases the task and the token, after which Sync and Cancel
 * do nothing.
 */
using Priteza.JALRILIO.Tools;
using System;
using System.Threading.Tasks;

namespace Priteza.JALRILIO.Core
{
    public class FrameTask<TArgs, TResult> :
        IFrameTaskInterface, IDisposable
    {
        /// <summary>
        /// Made in the constructor and handed to the callback. Dispose sets it to null, which is
        /// why Sync and Cancel use the null-conditional call.
        /// </summary>
        private RenderTaskSynchronizationToken m_syncToken;

        private readonly Task<TResult> m_innerTask;

        /// <summary>
        /// Only asynchronous tasks carry a blocker. Start checks its Status each time it is called,
        /// so a blocker that faulted or was canceled no longer holds this task back.
        /// </summary>
        private readonly FrameTask<TArgs, TResult>
            m_blocker;

        /*************************************************
		 *	Public properties.
		 *************************************************/
        public uint ID
        {
            get;
            set;
        }

        public RenderTaskStatus Status
        {
            get
            {
                // Every waiting or running state counts as Executing. For example, a task that was
                // started but is still queued reports WaitingToRun, which maps to Executing.
                switch (m_innerTask.Status)
                {
                    case TaskStatus.Created:
                        return RenderTaskStatus.Created;

                    case TaskStatus.WaitingForActivation:
                    case TaskStatus.WaitingToRun:
                    case TaskStatus.Running:
                    case TaskStatus.WaitingForChildrenToComplete:
                        return RenderTaskStatus.Executing;

                    case TaskStatus.RanToCompletion:
                        return RenderTaskStatus.Completed;

                    case TaskStatus.Canceled:
                        return RenderTaskStatus.Canceled;

                    case TaskStatus.Faulted:
                        return RenderTaskStatus.Faulted;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public Exception Exception
        {
            get
            {
                // Non-null only for a faulted task; a canceled or completed task returns null
                // here.
                return m_innerTask.Exception;
            }
        }

        public Object Args
        {
            get
            {
                return this.ArgsTypeSpecified;
            }
        }

        public TArgs ArgsTypeSpecified
        {
            get;
            private set;
        }

        public Object Result
        {
            get
            {
                return this.ResultTypeSpecified;
            }
        }

        public TResult ResultTypeSpecified
        {
            get
            {
                // Checking Completed first means reading the result never blocks on
                // m_innerTask.Result and never rethrows the callback's exception. Result above
                // passes through here, so it throws the same InvalidOperationException.
                if (!(this.Status == RenderTaskStatus.Completed))
                    throw new InvalidOperationException(
                        "Unable to return result for uncompleted task.");
              
                return m_innerTask.Result;
            }
        }

        public Boolean IsAsynchronous
        {
            get;
            private set;
        }

        /*************************************************
		 *	Constructors.
		 *************************************************/
        private FrameTask(
            Func<TArgs, RenderTaskSynchronizationToken, TResult> callback,
            TArgs args,
            Boolean isAsynchronous,
            FrameTask<TArgs, TResult> blocker)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            // Start runs a synchronous task without looking at any blocker, so that combination is
            // rejected here.
            if (!isAsynchronous && blocker != null)
                throw new ArgumentException("blocker", "Synchronous task cannot has blocker.");

            this.IsAsynchronous = isAsynchronous;
            m_blocker = blocker;

            // Store typed args.
            this.ArgsTypeSpecified = args;

            // Bind actual args for callback invocation.
            m_syncToken = new RenderTaskSynchronizationToken();
            // Passing the token to the Task constructor means a cancellation requested before the
            // task starts stops the callback from running at all.
            m_innerTask = new Task<TResult>(
                () => callback(args, m_syncToken),
                m_syncToken.CancellationToken);

            m_blocker = blocker;
        }

        /*************************************************
		 *	Static methods.
		 *************************************************/
        public static FrameTask<TArgs, TResult>
            CreateSynchronousRenderTask(
                Func<TArgs, RenderTaskSynchronizationToken, TResult> callback,
                TArgs args)
        {
            return new FrameTask<TArgs, TResult>(callback, args, false, null);
        }

        public static FrameTask<TArgs, TResult>
            CreateAsynchronousRenderTask(
                Func<TArgs, RenderTaskSynchronizationToken, TResult> callback,
                TArgs args)
        {
            return new FrameTask<TArgs, TResult>(callback, args, true, null);
        }

        public static FrameTask<TArgs, TResult>
            CreateAsynchronousRenderTaskWithBlocker(
                Func<TArgs, RenderTaskSynchronizationToken, TResult> callback,
                TArgs args,
                FrameTask<TArgs, TResult> blocker)
        {
            if (blocker == null)
                throw new ArgumentNullException("blocker");

            return new FrameTask<TArgs, TResult>(callback, args, true, blocker);
        }

        /*************************************************
		 *	Actions with render task.
		 *************************************************/
        public Boolean Start()
        {
            // Start returns false only when a blocker is unfinished, and the caller has to call it
            // again later. A task that did start cannot be started a second time, because
            // Task.Start and RunSynchronously both throw once the task has left Created.
            if (this.IsAsynchronous)
            {
                // Check if blocker task is completed.
                if (m_blocker != null &&
                    (m_blocker.Status == RenderTaskStatus.Created
                        || m_blocker.Status == RenderTaskStatus.Executing))
                {
                    return false;
                }

                // Start execution.
                m_innerTask.Start();
            }
            else
            {
                // Runs the callback on the calling thread, so Start returns only after the
                // callback has finished.
                m_innerTask.RunSynchronously();
            }

            return true;
        }

        public void Wait()
        {
            // For a faulted or canceled task, Wait throws an AggregateException.
            m_innerTask.Wait();
        }

        public void Sync()
        {
            // Passes straight to the token's barrier; after Dispose the token is null and this
            // call does nothing.
            m_syncToken?.TaskBarrierWithLoopSync();
        }

        public void Cancel()
        {
            m_syncToken?.Cancel();
        }

        public override int GetHashCode()
        {
            // Combines Status, Args and IsAsynchronous with the 17/23 multiply-add pattern; the
            // first step, for example, gives 17 * 23 = 391 plus the status hash. Because Status is
            // part of the hash, the value changes as the task moves from Created through Executing
            // to Completed.
            Int32 hash = 17;
            hash = hash * 23 + this.Status.GetHashCode();
            hash = hash * 23 + this.Args.GetHashCode();
            hash = hash * 23 + this.IsAsynchronous.GetHashCode();

            return hash;
        }

        public void Dispose()
        {
            try
            {
                // Cancels first so that Wait doesn't block on a long-running callback. A task that
                // is still Created is cancelled too, so it moves to Canceled and Wait returns.
                if (Status == RenderTaskStatus.Executing || Status == RenderTaskStatus.Created)
                    m_syncToken.Cancel();

                // Waits until any running callback has seen the cancellation and returned, so the
                // task is finished before it is disposed.
                m_innerTask.Wait();
            }
            catch (AggregateException ex)
            {
                // A canceled or faulted task makes Wait throw, and that is logged here instead of
                // escaping Dispose.
                VE2Logger.WriteLine(
                    "RenderTask::Dispose() Task is canceled for dispose with exception: " +
                    ex.Message);
            }
            finally
            {
                // Runs even after a logged exception, so the inner task is always released.
                m_innerTask.Dispose();
            }

            // Setting the field to null turns any later Sync or Cancel into a no-op.
            m_syncToken.Dispose();
            m_syncToken = null;
        }
    }
}
