using System;

namespace VeltaZa.Rendering.Multithreading
{
    // Summary:
    //     Background task state.
    [Flags]
    public enum BackgroundTaskState
    {
        // Summary:
        //     Current background task will be skipped.
        SkipNextLoop = 0x0,

        // Summary:
        //     Current background task waiting for update.
        WaitForUpdate = 0x1,

        // Summary:
        //     Current background task waiting for render.
        WaitForRender = 0x2,

        // Summary:
        //     Current background task waiting for update and render.
        Wait = 0x3
    }
}
