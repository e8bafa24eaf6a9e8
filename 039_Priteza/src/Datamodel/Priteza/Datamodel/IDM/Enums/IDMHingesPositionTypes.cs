namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Defines the <see cref="IDMHingesPositionTypes" />
    /// </summary>
    public enum IDMHingesPositionTypes
    {
        /// <summary>
        /// Defines the None
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines the Left
        /// </summary>
        Left = 1,

        /// <summary>
        /// Defines the Top
        /// </summary>
        Top = 2,

        /// <summary>
        /// Defines the Right
        /// </summary>
        Right = 3,

        /// <summary>
        /// Defines the Bottom
        /// </summary>
        Bottom = 4,

        /// <summary>
        /// Hinged on both sides (auto sliding glass doors that move as one front)
        /// </summary>
        Both = 5
    }
}
