/*
 * Wraps a raw IntPtr window handle so WinForms can accept it as IWin32Window.
 */
using System;

namespace Priteza.MiroTo
{
	class WindowWrapper : System.Windows.Forms.IWin32Window
	{
		public WindowWrapper(IntPtr handle)
		{
			mHandle = handle;
		}

		public IntPtr Handle
		{
			get { return mHandle; }
		}

		private IntPtr mHandle;
	}
}
