/*
 * Models a window aperture whose shape is a rectangle of the given width and height. Its only
 * behavior beyond the base window is in GetTransparentShapes. When the inner frame and cross beams
 * are both enabled and at least one beam count is nonzero, it splits the first transparent shape
 * by the cross beams. In every other case it returns the base shapes unchanged. Cloning goes
 * through a private copy constructor.
 */
#region using

using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using System.Collections.Generic;

#endregion

namespace Priteza.Datamodel.Architect.Apertures
{
    // Unlike other Apertures new window is created with Width and Height parameters.
    // It is simpler the to set bounding box directly to a window.
    [Serializable]
    public class StandardWindow : WindowAperture, IWindow
    {
        #region Constructors

        public StandardWindow(double width, double height)
            : base(new Rectangle2D(width, height))
        {
        }

        #endregion

        #region Implementation of IChildableModel<Aperture,AperturesContainer>

        public override ApertureTypes Type
        {
            get { return ApertureTypes.StandardWindow; }
        }

        #endregion

        #region Implementation of IWindow

        public override List<Shape> GetTransparentShapes()
        {
            var transparentShapes = base.GetTransparentShapes();
            if (!InnerFrameEnable || !CrossBeamsEnable)
                return transparentShapes;

            if (VerticalBeamCount == 0 && HorizontalBeamCount == 0)
                return transparentShapes;

            // Only the first base shape is passed to the beam split, so any further transparent
            // shapes are dropped from the result.
            if (transparentShapes.Count == 0)
                return transparentShapes;
            else return GetShapeWithCrossBeams(transparentShapes[0]);
        }

        #endregion

        #region Serialization

        // ReSharper disable once UnusedMember.Local - serialization constructor
        protected StandardWindow(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new StandardWindow(this, mapDict);
        }
    
        private StandardWindow(StandardWindow s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
        }

        #endregion
    }
}
