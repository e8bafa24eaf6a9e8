/*
 * Compares a Version with one parsed from text, so 3.4 is less than "3.5"; text that can't be
 * parsed throws.
 */
using System;

namespace Priteza.Datamodel.Document;

public static class VersionUtils
{
    public static bool IsLessThan(this Version version, string other)
    {
        return version < new Version(other);
    }
}
