/*
 * Event data holding a value of any type before and after a state change; the constructor takes
 * the new value first, then the old one.
 */
namespace Priteza.Framework.Util.ProgressMonitoring
{
	using System;

	public class ProcessStateChangeEventArgs<_T> : EventArgs
	{
		private _T newValue;
		private _T oldValue;
		public _T NewValue
		{
			get { return newValue; }
			set { newValue = value; }
		}

		public _T OldValue
		{
			get { return oldValue; }
			set { oldValue = value; }
		}

		public ProcessStateChangeEventArgs(_T newValue, _T oldValue)
		{
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

	}
}
