/*
 * Builds the elements of a constructive aperture. The constructor hands the aperture to the base
 * builder and starts an empty element list, and InitializeElements returns that same list
 * instance. UpdateElements does nothing, and the material and connection-point queries throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;

using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive
{
    public class ConstructiveBuilder : ApertureBuilder
    {
        public ConstructiveBuilder(ConstructiveAperture aperture)
        {
            SetAperture(aperture);
            Elements = new List<ConstructiveElement>();
        }

        /// <summary>
        /// Private, so only this class can change the list. InitializeElements returns the list
        /// object itself, not a copy, so any caller holding it sees later changes.
        /// </summary>
        private List<ConstructiveElement> Elements
        {
            get;
            set;
        }

        public override IEnumerable<ConstructiveElement> InitializeElements()
        {
            return Elements;
        }

        public override void UpdateElements()
        {
        }

        protected override void GetBaseMaterials(out Material innerFrame, out Material outerFrame, out Material glass)
        {
            throw new NotSupportedException();
        }

        public override Point3DCollection GetConnectionPoints()
        {
            throw new NotSupportedException();
        }
    }
}
