/*
 * Exception types for the shape code. Three of them pass a message to the base Exception, and
 * IllegalArgumentException takes none. TrapezoidIterator and TriangleIterator throw
 * NoSuchElementException from CurrentSegment once their index runs past the Close segment.
 */
using System;

namespace Priteza.Geom2D.Shapes
{
    public class InternalError : Exception
    {
        public InternalError(string message) : base(message)
        {


        }

    }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException()
        {

        }
    }

    public class NoninvertibleTransformException : Exception
    {
        public NoninvertibleTransformException(string message)
            : base(message)
        {


        }
    }

    /// <summary>
    /// Thrown when an iterator is asked for a segment after its end.
    /// </summary>
    public class NoSuchElementException : Exception
    {
        public NoSuchElementException(string message)
            : base(message)
        {
        }
    }
}
