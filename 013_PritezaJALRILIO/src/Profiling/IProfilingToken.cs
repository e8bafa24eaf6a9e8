namespace Priteza.JALRILIO.Profiling
{
    /// <summary>Profiling token corresponding to profiling event.</summary>
    public interface IProfilingToken : System.IDisposable
    {
        /// <summary>Marks profiling event begin.</summary>
        void BeginEvent();

        /// <summary>Marks profiling event end.</summary>
        void EndEvent();

        /// <summary>Calculates event's dutation.</summary>
        /// <returns>Event's dutation.</returns>
        /// <exception cref="System.InvalidOperationException">Token is not closed.</exception>
        System.TimeSpan GetDutation();
    }
}
