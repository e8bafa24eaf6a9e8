namespace ApertureTools
{
    /// <summary>
    /// The wall tools' snapping switch: on at the start, toggled with Shift while walls are drawn,
    /// and suspended while an edit wants the cursor free.
    /// </summary>
    public static class RoomCommand
    {
        private static bool snapEnabled = true;
        private static bool snapSuspended;

        public static bool IsSnapEnabled()
        {
            return snapEnabled && !snapSuspended;
        }

        public static void SetSnapEnabled(bool enabled)
        {
            snapEnabled = enabled;
        }

        public static void SetSnapSuspended(bool suspended)
        {
            snapSuspended = suspended;
        }
    }
}
