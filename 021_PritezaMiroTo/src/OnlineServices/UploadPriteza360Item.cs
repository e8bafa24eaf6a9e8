/*
 * A plain holder for one upload request, filled by the CreateUploadItem factories: the mode, the
 * file and preview, the publishing metadata that FillInfo copies into each service's info, and the
 * source object for project or VeltaZa uploads.
 */
using System;
using System.Drawing;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using DralaVan;
using Priteza.Framework.Document;
using Priteza.Web.Services.Model;
using Priteza.Web.Services;

namespace Priteza.MiroTo.OnlineServices
{
    public class UploadPriteza360Item
    {
        public UploadingModes UploadingMode { get; set; }

        public String Name { get; set; }

        public String FilePath { get; set; }

        public Image PreviewImage { get; set; }

        public String Description { get; set; }

        public RoomTypes RoomType { get; set; }

        public AlbumInfo Album { get; set; }

        public String Company { get; set; }

        public String Collection { get; set; }

        public String Keywords { get; set; }

        public ProjectRecord ProjectRecord { get; set; }

        public ISanitary SanitaryObject { get; set; }

        /// <summary>
        /// Takes precedence over SanitaryObject when both are set: the VeltaZa upload saves this
        /// object, and only OrderNumber is read from SanitaryObject.
        /// </summary>
        public GroupObject GroupObject { get; set; }

        public SharedElementPrivacyTypes PrivacyType { get; set; }

        public String Password { get; set; }

        public String AdditionalInfo { get; set; }

        public Boolean IncludeProjectItemsInfo { get; set; }
    }
}
