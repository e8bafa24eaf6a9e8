namespace Priteza.Framework.Util.Native
{
    /// <summary>
    /// Window message numbers.
    /// </summary>
    public static class Constants
    {
        public const uint WM_COPYDATA = 0x004A;
    }
}
