using System;
using System.Diagnostics.Contracts;
using Priteza.Datamodel.Graphic;


namespace Priteza.Datamodel.Document
{
    [Serializable]
    public sealed class SerializableTextureStorage
    {
    }
}
