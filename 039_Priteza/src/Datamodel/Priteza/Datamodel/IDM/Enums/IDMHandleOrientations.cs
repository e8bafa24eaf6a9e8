using System;
using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Value from commercial data: "identity (graphic)"
    /// </summary>
    public enum IDMHandleOrientations
    {
        /// <summary>
        /// The value is 0, so an unset field reads as no drilling for a handle.
        /// </summary>
        WithoutDrillingWithHandle = 00, //01 without drilling for handles (with handle and drinking trough)

        HorizontallyCentred_VerticalAtOuterEdge = 1, //"horizontally centred - vertical at outer edge" /soutlet - vertical at the outer edge" 

        HorizontallyCentred_HorizontalAtOuterEdge = 2,  //Horizontal centered - horizontal with outer border

        VerticallyCentred_VerticalAtOuterEdge = 3,  //Vertically centered - vertically with outer border

        VerticallyCentred_HorizontalAtOuterEdge = 4, //Vertical centered - horizontal with outer border

        HorizontallyCentered_VerticallyCentred = 5, //Horisontal centered - vertical center

        HorizontallyCentered_HorizontallyCentered = 6, //Horisontal centered - horizontal center

        VerticallyCentred_VerticallyCentred = 7, //Vertical centered - vertical center

        VerticallyCentred_HorizontallyCentered = 8, //Vertical centered - horizontal center

        /// <summary>
        /// Values 9 to 12 place the handle along a full edge of the front rather than centred.
        /// </summary>
        HorizontalAtTheTopFullWidth_HorizontalAtTheTopFullWidth = 9, //Object halves -  upper

        HorizontalAtTheBottomOfTheElementFullWidth_HorizontalAtTheTopOfTheElementFullWidth = 10, //Object halves -  lower

        HorizontalAtTheTopFullWidth_VerticalAtOuterEdgeFullHeight = 11, //Object halves -  left

        HorizontalAtTheBottomFullWidth_VerticalAtOuterEdgeFullHeight = 12, //Object halves -  right
    }
}
