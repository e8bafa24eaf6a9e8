using System;

namespace Priteza.Framework.Aspects
{
    /// <summary>
    /// Marks a member that the aspects leave out, with the reasons why. Only the web service
    /// models use it; it carries no behaviour of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class IgnoreAspectAttribute : Attribute
    {
        public IgnoreAspectAttribute(params IgnoreReasonType[] reasons)
        {
        }
    }

    public enum IgnoreReasonType
    {
        NotUsed,
        NotImplemented,
        Obsolete
    }
}
