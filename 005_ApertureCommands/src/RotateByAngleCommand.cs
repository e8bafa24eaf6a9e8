/*
 * Asks for an angle in degrees and invokes RotateRegionCommand with it in radians, negated in an
 * inverted coordinate system; for example, 45 becomes π/4, or -π/4 when inverted.
 */
using System;
using System.Windows.Forms;
using DralaVan;
using Priteza.Framework.Forms;
using static Priteza.Framework.Get;

namespace ApertureCommands
{
    public class RotateByAngleCommand : RegionCommandBase2
    {
        protected override void OnInitialize()
        {
            if (CommonForms.SetAngleForm.ShowDialog() == DialogResult.OK)
            {
                new RotateRegionCommand((this.View.IsInvertedCoordSystem ? -Math.PI : Math.PI) *
                        (double)CommonForms.SetAngleForm.Angle / 180.0)
                    .Invoke(true);
            }
        }
    }
}
