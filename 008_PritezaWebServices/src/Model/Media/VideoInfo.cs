/*
 * Publishing metadata for a video, adding a play time, file extension, project-relative path,
 * resolution, room type and render engine type to PublishingInfo.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Panorama.Rendering;

namespace Priteza.Web.Services.Model.Media
{
    public class VideoInfo : PublishingInfo
    {
        [DataMember]
        public DateTime PlayTime { get; set; }
        [DataMember]
        public string FileExtension { get; set; }

        [DataMember]
        public string RelativeProjectPath { get; set; }

        /// <summary>
        /// Unlike the single resolution string in PanoramaInfo, the resolution here is split into
        /// two integers.
        /// </summary>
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
