/*
 * Sets up the viewer control: dispose releases the components container, and the layout gives it a
 * name, font autoscaling and a 381×349 default size.
 */
using System.Windows.Forms;

using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;

using Priteza.ViewerCommunication;
using Priteza.Wrapper3D;
using Priteza.Datamodel.Common;


namespace GeometryViewers
{
    public partial class GeometryViewer : Viewer3D
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GeometryViewer";
            this.Size = new System.Drawing.Size(381, 349);
            this.ResumeLayout(false);
        }
    }
}
