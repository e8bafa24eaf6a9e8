using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;

namespace ApertureTools
{
    /// <summary>
    /// Allows creating hole on other object.
    /// </summary>
    public class DrawHoleTool : DrawFreeHorizontalApertureTool
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawHoleTool"/> class
        /// </summary>
        public DrawHoleTool(PritezaToolManager manager)
            : base(manager)
        {
        }
        #endregion

        /// <summary>
        /// Gets the internal description of the tool.
        /// </summary>
        public override string InternalDescription
        {
            get
            {
                return "Draw Hole Tool";
            }
        }

        /// <summary>
        /// Creates the aperture
        /// </summary>
        protected override void CreateApertures(LightFaceCollection firstface, Construction sourceconstruction)
        {
            // Holes are made only in murals; any other construction is ignored.
            Mural rec = sourceconstruction as Mural;
            if (rec == null)
            {
                return;
            }
            HoleFactory.CreateHole(firstface, rec);           
        }
    }
}
