/*
 * Collects timings in one static string. Start and End time an outer span; StartNew and EndNew
 * time a tab-indented inner span from a separate timestamp. Each end measures from the latest
 * matching start.
 */
using System;
using System.IO;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.Configurator
{
	public class ConfiguratorProfiler
	{
		private static string Log = string.Empty;

		private static DateTime s_startTime;

		private static DateTime s_timeStamp;

		public static void Start(string text)
		{
			s_startTime = DateTime.Now;
			Log = Log + "Start: " + text + " " + s_startTime.ToLongTimeString() + "\n";
		}

		public static void End()
		{
			DateTime now = DateTime.Now;
			Log = Log + "End: " + now.ToLongTimeString() + "\n";
			Log = Log + "Duration: " + (now - s_startTime).ToString() + "\n";
		}

		public static void StartNew(string text)
		{
			s_timeStamp = DateTime.Now;
			Log = Log + "\t\tStart: " + text + " " + s_timeStamp.ToLongTimeString() + "\n";
		}

		public static void EndNew()
		{
			DateTime now = DateTime.Now;
			Log = Log + "\t\tEnd: " + now.ToLongTimeString() + "\n";
			Log = Log + "\t\tDuration: " + (now - s_timeStamp).ToString() + "\n";
		}

		/// <summary>
		/// Writes the whole log and never clears it, so each save repeats earlier entries; a failed
		/// write shows a message.
		/// </summary>
		public static void Save(string path)
		{
			Log += "\n\n";
			try
			{
				File.WriteAllText(path, Log);
			}
			catch
			{
				PritezaMessageBox.Show("Can not save log");
			}
		}
	}
}
