/*
 * Holds one help-link entry: a work mode, view mode, form id and form view id that describe where
 * the user is, plus a description and the link to open there. The help manager loads lists of
 * these from XML, which fills the public properties through the parameterless constructor. The
 * protected constructor and GetObjectData read and write the same six names for runtime
 * serialization.
 */
using System;

using Priteza.Framework.UI;
using Priteza.Datamodel.Util;
using System.Runtime.Serialization;

namespace Priteza.MiroTo.PriteZaHelp
{
    [Serializable]
    public class HelpViewObject
    {
        public HelpViewObject() { }

        /// <summary>
        /// Reads each value under the same name GetObjectData writes, passing a fallback with each
        /// name: no work mode, design view, or an empty string.
        /// </summary>
        protected HelpViewObject(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx sInfo = new SerializationInfoEx(info);

            this.WorkMode = sInfo.GetValue("WorkMode", WorkModes.None);
            this.ViewMode = sInfo.GetValue("ViewMode", ViewModes.DesignView);
            this.ActiveFormId = sInfo.GetValue("ActiveFormId", "");
            this.ActiveFormViewId = sInfo.GetValue("ActiveFormViewId", "");
            
            this.Description = sInfo.GetValue("Description", "");
            
            this.Link = sInfo.GetValue("Link", "");
        }

        public WorkModes WorkMode { get; set; }
        public ViewModes ViewMode { get; set; }

        public string ActiveFormId { get; set; }
        public string ActiveFormViewId { get; set; }

        
        public string Description { get; set; }
        public string Link { get; set; }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("WorkMode", WorkMode);
            info.AddValue("ViewMode", ViewMode);

            info.AddValue("ActiveFormId", ActiveFormId);
            info.AddValue("ActiveFormViewId", ActiveFormViewId);

            info.AddValue("Description", Description);
            info.AddValue("Link", Link);
        }

    }
}
