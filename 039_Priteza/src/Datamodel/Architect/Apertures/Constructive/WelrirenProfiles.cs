namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    /// <summary>
    /// Data of the Welriren window systems.
    /// </summary>
    public static class WelrirenProfiles
    {
        /// <summary>
        /// Handle id a new builder starts with; 0 is no handle (HandleElement finds no object for it).
        /// </summary>
        public const uint DEFAULT_HANDLE_ID = 0;
    }
}
