/*
 * Event data for progress as a total and a done amount; the long-based subclass can convert both
 * to int, scaling them down when Total exceeds int.MaxValue.
 */
using System;

namespace Priteza.Framework.Util.ProgressMonitoring
{
	public class ProgressChangeEventArgs<T> : EventArgs 
	{
		public static readonly ProgressChangeEventArgs<int> Empty = new ProgressChangeEventArgs<int>(0,0);

		private T totalValue;
		private T doneValue;

		public T Total
		{
			get { return totalValue; }
			set { totalValue = value; }
		}

		public T Done
		{
			get { return doneValue; }
			set { doneValue = value; }
		}

		public ProgressChangeEventArgs(T total, T done)
		{
			this.doneValue		= done;
			this.totalValue		= total;
		}
	}

	public class ProgressChangeEventArgs : ProgressChangeEventArgs<long> 
	{
		public ProgressChangeEventArgs(long total, long done) : 
			base(total, done)
		{
		}

		/// <summary>
		/// Example: Total 5,000,000,000 and Done 2,500,000,000 give divisor 5,000,000, so 1000 and
		/// 500; totals within int range are cast unchanged.
		/// </summary>
		public ProgressChangeEventArgs<int> ScaleToInt()
		{
			long intMax = int.MaxValue;
			int newTotal;
			int newDone;
			if(Total > intMax)
			{
				long dev = Total / 1000L;
				newTotal = (int)(Total / dev);
				newDone = (int)(Done / dev);
			}
			else
			{
				newTotal = (int)Total;
				newDone = (int)Done;
			}
			return new ProgressChangeEventArgs<int>(newTotal, newDone);
		}
	}
}
