/*
 * An empty serializable class with no fields or members.
 */
using System;
using System.Diagnostics.Contracts;


namespace Priteza.Datamodel.Document
{
    [Serializable]
    public sealed class SerializableTextureStorage
    {
    }
}
