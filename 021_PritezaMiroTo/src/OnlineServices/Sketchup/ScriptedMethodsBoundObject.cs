/*
 * Forwards a named event and its optional data to EventArrived subscribers; RaiseEvent does
 * nothing while none are attached.
 */
using System;

namespace Priteza.MiroTo.OnlineServices.Sketchup
{
    public class ScriptedMethodsBoundObject
    {
        public event Action<string, object> EventArrived;

        public void RaiseEvent(string eventName, object eventData = null)
        {
            EventArrived?.Invoke(eventName, eventData);
        }
    }
}
