/*
 * Serializable holder of an appearance number and IDMFrontShape entries keyed by uint; the
 * dictionary starts empty and cannot be replaced.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMFrontAppearence
    {
        public uint FRONT_APPEARANCE_NO { get; set; }

        public Dictionary<uint, IDMFrontShape> FRONT_TYPES { get; private set; } = new Dictionary<uint, IDMFrontShape>();
    }
}
