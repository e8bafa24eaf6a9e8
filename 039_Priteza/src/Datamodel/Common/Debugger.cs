/*
 * Prints to the console the method names of up to nestingDeepness stack frames, starting at index
 * 2 so this method and its direct caller are left out.
 */
using System.Diagnostics;

namespace Priteza.Datamodel.Common
{
    public static class Debugger
    {
        public static void DisplayStackTrace(int nestingDeepness)
        {
            StackFrame[] sf = new StackTrace().GetFrames();
            if (sf == null) return;
            int count = 0;
            for (int i = 2; i < sf.Length; ++i)
            {
                System.Console.WriteLine(sf[i].GetMethod().Name);
                count++;
                if (count >= nestingDeepness)
                {
                    break;
                }
            }
        }
    }
}
