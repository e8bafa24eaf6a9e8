using System;
using System.IO;
using System.Windows.Forms;
#if OTHER_VERSION
using AS.DataModel;
using Priteza.Framework.Partners;
using Priteza.Framework.AssetManager;
using Priteza.Framework.Audio;
#endif
using Priteza.Framework.Document;
using Priteza.Framework.Util;
using GalmeRel;
#if OTHER_VERSION
using Priteza.MiroTo.OutputFile;
#endif

using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Web;
using System.Xml.Serialization;
using AS.Datamodel;
#if OTHER_VERSION
using ItemProcessor;
#endif
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
#if OTHER_VERSION
using Priteza.Framework.Model;
#endif
using Priteza.Framework.Skin.Controls;
#if OTHER_VERSION
using Priteza.MiroTo.KeyFrames;
using Priteza.MiroTo.LocalCollaboration;
using Priteza.MiroTo.PreGeneratedData;
using Priteza.MiroTo.WebItems;
using Priteza.MiroTo.YouTube;
#endif
using Priteza.Framework.Services;
using Priteza.Framework.UI;
#if OTHER_VERSION
using Priteza.Framework.X3D;
using Priteza.MiroTo.RecentProject;
using Priteza.MiroTo.Scenario;
using Priteza.MiroTo.Current_Project;
using Priteza.MiroTo.ProjectViewer;
using Priteza.MiroTo.ProjectViews;
using Priteza.MiroTo.Sidebar;
using Priteza.MiroTo.Canvas;
using Priteza.MiroTo.AssetManager;
using Priteza.MiroTo.X3DObjectViewer;
using Priteza.MiroTo.Util;
using Priteza.MiroTo.XR;
#endif
using Priteza.DralaVan;
#if OTHER_VERSION
using Priteza.MiroTo.EmbeddedCanvas;
#endif
using AS.Shared;
#if OTHER_VERSION
using CommonClasses.Fields;
#endif
using CommonClasses;
#if OTHER_VERSION
using Priteza.Framework.Resource;
#endif
using QRCoder;
#if OTHER_VERSION
using Priteza.MiroTo.AWS;
using Priteza.MiroTo.Collections;
#endif

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// This dialog allows a user to select an existing project or an existing media file.  They can also
    /// import media files.
    /// </summary>
    public partial class ProjectBrowserForm : PritezaDialog
    {

        /// <summary>
        /// File filter used for the import dialog.
        /// </summary>
        /// <value>Import file filter.</value>
        public static string ZipFileFilter = "Zip file (*.zip) | *.zip";

        /// <summary>
        /// The extension used for an imported new project file.
        /// </summary>
        /// <value>Project file extension.</value>
        public static string ZipExtension = "zip";
    }


    /// <summary>
    /// The ProjectsByDateComparer class contains a compare method used to compare 2
    /// ProjectRecord objects based on LastWriteTime.
    /// </summary>
    /// <seealso cref="System.Collections.Generic.IComparer{Priteza.Framework.Document.ProjectRecord}" />
    class ProjectsByDateComparer : IComparer<ProjectRecord>
    {
        /// <summary>
        /// This is an explicit interface implementation, so Compare can only be called through an
        /// IComparer&lt;ProjectRecord&gt; reference.
        /// </summary>
        int IComparer<ProjectRecord>.Compare(ProjectRecord pr1, ProjectRecord pr2)
        {
            // A null record compares equal to anything rather than throwing. With nulls in the
            // list, the order around them is not consistent, so their final position is arbitrary.
            if (pr1 == null || pr2 == null)
            {
                return 0;
            }

            // Any exception from reading LastWriteTime is swallowed, and those records compare as
            // equal.
            try
            {
                DateTime dt1 = pr1.LastWriteTime;
                DateTime dt2 = pr2.LastWriteTime;
            
                // An older first record returns 1, so it sorts after the newer one. The result is
                // newest-first order, unlike the usual ascending DateTime comparison.
                if (dt1 < dt2)
                {
                    return 1;
                }
                else if (dt1 > dt2)
                {
                    return -1;
                }
            }
            catch
            {
            }

            return 0;
        }
    }

    /// <summary>
    /// The MediaByNameComparer class contains a compare method used to compare 2
    /// FileInfo objects based on Name.
    /// </summary>
    /// <seealso cref="System.Collections.Generic.IComparer{System.IO.FileInfo}" />
    class MediaByNameComparer : IComparer<FileInfo>
    {
        public int Compare(FileInfo file1, FileInfo file2)
        {
            // A null entry compares equal to every file instead of throwing, so the sort does not
            // fail on it, but it does not get a fixed position.
            if (file1 == null || file2 == null)
            {
                return 0;
            }

            // This is a culture-sensitive, case-sensitive comparison by file name only. Files with
            // the same name in different folders tie, and their relative order is not kept by
            // List.Sort.
            return string.Compare(file1.Name, file2.Name);
        }
    }

    /// <summary>
    /// The MediaByDateComparer class contains a compare method used to compare 2
    /// FileInfo objects based on LastWriteTime.
    /// </summary>
    /// <seealso cref="System.Collections.Generic.IComparer{System.IO.FileInfo}" />
    class MediaByDateComparer : IComparer<FileInfo>
    {
        public int Compare(FileInfo file1, FileInfo file2)
        {
            if (file1 == null || file2 == null)
            {
                return 0;
            }

            // Arguments are swapped so a later LastWriteTime sorts first, giving newest-first
            // order to match ProjectsByDateComparer.
            return DateTime.Compare(file2.LastWriteTime, file1.LastWriteTime);
        }
    }
}
