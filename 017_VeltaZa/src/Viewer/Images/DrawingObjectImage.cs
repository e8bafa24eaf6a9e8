/*
 * Holds one drawable's id, type, visibility, billboard settings, geometry and material in a form
 * that .NET serialization can write and read. The geometry is stored as the byte array produced by
 * GeometryImage.SaveToStream, not as a nested object. The material and the billboard axis are
 * stored as nested serializable objects.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using VeltaZa.Viewer.Serialization;
using VeltaZa.Scene;
using GalmeRel;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class DrawingObjectImage : ISerializable
    {
        public int ID { get; set; }

        public int Type { get; set; }

        public bool Visible { get; set; }

        public bool IsBillboard { get; set; }
        public Vector3Image BillboardRotationAxis { get; set; }

        public GeometryImage GeometryImage { get; set; }
        public MaterialImage MaterialImage { get; set; }

        /// <summary>
        /// A new instance starts with empty geometry and material objects rather than nulls.
        /// </summary>
        public DrawingObjectImage()
        {
            GeometryImage = new GeometryImage();
            MaterialImage = new MaterialImage();
        }

        protected DrawingObjectImage(SerializationInfo info, StreamingContext context)
        {
            ID = (int)info.GetValue("ID", typeof(int));
            Type = (int)info.GetValue("Type", typeof(int));
            Visible = info.GetBoolean("Visible");

            // The stored value may be a GeometryImage object, rebuilt by its own deserialization
            // constructor, or the byte array that GetObjectData writes, which ReadFromStream
            // parses.
            object geomData = info.GetValue("GeometryImage", typeof(object));
            if (geomData is GeometryImage)
            {
                GeometryImage = (GeometryImage)geomData;
            }
            else
            {
                using (MemoryStream ms = new MemoryStream((byte[])geomData))
                {
                    GeometryImage = GeometryImage.ReadFromStream(ms);
                }
            }

            MaterialImage = (MaterialImage)info.GetValue("MaterialImage", typeof(MaterialImage));
            // If either billboard key is missing, the exception is caught and IsBillboard is reset
            // to false, even when its own read succeeded.
            try
            {
                this.IsBillboard = info.GetBoolean("IsBillboard");
                this.BillboardRotationAxis = (Vector3Image)info.GetValue("BillboardRotationAxis", typeof(Vector3Image));
            }
            catch
            {
                this.IsBillboard = false;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ID", ID);
            info.AddValue("Type", Type);
            info.AddValue("Visible", Visible);

            using (MemoryStream ms = new MemoryStream())
            {
                GeometryImage.SaveToStream(ms);
                // GetBuffer passes the whole internal buffer, which may hold unused bytes past the
                // written data. ReadFromStream reads only as far as its version, flags and length
                // prefixes say, so those trailing bytes are ignored.
                info.AddValue("GeometryImage", ms.GetBuffer());
            }

            info.AddValue("MaterialImage", MaterialImage);

            //billboards
            info.AddValue("IsBillboard", this.IsBillboard);
            info.AddValue("BillboardRotationAxis", this.BillboardRotationAxis);
        }
    }
}
