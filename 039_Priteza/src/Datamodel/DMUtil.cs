/*
 * Extension method testing two strings for equality by ordinal, case-insensitive comparison, where
 * two nulls compare equal.
 */
using System;

namespace Priteza.Datamodel
{
  public static class DMUtil
  {
    public static bool CompareNoCase(this string str, string stringToCompare)
    {
      return string.Compare(str, stringToCompare, StringComparison.OrdinalIgnoreCase) == 0;
    }
  }
}
