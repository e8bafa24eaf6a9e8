/*
 * Holds a main region together with its placement in a view: position, angle, an optional
 * horizontal mirror and an optional helper transform. Matrix combines these into one
 * AffineTransform. The other members pass queries on to the wrapped region.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel;

namespace Priteza.Framework.UI.Auxiliary;

public class RegionInView
{
    private readonly MainRegion region;

    private readonly Point2D position;

    private readonly double angle;

    private readonly bool reversedX;

    /// <summary>
    /// The cache is built on first access and never rebuilt, which relies on the placement fields
    /// not changing after construction.
    /// </summary>
    private AffineTransform matrix;

    private AffineTransform helperTransform;

    public MainRegion Region => region;

    protected Point2D Position => position;

    public double Angle => angle;

    public bool ReversedX => reversedX;

    public AffineTransform Matrix
    {
        get
        {
            if (matrix == null)
            {
                matrix = new AffineTransform();
                // Points are scaled first, then rotated, then translated. For example, with
                // position (10,5), angle 0 and ReversedX set, the point (2,3) becomes (-2,3) and
                // then (8,8).
                matrix.Translate(Position.X, Position.Y);
                matrix.Rotate(Angle);
                if (ReversedX)
                {
                    matrix.Scale(-1.0, 1.0);
                }
                if (helperTransform != null && !helperTransform.IsIdentity())
                {
                    AffineTransform affineTransform = helperTransform.Clone();
                    // PreConcatenate makes the helper transform act before the placement, so
                    // helper-adjusted geometry is then mirrored, rotated and translated.
                    affineTransform.PreConcatenate(matrix);
                    matrix = affineTransform;
                }
            }
            return matrix;
        }
    }

    /// <summary>
    /// An identity helper counts as no helper, as it does in Matrix.
    /// </summary>
    public bool IsHelperRegion => helperTransform != null && !helperTransform.IsIdentity();

    public RegionInView(MainRegion region, Point2D position, double angle, bool reversedX, AffineTransform helperTransform = null)
    {
        this.region = region;
        this.position = position;
        this.angle = angle;
        this.reversedX = reversedX;
        this.helperTransform = helperTransform;
    }

    /// <summary>
    /// Defaults to no mirror and no helper transform.
    /// </summary>
    public RegionInView(MainRegion region, Point2D position, double angle)
        : this(region, position, angle, reversedX: false, null)
    {
    }

    public RegionInView(MainRegion region, Point2D position)
        : this(region, position, 0.0)
    {
    }

    public RegionInView(MainRegion region)
        : this(region, Point2D.Zero, 0.0)
    {
    }

    public bool IsFullConnected()
    {
        return Region.IsFullConnected();
    }

    public IEnumerable<VisibleRegion> GetSelectedRegions()
    {
        // Returns a new list, so later changes to the region's selection do not alter the returned
        // sequence.
        return new List<VisibleRegion>(Region.GetSelectedRegions());
    }

    public bool ContainsRegions(Region region)
    {
        // Checks the whole region hierarchy, not only direct children.
        return Region.RegionsInHiererhy.Contains(region);
    }
}
