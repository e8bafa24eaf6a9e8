/*
 * Contract for editing one 3D object. Callers register a callback that receives the edited
 * Object3D, then apply edits: flipping normals, mirroring per axis, mapping, smoothing normals by
 * angle and rotating. They can read the object or its RoomObject, and the parameterless
 * unsubscribe drops the callback.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D.Objects3d;

namespace Priteza.MiroTo.Modifiers3DForm
{
    public interface IModifiable
    {
        void SubscribeToEditedObjectChangedCallBack(Action<Object3D> methodToCallBack);

        void FlipNormals();

        void Mirror(bool mirrorAlongX, bool mirrorAlongY, bool mirrorAlongZ);

        void ApplyMapping(double length, double wight, double height, double rotationX, double rotationY, double rotationZ, double translationX, double translationY, double translationZ);

        void RecalculateNormalsUsingSmoothAngle(double smoothAngle);

        void Rotate(double angleX, double angleY, double angleZ);

        Object3D GetObject3DToEdit();

        RoomObject GetRoomObjectToEdit();

        void UnsubscribeFromEditedObjectChangedCallBack();
    }
}
