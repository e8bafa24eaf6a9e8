/*
 * Publishing metadata for a panorama, adding an identifier, project path, room type, resolution
 * text and render engine to PublishingInfo. The two overrides resolve the additional file from the
 * older members first, then from the inherited attached-file members.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Panorama.Rendering;

namespace Priteza.Web.Services.Model.Media
{
    [DataContract]
    public class PanoramaInfo : PublishingInfo
    {
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public string RelativeProjectPath { get; set; }
        #region Для упрощения работы на сервере
        
        [DataMember]
        public Priteza.Datamodel.Architect.RoomTypes RoomType { get; set; }

        [DataMember]
        public string Resolution { get; set; }

        [DataMember]
        public RenderEngineTypes RenderEngineType { get; set; }

       
        #endregion

        #region Обратная совместимость, переходим на новый вариант, добавлен в основной класс PublishingInfo

        [Obsolete("Use AttachedFileName instead.")]
        [DataMember]
        public string AdditionalFileName { get; set; }

        [Obsolete("Use AttachedFileSize instead.")]
        [DataMember]
        public int AdditionalFileSize { get; set; }

        public override string GetAdditionalFileName()
        {
            // The older member wins when it is non-empty. For example, AdditionalFileName null
            // with AttachedFileName "pano.zip" yields "pano.zip".
            return string.IsNullOrEmpty(AdditionalFileName) ? AttachedFileName : AdditionalFileName;
        }

        public override int GetAdditionalFileSize()
        {
            // Zero or a negative size counts as unset. For example, AdditionalFileSize 0 with
            // AttachedFileSize 2048 yields 2048.
            return AdditionalFileSize <= 0 ? AttachedFileSize : AdditionalFileSize;
        }


        #endregion
    }
}
