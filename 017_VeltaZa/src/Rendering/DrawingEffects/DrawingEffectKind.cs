namespace VeltaZa.Rendering.DrawingEffects
{
    // Summary:
    //     Drawing effects must be drawn in predefined order.
    public enum DrawingEffectKind
    {
        // Summary:
        //     Services effect. Optics traps, grids and all others services effects
        //     are here.
        Services, 
        
        // Summary:
        //     Opaque effectslike common room geometry must be here.
        Opaque, 
        
        // Summary:
        //     Effects between geometry and transparent effects. By default shadows are
        //     here.
        Middle,
        
        // Summary:
        //     Transparents effects. Fog, GUI are here.
        Transparent, 
        
        // Summary:
        //     Effects will be drawn without depth and stencil check.
        Dynamic,

        /// <summary>
        /// Values follow declaration order, so inserting a member shifts every later value. Append
        /// new kinds at the end if values are stored or compared.
        /// </summary>
        Gui,

        Pre,

        Post
    }
}
