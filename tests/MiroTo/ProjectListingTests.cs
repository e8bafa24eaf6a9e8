using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Framework.Document;
using Priteza.MiroTo.ProjectBrowser;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The project browser's listing of a projects folder sorted by date: the newest project first,
    /// and a missing record ties with every other instead of failing the sort.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ProjectListingTests
    {
        [Fact]
        public void ProjectsOfAFolderAreListedNewestFirst()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ProjectListing-" + Guid.NewGuid().ToString("N"));
            try
            {
                DateTime start = new DateTime(2024, 1, 1);
                string[] names = { "Kitchen", "Bath", "Hall" };
                for (int i = 0; i < names.Length; i++)
                {
                    string project = Path.Combine(folder, names[i], names[i] + ".vpr");
                    Directory.CreateDirectory(Path.GetDirectoryName(project));
                    File.WriteAllText(project, "");
                    File.SetLastWriteTime(project, start.AddDays(i * 2 % 3));
                }

                List<ProjectRecord> projects = ProjectFolderProcessor.GetFolderProjectList(folder);
                // The form sorts its list with this comparer in date mode (ProjectBrowserForm.FillProjectsList).
                var byDate = (IComparer<ProjectRecord>)Activator.CreateInstance(typeof(ProjectBrowserForm).Assembly.GetType("Priteza.MiroTo.ProjectBrowser.ProjectsByDateComparer"), true);
                projects.Sort(byDate);

                Assert.Equal(new[] { "Bath", "Hall", "Kitchen" }, projects.Select(p => p.Name));
                Assert.Equal(0, byDate.Compare(projects[0], null));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
