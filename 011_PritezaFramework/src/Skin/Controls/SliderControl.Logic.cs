using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    [Designer(typeof(SliderControl.Designer))]
    [DefaultEvent("ValueChanged")]
    public partial class SliderControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Names and tags are parallel lists: index i of each describes track bar position i.
        /// </summary>
        protected readonly List<string> m_itemNames;
        protected readonly List<object> m_itemTags;

        public SliderControl()
        {
            InitializeComponent();
            m_itemNames = new List<string>();
            m_itemTags = new List<object>();
            UpdateItemSet();
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                m_labelName.Text = value;
            }
        }

        private void UpdateItemSet()
        {
            // Positions run 0..Count-1; with no items Maximum stays 0 rather than going to -1.
            m_trackBarValue.Maximum = Math.Max(m_itemNames.Count - 1, 0);
            m_trackBarValue.TickColor = ColorSchema.FontColor;
            UpdateItemName();
        }

        private void UpdateItemName()
        {
            if (m_itemNames.Count > 0)
                m_labelDescription.Text = m_itemNames[m_trackBarValue.Value];
            else
                m_labelDescription.Text = string.Empty;
        }

        /// <summary>
        /// Add new tick to the trackbar
        /// </summary>
        /// <param name="name">Tick name</param>
        /// <param name="tag">Tick tag, should be unique</param>
        public void AddItem(string name, object tag)
        {
            // Tags identify positions for SelectedTag, so duplicates are rejected; the check uses
            // Equals, so equal values clash even if they are different objects.
            if (m_itemTags.Contains(tag))
                throw new ArgumentException("Item already added.");
            m_itemNames.Add(name);
            m_itemTags.Add(tag);
            UpdateItemSet();
        }

        /// <summary>
        /// Clear all ticks
        /// </summary>
        public void ClearItems()
        {
            m_itemNames.Clear();
            m_itemTags.Clear();
            UpdateItemSet();
        }

        // Events

        public event EventHandler<EventArgs> ValueChanged
        {
            add { base.Events.AddHandler(EventValueChanged, value); }
            remove { base.Events.RemoveHandler(EventValueChanged, value); }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            // Handlers are kept in the shared Events list keyed by EventValueChanged rather than a
            // field.
            var ev = (EventHandler<EventArgs>)Events[EventValueChanged];
            if (ev != null)
                ev(this, e);
        }

        // Private methods
        private void trackBarValue_Scroll(object sender, EventArgs e)
        {
            UpdateItemName();
            OnValueChanged(EventArgs.Empty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedTag
        {
            get
            {
                if (m_itemTags.Count > 0)
                    return m_itemTags[m_trackBarValue.Value];
                return null;
            }
            set
            {
                // Ignored in the designer and for null, so a null assignment leaves the position
                // unchanged.
                if (DesignMode || value == null)
                    return;
                bool found = false;
                for (int i = 0; i < m_itemTags.Count; i++)
                {
                    if (m_itemTags[i].Equals(value))
                    {
                        m_trackBarValue.Value = i;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // An unknown tag throws and leaves the current position unchanged.
                    throw new ArgumentException("No trackbar position is assigned for " + value);
                }
                UpdateItemSet();
            }
        }

        private static readonly object EventValueChanged = new object();

        #endregion

        #region SliderControlDesigner class
        internal class Designer : ControlDesigner
        {
            public override bool ParticipatesWithSnapLines
            {
                get { return true; }
            }

            /// <summary>
            /// Copies a child's own snap lines to the slider, shifted by the child's position, so
            /// the labels and track bar align with neighbours in the designer.
            /// </summary>
            private static void AddSnapLines(IList snapLines, Control ctrl)
            {
                IDesigner designer = TypeDescriptor.CreateDesigner(ctrl, typeof(IDesigner));
                if (designer == null)
                    return;
                designer.Initialize(ctrl);
                // The temporary designer is disposed once its snap lines are read.
                using (designer)
                {
                    ControlDesigner cd = designer as ControlDesigner;
                    if (cd == null)
                        return;
                    foreach (System.Windows.Forms.Design.Behavior.SnapLine sl in cd.SnapLines)
                    {
                        if (sl.SnapLineType == SnapLineType.Baseline)
                        {
                            snapLines.Add(new System.Windows.Forms.Design.Behavior.SnapLine(SnapLineType.Baseline, sl.Offset + ctrl.Top, sl.Filter, sl.Priority));
                        }
                        else if (sl.SnapLineType == SnapLineType.Left || sl.SnapLineType == SnapLineType.Right)
                        {
                            snapLines.Add(new System.Windows.Forms.Design.Behavior.SnapLine(sl.SnapLineType, sl.Offset + ctrl.Left, sl.Filter, System.Windows.Forms.Design.Behavior.SnapLinePriority.Medium));
                        }
                        else if (sl.SnapLineType == SnapLineType.Bottom || sl.SnapLineType == SnapLineType.Top)
                        {
                            snapLines.Add(new System.Windows.Forms.Design.Behavior.SnapLine(sl.SnapLineType, sl.Offset + ctrl.Top, sl.Filter, System.Windows.Forms.Design.Behavior.SnapLinePriority.Medium));
                        }
                    }
                }
            }

            public override IList SnapLines
            {
                get
                {
                    var el = base.SnapLines;
                    SliderControl ctrl = Control as SliderControl;
                    if (ctrl == null)
                        return el;
                    AddSnapLines(el, ctrl.m_labelName);
                    AddSnapLines(el, ctrl.m_labelDescription);
                    AddSnapLines(el, ctrl.m_trackBarValue);
                    return el;
                }
            }
        }

        #endregion
    }
}
