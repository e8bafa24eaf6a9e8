using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// The <code>PathIterator</code> interface provides the mechanism
    /// for objects that implement the {@link Shape} interface to return
    /// the geometry of their boundary by allowing a caller to retrieve
    /// the path of their boundary a segment at a time.
    /// This interface allows these objects to retrieve the path of their
    /// boundary a segment at a time by using 1st through 3rd order
    /// B&eacute;zier curves.
    /// Each
    /// segment is terminated by one of three termination operations as
    /// documented by <seealso cref="#currentSegment currentSegment"/>:
    /// <seealso cref="PathIteratorSegment#SEG_MOVETO SEG_MOVETO"/>,
    /// <seealso cref="PathIteratorSegment#SEG_LINETO SEG_LINETO"/>,
    /// <seealso cref="PathIteratorSegment#SEG_QUADTO SEG_QUADTO"/>,
    /// <seealso cref="PathIteratorSegment#SEG_CUBICTO SEG_CUBICTO"/>, or
    /// <seealso cref="PathIteratorSegment#SEG_CLOSE SEG_CLOSE"/>.
    /// Each call to <seealso cref="#currentSegment currentSegment"/> returns the next
    /// segment in the path (consisting of the path command and
    /// the relevant point(s) along the path).
    /// The end of the path is indicated by the <code>isDone</code> method.
    /// For an example of how to iterate using PathIterator see the
    /// <seealso cref="Path2D.Float#append(Shape,boolean) Path2D.Float(Shape s, boolean tx)"/> constructor.
    /// </summary>
    /// <seealso cref= Path2D.Float#Float(Shape, AffineTransform) </seealso>
    /// <seealso cref= Path2D.Float#append(Shape, boolean) </seealso>
    public interface PathIterator
    {
        /// <summary>
        /// Gibt den Windungsregeltyp dieses passes zurück.
        /// </summary>
        /// <returns>Die Windungsregel dieses paths</returns>
        PathIteratorWindRule GetWindingRule();

        /// <summary>
        /// Gibt an, ob es weitere Datensätze im aktuelles Shape gibt
        /// </summary>
        /// <returns>true, wenn es keine weiteren Segmente im Pfad gibt </returns>
        bool IsDone();

        /// <summary>
        /// Gibt back der Pathiterator zum nächsten segment im Shape
        /// </summary>
        void Next();

        /// <summary>
        /// Gibt den Typ und die Koordinaten des aktuellen Segements im passes zurück.
        /// </summary>
        /// <param name="aktuelles">
        ///            Segment können dort gelesen werden und gefüllt der Pfadprozessor. </param>
        /// <returns>PathIteratorSegment Einen Integer, der den Typ PathIteratorSegment-Objekt
        ///         aktuelles Segment zeitlich vorgegebenen Wert, verwendet die 
        ///         zur Auskleidung des boolschen Bereichs des Pfades, 0 zur Strichfärbung des Segmentes.</returns>
        /// <seealso cref= PathIteratorSegment#SEG_MOVETO </seealso>
        /// <seealso cref= PathIteratorSegment#SEG_LINETO </seealso>
        /// <seealso cref= PathIteratorSegment#SEG_QUADTO </seealso>
        /// <seealso cref= PathIteratorSegment#SEG_CUBICTO </seealso>
        /// <seealso cref= PathIteratorSegment#SEG_CLOSE </seealso>
        PathIteratorSeg CurrentSegment(double[] coords);
    }
}
