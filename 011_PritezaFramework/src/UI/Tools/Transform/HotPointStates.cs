/*
 * Hot point states with the bit values 1, 2 and 4; there is no zero member.
 */
namespace Priteza.Framework.UI.Tools.Transform
{
    public enum HotPointStates
    {
        Default      = 0x01, 
        
        ControlPoint = 0x02,
        
        ArcCenter    = 0x04
    }
}
