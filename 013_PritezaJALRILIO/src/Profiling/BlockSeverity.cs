namespace Priteza.JALRILIO.Profiling
{
    /// <summary>Represents profiling block severity.</summary>
    public enum BlockSeverity
    {
        /// <summary>Low level severity.</summary>
        Low,

        /// <summary>Medium level severity.</summary>
        Medium,

        /// <summary>High level severity.</summary>
        High,
    }
}
