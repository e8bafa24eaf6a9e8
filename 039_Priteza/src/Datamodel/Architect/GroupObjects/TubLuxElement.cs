/*
 * A serializable LuxElement that adds no state of its own: its serialization constructor and
 * GetObjectData only defer to LuxElement.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Remoting.Messaging;
using System.Xml.Serialization;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect.GroupObjects
{
	[Serializable]
	public class TubLuxElement : LuxElement
	{
		protected TubLuxElement(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
