namespace Priteza.JALRILIO.Graphics.Direct3D11
{
	using System;
	using Priteza.JALRILIO.Profiling;
	using D3D11 = SharpDX.Direct3D11;

	/// <summary>
	/// Direct3D11 реализация <see cref="IProfilingToken"/>.
	/// Спользуется в качестве замера производительности на GPU.
	/// </summary>
	public class Direct3D11GpuProfilingToken : IProfilingToken, IDisposable
	{
		#region Data members

		/// <summary>
		/// DeviceContext.
		/// </summary>
		private readonly D3D11.DeviceContext m_deviceContext;

		/// <summary>
		/// Запроса для сбора информации о частоте таймера.
		/// </summary>
		private readonly D3D11.Query m_disjointQuery;

		/// <summary>
		/// Запрос для сбора времени начала.
		/// </summary>
		private readonly D3D11.Query m_timestampStartQuery;

		/// <summary>
		/// Запрос для сбора времени окончания.
		/// </summary>
		private readonly D3D11.Query m_timestampEndQuery;

		#endregion

		#region Constructor

		/// <summary>
		/// Direct3D11 реализация <see cref="IProfilingToken"/>.
		/// Спользуется в качестве замера производительности на GPU.
		/// </summary>
		/// <param name="deviceContext"><see cref="D3D11.DeviceContext"/>.</param>
		public Direct3D11GpuProfilingToken(D3D11.DeviceContext deviceContext)
		{
			this.m_deviceContext = deviceContext;
			D3D11.Device device = deviceContext.Device;

			// One disjoint query gives the tick frequency and validity for the two timestamp
			// queries bracketed inside it.
			D3D11.QueryDescription queryDescription = new D3D11.QueryDescription()
			{
				Type = D3D11.QueryType.TimestampDisjoint,
				Flags = D3D11.QueryFlags.None
			};

			this.m_disjointQuery = new D3D11.Query(device, queryDescription);

			queryDescription.Type = D3D11.QueryType.Timestamp;
			this.m_timestampStartQuery = new D3D11.Query(device, queryDescription);
			this.m_timestampEndQuery = new D3D11.Query(device, queryDescription);
		}

		#endregion

		#region Direct3D11GpuProfilingToken Members

		#region IProfilingToken Members

		/// <summary>
		/// Начало замера.
		/// </summary>
		public void BeginEvent()
		{
			// The disjoint query must begin before the start timestamp so that both timestamps
			// fall inside its interval.
			this.m_deviceContext.Begin(this.m_disjointQuery);
			this.m_deviceContext.End(this.m_timestampStartQuery);
		}

		/// <summary>
		/// Конец замера.
		/// </summary>
		public void EndEvent()
		{
			this.m_deviceContext.End(this.m_timestampEndQuery);
			// The disjoint query ends after the end timestamp, closing the interval that covers
			// both.
			this.m_deviceContext.End(this.m_disjointQuery);
		}

		/// <summary>
		/// Продолжительность.
		/// </summary>
		/// <returns>Продолжительность.</returns>
		public TimeSpan GetDutation()
		{
			long start;
			long end;
			D3D11.QueryDataTimestampDisjoint disjointData;

			// These loops spin on the CPU until the GPU has results, blocking until the measured
			// work and the queries finish. Calling this before EndEvent can leave it waiting
			// forever.
			while(!this.m_deviceContext.GetData<long>(this.m_timestampStartQuery, out start))
			{
				// Do nothing.
			}

			while(!this.m_deviceContext.GetData<long>(this.m_timestampEndQuery, out end))
			{
				// Do nothing.
			}

			while(!this.m_deviceContext.GetData<D3D11.QueryDataTimestampDisjoint>(this.m_disjointQuery, out disjointData))
			{
				// Do nothing.
			}

			float result = 0f;

			// When the interval was disjoint, for example because the GPU clock changed, the
			// timestamps are meaningless and zero is returned.
			if(disjointData.Disjoint == false)
			{
				long delta = end - start;
				float frequency = disjointData.Frequency;
				// Ticks become milliseconds: 500000 ticks at 100000000 Hz gives 0.005 s, which is
				// 5 ms. The delta is cast to float, which can lose precision for large tick
				// counts.
				result = (delta / frequency) * 1000.0f;
			}

			return TimeSpan.FromMilliseconds(result);
		}

		#endregion

		#region IDisposable members

		/// <summary>
		/// Освобождает занятые ресурсы.
		/// </summary>
		public void Dispose()
		{
			this.m_disjointQuery.Dispose();
			this.m_timestampStartQuery.Dispose();
			this.m_timestampEndQuery.Dispose();
		}

		#endregion

		#endregion
	}
}
