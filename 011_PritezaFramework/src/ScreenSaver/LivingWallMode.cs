namespace Priteza.Framework.ScreenSaver
{
    /// <summary>
    /// The mode of the living wall a screen saver requires before it shows its images.
    /// </summary>
    public enum LivingWallMode
    {
    }
}
