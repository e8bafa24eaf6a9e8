/*
 * Welcome screen tab pages, numbered 1 to 8 in declaration order.
 */
namespace Priteza.MiroTo.WelcomeScreenNew
{
    public enum WelcomeScreenTabPageTypes
    {
        GettingStarted = 1,
        LatestUpdates = 2,
        LearnWithPriteZa = 3,
        Messages = 4,
        Priteza360 = 5,
        Solutions = 6,
        Support = 7,
        Ultimate = 8,
    }
}
