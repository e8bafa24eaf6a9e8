/*
 * Represents a worktop placed on a parent cabinet, typed by WorktopType. Its profile comes from
 * IDMDbBuilder for the carcase shapes "20", "27", "1" and "996", and from the parent otherwise.
 * Width and thickness are read from that profile's "b" and "t" parameters, while height and
 * geometry come from IDMDbBuilder. Once Modified is set, RebuildBasicProfile leaves the profile
 * alone. Static helpers tell whether a parent shape allows worktop connections and whether an
 * object is a connection accessory. SinkObject, Modified and WorktopType are serialized on top of
 * the base data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
	[Serializable]
    public class IDMWorktopObject : IDMEquipmentProxy
	{
		/// <summary>
		/// Main is 0 and is the default both in the constructor and when a stream has no
		/// WorktopType.
		/// </summary>
		public enum WorktopTypes
		{
			Main,
            SideLeft,
            SideRight,
            AMG = 3,
            Basic = 4,
            DoubleSided = 5,
            IShaped = 6,
            Left = 7,
            LShaped = 8,
            Rear = 9,
            Right = 10,
            Side = 11,
            ST0Accommodation = 12,
            Standard = 13,
            TopWorktop = 14,
            TYPE_DEFAULT = 15,
            TYPE_KITCHEN = 16,
            TYPE_LEFT = 17,
            Worktop646060 = 18,
            WORKTOP_FOR_HOB = 19,
            WORKTOP_FOR_SINK = 20,
		}

        public WorktopTypes WorktopType { get; set; }

	    /// <summary>
	    /// Order matters here. The profile is chosen first; a source worktop then overrides
	    /// Modified, location, profile and variation properties. Non-empty variation properties of
	    /// the original object are applied last, so they win.
	    /// </summary>
	    public IDMWorktopObject(IDMObject parentIDMObject, IDMObject originalIDMObject, IDMWorktopObject idmWorktopObject, WorktopTypes worktopType = WorktopTypes.Main) : base(parentIDMObject)
		{

            if (SupportNewRectShapeProjection(parentIDMObject))
            {
                BasicProfile = IDMDbBuilder.GetWorktopBasicProfile(parentIDMObject);
            }
            else
            {
                BasicProfile = parentIDMObject.BasicProfile;
            }

            ID = "PriteZaWorktop";
			string itemText = "PriteZa Worktop";
			OrderNumber = "PriteZa Worktop";
			ItemText = new IDMItemText(itemText, itemText);

		    TypeKey = new IDMTypeKey() {TK_TYPE = (uint) IDMTypeKeys.Worktop};

		    OriginalIDMObject = originalIDMObject;

            WorktopType = worktopType;

		    if (idmWorktopObject != null)
		    {
                Modified = idmWorktopObject.Modified;
                Location = idmWorktopObject.Location;
                BasicProfile = idmWorktopObject.BasicProfile;
                SetVariarionProperties(idmWorktopObject.GetVariarionPropertiesCopy());

                // If the original has no variation properties but the source worktop has some, a
                // copy is pushed to the original, and the next step copies it back.
                if (OriginalIDMObject != null && OriginalIDMObject.IsVariarionPropertiesEpmty() && !idmWorktopObject.IsVariarionPropertiesEpmty())
                {
                    OriginalIDMObject.SetVariarionProperties(idmWorktopObject.GetVariarionPropertiesCopy());
                }
		    }

		    if (OriginalIDMObject != null && !OriginalIDMObject.IsVariarionPropertiesEpmty())
		    {
		        SetVariarionProperties(OriginalIDMObject.GetVariarionPropertiesCopy());
            }
		}

        /// <summary>
        /// Accepts the carcase shapes "20", "27", "1" and "996". A null object gives false.
        /// </summary>
        public Boolean SupportNewRectShapeProjection(IDMObject idm)
        {
            if(idm == null)
            {
                return false;
            }

            if(idm.CarcaseShapeNumber == "20")
            {
                return true;
            }
            if (idm.CarcaseShapeNumber == "27")
            {
                return true;
            }
            if (idm.CarcaseShapeNumber == "1")
            {
                return true;
            }
            if (idm.CarcaseShapeNumber == "996")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only shapes "20" and "27" allow a connection. A null object gives false.
        /// </summary>
        public static Boolean EnabledWorktopConnection(IDMObject idm)
        {
            if (idm == null)
            {
                return false;
            }

            if (idm.CarcaseShapeNumber == "20")
            {
                return true;
            }
            if (idm.CarcaseShapeNumber == "27")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the Main worktop of a supporting parent can be connected. Other worktop types
        /// always give false.
        /// </summary>
        public Boolean EnabledWorktopConnection()
	    {
	        if (WorktopType != WorktopTypes.Main)
	        {
	            return false;
	        }

            return EnabledWorktopConnection(Parent);
	    }

        /// <summary>
        /// All three checks must pass: the worktop base type, a Connection installation entry and
        /// the Accessory class.
        /// </summary>
        public static Boolean IsWorktopConnection(IDMObject idmObject)
        {
            if (idmObject == null)
            {
                return false;
            }

            if (idmObject.BaseType != IDMTypeKeys.Worktop)
            {
                return false;
            }

            if (!idmObject.ContainsInstallationType(IDMInstallationInformationKey.Connection))
            {
                return false;
            }

            if (idmObject.TypeKeyClass != IDMTypeKeyClass.Accessory)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sits on top of the parent. For example, a parent mounted at 100 with height 720 gives
        /// 820.
        /// </summary>
        public override double GetMountingHeight()
	    {
	        return Parent.GetMountingHeight() + Parent.Height;
	    }

	    /// <summary>
	    /// Refreshes the profile from IDMDbBuilder only for unmodified worktops on supported
	    /// shapes; any other worktop keeps its profile.
	    /// </summary>
	    public void RebuildBasicProfile()
	    {
	        if (!Modified && SupportNewRectShapeProjection(Parent))
	        {
	            BasicProfile = IDMDbBuilder.GetWorktopBasicProfile(Parent);
            }

	    }

        /// <summary>
        /// On the first call, a profile on an unsupported shape, which came from the parent or a
        /// source worktop, is replaced by its Clone; for supported shapes it stays as it is.
        /// Modified then blocks RebuildBasicProfile, and OriginalIDMObject is cleared on every
        /// call.
        /// </summary>
        public void MakeBasicProfileCopy()
        {
            if (!Modified)
            {
                if (!SupportNewRectShapeProjection(Parent))
                {
                    BasicProfile = BasicProfile.Clone();
                }
	            Modified = true;
            }

            OriginalIDMObject = null;
        }

	    public Boolean Modified { get; set; }

        public IDMSinkObject SinkObject { get; set; }

		/// <summary>
		/// Read from the profile's "b" parameter, so it follows the profile and is not stored.
		/// </summary>
		public override double Width
		{
			get
			{  
			    return BasicProfile.ShapeParameters["b"].Value;
			}
		}

		public override double Height
		{
			get
			{
			    return IDMDbBuilder.GetHeightOfWorktop(this);
			}
		}

		/// <summary>
		/// Read from the profile's "t" parameter in the same way.
		/// </summary>
		public override double Thickness
		{
			get
			{
			    return BasicProfile.ShapeParameters["t"].Value;
			}
		}
      		
		/// <summary>
		/// A null build result falls back to the last cached geometry, which may itself be null.
		/// Otherwise the new result is stored with SetGeometry and returned from the cache.
		/// </summary>
		public override global::Priteza.Geom3D.Objects3d.Object3D BuildGeometry(bool withTransformableParts = false)
		{
            List<TransformableObject3DPart> parts;
            global::Priteza.Geom3D.Objects3d.Object3D obj = IDMDbBuilder.BuildGeometry(this, out parts);
            if (obj == null)
            {
                if (CachedGeometry != null)
                {
                    return CachedGeometry;
                }
                else
                {
                    return null;
                }
            }

            SetGeometry(obj);
            return CachedGeometry;
		}


	    /// <summary>
	    /// Uses the same shape test as EnabledWorktopConnection(IDMObject) but has no null check,
	    /// so idmObject must not be null.
	    /// </summary>
	    public static Boolean SupportsConnection(IDMObject idmObject)
	    {
	        if (idmObject.CarcaseShapeNumber == "20")
	        {
                return true;
            }
	        if (idmObject.CarcaseShapeNumber == "27")
	        {
                return true;
            }

	        return false;
        }

        /// <summary>
        /// For shape "27" the thickness is the parent's "t1" parameter; otherwise it is the
        /// worktop's own "t".
        /// </summary>
        public double GetWorktopThickness()
	    {
	        if (Parent.CarcaseShapeNumber == "27")
	        {
	            return GetShapeParameter(Parent, "t1");
	        }

	        return this.Thickness;
	    }

	    /// <summary>
	    /// Returns 0 for a missing parameter. A zero Value falls back to From.Value when From is
	    /// set. For example, Value 0 with From 38 gives 38, and Value 40 gives 40.
	    /// </summary>
	    private double GetShapeParameter(IDMObject idmObject, string name)
	    {
	        if (!idmObject.BasicProfile.ShapeParameters.ContainsKey(name))
	        {
	            return 0;
	        }

	        double param = idmObject.BasicProfile.ShapeParameters[name].Value;
	        if (param == 0)
	        {
	            if (idmObject.BasicProfile.ShapeParameters[name].From != null)
	            {
	                param = idmObject.BasicProfile.ShapeParameters[name].From.Value;
	            }
	        }

	        return param;
	    }

        #region Serialization

        protected IDMWorktopObject(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		    // SinkObject is read with plain GetValue and so must be in the stream. Modified and
		    // WorktopType fall back to false and Main.
		    SinkObject = (IDMSinkObject)info.GetValue("SinkObject", typeof(IDMSinkObject));
            SerializationInfoEx siInfo = new SerializationInfoEx(info);
		    Modified = siInfo.GetValue<Boolean>("Modified", false);
            WorktopType = siInfo.GetValue("WorktopType", WorktopTypes.Main);
        }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
            info.AddValue("SinkObject", SinkObject);
            info.AddValue("Modified", Modified);
            info.AddValue("WorktopType", WorktopType);
		}
        #endregion
    }
}
