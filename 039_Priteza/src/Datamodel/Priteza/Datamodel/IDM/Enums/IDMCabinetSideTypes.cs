using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// SetupPackages value
    /// 
    /// Value from commercial data: "Model-Interior/exterior" - "28 Side of cabinet"
    /// </summary>
    public enum IDMCabinetSideTypes
    {
        /// <summary>
        /// Front is 0, so it is also the value of an unset field.
        /// </summary>
        Front = 0,

        Back = 1,

        Left = 2,

        Right = 3,

        FrontLeft = 4,

        FrontRight = 5,

        BackLeft = 6,

        BackRight = 7,
    }
}
