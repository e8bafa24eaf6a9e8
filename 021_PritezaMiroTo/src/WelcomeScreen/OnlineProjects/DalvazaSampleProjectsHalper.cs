/*
 * Builds the list of sample projects from disk. Every immediate subfolder of the "_Musterbaeder"
 * folder under the configured projects path becomes one ProjectRecord, built from that subfolder's
 * own name, with the subfolder's full path as ProjectFolder. If that folder does not exist, an
 * empty list is returned rather than null, so callers can iterate the result directly.
 */
using Priteza.Framework.Document;
using System.Collections.Generic;
using System.IO;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.WelcomeScreen.OnlineProjects
{
    public class DalvazaSampleProjectsHalper
    {
        private static string DalvazaSampleProjectFolderName = "_Musterbaeder";

        /// <summary>
        /// Gets sample projects
        /// </summary>
        internal static List<ProjectRecord> GetDalvazaSampleProjects()
        {
            var sampleProjects = new List<ProjectRecord>();

            string exampleFolder = Path.Combine(Framework.Get.PritezaSettings.ProjectsPath , DalvazaSampleProjectFolderName);
            if (Directory.Exists(exampleFolder))
            {
                var dirs = Directory.GetDirectories(exampleFolder);
                foreach (var dir in dirs)
                {
                    var dirName = Path.GetFileName(dir);
                    ProjectRecord record = new ProjectRecord(dirName) { ProjectFolder = dir };
                    sampleProjects.Add(record);
                }
            }
            return sampleProjects;
        }
    }
}
