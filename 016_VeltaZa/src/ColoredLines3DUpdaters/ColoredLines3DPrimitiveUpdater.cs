/*
 * Supplies a colored line primitive's geometry and render settings to the shared 3D line updater
 * base. GetData flattens the primitive's lines into parallel point and color arrays, and
 * SpecifyEntity writes parameters onto the entity that the base class owns.
 */
namespace ColoredLines3DUpdaters;

using VeltaZa.Exporter.EvdaNor.Gui;
using Priteza.Framework.Skin;
using Priteza.JALRILIO.Scene;
using Priteza.Geom3D.Gui;
using Priteza.Wrapper3D;
using GalmeRel;

internal class ColoredLines3DPrimitiveUpdater : BaseLines3DUpdater
{
    private readonly ColoredLines3DPrimitive primitive;

    public ColoredLines3DPrimitiveUpdater(ColoredLines3DPrimitive coloredLines3DPrimitive, Scene scene)
        : base(coloredLines3DPrimitive, scene)
    {
        this.primitive = coloredLines3DPrimitive;
    }

    protected override void GetData(out Float3[] points, out Float4[] colors)
    {
        // The color is converted once and reused for every vertex.
        Float4 color = this.primitive.Color.RemoveAlpha(System.Drawing.Color.White).ToGalmeRelFloat4();
        int lineCount = this.primitive.Lines.Count;
        // Each line contributes two consecutive vertices, so three lines fill indices 0 to 5. Zero
        // lines give empty arrays.
        points = new Float3[lineCount * 2];
        colors = new Float4[lineCount * 2];
        for (int i = 0; i < lineCount; i++)
        {
            points[i * 2] = this.primitive.Lines[i].P1.ToGalmeRelFloat3RightUpForward();
            colors[i * 2] = color;
            points[i * 2 + 1] = this.primitive.Lines[i].P2.ToGalmeRelFloat3RightUpForward();
            colors[i * 2 + 1] = color;
        }
    }

    protected override void SpecifyEntity()
    {
        // ZEnabled is the inverse of the visible-behind-objects flag, so a primitive meant to show
        // through other geometry gets it turned off.
        Entity.Parameters.SetParameter("ZEnabled", !this.primitive.IsVisibleBehindObjectsInSpace);
        Entity.Parameters.SetParameter("IsUnboundProjectionMode", this.primitive.IsUnboundProjectionMode);
        Entity.Parameters.SetParameter("IsCameraFaced", false);
        Entity.Parameters.SetParameter("RotationAxis", Float3.Zero);
    }
}
