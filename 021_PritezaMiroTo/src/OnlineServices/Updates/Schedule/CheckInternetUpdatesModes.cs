/*
 * How often to check for internet updates: at each program start, daily, or on one weekday.
 */
namespace Priteza.MiroTo.OnlineServices.Updates.Schedule
{
    public enum CheckInternetUpdatesModes
    {
        EveryProgramStart = 10,
        EveryDay = 20,
        EverySunday = 30,
        EveryMonday = 40,
        EveryTuesday = 50,
        EveryWednesday = 60,
        EveryThursday = 70,
        EveryFriday = 80,
        EverySaturday = 90,
    }
}
