/*
 * Represents a sky built from six face images in a folder. A static check reports whether a folder
 * holds any of those images, and the instance itself stores only a name and a horizon height.
 * Loading accepts two layouts: one keyed by "FolderName", and one keyed by "Name" plus an optional
 * horizon height. Cloning detaches the box from its document while the copy is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public class WorldBox : Sky
    {
        public float HorizonHeight { get; set; }

        public WorldBox(string name) : base(name)
        {
        }

        public static bool CanBeCreated(string directory)
        {
            // Returns true when at least one of the six named JPEG faces exists, not only when all
            // six do; each name is combined with the directory as given.
            return File.Exists(Path.Combine(directory, "Front.jpg"))
                || File.Exists(Path.Combine(directory, "Back.jpg"))
                || File.Exists(Path.Combine(directory, "Left.jpg"))
                || File.Exists(Path.Combine(directory, "Right.jpg"))
                || File.Exists(Path.Combine(directory, "Top.jpg"))
                || File.Exists(Path.Combine(directory, "Bottom.jpg"));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("HorizonHeight", HorizonHeight);
        }

        protected WorldBox(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SerializationInfoEx serializationInfoEx = new SerializationInfoEx(info);
            // With a "FolderName" entry, that value becomes the name and HorizonHeight stays 0.
            // Otherwise "Name" is required, since GetString throws when it is missing, and
            // HorizonHeight falls back to 0.
            if (serializationInfoEx.ContainsEntry("FolderName"))
            {
                this.Name = info.GetString("FolderName");
            }
            else
            {
                this.Name = info.GetString("Name");
                this.HorizonHeight = serializationInfoEx.GetValue<float>("HorizonHeight", 0.0f);
            }
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            global::Priteza.Datamodel.Document.SelectionChangeUpdator.Blocked = true;
            Document.Document document = this.Document;
            // The parent is cleared and restored without a null check, so a box with no document
            // just has its parent set to null twice.
            this.SetParent((Document.Document)null);
            WorldBox worldBox = new WorldBox(this, mapDict);
            this.SetParent(document);
            global::Priteza.Datamodel.Document.SelectionChangeUpdator.Blocked = false;
            return worldBox;
        }

        private WorldBox(WorldBox worldBox, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(worldBox, mapDict)
        {
            this.HorizonHeight = worldBox.HorizonHeight;
            this.Name = worldBox.Name;
        }

        public override int GetHashCode()
        {
            // Adds the horizon height to the base hash of name and document, so boxes with the
            // same name but different heights hash differently.
            return base.GetHashCode() * 23 + this.HorizonHeight.GetHashCode();
        }

        public override void ResetPropertiesToDefault()
        {
           
        }
    }
}
