/*
 * Decides whether a path lies under a OneDrive folder. It tests the path's start,
 * case-insensitively, against the OneDrive, OneDriveCommercial and OneDriveConsumer environment
 * variables and the profile's OneDrive folder. Unset variables are skipped, and any exception
 * yields false.
 */
using System;
using System.IO;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Framework.Document
{
	public static class OneDriveHelper
	{
		public static bool IsOneDrivePath(string path)
		{
			try
			{
				if (CheckLocal(path))
				{
					return true;
				}
			}
			catch
			{
			}
			return false;
		}

		private static bool CheckLocal(string path)
		{
			string environmentVariable = Environment.GetEnvironmentVariable("OneDrive");
			string environmentVariable2 = Environment.GetEnvironmentVariable("OneDriveCommercial");
			string environmentVariable3 = Environment.GetEnvironmentVariable("OneDriveConsumer");
			string item = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "OneDrive");
			// Slashes are normalized before the prefix comparison.
			path = IOUtils.FixPathSlashes(path);
			string[] array = [environmentVariable, environmentVariable2, environmentVariable3, item];
			foreach (var text in array)
			{
				if (!string.IsNullOrEmpty(text) && path.StartsWith(text, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
	}
}
