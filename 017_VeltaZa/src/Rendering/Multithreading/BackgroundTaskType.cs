namespace VeltaZa.Rendering.Multithreading
{
    // Summary:
    //     Type of background task.
    public enum BackgroundTaskType
    {
        // Summary:
        //     Execute view only one time.
        OneTime,

        // Summary:
        //     Execute view more than one time.
        MultiTimes,

        // Summary:
        //     Task executes almost every frame.
        Dynamic
    }
}
