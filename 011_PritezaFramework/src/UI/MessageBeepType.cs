/*
 * Beep kinds that convert through EnumTypeConverter. Ok is 0, the others step by 16 from 16 to 64,
 * and Default is -1.
 */
using System.ComponentModel;

namespace Priteza.Framework.UI
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum MessageBeepType
    {
        Default = -1,
        Ok = 0,
        Error = 16, // 0x00000010
        Question = 32, // 0x00000020
        Warning = 48, // 0x00000030
        Information = 64, // 0x00000040
    }
}
