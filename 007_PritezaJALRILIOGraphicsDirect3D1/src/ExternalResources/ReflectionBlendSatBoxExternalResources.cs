/*
 * Builds the resources for a reflection blend that combines several weighted box filters read from
 * summed-area tables. The constructor checks that the pass count is a multiple of three, computes
 * one size and weight entry per pass, and writes them into an immutable constant buffer per
 * viewport. It then compiles the blend shader with the pass count baked in as a macro. The
 * allocator maps the view's low, medium or high quality flag to 3, 9 or 24 passes, and asks for
 * reallocation when the flag later maps to a different count than the existing resources hold.
 */
using System;
using System.IO;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Views;
using GalmeRel;
using Rectangle = GalmeRel.Rectangle;
using Buffer = SharpDX.Direct3D11.Buffer;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
	public class ReflectionBlendSatBoxExternalResources : SatExternalResources
	{
		/// <summary>
		/// Each level produces three boxes (wide, tall and square), so the pass count must be a
		/// multiple of this value.
		/// </summary>
		private const int NUMBER_BOX_FILTERS_PER_LEVEL = 3;

		private readonly ICachedResourceToken m_blendSATBoxPSToken;
		public PixelShader BlendSATBoxPS => m_resourceManager.PixelShadersCache[m_blendSATBoxPSToken];

		public readonly Buffer[] OffsetConstants;
		public int NumberBoxFilterPasses { get; }

		public ReflectionBlendSatBoxExternalResources(Direct3D11ResourceManager resourceManager, Rectangle[] viewports, bool isSimultaneousViewportsPass, int numberBoxFilterPasses)
			: base(resourceManager, viewports, isSimultaneousViewportsPass)
		{
			if (numberBoxFilterPasses % NUMBER_BOX_FILTERS_PER_LEVEL != 0) throw new ArgumentException("numberBoxFilterPasses", "Value must be a multiple of three.");

			NumberBoxFilterPasses = numberBoxFilterPasses;

			//Create Offset Constant buffers
			CalculateBoxSizesAndWeight(numberBoxFilterPasses, out var boxData);

			// Two floats of size, one float of weight and one padding int make 16 bytes per entry;
			// 24 passes therefore need 384 bytes.
			const int sizeof_BoxDataElement = 2 * sizeof(float) + 1 * sizeof(float) + 1 * sizeof(int);

			int constantsSize = sizeof_BoxDataElement * numberBoxFilterPasses;

			BufferDescription bufferDesc = new BufferDescription
			{
				SizeInBytes = constantsSize,
				Usage = ResourceUsage.Immutable,
				BindFlags = BindFlags.ConstantBuffer,
				CpuAccessFlags = CpuAccessFlags.None
			};

			// Sized by the viewport count passed in, and every buffer receives the same box data,
			// since the box data does not depend on the viewport.
			OffsetConstants = new Buffer[viewports.Length];
			using (var stream = new SharpDX.DataStream(constantsSize, true, true))
			{
				for (int i = 0; i < viewports.Length; i++)
				{
					// The shared stream is rewound so each buffer gets its own full copy of the
					// entries, written from the start.
					stream.Seek(0, SeekOrigin.Begin);
					foreach (BoxDataElement boxDataElement in boxData)
					{
						stream.Write(boxDataElement.BoxSizes.X);
						stream.Write(boxDataElement.BoxSizes.Y);
						stream.Write(boxDataElement.BoxWeight);

						// Add one integer to ensure proper alignment of float4 array.
						stream.Write(0);
					}
					stream.Seek(0, SeekOrigin.Begin);
					OffsetConstants[i] = new Buffer(resourceManager.Device, stream, bufferDesc) { DebugName = "SatBoxConstants" };
				}
			}

			// The shader receives the pass count as a compile-time constant, so the buffer layout
			// and the shader's array length always agree for this instance.
			var numberOfPasses = new[] { new ShaderMacro("NUMBER_BOX_FILTER_PASSES", numberBoxFilterPasses) };

			m_blendSATBoxPSToken = m_resourceManager.PixelShadersCache.Allocate("LightingBlend_SatBox.hlsl", "BlendSATBoxPS", numberOfPasses);
		}

		/// <summary>
		/// Every entry in a level first gets that level's normal PDF divided by three, then every
		/// entry gets an equal share of whatever the PDF values left short of 1, so the weights sum
		/// to 1. Example: 3 passes make one level with PDF p at 0; each box gets p/3 + (1 - p)/3 =
		/// 1/3, with sizes (1, 0.5), (0.5, 1) and (0.75, 0.75).
		/// </summary>
		private static void CalculateBoxSizesAndWeight(int numberBoxFilterPasses, out BoxDataElement[] boxData)
		{
			//Calculate box sizes
			boxData = new BoxDataElement[numberBoxFilterPasses];
			// Number of levels, e.g. 24 passes give 8 levels, and level i is weighted by the PDF
			// evaluated at i.
			int step = numberBoxFilterPasses / NUMBER_BOX_FILTERS_PER_LEVEL;
			NormalDist normalDist = new NormalDist(0, 1);
			double totalPDF = 0;
			for (int i = 0; i < step; i++)
			{
				double pdf = normalDist.PDF(i);
				totalPDF += pdf;
				float weightPerBox = (float)(pdf / NUMBER_BOX_FILTERS_PER_LEVEL);

				// Sizes grow linearly with the level, reaching 1 at the last level; with 8 levels,
				// level 0 has sizeCommon 0.125.
				float sizeCommon = ((float)i + 1) / step;
				float sizeMinH = sizeCommon * 0.5f;
				float sizeMinW = sizeCommon * 0.75f;
				boxData[(i * NUMBER_BOX_FILTERS_PER_LEVEL) + 0] = new BoxDataElement { BoxSizes = new Float2(sizeCommon, sizeMinH), BoxWeight = weightPerBox };
				boxData[(i * NUMBER_BOX_FILTERS_PER_LEVEL) + 1] = new BoxDataElement { BoxSizes = new Float2(sizeMinH, sizeCommon), BoxWeight = weightPerBox };
				boxData[(i * NUMBER_BOX_FILTERS_PER_LEVEL) + 2] = new BoxDataElement { BoxSizes = new Float2(sizeMinW, sizeMinW), BoxWeight = weightPerBox };
			}

			// Spread over all passes, not only levels, so every box gets the same added amount.
			float weightRemainder = (float)((1.0 - totalPDF) / numberBoxFilterPasses);
			for (int i = 0; i < numberBoxFilterPasses; i++)
			{
				boxData[i].BoxWeight += weightRemainder;
			}
		}

		#region Nested type: BoxDataElement

		private struct BoxDataElement
		{
			public Float2 BoxSizes;
			public float BoxWeight;
		}

		#endregion

		public override void Dispose()
		{
			base.Dispose();

			m_resourceManager.PixelShadersCache.Free(m_blendSATBoxPSToken);

			for (int i = 0; i < OffsetConstants.GetLength(0); i++)
			{
				OffsetConstants[i].Dispose();
				OffsetConstants[i] = null;
			}
		}
	}

	public class ReflectionBlendSatBoxExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
	{
		/// <summary>
		/// Each count is a multiple of three: low is one level, medium three levels, high eight
		/// levels.
		/// </summary>
		private const int NUMBER_BOX_FILTER_PASSES_LOW_QULITY = 3;
		private const int NUMBER_BOX_FILTER_PASSES_MEDIUM_QULITY = 9;
		private const int NUMBER_BOX_FILTER_PASSES_HIGH_QULITY = 24;
		private readonly Direct3D11ResourceManager m_resourceManager;

		public ReflectionBlendSatBoxExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
		{
			this.m_resourceManager = resourceManager;
		}

		public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
		{
			try
			{
				if (AreResourcesAvailable(info))
				{
					int numBoxFilterPasses = CalculateNumBoxFilterPasses(info);

					bool isSimultaneousViewportsPass = (info.ViewportsPassMode == ViewportsPassMode.Parallel);
					externalResources = new ReflectionBlendSatBoxExternalResources(m_resourceManager, info.Viewports,
						isSimultaneousViewportsPass, numBoxFilterPasses);
					return true;
				}
			}
			catch (Exception ex)
			{
				Tools.VE2Logger.WriteLine("ReflectionBlendSatBoxExternalResources creation failed. Error: " + ex.Message);
			}

			externalResources = null;
			return false;
		}

		private static int CalculateNumBoxFilterPasses(IRenderViewInfo info)
		{
			int numBoxFilterPasses;
			RenderViewFlags flags = (RenderViewFlags)info.Flags;
			// The flags are checked from low to high, so if several quality flags are set, the
			// lowest wins. If none is set this throws, and TryAllocate catches and logs that.
			if (flags.HasReflectionBlendingSATBoxLQFlag())
			{
				numBoxFilterPasses = NUMBER_BOX_FILTER_PASSES_LOW_QULITY;
			}
			else if (flags.HasReflectionBlendingSATBoxMQFlag())
			{
				numBoxFilterPasses = NUMBER_BOX_FILTER_PASSES_MEDIUM_QULITY;
			}
			else if (flags.HasReflectionBlendingSATBoxHQFlag())
			{
				numBoxFilterPasses = NUMBER_BOX_FILTER_PASSES_HIGH_QULITY;
			}
			else
			{
				throw new ArgumentOutOfRangeException();
			}

			return numBoxFilterPasses;
		}

		protected override bool AreResourcesAvailable(IRenderViewInfo info) => ((RenderViewFlags)info.Flags).HasAnyReflectionBlendingSATBoxFlag();

		protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources) => resources is ReflectionBlendSatBoxExternalResources;

		protected override RenderViewResourceRelativityState GetRelativityStateForResoucesAllocatedByMyself(IRenderViewInfo info, IRenderViewExternalResources resources)
		{
			var relativityState = base.GetRelativityStateForResoucesAllocatedByMyself(info, resources);

			// The pass count is baked into the immutable buffers and the shader macro, so a change
			// in quality flag cannot be applied in place and forces reallocation even when the
			// base check sees no change.
			if (relativityState == RenderViewResourceRelativityState.NoChangesRequired &&
				((ReflectionBlendSatBoxExternalResources)resources).NumberBoxFilterPasses != CalculateNumBoxFilterPasses(info))
			{
				relativityState = RenderViewResourceRelativityState.ReallocationRequired;
			}

			return relativityState;
		}
	}
}
