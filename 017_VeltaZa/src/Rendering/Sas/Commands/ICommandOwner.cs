/*
 * Declares a read-only Name and a SasParametersScript that a command owner exposes.
 */
using VeltaZa.Rendering.Sas.Parameters;

namespace VeltaZa.Rendering.Sas.Commands
{
    public interface ICommandOwner
    {
        string Name { get; }

        SasParametersScript Script { get; }
    }
}
