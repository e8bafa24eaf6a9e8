/*
 * Recent-project list over ProjectRecord: two records match when their .vpr paths are equal, a
 * record exists when its folder and .vpr file do, and the list is stored as recentProjects.dat.
 */
using Priteza.Framework.Document.Recent;

namespace Priteza.Framework.Document
{
	public class RecentProjects : RecentObjects<ProjectRecord>
	{
		protected override bool IsTheSameObject(ProjectRecord obj1, ProjectRecord obj2)
		{
			return obj1.ProjectFileName == obj2.ProjectFileName;
		}

		protected override bool ExistsObject(ProjectRecord record)
		{
			return record.Exists();
		}

		protected override string FileName		{get { return "recentProjects.dat"; }}
		
		protected override string ClassNameForException {get { return "RecentProjects";}}
}
}
