using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Framework.PritezaObject3D
{
    /// <summary>
    /// Class storing the descriptor for Objetc3D resources
    /// </summary>
    public sealed class Object3DDescriptor : IXmlSerializable
    {

        // - Constructors -

        /// <summary>
        /// The default constructor
        /// </summary>
        public Object3DDescriptor()
            : this (0, new List<Int32>())
        {
        }

        /// <summary>
        /// The private constructor
        /// </summary>
        /// <param name="countImages">The number of Resource Image</param>
        /// <param name="imageLength">The serialized lenght of each Resource Image</param>
        private Object3DDescriptor (Int32 countImages , List<Int32> imageLength)
        {
            // Both values are stored as given; nothing checks that the count matches the number of
            // lengths.
            this.CountImages = countImages;
            this.ImagesLengths = imageLength;
        }

        // ------------------------------------------- Properties

        /// <summary>
        /// The serialized lenght of each image
        /// </summary>
        public List<int> ImagesLengths
        {
            get;
            set;
        }

        /// <summary>
        /// The number of resource  images
        /// </summary>
        public int CountImages
        {
            get;
            set;
        }

        // -------------------------------------- Public Methods

        /// <summary>
        /// Serialization methods
        /// </summary>
        /// <param name="info">The XmlSerializationInfo where to serialize the object </param>
        public void ToXml(XmlSerializationInfo info)
        {
            // The count is written as its own element, separate from the list of lengths.
            info.AddIntegerElement(ImagesCountLabel, this.CountImages);
            // Lengths are joined with a trailing ';' after each, so [120, 45] becomes "120;45;"
            // and an empty list becomes an empty string.
            string imgLength = "";
            for (int i = 0; i < ImagesLengths.Count; i++)
            {
                // Invariant culture keeps the digits parseable on machines with other regional
                // settings.
                imgLength += ImagesLengths[i].ToString(CultureInfo.InvariantCulture) + ";";
            }
            info.AddStringElement(FileLengthsLabel, imgLength);
        }
        /// <summary>
        /// Deserialization method
        /// </summary>
        /// <param name="info">The info from which to restore the Object3DDescriptor </param>
        /// <returns>The Object3DDescriptor object</returns>
        public static Object3DDescriptor FromXml(XmlDeserializationInfo info)
        {
            // A missing count element yields 0, matching the default constructor.
            int imagesCount = info.GetIntegerElement("ImagesCount",0);
            // RemoveEmptyEntries drops the piece after the trailing ';', so "120;45;" reads back
            // as [120, 45]; a missing element gives an empty list, and a non-numeric piece makes
            // Int32.Parse throw.
            var lengths = info.GetStringElement(FileLengthsLabel,"").Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries).Select(a => Int32.Parse(a, CultureInfo.InvariantCulture)).ToList();

            return new Object3DDescriptor(imagesCount, lengths);
        }
        // -

        private const string ImagesCountLabel = "ImagesCount";
        /// <summary>
        /// This label is shared by ToXml and FromXml, so renaming it changes both the written and
        /// the read element.
        /// </summary>
        private const string FileLengthsLabel = "FileLengths";
    }
}
