namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// ****************************************************************************
    /// <summary>
    /// Identifies the IDM items name.
    /// </summary>
    /// <remarks></remarks>
    /// ****************************************************************************
    [System.Serializable]
    public class IDMItemText : ISerializable
    {
        /// ****************************************************************************
        /// <summary>
        /// Gets or sets the text1.
        /// </summary>
        /// <value>The text1.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public List<string> SHORT_TEXT { get; set; } = new List<string>();

        /// ****************************************************************************
        /// <summary>
        /// Gets or sets the text2.
        /// </summary>
        /// <value>The text2.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string FULL_TEXT { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// Gets or sets the text3.
        /// </summary>
        /// <value>The text3.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string PLANNING_ADVICE { get; set; }

        #region Constructors

        /// ****************************************************************************
        /// <summary>
        /// Initializes a new instance of the <see cref="IDMItemText" /> class.
        /// </summary>
        /// <remarks></remarks>
        /// ****************************************************************************
        public IDMItemText()
        {

        }
        /// <summary>
        /// SHORT_TEXT already holds an empty list when this runs, so the short text becomes its
        /// only entry; a null shortText is added as a null entry.
        /// </summary>
        public IDMItemText(string shortText, string description)
        {
            this.SHORT_TEXT.Add(shortText);
            this.FULL_TEXT = description;
        }


        #region ISerializable Members

        /// ****************************************************************************
        /// <summary>
        /// Initializes a new instance of the <see cref="IDMItemText" /> class.
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="context">context</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        protected IDMItemText(SerializationInfo info, StreamingContext context)
        {
            // There is no fallback here, so this throws if a saved entry is missing, and
            // SHORT_TEXT can end up null if null was saved.
            this.SHORT_TEXT = (List<string>)info.GetValue("SHORT_TEXT", typeof(List<string>));
            this.FULL_TEXT = info.GetString("FULL_TEXT");
            this.PLANNING_ADVICE = info.GetString("PLANNING_ADVICE");
        }

        /// ****************************************************************************
        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="context">context</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The keys must match the ones read in the deserialization constructor exactly.
            info.AddValue("SHORT_TEXT", this.SHORT_TEXT);
            info.AddValue("FULL_TEXT", this.FULL_TEXT);
            info.AddValue("PLANNING_ADVICE", this.PLANNING_ADVICE);
        }

        #endregion ISerializable Members

        #endregion Constructors
    }
}
