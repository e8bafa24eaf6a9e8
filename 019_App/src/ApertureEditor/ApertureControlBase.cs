/*
 * Base for user controls that edit one aperture of type T and report edits through
 * IPropertiesSource. Subclasses change the aperture and then call NotifyPropertiesChanged. That
 * call refreshes the schematic when the aperture supports one, then raises PropertiesChanged,
 * unless UpdatingControls is set while the controls are being filled. Disposing calls Apply, which
 * drops the aperture reference.
 */
using System;
using System.Windows.Forms;
using ApertureDialogs;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;

namespace ApertureEditor
{
    public class ApertureControlBase<T> : UserControl, IPropertiesSource where T : Aperture
    {
        /// <summary>
        /// Rejects a null aperture before any state is set, then skins this control and each child
        /// it holds at this point.
        /// </summary>
        protected ApertureControlBase(T aperture)
        {
            if (aperture == null)
            {
                throw new NotImplementedException("aperture");
            }

            IsTranslated = false;
            Aperture = aperture;
            Get.SkinManager.Skin.ProcessControl(this);
            foreach (Control control in Controls)
            {
                Get.SkinManager.Skin.ProcessControl(control);
            }
        }

        public T Aperture { get; private set; }

        #region IPropertiesSource Members

        public event EventHandler PropertiesChanged;

        public virtual void Reset() { }

        public virtual Alignment? CurrentViewMode
        {
            get { return Alignment.Drawing; }
        }

        protected bool UpdatingControls { get; set; }

        /// <summary>
        /// Does nothing while UpdatingControls is true, so values loaded into the controls are not
        /// reported back as user edits.
        /// </summary>
        protected void NotifyPropertiesChanged()
        {
            if (UpdatingControls)
            {
                return;
            }
            if (Aperture is Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.ISupportSchematicPresentation) 
            {
                (Aperture as Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.ISupportSchematicPresentation).UpdateSchematic();
            }
            if (PropertiesChanged != null)
            {
                PropertiesChanged(this, EventArgs.Empty);
            }
        }

        private bool IsTranslated { get; set; }

        /// <summary>
        /// Hides Control.Refresh; the IsTranslated flag makes ApplyTranslations run only on the
        /// first call, however often this is called.
        /// </summary>
        public new void Refresh()
        {
            if (IsTranslated)
            {
                return;
            }

            ApplyTranslations();
            IsTranslated = true;
        }

        protected virtual void ApplyTranslations() {}

        public Alignment? GetSelectedUnit()
        {
            return CurrentViewMode;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            Apply();
        }

        public virtual void Apply()
        {
            Aperture = null;
        }
    }
}
