/*
 * Builds corner-marker geometry for a bounding box primitive. Instead of full edges, each of the
 * eight corners gets three short segments along the box axes, each a quarter of that edge's
 * length. GetData returns these 24 segments as 48 points in one color, or empty arrays when no box
 * is set. SpecifyEntity sets the depth and camera-facing parameters on the base class's entity.
 */
namespace VeltaZa.Exporter.EvdaNor.Gui;

using Priteza.Framework.Skin;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;
using GalmeRel;

public class BoundingBoxPrimitiveUpdater : BaseLines3DUpdater
{
    private readonly BoundingBoxPrimitive primitive;

    public BoundingBoxPrimitiveUpdater(BoundingBoxPrimitive boundingBoxPrimitive, Scene scene)
        : base(boundingBoxPrimitive, scene)
    {
        this.primitive = boundingBoxPrimitive;
    }

    protected override void GetData(out Float3[] points, out Float4[] colors)
    {
        BoundingBox boundingBox = this.primitive.BoundingBox;
        if (boundingBox != null)
        {
            // Marker length is a quarter of each side. For example, SizeX 4 gives lengthX 1, so
            // the segment from a corner at MinX 0 ends at x = 1.
            float lengthX = (float)boundingBox.SizeX * 0.25f;
            float lengthZ = (float)boundingBox.SizeZ * 0.25f;
            float lengthY = (float)boundingBox.SizeY * 0.25f;
            float minX = (float)boundingBox.MinX;
            float minZ = (float)boundingBox.MinZ;
            // Box Z becomes the second component and negated box Y becomes the third, so points
            // are (x, z, -y). Negation swaps min and max, which is why minY comes from MaxY and
            // maxY comes from MinY.
            float minY = (float)(-boundingBox.MaxY);
            float maxX = (float)boundingBox.MaxX;
            float maxZ = (float)boundingBox.MaxZ;
            float maxY = (float)(-boundingBox.MinY);
            points = new Float3[48];
            // Points come in pairs: a corner, then a point one quarter-edge away along one axis.
            // Each corner has six points, and corners are ordered by x, then z, then y. Offsets
            // are added at min sides and subtracted at max sides, so every segment points into the
            // box.
            points[0] = new Float3(minX, minZ, minY);
            points[1] = new Float3(minX + lengthX, minZ, minY);
            points[2] = new Float3(minX, minZ, minY);
            points[3] = new Float3(minX, minZ + lengthZ, minY);
            points[4] = new Float3(minX, minZ, minY);
            points[5] = new Float3(minX, minZ, minY + lengthY);
            points[6] = new Float3(minX, minZ, maxY);
            points[7] = new Float3(minX + lengthX, minZ, maxY);
            points[8] = new Float3(minX, minZ, maxY);
            points[9] = new Float3(minX, minZ + lengthZ, maxY);
            points[10] = new Float3(minX, minZ, maxY);
            points[11] = new Float3(minX, minZ, maxY - lengthY);
            points[12] = new Float3(minX, maxZ, minY);
            points[13] = new Float3(minX + lengthX, maxZ, minY);
            points[14] = new Float3(minX, maxZ, minY);
            points[15] = new Float3(minX, maxZ - lengthZ, minY);
            points[16] = new Float3(minX, maxZ, minY);
            points[17] = new Float3(minX, maxZ, minY + lengthY);
            points[18] = new Float3(minX, maxZ, maxY);
            points[19] = new Float3(minX + lengthX, maxZ, maxY);
            points[20] = new Float3(minX, maxZ, maxY);
            points[21] = new Float3(minX, maxZ - lengthZ, maxY);
            points[22] = new Float3(minX, maxZ, maxY);
            points[23] = new Float3(minX, maxZ, maxY - lengthY);
            // Corners on the max-X side subtract lengthX, so these segments also run inward.
            points[24] = new Float3(maxX, minZ, minY);
            points[25] = new Float3(maxX - lengthX, minZ, minY);
            points[26] = new Float3(maxX, minZ, minY);
            points[27] = new Float3(maxX, minZ + lengthZ, minY);
            points[28] = new Float3(maxX, minZ, minY);
            points[29] = new Float3(maxX, minZ, minY + lengthY);
            points[30] = new Float3(maxX, minZ, maxY);
            points[31] = new Float3(maxX - lengthX, minZ, maxY);
            points[32] = new Float3(maxX, minZ, maxY);
            points[33] = new Float3(maxX, minZ + lengthZ, maxY);
            points[34] = new Float3(maxX, minZ, maxY);
            points[35] = new Float3(maxX, minZ, maxY - lengthY);
            points[36] = new Float3(maxX, maxZ, minY);
            points[37] = new Float3(maxX - lengthX, maxZ, minY);
            points[38] = new Float3(maxX, maxZ, minY);
            points[39] = new Float3(maxX, maxZ - lengthZ, minY);
            points[40] = new Float3(maxX, maxZ, minY);
            points[41] = new Float3(maxX, maxZ, minY + lengthY);
            points[42] = new Float3(maxX, maxZ, maxY);
            points[43] = new Float3(maxX - lengthX, maxZ, maxY);
            points[44] = new Float3(maxX, maxZ, maxY);
            points[45] = new Float3(maxX, maxZ - lengthZ, maxY);
            points[46] = new Float3(maxX, maxZ, maxY);
            points[47] = new Float3(maxX, maxZ, maxY - lengthY);
            // The same color fills all 48 entries, one per point.
            Float4 color = this.primitive.Color.RemoveAlpha(System.Drawing.Color.White).ToGalmeRelFloat4();
            colors = new Float4[48];
            for (int i = 0; i < points.Length; i++)
            {
                colors[i] = color;
            }
        }
        else
        {
            // Without a box, both outputs are zero-length arrays, so nothing is drawn.
            points = new Float3[0];
            colors = new Float4[0];
        }
    }

    protected override void SpecifyEntity()
    {
        // Unlike the colored-lines updater, no projection mode or rotation axis is set here.
        Entity.Parameters.SetParameter("ZEnabled", !this.primitive.IsVisibleBehindObjectsInSpace);
        Entity.Parameters.SetParameter("IsCameraFaced", false);
    }
}
