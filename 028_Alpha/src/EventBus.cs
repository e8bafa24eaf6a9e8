/*
 * Relays each pushed event synchronously to the EventPushed subscribers; with none subscribed, a
 * push does nothing.
 */
using System;

namespace Alpha
{
  public class EventBus : IEventSink
  {
    public event Action<IEvent> EventPushed;

    protected virtual void OnEventPushed(IEvent obj)
    {
      var handler = EventPushed;
      if (handler != null) handler(obj);
    }

    public void PushEvent(IEvent busEvent)
    {
      OnEventPushed(busEvent);
    }
  }
}
