namespace Priteza.JALRILIO.Core
{
    using System.Threading.Tasks;

    /// <summary>Represents task status.</summary>
    public enum RenderTaskStatus
    {
        /// <summary>Task has been created.</summary>
        Created,

        /// <summary>Task is executing.</summary>
        Executing,

        /// <summary>Task is canceled.</summary>
        Canceled,

        /// <summary>Task is faulted.</summary>
        Faulted,

        /// <summary>Task is completed.</summary>
        Completed
    }
}
