/*
 * Two kinds of message form the user can choose to skip, Message and Question, with text Ids 0 and
 * 1. Values convert through EnumTypeConverter.
 */
using System.ComponentModel;
using Priteza.Framework.Skin;

namespace Priteza.Framework.UI
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum MessageFormWithAbilityToSkipShowingTypes
    {
        [MultilanguageString(Id = 0, Text = "Message")]
        Message,

        [MultilanguageString(Id = 1, Text = "Question")]
        Question
    }
}
