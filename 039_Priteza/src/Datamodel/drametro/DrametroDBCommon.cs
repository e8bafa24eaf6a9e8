/*
 * Declares an empty class that has only a parameterless constructor.
 */
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;

namespace Priteza.Datamodel.Drametro
{
    public class DrametroDBCommon
    {
        public DrametroDBCommon()
        {
        }
    }
}
