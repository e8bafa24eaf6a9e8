namespace Priteza.JALRILIO.Core.Win32
{
    /// <summary>NativeRectangle.</summary>
    public struct NativeRectangle
    {
        /// <summary>left.</summary>
        public int left;

        /// <summary>top.</summary>
        public int top;

        /// <summary>right.</summary>
        public int right;

        /// <summary>bottom.</summary>
        public int bottom;
    }
}
