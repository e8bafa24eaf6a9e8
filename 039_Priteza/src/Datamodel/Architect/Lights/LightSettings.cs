/*
 * Holds the parameters a light uses in one lighting mode: mode, color, radius, shadow flag and an
 * intensity. It also provides a list that skips an entry whose mode instance is already present.
 * An entry can be built from a Light, whose lumen intensity is converted to incandescent bulb
 * watts. Entries are written and read through ISerializable under fixed keys. They are deep-cloned
 * with their LightingMode passed through the shared clone map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Lights
{
	[Serializable]
	public class LightSettings : DeepCloneable, ISerializable
	{
		/// <summary>
		/// Copies the light's current color, radius, shadow and intensity, so the light must have
		/// these set before this constructor runs.
		/// </summary>
		public LightSettings(LightingMode mode, Light light)
			: this(mode, light.Color, light.Radius, light.Shadow, Light.ConvertToIncandescentLightBulbWattsFromLumen(light.IntensityLumen))
		{ }

		public LightSettings(LightingMode mode, Color color, double radius, bool shadow, double intensity)
		{
			LightingMode = mode;
			Color = color;
			Radius = radius;
			Shadow = shadow;
			Intensity = intensity;
		}

		public LightingMode LightingMode { get; set; }

		public Color Color { get; set; }

		public double Radius { get; set; }

		public bool Shadow { get; set; }
		
		public double Intensity { get; set; }

		#region Serialization and Deserialization

		protected LightSettings(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEx sie = new SerializationInfoEx(info);
			LightingMode = (LightingMode)info.GetValue("m_lightingMode", typeof(LightingMode));
			Color = (Color) info.GetValue("m_color", typeof (Color));
			Radius = info.GetDouble("m_radius");
			Shadow = info.GetBoolean("m_shadow");
			// Color is read before this line because the Intensity fallback below rescales it.
			Intensity = sie.GetValue("Intensity", OldVersionCorrection);
		}

		/// <summary>
		/// Supplies Intensity through SerializationInfoEx from the m_brightness entry: scales Color
		/// by m_brightness/100 and returns 40. For example, m_brightness 50 turns R=200 into 100.
		/// FromArgb with three components yields an opaque color.
		/// </summary>
		private double OldVersionCorrection(SerializationInfo info)
		{
			double brightness = info.GetDouble("m_brightness") * 0.01;
			Color = Color.FromArgb( (int) (Color.R*brightness), (int) (Color.G*brightness), (int) (Color.B*brightness));

			return 40;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_lightingMode", LightingMode);
			info.AddValue("m_color", Color);
			info.AddValue("m_radius", Radius);
			info.AddValue("m_shadow", Shadow);
			info.AddValue("Intensity", Intensity);
		}

		#endregion

		#region DeepClone

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new LightSettings(this, mapDict);
		}

		private LightSettings(LightSettings s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			// The mode goes through the clone map, while the value-type Color and the numbers are
			// copied directly.
			LightingMode = (LightingMode)s.LightingMode.DeepClone(mapDict);
			Color = s.Color;
			Radius = s.Radius;
			Shadow = s.Shadow;
			Intensity = s.Intensity;
		}

		#endregion
	}

	[Serializable]
	public class LightSettingsList : List<LightSettings>
	{
		/// <summary>
		/// Compares modes with ==, which LightingMode does not overload, so only the very same
		/// LightingMode instance counts as a duplicate; the first setting added for that instance
		/// wins.
		/// </summary>
		public new void Add(LightSettings item)
		{
			foreach (var t in this)
			{
				if(t.LightingMode == item.LightingMode)
				{
					return;
				}
			}
			base.Add(item);
		}

		/// <summary>
		/// Contains uses whatever equality LightSettings inherits, and each remaining item still
		/// passes through the per-mode check in Add.
		/// </summary>
		public new void AddRange(IEnumerable<LightSettings> collection)
		{
			foreach (LightSettings item in collection)
			{
				if(Contains(item))
				{
					continue;
				}
				Add(item);
			}
		}
	}
}
