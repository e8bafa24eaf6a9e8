namespace Priteza.Framework.UI
{
    /// <summary>
    /// State of explorer mode.
    /// </summary>
    public enum ExplorerModeStates
    {
        /// <summary>
        /// Standing.
        /// </summary>
        Off,

        /// <summary>
        /// Flying.
        /// </summary>
        On,

        /// <summary>
        /// Mode is being switched  off
        /// </summary>
        SwitchedOff,

        /// <summary>
        /// Mode is being switched on
        /// </summary>
        SwitchedOn,

        // The names the explorers use: a first click switches the mode on, a second one makes it live.
        Active = SwitchedOn,
        Activated = SwitchedOn,
        LiveOn = On,
        Normal = On,
        SMART = On
    }
}
