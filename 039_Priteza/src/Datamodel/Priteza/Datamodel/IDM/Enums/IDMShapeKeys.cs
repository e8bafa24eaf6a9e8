using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Value from commercial data: "shape"
    /// </summary>
    public enum IDMShapeKeys
    {
        /// <summary>
        /// None is 0 and is the value of an unset field.
        /// </summary>
        None = 0,//not specified

        /// <summary>
        /// The leading zeros in 01 to 09 are only spelling; these are plain decimal values.
        /// </summary>
        Square = 01,

        /// <summary>
        ///  diagonal
        /// </summary>
        Diagonal = 02,

        /// <summary>
        /// inner radius
        /// </summary>
        Insidecurve = 03,

        Round = 04,

        /// <summary>
        /// half circular/rounded
        /// </summary>
        Halfround_rounding = 05,

        Angled = 06,

        ZForm_3D = 07,

        /// <summary>
        /// Winding
        /// </summary>
        Wavy = 08,

        /// <summary>
        /// Fixed angle shapes use 9 to 11; any other angle uses Ndegree.
        /// </summary>
        Degree45 = 09,

        Degree90 = 10,

        Degree135 = 11,

        /// <summary>
        /// Not expressive shape
        /// </summary>
        Ndegree = 12,
    }
}
