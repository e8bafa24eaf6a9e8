/*
 * Adds an already built chain dimension to the drawing through the add-draft-element base;
 * DeleteDimensionKnotCommand uses it to add an edited copy of an auto-created dimension.
 */
using System;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
	internal class CreateChainDimensionCommand : AddDraftElementCommand
	{
		public CreateChainDimensionCommand(ChainDimension dimension)
		{
         // A null dimension is refused here, before it could be set as the element to add.
         if (dimension == null)
				throw new ArgumentNullException("dimension");

			this.DraftElement = dimension;
			Description = CommandsStrings.CREATE_DIMENSION;
		}

    } // end of class
} // end of namespace
