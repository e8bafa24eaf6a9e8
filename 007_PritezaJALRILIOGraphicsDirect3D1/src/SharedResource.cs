using System;
using System.Diagnostics.CodeAnalysis;
using SharpDX.DXGI;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
	///<summary>
	/// This class is required for D3DRenderSystem. We don't want dependencies
	/// from D3DRenderSystem to PritezaEngine for simpler build paths.
	///</summary>
#pragma warning disable CA1815 // Override equals and operator equals on value types
	public struct SharedResource<T>
	{
		/// <summary>
		/// A struct: property setters act on a copy unless the caller writes the value back to
		/// where it is stored.
		/// </summary>
		public T Resource { get; set; }
	    public object Tag { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public Format ResourceFormat { get; set; }
		public Format RtvFormat { get; set; }
		public Format SrvFormat { get; set; }
		public Format UavFormat { get; set; }
		public int MipLevels { get; set; }
		public int ArraySize { get; set; }
		
		public SharedResourceFlags Flags { get; set; }

		///<summary>
		/// Field used for debugging purposes, counts the number of times this resource is used in a pass during
		/// a frame, some resources are overallocated by a small number, looking at this number helps localizing the issue
		///</summary>
		public int AllocationCounter { get; set; }

		/// <summary>
		/// Together with LastModifiedSceneEditID, this records the scene state that last wrote this
		/// resource.
		/// </summary>
		public int LastModifiedSceneID { get; set; }

		public int LastModifiedSceneEditID { get; set; }
	}

#pragma warning restore CA1815 // Override equals and operator equals on value types
}
