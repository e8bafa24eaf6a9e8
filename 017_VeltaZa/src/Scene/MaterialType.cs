namespace VeltaZa.Scene
{
    /// <summary>
    /// Unknown is zero, so a default-initialized material type is the error value.
    /// </summary>
    public enum MaterialType
    {
        // Summary:
        //     Error
        Unknown, 
        
        // Summary:
        //     Solid material
        FlatMirror, 
        
        // Summary:
        //     Glossiness material
        Chrome, 
        
        // Summary:
        //     Light material
        Ceramics, 
        
        // Summary:
        //     Phantom material
        Silhouette, 
        
        // Summary:
        //     Construction face material
        //     For correct working of experimental side cutting algorithm
        ConstructionFace
    }
}
