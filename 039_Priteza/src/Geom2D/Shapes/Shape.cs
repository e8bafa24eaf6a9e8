using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Shape ist die Basisklasse für ein kombinierbares in 2D darstellbares Shape.
    /// Das Interface wurde von der interface des entsprechenden Shapes in Java kopiert.
    /// </summary>
    [ComVisible(false)]
    public interface Shape : ICloneableShape
    {
        /// <summary>
        /// Returns a high precision and more accurate bounding box of the
        /// <code>Shape</code> than the <code>getBounds</code> method.
        /// Note that there is no guarantee that the returned
        /// <seealso cref="Rectangle2D"/> is the smallest bounding box that encloses
        /// the <code>Shape</code>, only that the <code>Shape</code> lies
        /// entirely within the indicated <code>Rectangle2D</code>.  The
        /// bounding box returned by this method is usually tighter than that
        /// returned by the <code>getBounds</code> method and never fails due
        /// to overflow problems since the return value can be an instance of
        /// the <code>Rectangle2D</code> that uses double precision values to
        /// store the dimensions.
        /// 
        /// @return an instance of <code>Rectangle2D</code> that is a
        ///         high-precision bounding box of the <code>Shape</code>.
        /// @see #getBounds
        /// @since 1.2
        /// </summary>
        Rectangle2D GetBounds();

        /// <summary>
        /// Tests if a specified coordinate is inside the boundary of the
        /// <code>Shape</code>.
        /// </summary>
        /// <param name="x">
        ///            the specified X coordinate to be tested </param>
        /// <param name="y">
        ///            the specified Y coordinate to be tested </param>
        /// <returns> <code>true</code> if the specified coordinates are inside the
        /// <code>Shape</code> boundary; <code>false</code> otherwise. </returns>
        /// <returns>Datenelemtent im Shape befindet.</returns>
        bool Contains(double x, double y);

        /// <summary>
        /// Tests if a specified <seealso cref="Point2D"/> is inside the boundary of the
        /// <code>Shape</code>.
        /// </summary>
        /// <param name="p">
        ///            the specified <code>Point2D</code> to be tested </param>
        /// <returns> <code>true</code> if the specified <code>Point2D</code> is inside
        /// the boundary of the <code>Shape</code>; <code>false</code> otherwise. </returns>
        bool Contains(Point2D p);

        /// <summary>
        /// Tests if the interior of the <code>Shape</code> intersects the
        /// interior of a specified rectangular area.
        /// The rectangular area is considered to intersect the <code>Shape</code>
        /// if any point is contained in both the interior of the
        /// <code>Shape</code> and the specified rectangular area.
        /// 
        /// <p>This method may conservatively return true in
        /// cases where the specified rectangular area intersects a
        /// <code>Shape</code> and the <code>Shape</code> has a vanishingly
        /// small thickness or zero thickness.  Verifying whether the shape
        /// precisely intersects the rectangular area in such cases may be
        /// computationally costly when the <code>Shape</code> is constructed
        /// with curved segments; it would therefore be more practical to
        /// consider such a case as an intersection rather than preclude it
        /// given the general orientation of this method to test rendering
        /// hints.
        /// 
        /// </summary>
        /// <param name="x">
        ///            the X coordinate of the upper-left corner of the
        ///            specified rectangular area </param>
        /// <param name="y">
        ///            the Y coordinate of the upper-left corner of the
        ///            specified rectangular area </param>
        /// <param name="w">
        ///            the width of the specified rectangular area </param>
        /// <param name="h">
        ///            the height of the specified rectangular area </param>
        /// <returns> <code>true</code> if the interior of the <code>Shape</code> and
        /// the interior of the rectangular area intersect, or are both highly
        /// likely to intersect and intersection calculations would be too
        /// expensive to perform; <code>false</code> otherwise. </returns>
        bool Intersects(double x, double y, double w, double h);

        /// <summary>
        /// Tests if the interior of the <code>Shape</code> intersects the
        /// interior of a specified <seealso cref="Rectangle2D"/>.
        /// The <code>Rectangle2D</code> is considered to intersect the
        /// <code>Shape</code> if any point is contained in both the interior of
        /// the <code>Shape</code> and the specified <code>Rectangle2D</code>.
        /// <p>
        /// The <code>Shape.intersects()</code> method allows a
        /// <code>Shape</code> implementation to conservatively return
        /// <code>true</code> when:
        /// <ul>
        /// <li> there is a high probability that the <code>Rectangle2D</code>
        /// and the <code>Shape</code> intersect, but
        /// <li> the calculations to accurately determine this intersection
        /// are prohibitively expensive.
        /// </ul>
        /// This means that for some
        /// <code>Shapes</code> this method might return
        /// <code>true</code> even though the <code>Rectangle2D</code> does not
        /// intersect the <code>Shape</code>.
        /// The <code>Area</code> class performs
        /// more accurate computations of geometric intersection than most
        /// <code>Shape</code> objects and therefore can be used if a more
        /// precise answer is required.
        /// </summary>
        /// <param name="r">
        ///            the specified <code>Rectangle2D</code> </param>
        /// <returns> <code>true</code> if the interior of the <code>Shape</code> and
        /// the interior of the specified <code>Rectangle2D</code>
        /// intersect, or are highly likely to intersect and intersection
        /// calculations would be too expensive to perform; <code>false</code>
        /// otherwise. </returns>
        /// <seealso cref= #contains(Point2D)
        /// @since 1.2 </seealso>
        bool Intersects(Rectangle2D r);

        /// <summary>
        /// Tests if the interior of the <code>Shape</code> entirely contains the
        /// specified rectangular area.
        /// The <code>Shape.contains()</code> methods allow a
        /// <code>Shape</code> implementation to conservatively return
        /// <code>false</code> when:
        /// <ul>
        /// <li> the <code>intersect</code> method returns <code>true</code> and
        /// <li> the calculations to determine whether or not the
        /// <code>Shape</code> entirely contains the <code>Rectangle2D</code>
        /// are prohibitively expensive.
        /// </ul>
        /// This means that for some
        /// <code>Shapes</code> this method might return <code>false</code>
        /// even though the <code>Shape</code> contains the
        /// <code>Rectangle2D</code>.
        /// The <code>Area</code> class performs
        /// more accurate geometric computations than most
        /// <code>Shape</code> objects
        /// and therefore can be used if a more precise answer is required.
        /// <p>
        /// </summary>
        /// <param name="x"> X-Koordinate </param>
        /// <param name="y"> Y-Koordinate </param>
        /// <param name="w"> Breite </param>
        /// <param name="h"> Höhe </param>
        /// <returns>"true", wenn Polygon ein Teilbereich umfasst und der inneliegende nicht ausgeschnitten wird, sonst "false".</returns>
        bool Contains(double x, double y, double w, double h);

        /// <summary>
        /// Tests if the interior of the <code>Shape</code> entirely contains the
        /// specified <code>Rectangle2D</code>.
        /// The <code>Shape.contains()</code> no implementation is able to the
        /// <code>true</code> when:
        /// <ul>
        /// <li> the <code>Shape.intersects()</code> method returns
        /// <code>true</code> on the <code>Rectangle2D</code>
        /// that is being tested and
        /// <li> the calculations to determine whether or not the
        /// <code>Shape</code> entirely contains the <code>Rectangle2D</code>
        /// are prohibitively expensive.
        /// </ul>
        /// This means that for some
        /// <code>Shapes</code> this method might return <code>false</code>
        /// even though the <code>Shape</code> contains the
        /// <code>Rectangle2D</code>.
        /// The <code>Area</code> class performs
        /// more accurate geometric computations than most
        /// <code>Shape</code> objects
        /// and therefore can be used if a more precise answer is required.
        /// </summary>
        /// <param name="r">
        ///            The specified <code>Rectangle2D</code> </param>
        ///  returns true if the interior of this <code>Shape</code> entirely contains the
        ///          specified <code>Rectangle2D</code>; <code>false</code> otherwise
        /// <returns>Rechteck</returns>
        /// <seealso cref= #contains(Rectangle2D)
        /// @since 1.2 </seealso>
        bool Contains(Rectangle2D r);

        /// <summary>
        /// Returns an iteration object that defines the boundary of this
        /// <code>Shape</code>.
        /// The iterator for this class is not multi-threaded safe,
        /// which means that this <code>Shape</code> class does not
        /// guarantee that modifications to the geometry of
        /// this <code>Shape</code> do not affect any iterations of that geometry that
        /// are already in process.
        /// </summary>
        /// <param name="at">
        ///            an optional <seealso cref="AffineTransform"/> to be applied to the
        ///            coordinates as they are returned in the iteration, or
        ///            <code>null</code> if untransformed coordinates are desired.
        /// </param>
        /// <returns> A new <seealso cref="PathIterator"/> object that iterates along the
        /// boundary of this <code>Shape</code> and provides access to the
        /// geometry of this <code>Shape</code>'s outline. </returns>
        PathIterator GetPathIterator(AffineTransform at);

        /// <summary>
        /// Returns an {@link Shape.Path Path}-Iterator object that iterates along the boundary of
        /// this <code>Shape</code> and provides access to the geometry
        /// of this <code>Shape</code>'s outline. Only SEG_MOVETO, SEG_LINETO,
        /// and SEG_CLOSE point types will be returned by the iterator.
        /// The amount of subdivision of the curved segments of this
        /// <code>Shape</code> boundary performed by this <code>Shape</code> is
        /// limited by the specified <i>flatness</i>.
        /// The iterator for this class is not multi-threaded safe,
        /// which means that this <code>Shape</code> class does not
        /// guarantee that modifications to the geometry of
        /// this <code>Shape</code> do not affect any iterations of that geometry that
        /// are already in process.
        /// </summary>
        /// <param name="at">
        ///            An optional clone affine transformations
        ///            That they should retrieved are turned in, or
        ///            if unmodified coordinates are desired </param>
        /// <param name="double"> flatness
        ///            the outline in a subsequent window 
        ///            should give exactly this shape.
        ///            the ratio of the distance in

        /// <returns> A new <class cref="PathIterator"/> a defined offset of
        /// wanderung ubder the Shapebegrenzung permit and the  
        /// the given shape outline provides access to the
        /// given shape outline geometry. </returns>
        PathIterator GetPathIterator(AffineTransform at, double flatness);


        /// <summary>
        /// Gibt die Entfernung zum Punkt
        /// </summary>
        /// <returns>Entfernung. Zeigt neg. Zahl, dann Punkt außerhalb.</returns>
        double GetDistanceFromPoint(Point2D point);
    }
}
