namespace Priteza.Framework.Diagnostics
{
	/// <summary>
	/// A named label with its start time.
	/// </summary>
	public class TimeProfilerLabel
	{
		private string _Name ;
		private int _StartTime ;

		/// <summary>
		/// Plain holder whose name and start time are fixed at construction.
		/// </summary>
		public TimeProfilerLabel (string name, int startTime)
		{
			_Name = name;
			_StartTime = startTime;
		}

		public string Name
		{
			get {
				return _Name ;
			}
		}

		public int StartTime
		{
			get {
				return _StartTime ;
			}
		}
	}
}
