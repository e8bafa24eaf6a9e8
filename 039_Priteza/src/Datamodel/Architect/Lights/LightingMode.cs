/*
 * Identifies a lighting mode by its type, with a name for custom modes and an optional Sky. It
 * finds modes, and the lights that carry settings for a mode, in a Document. Two modes of the same
 * non-Custom type are equal whatever their names, while Custom modes also need equal names and
 * types. Sun.GetSettings and LightingModeList match entries by this equality.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Lights
{
	[Serializable]
	public class LightingMode : DeepCloneable, ISerializable
	{
		private string m_name;
		private LightingModeTypes m_type;
		private Sky m_sky = Sky.None;

		/// <summary>
		/// Only Custom receives a name here; other types keep Name null, so ToString returns null
		/// for them.
		/// </summary>
		public LightingMode(LightingModeTypes mode)
		{
			if (mode.Equals(LightingModeTypes.Custom))
			{
				Name = "Custom";
			}
			Type = mode;
		}

		public LightingMode(string name)
		{
			Name = name;
			Type = LightingModeTypes.Custom;
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public LightingModeTypes Type
		{
			get
			{
				return m_type;
			}
			private set
			{
				m_type = value;
			}
		}

		public Sky Sky
		{
			get { return m_sky; }
			set { m_sky = value; }
		}

		/// <summary>
		/// Collects, in document order, the document's lights for which GetSettings(this) is
		/// non-null; the list is empty when none match.
		/// </summary>
		public List<Light> GetLights(Document.Document doc)
		{
			var lights = new List<Light>();
			foreach (var light in doc.Lights)
			{
				if (light.GetSettings(this) != null)
				{
					lights.Add(light);
				}
			}

			return lights;
		}

		/// <summary>
		/// Returns the first mode of the given type, or null when the document has none; throws on
		/// a null document.
		/// </summary>
		public static LightingMode GetLightMode(Document.Document document, LightingModeTypes type)
		{
			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			foreach (var item in document.LightingModes)
			{
				if (item.Type == type)
				{
					return item;
				}
			}

			return null;
		}

		public override string ToString()
		{
			return Name;
		}

		#region Equals & Hash

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// An exact type check, so an instance of a derived type is never equal to a
			// LightingMode.
			if (obj.GetType() != typeof(LightingMode))
			{
				return false;
			}

			return Equals((LightingMode)obj);
		}

		public bool Equals(LightingMode obj)
		{
			if (ReferenceEquals(obj, null))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// Non-Custom modes match on type alone; for example, two Daylight modes with different
			// names are equal.
			if (obj.Type == Type && !Type.Equals(LightingModeTypes.Custom))
			{
				return true;
			}
			return Equals(obj.m_name, m_name) && Equals(obj.m_type, m_type);
		}

		public override int GetHashCode()
		{
			return ((m_name != null ? m_name.GetHashCode() : 0) * 397) ^ m_type.GetHashCode();
		}

		#endregion

		#region Serialization and Deserialization

		protected LightingMode(SerializationInfo info, StreamingContext context)
		{
			m_name = info.GetString("m_name");
			m_type = (LightingModeTypes)info.GetValue("m_type", typeof(LightingModeTypes));
			var sie = new SerializationInfoEx(info);
			// m_sky falls back to Sky.None when the stored data has no such entry.
			m_sky = sie.GetValue("m_sky", Sky.None);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_name", m_name);
			info.AddValue("m_type", m_type);
			info.AddValue("m_sky", m_sky);
		}

		#endregion

		#region DeepClone

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new LightingMode(this, mapDict);
		}

		private LightingMode(LightingMode s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_name = s.m_name;
			m_type = s.m_type;
			m_sky = CopyIfNotNull(s.m_sky, mapDict);
		}

		#endregion
	}

	[Serializable]
	public class LightingModeList : List<LightingMode>
	{
		/// <summary>
		/// Duplicates are detected with LightingMode.Equals, so a second Daylight mode is ignored
		/// even if it is a different instance.
		/// </summary>
		public new void Add(LightingMode item)
		{
			if (Contains(item))
			{
				return;
			}
			base.Add(item);
		}

		/// <summary>
		/// If any item of the collection is already present, the method returns and nothing is
		/// added. Otherwise every item is appended, including repeats within the collection itself.
		/// </summary>
		public new void AddRange(IEnumerable<LightingMode> collection)
		{
			foreach (LightingMode item in collection)
			{
				if(Contains(item))
				{
					return;
				}
			}

			base.AddRange(collection);
		}
	}
}
