namespace Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials
{
    /// <summary>
    /// Defines the <see cref="LineThickness" />
    /// </summary>
    public enum LineThickness
    {
        /// <summary>
        /// Undefined is -1, so the default value of a field of this type is Slim, not Undefined.
        /// </summary>
        Undefined = -1,

        Slim = 0,

        Thin = 1,

        Normal = 2,

        Thick = 3,
        // The name MiroTo's material properties use for a contour without line.
        NoLine = Undefined
    }
}
