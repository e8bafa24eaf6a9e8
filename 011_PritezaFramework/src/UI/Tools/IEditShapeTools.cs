/*
 * Edits the current segment of a shape in a View. It can insert or delete, convert to a quad or a
 * line, get or set the segment's length and angle, check that it is valid, and linearize it.
 */
using System.Windows.Forms;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools
{
    public interface IEditShapeTools
    {
        View View { get; }
        
        void Insert();
        void Delete();
        void ConvertToQuad();
        void ConvertToLine();

        bool IsCurrentSegmentValid { get; }
        double CurrentSegmentLength { get; set; }
        double CurrentSegmentAngle { get; set; }
        /// <summary>
        /// The two overloads are chosen by argument type: LinearizeCurrentSegment(3) uses the int
        /// part count, while LinearizeCurrentSegment(3.0) uses the double part length.
        /// </summary>
        void LinearizeCurrentSegment(int numParts);
        void LinearizeCurrentSegment(double partLenfth);

        Shape CurrentSegmentShape { get; }
    }
}
