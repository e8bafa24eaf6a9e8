/*
 * Holds the sun's direction, color, brightness and shadow parameters and keeps one SunSettings
 * snapshot per lighting mode. While the sun's parent is a Document, the Azimuth, Altitude, Color,
 * Shadow and BrightnessMultiplier accessors work on the SunSettings of the document's current
 * mode. That entry is created on first access from the sun's own fields, and each value is
 * mirrored into those fields. Without a document, only the fields are used. Visibility follows
 * whether the current mode's type is in the active-mode list, which deserialization rebuilds from
 * the settings when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Lights
{
	/// <summary> Солнце </summary>
	[Serializable]
	public class Sun : AbstractChild
	{
		/// <summary>
		/// Also the fallback for m_shadowSoftness when deserialized data lacks that entry.
		/// </summary>
		private const double DEFAULT_SUN_SHADOW_SOFTNESS = 10;
		private double m_azimuth = 125;
		private double m_altitude = 30;
		private Color m_color = Color.White;
		private bool m_autoSettings = true;
		private bool m_shadow = true;
		private float m_brightnessMultiplier = 1;
		private double m_shadowSoftness = DEFAULT_SUN_SHADOW_SOFTNESS;
		private int m_shadowsQuality = 20;
		private readonly List<SunSettings> m_settings = new List<SunSettings>();
		/// <summary>
		/// Mode types in which the sun is visible; a new sun starts with Daylight only.
		/// </summary>
		private List<LightingModeTypes> m_activeLightingModes = new List<LightingModeTypes>();

		#region Constructor

		public Sun() : base()
		{
			m_activeLightingModes.Add(LightingModeTypes.Daylight);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Pattern shared by the mode-aware properties. The getter refreshes m_azimuth from the
		/// current mode's settings, so the field keeps the last value seen and seeds settings for
		/// modes visited later. The setter updates both the settings and the field.
		/// </summary>
		public double Azimuth
		{
			get
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					m_azimuth = currentSetting.Azimuth;
				}
				return m_azimuth;
			}
			set
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					currentSetting.Azimuth = value;
				}
				m_azimuth = value;
			}
		}

		public double Altitude
		{
			get
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					m_altitude = currentSetting.Altitude;
				}
				return m_altitude;
			}
			set
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					currentSetting.Altitude = value;
				}
				m_altitude = value;
			}
		}

		public Color Color
		{
			get
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					m_color = currentSetting.Color;
				}
				return m_color;
			}
			set
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					currentSetting.Color = value;
				}
				m_color = value;
			}
		}

		/// <summary>
		/// Not stored per mode; the same value applies in every lighting mode.
		/// </summary>
		public bool AutoSettings
		{
			get { return m_autoSettings; }
			set { m_autoSettings = value; }
		}

		public bool Shadow
		{
			get
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					m_shadow = currentSetting.Shadow;
				}
				return m_shadow;
			}
			set
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					currentSetting.Shadow = value;
				}
				m_shadow = value;
			}
		}

		public float BrightnessMultiplier
		{
			get
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					m_brightnessMultiplier = currentSetting.BrightnessMultiplier;
				}
				return m_brightnessMultiplier;
			}
			set
			{
				var currentSetting = GetCurrentSettings();
				if (currentSetting != null)
				{
					currentSetting.BrightnessMultiplier = value;
				}
				m_brightnessMultiplier = value;
			}
		}

		/// <summary>
		/// While the sun is attached to a document, each read overwrites base.Visible from the
		/// active-mode list, so a value set here lasts only until the next read. When detached, the
		/// stored value is returned.
		/// </summary>
		public override bool Visible
		{
			get
			{
				if (Document == null)
				{
					return base.Visible;
				}

				base.Visible = m_activeLightingModes.Contains(Document.CurrentLightingMode.Type);

				return base.Visible;
			}
			set
			{
				base.Visible = value;
			}
		}

		public double ShadowSoftness
		{
			get { return m_shadowSoftness; }
			set { m_shadowSoftness = value; }
		}

		public int ShadowsQuality
		{
			get { return m_shadowsQuality; }
			set { m_shadowsQuality = value; }
		}

		/// <summary>
		/// A cast of Parent; null when the sun has no parent.
		/// </summary>
		public Document.Document Document
		{
			get { return (Document.Document)Parent; }
		}

		/// <summary>
		/// Matches by LightingMode.Equals, so any Daylight mode instance finds the Daylight entry.
		/// A miss creates and stores an entry seeded from the current fields, so merely reading a
		/// property can grow Settings.
		/// </summary>
		public SunSettings GetSettings(LightingMode mode)
		{
			SunSettings settings = m_settings.FirstOrDefault(sunSettings => sunSettings.LightingMode.Equals(mode));
			if (settings != null)
			{
				return settings;
			}

			settings = new SunSettings(mode, m_azimuth, m_altitude, m_color, m_brightnessMultiplier, m_shadow);
			Settings.Add(settings);
			return settings;
		}

		public List<SunSettings> Settings
		{
			get { return m_settings; }
		}

		public List<LightingModeTypes> ActiveLightingModes
		{
			get { return m_activeLightingModes; }
		}

		/// <summary>
		/// Null when detached, which makes the property accessors fall back to the fields alone.
		/// </summary>
		public SunSettings GetCurrentSettings()
		{
			if (Document != null)
			{
				return GetSettings(Document.CurrentLightingMode);
			}
			return null;
		}

		#endregion

		#region Serialization and Deserialization

		/// <inheritdoc />
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_autoSettings", m_autoSettings);
			info.AddValue("m_azimuth", m_azimuth);
			info.AddValue("m_altitude", m_altitude);
			info.AddValue("m_brightnessMultiplier", m_brightnessMultiplier);
			info.AddValue("m_color", m_color);
			info.AddValue("m_shadow", m_shadow);
			info.AddValue("m_settings", m_settings);
			info.AddValue("m_shadowSoftness", m_shadowSoftness);
			info.AddValue("m_shadowsQuality", m_shadowsQuality);
			info.AddValue("m_activeLightingModes", m_activeLightingModes);
		}

		/// <inheritdoc />
		protected Sun(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These entries are required; m_shadowSoftness, m_shadowsQuality and
			// m_activeLightingModes below have fallbacks.
			m_autoSettings = info.GetBoolean("m_autoSettings");
			m_azimuth = info.GetDouble("m_azimuth");
			m_altitude = info.GetDouble("m_altitude");
			m_brightnessMultiplier = info.GetSingle("m_brightnessMultiplier");
			m_color = (Color)info.GetValue("m_color", typeof(Color));
			m_shadow = info.GetBoolean("m_shadow");
			var sie = new SerializationInfoEx(info);
			
			m_settings = sie.GetValue<List<SunSettings>>("m_settings");
			m_shadowSoftness = sie.GetValue<double>("m_shadowSoftness", DEFAULT_SUN_SHADOW_SOFTNESS);
			m_shadowsQuality = sie.GetValue<int>("m_shadowsQuality", 20);
			// A missing entry yields null, which OnDeserializedMethod then fills in.
			m_activeLightingModes = sie.GetValue<List<LightingModeTypes>>("m_activeLightingModes", default(List<LightingModeTypes>));
		}

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			SetActiveLightingModes();
		}

		/// <summary>
		/// Keeps an existing list; otherwise derives it from the mode types in Settings. For
		/// example, settings for Daylight and a Custom mode give [Daylight, Custom].
		/// </summary>
		private void SetActiveLightingModes()
		{
			if (m_activeLightingModes != null)
			{
				return;
			}
			m_activeLightingModes = new List<LightingModeTypes>();
			foreach (SunSettings setting in Settings)
			{
				m_activeLightingModes.Add(setting.LightingMode.Type);
			}
		}

		#endregion

		#region DeepClone

		/// <summary>
		/// Detaches the sun from its document while the copy is built and reattaches it afterwards,
		/// with SelectionChangeUpdator blocked for that span. The clone is therefore made from a
		/// parentless sun.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			SelectionChangeUpdator.Blocked = true;
			var document = Document;

			if (Parent != null)
			{
				SetParent(null);
			}

			Sun newSun = new Sun(this, mapDict);

			if (document != null)
			{
				SetParent(document);
			}
			SelectionChangeUpdator.Blocked = false;
			return newSun;
		}

		private Sun(Sun s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_autoSettings = s.m_autoSettings;
			m_azimuth = s.m_azimuth;
			m_altitude = s.m_altitude;
			m_brightnessMultiplier = s.m_brightnessMultiplier;
			m_color = s.m_color;
			m_shadow = s.m_shadow;
			// Each SunSettings is deep-cloned through the shared map, so the copy gets its own
			// settings objects rather than the source's.
			m_settings = new List<SunSettings>();
			if (s.m_settings != null)
			{
				foreach (SunSettings setting in s.m_settings)
				{
					m_settings.Add((SunSettings)setting.DeepClone(mapDict));
				}
			}

			if (s.ActiveLightingModes == null)
			{
				SetActiveLightingModes();
			}
			else
			{
				// Copied element by element so that later changes to one sun's list do not affect
				// the other.
				m_activeLightingModes = new List<LightingModeTypes>();
				foreach (var lightingMode in s.ActiveLightingModes)
				{
					m_activeLightingModes.Add(lightingMode);
				}
			}

			m_shadowSoftness = s.m_shadowSoftness;
			m_shadowsQuality = s.m_shadowsQuality;
		}

		#endregion

		#region Equals and GetHashCode

		/// <summary>
		/// Built from the stored fields, not the per-mode settings, plus the document's hash when
		/// attached. It therefore changes when any field changes or the sun moves to another
		/// document.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = m_azimuth.GetHashCode();
			hash = (hash * 397) ^ m_altitude.GetHashCode();
			hash = (hash * 397) ^ m_autoSettings.GetHashCode();
			hash = (hash * 397) ^ m_color.GetHashCode();
			hash = (hash * 397) ^ m_shadow.GetHashCode();
			hash = (hash * 397) ^ m_brightnessMultiplier.GetHashCode();
			hash = (hash * 397) ^ m_shadowSoftness.GetHashCode();
			hash = (hash * 397) ^ m_shadowsQuality;

			if (Document != null)
			{
				hash = (hash * 397) ^ Document.GetHashCode();
			}
			return hash;
		}


		#endregion
	}

	/// <summary>
	/// Per-mode snapshot of the sun parameters, which the Sun accessors read and write for the
	/// current mode. Deep cloning sends its LightingMode through the clone map.
	/// </summary>
	[Serializable]
	public class SunSettings : DeepCloneable, ISerializable
	{
		private LightingMode m_lightingMode;

		private double m_azimuth;
		private double m_altitude;
		private Color m_color;
		private bool m_shadow;
		private float m_brightnessMultiplier;

		public SunSettings(LightingMode mode, double azimuth, double altitude, Color color, float multiplier, bool shadow)
		{
			LightingMode = mode;
			Azimuth = azimuth;
			Altitude = altitude;
			Color = color;
			Shadow = shadow;
			BrightnessMultiplier = multiplier;
		}

		public LightingMode LightingMode
		{
			get { return m_lightingMode; }
			set { m_lightingMode = value; }
		}

		public double Azimuth
		{
			get { return m_azimuth; }
			set { m_azimuth = value; }
		}

		public double Altitude
		{
			get { return m_altitude; }
			set { m_altitude = value; }
		}

		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public bool Shadow
		{
			get { return m_shadow; }
			set { m_shadow = value; }
		}

		public float BrightnessMultiplier
		{
			get { return m_brightnessMultiplier; }
			set { m_brightnessMultiplier = value; }
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_lightingMode", m_lightingMode);
			info.AddValue("m_azimuth", m_azimuth);
			info.AddValue("m_altitude", m_altitude);
			info.AddValue("m_brightnessMultiplier", m_brightnessMultiplier);
			info.AddValue("m_color", m_color);
			info.AddValue("m_shadow", m_shadow);
		}

		protected SunSettings(SerializationInfo info, StreamingContext context)
		{
			m_lightingMode = (LightingMode)info.GetValue("m_lightingMode", typeof(LightingMode));
			m_azimuth = info.GetDouble("m_azimuth");
			m_altitude = info.GetDouble("m_altitude");
			m_color = (Color)info.GetValue("m_color", typeof(Color));
			m_brightnessMultiplier = info.GetSingle("m_brightnessMultiplier");
			m_shadow = info.GetBoolean("m_shadow");
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new SunSettings(this, mapDict);
		}

		private SunSettings(SunSettings s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_lightingMode = (LightingMode)s.m_lightingMode.DeepClone(mapDict);
			m_azimuth = s.m_azimuth;
			m_altitude = s.m_altitude;
			m_color = s.m_color;
			m_brightnessMultiplier = s.m_brightnessMultiplier;
			m_shadow = s.m_shadow;
		}
	}
}
