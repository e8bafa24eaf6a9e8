/*
 * Holds one RoomElement reference that can be replaced at any time; Dispose only sets that
 * reference to null.
 */
using System;
using Priteza.Datamodel.Architect;

namespace WPFControls.RoomElementsExplorer
{
    public class ElementDragDropWrapper : IDisposable
    {
        public ElementDragDropWrapper(RoomElement element)
        {
            Element = element;
        }

        public RoomElement Element { get; set; }

        public void Dispose()
        {
            Element = null;
        }
    }
}
