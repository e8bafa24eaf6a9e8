/*
 * SaniEffect holds an effect ID and a name, and leaves the effect type, its parameters and cloning
 * to subclasses. SaniLightEffect is the light variant: it carries an ObjectLight and returns it
 * both as ObjectLight and as Parameters. For serialization, the base writes m_effectID and m_name,
 * and the subclass calls the base first and then adds m_objectLight. The subclass's deserializing
 * constructor chains to the base constructor in the same way.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Priteza.Datamodel.Architect.Lights;

namespace Priteza.Datamodel.Sani
{
	[Serializable]
	public class SaniLightEffect : SaniEffect
	{
		private ObjectLight m_objectLight;

		public SaniLightEffect(uint effectID, string name, ObjectLight objectLight)
			: base(effectID, name)
		{
			this.m_objectLight = objectLight;
		}

		public ObjectLight ObjectLight
		{
			get { return m_objectLight; }
			set { m_objectLight = value; }
		}

		public override SaniEffectTypes EffectType
		{
			get { return SaniEffectTypes.Light; }
		}

		/// <summary>
		/// Parameters reads the field each time it is called, so it always reflects the latest
		/// ObjectLight assignment.
		/// </summary>
		public override object Parameters
		{
			get { return m_objectLight; }
		}

		public override SaniEffect Clone()
		{
			// Clone calls DeepClone on the current light, so it needs a non-null ObjectLight. The
			// copy gets its own light object.
			return new SaniLightEffect( EffectID, Name, (ObjectLight) ObjectLight.DeepClone() );
		}

		protected SaniLightEffect(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_objectLight = (ObjectLight)info.GetValue("m_objectLight", typeof(ObjectLight));
		}

		/// <summary>
		/// The base values are written first and m_objectLight second. The deserializing
		/// constructor reads them in the same split.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_objectLight", m_objectLight);
		}
	}

	[Serializable]
	public abstract class SaniEffect : ISerializable
	{
		private uint m_effectID;

		private string m_name;

		public abstract SaniEffectTypes EffectType
		{
			get;
		}

		public abstract object Parameters
		{
			get;
		}

		public abstract SaniEffect Clone();


		public SaniEffect(uint effectID, string name)
		{
			this.m_effectID = effectID;
			this.m_name = name;
		}

		public uint EffectID
		{
			get { return m_effectID; }
		}

		/// <summary>
		/// EffectID has no setter, so this method is the only way to change the ID after
		/// construction.
		/// </summary>
		public void SetEffectID(uint id)
		{
			m_effectID = id;
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		protected SaniEffect(SerializationInfo info, StreamingContext context)
		{
			m_effectID = info.GetUInt32("m_effectID");
			m_name = info.GetString("m_name");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_effectID", m_effectID);
			info.AddValue("m_name", m_name);
		}
	}
}
