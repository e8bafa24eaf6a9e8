/*
 * Serializable record of a glass value, a basic shape id and string parameters held in a
 * dictionary that starts empty and cannot be replaced.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMFrontShape
    {
        public uint GLASS { get; set; }

        public string BASIC_FRONT_SHAPE_ID { get; set; }

        public Dictionary<string, string> Parameters { get; private set; } = new Dictionary<string, string>();
    }
}
