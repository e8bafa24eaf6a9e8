using System;
using System.IO;
using Priteza.Framework.Document;

namespace Priteza.Framework.Util
{
    public class ApplicationSession
    {
        /// <summary>
        /// Created once per process as 32 hex digits without hyphens.
        /// </summary>
        private static string sessionID = Guid.NewGuid().ToString("N");
        public static string SessionID
        {
            get
            {
                return sessionID;
            }
        }

        /// <summary>
        /// Gets the amount new projects.
        /// </summary>
        /// <value>The amount new projects.</value>
        public static uint AmountNewProjects { get; private set; }

        /// <summary>
        /// Resets the amount new projects.
        /// </summary>
        public static void ResetAmountNewProjects()
        {
            // Outside this class, the count only grows through RegisterNewProject.
            AmountNewProjects = 0;
        }

        public static void Init()
        {
            CalulateActiveUserTimeHelper.Init();
        }

        /// <summary>
        /// Gets the active user time which elapsed since this session started
        /// </summary>
        public static TimeSpan GetActiveUserTime()
        {
            // Before Init, active time reads as zero.
            if (!CalulateActiveUserTimeHelper.IsInitalized())
            {
                return new TimeSpan();
            }
            return CalulateActiveUserTimeHelper.Instance.GetActiveTime();
        }

        /// <param name="projectRecord"></param>
        public static void RegisterNewProject(ProjectRecord projectRecord)
        {
            // A project counts as new when its folder is missing or has no files directly in it;
            // subfolders are not looked at. Repeated calls for the same still-empty folder count
            // again.
            if (!Directory.Exists(projectRecord.ProjectFolder))
            {
                AmountNewProjects++;
            }
            else if (Directory.GetFiles(projectRecord.ProjectFolder).Length == 0)
            {
                AmountNewProjects++;
            }
        }
    }
}
