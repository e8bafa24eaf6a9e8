/*
 * Event data naming the document file the host sent to the viewer.
 */
using System;

namespace Priteza.LorleRel.Remoting
{
    public class SceneEventArgs : EventArgs
    {
        public string PathToFile { get; set; }

        public SceneEventArgs(string pathToFile)
        {
            this.PathToFile = pathToFile;
        }
    }
}
