using System.Drawing;
using System;

namespace Priteza.Datamodel.Tiling.Patterns
{
    /// <summary>
    /// Contract for a tile pattern shape that can be a simple shape or a group with one main and
    /// slave members, and can be dragged, snapped, drawn and cloned.
    /// </summary>
    public interface IPattern
    {
        PointF MouseDwn { get; set; }
        bool IsGroup { get; } //Denotes if the shape is a group of shapes (maid and slaves) or simple shape  
        PointF BoundingBoxLocation { get; } //Returns location of the left upper corner of bounding box  
        bool Selected { get; set; } //Denotes if the shape was selected by the user  
        PatternGroup Owner { get; set; }
        /// <summary>
        /// For a slave this leads to the main shape of its group; moves and pulls act on the whole
        /// group through it.
        /// </summary>
        IPattern Root { get; } //refer to main shape in the group to which this shape(maid or slave) belongs  

        //returns the number of people in the .groups  
        //that desires a transformation.  
        int Count { get; }

        //Denotes whether a shape is currently dragged  
        //until it drops it in some location  
        bool IsDragged { get; set; }

        Color ShapeColor { get; set; }


        //Will help to adapt to a nearer shape  
        bool AdaptToMyself(PatternElement friend, ref PointF shift);

        //Will move the group with the parameter shift  
        void TryToMove(PointF shift, bool copy);

        /// <summary>
        /// May adjust the shift in place so the move stays valid; the return value tells whether a
        /// usable shift was found.
        /// </summary>
        bool CorrectShift(ref PointF shift, bool copy);

        void MoveShape(PointF shift) ;

        /// <summary>
        /// Like CorrectShift, the shift is passed by reference and may come back changed.
        /// </summary>
        bool CanMove(ref PointF shift);

        //If the current element is detached from the group, the method tries to pull back to the group that it departure with. If success method returns true. Otherwise - false  
        bool PullTo(PatternElement shape);

        //Check the current state of a group and collect "lost" elements, if any. Pull its back, if success, method returns true  
        bool Pull();

        //Physically removes a shape from the .groups structure.  
        void Destroy();

        void Ungroup();

        void Detach();

        IPattern Clone();

        bool IntersectsWith(RectangleF rect);
        /// <summary>
        /// The meaning of the two boolean flags is set by each implementation.
        /// </summary>
        void ShapeDraw(Graphics graphics, bool loadChecked, bool showMagnets);

        bool Contain(PointF p);

        SizeF ShapeSize();

        void DeleteShape();
    }

    /// <summary>
    /// Role of a shape inside a pattern group: main is the root, slave is attached to it.
    /// </summary>
    public enum GroupType
    {
        main,
        slave
    }

    /// <summary>
    /// Holds two candidate shifts, as when a dragged shape can snap in two directions.
    /// </summary>
    public struct Shifts
    {
        public PointF shift1;
        public PointF shift2;
    }

    /// <summary>
    /// How a group is fitted to a rectangle. AdaptRectStrict leaves the group where it is and
    /// only tells whether it overlaps the rectangle.
    /// </summary>
    public enum MagnetAdaptation
    {
        AdaptRectStrict
    }

    public enum ExtraRotation
    {
        None,
        Random,
        Rotate90,
        Rotate180,
        Rotate270
    }

    public enum Angles
    {
        a0,    //0 degrees
        a90,   //90 degrees
        a180,  //180 degrees
        a270 //270 degrees
    }

    /// <summary>
    /// One placed tile in a fill: its rectangle, the index of the template it uses and its rotation
    /// angle.
    /// </summary>
    public struct FillItem
    {
        public RectangleF rect;
        public int templateIndex;
        public int angle;
    }
}
