/*
 * Turns an area's curve list back into path segments, adding the connecting lines and closes that
 * the curves leave implicit. The constructor copies the list and points at its first curve. A
 * non-null prevcurve marks a pending connecting segment between the last curve and the next one.
 * CurrentSegment reports either that pending segment or the current curve, and Next consumes it,
 * so the two calls alternate in the usual iterator order. Coordinates pass through the optional
 * transform, and the winding rule is always non-zero.
 */
using System.Collections.Generic;
namespace Priteza.Geom2D.Shapes {
/**
 * The AreaIterator class is a utility class for iterating over
 * the path segments of an Area object.
 */
public class AreaIterator : PathIterator {
    private AffineTransform transform;
    private List<Curve> curves;
    private int index;
    private Curve prevcurve;
    private Curve thiscurve;

    /**
     * Constructs an AreaIterator object that iterates along the boundary
     * of the given curves and provides access to the geometry of the outline.
     * @param curves the curves to be iterated
     * @param at the optional transform applied to the returned coordinates
     */
    public AreaIterator(List<Curve> curves, AffineTransform at) {
        try {
            // Copies the list, so later changes to the caller's list do not affect iteration. A
            // null or empty list makes IsDone true at once.
            this.curves = curves == null ? new List<Curve>() : new List<Curve>(curves);
            this.transform = at;
            if (this.curves.Count >= 1) {
                this.thiscurve = this.curves[0];
            }
        }
        catch {
        }
    }
    
    /**
     * Returns the winding rule for determining the insideness of the
     * path.
     * @return the winding rule.
     */
    public PathIteratorWindRule GetWindingRule() {
	    return PathIteratorWindRule.NonZero;
    }

    /**
     * Tests if the iteration is complete.
     * @return <code>true</code> if all the segments have
     * been read; <code>false</code> otherwise.
     */
    public bool IsDone() {
	    return (prevcurve == null &&
		    thiscurve == null);
    }

    /**
     * Moves the iterator to the next segment of the path forwards
     * along the primary direction of traversal as long as there are
     * more points in that direction.
     */
    public void Next() {
	    // A pending connecting segment was just reported. Clearing it moves on to thiscurve
	    // without advancing the index.
	    if (prevcurve != null) {
		    prevcurve = null;
		    return;
	    }
	    prevcurve = thiscurve;
	    index++;
	    if (index < curves.Count) {
		    thiscurve = curves[index];
            // When the next curve is not a move and starts exactly at the previous end, no
            // connecting segment is needed, so the pending one is dropped.
            if (thiscurve.GetOrder() != 0 && 
			    prevcurve.GetX1() == thiscurve.GetX0() && 
			    prevcurve.GetY1() == thiscurve.GetY0()) 
            {
			    prevcurve = null;
		    }
	    } else {
		    // After the last curve prevcurve stays set, so one final Close is reported before
		    // IsDone turns true.
		    thiscurve = null;
	    }
    }

    /**
     * Returns the coordinates and type of the current path segment in
     * the iteration.
     * The return value is the path segment type:
     * MoveTo, LineTo, QuadTo, CubicTo, or Close.
     * An array of length 6 must be passed in and may be used to
     * store the coordinates of the point(s).
     * Each point is stored as a pair of double x,y coordinates.
     * MoveTo and LineTo types will return one point,
     * QuadTo will return two points,
     * CubicTo will return 3 points
     * and Close will not return any points.
     */
    public PathIteratorSeg CurrentSegment(double[] coords) {
        PathIteratorSeg segtype;
        int numpoints;
	    if (prevcurve != null) {
		    // A pending segment before a move, or past the end, closes the subpath; otherwise it
		    // becomes a LineTo to the next curve's start.
		    if (thiscurve == null || thiscurve.GetOrder() == 0) {
			    return PathIteratorSeg.Close;
		    }
		    coords[0] = thiscurve.GetX0();
		    coords[1] = thiscurve.GetY0();
		    segtype = PathIteratorSeg.LineTo;
		    numpoints = 1;
	    } else {
		    if (thiscurve == null) {
                throw new NoSuchElementException("area iterator out of bounds");
		    }
		    segtype = thiscurve.GetSegment(coords);
		    numpoints = thiscurve.GetOrder();
		    // A move carries one point even though its order is 0, so the transform must handle
		    // one coordinate pair.
		    if (numpoints == 0) {
			    numpoints = 1;
		    }
	    }
	    if (transform != null) {
		    transform.Transform(coords, 0, coords, 0, numpoints);
	    }
        return segtype;
    }
}
}
