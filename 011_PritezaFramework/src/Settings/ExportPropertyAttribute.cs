/*
 * An empty marker attribute that carries no data, only its presence on a member.
 */
using System;

namespace Priteza.Framework.Settings
{
    public class ExportPropertyAttribute : Attribute
    {
    }
}
