/*
 * Publishing metadata for a picture, adding a file extension, a project-relative path and a
 * resolution to PublishingInfo. The resolution is held as separate X and Y integers, alongside the
 * room type and render engine type.
 */
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Panorama.Rendering;


namespace Priteza.Web.Services.Model.Media
{
    public class PictureInfo : PublishingInfo
    {
        [DataMember]
        public string FileExtension { get; set; }

        [DataMember]
        public string RelativeProjectPath { get; set; }

        [DataMember]
        public int ResolutionX { get; set; }
        [DataMember]
        public int ResolutionY { get; set; }

        #region Для упрощения работы на сервере
        
        [DataMember]
        public Priteza.Datamodel.Architect.RoomTypes RoomType { get; set; }

        [DataMember]
        public RenderEngineTypes RenderEngineType { get; set; }

        #endregion
    }
}
