using System;

namespace WPFControls.Utils
{
    /// <summary>
    /// Processor affinity masks: one bit per logical processor, as Process.ProcessorAffinity takes them.
    /// </summary>
    static class ProcessorAffinityHelper
    {
        /// <summary>
        /// Mask with the bits of all logical processors of this machine set.
        /// </summary>
        public static IntPtr AllCoresAffinityMask
        {
            get
            {
                int count = Math.Min(Environment.ProcessorCount, IntPtr.Size * 8);
                long mask = count >= IntPtr.Size * 8 ? -1L : (1L << count) - 1;
                return new IntPtr(mask);
            }
        }
    }
}
