/*
 * Wraps a Direct3D 11 structured buffer whose total size is the element struct size times the
 * product of the given dimension counts, and creates an unordered-access view, a shader-resource
 * view, or both, according to the bind flags. Each Write overload checks the array's rank and
 * extents against those dimensions. It then copies elements in row-major order between a
 * BeginWrite/EndWrite pair, which either maps the dynamic buffer or stages the data through
 * unmanaged memory.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11
{
	using System;
	using System.Runtime.InteropServices;
	using SharpDX;
	using SharpDX.Direct3D11;
	using Buffer = SharpDX.Direct3D11.Buffer;


	/// <summary>
	/// Provides read/write data storage for HLSL shaders
	/// </summary>
	public class StructuredBuffer<T> : IDisposable
		where T : struct
	{
		/// <summary>
		/// Dimension counts given to the constructor; the Write overloads use its length as the
		/// expected array rank and its entries as upper limits on each extent.
		/// </summary>
		private readonly int[] m_elements;


		public Buffer Buffer
		{
			get;
		}

		public ShaderResourceView SRV
		{
			get;
		}

		public UnorderedAccessView UAV
		{
			get;
		}


		public StructuredBuffer(Device device, BindFlags bindFlags, bool @dynamic, params int[] elements)
		{
			m_elements = elements;
			SRV = null;
			UAV = null;
			if(elements==null)
			{
				throw new ArgumentException("elements");
			}
			// The byte size is the struct size multiplied by every dimension; for a 16-byte T and
			// elements {8, 4} that is 16 * 8 * 4 = 512 bytes, and with no dimensions it stays one
			// element.
			int size = Marshal.SizeOf(typeof(T));
			foreach(int i in elements)
			{
				size *= i;
			}
			// Dynamic buffers get CPU write access so they can be mapped, while default buffers
			// are filled through UpdateSubresource instead; the last argument sets the structure
			// stride to one T.
			BufferDescription desc = new BufferDescription(size, @dynamic ? ResourceUsage.Dynamic : ResourceUsage.Default, bindFlags, @dynamic ? CpuAccessFlags.Write : CpuAccessFlags.None, ResourceOptionFlags.BufferStructured, Marshal.SizeOf(typeof(T)));
			Buffer = new Buffer(device, desc);
			// Views are only created for the bind flags requested, so either view property may
			// remain null.
			if((bindFlags & BindFlags.UnorderedAccess)!=0)
			{
				UAV = new UnorderedAccessView(device, Buffer);
			}
			if((bindFlags & BindFlags.ShaderResource)!=0)
			{
				SRV = new ShaderResourceView(device, Buffer);
			}
		}

		public void Write(DeviceContext deviceContext, T[] value)
		{
			if(value.Length == 0)
			{
				return;
			}
			// An array longer than the declared count is rejected: with elements {4}, a 5-element
			// array has upper bound 4 and 4 <= 4 throws, while 4 elements (upper bound 3) pass.
			// Shorter arrays are accepted and fill only the start of the buffer.
			if(m_elements.Length != 1 || m_elements[0] <= value.GetUpperBound(0))
			{
				throw new ArgumentOutOfRangeException("value");
			}
			// WriteDiscard throws away the previous contents of a dynamic buffer, so elements beyond the array are
			// left undefined.
			IntPtr start = BeginWrite(deviceContext, value.Length);
			IntPtr ptr = start;
			int step = Marshal.SizeOf(typeof(T));
			for(int i=0;i<value.Length;++i)
			{
				// Mapped dynamic memory is written with a raw struct copy, while the staging block
				// from AllocHGlobal is filled by marshaling each element.
				if(Buffer.Description.Usage == ResourceUsage.Dynamic)
				{
					Utilities.Write(ptr, ref value[i]);
				}
				else
				{
					Marshal.StructureToPtr(value[i], ptr, false);
				}
				ptr = IntPtr.Add(ptr, step);
			}
			EndWrite(deviceContext, start, value.Length);
		}

		public void Write(DeviceContext deviceContext, T[,] value)
		{
			if(value.Length == 0)
			{
				return;
			}
			if(m_elements.Length != 2 || m_elements[0] <= value.GetUpperBound(0) || m_elements[1] <= value.GetUpperBound(1))
			{
				throw new ArgumentOutOfRangeException("value");
			}
			IntPtr start = BeginWrite(deviceContext, value.Length);
			IntPtr ptr = start;
			// Elements are laid out with the last index varying fastest, so value[1,0] follows
			// value[0,n-1] in the buffer.
			for(int j=0;j<=value.GetUpperBound(0);++j)
			{
				for(int i = 0; i <= value.GetUpperBound(1); ++i)
				{
					int step = Marshal.SizeOf(typeof(T));
					if(Buffer.Description.Usage == ResourceUsage.Dynamic)
					{
						Utilities.Write(ptr, ref value[j,i]);
					}
					else
					{
						Marshal.StructureToPtr(value[j,i], ptr, false);
					}
					ptr = IntPtr.Add(ptr, step);
				}
			}
			EndWrite(deviceContext, start, value.Length);
		}

		public void Write(DeviceContext deviceContext, T[,,] value)
		{
			if(value.Length == 0)
			{
				return;
			}
			if(m_elements.Length != 3 || m_elements[0] <= value.GetUpperBound(0) || m_elements[1] <= value.GetUpperBound(1)|| m_elements[2] <= value.GetUpperBound(2))
			{
				throw new ArgumentOutOfRangeException("value");
			}
			IntPtr start = BeginWrite(deviceContext, value.Length);
			IntPtr ptr = start;
			int step = Marshal.SizeOf(typeof(T));
			for(int k = 0; k <= value.GetUpperBound(0); ++k)
			{
				for(int j=0;j<=value.GetUpperBound(1);++j)
				{
					for(int i = 0; i <= value.GetUpperBound(2); ++i)
					{
						if(Buffer.Description.Usage == ResourceUsage.Dynamic)
						{
							Utilities.Write(ptr, ref value[k,j,i]);
						}
						else
						{
							Marshal.StructureToPtr(value[k,j,i], ptr, false);
						}
						ptr = IntPtr.Add(ptr, step);
					}
				}
			}
			EndWrite(deviceContext, start, value.Length);
		}

		/// <summary>
		/// Returns the pointer that EndWrite expects back: for dynamic usage the mapped buffer
		/// memory with its old contents discarded, otherwise a newly allocated block of count
		/// elements that EndWrite uploads and frees. Calls must therefore come in pairs.
		/// </summary>
		private IntPtr BeginWrite(DeviceContext deviceContext, int count)
		{
			if(Buffer.Description.Usage == ResourceUsage.Dynamic)
			{
				return deviceContext.MapSubresource(Buffer, 0, MapMode.WriteDiscard, MapFlags.None).DataPointer;
			}
			return Marshal.AllocHGlobal(count * Marshal.SizeOf(typeof(T)));
		}

		private void EndWrite(DeviceContext deviceContext, IntPtr data, int count)
		{
			if(Buffer.Description.Usage == ResourceUsage.Dynamic)
			{
				deviceContext.UnmapSubresource(Buffer, 0);
				return;
			}
			try
			{
				int bytes = count * Marshal.SizeOf(typeof(T));
				// The region spans bytes 0 to count times the struct size along x, so only the
				// written prefix of a default buffer changes.
				deviceContext.UpdateSubresource(new DataBox(data), Buffer, 0, new ResourceRegion(0, 0, 0, bytes, 1, 1));
			}
			finally
			{
				// Freed in finally so the staging block is released even if the upload throws.
				Marshal.FreeHGlobal(data);
			}
		}

		public void Dispose()
		{
			// The views reference the buffer, so they are released before it; the null-conditional
			// calls cover views that were not created for the bind flags.
			UAV?.Dispose();
			SRV?.Dispose();
			Buffer.Dispose();
		}
	}
}
