/*
 * Prints nested timing sections to the console. Start pushes a named, running stopwatch onto one
 * static stack and prints an indented start line. End pops the newest entry, prints its elapsed
 * milliseconds and keeps the value in LastElapsedInterval, so Start and End calls must pair up
 * innermost first. All callers share that stack and one StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    internal class TimeInterval
    {
        public TimeInterval(string message, Stopwatch stopwatch)
        {
            Message = message;
            Stopwatch = stopwatch;
        }

        public string Message { get; }
        public Stopwatch Stopwatch { get; }
    }

    public static class TimeProfiler
    {
        [DllImport("kernel32.dll")]
        public static extern bool SetConsoleTextAttribute(
              IntPtr hConsoleOutput,
              int wAttributes);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetStdHandle(uint nStdHandle);

        private static readonly List<TimeInterval> TimeIntervals = new List<TimeInterval>();
        private static readonly StringBuilder Builder = new StringBuilder();

        public static void Start(string message)
        {
            // Depth is taken before the push, so the first Start prints at one tab. Its End reads
            // Count before removal and so prints at the same depth.
            var indentLevel = TimeIntervals.Count + 1;
            DisplayMessage(BuildIndentedString("start \t" + message, indentLevel));

            var stopwatch = new Stopwatch();
            stopwatch.Start();
            TimeIntervals.Add(new TimeInterval(message, stopwatch));
        }

        public static void End()
        {
            // An End without a matching Start does nothing and leaves LastElapsedInterval
            // unchanged.
            if (TimeIntervals.Count == 0)
                return;
            var interval = TimeIntervals[TimeIntervals.Count - 1];
            var stopwatch = interval.Stopwatch;
            stopwatch.Stop();
            LastElapsedInterval = stopwatch.Elapsed;
            DisplayMessage(BuildIndentedString("end \t\t" + interval.Message + " - " + stopwatch.Elapsed.TotalMilliseconds + "ms", TimeIntervals.Count));
            TimeIntervals.RemoveAt(TimeIntervals.Count - 1);
        }

        public static TimeSpan LastElapsedInterval { get; private set; }

        public static void LogMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
                return;

            // Indented to the current depth plus a leading tab, so messages sit one step deeper
            // than the open section's start line.
            DisplayMessage("\t" + BuildIndentedString(message, TimeIntervals.Count));
        }

        private static void DisplayMessage(string message)
        {
            var hconsole = GetStdHandle(unchecked((uint)(-11)));
            SetConsoleTextAttribute(hconsole, 10);
            Console.WriteLine(message);
        }

        private static string BuildIndentedString(string message, int indentLevel)
        {
            // The shared builder is cleared on each call, and ToString returns a separate string.
            Builder.Clear();
            for (var i = 0; i < indentLevel; i++) Builder.Append("\t");
            Builder.Append("* ");
            Builder.Append(message);
            return Builder.ToString();
        }
    }
}
