/*
 * Bindable entry in the variations selector that wraps one ISanitary together with its display
 * name, description and thumbnail. Every setter passes its new value and its property name to the
 * base class's SetValue. IsItemToReset marks the entry that Reset returns to; the selector sets it
 * on the entry matching its chosen object, and the control moves it to the selected entry.
 */
using System;
using System.Windows.Media;
using Priteza.Datamodel.Architect.SanitaryObjects;
using WPFControls.Utils;

namespace WPFControls.Sanitary.SingleObjectVariations
{
    public sealed class SingleObjectItem : INPCItem
    {
        /// <summary>
        /// The sanitary object and the thumbnail are required, but name and description may be
        /// null.
        /// </summary>
        public SingleObjectItem(ISanitary saniObject, ImageSource thumbnail, string name, string description)
        {
            if (saniObject == null)
                throw new ArgumentNullException("saniObject");
            if (thumbnail == null)
                throw new ArgumentNullException("thumbnail");

            SaniObject = saniObject;

            m_name         = name;
            m_description  = description;
            m_thumbnail    = thumbnail;
        }
        
        /// <summary>
        /// Identity of the entry; lookups in the selector and the control compare
        /// SaniObject.ObjectID as strings.
        /// </summary>
        public ISanitary SaniObject { get; private set; }
        
        private string m_name;
        public string Name
        {
            get 
            { 
                return m_name; 
            }
            set
            {
                SetValue(ref m_name, value, "Name");
            }
        }

        private string m_description;
        public string Description
        {
            get
            { 
                return m_description; 
            }
            set
            {
                SetValue(ref m_description, value, "Description");
            }
        }

        private ImageSource m_thumbnail;
        public ImageSource Thumbnail
        {
            get 
            {
                return m_thumbnail; 
            }
            set
            {
                SetValue(ref m_thumbnail, value, "Thumbnail");
            }
        }

        private bool m_isItemToReset;
        public bool IsItemToReset
        {
            get
            {
                return m_isItemToReset;
            }
            set
            {
                SetValue(ref m_isItemToReset, value, "IsItemToReset");
            }
        }
    }
}
