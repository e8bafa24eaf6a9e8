namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler's overload priority (C# 13), declared here because net48 lacks it: lets
    /// SerializationInfoEx.GetValue(name, null) pick the default-value overload.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    internal sealed class OverloadResolutionPriorityAttribute : Attribute
    {
        public OverloadResolutionPriorityAttribute(int priority)
        {
            Priority = priority;
        }

        public int Priority { get; }
    }
}
