namespace VeltaZa.Rendering.DrawingEffects
{
    // Summary:
    //     Screen space effect type.
    public enum ScreenSpaceEffectType
    {
        // Summary:
        //     Screen space effect before all others.
        Pre,

        // Summary:
        //     Screen space effect after all others.
        Post
    }
}
