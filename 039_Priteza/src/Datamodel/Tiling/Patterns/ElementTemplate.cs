/*
 * Holds the width, height, colour and number of one tile template, which pattern elements refer to
 * by number, and lets it be copied, binary-serialized and deep-cloned. Two comparers sort
 * templates in ascending order, one by width and one by height.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.Serialization;
using System.Drawing;

namespace Priteza.Datamodel.Tiling.Patterns
{
	/// <summary>
	/// Inside patterns uses for constructing cache array
	/// </summary>
	[Serializable]
	public class ElementTemplate : global::Priteza.Datamodel.Details.Common.DeepCloneable, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// The -1 initializer is always overwritten, because every constructor sets the number from
		/// its argument, the copied template or the serialized data.
		/// </summary>
		private int m_number = -1;
		private Color m_color = new Color();
		private float m_height = 0;
		private float m_width = 0;
		public ElementTemplate(float width, float height, Color color, int number)
		{
			m_width = width;
			m_height = height;
			m_color = color;
			m_number = number;
		}

		/// <summary>
		/// All four fields are value types (Color is a struct), so copying them gives a fully
		/// independent template.
		/// </summary>
		public ElementTemplate(ElementTemplate other)
		{
            m_width = other.m_width;
            m_height = other.m_height;
            m_color = other.m_color;
            m_number = other.m_number;
		}

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>The number.</value>
		public int Number
		{
			get { return m_number; }
			set { m_number = value; }
		}

		public Color TemplateColor
		{
			get { return m_color; }
			set { m_color = value;}
		}

		public float Height
		{
			get { return m_height; }
			set { m_height = value; }
		}
		public float Width
		{
			get { return m_width; }
			set { m_width = value; }
		}

		/// <summary>
		/// Gets or sets the size of the template.
		/// </summary>
		/// <value>The size of the template.</value>
		public SizeF TemplateSize
		{
			// The size is not stored separately but built from the two fields on each read;
			// setting it writes both Width and Height.
			get { return new SizeF(m_width,m_height);  }			
			set 
			{ 
				m_width = value.Width;
				m_height = value.Height;
			}
		}

		public override string ToString()
		{
			// The number and the SizeF text are joined with no separator; number 3 with size 10x20
			// gives "Template 3{Width=10, Height=20}".
			return "Template " + m_number + TemplateSize;
		}

		#region serialization support
		/// <summary>
		/// The key strings must match those written in GetObjectData exactly, or previously saved
		/// data no longer reads back.
		/// </summary>
		protected ElementTemplate(SerializationInfo info, StreamingContext context)
		{
			m_color = (Color)info.GetValue("m_color", typeof(System.Drawing.Color));
			m_height = info.GetSingle("m_height");
			m_number = info.GetInt32("m_number");
			m_width = info.GetSingle("m_width");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_color", m_color);
			info.AddValue("m_height", m_height);
			info.AddValue("m_number", m_number);
			info.AddValue("m_width", m_width);
		}
		#endregion

		protected override global::Priteza.Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable,global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict) 
		{
			return new ElementTemplate(this, mapDict);
		}
		/// <summary>
		/// Called only through DeepCloneHelper; the base receives the source and the shared map,
		/// and plain field copies finish the clone.
		/// </summary>
		private ElementTemplate(ElementTemplate s, IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable,global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict):base((global::Priteza.Datamodel.Details.Common.DeepCloneable) s, mapDict)
		{
			m_color = s.m_color;
			m_height = s.m_height;
			m_number = s.m_number;
			m_width = s.m_width;
		}
	}

    /// <summary>
    /// Compare casts both arguments, so sorting a list that holds anything other than
    /// ElementTemplate throws InvalidCastException; equal widths compare as 0.
    /// </summary>
    public class SortTemplatesByWidth : System.Collections.IComparer
    {
        public SortTemplatesByWidth()	{		}
        #region IComparer Members

        int System.Collections.IComparer.Compare(object o1, object o2)
        {
            ElementTemplate e1 = (ElementTemplate)o1;
            ElementTemplate e2 = (ElementTemplate)o2;
            if (e1.Width > e2.Width)	return 1;
            if (e1.Width < e2.Width)	return -1;
            return 0;
        }
        #endregion
    }

    /// <summary>
    /// Same contract as SortTemplatesByWidth, keyed on Height.
    /// </summary>
    public class SortTemplatesByHeight : System.Collections.IComparer
    {
        public SortTemplatesByHeight()	{		}
        #region IComparer Members

        int System.Collections.IComparer.Compare(object o1, object o2)
        {
            ElementTemplate e1 = (ElementTemplate)o1;
            ElementTemplate e2 = (ElementTemplate)o2;
            if (e1.Height > e2.Height) return 1;
            if (e1.Height < e2.Height) return -1;
            return 0;
        }
        #endregion
    }
}
