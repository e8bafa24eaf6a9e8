/*
 * Prints nested timing measurements to the console. Start pushes a running stopwatch and its
 * message onto a shared static stack, and End stops and pops the most recent one, so calls must be
 * paired and nested like brackets. Each nesting level is printed one tab deeper. LogMessage prints
 * extra lines aligned under the current level, and LastElapsedInterval keeps the duration measured
 * by the latest End.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Priteza.Datamodel.Diagnostics
{
    /// <summary>
    /// Pairs a measurement's message with its stopwatch, so End can print both.
    /// </summary>
    internal class TimeInterval
    {
        public TimeInterval(string message, System.Diagnostics.Stopwatch stopwatch)
        {
            Message = message;
            Stopwatch = stopwatch;
        }

        public string Message { get; private set; }

        public System.Diagnostics.Stopwatch Stopwatch { get; private set; }
    }

    internal static class DMTimeProfiler
    {
        private static readonly List<TimeInterval> TimeIntervals = new List<TimeInterval>();

        [DllImport("kernel32.dll")]
        public static extern bool SetConsoleTextAttribute(IntPtr hConsoleOutput, int wAttributes);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetStdHandle(uint nStdHandle);

        public static void Start(string message)
        {
            // Computed before the push, so the outermost Start prints at level 1 and a Start
            // nested inside it prints at level 2.
            var indentLevel = TimeIntervals.Count + 1;
            var indentedString = BuildIndentedString("start " + '\t' + message, indentLevel);
            DisplayMessage(indentedString);

            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();

            TimeIntervals.Add(new TimeInterval(message, stopwatch));
        }

        public static void End()
        {
            // An End without a matching Start is ignored rather than failing.
            if (TimeIntervals.Count == 0)
            {
                return;
            }

            var timeInterval = TimeIntervals[TimeIntervals.Count - 1];
            var stopwatch = timeInterval.Stopwatch;
            stopwatch.Stop();

            LastElapsedInterval = stopwatch.Elapsed;

            // Uses the count before the pop, so the line lines up with its Start; an outer Start
            // at level 1 also ends at level 1.
            var indentedString = BuildIndentedString("end " + '\t' + '\t' + timeInterval.Message + " - " + stopwatch.Elapsed.TotalMilliseconds + "ms", TimeIntervals.Count);
            DisplayMessage(indentedString);
            TimeIntervals.RemoveAt(TimeIntervals.Count - 1);
        }

        public static TimeSpan LastElapsedInterval { get; private set; }

        public static void LogMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            // The extra leading tab puts the message one level deeper than the current
            // measurement. With one open measurement the text gets two tabs, the same as a nested
            // Start.
            var indentedString = '\t' + BuildIndentedString(message, TimeIntervals.Count);
            DisplayMessage(indentedString);
        }

        private static void DisplayMessage(string message)
        {
            // The handle constant is the standard output handle; the attribute sets the console
            // text colour. The console API exists only on Windows; elsewhere (Mono) the text keeps its colour.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetConsoleTextAttribute(GetStdHandle(0xFFFFFFF5), 10);
            Console.WriteLine(message);
        }

        private static readonly StringBuilder Builder = new StringBuilder();

        /// <summary>
        /// Reuses one shared builder, cleared at each call, and prefixes the message with one tab
        /// per level and a bullet.
        /// </summary>
        private static string BuildIndentedString(string message, int indentLevel)
        {
            Builder.Clear();
            for (var i = 0; i < indentLevel; i++)
            {
                Builder.Append('\t');
            }
            Builder.Append("* ");
            Builder.Append(message);

            return Builder.ToString();
        }
    }
}
