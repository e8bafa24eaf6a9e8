using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Priteza.Datamodel.Priteza.Datamodel.drametro
{
	/// <summary>
	/// Simple, thread-safe logger.
	/// </summary>
	public class Logger : IDisposable
	{
		/// <summary>
		/// Not readonly, because Flush swaps in a new queue.
		/// </summary>
		private BlockingCollection<string> _logQueue;
		private readonly CancellationTokenSource _cancellationTokenSource;
		private readonly Task _logProcessorTask;
		private string _logFilePath;
		private LogLevel _minLogLevel;
		private bool _consoleOutput;
		private bool _includeTimestamp;
		private bool _includeLogLevel;
		private bool _disposed;
		/// <summary>
		/// Guards both the settings changed by Configure and the file appends, so the path cannot
		/// change in the middle of a write.
		/// </summary>
		private readonly object _fileLock = new object();

		// Singleton instance method
		private static readonly Lazy<Logger> _instance =
		   new Lazy<Logger>(() => new Logger(), LazyThreadSafetyMode.ExecutionAndPublication);

		// Make constructor private
		private Logger()
		{
			// A relative path, so it resolves against the process working directory.
			_logFilePath = "application.log";
			_minLogLevel = LogLevel.Info;
			_consoleOutput = true;
			_includeTimestamp = true;
			_includeLogLevel = true;
			_disposed = false;

			// Initialize the blocking collection for queuing log writes
			_logQueue = new BlockingCollection<string>(new ConcurrentQueue<string>(), 1000);
			// Holds up to 1000 entries; Add blocks callers once the writer falls that far behind.
			_cancellationTokenSource = new CancellationTokenSource();

			// Start the background log processor
			_logProcessorTask = Task.Factory.StartNew(
				ProcessLogQueue,
				_cancellationTokenSource.Token,
				TaskCreationOptions.LongRunning,
				TaskScheduler.Default);
		}
        
		public static Logger Instance
		{
			get { return _instance.Value; }
		}

		/// <summary>
		/// Configure the logger with custom settings.
		/// </summary>
		public Logger Configure(
			string logFilePath = null,
			LogLevel minLogLevel = LogLevel.Info,
			bool consoleOutput = true,
			bool includeTimestamp = true,
			bool includeLogLevel = true)
		{
			// Shares the lock with WriteToFile, so a reconfigure waits for any append in progress.
			lock (_fileLock)
			{
				// A null or blank path keeps the current file. All other settings are reset to the
				// given arguments every time.
				if (!string.IsNullOrWhiteSpace(logFilePath))
				{
					_logFilePath = logFilePath;
				}

				_minLogLevel = minLogLevel;
				_consoleOutput = consoleOutput;
				_includeTimestamp = includeTimestamp;
				_includeLogLevel = includeLogLevel;

				// Create directory if it doesn't exist
				string directory = Path.GetDirectoryName(_logFilePath);
				// A bare file name has no directory part, so nothing is created for it.
				if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
				{
					Directory.CreateDirectory(directory);
				}
			}

			return this;
		}
		
		/// <summary> Logs a debug message. </summary>
		/// <param name="message"> Logged message text. </param>
		public void Debug(string message)
		{
			Log(LogLevel.Debug, message);
		}

		/// <summary> Logs an informational message. </summary>
		/// <param name="message"> Logged message text. </param>
		public void Info(string message)
		{
			Log(LogLevel.Info, message);
		}

		/// <summary> Logs a warning message. </summary>
		/// <param name="message"> Logged message text. </param>
		public void Warning(string message)
		{
			Log(LogLevel.Warning, message);
		}

		/// <summary> Logs an error message. </summary>
		/// <param name="message"> Logged message text. </param>
		public void Error(string message)
		{
			Log(LogLevel.Error, message);
		}

		/// <summary> Logs an error with exception details. </summary>
		public void Error(string message, Exception ex)
		{
			// Writes the message, the stack trace, and then each inner exception in turn from
			// outermost to innermost, each as its own queued line. ex must not be null.
			Log(LogLevel.Error, message + " - Exception: " + ex.Message);
			Log(LogLevel.Error, "Stack Trace: " + ex.StackTrace);

            for (Exception innerEx = ex.InnerException; innerEx != null; innerEx = innerEx.InnerException)
            {
                Log(LogLevel.Error, "Inner Exception: " + innerEx.Message);
                Log(LogLevel.Error, "Inner Stack Trace: " + innerEx.StackTrace);
            }
		}

		/// <summary> Logs a fatal error message. </summary>
		/// <param name="message"> Logged message text. </param>
		public void Fatal(string message)
		{
			Log(LogLevel.Fatal, message);
		}

		private ConsoleColor GetColorForLogLevel(LogLevel level)
		{
			switch (level)
			{
				case LogLevel.Debug:
					return ConsoleColor.Gray;
				case LogLevel.Info:
					return ConsoleColor.White;
				case LogLevel.Warning:
					return ConsoleColor.Yellow;
				case LogLevel.Error:
					return ConsoleColor.Red;
				case LogLevel.Fatal:
					return ConsoleColor.DarkRed;
				default:
					return ConsoleColor.White;
			}
		}

		/// <summary>
		/// Logs a message with the specified log level.
		/// </summary>
		private void Log(LogLevel level, string message)
		{
			// Logging after Dispose throws an exception rather than dropping the message.
			if (_disposed)
			{
				throw new ObjectDisposedException("Logger");
			}

			// Relies on LogLevel values rising with severity.
			if (level < _minLogLevel)
			{
				return;
			}

			// Include thread ID in log for multi-threaded debugging
			int threadId = Thread.CurrentThread.ManagedThreadId;
			// Queried on every call, which costs a process-handle lookup each time.
			int processId = Process.GetCurrentProcess().Id;

			StringBuilder logBuilder = new StringBuilder();

			if (_includeTimestamp)
			{
				logBuilder.Append($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] ");
			}

			if (_includeLogLevel)
			{
				logBuilder.Append($"[{level}] ");
			}

			logBuilder.Append($"[Thread:{threadId}/Process:{processId}] ");
			logBuilder.Append(message);

			string formattedMessage = logBuilder.ToString();

			// Write to console if enabled
			if (_consoleOutput)
			{
				// Locking Console.Out keeps the color change and the write together, so lines from
				// other threads are not colored wrongly.
				lock (Console.Out)
				{
					// Save the original color
					ConsoleColor originalColor = Console.ForegroundColor;

					// Set console color based on log level for better visibility
					Console.ForegroundColor = GetColorForLogLevel(level);
					Console.WriteLine(formattedMessage);

					// Restore original color
					Console.ForegroundColor = originalColor;
				}
			}

			// Console output happens right away, while the file write is queued for later, so the
			// two can show lines in a different order across threads.
			try
			{
				// Queue log message for file writing instead of blocking
				if (!_logQueue.IsAddingCompleted)
				{
					_logQueue.Add(formattedMessage, _cancellationTokenSource.Token);
				}
			}
			catch (OperationCanceledException)
			{
				// This is expected if the logger is being disposed
			}
		}

		/// <summary>
		/// Background task that processes queued log messages
		/// </summary>
		private void ProcessLogQueue()
		{
			// Runs on its own long-running thread for the lifetime of the logger.
			try
			{
				// This will block until items are available or the collection is marked for completion
				BlockingCollection<string> queue;
				do
				{
					queue = Volatile.Read(ref _logQueue);
					foreach (string message in queue.GetConsumingEnumerable(_cancellationTokenSource.Token))
					{
						WriteToFile(message);
					}
				}
				while (queue != Volatile.Read(ref _logQueue));
			}
			catch (OperationCanceledException)
			{
				// This is expected during shutdown - just exit gracefully
			}
			catch (Exception ex)
			{
				// Don't use Log method here to avoid recursion
				lock (Console.Out)
				{
					Console.ForegroundColor = ConsoleColor.Red;
					Console.WriteLine($"Fatal error in log processor: {ex.Message}");
					Console.ResetColor();
				}
			}

			// Process any remaining messages in the queue
			while (_logQueue.Count > 0)
			{
				if (_logQueue.TryTake(out string message))
				{
					WriteToFile(message);
				}
			}
		}

		/// <summary>
		/// Writes a log message to the file with retry logic
		/// </summary>
		private void WriteToFile(string logEntry)
		{
			// Up to 5 attempts. The delays are 10, 20, 40 and 80 ms plus 0 to 9 ms of random
			// jitter each time.
			int maxRetries = 5;
			int retryCount = 0;
			int baseDelayMs = 10;

			while (retryCount < maxRetries)
			{
				try
				{
					// Use a lock only for the file operation itself, not the whole method
					lock (_fileLock)
					{
						File.AppendAllText(_logFilePath, logEntry + Environment.NewLine);
					}
					break; // Success - exit the retry loop
				}
				catch (IOException) when (retryCount < maxRetries - 1)
				{
					// File is locked, wait with exponential backoff and retry
					int delay = baseDelayMs * (int)Math.Pow(2, retryCount) + new Random().Next(10); // Add jitter
					retryCount++;
					Thread.Sleep(delay);
				}
				catch (Exception ex)
				{
					// If we couldn't write after all retries, write to console as a last resort
					if (_consoleOutput)
					{
						lock (Console.Out)
						{
							Console.ForegroundColor = ConsoleColor.Red;
							Console.WriteLine($"Failed to write to log file after {maxRetries} attempts: {ex.Message}");
							Console.ResetColor();
						}
					}
					break;
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}

			// Order matters: adding is completed first, then the token is cancelled, then the
			// writer gets up to 3 seconds to drain before the queue is disposed.
			if (disposing)
			{
				// Signal that we're done adding messages
				_logQueue.CompleteAdding();

				// Cancel the background task
				_cancellationTokenSource.Cancel();

				try
				{
					// Wait for up to 3 seconds for the background task to complete
					_logProcessorTask.Wait(TimeSpan.FromSeconds(3));
				}
				catch (AggregateException)
				{
					// Task was canceled or had an exception - this is expected during shutdown
				}

				// Free managed resources
				_logQueue.Dispose();
				_cancellationTokenSource.Dispose();
			}

			_disposed = true;
		}

		/// <summary>
		/// The finalizer path releases nothing, because the queue and the task may already have
		/// been finalized.
		/// </summary>
		~Logger()
		{
			Dispose(false);
		}

		/// <summary>
		/// Flushes all pending log messages to the file
		/// </summary>
		public void Flush()
		{
			if (_disposed)
			{
				return;
			}

			// Create a local variable for the queue to avoid race conditions
			BlockingCollection<string> currentQueue = Interlocked.Exchange(ref _logQueue, new BlockingCollection<string>());

			// Signal completion on the local queue
			currentQueue.CompleteAdding();

			// Wait for the background task to finish processing this queue
			SpinWait.SpinUntil(() => currentQueue.Count == 0, TimeSpan.FromSeconds(3));
		}
	}
}
