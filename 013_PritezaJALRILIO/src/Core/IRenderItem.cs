namespace Priteza.JALRILIO.Core
{
    /// <summary>Item passed to internal asynchronous method.</summary>
    public interface IRenderItem
    {
        /// <summary>Performs async action.</summary>
        void Perform();
    }
}
