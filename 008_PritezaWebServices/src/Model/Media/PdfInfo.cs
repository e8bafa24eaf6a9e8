/*
 * Publishing metadata for a PDF, adding a project-relative path and a room type to PublishingInfo.
 */
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;

namespace Priteza.Web.Services.Model.Media
{
    public class PdfInfo : PublishingInfo
    {
        [DataMember]
        public string RelativeProjectPath { get; set; }
        #region Для упрощения работы на сервере

        [DataMember]
        public Priteza.Datamodel.Architect.RoomTypes RoomType { get; set; }

        #endregion
    }
}
