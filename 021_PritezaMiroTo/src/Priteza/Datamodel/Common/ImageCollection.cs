/*
 * A list of System.Drawing images that adds no members of its own.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Priteza.Datamodel.Common
{
    public class ImageCollection:List<Image>
    {
        public ImageCollection() 
        {
            
        }
    }
}
