using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Priteza.Framework.Profiling;

namespace Priteza.Framework.Diagnostics
{
	/// <summary>
	/// Measures nested time intervals and writes them to the console.
	/// </summary>
	public static class TimeProfiler
	{
        #region GENERAL DATA MEMBERS
        /// <summary>
        /// Stack of open probes. The last entry is the innermost, and End closes it first.
        /// </summary>
        private static List<ProfilerEntry> _Labels = new List<ProfilerEntry>();

		private static StringBuilder _Sb = new StringBuilder();

        private const uint STD_OUTPUT_HANDLE = 0xFFFFFFF5;

        /// <summary>
        /// When you are coding you do not want to see the timestamps in the console
        /// so you want to turn it off
        /// </summary>
		public static bool EnableTimeProfilerLog { get; set; } = false;

        /// <summary>
        /// Enables/Disables the whole time profiling
        /// </summary>
		public static bool EnableTimeProfiler { get; set; } = false;

        #endregion GENERAL DATA MEMBERS

        /// <summary>
        /// Starts time probe and make it nested in a message.
        /// It makes this whole thing intuitive.
        /// The message and the time measuring will be in a nested structure.
        /// </summary>
        /// <param name="message"></param>
        public static void Start(string message)
		{
            if (!EnableTimeProfiler)
                return;

            // Depth is one more than the number of open probes, so the outermost start gets one
            // tab.
            int nestLevel = _Labels.Count + 1;
			string msgTmp = MakeSpaces ("start \t" + message, nestLevel);

			// write the starting message to the console.
			WriteConsoleWithColor (msgTmp);

            if (EnableTimeProfilerLog)
                TimeProfilerLogger.Instance.Write(msgTmp);

			Stopwatch stopwatch = new Stopwatch();

			// start the time measuring.
			stopwatch.Start();

            // we should measure time with the categorized message.
			_Labels.Add (new ProfilerEntry (message, stopwatch));
		}

        /// <summary>
        /// Ends the last opened time probe.
        /// </summary>
		public static void End()
		{
            if (!EnableTimeProfiler)
                return;

            // An End without an open probe is ignored.
            if (_Labels.Count == 0)
				return;

			ProfilerEntry label = _Labels[_Labels.Count - 1];
            Stopwatch stopwatch = label.Stopwatch;

            stopwatch.Stop();

            // Only updated while profiling is enabled; otherwise the previous value stays.
            LastElapsedInterval = stopwatch.Elapsed;

            // Uses the count before removal, so the end line lines up with its start line.
            string msgTmp = MakeSpaces ("end \t\t" + label.Message + " - " + stopwatch.Elapsed.TotalMilliseconds + "ms", _Labels.Count);

			// write the ending message to the console.
			WriteConsoleWithColor (msgTmp);

			if (EnableTimeProfilerLog)
				TimeProfilerLogger.Instance.Write (msgTmp);

			// Removed last so the depth used above matches the one used in Start.
			_Labels.RemoveAt (_Labels.Count - 1);
		}

        /// <summary>
        /// The elapsed time of the last ended probe.
        /// </summary>
        public static TimeSpan LastElapsedInterval { get; private set; }

        /// <summary>
        /// Write a time profiling message to the console.
        /// </summary>
        /// <param name="message"></param>
        private static void WriteConsoleWithColor(string message)
		{
			// find the handle to the standard output handle.
			IntPtr stdout = GetStdHandle (STD_OUTPUT_HANDLE);

			// change the color.
			SetConsoleTextAttribute (stdout, 10);

			// write the time profiler message to the console.
			Console.WriteLine (message);
		}

        /// <summary>
        /// NOT THREADSAFE and probably not faster than a simple append but it is not
        /// the main concern
        /// </summary>
        /// <param name="message"></param>
        /// <param name="numberOfSpaces"></param>
        private static string MakeSpaces(string message, int numberOfSpaces)
		{
			// Clearing is required because every call reuses the same builder.
			_Sb.Clear ();

			// loop through each number. 
			for (int i = 0; i < numberOfSpaces; i++)
				// make a nested structure based on the level of nested generation.
				_Sb.Append ("\t");

			_Sb.Append ("* ");

			_Sb.Append (message);

			return _Sb.ToString ();
		}

		#region WINAPI

        [DllImport ("kernel32.dll")]
		public static extern bool SetConsoleTextAttribute (IntPtr hConsoleOutput, int wAttributes);


        [DllImport ("kernel32.dll")]
		public static extern IntPtr GetStdHandle (uint nStdHandle);
		#endregion WINAPI
	}
}
