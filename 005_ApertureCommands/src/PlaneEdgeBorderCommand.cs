/*
 * Derives from CreateEdgeBorderCommand and passes every constructor argument to it, so the edge
 * and border creation and its undo come from the base class. Each constructor also keeps private
 * copies of its inputs.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    /// <summary>
    /// Holds the same inputs as CreateEdgeBorderCommand, whose border it creates, and adds no
    /// behaviour of its own.
    /// </summary>
    internal class PlaneEdgeBorderCommand : CreateEdgeBorderCommand
    {
        private readonly BorderCreationParams regionCreation;

        private EdgeObject path;

        private RegionInView regInView;

        private PlaneSurface surface;

        private EdgeBorder border;

        private bool isArchitectSegmentedCosm;

        /// <summary>
        /// The base constructor takes the surface from the view's region and keeps the view matrix.
        /// </summary>
        public PlaneEdgeBorderCommand(string description, BorderCreationParams regionCreation, RegionInView regInView, EdgeObject path)
            : base(description, regionCreation, regInView, path)
        {
            if (path == null)
            {
                throw new ArgumentNullException();
            }
            this.regionCreation = regionCreation;
            this.path = path;
            this.regInView = regInView;
        }

        /// <summary>
        /// Accepts a PlaneSurface, narrower than the base's Surface; isAutocreatedBorder keeps its
        /// default false in the base.
        /// </summary>
        public PlaneEdgeBorderCommand(string description, BorderCreationParams regionCreation, PlaneSurface surface, EdgeObject path, bool isArchitectSegmentedCosm = false)
            : base(description, regionCreation, surface, path, isArchitectSegmentedCosm)
        {
            if (path == null)
            {
                throw new ArgumentNullException();
            }
            this.regionCreation = regionCreation;
            this.path = path;
            this.surface = surface;
            this.isArchitectSegmentedCosm = isArchitectSegmentedCosm;
        }
    }
}
