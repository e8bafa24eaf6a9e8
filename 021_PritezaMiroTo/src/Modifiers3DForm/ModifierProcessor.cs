/*
 * Routes edit requests from the 3D modifiers form to the application's current room object, and
 * relays changes of that object back to one listener. Flip, rotate and smoothing edits go through
 * AddToHistoryGeometryModification. Mapping builds a CommandSetupMapping and invokes it directly.
 * The constructor hooks the current-room-object change event. From then on, each change passes the
 * object's new Object3D to the callback set by SubscribeToEditedObjectChangedCallBack, until
 * UnsubscribeFromEditedObjectChangedCallBack clears it.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.MiroTo.Modifiers3DForm
{
    public class ModifierProcessor : IModifiable
    {
        /// <summary>
        /// Single listener slot: subscribing again replaces the previous callback rather than
        /// adding a second one.
        /// </summary>
        private System.Action<Object3D> objectEditedCallBack;

        public ModifierProcessor() 
        {
            Updator.CurRoomObject.Change += OnEditedObject3DChanged;
        }

        public void SubscribeToEditedObjectChangedCallBack(System.Action<Object3D> methodToCallBack) 
        {
            objectEditedCallBack = methodToCallBack;
        }

        public void FlipNormals() 
        {
            RoomObject roomObjectToEdit = GetRoomObjectToEdit();
            AddToHistoryGeometryModification.ChangeNormals(roomObjectToEdit);
        }

        /// <summary>
        /// Each selected axis becomes its own Flip step with angle 0, issued in X, Y, Z order; with
        /// all three false nothing is recorded. No room object is passed here, because a step
        /// carries only its type, axis and angle.
        /// </summary>
        public void Mirror(bool mirrorAlongX, bool mirrorAlongY, bool mirrorAlongZ)
        {
            if (mirrorAlongX) 
            {
                AddToHistoryGeometryModification.RotateFlip(new RotateFlipStep(RotateFlipStepType.Flip, Vector3D.OrtX, 0));
            }
            if (mirrorAlongY)
            {
                AddToHistoryGeometryModification.RotateFlip(new RotateFlipStep(RotateFlipStepType.Flip,Vector3D.OrtY,0));
            }
            if (mirrorAlongZ)
            {
                AddToHistoryGeometryModification.RotateFlip(new RotateFlipStep(RotateFlipStepType.Flip, Vector3D.OrtZ, 0));
            }
        }

        public void ApplyMapping(double length, double width, double height, double rotationX, double rotationY, double rotationZ, double translationX, double translationY, double translationZ)
        {
            RoomObject roomObject = GetRoomObjectToEdit();

            // With no current room object the mapping is silently skipped.
            if (roomObject != null)
            {
                var rotateCommand = new CommandSetupMapping(roomObject.Object3D, length, width, height, rotationX, rotationY, rotationZ, translationX, translationY, translationZ);
                rotateCommand.Invoke();
            }
        }

        /// <summary>
        /// Zero angles are skipped, so Rotate(90, 0, 0) records a single Rotate step about X;
        /// nonzero angles become separate steps in X, Y, Z order.
        /// </summary>
        public void Rotate(double angleX, double angleY, double angleZ) 
        {
            if (!angleX.Equals(0))
            {
                AddToHistoryGeometryModification.RotateFlip(new RotateFlipStep(RotateFlipStepType.Rotate, Vector3D.OrtX, angleX));
            }

            if (!angleY.Equals(0))
            {
                AddToHistoryGeometryModification.RotateFlip(new RotateFlipStep(RotateFlipStepType.Rotate, Vector3D.OrtY, angleY));
            }

            if (!angleZ.Equals(0))
            {
                AddToHistoryGeometryModification.RotateFlip(new RotateFlipStep(RotateFlipStepType.Rotate, Vector3D.OrtZ, angleZ));
            }            
        }

        public Object3D GetObject3DToEdit()
        {
            RoomObject roomObject = GetRoomObjectToEdit();

            if (roomObject != null)
            {
                return GetRoomObjectToEdit().Object3D;
            }
            else 
            {
                return null;
            }           
        }

        public void UnsubscribeFromEditedObjectChangedCallBack() 
        {
            objectEditedCallBack = null;
        }

        public void RecalculateNormalsUsingSmoothAngle(double smoothAngle)
        {
            AddToHistoryGeometryModification.ChangeSmoothAngle(GetRoomObjectToEdit(), smoothAngle);
        }

        /// <summary>
        /// Passes null to the listener when the current room object has been cleared, because
        /// GetObject3DToEdit returns null then.
        /// </summary>
        private void OnEditedObject3DChanged() 
        {
            if (objectEditedCallBack != null)
            {
                objectEditedCallBack(GetObject3DToEdit());
            }
        }

        /// <summary>
        /// Reads the current room object at call time instead of caching it, so every modifier acts
        /// on whatever is current when it runs.
        /// </summary>
        public RoomObject GetRoomObjectToEdit() 
        {
            return Get.CurRoomObject;
        }

       
    }
}
