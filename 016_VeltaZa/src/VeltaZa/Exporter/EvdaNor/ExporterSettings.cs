using System;
using GalmeRel;

// Do not change the namespace name!
namespace VeltaZa.Exporter.EvdaNor
{
	/// <summary>
	/// Contains all data needed for the exporter regarding its settings.
	/// </summary>
	public class ExporterSettings
	{
		private LightingSettings lighting;
		private ReflectionSettings reflection;
		private GlobalIlluminationSettings globalIllumination;
		private ShadowSettings shadows;
		private AntialiasingSettings antialiasing;
		private TonemapperSettings tonemapper;
		/// <summary>
		/// Defaults to true, so every property set raises SettingsChanged unless a caller turns
		/// this off first. Set it to false to apply several groups in a row without raising one
		/// event per group.
		/// </summary>
		public bool FireSettingsChangedOnChange { get; set; } = true;
		/// <summary>
		/// Raised synchronously inside each setter, after the backing field is stored. Handlers
		/// therefore already see the new value when they read it.
		/// </summary>
		public event EventHandler SettingsChanged;

		/// <summary>
		/// Gets or sets the lighting settings.
		/// </summary>
		/// <value>The lighting settings.</value>
		public LightingSettings Lighting
		{
			get => lighting;
			set
			{
				// The event is raised even when the new value equals the old one; there is no
				// comparison before it.
				lighting = value;
				if (FireSettingsChangedOnChange)
				{
					SettingsChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Gets or sets the reflection settings.
		/// </summary>
		/// <value>The reflection settings.</value>
		public ReflectionSettings Reflection
		{
			get => reflection;
			set
			{
				reflection = value;
				if (FireSettingsChangedOnChange)
				{
					SettingsChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Gets or sets the global illumination settings.
		/// </summary>
		/// <value>The global illumination settings.</value>
		public GlobalIlluminationSettings GlobalIllumination
		{
			get => globalIllumination;
			set
			{
				globalIllumination = value;
				if (FireSettingsChangedOnChange)
				{
					SettingsChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Gets or sets the shadow settings.
		/// </summary>
		/// <value>The shadow settings.</value>
		public ShadowSettings Shadows
		{
			get => shadows;
			set
			{
				shadows = value;
				if (FireSettingsChangedOnChange)
				{
					SettingsChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Gets or sets the antialiasing settings.
		/// </summary>
		/// <value>The antialiasing settings.</value>
		public AntialiasingSettings Antialiasing
		{
			get => antialiasing;
			set
			{
				antialiasing = value;
				if (FireSettingsChangedOnChange)
				{
					SettingsChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Gets or sets the tonemapper settings.
		/// </summary>
		/// <value>The tonemapper settings.</value>
		public TonemapperSettings Tonemapper
		{
			get => tonemapper;
			set
			{
				tonemapper = value;
				if (FireSettingsChangedOnChange)
				{
					SettingsChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// A property, not a field, so each read builds a fresh instance with no subscribers. The
		/// event raised by the initializer setters reaches no one.
		/// </summary>
		public static ExporterSettings Limited => new ExporterSettings()
		{
			Lighting = LightingSettings.Limited,
			Reflection = ReflectionSettings.Low,
			GlobalIllumination = GlobalIlluminationSettings.Low,
			Antialiasing = AntialiasingSettings.Low,
			Tonemapper = TonemapperSettings.Limited,
			Shadows = ShadowSettings.Low,
		};

		/// <summary>
		/// Differs from Limited only in the Lighting and Tonemapper presets; the other four groups
		/// use the same Low presets.
		/// </summary>
		public static ExporterSettings Default => new ExporterSettings()
		{
			Lighting = LightingSettings.Default,
			Reflection = ReflectionSettings.Low,
			GlobalIllumination = GlobalIlluminationSettings.Low,
			Antialiasing = AntialiasingSettings.Low,
			Tonemapper = TonemapperSettings.Default,
			Shadows = ShadowSettings.Low,
		};
	}
}
