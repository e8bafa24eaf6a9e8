namespace VeltaZa.Exporter
{
    /// <summary>
    /// Status of engine task
    /// </summary>
    /// <remarks>Should be synchronized with TASK_STATUS definition from RealTime3DEngine.h</remarks>
    public enum AsyncTaskStatus
    {
        /// <summary>
        /// These numbers must match the native task status values named in the remarks. Renumbering
        /// or reordering them changes what each status means across that boundary.
        /// </summary>
        Created = 0,
        Executing = 1,
        Canceled = 2,
        Faulted = 3,
        Completed = 4,
    }
}
