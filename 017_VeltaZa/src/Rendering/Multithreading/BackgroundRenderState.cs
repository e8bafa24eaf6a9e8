namespace VeltaZa.Rendering.Multithreading
{
    // Summary:
    //     Background task state.
    public enum BackgroundRenderState
    {
        // Summary:
        //     Render loop not initialized.
        NotInitialized,

        // Summary:
        //     Rendering of the next frame will change resource
        //     state.
        ChangeSettings,

        // Summary:
        //     Render loop is running.
        Loop,

        // Summary:
        //     Render context is lost.
        FailState,

        // Summary:
        //     Render loop is sleeping.
        Sleep,

        // Summary:
        //     Render loop in after sleeping state.
        AfterSleep
    }
}
