namespace VeltaZa.Mediate
{
    // Summary:
    //     Background render loop state
    public enum RenderLoopState
    {
        // Summary:
        //     Skips next render loop. Useful after completing single buffer resource
        //     update
        Skip = 0,

        // Summary:
        //     Expect rendering next frame
        Render = 1,

        // Summary:
        //     Expect rendering until background task manager will be change this state
        Dynamic = 2
    }
}
