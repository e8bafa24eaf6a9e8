/*
 * Exposes the application version, the document version and the framework build time as an
 * external manager.
 */
using System;

namespace Priteza.Datamodel.ExternalManagment
{
	public interface IPritezaVersionInfo : IExternalManager
	{
		Version ApplicationVersion
		{
			get;
		}

		Version DocumentVersion
		{
			get;
		}

		DateTime FrameworkBuildTime
		{
			get;
		}
	}
}
