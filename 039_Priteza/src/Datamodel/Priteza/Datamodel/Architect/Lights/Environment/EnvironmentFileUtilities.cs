/*
 * Resolves an environment texture by walking the search directories in list order and, inside each
 * one, probing the extensions jpg, jpeg, exr and hdr in that order, returning the first path that
 * exists or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Lights.Environment
{
	public static class EnvironmentFileUtilities
	{
		public static string GetPathToSingleEnvironmentTextureFile(List<string> searchPathList, string fileName)
		{
			foreach (string basePath in searchPathList)
			{
				// Path.ChangeExtension replaces any extension already on fileName, so "sky.png" is
				// probed as "sky.jpg", then "sky.jpeg", and so on.
				string basefile = Path.Combine(basePath, fileName);

				if (File.Exists(Path.ChangeExtension(basefile, "jpg")))
				{
					return Path.ChangeExtension(basefile, "jpg");
				}

				if (File.Exists(Path.ChangeExtension(basefile, "jpeg")))
				{
					return Path.ChangeExtension(basefile, "jpeg");
				}

				if (File.Exists(Path.ChangeExtension(basefile, "exr")))
				{
					return Path.ChangeExtension(basefile, "exr");
				}

				if (File.Exists(Path.ChangeExtension(basefile, "hdr")))
				{
					return Path.ChangeExtension(basefile, "hdr");
				}
			}

			return null;
		}
	}
}
