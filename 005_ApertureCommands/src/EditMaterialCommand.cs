using System;
using DralaVan;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// command to edit material
    /// </summary>
    internal class ApplyMaterialCommand : Command
    {
        #region Constructors
        /// <summary>
        /// main constructor
        /// </summary>
        /// <param name="description"></param>
        /// <param name="material"></param>
        /// <param name="name"></param>
        /// <param name="zeroReff"></param>
        /// <param name="ninetyReff"></param>
        /// <param name="bumpfactor"></param>
        /// <param name="glossiness"></param>
        public ApplyMaterialCommand(string description, TexturedRegion material, string name = @"MIRROR",
            float zeroReff = 1.0f, float ninetyReff = 1.0f, float bumpfactor = 0.0f, float glossiness = 1.0f) : base(description)
        {
            if (material == null)
                throw new ArgumentNullException();

            this.material = material;
            this.name = name;
            this.zeroReff = zeroReff;
            this.ninetyReff = ninetyReff;
            this.bumpfactor = bumpfactor;
            this.glossiness = glossiness;
        }
        #endregion

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            // Current values are read before any setter so the undo command can restore exactly
            // what was there.
            var mat = material.Material;

            var curname = mat.Description;
            var curZeroReff = mat.GetParameterFloat(@"BrdfZeroDegreeReflectivity");
            var curNinetyReff = mat.GetParameterFloat(@"BrdfNinetyDegreeReflectivity");
            var curBumpFactor = mat.GetParameterFloat(@"BumpFactor");
            var curGloss = mat.Glossiness;

            // Description is written through SetParameter while it is read from the Description
            // property, so both are assumed to refer to the same value.
            mat.SetParameter(@"Description", name);
            mat.SetParameter(@"BrdfZeroDegreeReflectivity", zeroReff);
            mat.SetParameter(@"BrdfNinetyDegreeReflectivity", ninetyReff);
            mat.SetParameter(@"BumpFactor", bumpfactor);
            mat.Glossiness = glossiness;

            ChangeManager.Invalidate(material.Surface, ChangeAspect.Redraw);
            // Both the surface and the material are invalidated, so views bound to either one
            // redraw.
            ChangeManager.Invalidate(material.Material, ChangeAspect.Redraw);

            return new UndoApplyMaterialCommand(this, material, curname, curZeroReff, curNinetyReff, curBumpFactor, curGloss);
        }

        /// <summary>
        /// regionmaterial
        /// </summary>
        private readonly TexturedRegion material;

        /// <summary>
        /// material name
        /// </summary>
        private readonly string name;

        /// <summary>
        /// zero degree reflectivity
        /// </summary>
        private readonly float zeroReff;

        /// <summary>
        /// ninity degree reflectivity
        /// </summary>
        private readonly float ninetyReff;

        /// <summary>
        /// bump factor
        /// </summary>
        private readonly float bumpfactor;

        /// <summary>
        /// glossiness
        /// </summary>
        private readonly float glossiness;
    }

    /// <summary>
    /// helper for undoing material edits
    /// </summary>
    internal class UndoApplyMaterialCommand : UndoCommand
    {
        #region Constructors
        /// <summary>
        /// main constructor
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="material"></param>
        /// <param name="name"></param>
        /// <param name="zeroReff"></param>
        /// <param name="ninetyReff"></param>
        /// <param name="bumpfactor"></param>
        /// <param name="glossiness"></param>
        public UndoApplyMaterialCommand(Command cmd, TexturedRegion material, string name,
             float zeroReff, float ninetyReff, float bumpfactor, float glossiness) : base(cmd)
        {
            this.material = material;
            this.name = name;
            this.zeroReff = zeroReff;
            this.ninetyReff = ninetyReff;
            this.bumpfactor = bumpfactor;
            this.glossiness = glossiness;
        }
        #endregion

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            // The cast to RegionMaterial throws if the material is of another type. The forward
            // command does not make that cast.
            var mat = (RegionMaterial)material.Material;

            mat.SetParameter(@"Description", name);
            mat.SetParameter(@"BrdfZeroDegreeReflectivity", zeroReff);
            mat.SetParameter(@"BrdfNinetyDegreeReflectivity", ninetyReff);
            mat.SetParameter(@"BumpFactor", bumpfactor);
            mat.Glossiness = glossiness;

            ChangeManager.Invalidate(material.Surface, ChangeAspect.Redraw);
            ChangeManager.Invalidate(material.Material, ChangeAspect.Redraw);

            return base.DoCommand();
        }

        /// <summary>
        /// regionmaterial
        /// </summary>
        private readonly TexturedRegion material;

        /// <summary>
        /// material name
        /// </summary>
        private readonly string name;

        /// <summary>
        /// zero degree reflectivity
        /// </summary>
        private readonly float zeroReff;

        /// <summary>
        /// ninity degree reflectivity
        /// </summary>
        private readonly float ninetyReff;

        /// <summary>
        /// bump factor
        /// </summary>
        private readonly float bumpfactor;

        /// <summary>
        /// glossiness
        /// </summary>
        private readonly float glossiness;
    }
}
