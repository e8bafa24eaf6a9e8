/*
 * Holds a list of render system strings, an index for the initial render system and the initial
 * render features in public fields that nothing here validates.
 */
using System;
using System.Collections.Generic;
using Priteza.JALRILIO.Graphics;

namespace Priteza.JALRILIO.Core
{
    public class InitInfo
    {
        public List<String> RenderSystems;
        public Int32 InitialRenderSystemIndex;
        public RenderFeatures InitialRenderFeatures;
    }
}
