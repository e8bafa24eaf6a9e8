/*
 * Holds on/off flags for the optional modules a customer has activated, and can list the active
 * ones as text.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    [Serializable]
    public class PritezaAddOns
    {
        public PritezaAddOns(bool isPhotoTuningActivated, bool isLivingWallActivated, bool isSpectrumActivated, bool isKitchenModuleActivated, bool isViMotionModuleActivated)
        {
            IsPhotoTuningActivated = isPhotoTuningActivated;
            IsLivingWallActivated = isLivingWallActivated;
            IsSpectrumActivated = isSpectrumActivated;
            IsSpectrumActivated = isSpectrumActivated;
            IsKitchenModuleActivated = isKitchenModuleActivated;
            IsViMotionModuleActivated = isViMotionModuleActivated;
        }
        [DataMember]
        public bool IsPhotoTuningActivated { get; set; }
        [DataMember]
        public bool IsLivingWallActivated { get; set; }
        [DataMember]
        public bool IsSpectrumActivated { get; set; }
        [DataMember]
        public bool IsKitchenModuleActivated { get; set; }
        [DataMember]
        public bool IsViMotionModuleActivated { get; set; }

        /// <summary>
        /// Appends a fixed name for each true flag in declaration order. PhotoTuning is written
        /// without a leading space and the others with one. So PhotoTuning plus Kitchen gives
        /// "PhotoTuning; Kitchen;", while Live alone gives " Live;". With no active flags the
        /// result is an empty string.
        /// </summary>
        public string GetAddOnNames()
        {
            string AddOnNames = string.Empty;
            if (IsPhotoTuningActivated)
            {
                // Plain assignment is enough here because the string is still empty at this point.
                AddOnNames = "PhotoTuning;" ;
            }
            if (IsLivingWallActivated)
            {
                AddOnNames += " Live;";
            }
            if (IsSpectrumActivated)
            {
                AddOnNames += " Spectrum;";
            }
            if (IsKitchenModuleActivated)
            {
                AddOnNames += " Kitchen;";
            }
            if (IsViMotionModuleActivated)
            {
                AddOnNames += " ViMotion;";
            }
            return AddOnNames;
        }
    }
}
