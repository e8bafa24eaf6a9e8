using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    /// <summary>
    /// Defines the <see cref="ISanitaryDatabaseObject" />
    /// </summary>
    public interface ISanitaryDatabaseObject : IDatabaseObject
    {
        /// <summary>
        /// Gets the SanitaryObject
        /// </summary>
        ISanitary SanitaryObject { get; }
    }
}
