/*
 * Holds the per-node settings of a plan page: its text, a checked flag, grid drawing and density,
 * optional paper print settings with a flag for custom ones, clipping distance with an automatic
 * mode, and a list of hidden room elements. Persistence goes through ISerializable with named
 * entries. GetObjectData writes every field, and the protected constructor reads them back by the
 * same names. The first two entries are read directly, and every later one is read through
 * SerializationInfoEx with a default.
 */
using System;
using System.Diagnostics.Contracts;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Document
{
    [Serializable]
    public class PlanPageNodeSettings : ISerializable
    {
        /// <summary>
        /// The grid density is kept only when the grid is drawn. For example, ("A", true, false,
        /// 2.5) stores GridDensity 0, while drawGrid true keeps 2.5. The property setters do not
        /// enforce this rule afterwards.
        /// </summary>
        public PlanPageNodeSettings(string text, bool isChecked, bool drawGrid, double gridDensity)
        {
            Text        = text;
            Checked     = isChecked;
            DrawGrid    = drawGrid;
            GridDensity = DrawGrid ? gridDensity : 0;
        }

        /// <summary>
        /// This chains to the constructor above, so the grid rule applies before the clipping
        /// values are set.
        /// </summary>
        public PlanPageNodeSettings(string text, bool isChecked, bool drawGrid, double gridDensity, bool autoClipDistance, double clippingDistance)
            : this(text, isChecked, drawGrid, gridDensity)
        {
            AutoClippingDistance = autoClipDistance;
            ClippingDistance = clippingDistance;
        }

        private string m_text;
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        private bool m_checked;
        public bool Checked
        {
            get { return m_checked; }
            set { m_checked = value; }
        }

        private bool m_drawGrid;
        public bool DrawGrid
        {
            get { return m_drawGrid; }
            set { m_drawGrid = value; }
        }

        private double m_gridDensity;
        public double GridDensity
        {
            get { return m_gridDensity; }
            set { m_gridDensity = value; }
        }

        private PaperPrintSettings m_paperPrintSettings;

        public PaperPrintSettings PaperPrintSettings
        {
            get { return m_paperPrintSettings; }
            set { m_paperPrintSettings = value; }
        }

        private bool m_hasCustomPaperSettings;
        public bool HasCustomPaperSettings
        {
            get { return m_hasCustomPaperSettings; }
            set { m_hasCustomPaperSettings = value; }
        }

        /// <summary>
        /// Defaults to automatic clipping; the deserialization constructor uses the same true
        /// default.
        /// </summary>
        private bool m_autoClippingDistance = true;
        public bool AutoClippingDistance
        {
            get { return m_autoClippingDistance; }
            set { m_autoClippingDistance = value; }
        }

        /// <summary>
        /// Stays NaN until a value is given; the deserialization constructor uses NaN as its
        /// default too.
        /// </summary>
        private double m_clippingDistance = double.NaN;
        public double ClippingDistance
        {
            get { return m_clippingDistance; }
            set { m_clippingDistance = value; }
        }

        /// <summary>
        /// May be null; there is no initializer, and the deserialization default is null.
        /// </summary>
        public List<RoomElement> HiddenRoomElements { get; set; }

        #region Serialization

        /// <summary>
        /// The key names must match those read in the protected constructor. Renaming one changes
        /// what existing streams load into.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_text", m_text);
            info.AddValue("m_checked", m_checked);
            info.AddValue("m_drawGrid", m_drawGrid);
            info.AddValue("m_gridDensity", m_gridDensity);
            info.AddValue("m_paperPrintSettings", m_paperPrintSettings);
            info.AddValue("m_hasCustomPaperSettings", m_hasCustomPaperSettings);
            info.AddValue("m_autoClippingDistance", m_autoClippingDistance);
            info.AddValue("m_clippingDistance", m_clippingDistance);
            info.AddValue("HiddenRoomElements", this.HiddenRoomElements);
        }

        /// <summary>
        /// m_text and m_checked use plain getters, so those entries must be present.
        /// </summary>
        protected PlanPageNodeSettings(SerializationInfo info, StreamingContext context)
        {
            m_text          = info.GetString("m_text");
            m_checked       = info.GetBoolean("m_checked");
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            // Values are stored as read, so a saved density is kept even when m_drawGrid is false.
            m_drawGrid      = infoEx.GetValue<bool>("m_drawGrid", false);
            m_gridDensity   = infoEx.GetValue<double>("m_gridDensity", 0.0);
            m_paperPrintSettings = infoEx.GetValue("m_paperPrintSettings", (PaperPrintSettings)null);
            m_hasCustomPaperSettings = infoEx.GetValue("m_hasCustomPaperSettings", false);
            m_autoClippingDistance = infoEx.GetValue("m_autoClippingDistance", true);
            m_clippingDistance = infoEx.GetValue("m_clippingDistance", Double.NaN);
            // Each default below repeats the state of a freshly built object: false, 0.0, null,
            // false, true, NaN and null.
            this.HiddenRoomElements = infoEx.GetValue<List<RoomElement>>("HiddenRoomElements", default(List<RoomElement>));
        }

        #endregion
    }
}
