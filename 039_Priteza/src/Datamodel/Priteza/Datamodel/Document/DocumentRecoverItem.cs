using System;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace Priteza.Datamodel.Priteza.Datamodel.Document
{
    /// <summary>
    /// Class, represents one entry of the document recover list.
    /// </summary>
    public class DocumentRecoverItem : IXmlSerializable
    {

        /// <summary>
        /// Constructor used by XmlSerializable
        /// </summary>
        public DocumentRecoverItem()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pathToRecoverFile">Path to recover file</param>
        /// <param name="pathToOriginalFile">Path to original file</param>
        /// <param name="isLastProject">Flag to mark if project crashed while being loaded or saved</param>
        public DocumentRecoverItem(string pathToRecoverFile, string pathToOriginalFile, bool isLastProject)
        {
            this.PathToRecoverFile = pathToRecoverFile;
            this.PathToOriginalFile = pathToOriginalFile;
            this.IsLastProject = isLastProject;
            // Stamped with local time at creation; ReadXml later overwrites it with the stored
            // value.
            this.DateOfRecover = DateTime.Now;
        }

        /// <summary>
        /// Path to original project file
        /// </summary>
        public string PathToOriginalFile
        {
            get;
            set;
        }

        /// <summary>
        /// Path to unrecovered project file (recover.dat)
        /// </summary>
        public string PathToRecoverFile
        {
            get;
            set;
        }

        /// <summary>
        /// If this project will crash while being loaded or saved
        /// </summary>
        public bool IsLastProject
        {
            get;
            set;
        }

        /// <summary>
        /// Date of recover
        /// </summary>
        public DateTime DateOfRecover
        {
            get;
            set;
        }

        #region IXmlSerializable Members

        /// <summary>Method must return null</summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>Read XML</summary>
        /// <param name="reader">Input reader</param>
        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips whitespace and declarations so that IsEmptyElement is read from
            // the item element itself.
            reader.MoveToContent();
            // IsEmptyElement must be captured before ReadStartElement, because after that call the
            // reader has moved past the element and the flag no longer applies.
            Boolean isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // Child elements are read strictly in the order WriteXml emits them; reordering
                // either side breaks reading. A malformed number or boolean throws
                // FormatException.
                this.DateOfRecover = DateTime.FromBinary(Int64.Parse(reader.ReadElementString("DateOfRecover")));
                this.PathToOriginalFile = reader.ReadElementString("PathToOriginalFile");
                this.PathToRecoverFile = reader.ReadElementString("PathToRecoverFile");
                this.IsLastProject = Boolean.Parse(reader.ReadElementString("IsLastProject"));
                // ReadEndElement is called only for a non-empty element; a self-closed element has
                // no end tag to consume.
                reader.ReadEndElement();

            }
        }

        /// <summary>Write XML</summary>
        /// <param name="writer">Output writer</param>
        public void WriteXml(XmlWriter writer)
        {
            // ToBinary keeps the DateTimeKind, so a local recover time round-trips without
            // shifting by the time zone offset.
            writer.WriteElementString("DateOfRecover", this.DateOfRecover.ToBinary().ToString());
            writer.WriteElementString("PathToOriginalFile", this.PathToOriginalFile);
            writer.WriteElementString("PathToRecoverFile", this.PathToRecoverFile);
            writer.WriteElementString("IsLastProject", this.IsLastProject.ToString());
        }
        #endregion
    }
}
