/*
 * Models sink equipment in a parent cabinet together with its 3D model, sockets and left/right
 * handing. The constructor either reuses another sink's model and sockets or loads a model: from
 * the database when an original object is set, and otherwise a default model chosen by the
 * parent's width and shape. It then mirrors the model when its handing differs from the wanted
 * one, and finally takes width, height and thickness from the model's bounding box.
 * OriginalIDMObjectChanged drops the model so that BuildGeometry reloads it. Mounting height is
 * derived from the parent, the worktop height, the model height and PositionCorectionForArmature.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Drametro.Geo;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
	[Serializable]
    public class IDMSinkObject : IDMEquipmentProxy
	{
		public SocketCollection Sockets { get; set; }

        /// <summary>
        /// Starts at 15 from the initializer. The constructor and LoadGeometry overwrite it with
        /// 10, 15, 2 or a source sink's value, depending on where the model comes from.
        /// </summary>
        public double PositionCorectionForArmature { get; private set; } = 15;

        /// <summary>
        /// The handing the current m_object3D already has, as opposed to LeftRightHandingType,
        /// which is the handing wanted. Comparing the two decides whether the model must be
        /// mirrored.
        /// </summary>
        private IDMLeftRightHandingTypes Object3DLeftRightHandingType { get; set; }

		public IDMSinkObject(IDMObject parentIDMObject, IDMObject originalIDMObject, IDMSinkObject iDMSink) : base(parentIDMObject)
		{
		    ID = "PritezaSink";
			string itemText = "PriteZa Sink";
			OrderNumber = "PriteZa Sink";
			ItemText = new IDMItemText(itemText, itemText);
			TypeKey = new IDMTypeKey()
			{
				TK_TYPE = (uint)IDMTypeKeys.Sink,
				TK_EQUIPMENTS = new System.Collections.Generic.List<IDMTkEquipment>() {
					new IDMTkEquipment()
					{
						TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.Sink, // Ausschnitt für Einbauspüle
					}
				}
			};

		    OriginalIDMObject = originalIDMObject;
		    PositionCorectionForArmature = 10;
		    // Values from a source sink are applied before LoadGeometry, which changes the
		    // correction only if it has to load a model.
		    if (iDMSink != null)
		    {
		        Location = iDMSink.Location;
			    PositionCorectionForArmature = iDMSink.PositionCorectionForArmature;
		        LeftRightHandingType = iDMSink.LeftRightHandingType;
		    }
			
		    // A model is reused only together with its handing and a new SocketCollection filled
		    // with the source's sockets. Without a source model, LoadGeometry loads one.
		    if (iDMSink != null && iDMSink.m_object3D != null)
		    {
		        m_object3D = iDMSink.m_object3D;
		        Object3DLeftRightHandingType = iDMSink.Object3DLeftRightHandingType;
                Sockets = new SocketCollection();
                Sockets.AddRange(iDMSink.Sockets);
            }

            LoadGeometry();
		    // Mirrors when Left is wanted and the model is not Left, or when Right is wanted and
		    // the model is Left. A wanted handing of None never mirrors, and a model with handing
		    // None is left as it is when Right is wanted.
		    if (LeftRightHandingType == IDMLeftRightHandingTypes.Left && Object3DLeftRightHandingType != IDMLeftRightHandingTypes.Left)
		    {
		        FlipGeometryByX();
                Object3DLeftRightHandingType = IDMLeftRightHandingTypes.Left;

            }
            else if (LeftRightHandingType == IDMLeftRightHandingTypes.Right && Object3DLeftRightHandingType == IDMLeftRightHandingTypes.Left)
		    {
                FlipGeometryByX();
                Object3DLeftRightHandingType = IDMLeftRightHandingTypes.Right;
            }

		    // Sizes are read after any mirroring: X as width, Z as height and Y as thickness.
		    BoundingBox bb = m_object3D.CalculateBoundingBox();
		    BoundingBox = bb;
		    m_width = bb.SizeX;
		    m_height = bb.SizeZ;
		    m_thikness = bb.SizeY;
		}

	    /// <summary>
	    /// Mirrors the model in X, then moves it so its bounding box minimum sits at the origin.
	    /// Each socket's location is mirrored and moved by the same translation, and its OrtX has
	    /// its Y component negated. CompileTransform runs last, after the socket positions have
	    /// been computed from the transform.
	    /// </summary>
	    private void FlipGeometryByX()
	    {
	        m_object3D.Flip(new Vector3D(1, 0, 0));
            BoundingBox bb = m_object3D.CalculateBoundingBox();
	        // For example, a box spanning X from -600 to 0 after mirroring gets a translation of
	        // +600 in X, so it spans 0 to 600 again.
	        m_object3D.Transform = Matrix4D.BuildTranslation(-bb.MinX, -bb.MinY, -bb.MinZ);
	        foreach (Socket s in Sockets)
	        {
                s.Location = new global::Priteza.Geom3D.Point3D(-s.Location.X, s.Location.Y, s.Location.Z);
	            s.Location = m_object3D.Transform.Transform(s.Location);
	            s.OrtX = new global::Priteza.Geom3D.Vector3D(s.OrtX.X, -s.OrtX.Y, s.OrtX.Z);
            }

	        m_object3D.CompileTransform();
        }

	    /// <summary>
	    /// Loads a model only when none is held: first from the database for an original object,
	    /// then a named default model if that gave nothing. Every load resets the model handing to
	    /// None.
	    /// </summary>
	    private void LoadGeometry()
	    {
	        if (m_object3D == null && OriginalIDMObject != null)
	        {
	            PositionCorectionForArmature = 15;
                m_object3D = IDMDbBuilder.LoadDatabase3DObject(this);
	            Object3DLeftRightHandingType = IDMLeftRightHandingTypes.None;
	        }

	        if (m_object3D == null)
	        {
	            Object3DLeftRightHandingType = IDMLeftRightHandingTypes.None;

                // A width up to 500, or any carcase shape other than "1", gives "Sink43". A width
                // up to 765 gives "smallSink". Both set the correction to 2. Wider parents get
                // "Sink" and keep the current correction. For example, width 600 with shape "1"
                // picks "smallSink".
                if (Parent.Width <= 500 || Parent.CarcaseShapeNumber != "1")
				{
                    m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "Sink43");
                    PositionCorectionForArmature = 2;
				}
                else if (Parent.Width <= 765)
				{
                    m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "smallSink");
                    PositionCorectionForArmature = 2;
				}
				else
				{
                    m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "Sink");
				} 
	        }
	    }

	    /// <summary>
	    /// After the base handling, the model, location and model handing are reset, so the next
	    /// BuildGeometry loads a model for the new original.
	    /// </summary>
	    protected override void OriginalIDMObjectChanged()
	    {
	        base.OriginalIDMObjectChanged();
	        m_object3D = null;
	        Location = Point3D.Zero;
            Object3DLeftRightHandingType = IDMLeftRightHandingTypes.None;
	    }

	    public double GetDefaultMountingHeight()
	    {
	        // Gives the height above the parent. For example, parent height 720, worktop 40, model
	        // height 200 and correction 15 give 720 + 40 - 200 + 15 = 575.
	        return Parent.Height + IDMDbBuilder.GetHeightOfWorktop(Parent) - BoundingBox.SizeZ + PositionCorectionForArmature;
	    }


	    public override double GetMountingHeight()
	    {
	        // Adds the parent's own mounting height to the height above the parent.
	        return Parent.GetMountingHeight() + GetDefaultMountingHeight(); 
	    }

	    /// <summary>
	    /// Reloads the model if it was cleared, for instance by OriginalIDMObjectChanged, then
	    /// defers to the base BuildGeometry.
	    /// </summary>
	    public override Object3D BuildGeometry(bool withTransformableParts = false)
	    {
	        if (m_object3D == null)
	        {
	            LoadGeometry();         
	        }

	        return base.BuildGeometry(withTransformableParts);
	    }

		#region Serialization

		protected IDMSinkObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		    // PositionCorectionForArmature is read with GetDouble and so must be in the stream.
		    // Sockets and model handing are read through SerializationInfoEx with null and None as
		    // defaults.
		    PositionCorectionForArmature = info.GetDouble("PositionCorectionForArmature");
			var siInfo = new SerializationInfoEx(info);
			Sockets = siInfo.GetValue<SocketCollection>("Sockets", default(SocketCollection));
			Object3DLeftRightHandingType = siInfo.GetValue("Object3DLeftRightHandingType", IDMLeftRightHandingTypes.None);
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("SinkHoleSize", 0);
		    info.AddValue("PositionCorectionForArmature", PositionCorectionForArmature);
			info.AddValue("Sockets", Sockets);
			info.AddValue("Object3DLeftRightHandingType", Object3DLeftRightHandingType);
		}
		#endregion
	}
}
