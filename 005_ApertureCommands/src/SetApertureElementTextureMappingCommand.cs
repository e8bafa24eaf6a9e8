/*
 * Sets an aperture element's texture mapping and invalidates the parent aperture's textures and
 * elevations. The swap keeps the element's old mapping in a new command of the same type, and that
 * command is returned as the inverse.
 */
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Framework.ModuleCommunications;
using System;

namespace ApertureCommands
{
	public class SetApertureElementTextureMappingCommand : ApertureCommand
	{
		ApertureElement element;
		TextureMappingInfo textureMappingInfo;

		public SetApertureElementTextureMappingCommand(string description, TextureMappingInfo textureMappingInfo, ApertureElement apertureElement)
			: base(description)
		{
			this.element = apertureElement;
			this.textureMappingInfo = textureMappingInfo;
		}

		protected override Command DoCommand()
		{
			Console.WriteLine("~~~~~~~~~~ SetApertureElementTextureMappingCommand");
			var aperture = element.ParentAperture;
			if (aperture == null)
			{
				// An element with no parent aperture is left unchanged.
				return Command.DoNothing;
			}
			Command result = SwapTextureMapping(ApertureCommand.CurrentLevel, element);
			ChangeManager.Invalidate(aperture, ChangeAspect.TEXTURES);
			ChangeManager.Invalidate(aperture, ChangeAspect.ELEVATIONS);

			// An aperture with a mounting height below 0.001, which means it sits at floor level,
			// also invalidates its owner's elevations.
			if ( aperture.Owner != null && aperture.MountingHeight < 0.001)
			{
				ChangeManager.Invalidate(aperture.Owner, ChangeAspect.ELEVATIONS);
			}
			return result;
		}

		private Command SwapTextureMapping(Level level, ApertureElement apertureElement)
		{
			// The old mapping is read before the new one is assigned, so applying A over B returns
			// a command that reapplies B.
			TextureMappingInfo textureMapping = apertureElement.TextureMappingInfo;
			apertureElement.TextureMappingInfo = this.textureMappingInfo;
			return new SetApertureElementTextureMappingCommand(base.Description, textureMapping, apertureElement);
		}
	}
}
