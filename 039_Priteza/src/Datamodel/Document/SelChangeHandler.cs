/*
 * Parameterless, result-free callback named for selection changes.
 */
namespace Priteza.Datamodel.Document
{
    public delegate void SelChangeHandler();
}
