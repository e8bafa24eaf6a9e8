namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    /// <summary>
    /// Defines the <see cref="IDMVarOptionTypes" />
    /// </summary>
    public enum IDMVarOptionTypes
    {
        /// <summary>
        /// NULL is the value 0, so an unset option reads as NULL.
        /// </summary>
        NULL,

        /// <summary>
        /// Defines the A
        /// </summary>
        A,

        /// <summary>
        /// Defines the F
        /// </summary>
        F,

        /// <summary>
        /// Defines the K
        /// </summary>
        K,

        /// <summary>
        /// Defines the S
        /// </summary>
        S,

        /// <summary>
        /// The name the IDM tools (032) give F, the colour/material options.
        /// </summary>
        MATERIAL = F
    }
}
