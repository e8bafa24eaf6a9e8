/*
 * Numbers the viewpoint kinds that ExportViewpoints writes into ViewpointImage.Type as plain
 * integers, so changing any value changes what exported files mean.
 */
namespace Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation
{
    public enum ViewpointType
    {
        /// <summary>
        /// Stored when a viewpoint matches no known class and its document index falls outside 0 to
        /// 9.
        /// </summary>
        Unknown = 0,

        Top = 1,
        Center = 2,
        Left = 3,
        Right = 4,
        Front = 5,
        Back = 6,
        FromBestAngle = 7,
        FromLeastWall = 8,
        ToBestAngle = 9,
        ToLargestWall = 10,
        BathTop = 11,
        FromDoor = 12,
        SideViewOfBidet = 13,
        SideViewOfBidetArmature = 14,
        SideViewOfToilet = 15,
        SideViewOfFlush = 16,
        SideViewOfWash = 17,
        SideViewOfBath = 18,
        SideViewOfBathArmature = 19,
        SideViewOfShower = 20,
        SideViewOfShowerArmature = 21,

        SideViewOfWashbasinArmature = 22,
        SittingInBath = 23,
        ToDoor = 24,
        ToiletTop = 25,
        WashbasinTop = 26,
		CatViewFromDoor = 27,
		SittingOnToiletViewpoint = 28,

        /// <summary>
        /// Chosen by a viewpoint's position 0 to 9 in the document's list. CustomViewpoint (39) is
        /// used instead for instances of the CustomViewpoint class.
        /// </summary>
        CustomViewpoint1 = 29,
        CustomViewpoint2 = 30,
        CustomViewpoint3 = 31,
        CustomViewpoint4 = 32,
        CustomViewpoint5 = 33,
        CustomViewpoint6 = 34,
        CustomViewpoint7 = 35,
        CustomViewpoint8 = 36,
        CustomViewpoint9 = 37,
        CustomViewpoint10 = 38,

        CustomViewpoint = 39,
    }
}
