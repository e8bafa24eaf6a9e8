namespace Priteza.JALRILIO.Core
{
    using System;

    /// <summary>Represents frame task.</summary>
    public interface IFrameTaskInterface : IDisposable
    {
        /// <summary>Unique ID.</summary>
        uint ID { get; set; }

        /// <summary>Task status.</summary>
        RenderTaskStatus Status { get; }

        /// <summary>Exception.</summary>
        Exception Exception { get; }

        /// <summary>Task arguments.</summary>
        object Args { get; }

        /// <summary>Task execution result.</summary>
        object Result { get; }

        /// <summary>True if task is asynchronous.</summary>
        bool IsAsynchronous { get; }

        /// <summary>Starts task execution.</summary>
        /// <returns>True if task is started, false otherwise.</returns>
        /// <exception cref="System.InvalidOperationException">if task isn't created.</exception>
        bool Start();

        /// <summary>Waits for finishing of the task execution.</summary>
        /// <exception cref="System.InvalidOperationException">Not started task.</exception>
        /// <exception cref="System.OperationCanceledException">Task is canceled.</exception>
        /// <exception cref="System.AggregateException">Some exceptions occurred during task execution.</exception>
        void Wait();

        /// <summary>Same as <see cref="Wait"/>, but this method checks asynchronicy of task.</summary>
        void Sync();

        /// <summary>Cancels task execution.</summary>
        void Cancel();
    }
}
