/*
 * Describes a saved camera view: position, pan, tilt, angle of view and offset, the indexes of
 * hidden drawing objects, and an optional target with an opposite-side camera. Each part is
 * serialized by key. Equality compares only the camera placement. Deserialization accepts data
 * that lacks the target block or the Type key.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using VeltaZa.Viewer.Serialization;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class ViewpointImage : ISerializable
    {
        public float AngleOfView { get; set; }
        public List<int> InvisibleDrawingObjectIndexes { get; set; }
        public string Name { get; set; }
        public float Offset { get; set; }
        public float Pan { get; set; }
        public Vector3Image Position { get; set; }

        public float Tilt { get; set; }
        public bool Checked { get; set; }

        /// <summary>
        /// HasTarget and the fields below it are stored as one block. Data without "HasTarget"
        /// leaves all of them at their defaults: false, null or 0.
        /// </summary>
        public bool HasTarget { get; set; }
        public Vector3Image TargetLocation { get; set; }
        public Vector3Image TargetDirection { get; set; }
        public Vector3Image OppositePosition { get; set; }
        public float OppositeTilt { get; set; }
        public float OppositePan { get; set; }
        public float OppositeAngleOfView { get; set; }
        public float OppositeOffset { get; set; }

        public int Type { get; set; }

        public ViewpointImage()
        {
            InvisibleDrawingObjectIndexes = new List<int>();
            Position = new Vector3Image(0.0f, 0.0f, 0.0f);
            Checked = true;
        }

        /// <summary>
        /// Compares only AngleOfView, Offset, Pan, Position and Tilt, so views that differ only in
        /// Name, Checked, Type, hidden objects or target data are equal. The floats are compared
        /// exactly. obj must not be null here; the object overload filters out nulls.
        /// </summary>
        public bool Equals(ViewpointImage obj)
        {
            return obj.AngleOfView == this.AngleOfView
                   && obj.Offset == this.Offset
                   && obj.Pan == this.Pan
                   && Equals(obj.Position, this.Position)
                   && obj.Tilt == this.Tilt;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type is required, so an instance of a derived class never equals a
            // ViewpointImage.
            if (obj.GetType() != typeof(ViewpointImage)) return false;
            return Equals((ViewpointImage)obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The parameterless constructor does not run here. Checked is not stored, so it comes back
        /// false, and InvisibleDrawingObjectIndexes is whatever list was stored.
        /// </summary>
        protected ViewpointImage(SerializationInfo info, StreamingContext context)
        {
            AngleOfView = (float)info.GetValue("AngleOfView", typeof(float));
            InvisibleDrawingObjectIndexes = (List<int>)info.GetValue("InvisibleDrawingObjectIndexes", typeof(List<int>));
            Name = (string)info.GetValue("Name", typeof(string));
            Offset = (float)info.GetValue("Offset", typeof(float));
            Pan = (float)info.GetValue("Pan", typeof(float));
            Position = (Vector3Image)info.GetValue("Position", typeof(Vector3Image));
            Tilt = (float)info.GetValue("Tilt", typeof(float));
            SerializationInfoEx infoEx = new SerializationInfoEx(info);

            // Only the presence of "HasTarget" is checked; once it exists, every target key is
            // read without a fallback value.
            if (infoEx.ContainsField("HasTarget"))
            {
                HasTarget = infoEx.GetValue<bool>("HasTarget");
                TargetLocation = infoEx.GetValue<Vector3Image>("TargetLocation");
                TargetDirection = infoEx.GetValue<Vector3Image>("TargetDirection");
                OppositePosition = infoEx.GetValue<Vector3Image>("OppositePosition");
                OppositeTilt = infoEx.GetValue<float>("OppositeTilt");
                OppositePan = infoEx.GetValue<float>("OppositePan");
                OppositeAngleOfView = infoEx.GetValue<float>("OppositeAngleOfView");
                OppositeOffset = infoEx.GetValue<float>("OppositeOffset");
            }

            // Type is read with a fallback of 0.
            Type = infoEx.GetValue<int>("Type", 0);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("AngleOfView", AngleOfView);
            info.AddValue("InvisibleDrawingObjectIndexes", InvisibleDrawingObjectIndexes);
            info.AddValue("Name", Name);
            info.AddValue("Offset", Offset);
            info.AddValue("Pan", Pan);
            info.AddValue("Position", Position);
            info.AddValue("Tilt", Tilt);
            // The target block is always written, even when HasTarget is false and its vectors are
            // null, so data written here always takes the HasTarget branch when read back.
            info.AddValue("HasTarget", HasTarget);
            info.AddValue("TargetLocation", TargetLocation);
            info.AddValue("TargetDirection", TargetDirection);
            info.AddValue("OppositePosition", OppositePosition);
            info.AddValue("OppositeTilt", OppositeTilt);
            info.AddValue("OppositePan", OppositePan);
            info.AddValue("OppositeAngleOfView", OppositeAngleOfView);
            info.AddValue("OppositeOffset", OppositeOffset);
            info.AddValue("Type", Type);
        }
    }
}
