/*
 * Abstract serializable base for option kinds, each of which exposes an ID and an OptionType
 * label.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public abstract class IDMOptionDefinition
    {
        public abstract string ID { get; }
        public abstract string OptionType { get; }
    }
}
