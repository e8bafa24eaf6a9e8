namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao
{
	using System;
	using System.Runtime.InteropServices;
	using global::SharpDX;
	using global::SharpDX.Direct3D11;
	using GalmeRel;
	using GalmeRel.Shapes2;
	using Buffer = global::SharpDX.Direct3D11.Buffer;

	/// <summary>
	/// Defines object that manages the constant buffer that holds HBAO parameters.
	/// </summary>
	public class HbaoConstantBuffer : IDisposable
	{
		/// <summary>
		/// The HBAO parameters structure.
		/// </summary>
		private struct ShaderStruct //NOTE: size must align with the vec4 size to optimize speed
		{
			/// <summary>
			/// Size of the structure in bytes.
			/// </summary>
			public const int SIZE_OF = 176;

			/// <summary>
			/// The projection inversed matrix.
			/// </summary>
			public Float4x4 ProjInv;

			/// <summary>
			/// The resolution in full viewport.
			/// </summary>
			public Float2 FullResolution;

			/// <summary>
			/// The inverse resolution in full viewport.
			/// </summary>
			public Float2 InvFullResolution;

			/// <summary>
			/// The ambient occlusion resolution.
			/// </summary>
			public Float2 AOResolution;

			/// <summary>
			/// The inverse ambient occlusion resolution.
			/// </summary>
			public Float2 InvAOResolution;

			/// <summary>
			/// The focal length.
			/// </summary>
			public Float2 FocalLen;

			/// <summary>
			/// The inverse focal length.
			/// </summary>
			public Float2 InvFocalLen;

			/// <summary>
			/// The UV-To-View constant A.
			/// </summary>
			public Float2 UVToViewA;

			/// <summary>
			/// The UV-To-View constant B
			/// </summary>
			public Float2 UVToViewB;

			/// <summary>
			/// The radius of effect.
			/// </summary>
			public float R;

			/// <summary>
			/// The squared radius of effect.
			/// </summary>
			public float R2;

			/// <summary>
			/// The negated inversed squared radius of effect.
			/// </summary>
			public float NegInvR2;

			/// <summary>
			/// The maximum radius in pixels.
			/// </summary>
			public float MaxRadiusPixels;

			/// <summary>
			/// The horizon angle bias.
			/// </summary>
			public float AngleBias;

			/// <summary>
			/// The tangenter of horizon angle bias.
			/// </summary>
			public float TanAngleBias;

			/// <summary>
			/// Ambient occlusion power exponent.
			/// </summary>
			public float PowExponent;

			/// <summary>
			/// Ambient occlusion strength.
			/// </summary>
			public float Strength;

			/// <summary>
			/// The blur depth threshold.
			/// </summary>
			public float BlurDepthThreshold;

			/// <summary>
			/// The blur fallof.
			/// </summary>
			public float BlurFalloff;

			/// <summary>
			/// Dummy value to maintain 16bytes alignment.
			/// </summary>
			public Float2 dummy;
		};

		/// <summary>
		/// The HBAO parameters.
		/// </summary>
		private HbaoConstantBuffer.ShaderStruct data;

		/// <summary>
		/// The full buffer width.
		/// </summary>
		private int m_FullWidth;

		/// <summary>
		/// The full buffer height.
		/// </summary>
		private int m_FullHeight;

		/// <summary>
		/// The AO texture width.
		/// </summary>
		private int m_AOWidth;

		/// <summary>
		/// The AO texture height.
		/// </summary>
		private int m_AOHeight;

		/// <summary>
		/// The radius scale.
		/// </summary>
		private float m_RadiusScale;

		/// <summary>
		/// The blur sharpness.
		/// </summary>
		private float m_BlurSharpness;

		/// <summary>
		/// The blur radius.
		/// </summary>
		private int m_BlurRadius;

		/// <summary>
		/// The FOV angle in radians.
		/// </summary>
		private float m_FovyRad;

		/// <summary>
		/// The scene scale.
		/// </summary>
		private float m_SceneScale;

		/// <summary>
		/// The HBAO shader identifier.
		/// </summary>
		private int m_HBAOShaderId;

		/// <summary>
		/// The blur shader identifier.
		/// </summary>
		private int m_BlurShaderId;

		/// <summary>
		/// The shader constant buffer.
		/// </summary>
		private Buffer m_pParamsCB;

		/// <summary>
		/// Gets the AO texture width.
		/// </summary>
		/// <returns>The AO texture width.</returns>
		public int GetAOWidth()
		{
			return m_AOWidth;
		}

		/// <summary>
		/// Gets the AO texture height.
		/// </summary>
		/// <returns>The AO texture height.</returns>
		public int GetAOHeight()
		{
			return m_AOHeight;
		}

		/// <summary>
		/// Sets the FOV angle in radians.
		/// </summary>
		/// <param name="FovyRad">The FOV angle in radians.</param>
		public void SetFovy(float FovyRad)
		{
			this.m_FovyRad = FovyRad;
		}

		/// <summary>
		/// Gets the HBAO shader identifier.
		/// </summary>
		/// <returns>The HBAO shader identifier.</returns>
		public int GetHBAOShaderId()
		{
			return m_HBAOShaderId;
		}

		/// <summary>
		/// Gets the blur shader identifier.
		/// </summary>
		/// <returns>The blur shader identifier.</returns>
		public int GetBlurShaderId()
		{
			return m_BlurShaderId;
		}

		/// <summary>
		/// Gets the shader constant buffer.
		/// </summary>
		/// <returns>The shader constant buffer.</returns>
		public Buffer GetCB()
		{
			return m_pParamsCB;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HbaoConstantBuffer"/> class.
		/// </summary>
		/// <param name="pD3DDevice">The Direct3D device.</param>
		public HbaoConstantBuffer(Device pD3DDevice)
		{
			var desc = new BufferDescription
			{
				SizeInBytes = HbaoConstantBuffer.ShaderStruct.SIZE_OF,
				Usage = ResourceUsage.Dynamic,
				BindFlags = BindFlags.ConstantBuffer,
				CpuAccessFlags = CpuAccessFlags.Write
			};

			m_pParamsCB = new Buffer(pD3DDevice, desc);
		}

		/// <summary>
		/// Sets the AO parameters.
		/// </summary>
		/// <param name="parameters">The HBAO parameters.</param>
		public void SetAOParameters(HbaoParameters parameters)
		{
			// The radius is floored at a tiny positive value so that R, R2 and NegInvR2 stay
			// finite; a zero or negative radius would otherwise give a division by zero in
			// NegInvR2.
			this.m_RadiusScale = Math.Max(parameters.radius, 0.00000001f);
			this.m_BlurSharpness = parameters.blurSharpness;
			this.m_BlurRadius = parameters.blurRadius;
			// The shader variant index is the step size minus one, kept within 0..7; for example
			// stepSize 4 selects variant 3, and any value of 9 or more selects variant 7.
			this.m_HBAOShaderId = GalmeRel.MathF.Clamp(parameters.stepSize - 1, 0, 7);
			// The blur variant is half the blur radius, capped at 8; for example the default
			// radius 16 gives variant 8, and radius 5 gives 2.
			this.m_BlurShaderId = Math.Min(this.m_BlurRadius >> 1, 8);

			this.data.PowExponent = parameters.powerExponent;
			this.data.Strength = parameters.strength;
			// Converts the bias from degrees to radians; the default 10 degrees gives about
			// 0.1745.
			this.data.AngleBias = parameters.angleBias * 0.017453292f;
			this.data.TanAngleBias = (float)Math.Tan(this.data.AngleBias);

			// The blur Gaussian sigma is half of radius plus one; radius 16 gives sigma 8.5, so
			// falloff is 1.442695 / 144.5, about 0.00998.
			float sigma = ((float)this.m_BlurRadius + 1.0f) * 0.5f;
			// 1.442695 is 1/ln 2, which lets the shader evaluate the Gaussian weight with exp2
			// instead of exp.
			this.data.BlurFalloff = 1.442695f / (2.0f * sigma * sigma);
		}

		/// <summary>
		/// Sets the camera parameters.
		/// </summary>
		/// <param name="projInv">The projection inversed matrix.</param>
		/// <param name="sceneScale">The scene scale.</param>
		public void SetCameraParameters(ref Float4x4 projInv, float sceneScale)
		{
			this.m_SceneScale = sceneScale;

			data.ProjInv = projInv;
		}

		/// <summary>
		/// Sets the full resolution.
		/// </summary>
		/// <param name="Width">The viewport width.</param>
		/// <param name="Height">The viewport height.</param>
		public void SetFullResolution(int Width, int Height)
		{
			m_FullWidth = Width;
			m_FullHeight = Height;

			data.FullResolution = new Float2((float)Width, (float)Height);
			data.InvFullResolution = new Float2(1.0f / Width, 1.0f / Height);
			// Radius in pixels is limited to a tenth of the shorter viewport side; a 1920x1080
			// viewport gives 108.
			data.MaxRadiusPixels = 0.1f *
				Math.Min(data.FullResolution[0], data.FullResolution[1]);
		}

		/// <summary>
		/// Updates the scene scale constants.
		/// </summary>
		public void UpdateSceneScaleConstants()
		{
			// Uses m_SceneScale and m_RadiusScale, so SetAOParameters and SetCameraParameters must
			// run before this.
			data.R = m_RadiusScale * m_SceneScale;
			data.R2 = data.R * data.R;
			data.NegInvR2 = -1.0f / data.R2;
			// A zero blur sharpness makes this threshold infinite.
			data.BlurDepthThreshold = 1.6651093f * (m_SceneScale / m_BlurSharpness);
		}

		/// <summary>
		/// Updates the AO resolution constants.
		/// </summary>
		/// <param name="AOResolutionMode">The AO resolution mode.</param>
		public void UpdateAOResolutionConstants(HbaoResolutionModes AOResolutionMode)
		{
			// Half mode divides each dimension with integer truncation; 1921x1081 gives 960x540.
			int resMultiplier = (AOResolutionMode == HbaoResolutionModes.HALF_RES_AO) ? 2 : 1;

			m_AOWidth = m_FullWidth / resMultiplier;
			m_AOHeight = m_FullHeight / resMultiplier;

			float width = m_AOWidth;
			float height = m_AOHeight;
			data.AOResolution = new Float2(width, height);
			data.InvAOResolution = data.AOResolution.Inverse();

			// The X focal length is scaled by height over width so that view-space X and Y share
			// one scale; a 90 degree field of view on 16:9 gives about 0.5625 and 1.0.
			data.FocalLen = new Float2(1.0f / (float)Math.Tan(m_FovyRad * 0.5f) * (height / width),
								1.0f / (float)Math.Tan(m_FovyRad * 0.5f));
			data.InvFocalLen = data.FocalLen.Inverse();

			// Together A and B map UV in 0..1 to view-space XY at unit depth: uv * A + B, with Y
			// flipped because UV grows downward.
			data.UVToViewA = new Float2(2.0f * data.InvFocalLen[0], -2.0f * data.InvFocalLen[1]);
			data.UVToViewB = new Float2(-1.0f * data.InvFocalLen[0], 1.0f * data.InvFocalLen[1]);
		}

		/// <summary>
		/// Updates the constant buffer using the Direct3D device context.
		/// </summary>
		/// <param name="pDeviceContext">The Direct3D device context.</param>
		public void UpdateSubresource(DeviceContext pDeviceContext)
		{
			// WriteDiscard gives a fresh region, so the whole structure is rewritten every time;
			// partial updates would leave the rest undefined.
			DataBox desc = pDeviceContext.MapSubresource(m_pParamsCB, 0, MapMode.WriteDiscard, MapFlags.None);
			// The marshalled struct must match SIZE_OF, 176 bytes, the size the buffer was created
			// with; adding a field without resizing overruns the mapping.
			Marshal.StructureToPtr(data, desc.DataPointer, false);
			pDeviceContext.UnmapSubresource(m_pParamsCB, 0);
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			m_pParamsCB.Dispose();
		}
	};
}
