namespace VeltaZa.Exporter
{
	/// <summary>
	/// Enumeration of all supported real time 3D engines.
	/// </summary>
	public enum RealTime3DEngines
	{
		/// <summary>
		/// Priteza's legacy real time engine
		/// </summary>
		PritezaEngine1,

		/// <summary>
		/// Priteza's later engine that can be used on desktop
		/// </summary>
		EvdaNor
	}

	/// <summary>
	/// Quality of visualization effects
	/// </summary>
	public enum VisualizationEffectsQuality
	{
		/// <summary>
		/// Low quality.
		/// </summary>
		Low,

		/// <summary>
		/// Medium quality.
		/// </summary>
		Medium,

		/// <summary>
		/// High quality.
		/// </summary>
		High,

		/// <summary>
		/// Ultra high quality.
		/// </summary>
		Ultra,

		/// <summary>
		/// The default quality: the enum's zero value, Low.
		/// </summary>
		Default = Low
	}


	/// <summary>
	/// Reflection probe quality.
	/// </summary>
	public enum ReflectionProbeQuality
	{
		/// <summary>
		/// Low quality.
		/// </summary>
		Low,

		/// <summary>
		/// High quality.
		/// </summary>
		High

	}
}
