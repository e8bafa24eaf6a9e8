/*
 * Holds a flag that Cancel sets, writing a log line, and Reset clears; callers poll
 * IsCancellationRequested.
 */
namespace Priteza.JALRILIO.Views
{
    using Priteza.JALRILIO.Tools;
    
    public class FrameCancellationToken
    {
        public bool IsCancellationRequested { get; private set; }

        public void Cancel()
        {
            IsCancellationRequested = true;
            VE2Logger.WriteLine("Render cancellation requested.");
        }

        public void Reset()
        {
            IsCancellationRequested = false;
        }
    }
}
