/*
 * Holds render-output selections and identifiers, and carries them through binary serialization by
 * implementing ISerializable. GetObjectData writes each property under a name key. The protected
 * constructor reads the same keys back through SerializationInfoEx, giving a fallback value for
 * each one. The key strings in the two methods must stay identical. After the default constructor
 * runs, every property is null.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Document
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using global::Priteza.Datamodel.Util;

    /// <summary>
    /// Class, describing some complex informations about one DALVAZA RenderSet
    /// </summary>
    [Serializable]
    public class BriraLixsCenterInfo : ISerializable
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public BriraLixsCenterInfo()
        {
        }

        public string SharedProcessId { get; set; }

        public string PlanningId { get; set; }

        /// <summary>
        /// Nothing in this class creates the list, so it stays null until a caller assigns one. The
        /// deserializing fallback for it is also null.
        /// </summary>
        public List<string> SelectedViewpointsRenders { get; set; }

        public string SelectedOutputConfiguration { get; set; }

        /// <summary>
        /// Nullable, so an unset choice (null) stays distinct from an explicit false. The same
        /// holds for the other bool? flags below.
        /// </summary>
        public bool? SelectedOutputTiles { get; set; }

        public bool? SelectedOutputSanitary { get; set; }

        public bool? SelectedOutputMaterials { get; set; }

        public bool? AR_Link { get; set; }

        public bool? Panorama_Link { get; set; }

        /// <summary>
        /// Deserializing constructor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        protected BriraLixsCenterInfo(SerializationInfo info, StreamingContext context)
        {
            // Wraps the raw info so that each read can supply a fallback. The keys must match the
            // ones written in GetObjectData.
            SerializationInfoEx sInfo = new SerializationInfoEx(info);
            this.SharedProcessId = sInfo.GetValue("SharedProcessId", "");
            this.PlanningId = sInfo.GetValue("PlanningId", "");
            // The fallback here is null, unlike the empty-string fallbacks used for the string
            // properties.
            this.SelectedViewpointsRenders = sInfo.GetValue<List<string>>("SelectedViewpointsRenders", default(List<string>));
            this.SelectedOutputConfiguration = sInfo.GetValue<string>("SelectedOutputConfiguration", "");
            this.SelectedOutputTiles = sInfo.GetValue<bool?>("SelectedOutputTiles", default(bool?));
            this.SelectedOutputSanitary = sInfo.GetValue<bool?>("SelectedOutputSanitary", default(bool?));
            this.SelectedOutputMaterials = sInfo.GetValue<bool?>("SelectedOutputMaterials", default(bool?));
            this.AR_Link = sInfo.GetValue<bool?>("AR_Link", default(bool?));
            this.Panorama_Link = sInfo.GetValue<bool?>("Panorama_Link", default(bool?));
        }

        #region ISerializable Implementation
        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Values are added as they are, so null properties are written too. A key renamed here
            // must also be renamed in the deserializing constructor.
            info.AddValue("SharedProcessId", this.SharedProcessId);
            info.AddValue("PlanningId", this.PlanningId);
            info.AddValue("SelectedViewpointsRenders", this.SelectedViewpointsRenders);
            info.AddValue("SelectedOutputConfiguration", this.SelectedOutputConfiguration);
            info.AddValue("SelectedOutputTiles", this.SelectedOutputTiles);
            info.AddValue("SelectedOutputSanitary", this.SelectedOutputSanitary);
            info.AddValue("SelectedOutputMaterials", this.SelectedOutputMaterials);
            info.AddValue("AR_Link", this.AR_Link);
            info.AddValue("Panorama_Link", this.Panorama_Link);

        }
        #endregion ISerializable Implementation
    }
}
