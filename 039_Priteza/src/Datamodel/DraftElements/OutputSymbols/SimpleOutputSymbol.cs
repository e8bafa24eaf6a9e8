/*
 * A symbol identified by a file path, with an optional color. The path is set once in the
 * constructor and has a private setter. Copying carries over the path and the color. Serialization
 * stores the path and color only; the Colors list is neither copied nor serialized. During
 * deserialization, CheckFilepathName renames a fixed set of file names under the "Electrical
 * Symbols" folder before the object is used. GetObjectData then writes the renamed path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;
using System.Drawing;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.DraftElements.OutputSymbols
{
    [Serializable]
    public class SimpleOutputSymbol : OutputSymbol
    {
        #region private fields

        string                      m_filepath;
        /// <summary>
        /// Color.Empty is also the default that deserialization uses when "m_color" is absent.
        /// </summary>
        Color m_color = Color.Empty;

        #endregion

        #region Ctor

        public SimpleOutputSymbol(AssociatedMode associatedMode, string filepath)
          : base(associatedMode)
        {
            m_filepath = filepath;
           
        }

        #endregion

        #region Copy Ctor

        protected SimpleOutputSymbol(SimpleOutputSymbol symbol)
          : base(symbol)
        {
            m_filepath          = symbol.Filepath;
            m_color             = symbol.Color;
        }

        #endregion

        #region Properties

        public string Filepath
        {
            get { return m_filepath; }
            private set { m_filepath = value; }
        }
 
        public override DraftElement Copy()
        {
            return new SimpleOutputSymbol(this);
        }

        #endregion

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        /// <summary>
        /// This list is neither copied nor written by GetObjectData, so it is null after a copy or
        /// after loading.
        /// </summary>
        public List<Color> Colors { get; set; }

        #region Serialization Stuff

        protected SimpleOutputSymbol(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_filepath = info.GetString("m_filepath");
            // The rename runs right after the path is read, so everything that reads Filepath
            // later sees the new name.
            CheckFilepathName();
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_color = infoEx.GetValue<Color>("m_color", Color.Empty);
            
        }

        /// <summary>
        /// The folder prefix is matched case-insensitively through ToUpper, but the rest of the
        /// name must match exactly, case included. si skips the single separator character after
        /// "Electrical Symbols". For example, "electrical symbols\Button" gives the rest "Button"
        /// and becomes "Electrical Symbols\Push button". A matched path always comes back with the
        /// root spelled as in the code and a backslash. Names not in the table are left unchanged.
        /// </summary>
        private void CheckFilepathName()
        {
            var root = "Electrical Symbols";

            if (!string.IsNullOrEmpty(m_filepath) && m_filepath.ToUpper().StartsWith(root.ToUpper()))
            {
                int si = root.Length + 1;

                var restname = m_filepath.Substring(si, m_filepath.Length - si);

                if (restname == ("Antenna socket"))
                {
                    m_filepath = root + @"\" + ("Socket Antenna");
                }
                else if (restname == ("Antenna socket-outlet"))
                {
                    m_filepath = root + @"\" + ("Socket antenna outlet");
                }
                else if (restname == ("Button"))
                {
                    m_filepath = root + @"\" + ("Push button");
                }
                else if (restname == ("Central shutter switch"))
                {
                    m_filepath = root + @"\" + ("Switch central shutter");
                }
                else if (restname == ("Double socket-outlet"))
                {
                    m_filepath = root + @"\" + ("Socket-outlet 2");
                }
                else if (restname == ("DPDT-DPCO"))
                {
                    m_filepath = root + @"\" + ("Switch DPDT DPCO");
                }
                else if (restname == ("DPST"))
                {
                    m_filepath = root + @"\" + ("Switch DPST");
                }
                else if (restname == ("Network socket"))
                {
                    m_filepath = root + @"\" + ("Socket network");
                }
                else if (restname == ("Power button unipolar"))
                {
                    m_filepath = root + @"\" + ("Switch 1 pole");
                }
                else if (restname == ("Serial switch unipolar"))
                {
                    m_filepath = root + @"\" + ("Switch serial 1 pole");
                }
                else if (restname == ("Serial toggle switch"))
                {
                    m_filepath = root + @"\" + ("Switch serial toggle");
                }
                else if (restname == ("Shutter switch"))
                {
                    m_filepath = root + @"\" + ("Switch shutter");
                }
                else if (restname == ("Simple socket-outlet schuko"))
                {
                    m_filepath = root + @"\" + ("Socket-outlet schuko");
                }
                else if (restname == ("Simple socket-outlet switched"))
                {
                    m_filepath = root + @"\" + ("Socket-outlet switched");
                }
                else if (restname == ("Telephone socket"))
                {
                    m_filepath = root + @"\" + ("Socket Telephone");
                }
                else if (restname == ("Toggle switch unipolar"))
                {
                    m_filepath = root + @"\" + ("Switch toggle 1 pole");
                }
                else if (restname == ("Triple socket-outlet"))
                {
                    m_filepath = root + @"\" + ("Socket-outlet 3");
                }
            }
        }

        /// <summary>
        /// Writes the path after any rename made when loading, under the same keys the protected
        /// constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_filepath", m_filepath);
            info.AddValue("m_color", m_color);
        }

        #endregion Serialization Stuff
    }
}
