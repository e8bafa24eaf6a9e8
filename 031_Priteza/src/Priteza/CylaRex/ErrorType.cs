/*
 * Enumerates result codes; Fine comes first, so it is the default zero value.
 */
namespace Priteza.CylaRex
{
    enum ErrorType
    {
        Fine, IOExeption, No3DGraphic, Other,
    }
}
