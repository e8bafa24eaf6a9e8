/*
 * A serializable snapshot of a container's data: a chain line plus one light. Both are fixed after
 * construction and are saved under the keys "ChainLine" and "Light".
 */
using System;
using System.Runtime.Serialization;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect.Lights.LightContainers
{
	[Serializable]
	public class LightContainerData : System.Runtime.Serialization.ISerializable
	{
		public LightContainerData(Light light, IChainLine line)
			: this(line)
		{
			Light = light;
		}

		/// <summary>
		/// Used by subclasses that carry other data. With this constructor, Light stays null.
		/// </summary>
		protected LightContainerData(IChainLine line)
		{
			ChainLine = line;
		}

		public IChainLine ChainLine
		{
			get;
			private set;
		}
		public Light Light
		{
			get;
			private set;
		}

		#region ISerializable
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ChainLine", ChainLine);
			info.AddValue("Light", Light);
		}

		/// <summary>
		/// The keys must match GetObjectData. A null Light written there is read back as null.
		/// </summary>
		protected LightContainerData(SerializationInfo info, StreamingContext context)
		{
			ChainLine = (IChainLine)info.GetValue("ChainLine", typeof(IChainLine));
			Light = (Light)info.GetValue("Light", typeof(Light));
		}
		#endregion
	}
}
