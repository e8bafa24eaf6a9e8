namespace Alpha
{
    /// <summary>
    /// An event carried by an <see cref="IEventSink"/> such as <see cref="EventBus"/>; the bus passes it
    /// on to its subscribers unchanged.
    /// </summary>
    public interface IEvent
    {
    }
}
