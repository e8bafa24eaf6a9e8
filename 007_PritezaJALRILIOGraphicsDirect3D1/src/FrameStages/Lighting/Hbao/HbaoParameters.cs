namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao
{
	/// <summary>
	/// Represents the HBAO parameters.
	/// </summary>
	public struct HbaoParameters
	{
		/// <summary>
		/// The ambient occlusion radius.
		/// </summary>
		public float radius;

		/// <summary>
		/// Inversed number of steps in the horizon.
		/// </summary>
		public int stepSize;

		/// <summary>
		/// The horizon angle bias.
		/// </summary>
		public float angleBias;

		/// <summary>
		/// The ambient occlusion strength.
		/// </summary>
		public float strength;

		/// <summary>
		/// The ambient occlusion power exponent.
		/// </summary>
		public float powerExponent;

		/// <summary>
		/// The AO resolution mode.
		/// </summary>
		public HbaoResolutionModes resolutionMode;

		/// <summary>
		/// Size of the blur radius.
		/// </summary>
		public int blurRadius;

		/// <summary>
		/// The blur sharpness.
		/// </summary>
		public float blurSharpness;

		/// <summary>
		/// Determines whether to apply blending in AO composite.
		/// </summary>
		public bool useBlending;

		/// <summary>
		/// The camera AOV.
		/// </summary>
		public float cameraAOV;

		/// <summary>
		/// Gets a default HBAO parameters.
		/// </summary>
		public static HbaoParameters Default
		{
			get
			{
				// With these defaults the shader variant is 3, the blur variant is 8, and the
				// angle bias is about 0.1745 radians.
				return new HbaoParameters()
				{
					radius = 1.0f,
					stepSize = 4,
					angleBias = 10.0f,
					strength = 1.0f,
					powerExponent = 1.0f,
					resolutionMode = HbaoResolutionModes.FULL_RES_AO,
					blurRadius = 16,
					blurSharpness = 8.0f,
					useBlending = true,
					cameraAOV = 3.1415927f,
				};
			}
		}
	}
}
