namespace Priteza.Framework.UI.Messages
{
    /// <summary>
    /// A request that the UI manager queues and hands to its subscribers once the program is idle,
    /// e.g. a change of the work mode; Sender is who asked for it.
    /// </summary>
    public interface IMessage
    {
        object Sender { get; }
    }
}
