namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>
    /// Values follow declaration order, so Standard is 0 and the default.
    /// </summary>
    public enum RoofCornerTypes
    {
        /// <summary>
        /// Stondard corner always 90 degrees is angles
        /// </summary>
        Standard,
        /// <summary>
        /// corners defined as triangle (this not standard position for model that is base for roof when model is rotated this corner not more be triangular) 
        /// </summary>
        Triangular,
        Need = 2,
        Swale = 3,
    }
}
