/*
 * Holds how file operations treat existing, read-only and hidden destination files, plus a form
 * reference. It offers a process-wide Default and Current, and a per-thread copy. The static
 * constructor builds Default and clones it into Current. CurrentThreadLocal gives each thread its
 * own clone, kept in a dictionary keyed by Thread and guarded by a lock on that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Priteza.Framework.Util.FileUtils
{
	public class FileUtilsSettings : ICloneable
	{
		public static FileUtilsSettings Default { get; set; }
		public static FileUtilsSettings Current { get; set; }
	
		static FileUtilsSettings()
		{
			Default = new FileUtilsSettings();
			Default.ExistingFilesBehavior = ExistingFilesBehavior.ThrowException;
			Default.ReadonlyFilesBehavior = ExistingFilesBehavior.PromptUser;
			Default.HiddenFilesBehavior = ExistingFilesBehavior.OverwriteOlder;

			// Current is a separate copy, so later edits to Current leave Default unchanged.
			Current = Default.Clone();
		}
		
		static Dictionary<Thread, FileUtilsSettings> s_threadLocalSettings = new Dictionary<Thread, FileUtilsSettings>();
		
		public static FileUtilsSettings CurrentThreadLocal
		{
			get
			{
				FileUtilsSettings settings;
				lock (s_threadLocalSettings)
				{
					if (!s_threadLocalSettings.TryGetValue(Thread.CurrentThread, out settings))
					{
						// Cloned from Default, not Current, on this thread's first read; later
						// changes to Default do not reach this copy.
						settings = Default.Clone();
						s_threadLocalSettings.Add(Thread.CurrentThread, settings);
					}
				}
				return settings;
			}
			set
			{
				lock (s_threadLocalSettings)
				{
					// Replaces any earlier entry for this thread; a stored null is then returned
					// by the getter as-is.
					s_threadLocalSettings[Thread.CurrentThread] = value;
				}
			}
		}
	
		
		public ExistingFilesBehavior ExistingFilesBehavior { get; set; }
		public ExistingFilesBehavior ReadonlyFilesBehavior { get; set; }
		public ExistingFilesBehavior HiddenFilesBehavior { get; set; }
		
		public Form ActiveForm { get; set; }
		
		public FileUtilsSettings Clone()
		{
			// A shallow copy, so every clone shares the same ActiveForm reference.
			return (FileUtilsSettings) MemberwiseClone();
		}
		
		object ICloneable.Clone()
		{
			return Clone();
		}
	}
}
