/*
 * Provides the base collapsible panel for editing one part of an aperture, arranged as a tree of
 * nested panels whose children are all cast to AperturePartControl. SetAperture stores the
 * aperture and element, then calls three virtual hooks in a fixed order: captions, property setup,
 * then value loading. Subclasses can therefore rely on ranges being set before values arrive.
 * ClearAperture and RefreshValues recurse down the child panels, PropagateToParent walks up them,
 * and an enable change pushes the new state into the model elements and raises
 * OnPropertiesChanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Framework.Skin.Controls.CollapsiblePanel;

namespace ApertureControls
{
    public class AperturePartControl : CollapsiblePanel
    {
        public const int DefaultMaximum = 100;
        public const float DefaultScale = 2;

        static public Color DefaultBorderColor = Color.DarkBlue;

        private System.ComponentModel.IContainer components = null;

        public AperturePartControl()
            : base()
        {
            InitializeComponent();
            OnEnableChanged += HandleEnableChanged;
        }
        #region update visualization

        public delegate void PanelUpdatedHandler(AperturePartControl control);
        /// <summary>
        /// Static, so one handler list is shared by every panel instance; RaisePanelUpdated reports
        /// whichever control it is given.
        /// </summary>
        public static event PanelUpdatedHandler OnPanelUpdated;
        protected void RaisePanelUpdated(AperturePartControl control)
        {
            if (OnPanelUpdated != null)
                OnPanelUpdated(control);
        }

        protected virtual void OnPanelChanged(AperturePartControl e)
        {
        }

        /// <summary>
        /// Depth-first search by reference: checks this panel's element, then each child subtree in
        /// order, and returns the first match. A null element returns null at once instead of
        /// matching a panel that has no element.
        /// </summary>
        public AperturePartControl FindPanelForElement(ApertureElement element)
        {
            if (element == null)
                return null;

            if (Element == element)
                return this;

            foreach (CollapsiblePanel p in ChildPanels)
            {
                AperturePartControl result = ((AperturePartControl)p).FindPanelForElement(element);
                if (result != null)
                    return result;
            }
            return null;
        }

        #endregion

        #region update propeties

        /// <summary>
        /// Subclasses set this around their own writes to their controls, so their change handlers
        /// can return early instead of copying values back into the aperture.
        /// </summary>
        protected bool UpdatingControls { get; set; }

        protected void BeginUpdatingControls()
        {
            UpdatingControls = true;
        }

        protected void EndUpdatingControls()
        {
            UpdatingControls = false;
        }

        public event EventHandler OnPropertiesChanged;

        protected void RaisePropertiesChanged()
        {
            if (OnPropertiesChanged != null)
                OnPropertiesChanged(this, EventArgs.Empty);
        }

        #endregion

        #region properties
        public StandardAperture Aperture { get; private set; }

        public ApertureElement Element { get; private set; }

        public virtual bool IsGrouped
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// The aperture is required, but the element may be null; enable handling then does
        /// nothing.
        /// </summary>
        public void SetAperture(StandardAperture aperture, ApertureElement element, bool enabled)
        {
            if (aperture == null)
                throw new ArgumentNullException("aperture");

            Aperture = aperture;
            Element = element;
           
            UpdateCaptions();
            InitializeApertureProperties(enabled);
            
            LoadValues();
        }


        public void ClearAperture()
        {
            Aperture = null;
            Element = null;
            foreach (CollapsiblePanel subPanel in ChildPanels)
            {
                ((AperturePartControl)subPanel).ClearAperture();
            }
        }
        
        /// <summary>
        /// When grouped, applies this panel's state to every element the parent returns for this
        /// element's type, which needs ParentElement to be non-null. Otherwise it sets this
        /// element, then copies each child panel's own Enabled into that child's element, skipping
        /// children with no element.
        /// </summary>
        protected virtual void HandleEnableChanged(object sender, EventArgs e)
        {
            if (Element == null)
                return;

            if (IsGrouped)
            {
                foreach (ApertureElement elementChild in Element.ParentElement.GetChildElementsOfType(Element))
                {
                    elementChild.SetEnabled(this.Enabled, true);
                }
            }
            else
            {
                Element.SetEnabled(this.Enabled, true);
            
                foreach (AperturePartControl control in ChildPanels)
                {
                    if (control.Element != null)
                        control.Element.SetEnabled(control.Enabled, true);
                }
            }

            RaisePropertiesChanged();            
        }


        protected virtual void UpdateCaptions()
        {
        }

        protected virtual void InitializeApertureProperties(bool enabled)
        {
        }
        
        protected virtual void LoadValues()
        {
        } 

        /// <summary>
        /// Reloads this panel first, then each descendant, so every level rereads the current
        /// aperture.
        /// </summary>
        internal void RefreshValues()
        {
            LoadValues();
            foreach (CollapsiblePanel subPanel in ChildPanels)
            {
                ((AperturePartControl)subPanel).RefreshValues();
            }
        }

        /// <summary>
        /// The base only forwards the call to the parent, so it climbs to the root panel; overrides
        /// can act at their own level and call base to continue upward.
        /// </summary>
        public virtual void PropagateToParent()
        {
            if (ParentPanel != null)
                ((AperturePartControl)ParentPanel).PropagateToParent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region component designer generated code
        /// <summary> 
        /// Required method for Component Designer
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_contentPanel.Size = new System.Drawing.Size(184, 253);
            // 
            // AperturePartControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AperturePartControl";
            this.Size = new System.Drawing.Size(184, 281);
            this.ResumeLayout(false);

        }
        #endregion

       
    }
}
